// A plain stand-in for the instrument's control software: it serves the paths that NavigatorRemoteControl
// (protobuf bodies) and the Axis Z remote control (JSON and JSON Patch bodies) call, decoding and encoding
// the bodies with the project's own contract classes, and keeps in memory what they set. It drives no device.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.NaCl.RemoteControl.API.Common;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.JsonPatch;
using Newtonsoft.Json;
using ProtoBuf;

namespace Lorlato.Instruments
{
    /// <summary>
    /// What the stand-in holds; tests may read and change it.
    /// </summary>
    public class StandInState
    {
        public bool DevicePresent = true;
        public NeurofaceResource Device = new NeurofaceResource { Model = "Stand-in", SerialNumber = "0000", SoftwareVersion = "1.0" };
        public int Reboots;
        public MaestroState Door, Eject;
        public bool KeepDoorOpen;
        public Experiment Experiment = new Experiment();
        public List<AnnotationTag> AnnotationTags = new List<AnnotationTag>();
        public List<DoseTag> DoseTags = new List<DoseTag>();
        public StreamNodeOutput Output;
        public RawFileResource RawFile = new RawFileResource();
        public byte[] Configuration = new byte[0];
        public bool ClearOldConfig;
        public Dictionary<string, bool> ButtonEnabled = new Dictionary<string, bool> { ["play"] = true, ["pause"] = true, ["stop"] = true };
        public Dictionary<string, int> ButtonPresses = new Dictionary<string, int> { ["play"] = 0, ["pause"] = 0, ["stop"] = 0 };
        public RecordingStatus Recording = new RecordingStatus { IsEnabled = true };
        public bool StimulationAvailable = true;
        public Stimulation Stimulation = new Stimulation();
        public string StimulationFileName;
        public byte[] StimulationFile;
        public Stimulator Stimulator = new Stimulator();
        public GasMixerStatus GasMixer = new GasMixerStatus { RegulationStatus = RegulationStatus.Paused, Co2ConcentrationSetPoint = 5, CurrentCo2Concentration = 5, GasSourceType = GasSourceTypeApi.PureCo2, IsAutoControlled = false };
        public HeaterStatus Heater = new HeaterStatus { RegulationStatus = RegulationStatus.Paused, TemperatureSetPoint = 37, CurrentTemperature = 37, IsAutoControlled = false, IsLegacyHeaterControlOn = false };
        public PlateResource Plate = new PlateResource { PlateType = PlateTypeApi.ClassicFortyEightWell, WellTags = new Dictionary<string, WellTagResource>(), PlateRawBarcode = "" };
        public byte[] PlateMap = new byte[0];
        public List<string> DebugCommands = new List<string>();

        public ConnectedMaestroStatus AxisZDevice = new ConnectedMaestroStatus { IsConnected = true, IsSelected = true };
        public int AxisZReboots;
        public AxisZExperiment AxisZExperiment = new AxisZExperiment();
        public string AxisZExportPath;
        public MaestroMechanismStatus Mechanism = new MaestroMechanismStatus();
        public GasMixerStatus AxisZGasMixer = new GasMixerStatus { RegulationStatus = RegulationStatus.Paused, Co2ConcentrationSetPoint = 5, CurrentCo2Concentration = 5, GasSourceType = GasSourceTypeApi.PureCo2, IsAutoControlled = false };
        public HeaterStatus AxisZHeater = new HeaterStatus { RegulationStatus = RegulationStatus.Paused, TemperatureSetPoint = 37, CurrentTemperature = 37, IsAutoControlled = false, IsLegacyHeaterControlOn = false };
        public string AxisZPlateMapPath;
    }

