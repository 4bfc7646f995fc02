using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace Lorlato.Core.Measurements
{
	public static class Measurement
	{
		private static readonly Dictionary<SiUnitPrefix, Regex> msrSpecificParsers;

		private static readonly Regex msrGeneralParser;

		private static readonly Regex msrNoSiPrefixParser;

		private static readonly double msrExponentMax;

		private const string mcWhitespace = @"\s*";

		private const string mcInfinityGroup = @"Infinity";

		private const string mcIntegerGroup = @"Integer";

		private const string mcDecimalGroup = @"Decimal";

		private const string mcSignValueGroup = @"SignValue";

		private const string mcExponentGroup = @"Exponent";

		private const string mcSignExponentGroup = @"SignExponent";

		private const string mcUnitBaseGroup = @"UnitBase";

		private const string mcColonGroup = @"Colon";

		private const string mcDenominatorIntegerGroup = @"DenomInteger";

		private const string mcDenominatorDecimalGroup = @"DenomDecimal";

		internal static readonly Regex FormatRegex;

		internal const string UnitPrefixGroup = @"UnitPrefix";

		private static readonly IReadOnlyDictionary<Type, string> msrDefaultformats;

		private static Regex GetCompiledExpression(this SiUnitPrefix aDefaultUnit, bool aAllowOtherPrefix)
		{
			// The pattern accepts an optional sign, an optional "Inf..." word, integer and
			// fractional parts, an optional ":" with a denominator, an optional exponent, then the
			// prefix and any trailing non-digit text as the unit base. Every numeric group is
			// optional, so a match alone does not mean a value was read; TryParse checks the group
			// results.
			return new Regex(string.Format(@"^(?<{1}>[\+-])?{0}(?<{8}>Inf[a-z]*)?(?<{2}>\d+)?(?<{3}>\.\d+)?{0}?(?<{9}>:)?{0}?(?<{10}>\d+)?(?<{11}>\.\d+)?{0}?([eE](?<{4}>[\+-])?(?<{5}>\d+))?{0}{6}(?<{7}>(\D)*)?$",
			                               mcWhitespace,
			                               mcSignValueGroup,
			                               mcIntegerGroup,
			                               mcDecimalGroup,
			                               mcSignExponentGroup,
			                               mcExponentGroup,
			                               aAllowOtherPrefix ? string.Format(@"(?<{0}>{1}?)", UnitPrefixGroup, SiUnitPrefix.Specifiers) : aDefaultUnit.Prefix,
			                               mcUnitBaseGroup,
			                               mcInfinityGroup,
			                               mcColonGroup,
			                               mcDenominatorIntegerGroup,
			                               mcDenominatorDecimalGroup
			), RegexOptions.Compiled | RegexOptions.Singleline);
		}

		static Measurement()
		{
			// Largest power of ten a double can hold, 308. TryParse uses it to reject exponents
			// that would overflow.
			Measurement.msrExponentMax = Math.Floor(Math.Log10(double.MaxValue));
			// Matches prefix markers in format strings, such as "<k>" inside "F2<k>". Format
			// removes the marker and reads the prefix between the brackets.
			Measurement.FormatRegex = new Regex(string.Format(@"(?<{0}>[<]+{1}*[>]+)",
			                                                  UnitPrefixGroup,
			                                                  SiUnitPrefix.Specifiers), RegexOptions.Compiled | RegexOptions.Singleline);
			Measurement.msrDefaultformats = new Dictionary<Type,string>
			{
				{ typeof(float), "G15" },
				{ typeof(double), "G15" },
				{ typeof(int), string.Empty },
				{ typeof(long), string.Empty }
			};
			Measurement.msrGeneralParser = SiUnitPrefix
				.Base.GetCompiledExpression(true);
			Measurement.msrNoSiPrefixParser = SiUnitPrefix
				.Base.GetCompiledExpression(false);
			// One fixed-prefix parser per prefix, built once so TryParse with aAllowOtherPrefix
			// false never builds regexes per call.
			Measurement.msrSpecificParsers = SiUnitPrefix.All.ToDictionary(aPrefix => aPrefix,
			                                                               aPrefix => aPrefix.GetCompiledExpression(false));
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",           MessageId = "2"),
		 SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",           MessageId = "1"),
		 SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
		 SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",           MessageId = "0")]
		public static IAnonymousMeasurement Parse([NotNull] string aInput, SiUnitPrefix aDefaultUnit = null, bool aAllowOtherPrefix = true)
		{
			IAnonymousMeasurement lMeasurement;
			return !Measurement.TryParse(aInput, out lMeasurement, aDefaultUnit, aAllowOtherPrefix)
				       ? AnonymousMeasurement.InvalidValue
				       : lMeasurement;
		}


		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"),
		 SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"),
		 SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
		 SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static bool TryParse([NotNull] string aInput, [NotNull] out IAnonymousMeasurement aMeasurement, SiUnitPrefix aDefaultUnit = null, bool aAllowOtherPrefix = true)
		{
			aMeasurement = AnonymousMeasurement.InvalidValue;
			if (string.IsNullOrWhiteSpace(aInput))
			{
				return false;
			}

			// Trimming here means the anchored patterns only have to allow spacing between tokens.
			aInput = aInput.Trim();

			Regex lDesiredParser;
			// Choosing the parser: the general one captures any known prefix, while the other two
			// require one fixed prefix text, Base's being empty. With no default unit, Base is
			// assumed so the prefix check below has a value.
			if (aAllowOtherPrefix)
			{
				lDesiredParser = Measurement.msrGeneralParser;
			}
			else if (aDefaultUnit.IsNotNull())
			{
				// This lookup throws if aDefaultUnit is not one of the instances in
				// SiUnitPrefix.All, because the dictionary is keyed by those references.
				lDesiredParser = Measurement.msrSpecificParsers[aDefaultUnit];
			}
			else
			{
				lDesiredParser = Measurement.msrNoSiPrefixParser;
				aDefaultUnit = SiUnitPrefix.Base;
			}
			GroupCollection lMatchedGroups = lDesiredParser.Match(aInput).Groups;

			double lValue = 0;
			bool   lSuccess = false;

			Group lIntegerGroup = lMatchedGroups[Measurement.mcIntegerGroup], lDecimalGroup = lMatchedGroups[Measurement.mcDecimalGroup], lSignValueGroup = lMatchedGroups[Measurement.mcSignValueGroup], lExponentGroup = lMatchedGroups[Measurement.mcExponentGroup], lSignExponentGroup = lMatchedGroups[Measurement.mcSignExponentGroup], lSiPrefixGroup = lMatchedGroups[Measurement.UnitPrefixGroup], lUnitBaseGroup = lMatchedGroups[Measurement.mcUnitBaseGroup], lInfinityGroup = lMatchedGroups[Measurement.mcInfinityGroup], lColonGroup = lMatchedGroups[Measurement.mcColonGroup], lDenomIntegerGroup = lMatchedGroups[Measurement.mcDenominatorIntegerGroup], lDenomDecimalGroup = lMatchedGroups[Measurement.mcDenominatorDecimalGroup];

			if (lIntegerGroup.Success)
			{
				lSuccess = double.TryParse(lIntegerGroup.Value, out lValue);
			}

			// A fractional group of only "." (length 1) is skipped. Otherwise ".25" parses as 0.25
			// and adds to the integer part.
			if (lDecimalGroup.Success && lDecimalGroup.Length > 1)
			{
				double lDecimal;
				lSuccess = double.TryParse(lDecimalGroup.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lDecimal);
				lValue += lDecimal;
			}

			double lDenom = 0;

			if (lColonGroup.Success && lDenomIntegerGroup.Success)
			{
				lSuccess = double.TryParse(lDenomIntegerGroup.Value, out lDenom);
			}

			if (lColonGroup.Success && lDenomDecimalGroup.Success && lDenomDecimalGroup.Length > 1)
			{
				double lDecimal;
				lSuccess = double.TryParse(lDenomDecimalGroup.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lDecimal);
				lDenom += lDecimal;
			}

			// Any word starting with "Inf" sets positive infinity and success, replacing any
			// digits read before it. A leading '-' is still applied below.
			if (lInfinityGroup.Success)
			{
				lValue = double.PositiveInfinity;
				lSuccess = true;
			}

			// lSuccess holds only the result of the last TryParse that ran, so a failed integer
			// part is hidden by a decimal part that parses. Input with no digits and no infinity
			// word returns false here.
			if (!lSuccess)
			{
				// We didn't need to parse the exponent since there is no main value to apply it to.
				return false;
			}

			if (lSignValueGroup.Success && lSignValueGroup.Value[0] == '-')
			{
				lValue *= -1.0;
			}

			double lExponent = 0;
			if (lExponentGroup.Success && !double.TryParse(lExponentGroup.Value, out lExponent))
			{
				return false;
			}

			if (lSignExponentGroup.Success && lSignExponentGroup.Value[0] == '-')
			{
				lExponent *= -1.0;
			}

			// Blocks exponents at or above floor(log10(double.MaxValue)), i.e. 308, where Math.Pow
			// would leave the finite range. Large negative exponents are not limited here.
			if (lExponent >= Measurement.msrExponentMax)
			{
				return false;
			}

			lValue *= Math.Pow(10.0, lExponent);

			SiUnitPrefix lSiPrefix = null;
			// Success is true when no prefix or unit text was captured, so the default prefix applies
			// only to bare numbers (not to ratios).
			bool         lUnitBaseSuccess = lSiPrefixGroup.Length + lUnitBaseGroup.Length == 0;
			string       lUnitBase = lUnitBaseSuccess ? string.Empty : lUnitBaseGroup.Value;
			// Note that some measurements may not have a base unit. If we allow other SI prefixes, use the SI prefix, if it exists, as the unit base.
			if (!aAllowOtherPrefix)
			{
				lSiPrefix = aDefaultUnit;
			}
			else if (lUnitBaseSuccess && !lColonGroup.Success && aDefaultUnit.IsNotNull())
			{
				lSiPrefix = aDefaultUnit;
			}
			else if (lSiPrefixGroup.Success)
			{
				// An unknown prefix leaves lSiPrefix null, so the null check below rejects the
				// input.
				SiUnitPrefix.TryParsePrefix(lSiPrefixGroup.Value, out lSiPrefix);
			}

			// Without a parsed unit base, the parsed prefix is taken as the unit base instead.
			if (string.IsNullOrWhiteSpace(lUnitBase) && lSiPrefixGroup.Length > 0)
			{
				lUnitBase = lSiPrefixGroup.Value;
				SiUnitPrefix.TryParsePrefix("", out lSiPrefix);
			}

			if (lSiPrefix.IsNull())
			{
				return false;
			}

			// Prefix exponents are stored with inverted sign (kilo is -3), so multiplying by
			// 10^-Exponent turns "2 k" into 2 * 10^3 = 2000 base units.
			lValue *= Math.Pow(10.0, -1 * lSiPrefix.Exponent);

			// With a colon a Ratio is built from the value and denominator and the prefix and unit
			// text are dropped. A colon without a denominator gives a denominator of 0.
			if (lColonGroup.Success && !double.IsNaN(lDenom))
			{
				aMeasurement = new Ratio(lValue, lDenom);
			}
			else
			{
				aMeasurement = new AnonymousMeasurement(lValue, lSiPrefix, lUnitBase);
			}

			return true;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"),
		 SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string Format<tMeasurement>(tMeasurement aToFormat, [NotNull] SiUnitPrefix aUnitPrefix, bool aUseAlternate = false)
			where tMeasurement : struct, IMeasurement
		{
			SiUnitPrefix lSiPrefix = aUnitPrefix ?? SiUnitPrefix.Base;
			string lSiUnit = aUseAlternate ? lSiPrefix.AlternatePrefix : lSiPrefix.Prefix;
			// A non-null aUnitPrefix is required: the null fallback is Base, and the value is
			// scaled by 10^Exponent into the chosen prefix.
			double lValue = MeasurementTypeInformation<tMeasurement>.GetBaseValue(aToFormat) *
			                Math.Pow(10.0, lSiPrefix.Exponent);
			// lDefaultFormat always starts empty, so the per-type default from msrDefaultformats
			// always applies; an int or long type falls back to the empty format.
			var lDefaultFormat = string.Empty;
			if (string.IsNullOrWhiteSpace(lDefaultFormat))
			{
				Measurement.msrDefaultformats.TryGetValue(MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BackingType,
				                                          out lDefaultFormat);
			}

			return string.Format("{0} {1}{2}",
			                     lValue.ToString(lDefaultFormat, CultureInfo.InvariantCulture),
			                     lSiUnit,
			                     MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BaseUnit);
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static tMeasurement Parse<tMeasurement>([NotNull] string aInput, SiUnitPrefix aDefaultUnit = null, bool aAllowOtherPrefix = true)
			where tMeasurement : struct, IMeasurement
		{
			var lResult = new tMeasurement();

			// Special case for when we are parsing anonymous measurements we have no constructor to build around, so we shortcircuit around the modified constructor and just return an 'anonymous' measurement type.
			if (lResult is IAnonymousMeasurement)
			{
				return (tMeasurement)Parse(aInput, aDefaultUnit, aAllowOtherPrefix);
			}

			return TryParse(aInput, out lResult, aDefaultUnit, aAllowOtherPrefix)
				       ? lResult
				       : MeasurementTypeInformation<tMeasurement>.Construct(double.NaN);
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static bool TryParse<tMeasurement>([NotNull] string aInput, out tMeasurement? aMeasurement, SiUnitPrefix aDefaultUnit = null, bool aAllowOtherPrefix = true)
			where tMeasurement : struct, IMeasurement
		{
			tMeasurement lResult;
			bool lSuccess = TryParse(aInput, out lResult, aDefaultUnit, aAllowOtherPrefix);
			aMeasurement = lSuccess ? new tMeasurement?(lResult) : new tMeasurement?();
			return lSuccess;
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static bool TryParse<tMeasurement>([NotNull] string aInput, [NotNull] out tMeasurement aMeasurement, SiUnitPrefix aDefaultUnit = null, bool aAllowOtherPrefix = true)
			where tMeasurement : struct, IMeasurement
		{
			SIUnitAttribute lFmtAttribute = typeof(tMeasurement).GetCustomAttributes(false)
			                                                    .OfType<SIUnitAttribute>()
			                                                    .SingleOrDefault();
			if (lFmtAttribute.IsNotNull())
			{
				// A type whose SIUnitAttribute disallows prefixes forces fixed-prefix parsing even
				// when the caller allows others.
				aAllowOtherPrefix &= lFmtAttribute.AllowSiPrefix;
			}

			// Try to parse the general form, if we succeed, then we can attempt to convert from the general type.
			IAnonymousMeasurement lGeneralForm;
			bool                  lSuccess = Measurement.TryParse(aInput, out lGeneralForm, aDefaultUnit, aAllowOtherPrefix);

			// Special case for when we are parsing anonymous measurements we have no constructor to build around, so we shortcircuit around the modified constructor and just return an 'anonymous' measurement type.
			if (default(tMeasurement) is IAnonymousMeasurement)
			{
				aMeasurement = (tMeasurement)lGeneralForm;
				return lSuccess;
			}

			aMeasurement = MeasurementTypeInformation<tMeasurement>.Construct(double.NaN);
			string lParsedBase = null;
			if (lSuccess)
			{
				lParsedBase = lGeneralForm.BaseUnit;
				// If it's an exact match, or its an SI-derivative, then return true.
				if (lParsedBase.Equals(MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BaseUnit) ||
				    string.IsNullOrEmpty(lGeneralForm.BaseUnit))
				{
					aMeasurement = MeasurementTypeInformation<tMeasurement>.Construct(lGeneralForm.BaseValue);
					return true;
				}
			}

			SpecialUnitAttribute lSpecialUnit;
			if (!string.IsNullOrEmpty(lParsedBase))
			{
				// Look for something in our 'special' attributes that matches with our unit base.
				if ((lSpecialUnit = MeasurementTypeInformation<tMeasurement>.SpecialUnitAttributes
				                                                            .FirstOrDefault(a =>
				                                                                            a.BaseUnit
				                                                                                .Equals(lParsedBase))).IsNotNull())
				{
					// If we are allowed to parse speicially typed units, so we reconstruct with the special attribute type.
					if (lSpecialUnit.AllowSiPrefix || lGeneralForm.OriginalUnitPrefix.Exponent == 0)
					{
						aMeasurement =
							MeasurementTypeInformation<tMeasurement>.Construct(lGeneralForm.BaseValue * lSpecialUnit.Conversion);
						return true;
					}
				}
			}

			return false;
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public static bool IsInBounds([NotNull] this IMeasurement aSelf, IMeasurement aMinimumValue, IMeasurement aMaximumValue)
		{
			Type lType = aSelf.GetType();
			if (aMinimumValue.IsNull() || aMinimumValue.GetType() != lType ||
			    aMaximumValue.IsNull() || aMaximumValue.GetType() != lType)
			{
				// Thrown for both null bounds and bounds of another runtime type, with an empty
				// parameter name.
				throw new ArgumentNullException(string.Empty);
			}

			return aSelf.IsGreaterThanOrEqualTo(aMinimumValue) && aSelf.IsLessThanOrEqualTo(aMaximumValue);
		}

		public static string Format<tMeasurement>(tMeasurement aToFormat, [NotNull] string aFormat, [NotNull] IFormatProvider aFormatProvider)
			where tMeasurement : struct, IMeasurement
		{
			Group lSiPrefixGroup = string.IsNullOrEmpty(aFormat) ? null : Measurement.FormatRegex.Match(aFormat).Groups[Measurement.UnitPrefixGroup];
			SiUnitPrefix lOutSiPrefix = SiUnitPrefix.Base;
			string lMaybeFormat = aFormat;
			double lValue = MeasurementTypeInformation<tMeasurement>.GetBaseValue(aToFormat);
			if (lSiPrefixGroup.IsNotNull() && lSiPrefixGroup.Success)
			{
				string lGroupString = lSiPrefixGroup.Value;
				// Removes the marker so the remaining numeric format, e.g. "F2", goes to
				// double.ToString.
				lMaybeFormat = aFormat.Replace(lGroupString, string.Empty);
				// We have the format, so we use it.
				// Try to extract the Si prefix from the format region, which is just the region between the <> symbols.
				SiUnitPrefix.TryParsePrefix(lGroupString.TrimStart('<').TrimEnd('>'), out lOutSiPrefix);
				lValue = MeasurementTypeInformation<tMeasurement>.GetBaseValue(aToFormat) * Math.Pow(10.0, lOutSiPrefix.Exponent);
			}
			else
			{
				// We have no format, so we progressively convert the value from the largest prefix, yotta, to the smallest, yocto until there is a non-zero integral.
				for (sbyte lExponent = SiUnitPrefix.Yotta.Exponent; lExponent < SiUnitPrefix.Yocto.Exponent; lExponent += 3)
				{
					double lPotentialValue = lValue * Math.Pow(10.0, lExponent);
					if (Math.Floor(lPotentialValue) > 0)
					{
						SiUnitPrefix.TryGetPrefix(lExponent, out lOutSiPrefix);
						lValue = lPotentialValue;
						break;
					}
				}
			}

			if (string.IsNullOrWhiteSpace(lMaybeFormat))
			{
				Measurement.msrDefaultformats.TryGetValue(MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BackingType,
				                                          out lMaybeFormat);
			}

			return string.Format("{0} {1}{2}",
			                     lValue.ToString(lMaybeFormat, aFormatProvider),
			                     lOutSiPrefix.Prefix,
			                     MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BaseUnit);
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static tMeasurement? FromStringPersistent<tMeasurement>([NotNull] string aSerializedNumber)
			where tMeasurement : struct, IMeasurement
		{
			if (typeof(tMeasurement) == typeof(AnonymousMeasurement))
			{
				IAnonymousMeasurement lMeasurement;
				if (!Measurement.TryParse(aSerializedNumber, out lMeasurement))
				{
					lMeasurement = AnonymousMeasurement.InvalidValue;
				}

				return (tMeasurement)lMeasurement;
			}

			TypeConverter lConverter = TypeDescriptor.GetConverter(MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BackingType);
			if (lConverter.IsNotNull() && lConverter.CanConvertFrom(typeof(string)))
			{
				return MeasurementTypeInformation<tMeasurement>.Construct(lConverter.ConvertFrom(aSerializedNumber));
			}

			return null;
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static tMeasurement Deserialize<tMeasurement>([NotNull] byte[] aData, int aStartIndex)
			where tMeasurement : struct, IMeasurement
		{
			return MeasurementTypeInformation<tMeasurement>.Deserialize(aData, aStartIndex);
		}

		// Adding the 'SuppressMessage' attribute on functions like these has no actual effect. It is only required by the static code checker which insists that I do this.
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static tMeasurement Deserialize<tMeasurement>(BinaryReader aReader)
			where tMeasurement : struct, IMeasurement
		{
			// Reads exactly as many bytes as the backing type's marshalled size, e.g. 8 for a
			// double.
			int lSize = Marshal.SizeOf(MeasurementTypeInformation<tMeasurement>.MeasurmentDefintition.BackingType);
			return MeasurementTypeInformation<tMeasurement>.Deserialize(aReader.ReadBytes(lSize), 0);
		}

		/// <summary>
		/// Per-type reflection cache, filled once per closed generic type. The measurement struct
		/// must carry exactly one SIUnitAttribute and expose a static In&lt;ShortName&gt;(double)
		/// method and an As&lt;ShortName&gt; property, and BitConverter must have a
		/// To&lt;BackingType name&gt;(byte[], int) method. Otherwise the members stay null and
		/// later calls fail.
		/// </summary>
		private static class MeasurementTypeInformation<tMeasurement> where tMeasurement : struct, IMeasurement
		{
			private static readonly MethodInfo msrConstructor;

			private static readonly MethodInfo msrByteConverter;

			private static readonly PropertyInfo msrBaseValueGetter;

			public static readonly SIUnitAttribute MeasurmentDefintition;

			public static readonly SpecialUnitAttribute[] SpecialUnitAttributes;

			// This static analysis is incorrectly being thrown (it can't handle the generics here)
			[SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
			static MeasurementTypeInformation()
			{
				Type lMeasurementType = typeof(tMeasurement);

				// AnonymousMeasurement has no SIUnitAttribute, so setup is skipped and every
				// member stays null for it.
				if (lMeasurementType == typeof(AnonymousMeasurement))
				{
					return;
				}

				MeasurmentDefintition = lMeasurementType.GetCustomAttributes(false).OfType<SIUnitAttribute>().Single();
				SpecialUnitAttributes =
					lMeasurementType.GetCustomAttributes(false).OfType<SpecialUnitAttribute>().ToArray();

				string lInMethodNameDesired = "In" + MeasurmentDefintition.ShortName,
				       lAsPropertyNameDesired = "As" + MeasurmentDefintition.ShortName,
				       lToMethodNameDesired = "To" + MeasurmentDefintition.BackingType.Name;

				msrConstructor = lMeasurementType.GetMethod(lInMethodNameDesired,
				                                            new[] { typeof(double) });
				msrBaseValueGetter = lMeasurementType.GetProperty(lAsPropertyNameDesired);
				msrByteConverter = typeof(BitConverter).GetMethod(lToMethodNameDesired,
				                                                  new[] { typeof(byte[]), typeof(int) });
			}

			[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", MessageId = "0")]
			public static tMeasurement Construct(object aBaseValue)
			{
				return (tMeasurement)msrConstructor.Invoke(null, new[] { aBaseValue });
			}

			public static tMeasurement Deserialize(byte[] aBytesValue, int aStartIndex)
			{
				return Construct(msrByteConverter.Invoke(null, new object[] { aBytesValue, aStartIndex }));
			}

			[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
			public static double GetBaseValue(tMeasurement aMeasurement)
			{
				return (double)msrBaseValueGetter.GetValue(aMeasurement);
			}
		}
    }

	/// <summary>
	/// Attribute for a Formatted SI Type which maintains metadata regarding the format and allowed SI Prefixes for the type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Struct)]
	public class SIUnitAttribute : Attribute
	{
		public readonly string FullName;
		public readonly string ShortName;
		public readonly string BaseUnit;
		public readonly Type BackingType;
		public readonly bool AllowSiPrefix;

		public SIUnitAttribute(string aFullName, string aShortName, string aBaseUnit, Type aBackingType, bool aAllowSiPrefix = true)
		{
			FullName = aFullName;
			ShortName = aShortName;
			BaseUnit = aBaseUnit;
			BackingType = aBackingType;
			AllowSiPrefix = aAllowSiPrefix;
		}

		public override string ToString()
		{
			return string.Format(
			                     "{0}: ShortName = {1}, BaseUnit = {2}, Backing Type: {3}, Allow SI Prefix: {4}",
			                     FullName,
			                     ShortName,
			                     BaseUnit,
			                     BackingType.FullName,
			                     AllowSiPrefix);
		}
	}

	/// <summary>
	/// Class to contain SI (Systèmeinternational d'units) prefixes.
	/// </summary>
	public class SiUnitPrefix
	{
		/// <summary>
		/// These lookups are declared before the prefix fields so they exist when the prefix
		/// constructors add to them.
		/// </summary>
		private static readonly Dictionary<string, SiUnitPrefix> PrefixLookup = new Dictionary<string, SiUnitPrefix>();

		private static readonly Dictionary<sbyte, SiUnitPrefix> ExponentLookup = new Dictionary<sbyte, SiUnitPrefix>();

		public readonly string AlternatePrefix;
		public readonly string Name;
		public readonly string Prefix = string.Empty;
		public readonly sbyte Exponent;

		public const char YottaSpecifier = 'Y';

		public const char ZettaSpecifier = 'Z';

		public const char ExaSpecifier = 'E';

		public const char PetaSpecifier = 'P';

		public const char TeraSpecifier = 'T';

		public const char GigaSpecifier = 'G';

		public const char MegaSpecifier = 'M';

		public const char KiloSpecifier = 'k';

		public const char HectoSpecifier = 'h';

		public const string DecaSpecifier = @"da";

		public const char BaseUnitSpecifier = '\0';

		public const char BaseOtherSpecifier = '_';

		public const char DeciSpecifier = 'd';

		public const char CentiSpecifier = 'c';

		public const char MilliSpecifier = 'm';

		public const char MicroSpecifier = 'µ';

		public const char MicroOtherSpecifier = 'u';

		public const char NanoSpecifier = 'n';

		public const char PicoSpecifier = 'p';

		public const char FemtoSpecifier = 'f';

		public const char AttoSpecifier = 'a';

		public const char ZeptoSpecifier = 'z';

		public const char YoctoSpecifier = 'y';

		/// <summary>
		/// Regex alternation: "da" is tried before the single-letter class, so "da" is read as deca
		/// and not as deci followed by "a".
		/// </summary>
		public static readonly string Specifiers = string.Concat(@"(",
		                                                         DecaSpecifier,
		                                                         @"|[",
		                                                         new string(new[]
		                                                                    {
			                                                                    YottaSpecifier,
			                                                                    ZettaSpecifier,
			                                                                    ExaSpecifier,
			                                                                    PetaSpecifier,
			                                                                    TeraSpecifier,
			                                                                    GigaSpecifier,
			                                                                    MegaSpecifier,
			                                                                    KiloSpecifier,
			                                                                    HectoSpecifier,
			                                                                    BaseOtherSpecifier,
			                                                                    DeciSpecifier,
			                                                                    CentiSpecifier,
			                                                                    MilliSpecifier,
			                                                                    MicroSpecifier,
			                                                                    MicroOtherSpecifier,
			                                                                    NanoSpecifier,
			                                                                    PicoSpecifier,
			                                                                    FemtoSpecifier,
			                                                                    AttoSpecifier,
			                                                                    ZeptoSpecifier,
			                                                                    YoctoSpecifier
		                                                                    }),
		                                                         @"])");

		/// <summary>
		/// Exponents are negated against the usual SI power: Yotta is -24 and Yocto is 24, so a
		/// base value times 10^Exponent gives the count in that prefix, e.g. 5000 * 10^-3 = 5 for
		/// kilo.
		/// </summary>
		public static readonly SiUnitPrefix Yotta = new SiUnitPrefix(new string(YottaSpecifier, 1), "yotta", -24);
		public static readonly SiUnitPrefix Zetta = new SiUnitPrefix(new string(ZettaSpecifier, 1), "zetta", -21);
		public static readonly SiUnitPrefix Exa = new SiUnitPrefix(new string(ExaSpecifier, 1), "exa", -18);
		public static readonly SiUnitPrefix Peta = new SiUnitPrefix(new string(PetaSpecifier, 1), "peta", -15);
		public static readonly SiUnitPrefix Tera = new SiUnitPrefix(new string(TeraSpecifier, 1), "tera", -12);
		public static readonly SiUnitPrefix Giga = new SiUnitPrefix(new string(GigaSpecifier, 1), "giga", -9);
		public static readonly SiUnitPrefix Mega = new SiUnitPrefix(new string(MegaSpecifier, 1), "mega", -6);
		public static readonly SiUnitPrefix Kilo = new SiUnitPrefix(new string(KiloSpecifier, 1), "kilo", -3);
		public static readonly SiUnitPrefix Hecto = new SiUnitPrefix(new string(HectoSpecifier, 1), "hecto", -2);
		public static readonly SiUnitPrefix Deca = new SiUnitPrefix(DecaSpecifier, "deca", -1);
		public static readonly SiUnitPrefix Base =
			new SiUnitPrefix(new string(BaseUnitSpecifier, 0), string.Empty, 0, BaseOtherSpecifier.ToString());
		public static readonly SiUnitPrefix Deci = new SiUnitPrefix(new string(DeciSpecifier, 1), "deci", 1);
		public static readonly SiUnitPrefix Centi = new SiUnitPrefix(new string(CentiSpecifier, 1), "centi", 2);
		public static readonly SiUnitPrefix Milli = new SiUnitPrefix(new string(MilliSpecifier, 1), "milli", 3);
		public static readonly SiUnitPrefix Micro = new SiUnitPrefix(new string(MicroSpecifier, 1),
		                                                             "micro",
		                                                             6,
		                                                             MicroOtherSpecifier.ToString());
		public static readonly SiUnitPrefix Nano = new SiUnitPrefix(new string(NanoSpecifier, 1), "nano", 9);
		public static readonly SiUnitPrefix Pico = new SiUnitPrefix(new string(PicoSpecifier, 1), "pico", 12);
		public static readonly SiUnitPrefix Femto = new SiUnitPrefix(new string(FemtoSpecifier, 1), "femto", 15);
		public static readonly SiUnitPrefix Atto = new SiUnitPrefix(new string(AttoSpecifier, 1), "atto", 18);
		public static readonly SiUnitPrefix Zepto = new SiUnitPrefix(new string(ZeptoSpecifier, 1), "zepto", 21);
		public static readonly SiUnitPrefix Yocto = new SiUnitPrefix(new string(YoctoSpecifier, 1), "yocto", 24);

		public static readonly SiUnitPrefix[] All = { Yotta, Zetta, Exa, Peta, Tera, Giga, Mega, Kilo, Hecto, Deca, Base, Deci, Centi, Milli, Micro, Nano, Pico, Femto, Atto, Zepto, Yocto };

		/// <summary>
		/// Each instance registers itself in both lookups during static initialization, so
		/// duplicate prefixes or exponents throw. AlternatePrefix stays empty unless an alternate
		/// is given, e.g. "u" for micro and "_" for base.
		/// </summary>
		private SiUnitPrefix(string aPrefix, string aName, sbyte aExponent, string aAlternatePrefix = null)
		{
			Prefix = aPrefix;
			Name = aName;
			AlternatePrefix = string.Empty;
			Exponent = aExponent;

			SiUnitPrefix.ExponentLookup.Add(Exponent, this);
			SiUnitPrefix.PrefixLookup.Add(Prefix, this);
			if (!string.IsNullOrWhiteSpace(aAlternatePrefix))
			{
				SiUnitPrefix.PrefixLookup.Add(AlternatePrefix = aAlternatePrefix, this);
			}
		}

		public static bool TryGetPrefix(sbyte aExponent, out SiUnitPrefix aUnit)
		{
			return SiUnitPrefix.ExponentLookup.TryGetValue(aExponent, out aUnit);
		}

		public static bool TryParsePrefix([NotNull] string aDerivedUnit, out SiUnitPrefix aUnit)
		{
			return SiUnitPrefix.PrefixLookup.TryGetValue(aDerivedUnit, out aUnit);
		}
	}

	/// <summary>
	/// Unit type attribute for Formatted SI Type which specifies a unit conversion.
	/// </summary>
	/// <example>This sample is meant to show the declaration of a 'weird' unit similar to that of Mach.
	/// <code>
	/// [SIUnit(fullName: "Speed", shortName: "Speed", baseUnit: "m/s", backingType: typeof(double))]
	/// [SpecialUnit("Mach", 339.66)]
	/// [SpecialUnit("km/s", 1000.0, true)]
	/// [SpecialUnit("nm/hours", 1852.0)]
	/// public struct Speed : IMeasurement
	/// {
	/// </code>
	/// </example>
	[AttributeUsage(AttributeTargets.Struct, AllowMultiple = true)]
	public class SpecialUnitAttribute : Attribute
	{
		public readonly string BaseUnit;
		public readonly double Conversion;
		public readonly bool AllowSiPrefix;

		public SpecialUnitAttribute(string aBaseUnit, double aConversion, bool aAllowSiPrefix = false)
		{
			BaseUnit = aBaseUnit;
			Conversion = aConversion;
			AllowSiPrefix = aAllowSiPrefix;
		}
	}
}
