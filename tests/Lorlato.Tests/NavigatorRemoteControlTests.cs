using System;
using System.IO;
using System.Linq;
using Lorlato.NaCl.RemoteControl.API.Common;
using Lorlato.RemoteControl;
using Xunit;

namespace Lorlato.Tests
{
    public class NavigatorRemoteControlTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test gets its own
        /// server on its own port and its own State.
        /// </summary>
        private readonly StandIn mrStandIn = new StandIn();
        private readonly NavigatorRemoteControl mrControl = new NavigatorRemoteControl();

        public NavigatorRemoteControlTests() => mrControl.AxisUrl = mrStandIn.Url;

        /// <summary>
        /// The control is disposed before the server it talks to is stopped.
        /// </summary>
        public void Dispose()
        {
            mrControl.Dispose();
            mrStandIn.Dispose();
        }

        [Fact]
        public void AvailabilityAndDeviceStatus()
        {
            Assert.True(mrControl.IsAxisAvailable());
            mrControl.SelectMaestro();
            mrControl.GetMaestroStatus(out var lConnected, out var lSelected);
            Assert.True(lConnected && lSelected);
            mrStandIn.State.DevicePresent = false;
            mrControl.GetMaestroStatus(out lConnected, out _);
            Assert.False(lConnected);
            mrControl.RebootMaestro();
            Assert.Equal(1, mrStandIn.State.Reboots);
        }

        [Fact]
        public void NothingListeningIsNotAvailable()
        {
            // Port 9 on loopback is assumed to have no listener, so the check must return false
            // instead of throwing.
            using var lControl = new NavigatorRemoteControl { AxisUrl = "http://127.0.0.1:9" };
            Assert.False(lControl.IsAxisAvailable());
        }

        [Fact]
        public void DoorPlateHolderAndKeepDoorOpen()
        {
            // Each open and close call returns true, and the matching query then confirms the new
            // position.
            Assert.True(mrControl.OpenMaestroDoor(2000));
            Assert.True(mrControl.IsMaestroDoorOpen());
            Assert.True(mrControl.CloseMaestroDoor(2000));
            Assert.True(mrControl.IsMaestroDoorClosed());
            Assert.True(mrControl.OpenMaestroPlateHolder(2000));
            Assert.True(mrControl.IsMaestroPlateHolderOpen());
            mrControl.SetKeepDoorOpen(true);
            Assert.True(mrControl.IsKeepDoorOpenSet());
            // The door reaches open only after 700 ms, and -1 waits for it however long it takes.
            var lWatch = System.Diagnostics.Stopwatch.StartNew();
            // The task keeps forcing the door to Closed until 700 ms have passed.
            // OpenMaestroDoor(-1) therefore has to keep checking past that point before it sees
            // Open.
            var lMove = System.Threading.Tasks.Task.Run(() => { while (lWatch.ElapsedMilliseconds < 700) mrStandIn.State.Door = MaestroState.Closed; mrStandIn.State.Door = MaestroState.Open; });
            Assert.True(mrControl.OpenMaestroDoor(-1));
            lMove.Wait();
        }

        [Fact]
        public void PlayControlsAndTheirCannotAnswers()
        {
            Assert.True(mrControl.CanPlay());
            mrControl.Play();
            mrControl.Pause();
            // Play is counted once, and the pause call leaves the play count at 1.
            Assert.Equal(1, mrStandIn.State.ButtonPresses["play"]);
            // Disabling only stop shows that each Can query reads its own button.
            mrStandIn.State.ButtonEnabled["stop"] = false;
            Assert.False(mrControl.CanStop());
            Assert.True(mrControl.CanPause());
        }

        [Fact]
        public void Recording()
        {
            mrControl.StartRecording();
            mrControl.GetRecordingStatus(out var lRecording, out var lCanRecord);
            Assert.True(lRecording && lCanRecord);
            mrControl.StopRecording();
            mrControl.GetRecordingStatus(out lRecording, out _);
            Assert.False(lRecording);
        }

