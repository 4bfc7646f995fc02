/*
 * Reports and sets the gas mixer of the selected device through the Axis service. Status is read
 * with a GET and flattened into out values. Every control call builds a JSON Patch of replace
 * operations on GasMixerStatus and sends it as a single PATCH through SendGasMixerControlUpdate.
 * The call blocks on the result and passes the reply to CheckErrorResponse.
 */
using System.Net.Http;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;
using Lorlato.NaCl.RemoteControl.API.Common;
using Microsoft.AspNetCore.JsonPatch;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal class AxisZGasControl : IGasControl
	{
		private readonly HttpClient mrHttpClient;
		private readonly JsonHelper mrJsonHelper;

		internal AxisZGasControl(HttpClient httpClient)
		{
			this.mrHttpClient = httpClient;
			this.mrJsonHelper = new JsonHelper(this.mrHttpClient);
		}

		public void GetGasMixerStatus(out bool isGasMixerOn, out bool isGasMixerAutoControlled, out float co2ConcentrationSetPoint,
			out float currentCo2Concentration, out GasSourceTypeApi gasSourceType)
		{
			using (HttpResponseMessage response = this.mrHttpClient.GetAsync(AxisZResources.SelectedGasMixer).Result)
			{
				response.CheckErrorResponse();
				GasMixerStatus gasMixerStatus = JsonHelper.DeserializeBodyAsJson<GasMixerStatus>(response);
				// The mixer counts as on only while RegulationStatus is Regulating. Paused, or any
				// other status, reports off.
				isGasMixerOn = gasMixerStatus.RegulationStatus == RegulationStatus.Regulating;
				// Nullable fields that come back empty fall back to their defaults. The flag
				// becomes false and the set point becomes 0. The source type becomes
				// GasSourceTypeApi.PureCo2, because that member is zero.
				isGasMixerAutoControlled = gasMixerStatus.IsAutoControlled.GetValueOrDefault();
				co2ConcentrationSetPoint = gasMixerStatus.Co2ConcentrationSetPoint.GetValueOrDefault();
				currentCo2Concentration = gasMixerStatus.CurrentCo2Concentration;
				gasSourceType = gasMixerStatus.GasSourceType.GetValueOrDefault();
			}
		}

		public void TurnOffGasMixer()
		{
			JsonPatchDocument<GasMixerStatus> gasMixerPatch = new JsonPatchDocument<GasMixerStatus>();
			// Both replace operations go in one patch, so auto control and regulation change in
			// the same request.
			gasMixerPatch.Replace((GasMixerStatus status) => status.IsAutoControlled, false);
			gasMixerPatch.Replace((GasMixerStatus status) => status.RegulationStatus, RegulationStatus.Paused);
			SendGasMixerControlUpdate(gasMixerPatch);
		}

		public void TurnOnGasMixer(float co2ConcentrationSetPoint)
		{
			JsonPatchDocument<GasMixerStatus> gasMixerPatch = new JsonPatchDocument<GasMixerStatus>();
			// Manual on clears auto control, starts regulation and replaces the set point, all in
			// one PATCH. For example, passing 5.0 sends Co2ConcentrationSetPoint 5.0.
			gasMixerPatch.Replace((GasMixerStatus status) => status.IsAutoControlled, false);
			gasMixerPatch.Replace((GasMixerStatus status) => status.RegulationStatus, RegulationStatus.Regulating);
			gasMixerPatch.Replace((GasMixerStatus status) => status.Co2ConcentrationSetPoint, co2ConcentrationSetPoint);
			SendGasMixerControlUpdate(gasMixerPatch);
		}

		public void AutoControlGasMixer(float co2ConcentrationSetPoint)
		{
			JsonPatchDocument<GasMixerStatus> gasMixerPatch = new JsonPatchDocument<GasMixerStatus>();
			// Auto mode sends only the flag and the set point. RegulationStatus is not part of
			// this patch, so the service keeps its current value.
			gasMixerPatch.Replace((GasMixerStatus status) => status.IsAutoControlled, true);
			gasMixerPatch.Replace((GasMixerStatus status) => status.Co2ConcentrationSetPoint, co2ConcentrationSetPoint);
			SendGasMixerControlUpdate(gasMixerPatch);
		}

		private void SendGasMixerControlUpdate(JsonPatchDocument<GasMixerStatus> gasMixerPatch)
		{
			// Blocks until the PATCH completes, then lets CheckErrorResponse judge the reply.
			using (HttpResponseMessage response = this.mrJsonHelper.SendPatchAsync(AxisZResources.SelectedGasMixer, gasMixerPatch).Result)
				response.CheckErrorResponse();
		}
	}
}
