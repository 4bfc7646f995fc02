using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace Lorlato.Core.Measurements
{
    /// <summary>
    /// Class AnonymousMeasurement.
    /// This is a value type (struct). Careful with boxing and unboxing.
    /// </summary>
    [DataContract]
    public struct AnonymousMeasurement
        : IAnonymousMeasurement
    {
        /// <summary>
        /// The full name.
        /// </summary>
        public const string FullName = "AnonymousMeasurement";

        /// <summary>
        /// Gets the base value using which all operations are carried.
        /// </summary>
        /// <value>The base value.</value>
        [NotNull]
        public double BaseValue { get; }

        /// <summary>
        /// Gets the unit prefix in the original form using which measurement was initiated. (i.e. without converting to base).
        /// </summary>
        /// <value>The unit prefix.</value>
        [CanBeNull]
        public SiUnitPrefix OriginalUnitPrefix { get; }

        /// <summary>
        /// Gets the base unit symbol.
        /// </summary>
        /// <value>The base unit symbol.</value>
        [NotNull]
        public string BaseUnit { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnonymousMeasurement" /> class.
        /// </summary>
        /// <param name="aBaseValue">The base value using which all operations are carried.</param>
        /// <param name="aUnitPrefix">The unit prefix in the original form using which measurement was initiated. (i.e. without converting to base).</param>
        /// <param name="aBaseUnit">The base unit symbol.</param>
        public AnonymousMeasurement(double aBaseValue, [CanBeNull] SiUnitPrefix aUnitPrefix,
            [NotNull] string aBaseUnit)
        {
            // BaseValue is stored as given, including NaN or negative values. No unit conversion
            // happens here.
            BaseValue = aBaseValue;
            // A null prefix is allowed. Formatting then prints the value with no prefix, and
            // IsInvalid also depends on it being null.
            OriginalUnitPrefix = aUnitPrefix;
            // Trimming makes " m" and "m" the same unit for comparison and hashing. A null unit
            // throws here because Trim is called on it.
            BaseUnit = aBaseUnit.Trim();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="AnonymousMeasurement" /> class from being created by other means.
        /// </summary>
        /// <param name="aBaseValue">The base value.</param>
        /// <param name="aTemplate">The template to replicate from.</param>
        private AnonymousMeasurement(double aBaseValue, AnonymousMeasurement aTemplate)
            : this(aBaseValue, aTemplate.OriginalUnitPrefix, aTemplate.BaseUnit) { }

        /// <summary>
        /// Gets the invalid value which is invalid and for irregular operations or initial defaults.
        /// </summary>
        /// <value>The invalid value.</value>
        [NotNull]
        [IgnoreDataMember]
        public static readonly AnonymousMeasurement InvalidValue = new AnonymousMeasurement(double.NaN, null,
            string.Empty);

        /// <summary>
        /// Determines whether this instance is invalid.
        /// </summary>
        /// <value><c>true</c> if this instance is invalid; otherwise, <c>false</c>.</value>
        [IgnoreDataMember]
        public bool IsInvalid
        {
            // All three conditions must hold. A NaN value that still has a unit or a prefix counts
            // as valid.
            get { return (double.IsNaN(BaseValue) && string.IsNullOrWhiteSpace(BaseUnit) && OriginalUnitPrefix.IsNull()); }
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        [IgnoreDataMember]
        public bool IsValid
        {
            // This is the exact negation of IsInvalid, so the two can never disagree.
            get { return !IsInvalid; }
        }

        /// <summary>
        /// Converts the measurement to a preferred unit prefix for presentation, sample analysis, machine specification, etc.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// Use if default behaviour is not desired.
        /// </summary>
        /// <param name="aUnitPrefix">The unit prefix.</param>
        /// <param name="aUseAlternate">if set to <c>true</c> use alternate unit symbols. e.g. Î¼ for greek mu and u for programmers' mu.</param>
        /// <returns>System.String.</returns>
        public string ToString(SiUnitPrefix aUnitPrefix, bool aUseAlternate = false)
        {
            // Equality with InvalidValue goes through Equals(IAnonymousMeasurement). Every
            // instance whose IsValid is false therefore formats as empty.
            if (Equals(InvalidValue))
            { return string.Empty; }
            // A null prefix falls back to the parameterless ToString, which uses "G15" and the
            // original prefix.
            if (aUnitPrefix.IsNull())
            { return ToString(); }
            // BaseValue is scaled into the requested prefix, as Measurement.Format does, and
            // followed by the symbol, Prefix or AlternatePrefix, and the unit.
            return $"{BaseValue * Math.Pow(10.0, aUnitPrefix.Exponent)} {(aUseAlternate ? aUnitPrefix.AlternatePrefix : aUnitPrefix.Prefix)}{BaseUnit}";
        }

        /// <summary>
        /// Returns the converted/invariant string used for persistent storage, identification, machine interface data, etc.
        /// Use when storing/retrieving from database.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ToString()
        { return ToString("G15", System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [CanBeNull]
        public object Clone()
        { return (new AnonymousMeasurement(BaseValue, this)); }

        /// <summary>
        /// Converts the measurement to a preferred format for presentation, sample analysis, machine specification, etc.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// Use if default behaviour is not desired.
        /// </summary>
        /// <param name="aFormat">The format.</param>
        /// <returns>System.String.</returns>
        public string ToString([CanBeNull] string aFormat)
        { return ToString(aFormat, null); }

        /// <summary>
        /// Converts the measurement to a preferred format for presentation, sample analysis, machine specification, etc.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// Use if default behaviour is not desired.
        /// </summary>
        /// <param name="aFormat">The format.</param>
        /// <param name="aFormatProvider">The format provider.</param>
        /// <returns>System.String.</returns>
        [CanBeNull]
        public string ToString([CanBeNull] string aFormat, [CanBeNull] IFormatProvider aFormatProvider)
        {
            // Invalid instances give an empty string before any format parsing happens.
            if (Equals(InvalidValue))
            { return string.Empty; }

            // prefix format
            Group prefixGroup = string.IsNullOrEmpty(aFormat) ? null : Measurement.FormatRegex.Match(aFormat).Groups["UnitPrefix"];
            // The original prefix is the default when the format names none.
            SiUnitPrefix unitPrefix = OriginalUnitPrefix;
            // The numeric format is the caller's format unless a bracketed prefix part is found
            // and removed.
            string formatLessPrefix = aFormat;
            // The value starts as the unscaled base value. It is scaled only when some prefix
            // applies.
            double value = BaseValue;
            // The group is null when the format is null or empty, so the null check must come
            // before Success.
            if (prefixGroup.IsNotNull() && prefixGroup.Success)
            {
                // The matched text keeps its angle brackets so that Replace strips the whole
                // "<...>" token.
                string prefixFormat = prefixGroup.Value;
                // Replace removes every occurrence of the token from the numeric format, not just
                // the first.
                formatLessPrefix = aFormat.Replace(prefixFormat, string.Empty);
                // unitPrefix is an out argument, so a failed parse overwrites the original prefix
                // with whatever TryParsePrefix assigns.
                SiUnitPrefix.TryParsePrefix(prefixFormat.TrimStart('<').TrimEnd('>'), out unitPrefix);
            }
            // Example: BaseValue 0.002 with a prefix Exponent of 3 gives value 0.002 * 10^3 = 2.
            if (unitPrefix.IsNotNull())
            { value = BaseValue * Math.Pow(10, unitPrefix.Exponent); }

            // A null prefix prints nothing before the unit. The numeric part uses the remaining
            // format and the provider.
            return $"{value.ToString(formatLessPrefix, aFormatProvider)} {unitPrefix?.Prefix}{BaseUnit}";
        }

        /// <summary>
        /// Converts the measurement to a persistence-friendly (invariant) format for presentation, sample analysis, machine specification, etc.
        /// Negative numbers are never displayed to denote invalid measurements.
        /// Use if default behaviour is not desired.
        /// </summary>
        /// <returns>System.String.</returns>
        public string ToStringPersistent()
        { return ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// Serializes the object into well-ordered byte stream for processing through interfaces.
        /// </summary>
        /// <returns>System.Byte[].</returns>
        public byte[] Serialize()
        { throw (new NotSupportedException()); }

        /// <summary>
        /// Verifies a RHS object for comparison.
        /// </summary>
        /// <param name="aRhs">The object to compare with.</param>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidOperationException">Units do not match</exception>
        private IAnonymousMeasurement VerifyForCompare(IMeasurement aRhs)
        {
            // Only AnonymousMeasurement instances are accepted. A null or any other IMeasurement
            // type throws ArgumentException.
            if (aRhs.IsNull() || aRhs.IsNotA<AnonymousMeasurement>())
            { throw (new ArgumentException()); }
            // The cast is always non-null here because the type check above passed.
            var otherMeasurement = aRhs as IAnonymousMeasurement;
            // Units are compared ordinally and case-sensitively after the constructor's trim.
            // Prefixes are ignored because base values are compared.
            if (BaseUnit.Equals(otherMeasurement.BaseUnit))
            { return (otherMeasurement); }
            // Different units throw InvalidOperationException rather than returning a result.
            throw (new InvalidOperationException("Units do not match"));
        }

        /// <summary>
        /// Determines whether [is comparable to] [the specified other measurement].
        /// </summary>
        /// <param name="aOther">The other measurement.</param>
        /// <returns><c>true</c> if comparable, <c>false</c> otherwise.</returns>
        public bool IsComparableTo(IAnonymousMeasurement aOther)
        {
            // A null or empty unit is comparable only to another null or empty unit.
            if (string.IsNullOrEmpty(BaseUnit))
            { return (string.IsNullOrEmpty(aOther.BaseUnit)); }
            // This is an ordinal comparison, so "m" and "M" are not comparable.
            return (string.Equals(BaseUnit, aOther.BaseUnit));
        }

        /// <summary>
        /// Tries to compare against another object of same type. Unequal objects do not break the chain.
        /// Output parameter is valid only when return value is true.
        /// </summary>
        /// <param name="aOther">What to compare with.</param>
        /// <param name="aResult">The result.</param>
        /// <returns>True if the measurements are comparable, false otherwise.</returns>
        public bool TryCompareTo(IAnonymousMeasurement aOther, out int aResult)
        {
            // Only BaseValue is read. Prefixes take no part in ordering.
            double thisValue = BaseValue;
            // aResult is always assigned, even when the units differ. It is meaningful only if the
            // method returns true. In double.CompareTo, NaN sorts below every number.
            aResult = thisValue.CompareTo(aOther.BaseValue);

            // Unlike VerifyForCompare, mismatched units give false instead of throwing.
            return IsComparableTo(aOther);
        }

        /// <summary>
        /// Compares this instance to a given properly typed instance.
        /// </summary>
        /// <param name="aOther">Other instance to compare with.</param>
        /// <returns>
        ///   <list type="Int32">
        ///     <item>
        ///       <c>1</c>
        ///       <description> This instance is greater. </description>
        ///     </item>
        ///     <item>
        ///       <c>0</c>
        ///       <description> Both instances are equal. </description>
        ///     </item>
        ///     <item>
        ///       <c>-1</c>
        ///       <description> Other instance is greater. </description>
        ///     </item>
        ///   </list>
        /// </returns>
        public int CompareTo(IAnonymousMeasurement aOther)
        {
            // The units are not checked here. Values of different units are ordered purely by
            // number.
            double thisValue = BaseValue;
            // double.CompareTo treats NaN as equal to NaN and smaller than any number, so invalid
            // values sort first.
            return thisValue.CompareTo(aOther.BaseValue);
        }

        /// <summary>
        /// Compares this instance to a given unknown object.
        /// </summary>
        /// <param name="aOther">Other instance to compare with.</param>
        /// <returns>
        ///   <list type="Int32">
        ///     <item>
        ///       <c>1</c>
        ///       <description> This instance is greater. </description>
        ///     </item>
        ///     <item>
        ///       <c>0</c>
        ///       <description> Both instances are equal. </description>
        ///     </item>
        ///     <item>
        ///       <c>-1</c>
        ///       <description> Other instance is greater. </description>
        ///     </item>
        ///   </list>
        /// </returns>
        public int CompareTo(object aOther)
        {
            // A null or a non-IAnonymousMeasurement argument throws ArgumentException instead of
            // sorting first.
            if (aOther.IsNull() || aOther.IsNotA<IAnonymousMeasurement>())
            { throw (new ArgumentException()); }
            // The explicit cast selects the typed overload instead of recursing into this one.
            return (CompareTo((IAnonymousMeasurement)aOther));
        }

        #region Equality / Hash Code / Operators
        /// <summary>
        /// Returns true if this is the same as other.
        /// </summary>
        /// <param name="aOther">The other object to compare.</param>
        /// <returns>System.Boolean.</returns>
        public bool Equals(IAnonymousMeasurement aOther)
        {
            // A null argument never equals this instance.
            if (aOther.IsNull())
            { return false; }
            // double.Equals, unlike ==, treats NaN as equal to NaN, so NaN values with the same
            // unit compare equal.
            double thisValue = BaseValue;
            // Two instances are equal if this one is invalid and the other is not valid, or if
            // their units are comparable and their values match. The prefix is ignored, so 2 with
            // prefix k and 2 with no prefix are equal.
            return (((IsInvalid && !aOther.IsValid) || (IsComparableTo(aOther) && thisValue.Equals(aOther.BaseValue))));
        }

        /// <summary>
        /// Returns true if this is the same as other.
        /// </summary>
        /// <param name="aOther">The other object.</param>
        /// <returns>System.Boolean.</returns>
        public override bool Equals(object aOther)
        {
            // A null argument never equals a struct instance.
            if (aOther.IsNull())
            { return (false); }
            // Only a boxed AnonymousMeasurement can be equal. Other IAnonymousMeasurement
            // implementations are always unequal through this overload.
            return (aOther is AnonymousMeasurement) && (Equals((AnonymousMeasurement)aOther));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        { return (BaseValue.GetHashCode() * 397) ^ (BaseUnit.IsNotNull() ? BaseUnit.GetHashCode() : 0); }

        /// <summary>
        /// Determines if the two specified instances are equal to each other.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if both instances are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return aLeft.Equals((IAnonymousMeasurement)aRight); }

        /// <summary>
        /// Determines if the two specified instances are unequal.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if both instances are unequal; otherwise, <c>false</c>.</returns>
        public static bool operator !=(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return !aLeft.Equals((IAnonymousMeasurement)aRight); }

        /// <summary>
        /// Determines if the left instance is greater than right instance.
        /// This operator does not check for validity.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        public static bool operator >(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return aLeft.BaseValue > aLeft.VerifyForCompare(aRight).BaseValue; }

        /// <summary>
        /// Determines if the left instance is greater than or equal to right instance.
        /// This operator does not check for validity.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        public static bool operator >=(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return aLeft.BaseValue >= aLeft.VerifyForCompare(aRight).BaseValue; }

        /// <summary>
        /// Determines if the left instance is less than or equal right instance.
        /// This operator does not check for validity.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        public static bool operator <=(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return aLeft.BaseValue <= aLeft.VerifyForCompare(aRight).BaseValue; }

        /// <summary>
        /// Determines if the left instance is less than right instance.
        /// This operator does not check for validity.
        /// </summary>
        /// <param name="aLeft">The1st instance.</param>
        /// <param name="aRight">The2nd instance.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        public static bool operator <(AnonymousMeasurement aLeft, AnonymousMeasurement aRight)
        { return aLeft.BaseValue < aLeft.VerifyForCompare(aRight).BaseValue; }

        /// <summary>
        /// Determines if this instance is greater than right hand side measurement.
        /// This methods checks for validity of comparability, all other methods do not.
        /// </summary>
        /// <param name="aRhs">The right hand side measurement.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidOperationException">Units do not match</exception>
        public bool IsGreaterThan(IMeasurement aRhs)
        { return BaseValue > VerifyForCompare(aRhs).BaseValue; }

        /// <summary>
        /// Determines if this instance is greater than or equal to right hand side measurement.
        /// This methods checks for validity of comparability, all other methods do not.
        /// </summary>
        /// <param name="aRhs">The right hand side measurement.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidOperationException">Units do not match</exception>
        public bool IsGreaterThanOrEqualTo(IMeasurement aRhs)
        { return BaseValue >= VerifyForCompare(aRhs).BaseValue; }

        /// <summary>
        /// Determines if this instance is lesser than right hand side measurement.
        /// This methods checks for validity of comparability, all other methods do not.
        /// </summary>
        /// <param name="aRhs">The right hand side measurement.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidOperationException">Units do not match</exception>
        public bool IsLessThan(IMeasurement aRhs)
        { return BaseValue < VerifyForCompare(aRhs).BaseValue; }

        /// <summary>
        /// Determines if this instance is lesser than or equal to right hand side measurement.
        /// This methods checks for validity of comparability, all other methods do not.
        /// </summary>
        /// <param name="aRhs">The right hand side measurement.</param>
        /// <returns><c>true</c> if given direction of comparison returns true; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidOperationException">Units do not match</exception>
        public bool IsLessThanOrEqualTo(IMeasurement aRhs)
        { return BaseValue <= VerifyForCompare(aRhs).BaseValue; }
        #endregion
    }
}
