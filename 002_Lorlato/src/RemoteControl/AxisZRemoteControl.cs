/*
 * Implements the Axis Z control interface by forwarding each call unchanged to one of seven module
 * objects received in the constructor, grouped as app, experiment, door, plate holder, gas, heater
 * and plate map. Return values, out parameters, timeouts and any exceptions come straight from the
 * module, so this class adds no checks or state of its own. AxisZRemoteControlFactory builds every
 * module over one shared HttpClient and hands that client here as well. Dispose releases the
 * client, after which no module built over it can send requests.
 */
using Lorlato.NaCl.RemoteControl.API.Common;
using Lorlato.RemoteControl.Modules;
using System.Net.Http;
using Lorlato.Files;

namespace Lorlato.RemoteControl
{
    /// <summary>Represents remote control capabilities for an Axis Z instrument.</summary>
    /// <remarks>Adds <see cref="System.IDisposable"/> semantics for better lifetime management.</remarks>
    [ExcludeFromDocFx]
    internal sealed class AxisZRemoteControl
        : IAxisZRemoteControl
    {
        /// <summary>The app control integration.</summary>
        private readonly IAppControl mrAxisZAppControl;
        /// <summary>The experiment control integration.</summary>
        private readonly IAxisZExperimentControl mrAxisZExperimentControl;
        /// <summary>
        /// When built by AxisZRemoteControlFactory, this field and the plate-holder field refer to
        /// the same mechanism-control object, so door and plate-holder calls share one instance.
        /// </summary>
        private readonly IDoorControl mrAxisZDoorControl;
        private readonly IPlateHolderControl mrAxisZPlateHolderControl;
        /// <summary>
        /// Gas, heater and plate-map modules are separate objects, but in the factory they all send
        /// through the same HttpClient as every other module.
        /// </summary>
        private readonly IGasControl mrAxisZGasControl;
        private readonly IHeaterControl mrAxisZHeaterControl;
        private readonly IPlateMapControl mrAxisZPlateMapControl;
        /// <summary>The HTTP client.</summary>
        private readonly HttpClient mrHttpClient;

        /// <summary>
        /// References are stored without null checks, so a null module only surfaces when one of
        /// its forwarding methods is called. The caller hands over ownership of httpClient, because
        /// Dispose disposes it.
        /// </summary>
        internal AxisZRemoteControl(
            IAppControl appControl,
            IAxisZExperimentControl experimentControl,
            IDoorControl doorControl,
            IPlateHolderControl plateHolderControl,
            IGasControl gasControl,
            IHeaterControl heaterControl,
            IPlateMapControl plateMapControl,
            HttpClient httpClient)
        {
            this.mrAxisZAppControl = appControl;
            this.mrAxisZExperimentControl = experimentControl;
            this.mrAxisZDoorControl = doorControl;
            this.mrAxisZPlateHolderControl = plateHolderControl;
            this.mrAxisZGasControl = gasControl;
            this.mrAxisZHeaterControl = heaterControl;
            this.mrAxisZPlateMapControl = plateMapControl;
            // Kept only so Dispose can release it; no method in this class sends requests
            // directly.
            this.mrHttpClient = httpClient;
        }

        public bool IsAxisAvailable()
        {
            return this.mrAxisZAppControl.IsAxisAvailable();
        }

        /// <summary>
        /// Both out values are assigned by the app module; this method only passes the caller's
        /// variables through.
        /// </summary>
        public void GetMaestroStatus(out bool isConnected, out bool isSelected)
        {
            this.mrAxisZAppControl.GetMaestroStatus(
                out isConnected,
                out isSelected);
        }

        public void RebootMaestro()
        {
            this.mrAxisZAppControl.RebootMaestro();
        }

        public void SetExperimentInvestigator(string investigator)
        {
            this.mrAxisZExperimentControl.SetExperimentInvestigator(investigator);
        }

        public void SetExperimentDescription(string description)
        {
            this.mrAxisZExperimentControl.SetExperimentDescription(description);
        }

        public void SetExperimentName(string name)
        {
            this.mrAxisZExperimentControl.SetExperimentName(name);
        }

        public void ExportExperimentImx(string filePath)
        {
            this.mrAxisZExperimentControl.ExportExperimentImx(filePath);
        }

        public bool IsExperimentBaselined()
        {
            return this.mrAxisZExperimentControl.IsExperimentBaselined();
        }

        public void MeasureBaseline()
        {
            this.mrAxisZExperimentControl.MeasureBaseline();
        }

        public bool IsMaestroDoorOpen()
        {
            return this.mrAxisZDoorControl.IsMaestroDoorOpen();
        }

        public bool IsMaestroDoorClosed()
        {
            return this.mrAxisZDoorControl.IsMaestroDoorClosed();
        }

        /// <summary>
        /// timeoutMs is passed on unchanged, and the door module alone decides what a false result
        /// means (timeout or failure).
        /// </summary>
        public bool OpenMaestroDoor(int timeoutMs)
        {
            return this.mrAxisZDoorControl.OpenMaestroDoor(timeoutMs);
        }

        public bool CloseMaestroDoor(int timeoutMs)
        {
            return this.mrAxisZDoorControl.CloseMaestroDoor(timeoutMs);
        }

        public bool IsKeepDoorOpenSet()
        {
            return this.mrAxisZDoorControl.IsKeepDoorOpenSet();
        }

        /// <summary>
        /// Writes the keep-door-open flag that IsKeepDoorOpenSet reads back through the same door
        /// module.
        /// </summary>
        public void SetKeepDoorOpen(bool set)
        {
            this.mrAxisZDoorControl.SetKeepDoorOpen(set);
        }

        public bool IsMaestroPlateHolderOpen()
        {
            return this.mrAxisZPlateHolderControl.IsMaestroPlateHolderOpen();
        }

        public bool IsMaestroPlateHolderClosed()
        {
            return this.mrAxisZPlateHolderControl.IsMaestroPlateHolderClosed();
        }

        /// <summary>
        /// Shares its module instance with the door methods when created by the factory.
        /// </summary>
        public bool OpenMaestroPlateHolder(int timeoutMs)
        {
            return this.mrAxisZPlateHolderControl.OpenMaestroPlateHolder(timeoutMs);
        }

        public bool CloseMaestroPlateHolder(int timeoutMs)
        {
            return this.mrAxisZPlateHolderControl.CloseMaestroPlateHolder(timeoutMs);
        }

        /// <summary>
        /// All five out values come from a single call to the gas module, so they describe one
        /// status reading.
        /// </summary>
        public void GetGasMixerStatus(
            out bool isGasMixerOn,
            out bool isGasMixerAutoControlled,
            out float co2ConcentrationSetPoint,
            out float currentCo2Concentration,
            out GasSourceTypeApi gasSourceType)
        {
            this.mrAxisZGasControl.GetGasMixerStatus(
                out isGasMixerOn,
                out isGasMixerAutoControlled,
                out co2ConcentrationSetPoint,
                out currentCo2Concentration,
                out gasSourceType);
        }

        public void TurnOffGasMixer()
        {
            this.mrAxisZGasControl.TurnOffGasMixer();
        }

        public void TurnOnGasMixer(float co2ConcentrationSetPoint)
        {
            this.mrAxisZGasControl.TurnOnGasMixer(co2ConcentrationSetPoint);
        }

        /// <summary>
        /// Takes the same set point as TurnOnGasMixer; how the two modes differ is decided by the
        /// gas module.
        /// </summary>
        public void AutoControlGasMixer(float co2ConcentrationSetPoint)
        {
            this.mrAxisZGasControl.AutoControlGasMixer(co2ConcentrationSetPoint);
        }

        public void GetHeaterStatus(
            out bool isHeaterOn,
            out bool isHeaterAutoControlled,
            out double temperatureSetPoint,
            out double currentTemperature)
        {
            // Like the gas status, all four values come from one call to the heater module.
            this.mrAxisZHeaterControl.GetHeaterStatus(
                out isHeaterOn,
                out isHeaterAutoControlled,
                out temperatureSetPoint,
                out currentTemperature);
        }

        public void TurnOnHeater(double temperatureSetPoint)
        {
            this.mrAxisZHeaterControl.TurnOnHeater(temperatureSetPoint);
        }

        public void TurnOffHeater()
        {
            this.mrAxisZHeaterControl.TurnOffHeater();
        }

        public void AutoControlHeater(double temperatureSetPoint)
        {
            this.mrAxisZHeaterControl.AutoControlHeater(temperatureSetPoint);
        }

        /// <summary>
        /// The path is forwarded as given; reading the file, and failing on a bad path, is left to
        /// the plate-map module.
        /// </summary>
        public void SetPlateMapFromFile(string filePath)
        {
            this.mrAxisZPlateMapControl.SetPlateMapFromFile(filePath);
        }

        public void GetPlateMapFile(string filePath)
        {
            this.mrAxisZPlateMapControl.GetPlateMapFile(filePath);
        }

        /// <summary>
        /// The null-conditional call tolerates a null client. Disposing the shared client also
        /// affects every module built over it, so this instance must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            this.mrHttpClient?.Dispose();
        }
    }
}
