using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace Lorlato.Core.Measurements
{
    /// <summary>
    /// Abstract class Measurement.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class Measurement
    {
        /// <summary>
        /// The regex to match inputs containing a prefix part in the format and use prefix base.
        /// </summary>
        #pragma warning disable S4487
        internal static Regex FormatRegex = new Regex("[<][^<]*?[>]", RegexOptions.Compiled);
        #pragma warning restore S4487

    } // End of Class Measurement
} // End of Namespace Lorlato.Core.Measurements
