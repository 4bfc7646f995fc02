using System;

namespace Lorlato.Core.Measurements
{
    /// <summary>
    /// Interface IMeasurement
    /// </summary>
    public partial interface IMeasurement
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
    } // End of Interface IMeasurement
} // End of Namespace Lorlato.Core.Measurements
