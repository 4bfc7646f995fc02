/*
 * Protocol Buffer contracts and route constants for the NaCl remote-control API. They cover tags,
 * experiment details, gas mixer and heater status, device, plate, stimulation, raw-file and output
 * data, with URL paths and policy names collected in Resources. Most types only carry data.
 * WellLocationResource converts between 1-based row/column bytes and names such as "B5".
 * WellTagResource is built from a WellTreatmentTagEntry and exposes its colour as three bytes, a
 * packed int or a "#RRGGBB" string. PlateTypeResourceExtensions maps the API plate enum to the
 * internal PlateType and back, and sends unlisted values to Empty in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using Lorlato.Core;
using Lorlato.Core.Measurements;
using Lorlato.DataFlow.Wells;
using Lorlato.Files.Tagging;
using Lorlato.NaCl;
using Lorlato.NaCl.Electrodes;

namespace Lorlato.NaCl.RemoteControl.API.Common
{
    [ProtoContract]
    public class AnnotationTag
    {
        [ProtoMember(1)]
        public string Text { get; set; }
    }

    [ProtoContract]
    public class DoseTag
    {
        /// <summary>
        /// protobuf-net writes a null array and an empty array alike as no elements, so the
        /// receiver gets null for either, and readers of these arrays must allow for null.
        /// </summary>
        [ProtoMember(1)]
        public WellLocationResource[] WellLocations { get; set; }

        [ProtoMember(2)]
        public WellLocationResource[] SourceWellLocations { get; set; }

        [ProtoMember(3)]
        public string Description { get; set; }
    }

    /// <summary>
    /// Uses the same member numbers for the same four fields as AxisZExperiment but has no
    /// IsBaselined. Because fields match by number, a message of one type read as the other keeps
    /// these four fields and skips member 5 as unknown.
    /// </summary>
    [ProtoContract]
    public class Experiment
    {
        [ProtoMember(1)]
        public string RecordingName { get; set; }

        [ProtoMember(2)]
        public string Folder { get; set; }

        [ProtoMember(3)]
        public string Investigator { get; set; }

        [ProtoMember(4)]
        public string Description { get; set; }
    }

    [ProtoContract]
    public class GasMixerStatus
    {
        /// <summary>
        /// A nullable member that is null is not written, so a receiver can tell "not reported"
        /// from a reported value. CurrentCo2Concentration is not nullable, so a missing value reads
        /// as 0.
        /// </summary>
        [ProtoMember(1)]
        public RegulationStatus? RegulationStatus { get; set; }

        [ProtoMember(2)]
        public float? Co2ConcentrationSetPoint { get; set; }

        [ProtoMember(3)]
        public float CurrentCo2Concentration { get; set; }
        
        /// <summary>
        /// Member numbers need not be contiguous. Numbers 4 and 5 are not assigned in this class.
        /// </summary>
        [ProtoMember(6)]
        public GasSourceTypeApi? GasSourceType { get; set; }

        [ProtoMember(7)]
        public bool? IsAutoControlled { get; set; }

        /// <summary>
        /// Interpolating a null nullable gives empty text, so an unreported set point prints as
        /// "CO2ConcentrationSetPoint: ," rather than failing.
        /// </summary>
        public override string ToString()
        {
        return $"RegulationStatus: {RegulationStatus}, CO2ConcentrationSetPoint: {Co2ConcentrationSetPoint}, " +
            $"CurrentCO2Concentration: {CurrentCo2Concentration}, GasSourceType: {GasSourceType}, " +
            $"IsAutoControlled: {IsAutoControlled}";
        }
    }

    [ProtoContract]
    public class HeaterStatus
    {
        [ProtoMember(1)]
        public RegulationStatus? RegulationStatus { get; set; }

        [ProtoMember(2)]
        public double? TemperatureSetPoint { get; set; }

        [ProtoMember(3)]
        public double CurrentTemperature { get; set; }

        [ProtoMember(4)]
        public bool? IsAutoControlled { get; set; }

        [ProtoMember(5)]
        public bool? IsLegacyHeaterControlOn { get; set; }

        public override string ToString()
        {
            // Prints four of the five members. IsLegacyHeaterControlOn does not appear in the
            // text.
            return $"RegulationStatus: {RegulationStatus} TemperatureSetPoint: {TemperatureSetPoint} CurrentTemperature: {CurrentTemperature} " +
                   $"IsAutoControlled: {IsAutoControlled}";
        }
    }

    [ProtoContract]
    public class NeurofaceResource
    {
        [ProtoMember(1)]
        public bool IsSelected { get; set; }

        [ProtoMember(2)]
        public string Model { get; set; }

        [ProtoMember(3)]
        public string Uri { get; set; }

        [ProtoMember(4)]
        public string SerialNumber { get; set; }

        [ProtoMember(5)]
        public string SoftwareVersion { get; set; }
    }

    [ProtoContract]
    public class PlateResource
    {
        /// <summary>
        /// Nullable here, so a plate resource can be sent without a type. PlateTypeResource below
        /// uses the non-nullable form.
        /// </summary>
        [ProtoMember(1)]
        public PlateTypeApi? PlateType { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, WellTagResource> WellTags { get; set; }

        [ProtoMember(3)]
        public PlateDockedStatus PlateDockedStatus { get; set; }

        [ProtoMember(4)]
        public string PlateRawBarcode { get; set; }
    }

    [ProtoContract]
    public class PlateTypeResource
    {
        [ProtoMember(1)]
        public PlateTypeApi PlateType { get; set; }

        [ProtoMember(2)]
        public string PlateTypeName { get; set; }

        /// <summary>
        /// Prints only the enum name. PlateTypeName does not appear in the text.
        /// </summary>
        public override string ToString()
        {
            return $"PlateType: {PlateType.ToString()}";
        }
    }

    [ProtoContract]
    public class KeepDoorOpenStatus
    {
        [ProtoMember(1)]
        public bool IsDoorKeptOpen { get; set; }
    }

    [ProtoContract]
    public class MaestroOpenStatus
    {
        [ProtoMember(1)]
        public MaestroState MaestroState { get; set; }
    }

    [ProtoContract]
    public class RecordingStatus
    {
        [ProtoMember(1)]
        public RecordingState RecordingState { get; set; }

        [ProtoMember(2)]
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Holds compile-time constants. C# copies const values into each assembly that uses them, so
    /// changing a value here means rebuilding every client and server that references it.
    /// </summary>
    public class Resources
    {
        public static class Policies
        {
            /// <summary>
            /// Policy names, not URL paths, are kept apart from the routes in this nested class.
            /// </summary>
            public const string AllowCors = "AllowCors";
            public const string RequireMeaAutomationLicense = "RequireMeaAutomationLicense";
        }

        public const string AxisRootResource = "/axis";
        public const string DebugConsoleResource = "/axis/debugconsole";
        public const string PlayButtonResource = "/axis/playcontrols/buttons/play";
        public const string PauseButtonResource = "/axis/playcontrols/buttons/pause";
        public const string StopButtonResource = "/axis/playcontrols/buttons/stop";
        public const string RecordButtonResource = "/axis/playcontrols/buttons/record";
        public const string LoadedRawFileResource = "/axis/playcontrols/rawFile";
        public const string EjectButtonResource = "/axis/playcontrols/buttons/eject";
        public const string DoorButtonResource = "/axis/playcontrols/buttons/door";
        public const string KeepDoorOpenResource = "/axis/playcontrols/buttons/keepdooropen";
        public const string AnnotationTagsResource = "/axis/streams/selected/tags/annotation";
        public const string DoseTagsResource = "/axis/streams/selected/tags/dose";
        public const string RawFilenameResource = "/axis/streams/selected/outputs";
        public const string SelectedSourceConfig = "/axis/streams/selected/configuration";
        /// <summary>
        /// The four experiment sub-routes below extend this path, so a change here needs matching
        /// changes to each of them.
        /// </summary>
        public const string Experiment = "/axis/streams/selected/experiment";
        public const string ExperimentFolder = "/axis/streams/selected/experiment/folder";
        public const string ExperimentInvestigator = "/axis/streams/selected/experiment/investigator";
        public const string ExperimentId = "/axis/streams/selected/experiment/id";
        public const string ExperimentDescription = "/axis/streams/selected/experiment/description";
        /// <summary>
        /// These two values are stimulation state names, not paths, even though they sit among the
        /// routes.
        /// </summary>
        public const string StimulationStateRunning = "running";
        public const string StimulationStateIdle = "idle";
        public const string LoadStimulationResource = "/axis/stimulations/selected/load";
        public const string StimulationResource = "/axis/stimulations/selected";
        public const string StimulationStateResource = "/axis/stimulations/selected/state";
        public const string StimulatorResource = "/axis/neurofaces/current/stimulator";
        public const string NeurofaceResource = "/axis/neurofaces/current";
        public const string NeurofaceRebootResource = "/axis/neurofaces/current/reboot";
        public const string CurrentGasMixerResource = "/axis/neurofaces/current/gasmixer";
        public const string CurrentGasMixerStatus = "/axis/neurofaces/current/gasmixer/status";
        public const string CurrentHeaterResource = "/axis/neurofaces/current/heater";
        public const string PlateResource = "/axis/neurofaces/current/plate";
        public const string WellResource = "/axis/neurofaces/current/plate/well";
        public const string PlateMapFile = "/axis/neurofaces/current/plate/file";
        public const string CurrentPlateType = "/axis/neurofaces/current/plate/type";
        public const string Swagger = "/swagger/v1/swagger.json";
        /// <summary>
        /// A route fragment with a {format} placeholder in braces rather than a literal path.
        /// </summary>
        public const string FormatExtension = ".{format}";
        /// <summary>
        /// A build configuration name, not a route.
        /// </summary>
        public const string AssemblyConfigurationDebug = "Debug";
    }

    [ProtoContract]
    public class Stimulation
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public StimulationTriggerability StimulationTriggerability { get; set; }

        [ProtoMember(3)]
        public StimulationState State { get; set; }
    }

    [ProtoContract]
    public class StreamNodeOutput
    {
        [ProtoMember(1)]
        public OutputType Format { get; set; }

        [ProtoMember(2)]
        public string FileName { get; set; }
    }

    /// <summary>
    /// Row and Column are 1-based: row 1 is letter A, and column 1 is the first column.
    /// </summary>
    [ProtoContract]
    public class WellLocationResource
    {
        [ProtoMember(1)]
        public byte Row { get; set; }

        [ProtoMember(2)]
        public byte Column { get; set; }

        /// <summary>
        /// Maps the row number to a letter from 'A' upward and appends the column number. For
        /// example, Row 2 and Column 5 give 'A'+1 = 'B', so the result is "B5". Row 0 would give
        /// the character before 'A'.
        /// </summary>
        public override string ToString()
        {
            return $"{(char)(Row - 1 + 'A')}{Column}";
        }
        
        /// <summary>
        /// Reverses ToString: the first character gives the row letter, and the rest must parse as
        /// an integer column. For example, "C12" gives Row 'C'-'A'+1 = 3 and Column 12. A null or
        /// empty string returns false, and so does a single character such as "A", because the
        /// empty remainder does not parse.
        /// </summary>
        public static bool TryParse(string aString, out WellLocationResource aWellLocation)
        {
            // Fields are filled into a local object, and the out parameter is set only on success,
            // so every false return leaves it null.
            var wellLocation = new WellLocationResource();
            // An out parameter must be assigned before any return, so null is set first for the
            // failure paths.
            aWellLocation = null;

            if (string.IsNullOrEmpty(aString))
                return false;

            wellLocation.Row = (byte)(aString[0] - 'A' + 1);

            int column;
            if (Int32.TryParse(aString.Substring(1), out column))
            {
                wellLocation.Column = (byte) column;
            }
            else
            {
                return false;
            }

            aWellLocation = wellLocation;

            return true;
        }
    }

    [ProtoContract]
    public class WellTagResource
    {
        [ProtoMember(1)]
        public WellLocationResource WellLocation { get; set; }

        [ProtoMember(2)]
        public string Treatment { get; set; }

        [ProtoMember(3)]
        public string Notes { get; set; }

        [ProtoMember(4)]
        public byte ColorRed { get; set; }

        [ProtoMember(5)]
        public byte ColorGreen { get; set; }

        [ProtoMember(6)]
        public byte ColorBlue { get; set; }

        [ProtoMember(7)]
        public bool IsControl { get; set; }

        [ProtoMember(8)]
        public bool IsActive { get; set; }

        /// <summary>
        /// Converts a stored treatment tag entry into the API form by copying its location, notes
        /// and colour bytes. The amount, unit and prefix become a Treatment that is kept only as
        /// formatted text.
        /// </summary>
        public WellTagResource(WellTreatmentTagEntry aWellTagEntry)
        {
            var wellLocation = new WellLocationResource();

            SiUnitPrefix prefix;
            // If the stored unit exponent has no matching SI prefix, the measurement uses the base
            // prefix instead of failing.
            if (!SiUnitPrefix.TryGetPrefix(aWellTagEntry.TreatmentHowMuchUnitExponent, out prefix))
                prefix = SiUnitPrefix.Base;

            var treatment = new Treatment(false, aWellTagEntry.TreatmentWhat, new AnonymousMeasurement(aWellTagEntry.TreatmentHowMuchBaseValue, prefix, aWellTagEntry.TreatmentHowMuchBaseUnit));

            wellLocation.Row = aWellTagEntry.Location.WellRow;
            wellLocation.Column = aWellTagEntry.Location.WellColumn;

            WellLocation = wellLocation;

            // Only the formatted string is kept on the resource, and "G15" is passed through to
            // Treatment's own formatting. The structured measurement is discarded once this
            // constructor returns.
            Treatment = treatment.ToString("G15");
            Notes = aWellTagEntry.AdditionalInformation;

            ColorRed = aWellTagEntry.RedByte;
            ColorGreen = aWellTagEntry.GreenByte;
            ColorBlue = aWellTagEntry.BlueByte;

            // Both flags come from extension methods on the entry's well type, so their meaning
            // depends on those methods and not on this class.
            IsActive = aWellTagEntry.WellType.IsActive();
            IsControl = aWellTagEntry.WellType.IsControl();
        }

        /// <summary>
        /// protobuf-net needs a parameterless constructor to create instances while deserializing,
        /// and object initializers rely on it too.
        /// </summary>
        public WellTagResource()
        {
        }

        /// <summary>
        /// The getter formats ColorInt as six uppercase hex digits. For example, Red 255, Green 128
        /// and Blue 0 pack to 0xFF8000 and give "#FF8000". The setter requires a leading '#',
        /// parses the rest as hex and stores it through ColorInt, so "#FF8000" sets the bytes back
        /// to 255, 128 and 0.
        /// </summary>
        public string ColorHexString
        {
            get
            {
                return $"#{(ColorInt & 0xFFFFFF):X6}";
            }
            set
            {
                // An empty string has no index 0, so it fails here with an index exception before
                // the '#' check can run. A null value throws as well.
                if (value[0] != '#')
                    throw new ArgumentException("ColorHexString should start with '#'");

                // The hex digits are parsed as an int and then split by the ColorInt setter. Any
                // bits above the low 24 are dropped by its byte casts, so "#12FF8000" yields 0xFF,
                // 0x80 and 0x00.
                ColorInt = int.Parse(value.Substring(1),
                    System.Globalization.NumberStyles.AllowHexSpecifier);
            }
        }

        /// <summary>
        /// Packs the colour as 0x00RRGGBB, with red in bits 16 to 23, green in bits 8 to 15 and
        /// blue in bits 0 to 7. The getter therefore returns a value from 0 to 0xFFFFFF.
        /// </summary>
        public int ColorInt
        {
            get
            {
                return (ColorRed << 16) | (ColorGreen << 8) | ColorBlue;
            }
            set
            {
                // Each byte cast keeps only the low 8 bits of the shifted value. For example,
                // 0x12345678 sets Red 0x34, Green 0x56 and Blue 0x78, and the top byte 0x12 is
                // ignored.
                ColorRed = (byte)(value >> 16);
                ColorGreen = (byte)(value >> 8);
                ColorBlue = (byte)(value >> 0);
            }
        }
    }

    /// <summary>
    /// The two switches are mirror images, so any value listed in one converts there and back to
    /// itself. A new plate type needs a case in both switches, or it converts to Empty in the
    /// direction that lacks it.
    /// </summary>
    public static class PlateTypeResourceExtensions
    {
        public static PlateType ConvertToAxisPlateType(this PlateTypeApi aPlateTypeApi)
        {
            // Each case is a one-to-one renaming. For example, ClassicFortyEightWell becomes
            // FortyEightWell and ClassicNinetySixWell becomes NinetySixWell.
            switch (aPlateTypeApi)
            {
                case PlateTypeApi.CytoViewTwelveWell:
                    return PlateType.TwelveWell;
                case PlateTypeApi.ClassicFortyEightWell:
                    return PlateType.FortyEightWell;
                case PlateTypeApi.CytoViewFortyEightWell:
                    return PlateType.FortyEightWellTransparent;
                case PlateTypeApi.ClassicNinetySixWell:
                    return PlateType.NinetySixWell;
                case PlateTypeApi.LumosFortyEightWell:
                    return PlateType.FortyEightWellLumos;
                case PlateTypeApi.EStimPlusClassicFortyEightWell:
                    return PlateType.FortyEightWellEStimPlus;
                case PlateTypeApi.CytoViewTwentyFourWell:
                    return PlateType.TwentyFourWell;
                case PlateTypeApi.CircuitTwentyFourWell:
                    return PlateType.TwentyFourWellCircuit;
                case PlateTypeApi.CircuitNinetySixWell:
                    return PlateType.NinetySixWellCircuit;
                case PlateTypeApi.CytoViewNinetySixWell:
                    return PlateType.NinetySixWellTransparent;
                case PlateTypeApi.EStimPlusClassicNinetySixWell:
                    return PlateType.NinetySixWellEStimPlus;
                case PlateTypeApi.ImpedanceV1NinetySixWell:
                    return PlateType.NinetySixWellImpedance;
                case PlateTypeApi.CytoViewZNinetySixWell:
                    return PlateType.NinetySixWellImpedanceConductiveTech;
                case PlateTypeApi.CytoViewZThreeEightyFourWell:
                    return PlateType.ThreeEightyFourWellImpedance;
                case PlateTypeApi.CytoViewSixWell:
                    return PlateType.SixWell;
                case PlateTypeApi.LumosTwentyFourWell:
                    return PlateType.TwentyFourWellLumos;
                case PlateTypeApi.LumosNinetySixWell:
                    return PlateType.NinetySixWellLumos;
                case PlateTypeApi.CircuitFortyEightWell:
                    return PlateType.FortyEightWellCircuit;
                case PlateTypeApi.AccuSpotClassicFortyEightWell:
                    return PlateType.FortyEightWellAccuSpot;
                case PlateTypeApi.Artichoke6:
                    return PlateType.LinearSixWell;
                case PlateTypeApi.Artichoke12:
                    return PlateType.LinearTwelveWell;
                case PlateTypeApi.LinearSingleWell64:
                    return PlateType.LinearSingleWell64;
                case PlateTypeApi.P200D30S:
                    return PlateType.P200D30S;
                case PlateTypeApi.ThreeEightyFourWell:
                    return PlateType.ThreeEightyFourWell;
                case PlateTypeApi.TwentyFourWellOptiClear:
                    return PlateType.TwentyFourWellOptiClear;
                case PlateTypeApi.FortyEightWellOptiClear:
                    return PlateType.FortyEightWellOptiClear;
                case PlateTypeApi.NinetySixWellOptiClear:
                    return PlateType.NinetySixWellOptiClear;
                case PlateTypeApi.NetriDuaLinkEdge:
                    return PlateType.NetriDuaLinkEdge;
                case PlateTypeApi.NetriDuaLinkPro:
                    return PlateType.NetriDuaLinkPro;
                case PlateTypeApi.NetriDuaLinkShiftEdge:
                    return PlateType.NetriDuaLinkShiftEdge;
                case PlateTypeApi.NetriDuaLinkShiftPro:
                    return PlateType.NetriDuaLinkShiftPro;
                case PlateTypeApi.NetriTriaLinkEdge:
                    return PlateType.NetriTriaLinkEdge;
                case PlateTypeApi.NetriTriaLinkPro:
                    return PlateType.NetriTriaLinkPro;
                case PlateTypeApi.NetriNeoBentoEdge:
                    return PlateType.NetriNeoBentoEdge;
                case PlateTypeApi.NetriNeoBentoPro:
                    return PlateType.NetriNeoBentoPro;
                // Any unlisted PlateTypeApi value, including one cast from an arbitrary integer,
                // yields PlateType.Empty rather than an exception.
                default:
                    return PlateType.Empty;
            }
        }

        public static PlateTypeApi ConvertToPlateTypeApi(this PlateType aAxisPlateType)
        {
            switch (aAxisPlateType)
            {
                case PlateType.TwelveWell:
                    return PlateTypeApi.CytoViewTwelveWell;
                case PlateType.FortyEightWell:
                    return PlateTypeApi.ClassicFortyEightWell;
                case PlateType.FortyEightWellTransparent:
                    return PlateTypeApi.CytoViewFortyEightWell;
                case PlateType.NinetySixWell:
                    return PlateTypeApi.ClassicNinetySixWell;
                case PlateType.FortyEightWellLumos:
                    return PlateTypeApi.LumosFortyEightWell;
                case PlateType.FortyEightWellEStimPlus:
                    return PlateTypeApi.EStimPlusClassicFortyEightWell;
                case PlateType.TwentyFourWell:
                    return PlateTypeApi.CytoViewTwentyFourWell;
                case PlateType.TwentyFourWellCircuit:
                    return PlateTypeApi.CircuitTwentyFourWell;
                case PlateType.NinetySixWellCircuit:
                    return PlateTypeApi.CircuitNinetySixWell;
                case PlateType.NinetySixWellTransparent:
                    return PlateTypeApi.CytoViewNinetySixWell;
                case PlateType.NinetySixWellEStimPlus:
                    return PlateTypeApi.EStimPlusClassicNinetySixWell;
                case PlateType.NinetySixWellImpedance:
                    return PlateTypeApi.ImpedanceV1NinetySixWell;
                case PlateType.NinetySixWellImpedanceConductiveTech:
                    return PlateTypeApi.CytoViewZNinetySixWell;
                case PlateType.ThreeEightyFourWellImpedance:
                    return PlateTypeApi.CytoViewZThreeEightyFourWell;
                case PlateType.SixWell:
                    return PlateTypeApi.CytoViewSixWell;
                case PlateType.TwentyFourWellLumos:
                    return PlateTypeApi.LumosTwentyFourWell;
                case PlateType.NinetySixWellLumos:
                    return PlateTypeApi.LumosNinetySixWell;
                case PlateType.FortyEightWellCircuit:
                    return PlateTypeApi.CircuitFortyEightWell;
                case PlateType.FortyEightWellAccuSpot:
                    return PlateTypeApi.AccuSpotClassicFortyEightWell;
                case PlateType.LinearSixWell:
                    return PlateTypeApi.Artichoke6;
                case PlateType.LinearTwelveWell:
                    return PlateTypeApi.Artichoke12;
                case PlateType.LinearSingleWell64:
                    return PlateTypeApi.LinearSingleWell64;
                case PlateType.P200D30S:
                    return PlateTypeApi.P200D30S;
                case PlateType.ThreeEightyFourWell:
                    return PlateTypeApi.ThreeEightyFourWell;
                case PlateType.TwentyFourWellOptiClear:
                    return PlateTypeApi.TwentyFourWellOptiClear;
                case PlateType.FortyEightWellOptiClear:
                    return PlateTypeApi.FortyEightWellOptiClear;
                case PlateType.NinetySixWellOptiClear:
                    return PlateTypeApi.NinetySixWellOptiClear;
                case PlateType.NetriDuaLinkEdge:
                    return PlateTypeApi.NetriDuaLinkEdge;
                case PlateType.NetriDuaLinkPro:
                    return PlateTypeApi.NetriDuaLinkPro;
                case PlateType.NetriDuaLinkShiftEdge:
                    return PlateTypeApi.NetriDuaLinkShiftEdge;
                case PlateType.NetriDuaLinkShiftPro:
                    return PlateTypeApi.NetriDuaLinkShiftPro;
                case PlateType.NetriTriaLinkEdge:
                    return PlateTypeApi.NetriTriaLinkEdge;
                case PlateType.NetriTriaLinkPro:
                    return PlateTypeApi.NetriTriaLinkPro;
                case PlateType.NetriNeoBentoEdge:
                    return PlateTypeApi.NetriNeoBentoEdge;
                case PlateType.NetriNeoBentoPro:
                    return PlateTypeApi.NetriNeoBentoPro;
                // As in the other direction, any unlisted PlateType yields PlateTypeApi.Empty, so
                // unknown types never cause a failure here.
                default:
                    return PlateTypeApi.Empty;
            }
        }
    }

    [ProtoContract]
    public class RawFileResource
    {
        /// <summary>
        /// Public fields rather than properties. protobuf-net serializes fields marked with
        /// ProtoMember in the same way as properties.
        /// </summary>
        [ProtoMember(1)]
        public string FilePath;

        [ProtoMember(2)]
        public string Description;
    }

    [ProtoContract]
    public class Stimulator
    {
        /// <summary>
        /// Carries two separate state enums side by side, one typed AxisStimulatorState and one
        /// MaestroStimulatorState under the name DeviceStimulatorState.
        /// </summary>
        [ProtoMember(1)]
        public AxisStimulatorState AxisStimulatorState { get; set; }

        [ProtoMember(2)]
        public MaestroStimulatorState DeviceStimulatorState { get; set; }
    }
}