    public static class InstrumentStandIn
    {
        /// <summary>
        /// Builds the stand-in; <paramref name="aArgs" /> take the usual host options, such as --urls.
        /// </summary>
        public static WebApplication Build(string[] aArgs, StandInState aState = null)
        {
            var s = aState ?? new StandInState();
            var app = WebApplication.CreateBuilder(aArgs).Build();
            const string P = ".protobuf";

            app.MapGet(Resources.AxisRootResource, () => Results.Ok());

            // Navigator: device and mechanism
            app.MapGet(Resources.NeurofaceResource + P, () => s.DevicePresent ? Proto(s.Device) : Results.StatusCode(503));
            app.MapMethods(Resources.NeurofaceResource + P, new[] { "PATCH" }, async (HttpRequest r) =>
            {
                if ((await Read<NeurofaceResource>(r)).IsSelected) s.Device.IsSelected = true;
                return Results.Ok();
            });
            app.MapPut(Resources.NeurofaceRebootResource, () => { s.Reboots++; return Results.Ok(); });
            app.MapGet(Resources.DoorButtonResource + P, () => Proto(new MaestroOpenStatus { MaestroState = s.Door }));
            app.MapPut(Resources.DoorButtonResource + P, async (HttpRequest r) => { s.Door = (await Read<MaestroOpenStatus>(r)).MaestroState; return Results.Ok(); });
            app.MapGet(Resources.EjectButtonResource + P, () => Proto(new MaestroOpenStatus { MaestroState = s.Eject }));
            app.MapPut(Resources.EjectButtonResource + P, async (HttpRequest r) => { s.Eject = (await Read<MaestroOpenStatus>(r)).MaestroState; return Results.Ok(); });
            app.MapGet(Resources.KeepDoorOpenResource + P, () => Proto(new KeepDoorOpenStatus { IsDoorKeptOpen = s.KeepDoorOpen }));
            app.MapPut(Resources.KeepDoorOpenResource + P, async (HttpRequest r) => { s.KeepDoorOpen = (await Read<KeepDoorOpenStatus>(r)).IsDoorKeptOpen; return Results.Ok(); });

            // Navigator: experiment, tags, outputs, raw file, configuration
            app.MapMethods(Resources.Experiment + P, new[] { "PATCH" }, async (HttpRequest r) =>
            {
                var e = await Read<Experiment>(r);
                s.Experiment.RecordingName = e.RecordingName ?? s.Experiment.RecordingName;
                s.Experiment.Folder = e.Folder ?? s.Experiment.Folder;
                s.Experiment.Investigator = e.Investigator ?? s.Experiment.Investigator;
                s.Experiment.Description = e.Description ?? s.Experiment.Description;
                return Results.Ok();
            });
            app.MapPost(Resources.AnnotationTagsResource + P, async (HttpRequest r) => { s.AnnotationTags.Add(await Read<AnnotationTag>(r)); return Results.Ok(); });
            app.MapPost(Resources.DoseTagsResource + P, async (HttpRequest r) => { s.DoseTags.Add(await Read<DoseTag>(r)); return Results.Ok(); });
            app.MapPost(Resources.RawFilenameResource + P, async (HttpRequest r) => { s.Output = await Read<StreamNodeOutput>(r); return Results.Ok(); });
            app.MapPost(Resources.LoadedRawFileResource + P, async (HttpRequest r) =>
            {
                var f = await Read<RawFileResource>(r);
                s.RawFile = new RawFileResource { FilePath = f.FilePath, Description = "Loaded " + Path.GetFileName(f.FilePath) };
                return Proto(s.RawFile);
            });
            app.MapGet(Resources.LoadedRawFileResource + P, () => Proto(s.RawFile));
            app.MapPost(Resources.SelectedSourceConfig, async (HttpRequest r) =>
            {
                var form = await r.ReadFormAsync();
                s.Configuration = await Bytes(form.Files["Datastream Data"].OpenReadStream());
                s.ClearOldConfig = bool.Parse(form["clearOldConfig"]);
                return Results.Ok();
            });
            app.MapGet(Resources.SelectedSourceConfig, () => Results.Bytes(s.Configuration, "application/octet-stream"));

            // Navigator: play controls, recording, stimulation
            foreach (var button in new[] { "play", "pause", "stop" })
            {
                var path = "/axis/playcontrols/buttons/" + button;
                app.MapGet(path, () => s.ButtonEnabled[button] ? Results.Ok() : Results.StatusCode(503));
                app.MapPut(path, () =>
                {
                    if (!s.ButtonEnabled[button]) return Results.StatusCode(503);
                    s.ButtonPresses[button]++;
                    return Results.Ok();
                });
            }
            app.MapPut(Resources.RecordButtonResource + P, async (HttpRequest r) => { s.Recording.RecordingState = (await Read<RecordingStatus>(r)).RecordingState; return Results.Ok(); });
            app.MapGet(Resources.RecordButtonResource + P, () => Proto(s.Recording));
            app.MapGet(Resources.StimulationResource + P, () => s.StimulationAvailable ? Proto(s.Stimulation) : Results.StatusCode(503));
            app.MapPost(Resources.LoadStimulationResource, async (HttpRequest r) =>
            {
                var file = (await r.ReadFormAsync()).Files["stimulation"];
                s.StimulationFileName = file.FileName;
                s.StimulationFile = await Bytes(file.OpenReadStream());
                return Results.Ok();
            });
            app.MapPut(Resources.StimulationStateResource, async (HttpRequest r) =>
            {
                string state = (await r.ReadFormAsync())["state"];
                s.Stimulation.State = state == Resources.StimulationStateRunning ? StimulationState.Running : StimulationState.Idle;
                s.Stimulator.AxisStimulatorState = state == Resources.StimulationStateRunning ? AxisStimulatorState.Stimulating : AxisStimulatorState.NotStimulating;
                return Results.Ok();
            });
            app.MapGet(Resources.StimulatorResource + P, () => Proto(s.Stimulator));

            // Navigator: gas mixer and heater; a PATCH applies only the fields it carries
            app.MapGet(Resources.CurrentGasMixerResource + P, () => Proto(s.GasMixer));
            app.MapMethods(Resources.CurrentGasMixerResource + P, new[] { "PATCH" }, async (HttpRequest r) =>
            {
                var g = await Read<GasMixerStatus>(r);
                s.GasMixer.RegulationStatus = g.RegulationStatus ?? s.GasMixer.RegulationStatus;
                s.GasMixer.Co2ConcentrationSetPoint = g.Co2ConcentrationSetPoint ?? s.GasMixer.Co2ConcentrationSetPoint;
                s.GasMixer.GasSourceType = g.GasSourceType ?? s.GasMixer.GasSourceType;
                s.GasMixer.IsAutoControlled = g.IsAutoControlled ?? s.GasMixer.IsAutoControlled;
                return Results.Ok();
            });
            app.MapGet(Resources.CurrentHeaterResource + P, () => Proto(s.Heater));
            app.MapMethods(Resources.CurrentHeaterResource + P, new[] { "PATCH" }, async (HttpRequest r) =>
            {
                var h = await Read<HeaterStatus>(r);
                s.Heater.RegulationStatus = h.RegulationStatus ?? s.Heater.RegulationStatus;
                s.Heater.TemperatureSetPoint = h.TemperatureSetPoint ?? s.Heater.TemperatureSetPoint;
                s.Heater.IsAutoControlled = h.IsAutoControlled ?? s.Heater.IsAutoControlled;
                s.Heater.IsLegacyHeaterControlOn = h.IsLegacyHeaterControlOn ?? s.Heater.IsLegacyHeaterControlOn;
                return Results.Ok();
            });

            // Navigator: plate
            app.MapGet(Resources.CurrentPlateType + P, () => Proto(new PlateTypeResource { PlateType = s.Plate.PlateType ?? PlateTypeApi.Empty, PlateTypeName = (s.Plate.PlateType ?? PlateTypeApi.Empty).ToString() }));
            app.MapPut(Resources.CurrentPlateType + P, async (HttpRequest r) => { s.Plate.PlateType = (await Read<PlateTypeResource>(r)).PlateType; return Results.Ok(); });
            app.MapGet(Resources.PlateResource + P, () => Proto(s.Plate));
            app.MapPut(Resources.PlateResource + P, async (HttpRequest r) =>
            {
                s.Plate = await Read<PlateResource>(r);
                s.Plate.WellTags ??= new Dictionary<string, WellTagResource>();
                return Results.Ok();
            });
            app.MapPut(Resources.WellResource + P, async (HttpRequest r) =>
            {
                var w = await Read<WellTagResource>(r);
                s.Plate.WellTags[w.WellLocation.ToString()] = w;
                return Results.Ok();
            });
            app.MapPost(Resources.PlateMapFile, async (HttpRequest r) => { s.PlateMap = await Bytes(r.Body); return Results.Ok(); });
            app.MapGet(Resources.PlateMapFile, () => Results.Bytes(s.PlateMap, "application/octet-stream"));
            app.MapPost(Resources.DebugConsoleResource, async (HttpRequest r) => { s.DebugCommands.Add((await r.ReadFormAsync())["command"]); return Results.Ok(); });

            // Axis Z
            app.MapGet(AxisZResources.SelectedNeuroface, () => Json(s.AxisZDevice));
            app.MapPut(AxisZResources.SelectedNeurofaceReboot, () => { s.AxisZReboots++; return Results.Ok(); });
            MapJson(app, AxisZResources.SelectedExperiment, () => s.AxisZExperiment);
            app.MapPut(AxisZResources.SelectedExperimentExport, async (HttpRequest r) => { s.AxisZExportPath = (await ReadJson<FilePath>(r)).Path; return Results.Ok(); });
            app.MapPut(AxisZResources.SelectedExperimentMeasureBaseline, () => { s.AxisZExperiment.IsBaselined = true; return Results.Ok(); });
            MapJson(app, AxisZResources.SelectedMaestroMechanism, () => s.Mechanism);
            MapJson(app, AxisZResources.SelectedGasMixer, () => s.AxisZGasMixer);
            MapJson(app, AxisZResources.SelectedHeater, () => s.AxisZHeater);
            app.MapPut(AxisZResources.SelectedPlateMap, async (HttpRequest r) => { s.AxisZPlateMapPath = (await ReadJson<FilePath>(r)).Path; return Results.Ok(); });
            app.MapGet(AxisZResources.SelectedPlateMap, () => s.AxisZPlateMapPath is null ? Results.NotFound() : Results.Bytes(File.ReadAllBytes(s.AxisZPlateMapPath), "application/octet-stream"));

            return app;
        }

