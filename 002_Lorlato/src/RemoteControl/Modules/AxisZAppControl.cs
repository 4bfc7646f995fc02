/*
 * Answers questions about the Axis service over a shared HttpClient. It checks whether the service
 * responds at all, reads whether a device is connected and selected, and asks for a reboot. Each
 * call blocks on the task's Result before handing the reply to CheckErrorResponse.
 */
using System;
using System.Net.Http;
using System.Threading;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal class AxisZAppControl : IAppControl
	{
		private readonly HttpClient mrHttpClient;

		public AxisZAppControl(HttpClient httpClient)
		{
			mrHttpClient = httpClient;
		}

		public bool IsAxisAvailable()
		{
			// The token source cancels after 5000 ms. Blocking on Result wraps that cancellation,
			// or a connection failure, in an AggregateException, which the catch below turns into
			// false.
			CancellationTokenSource tokenSource = new CancellationTokenSource(5000);
			HttpResponseMessage response;
			try
			{
				response = mrHttpClient.GetAsync(AxisZResources.AxisRoot, tokenSource.Token).Result;
			}
			catch (AggregateException)
			{
				return false;
			}
			// A reply that arrives with an error status is not turned into false here. It goes to
			// CheckErrorResponse instead.
			response.CheckErrorResponse();
			return true;
		}

		public void GetMaestroStatus(out bool isConnected, out bool isSelected)
		{
			isConnected = false;
			isSelected = false;
			using (HttpResponseMessage response = mrHttpClient.GetAsync(AxisZResources.SelectedNeuroface).Result)
			{
				response.CheckErrorResponse();
				ConnectedMaestroStatus maestroStatus = JsonHelper.DeserializeBodyAsJson<ConnectedMaestroStatus>(response);
				isConnected = maestroStatus.IsConnected;
				isSelected = maestroStatus.IsSelected;
			}
		}

		public void RebootMaestro()
		{
			// Sends a PUT with no body, so the request path alone selects the reboot.
			using (HttpResponseMessage response = mrHttpClient.PutAsync(AxisZResources.SelectedNeurofaceReboot, null).Result)
			{
				response.CheckErrorResponse();
			}
		}
	}
}
