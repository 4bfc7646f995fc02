using System;

namespace Lorlato.Core.Measurements
{
    /// <summary>
    /// Interface IMeasurement
    /// </summary>
    public interface IMeasurement
        : IComparable, IFormattable, ICloneable
    {
        /// <summary>
        /// Determines whether this instance is invalid.
        /// </summary>
        /// <value><c>true</c> if this instance is invalid; otherwise, <c>false</c>.</value>
        bool IsInvalid { get; }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; }

        /// <summary>
        /// Converts the measurement to a preferred unit prefix for presentation, sample analysis, machine specification, etc.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// Use if default behaviour is not desired.
        /// </summary>
        /// <param name="aUnitPrefix">The unit prefix. If null, default conversion will be presumed on the measurement.</param>
        /// <param name="aUseAlternate">if set to <c>true</c> use alternate unit symbols. e.g. Î¼ for greek mu and u for programmers' mu.</param>
        /// <returns>System.String.</returns>
        string ToString(SiUnitPrefix aUnitPrefix, bool aUseAlternate = false);

        /// <summary>
        /// Returns the converted/invariant string used for persistent storage, identification, machine interface data, etc.
        /// Use when storing/retrieving from database.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// </summary>
        /// <returns>System.String.</returns>
        string ToStringPersistent();

        /// <summary>
        /// Serializes the measurement object into well-ordered byte stream for processing through interfaces.
        /// (Optionally specify end of message as well.)
        /// </summary>
        /// <returns>System.Byte[].</returns>
        byte[] Serialize();
    } // End of Interface IMeasurement
} // End of Namespace Lorlato.Core.Measurements
