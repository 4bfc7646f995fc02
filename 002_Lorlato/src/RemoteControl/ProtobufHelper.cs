/*
 * Sends objects as protobuf-net encoded HTTP bodies and decodes protobuf response bodies, over one
 * HttpClient. The PATCH, PUT and POST helpers all funnel into SendProtobufAsync. That method
 * appends the stored extension to the URI, serializes the object into a byte array with content
 * type application/x-protobuf, and returns the pending send task without awaiting it.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Lorlato.Files;
using ProtoBuf;

namespace Lorlato.RemoteControl
{
	[ExcludeFromDocFx]
	internal sealed class ProtobufHelper
	{
		private readonly string mrProtoBufExt;
		private readonly HttpClient mrHttpClient;

		internal ProtobufHelper(HttpClient aHttpClient, string aProtoBufExtension)
		{
			this.mrHttpClient = aHttpClient;
			this.mrProtoBufExt = aProtoBufExtension;
		}

		internal static tT DeserializeBodyAsProtobuf<tT>(HttpResponseMessage aResponse)
		{
			// Blocks while the body stream is obtained, then protobuf-net decodes it into tT.
			return Serializer.Deserialize<tT>(aResponse.Content.ReadAsStreamAsync().Result);
		}

		internal Task<HttpResponseMessage> SendPatchProtobufAsync<tT>(string aUriString, tT aContentObject)
		{
			// The method is built from the string "PATCH" rather than a predefined HttpMethod
			// member.
			return this.SendProtobufAsync<tT>(new HttpMethod("PATCH"), aUriString, aContentObject);
		}

		internal Task<HttpResponseMessage> SendPutProtobufAsync<tT>(string aUriString, tT aContentObject)
		{
			return this.SendProtobufAsync<tT>(HttpMethod.Put, aUriString, aContentObject);
		}

		internal Task<HttpResponseMessage> SendPostProtobufAsync<tT>(string aUriString, tT aContentObject)
		{
			return this.SendProtobufAsync<tT>(HttpMethod.Post, aUriString, aContentObject);
		}

		internal Task<HttpResponseMessage> SendProtobufAsync<tT>(HttpMethod aMethod, string aUriString, tT aContentObject)
		{
			// The extension is appended as raw text with no separator, so it must carry its own
			// dot or slash.
			HttpRequestMessage request = new HttpRequestMessage(aMethod, aUriString + this.mrProtoBufExt);

			MemoryStream stream = new MemoryStream();
			Serializer.Serialize<tT>(stream, aContentObject);

			// ToArray copies the whole written buffer regardless of the stream position, so the
			// stream does not need rewinding after Serialize.
			request.Content = new ByteArrayContent(stream.ToArray());
			request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-protobuf");

			return this.mrHttpClient.SendAsync(request);
		}
	}
}
