/*
 * Checks Measurement parsing and formatting: SI prefixes in both directions, a period decimal
 * separator under a comma-decimal culture, a default prefix for bare numbers, and parsing into
 * caller-defined measurement types through their attributes. It also checks Ratio's value, text
 * and equality, and that PlateType and PlateTypeApi convert into each other.
 */
using System;
using System.Globalization;
using Lorlato.Core.Measurements;
using Lorlato.NaCl.Electrodes;
using Lorlato.NaCl.RemoteControl.API.Common;
using Xunit;

namespace Lorlato.Tests
{
    public class MeasurementTests
    {
        [Fact]
        public void ParsesAndFormatsSiPrefixes()
        {
            var lParsed = Measurement.Parse("2.5 kV");
            Assert.Equal(2500, lParsed.BaseValue, 9);
            Assert.Equal("V", lParsed.BaseUnit);
            Assert.Equal(SiUnitPrefix.Kilo, lParsed.OriginalUnitPrefix);
            // 2.5 V is 2500 mV, and the format F1<m> writes it with the milli prefix and one
            // decimal, giving 2500.0 mV.
            Assert.Equal("2500.0 mV", Measurement.Parse("2.5 V").ToString("F1<m>"));
            Assert.Equal("2.5 kV", lParsed.ToString(SiUnitPrefix.Kilo));
        }

        [Fact]
        public void ParsesAndPersistsWithAPeriodOnACommaDecimalMachine()
        {
            var lCulture = CultureInfo.CurrentCulture;
            // German formatting uses a comma as the decimal separator, so this checks that parsing
            // and ToStringPersistent still use a period. The finally block restores the previous
            // culture so that later tests on this thread are not affected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var lParsed = Measurement.Parse("2.5 kV");
                Assert.Equal(2500, lParsed.BaseValue, 9);
                Assert.Equal("2.5 kV", lParsed.ToStringPersistent());
            }
            finally { CultureInfo.CurrentCulture = lCulture; }
        }

        [Fact]
        public void ABareNumberTakesTheDefaultPrefix()
        {
            // With no unit the default prefix applies, so 5 with milli gives 0.005. An explicit
            // prefix such as k overrides it, and a unit without a prefix gives 5.
            Assert.Equal(0.005, Measurement.Parse("5", SiUnitPrefix.Milli).BaseValue, 12);
            Assert.Equal(5000, Measurement.Parse("5 kV", SiUnitPrefix.Milli).BaseValue, 9);
            Assert.Equal(5, Measurement.Parse("5 V", SiUnitPrefix.Milli).BaseValue, 9);
            // A lone m is read as the unit, not as the milli prefix.
            Assert.Equal("m", Measurement.Parse("5 m", SiUnitPrefix.Milli).BaseUnit);
        }

        [Fact]
        public void TryParsesAnAnonymousMeasurement()
        {
            Assert.True(Measurement.TryParse("2 kV", out AnonymousMeasurement lParsed));
            Assert.Equal(2000, lParsed.BaseValue, 9);
        }

        [Fact]
        public void DeserializesACallersMeasurementType()
        {
            // Serialize writes the eight bytes of the double, and Deserialize reads them back from
            // offset 0 into a new Volts.
            Assert.Equal(2500, Measurement.Deserialize<Volts>(Volts.InVolts(2500).Serialize(), 0).AsVolts);
        }

        [Fact]
        public void ParsesACallersSpecialUnitInBaseUnits()
        {
            // The SpecialUnit attribute on Volts gives statV a factor of 300, so 2 statV parses to
            // 600 V.
            Assert.True(Measurement.TryParse("2 statV", out Volts lParsed));
            Assert.Equal(600, lParsed.AsVolts, 9);
        }

        [Fact]
        public void RefusesInvalidInput()
        {
            Assert.False(Measurement.TryParse("not a number", out IAnonymousMeasurement _));
        }

        [Fact]
        public void RatioFormatsAndReportsDivisionByZeroInvalid()
        {
            Assert.Equal(0.75, new Ratio(3, 4).BaseValue);
            Assert.Equal("3 : 4", new Ratio(3, 4).ToString());
            // A zero denominator makes the ratio invalid, and its text is then empty instead of a
            // quotient.
            Assert.True(new Ratio(1, 0).IsInvalid);
            Assert.Equal(string.Empty, new Ratio(1, 0).ToString());
            // Equality is checked with a zero numerator and a negative numerator, and a different
            // denominator must compare unequal.
            Assert.True(new Ratio(0, 1).Equals(new Ratio(0, 1)));
            Assert.True(new Ratio(-1, 2).Equals(new Ratio(-1, 2)));
            Assert.False(new Ratio(-1, 2).Equals(new Ratio(-1, 3)));
        }

        [Fact]
        public void PlateTypesMapBothWays()
        {
            Assert.Equal(PlateType.NinetySixWellImpedance, PlateTypeApi.ImpedanceV1NinetySixWell.ConvertToAxisPlateType());
            Assert.Equal(PlateTypeApi.CytoViewZNinetySixWell, PlateType.NinetySixWellImpedanceConductiveTech.ConvertToPlateTypeApi());
            // Every PlateType value must come back unchanged after a conversion to PlateTypeApi
            // and back.
            foreach (PlateType lType in System.Enum.GetValues(typeof(PlateType)))
                Assert.Equal(lType, lType.ConvertToPlateTypeApi().ConvertToAxisPlateType());
        }

        /// <summary>A caller's measurement type, built the way Measurement's reflection expects.</summary>
        [SIUnit("Volts", "Volts", "V", typeof(double))]
        [SpecialUnit("statV", 300)]
        private struct Volts : IMeasurement
        {
            /// <summary>
            /// The AsVolts setter is private, so the tests build a Volts value through this
            /// factory.
            /// </summary>
            public static Volts InVolts(double aValue) => new Volts { AsVolts = aValue };
            public double AsVolts { get; private set; }
            public byte[] Serialize() => BitConverter.GetBytes(AsVolts);
            public bool IsInvalid => double.IsNaN(AsVolts);
            public bool IsValid => !IsInvalid;
            /// <summary>
            /// This member and the ones below throw NotSupportedException, so a test fails if
            /// Measurement calls any of them.
            /// </summary>
            public int CompareTo(object aOther) => throw new NotSupportedException();
            public string ToString(string aFormat, IFormatProvider aProvider) => throw new NotSupportedException();
            public object Clone() => this;
            public bool IsGreaterThan(IMeasurement aRHS) => throw new NotSupportedException();
            public bool IsGreaterThanOrEqualTo(IMeasurement aRHS) => throw new NotSupportedException();
            public bool IsLessThan(IMeasurement aRHS) => throw new NotSupportedException();
            public bool IsLessThanOrEqualTo(IMeasurement aRHS) => throw new NotSupportedException();
            public string ToString(SiUnitPrefix aUnitPrefix, bool aUseAlternate = false) => throw new NotSupportedException();
            public string ToString(string aFormat) => throw new NotSupportedException();
            public string ToStringPersistent() => throw new NotSupportedException();
        }
    }
}
