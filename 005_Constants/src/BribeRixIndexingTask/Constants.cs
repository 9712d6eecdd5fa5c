/*
 * Gives the process one shared HttpClient that gzip-decompresses responses and sends every request
 * through HTTPRetryHandler.
 */
using System.Net.Http;

namespace BribeRixIndexingTask
{
	public static class Constants
	{
		public static HttpClient SearchClient = new HttpClient(new HTTPRetryHandler(new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip }));
	}
}
