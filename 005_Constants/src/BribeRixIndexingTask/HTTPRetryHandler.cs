/*
 * Resends a failed request after a 10-second wait, giving up after three retries, so a request is
 * sent at most four times.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BribeRixIndexingTask
{
	public class HTTPRetryHandler : DelegatingHandler
	{

		private const int MaxRetries = 3;

		public HTTPRetryHandler(HttpMessageHandler inner)
			: base(inner)
		{
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var response = await base.SendAsync(request, cancellationToken);
			var retry = 0;

			// Success, 410 Gone and 304 Not Modified are final and are returned without a retry.
			while (retry < MaxRetries && !(response.IsSuccessStatusCode || response.StatusCode==HttpStatusCode.Gone || response.StatusCode==HttpStatusCode.NotModified))
			{
				// The failed response is released before it is replaced.
				response.Dispose();
				await Task.Delay(10000, cancellationToken);
				response = await base.SendAsync(request, cancellationToken);
				retry++;
			}

			return response;
		}
	}
}
