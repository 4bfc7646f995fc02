/*
 * Reads and edits the experiment currently selected in the Axis service over HTTP. Each text
 * setter builds a JSON Patch holding one replace operation and sends it through
 * SendExperimentUpdate as a PATCH to the selected-experiment path. Export and baseline measurement
 * are PUTs to sub-paths of that path. Every call blocks on the task result and passes the reply to
 * CheckErrorResponse.
 */
using System.Net.Http;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;
using Microsoft.AspNetCore.JsonPatch;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal class AxisZExperimentControl : IAxisZExperimentControl
	{
		private readonly HttpClient mrHttpClient;
		private readonly JsonHelper mrJsonHelper;

		public AxisZExperimentControl(HttpClient httpClient)
		{
			mrHttpClient = httpClient;
			// JsonHelper is built around the same HttpClient, so the JSON sends and the direct
			// GetAsync and PutAsync calls share one client.
			mrJsonHelper = new JsonHelper(mrHttpClient);
		}

		public bool IsExperimentBaselined()
		{
			using (HttpResponseMessage response = mrHttpClient.GetAsync(AxisZResources.SelectedExperiment).Result)
			{
				response.CheckErrorResponse();
				AxisZExperiment experiment = JsonHelper.DeserializeBodyAsJson<AxisZExperiment>(response);
				return experiment.IsBaselined;
			}
		}

		public void SetExperimentName(string name)
		{
			JsonPatchDocument<AxisZExperiment> experimentPatchDoc = new JsonPatchDocument<AxisZExperiment>();
			// The lambda becomes the JSON Patch path for RecordingName. The server is asked to
			// replace only that field with the given name.
			experimentPatchDoc.Replace((AxisZExperiment experiment) => experiment.RecordingName, name);
			SendExperimentUpdate(experimentPatchDoc);
		}

		public void ExportExperimentImx(string filePath)
		{
			// Only the path string is sent, wrapped in a FilePath so it travels as the JSON body
			// of the PUT. No file contents are uploaded from here.
			FilePath exportFilePath = new FilePath
			{
				Path = filePath
			};
			using (HttpResponseMessage response = this.mrJsonHelper.SendPutAsync(AxisZResources.SelectedExperimentExport, exportFilePath).Result)
			{
				response.CheckErrorResponse();
			}
		}

		public void MeasureBaseline()
		{
			// Sends a PUT with no body, so the measure-baseline path itself is the request.
			using (HttpResponseMessage response = this.mrHttpClient.PutAsync(AxisZResources.SelectedExperimentMeasureBaseline, null).Result)
			{
				response.CheckErrorResponse();
			}
		}

		public void SetExperimentInvestigator(string investigator)
		{
			JsonPatchDocument<AxisZExperiment> experimentPatchDoc = new JsonPatchDocument<AxisZExperiment>();
			// Works the same way as SetExperimentName, but targets the Investigator field.
			experimentPatchDoc.Replace((AxisZExperiment experiment) => experiment.Investigator, investigator);
			SendExperimentUpdate(experimentPatchDoc);
		}

		public void SetExperimentDescription(string description)
		{
			JsonPatchDocument<AxisZExperiment> experimentPatchDoc = new JsonPatchDocument<AxisZExperiment>();
			experimentPatchDoc.Replace((AxisZExperiment experiment) => experiment.Description, description);
			SendExperimentUpdate(experimentPatchDoc);
		}

		private void SendExperimentUpdate(JsonPatchDocument<AxisZExperiment> experimentPatchDoc)
		{
			// Blocks until the PATCH completes, then leaves it to CheckErrorResponse to judge the
			// reply. The response is disposed afterwards.
			using (HttpResponseMessage response = mrJsonHelper.SendPatchAsync(AxisZResources.SelectedExperiment, experimentPatchDoc).Result)
				response.CheckErrorResponse();
		}
	}
}
