/*
 * Sends one request through the shared Constants.StatsClient, so all Stats calls reuse that client
 * and its GZip decompression.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace MivoTor.DataBridge
{
    internal class StatsRequest
    {
        /// <summary>
        /// The response is returned as it is; SendAsync does not throw on error status codes, so
        /// callers must check the status themselves. The content may be null for bodiless requests.
        /// </summary>
        public async Task<HttpResponseMessage> Async(System.Uri endpoint, HttpMethod method, HttpContent content)
        {
            HttpRequestMessage request = new HttpRequestMessage
            {
                RequestUri = endpoint,
                Content = content,
                Method = method
            };
            return await Constants.StatsClient.SendAsync(request);
        }
    }
}
