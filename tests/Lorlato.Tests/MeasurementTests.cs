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
            Assert.Equal("2500.0 mV", Measurement.Parse("2.5 V").ToString("F1<m>"));
            Assert.Equal("2.5 kV", lParsed.ToString(SiUnitPrefix.Kilo));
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
            Assert.True(new Ratio(1, 0).IsInvalid);
            Assert.Equal(string.Empty, new Ratio(1, 0).ToString());
        }

        [Fact]
        public void PlateTypesMapBothWays()
        {
            Assert.Equal(PlateType.NinetySixWellImpedance, PlateTypeApi.ImpedanceV1NinetySixWell.ConvertToAxisPlateType());
            Assert.Equal(PlateTypeApi.CytoViewZNinetySixWell, PlateType.NinetySixWellImpedanceConductiveTech.ConvertToPlateTypeApi());
            foreach (PlateType lType in System.Enum.GetValues(typeof(PlateType)))
                Assert.Equal(lType, lType.ConvertToPlateTypeApi().ConvertToAxisPlateType());
        }
    }
}
