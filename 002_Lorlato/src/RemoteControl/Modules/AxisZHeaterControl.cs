/*
 * Reports and sets the heater of the selected device through the Axis service. A GET on the heater
 * path is flattened into out values. Each control call builds a JSON Patch of replace operations
 * on HeaterStatus and sends it as one PATCH through Send. Send blocks on the result and passes the
 * reply to CheckErrorResponse.
 */
using System.Net.Http;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;
using Lorlato.NaCl.RemoteControl.API.Common;
using Microsoft.AspNetCore.JsonPatch;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal class AxisZHeaterControl : IHeaterControl
	{
		private readonly HttpClient mrHttpClient;
		private readonly JsonHelper mrJsonHelper;

		public AxisZHeaterControl(HttpClient httpClient)
		{
			mrHttpClient = httpClient;
			mrJsonHelper = new JsonHelper(mrHttpClient);
		}

		public void GetHeaterStatus(out bool isHeaterOn, out bool isHeaterAutoControlled, out double temperatureSetPoint, out double currentTemperature)
		{
			using (HttpResponseMessage response = mrHttpClient.GetAsync(AxisZResources.SelectedHeater).Result)
			{
				response.CheckErrorResponse();
				HeaterStatus heaterStatus = JsonHelper.DeserializeBodyAsJson<HeaterStatus>(response);
				// The heater counts as on only while RegulationStatus is Regulating.
				isHeaterOn = heaterStatus.RegulationStatus == RegulationStatus.Regulating;
				// Nullable fields that come back empty become false and 0.0, so a missing set
				// point reads as zero degrees.
				isHeaterAutoControlled = heaterStatus.IsAutoControlled.GetValueOrDefault();
				temperatureSetPoint = heaterStatus.TemperatureSetPoint.GetValueOrDefault();
				currentTemperature = heaterStatus.CurrentTemperature;
			}
		}

		public void TurnOnHeater(double temperatureSetPoint)
		{
			JsonPatchDocument<HeaterStatus> status = new JsonPatchDocument<HeaterStatus>();
			// Unlike TurnOnGasMixer, this patch leaves IsAutoControlled alone. It changes only
			// regulation and the set point.
			status.Replace((HeaterStatus a) => a.RegulationStatus, RegulationStatus.Regulating);
			status.Replace((HeaterStatus a) => a.TemperatureSetPoint, temperatureSetPoint);
			Send(status);
		}

		public void TurnOffHeater()
		{
			JsonPatchDocument<HeaterStatus> status = new JsonPatchDocument<HeaterStatus>();
			// Only RegulationStatus is replaced. The auto control flag and the set point keep
			// their values on the service.
			status.Replace((HeaterStatus a) => a.RegulationStatus, RegulationStatus.Paused);
			Send(status);
		}

		public void AutoControlHeater(double temperatureSetPoint)
		{
			JsonPatchDocument<HeaterStatus> status = new JsonPatchDocument<HeaterStatus>();
			// Regulation status is not touched here, only the set point and the auto flag.
			status.Replace((HeaterStatus a) => a.TemperatureSetPoint, temperatureSetPoint);
			status.Replace((HeaterStatus a) => a.IsAutoControlled, true);
			Send(status);
		}

		private void Send(JsonPatchDocument<HeaterStatus> status)
		{
			// Blocks until the PATCH completes, then lets CheckErrorResponse judge the reply.
			using (HttpResponseMessage response = mrJsonHelper.SendPatchAsync(AxisZResources.SelectedHeater, status).Result)
				response.CheckErrorResponse();
		}
	}
}
