/*
 * Holds the relative URI paths that the remote-control modules send their HTTP requests to, plus a
 * build configuration name and two policy names. Each path is built by joining constant segments,
 * so it stays a compile-time constant. Deeper paths reuse the shorter ones, for example
 * SelectedGasMixer becomes "/axis/neurofaces/selected/gasmixer".
 */
namespace Lorlato.AxisZ.RemoteControl.API.Common
{
	public static class AxisZResources
	{
		public const string AxisRoot = "/" + "axis";
		public const string Swagger = "/" + "swagger" + "/" + "v1" + "/" + "swagger.json";
		/// <summary>
		/// Resolves to "/axis/neurofaces/selected/maestro-mechanism". This is the same string as
		/// SelectedNeuroface plus "/maestro-mechanism", written out in full.
		/// </summary>
		public const string SelectedMaestroMechanism = AxisRoot + "/" + "neurofaces" + "/" + "selected" + "/" + "maestro-mechanism";
		public const string SelectedExperiment = AxisRoot + "/" + "experiments" + "/" + "selected";
		public const string SelectedExperimentExport = SelectedExperiment + "/" + "export";
		public const string SelectedExperimentMeasureBaseline = SelectedExperiment + "/" + "measure-baseline";
		public const string SelectedNeuroface = AxisRoot +"/"+"neurofaces"+"/"+"selected";
		public const string SelectedNeurofaceReboot = SelectedNeuroface + "/" + "reboot";
		public const string SelectedGasMixer = SelectedNeuroface + "/" + "gasmixer";
		public const string SelectedHeater = SelectedNeuroface + "/" + "heater";
		/// <summary>
		/// The plate map hangs off the experiment path, "/axis/experiments/selected/plate", not off
		/// the neuroface path.
		/// </summary>
		public const string SelectedPlateMap = SelectedExperiment + "/" + "plate";
		public const string AssemblyConfigurationDebug = "Debug";

		public static class Policies
		{
				public const string AllowCors = "AllowCors";
				public const string RequireImpedanceAutomationLicense = "RequireImpedanceAutomationLicense";
		}
	}
}