        [Fact]
        public void Stimulation()
        {
            var lPath = Path.GetTempFileName();
            File.WriteAllBytes(lPath, new byte[] { 1, 2, 3 });
            mrControl.LoadStimulationFile(lPath);
            Assert.Equal(new byte[] { 1, 2, 3 }, mrStandIn.State.StimulationFile);
            Assert.True(mrControl.CanStimulate());
            mrControl.StartStimulating();
            Assert.Equal(AxisStimulatorState.Stimulating, mrControl.GetStimulatorState().AxisStimulatorState);
            mrControl.StopStimulating();
            Assert.Equal(StimulationState.Idle, mrStandIn.State.Stimulation.State);
            mrStandIn.State.StimulationAvailable = false;
            Assert.False(mrControl.CanStimulate());
        }

        [Fact]
        public void AnnotationAndDoseTags()
        {
            mrControl.AddAnnotationTag("hello");
            mrControl.AddDoseTag(new[] { "B5" }, new[] { "A1" }, "dose");
            Assert.Equal("hello", mrStandIn.State.AnnotationTags.Single().Text);
            Assert.Equal("B5", mrStandIn.State.DoseTags.Single().WellLocations.Single().ToString());
            // R1C4 is not accepted as a well name. A first list of two wells against a second list
            // of one is also refused. Both calls throw ArgumentException.
            Assert.Throws<ArgumentException>(() => mrControl.AddDoseTag(new[] { "R1C4" }, new[] { "A1" }, "bad"));
            Assert.Throws<ArgumentException>(() => mrControl.AddDoseTag(new[] { "B5", "B6" }, new[] { "A1" }, "unequal"));
            // Only the first tag is stored, so neither refused call added a tag.
            Assert.Single(mrStandIn.State.DoseTags);
        }

        [Fact]
        public void RawFileNameAndLoadedRawFile()
        {
            mrControl.SetRawFileName("out");
            Assert.Equal(OutputType.Raw, mrStandIn.State.Output.Format);
            // The description handed out by SetLoadedRawFile is what GetLoadedRawFile returns
            // later.
            mrControl.SetLoadedRawFile("/data/rec.raw", out var lDescription);
            mrControl.GetLoadedRawFile(out var lLocation, out var lRead);
            Assert.Equal("/data/rec.raw", lLocation);
            Assert.Equal(lDescription, lRead);
        }

        [Fact]
        public void ConfigurationUploadAndDownloadOverALongerFile()
        {
            var lUp = Path.GetTempFileName();
            var lDown = Path.GetTempFileName();
            File.WriteAllBytes(lUp, new byte[] { 7, 8 });
            // The download target starts with 10 bytes. It must end exactly 2 bytes long, so the
            // download replaces the whole file rather than writing over its start.
            File.WriteAllBytes(lDown, new byte[10]);
            mrControl.ApplyConfigurationFile(lUp, true);
            mrControl.GetConfigurationFile(lDown);
            Assert.True(mrStandIn.State.ClearOldConfig);
            Assert.Equal(new byte[] { 7, 8 }, File.ReadAllBytes(lDown));
        }

        [Fact]
        public void ExperimentFields()
        {
            mrControl.SetExperimentInvestigator("me");
            mrControl.SetExperimentDescription("desc");
            mrControl.SetExperimentFolder("/f");
            mrControl.SetExperimentRecordingName("rec");
            var lExperiment = mrStandIn.State.Experiment;
            Assert.Equal(new[] { "me", "desc", "/f", "rec" }, new[] { lExperiment.Investigator, lExperiment.Description, lExperiment.Folder, lExperiment.RecordingName });
        }

        [Fact]
        public void GasMixer()
        {
            mrControl.TurnOnGasMixer(6.5f);
            mrControl.GetGasMixerStatus(out var lOn, out var lAuto, out var lSetPoint, out _, out _);
            Assert.True(lOn);
            Assert.Equal(6.5f, lSetPoint);
            // Auto control with 5 switches auto on and replaces the 6.5 set point. Turning the
            // mixer off afterwards keeps that set point of 5.
            mrControl.AutoControlGasMixer(5f);
            mrControl.GetGasMixerStatus(out _, out lAuto, out _, out _, out _);
            Assert.True(lAuto);
            mrControl.TurnOffGasMixer();
            mrControl.GetGasMixerStatus(out lOn, out _, out lSetPoint, out _, out _);
            Assert.False(lOn);
            Assert.Equal(5f, lSetPoint);
        }

