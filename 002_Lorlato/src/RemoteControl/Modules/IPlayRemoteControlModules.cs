/*
 * Splits optional instrument capabilities into small interfaces: plate map files, app and Maestro
 * status, heater, gas mixer, door, plate holder and experiment metadata. The interfaces are
 * independent of each other, except that IAxisZExperimentControl extends IExperimentControl. An
 * implementer can therefore expose only the capabilities a device has.
 */
using Lorlato.NaCl.RemoteControl.API.Common;

namespace Lorlato.RemoteControl.Modules
{
    public interface IPlateMapControl
    {
        void SetPlateMapFromFile(string filePath);
        void GetPlateMapFile(string filePath);
    }

    public interface IAppControl
    {
        bool IsAxisAvailable();
        void GetMaestroStatus(out bool isConnected, out bool isSelected);
        void RebootMaestro();
    }

    public interface IHeaterControl
    {
        /// <summary>
        /// Heater temperatures use double, while the gas mixer below uses float for CO2 values.
        /// </summary>
        void GetHeaterStatus(out bool isHeaterOn, out bool isHeaterAutoControlled, out double temperatureSetPoint, out double currentTemperature);
        void TurnOnHeater(double temperatureSetPoint);
        void TurnOffHeater();
        void AutoControlHeater(double temperatureSetPoint);
    }

    public interface IGasControl
    {
        /// <summary>
        /// Reports the current CO2 concentration alongside the settings that
        /// IPlayRemoteControl.SetGasMixerStatus accepts.
        /// </summary>
        void GetGasMixerStatus(out bool isGasMixerOn, out bool isGasMixerAutoControlled, out float co2ConcentrationSetPoint, out float currentCo2Concentration, out GasSourceTypeApi gasSourceType);
        void TurnOffGasMixer();
        void TurnOnGasMixer(float co2ConcentrationSetPoint);
        void AutoControlGasMixer(float co2ConcentrationSetPoint);
    }

    public interface IDoorControl
    {
        /// <summary>
        /// Open and closed are separate queries. Nothing here states that one is the negation of
        /// the other.
        /// </summary>
        bool IsMaestroDoorOpen();
        bool IsMaestroDoorClosed();
        /// <summary>
        /// Opening and closing take a timeout in milliseconds and return a bool rather than
        /// throwing.
        /// </summary>
        bool OpenMaestroDoor(int timeoutMs);
        bool CloseMaestroDoor(int timeoutMs);
        bool IsKeepDoorOpenSet();
        void SetKeepDoorOpen(bool set);
    }

    public interface IPlateHolderControl
    {
        bool IsMaestroPlateHolderOpen();
        bool IsMaestroPlateHolderClosed();
        bool OpenMaestroPlateHolder(int timeoutMs);
        bool CloseMaestroPlateHolder(int timeoutMs);
    }


    public interface IExperimentControl
    {
        void SetExperimentInvestigator(string investigator);
        void SetExperimentDescription(string description);
    }

    /// <summary>
    /// Adds naming, IMX export and baseline handling to the investigator and description setters it
    /// inherits.
    /// </summary>
    public interface IAxisZExperimentControl : IExperimentControl
    {
        void SetExperimentName(string name);
        void ExportExperimentImx(string filePath);
        /// <summary>
        /// IsExperimentBaselined lets a caller check for a baseline before calling MeasureBaseline.
        /// </summary>
        bool IsExperimentBaselined();
        void MeasureBaseline();
    }
}
