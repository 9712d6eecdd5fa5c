/*
 * Resends a request through the inner handler while the response is unsuccessful, waiting ten
 * seconds between attempts, and returns the last response.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MivoTor.DataBridge
{
    public class HTTPRetryHandler : DelegatingHandler
    {
        private const int MaxRetries = 3;

        public HTTPRetryHandler(HttpMessageHandler inner) : base(inner)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);

            // NotModified (304) falls outside 200–299, so it needs its own check to avoid
            // retrying; at most four sends happen in total.
            for (var retry = 0; retry < MaxRetries && !response.IsSuccessStatusCode && response.StatusCode != HttpStatusCode.Gone && response.StatusCode != HttpStatusCode.NotModified; retry++)
            {
                // The discarded response is disposed before being replaced.
                response.Dispose();
                // Cancelling the token ends the wait with an exception rather than returning a
                // response.
                await Task.Delay(1000 * 10, cancellationToken);
                response = await base.SendAsync(request, cancellationToken);
            }

            return response;
        }
    }
}
