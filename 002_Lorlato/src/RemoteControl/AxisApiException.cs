/*
 * Exception holding a failed HTTP response's status code and reason phrase; only this assembly can
 * construct it.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Lorlato.RemoteControl
{
	public class AxisApiException : Exception
	{
		public HttpStatusCode StatusCode { get; }
		public string ReasonPhrase { get; }
		
		internal AxisApiException(HttpStatusCode aResponseStatusCode, string aResponseReasonPhrase)
		{
			this.StatusCode = aResponseStatusCode;
			this.ReasonPhrase = aResponseReasonPhrase;
		}
	}
}
