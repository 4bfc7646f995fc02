/*
 * Drives the plate holder and door of the selected device through the Axis mechanism status
 * resource. Reads GET the whole MaestroMechanismStatus and return one flag. Open and close calls
 * PATCH one flag, then poll the status until it matches or the timeout passes, and return whether
 * it matched. The keep-door-open flag is set without waiting. An HTTP error reply goes to
 * CheckErrorResponse rather than becoming a false return.
 */
using System.Net.Http;
using System.Threading;
using Lorlato.AxisZ.RemoteControl.API.Common;
using Lorlato.Files;
using Microsoft.AspNetCore.JsonPatch;

namespace Lorlato.RemoteControl.Modules
{
	[ExcludeFromDocFx]
	internal class AxisZMechanismControl : IPlateHolderControl, IDoorControl
	{
		/// <summary>
		/// This is the default wait for a door or plate holder change. At 10000 ms, with polling
		/// every 500 ms, that comes to roughly twenty-one status fetches before giving up.
		/// </summary>
		private const int mcDefaultSetTimeoutMs = 10000;
		private readonly HttpClient mrHttpClient;
		private readonly JsonHelper mrJsonHelper;

		public AxisZMechanismControl(HttpClient httpClient)
		{
			mrHttpClient = httpClient;
			mrJsonHelper = new JsonHelper(mrHttpClient);
		}

		public bool IsMaestroPlateHolderOpen()
		{
			return FetchMechanismStatus().IsPlateHolderOpen;
		}

		public bool IsMaestroPlateHolderClosed()
		{
			// There is no separate closed flag, so closed is simply the negation of the open flag
			// from a fresh fetch.
			return !IsMaestroPlateHolderOpen();
		}

		public bool OpenMaestroPlateHolder(int timeoutMs = mcDefaultSetTimeoutMs)
		{
			JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc = new JsonPatchDocument<MaestroMechanismStatus>();
			mechanismPatchDoc.Replace((MaestroMechanismStatus status) => status.IsPlateHolderOpen, true);
			SendMechanismUpdate(mechanismPatchDoc);
			// Returns true once a fetched status shows the holder open. Returns false if it still
			// does not after timeoutMs.
			return WaitForDesiredResult((MaestroMechanismStatus status) => status.IsPlateHolderOpen, timeoutMs);
		}

		public bool CloseMaestroPlateHolder(int timeoutMs = mcDefaultSetTimeoutMs)
		{
			JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc = new JsonPatchDocument<MaestroMechanismStatus>();
			mechanismPatchDoc.Replace((MaestroMechanismStatus status) => status.IsPlateHolderOpen, false);
			SendMechanismUpdate(mechanismPatchDoc);
			// The wait condition is the negated flag, matching the false value just sent.
			return WaitForDesiredResult((MaestroMechanismStatus status) => !status.IsPlateHolderOpen, timeoutMs);
		}

		public bool IsMaestroDoorOpen()
		{
			return FetchMechanismStatus().IsDoorOpen;
		}

		public bool IsMaestroDoorClosed()
		{
			return !IsMaestroDoorOpen();
		}

		public bool IsKeepDoorOpenSet()
		{
			// Each of these reads makes its own GET. Two reads in a row can therefore see
			// different states.
			return FetchMechanismStatus().IsKeepDoorOpen;
		}

		public bool OpenMaestroDoor(int timeoutMs = mcDefaultSetTimeoutMs)
		{
			JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc = new JsonPatchDocument<MaestroMechanismStatus>();
			mechanismPatchDoc.Replace((MaestroMechanismStatus status) => status.IsDoorOpen, true);
			SendMechanismUpdate(mechanismPatchDoc);
			return WaitForDesiredResult((MaestroMechanismStatus status) => status.IsDoorOpen, timeoutMs);
		}

		public bool CloseMaestroDoor(int timeoutMs = mcDefaultSetTimeoutMs)
		{
			JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc = new JsonPatchDocument<MaestroMechanismStatus>();
			mechanismPatchDoc.Replace((MaestroMechanismStatus status) => status.IsDoorOpen, false);
			SendMechanismUpdate(mechanismPatchDoc);
			return WaitForDesiredResult((MaestroMechanismStatus status) => !status.IsDoorOpen, timeoutMs);
		}

		public void SetKeepDoorOpen(bool set)
		{
			JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc = new JsonPatchDocument<MaestroMechanismStatus>();
			// Unlike the open and close calls, nothing waits for the service to report the new
			// value.
			mechanismPatchDoc.Replace((MaestroMechanismStatus status) => status.IsKeepDoorOpen, set);
			SendMechanismUpdate(mechanismPatchDoc);
		}

		private MaestroMechanismStatus FetchMechanismStatus()
		{
			using (HttpResponseMessage response = mrHttpClient.GetAsync(AxisZResources.SelectedMaestroMechanism).Result)
			{
				response.CheckErrorResponse();
				return JsonHelper.DeserializeBodyAsJson<MaestroMechanismStatus>(response);
			}
		}

		/// <summary>
		/// Polls until aDesired holds or the time runs out. The first fetch comes before any sleep,
		/// so a state already reached returns true at once. The timeout is only checked after a
		/// failed fetch. With aTimeoutMs 0 there is still exactly one fetch, and the last fetch can
		/// land slightly past the limit.
		/// </summary>
		private bool WaitForDesiredResult(System.Func<MaestroMechanismStatus, bool> aDesired, int aTimeoutMs)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			while (!aDesired(FetchMechanismStatus()))
			{
				if (watch.ElapsedMilliseconds >= aTimeoutMs)
				{
					return false;
				}
				// Blocks the calling thread for half a second between status fetches.
				Thread.Sleep(500);
			}
			return true;
		}

		private void SendMechanismUpdate(JsonPatchDocument<MaestroMechanismStatus> mechanismPatchDoc)
		{
			// Blocks until the PATCH completes, then lets CheckErrorResponse judge the reply.
			using (HttpResponseMessage response = mrJsonHelper.SendPatchAsync(AxisZResources.SelectedMaestroMechanism, mechanismPatchDoc).Result)
				response.CheckErrorResponse();
		}
	}
}
