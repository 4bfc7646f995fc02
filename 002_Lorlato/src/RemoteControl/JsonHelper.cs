/*
 * Sends objects as JSON request bodies over a supplied HttpClient and reads JSON responses back.
 * The PATCH, PUT and POST helpers all go through SendAsync, which serializes with Json.NET and
 * picks the Content-Type from the runtime type of the body. DeserializeBodyAsJson is static and
 * needs no instance.
 */
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Lorlato.Files;

namespace Lorlato.RemoteControl
{
    [ExcludeFromDocFx]
    internal sealed class JsonHelper
    {
        private readonly HttpClient mrHttpClient;

        internal JsonHelper(HttpClient aHttpClient)
        {
            this.mrHttpClient = aHttpClient;
        }

        internal static TResult DeserializeBodyAsJson<TResult>(HttpResponseMessage aResponse)
        {
            // Waits on the body read through .Result, then parses the whole string into TResult.
            return JsonConvert.DeserializeObject<TResult>(aResponse.Content.ReadAsStringAsync().Result);
        }

        internal Task<HttpResponseMessage> SendPatchAsync<T>(string aUriString, T aContentObject)
        {
            // PATCH is built from its method name, unlike Put and Post, which use the HttpMethod
            // properties.
            return SendAsync(new HttpMethod("PATCH"), aUriString, aContentObject);
        }

        internal Task<HttpResponseMessage> SendPutAsync<T>(string aUriString, T aContentObject)
        {
            return SendAsync(HttpMethod.Put, aUriString, aContentObject);
        }

        internal Task<HttpResponseMessage> SendPostAsync<T>(string aUriString, T aContentObject)
        {
            return SendAsync(HttpMethod.Post, aUriString, aContentObject);
        }

        internal async Task<HttpResponseMessage> SendAsync<T>(HttpMethod aMethod, string aUriString, T aContentObject)
        {
            var request = new HttpRequestMessage(aMethod, aUriString);
            request.Content = new StringContent(JsonConvert.SerializeObject(aContentObject));

            // Json patch does not currently deserialize or patch correctly with other (more appropriate) values for content type
            if (aContentObject.GetType().IsGenericType &&
                aContentObject.GetType().GetGenericTypeDefinition() == typeof(Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<>))
            {
                // For example, JsonPatchDocument<Foo> is sent here as application/json-patch+json,
                // while List<int> is generic but has a different definition and falls through to
                // application/json.
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json-patch+json");
            }
            else
            {
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            // ConfigureAwait(false) resumes without the caller's synchronization context.
            return await this.mrHttpClient.SendAsync(request).ConfigureAwait(false);
        }
    }
}