        static void MapJson<T>(WebApplication aApp, string aPath, System.Func<T> aState) where T : class
        {
            aApp.MapGet(aPath, () => Json(aState()));
            aApp.MapMethods(aPath, new[] { "PATCH" }, async (HttpRequest r) =>
            {
                JsonConvert.DeserializeObject<JsonPatchDocument<T>>(await new StreamReader(r.Body).ReadToEndAsync()).ApplyTo(aState());
                return Results.Ok();
            });
        }

        static async Task<T> Read<T>(HttpRequest aRequest) => Serializer.Deserialize<T>(new MemoryStream(await Bytes(aRequest.Body)));

        static async Task<T> ReadJson<T>(HttpRequest aRequest) => JsonConvert.DeserializeObject<T>(await new StreamReader(aRequest.Body).ReadToEndAsync());

        static async Task<byte[]> Bytes(Stream aStream)
        {
            var m = new MemoryStream();
            await aStream.CopyToAsync(m);
            return m.ToArray();
        }

        static IResult Proto<T>(T aValue)
        {
            var m = new MemoryStream();
            Serializer.Serialize(m, aValue);
            return Results.Bytes(m.ToArray(), "application/x-protobuf");
        }

        static IResult Json<T>(T aValue) => Results.Content(JsonConvert.SerializeObject(aValue), "application/json");
    }
}