        [Fact]
        public void Heater()
        {
            mrControl.TurnOnHeater(38.5);
            mrControl.GetHeaterStatus(out var lOn, out _, out var lSetPoint, out _);
            Assert.True(lOn);
            Assert.Equal(38.5, lSetPoint);
            // Turning the heater off keeps its set point of 38.5.
            mrControl.TurnOffHeater();
            mrControl.GetHeaterStatus(out lOn, out _, out lSetPoint, out _);
            Assert.False(lOn);
            Assert.Equal(38.5, lSetPoint);
        }

        [Fact]
        public void PlateTypeAndCurrentPlate()
        {
            mrControl.SetPlateType(PlateTypeApi.CytoViewTwelveWell);
            mrControl.GetPlateType(out var lType, out _);
            Assert.Equal(PlateTypeApi.CytoViewTwelveWell, lType);
            mrStandIn.State.Plate.PlateDockedStatus = PlateDockedStatus.Docked;
            mrStandIn.State.Plate.PlateRawBarcode = "BC1";
            mrControl.GetCurrentPlate(out var lDocked, out var lBarcode);
            Assert.True(lDocked);
            Assert.Equal("BC1", lBarcode);
        }

        [Fact]
        public void WellInfoAndNotes()
        {
            // Before SetWellInfo is called, both reading and appending notes for B5 throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => mrControl.GetWellInfo("B5", out _, out _, out _, out _, out _));
            Assert.Throws<ArgumentException>(() => mrControl.AppendToWellNotes("B5", "n0"));
            mrControl.SetWellInfo("B5", "drug", "n1", "#FF0000", true, false);
            mrControl.AppendToWellNotes("B5", "n2", true);
            mrControl.GetWellInfo("B5", out var lTreatment, out var lNotes, out var lColor, out var lControl, out var lActive);
            Assert.Equal("drug", lTreatment);
            // The appended n2 comes after the existing n1.
            Assert.StartsWith("n1", lNotes);
            Assert.EndsWith("n2", lNotes);
            // The colour may come back in a different letter case.
            Assert.Equal("#FF0000", lColor, ignoreCase: true);
            Assert.True(lControl);
            Assert.False(lActive);
        }

        [Fact]
        public void PlateMapUploadDownloadAndSizeLimit()
        {
            var lUp = Path.GetTempFileName();
            var lDown = Path.GetTempFileName();
            File.WriteAllBytes(lUp, new byte[] { 4, 5, 6 });
            File.WriteAllBytes(lDown, new byte[8]);
            mrControl.SetPlateMapFromFile(lUp);
            mrControl.GetPlateMapFile(lDown);
            Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(lDown));
            // The upload file grows to 20,000,001 bytes. That upload must fail, and the stored
            // plate map must still be the earlier 3 bytes.
            using (var lBig = File.OpenWrite(lUp)) lBig.SetLength(20_000_001);
            Assert.ThrowsAny<Exception>(() => mrControl.SetPlateMapFromFile(lUp));
            Assert.Equal(new byte[] { 4, 5, 6 }, mrStandIn.State.PlateMap);
        }

        [Fact]
        public void DebugConsoleAndPlateResource()
        {
            Assert.True(mrControl.SendDebugConsoleCommand("status"));
            Assert.Equal("status", mrStandIn.State.DebugCommands.Single());
            // The barcode from the plate resource is what GetCurrentPlate reports afterwards.
            Assert.True(mrControl.SetPlateResource(new PlateResource { PlateType = PlateTypeApi.CytoViewTwelveWell, PlateRawBarcode = "X" }));
            mrControl.GetCurrentPlate(out _, out var lBarcode);
            Assert.Equal("X", lBarcode);
        }

        [Fact]
        public void HttpErrorSurfacesAsAxisApiException()
        {
            mrStandIn.State.ButtonEnabled["play"] = false;
            Assert.Throws<AxisApiException>(() => mrControl.Play());
        }
    }
}
