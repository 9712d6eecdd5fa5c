/*
 * Process-wide HTTP clients and the query-string templates that Endpoint fills in for paging; both
 * clients decompress GZip responses automatically.
 */
using System.Net;
using System.Net.Http;

namespace MivoTor.DataBridge
{
    public static class Constants
    {
        public static HttpClient ICClient = new HttpClient(new HTTPRetryHandler(new HttpClientHandler()
        {
            AutomaticDecompression = DecompressionMethods.GZip
        }));
        public static HttpClient StatsClient = new HttpClient(new HttpClientHandler()
        {
            AutomaticDecompression = DecompressionMethods.GZip
        });
        public static readonly int PaginationLimit = 50;
        /// <summary>
        /// The doubled braces escape inside the interpolated string, so this holds the literal
        /// "first={0}&amp;limit=50", ready for string.Format.
        /// </summary>
        public static readonly string WindowQueryString = $"first={{0}}&limit={PaginationLimit}";
        public static readonly string BlockQueryString = "first={0}&last={1}";
    }
}
