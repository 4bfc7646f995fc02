/*
 * Checks the Axis Z client against a StandIn. xUnit builds a new instance of the class for each
 * test, so each test gets its own StandIn and client. Each test calls the client, then checks
 * either the StandIn's State or what the client reads back. Dispose closes the client before the
 * StandIn.
 */
using System;
using System.IO;
using Lorlato.RemoteControl;
using Xunit;

namespace Lorlato.Tests
{
    public class AxisZRemoteControlTests : IDisposable
    {
        private readonly StandIn mrStandIn = new StandIn();
        private readonly IAxisZRemoteControl mrControl;

        public AxisZRemoteControlTests() => mrControl = new AxisZRemoteControlFactory().GetAxisZRemoteControl(mrStandIn.Url);

        public void Dispose()
        {
            mrControl.Dispose();
            mrStandIn.Dispose();
        }

        [Fact]
        public void AvailabilityDeviceStatusAndReboot()
        {
            Assert.True(mrControl.IsAxisAvailable());
            // This is an address where nothing is expected to answer, so availability has to come
            // back false instead of throwing.
            using (var lNobody = new AxisZRemoteControlFactory().GetAxisZRemoteControl("http://127.0.0.1:9"))
                Assert.False(lNobody.IsAxisAvailable());
            // The flag is changed directly on the StandIn's State, so the false read below can
            // only come from that State.
            mrStandIn.State.AxisZDevice.IsSelected = false;
            mrControl.GetMaestroStatus(out var lConnected, out var lSelected);
            Assert.True(lConnected);
            Assert.False(lSelected);
            mrControl.RebootMaestro();
            // The count starts at zero for each test, so one reboot gives 1.
            Assert.Equal(1, mrStandIn.State.AxisZReboots);
        }

        [Fact]
        public void ExperimentFieldsBaselineAndExport()
        {
            mrControl.SetExperimentName("rec");
            mrControl.SetExperimentInvestigator("me");
            mrControl.SetExperimentDescription("desc");
            var lExperiment = mrStandIn.State.AxisZExperiment;
            Assert.Equal(new[] { "rec", "me", "desc" }, new[] { lExperiment.RecordingName, lExperiment.Investigator, lExperiment.Description });
            // A new experiment is not baselined until MeasureBaseline is called.
            Assert.False(mrControl.IsExperimentBaselined());
            mrControl.MeasureBaseline();
            Assert.True(mrControl.IsExperimentBaselined());
            mrControl.ExportExperimentImx("/exports/e.imx");
            Assert.Equal("/exports/e.imx", mrStandIn.State.AxisZExportPath);
        }

        [Fact]
        public void DoorPlateHolderAndKeepDoorOpen()
        {
            Assert.True(mrControl.OpenMaestroDoor(2000));
            Assert.True(mrControl.IsMaestroDoorOpen());
            Assert.True(mrControl.CloseMaestroDoor(2000));
            Assert.True(mrControl.IsMaestroDoorClosed());
            Assert.True(mrControl.OpenMaestroPlateHolder(2000));
            Assert.True(mrControl.IsMaestroPlateHolderOpen());
            mrControl.SetKeepDoorOpen(true);
            Assert.True(mrControl.IsKeepDoorOpenSet());
        }

        [Fact]
        public void GasMixerAndHeater()
        {
            mrControl.TurnOnGasMixer(6f);
            mrControl.GetGasMixerStatus(out var lGasOn, out _, out var lCo2, out _, out _);
            Assert.True(lGasOn);
            Assert.Equal(6f, lCo2);
            mrControl.AutoControlGasMixer(5f);
            mrControl.GetGasMixerStatus(out _, out var lGasAuto, out _, out _, out _);
            Assert.True(lGasAuto);
            mrControl.TurnOffGasMixer();
            mrControl.GetGasMixerStatus(out lGasOn, out lGasAuto, out _, out _, out _);
            // Turning the mixer off has to clear both the on flag and the auto flag.
            Assert.False(lGasOn || lGasAuto);
            mrControl.TurnOnHeater(38);
            mrControl.GetHeaterStatus(out var lHeaterOn, out _, out var lTemperature, out _);
            Assert.True(lHeaterOn);
            Assert.Equal(38, lTemperature);
            mrControl.AutoControlHeater(36);
            mrControl.TurnOffHeater();
            // After AutoControlHeater(36) and then TurnOffHeater, the heater reads as off but
            // still auto-controlled, with a set point of 36. Turning the heater off leaves those
            // two values as they were.
            mrControl.GetHeaterStatus(out lHeaterOn, out var lHeaterAuto, out lTemperature, out _);
            Assert.False(lHeaterOn);
            Assert.True(lHeaterAuto);
            Assert.Equal(36, lTemperature);
        }

        [Fact]
        public void PlateMapSetAndGet()
        {
            var lServerFile = Path.GetTempFileName();
            var lLocal = Path.GetTempFileName();
            File.WriteAllBytes(lServerFile, new byte[] { 1, 2 });
            // Only a path is handed over here. The bytes written to lServerFile are expected to
            // come back in lLocal after passing through SetPlateMapFromFile and GetPlateMapFile.
            mrControl.SetPlateMapFromFile(lServerFile);
            mrControl.GetPlateMapFile(lLocal);
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(lLocal));
        }

        [Fact]
        public void HttpErrorSurfacesAsAxisApiException()
        {
            // No plate map has been set in this test, so the request fails and the client is
            // expected to raise AxisApiException.
            Assert.Throws<AxisApiException>(() => mrControl.GetPlateMapFile(Path.GetTempFileName()));
        }
    }
}
