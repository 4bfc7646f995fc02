using System.Runtime.CompilerServices;
using MathNet.Numerics;

namespace Lorlato.Core
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Class DoubleExtensions. This class cannot be inherited.
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        /// Determines whether this instance is not a number. This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <returns><c>true</c> if the instance is not a number; otherwise, <c>false</c>.</returns>
        public static bool IsNaN(this double aValue)
        { return double.IsNaN(aValue); }

        /// <summary>
        /// Determines whether this instance is a number. This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <returns><c>true</c> if the instance is a number; otherwise, <c>false</c>.</returns>
        public static bool IsNotNaN(this double aValue)
        { return (!double.IsNaN(aValue)); }

        /// <summary>
        /// Determines whether this instance is nearly equal to a given number. This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <param name="aOtherValue">The other value to compare against.</param>
        /// <param name="aPrecision">The maximum absolute error. Defaults to the smallest positive double.</param>
        /// <returns><c>true</c> if the instance is nearly equal; otherwise, <c>false</c>.</returns>
        public static bool
            AlmostEquals(this double aValue, double aOtherValue, double aPrecision = double.Epsilon)
        { return Precision.AlmostEqual(aValue, aOtherValue, aPrecision); }

        /// <summary>
        /// Provides an XML valid string representation of the specified double value.
        /// </summary>
        /// <param name="aValue">The value.</param>
        /// <param name="aPrecision">The precision. This refers to decimal significant digits.</param>
        /// <returns>System.String.</returns>
        public static string ToXmlFriendlyString(this double aValue, int aPrecision)
        {
            // The format string built below has no mandatory digit, so zero is handled here and
            // comes back as "0" instead of depending on what that format yields for it.
            if (aValue.AlmostEquals(0d, double.Epsilon))
            { return "0"; }
            // With aPrecision 3 the format is ".###". So 1.23456 gives "1.235", 12.0 gives "12"
            // and 0.5 gives ".5" with no leading zero. The decimal separator is always a period,
            // whatever the current culture.
            return aValue.ToString("." + new string('#', aPrecision), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Populates the specified array of double with random double values which are limited to decimal places.
        /// </summary>
        /// <param name="aDoublesArray">The double array. (Null conditional)</param>
        /// <param name="aRoundingPlaces">The desired decimal places. (Within bounds. Value can exceed range without consequence.)</param>
        /// <param name="aRandomizer">The randomizer. (Null conditional)</param>
        public static void PopulateWithRandomDoubles(this double[] aDoublesArray, int aRoundingPlaces, System.Random aRandomizer)
        {
            // Math.Round accepts only 0 to 15 digits. Out-of-range places, a null array or a null
            // randomizer return early, so the array is left unchanged and nothing is thrown.
            if (aDoublesArray.IsNull() || aRoundingPlaces < 0 || aRoundingPlaces > 15 || aRandomizer.IsNull()) return;
            // An empty array runs no iterations. Each slot is overwritten, so earlier contents are
            // lost.
            for (int i = 0; i < aDoublesArray.Length; i++)
            {
                // fill with some positive double # within 0-1, with specified precision of decimals
                aDoublesArray[i] = System.Math.Round(aRandomizer.NextDouble(), aRoundingPlaces);
            }
        }

        /// <summary>
        /// Returns the given double value if valid, empty string otherwise
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <returns><c>string</c>.</returns>
        public static string NaNlessToString(this double aValue)
        {
            // NaN becomes an empty string. Infinities are not NaN and are still formatted.
            if (aValue.IsNotNaN())
            { return aValue.ToString(); }
            // Callers cannot tell NaN apart from any other value that formats as empty.
            return string.Empty;
        }

        /// <summary>
        /// Returns the given double value if valid, empty string otherwise
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <param name="aFormatProvider">A provider to specify the format condition.</param>
        /// <returns><c>string</c>.</returns>
        public static string NaNlessToString(this double aValue, System.IFormatProvider aFormatProvider)
        {
            // This is the same NaN rule as the parameterless overload. Only the provider changes
            // the output.
            if (aValue.IsNotNaN())
            { return aValue.ToString(aFormatProvider); }
            // NaN gives an empty string whatever the provider.
            return string.Empty;
        }

        /// <summary>
        /// Returns the given double value if valid, empty string otherwise
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <param name="aFormat">A string to specify the format to use.</param>
        /// <param name="aFormatProvider">A provider to specify the format condition.</param>
        /// <returns><c>string</c>.</returns>
        public static string NaNlessToString(this double aValue, string aFormat, System.IFormatProvider aFormatProvider)
        {
            // The format and provider are used only for non-NaN values.
            if (aValue.IsNotNaN())
            { return aValue.ToString(aFormat, aFormatProvider); }
            // NaN gives an empty string whatever the format.
            return string.Empty;
        }

        /// <summary>
        /// Returns the given double value if valid, empty string otherwise
        /// This method is supposed to be null-conditional.
        /// </summary>
        /// <param name="aValue">The double.</param>
        /// <param name="aFormat">A string to specify the format to use.</param>
        /// <returns><c>string</c>.</returns>
        public static string NaNlessToString(this double aValue, string aFormat)
        {
            // The format is applied with the current culture.
            if (aValue.IsNotNaN())
            { return aValue.ToString(aFormat); }
            // NaN gives an empty string whatever the format.
            return string.Empty;
        }
    } // End of Class DoubleExtensions
} // End of Namespace Lorlato.Core
