/*
 * Declares the main remote-control surface: Can queries, playback, recording and stimulation
 * control, tagging, raw and configuration files, experiment folder and name, gas mixer, and a
 * debug command. Several operations come in two forms, one reporting through out parameters and
 * one returning a value or a Task. Only the signatures are fixed here; results and order of calls
 * are up to the implementer.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using Lorlato.NaCl.RemoteControl.API.Common;

namespace Lorlato.RemoteControl
{
    public interface IPlayRemoteControl
    {
        /// <summary>
        /// CanPlay, CanPause and CanStop each pair with Play, Pause and Stop below.
        /// </summary>
        bool CanPlay();
        bool CanPause();
        bool CanStop();

        void GetRecordingStatus(out bool isRecording, out bool canRecord);

        bool CanStimulate();
        void LoadStimulationFile(string filePath);
        
        void Play();
        void Pause();
        void Stop();
        void StartRecording();
        void StopRecording();
        void StartStimulating();
        void StopStimulating();
        void AddAnnotationTag(string message);
        void AddDoseTag(IEnumerable<string> wells, IEnumerable<string> sourceWells, string description);
        void SetRawFileName(string fileName);
        /// <summary>
        /// SetLoadedRawFile hands back a description through out. SetLoadedRawFileAsync returns a
        /// string in a Task instead.
        /// </summary>
        void SetLoadedRawFile(string location, out string description);
        Task<string> SetLoadedRawFileAsync(string location);
        /// <summary>
        /// GetLoadedRawFile is overloaded: this form gives location and description, and the next
        /// form returns a single string.
        /// </summary>
        void GetLoadedRawFile(out string location, out string description);
        string GetLoadedRawFile();
        void ApplyConfigurationFile(string filePath, bool clearOldConfig);
        void GetConfigurationFile(string filePath);
        /// <summary>
        /// This overload takes no path. It reports the plate type both as a PlateTypeApi value and
        /// as a string.
        /// </summary>
        void GetConfigurationFile(out PlateTypeApi plateType, out string plateTypeString);
        void SetExperimentFolder(string folderPath);
        void SetExperimentRecordingName(string recordingName);
        /// <summary>
        /// Takes the same fields that IGasControl.GetGasMixerStatus reports, except the current CO2
        /// reading; the set point is a float.
        /// </summary>
        void SetGasMixerStatus(bool isGasMixerOn, bool isGasMixerAutoControlled, float co2ConcentrationSetPoint, GasSourceTypeApi gasSourceType);
        void SelectMaestro();
        bool SendDebugConsoleCommand(string aCommand);
        Stimulator GetStimulatorState();
        bool SetPlateResource(PlateResource plateMap);
    }
}
