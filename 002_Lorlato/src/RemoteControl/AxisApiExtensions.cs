/*
 * Turns a non-success HTTP response into an AxisApiException and returns successful responses
 * unchanged.
 */
using System.Net.Http;

namespace Lorlato.RemoteControl
{
	using Files;
	
	[ExcludeFromDocFx]
	internal static class AxisApiExtensions
	{
		internal static HttpResponseMessage CheckErrorResponse(this HttpResponseMessage aResponse)
		{
			// Returning the same instance lets callers chain further reads after the check.
			if (aResponse.IsSuccessStatusCode)
			{
				return aResponse;
			}
			
			throw new AxisApiException(aResponse.StatusCode, aResponse.ReasonPhrase);
		}
	}
}
