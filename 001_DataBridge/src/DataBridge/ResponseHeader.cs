/*
 * Reads paging and caching values from HTTP response headers. Next and Last pull a URL out of a
 * Link header by its rel value and return null when the header or that rel is absent. ETag returns
 * the first Etag value.
 */
using System.Linq;
using System.Net.Http.Headers;

namespace MivoTor.DataBridge
{
    public static class ResponseHeader
    {
        public static string Next(HttpResponseHeaders headers)
        {
            if (headers.TryGetValues("Link", out var linkHeader))
            {
                // Only the first Link value is read, and it is split on commas into one entry per
                // link, e.g. <a?page=2>; rel="next", <a?page=9>; rel="last" gives two entries.
                string[] linkHeaderItems = linkHeader.First().Split(',');
                foreach (string linkHeaderItem in linkHeaderItems)
                {
                    if (linkHeaderItem.EndsWith("rel=\"next\""))
                    {
                        // The match needs rel="next" at the very end of the entry. This step takes
                        // the part before ';', trims it and drops the first and last characters,
                        // the angle brackets, so " <a?page=2>; rel="next"" yields a?page=2.
                        string url = linkHeaderItem.Split(';')[0].Trim();
                        url = url.Remove(0, 1);
                        url = url.Remove(url.Length - 1, 1);
                        return url;
                    }
                }
            }
            return null;
        }

        public static string Last(HttpResponseHeaders headers)
        {
            if (headers.TryGetValues("Link", out var linkHeader))
            {
                string[] linkHeaderItems = linkHeader.First().Split(',');
                foreach (string linkHeaderItem in linkHeaderItems)
                {
                    // Same parsing as Next, for the link marked rel="last".
                    if (linkHeaderItem.EndsWith("rel=\"last\""))
                    {
                        string url = linkHeaderItem.Split(';')[0].Trim();
                        url = url.Remove(0, 1);
                        url = url.Remove(url.Length - 1, 1);
                        return url;
                    }
                }
            }
            return null;
        }

        public static string ETag(HttpResponseHeaders headers)
        {
            // GetValues throws when no Etag header is present, and header names match
            // case-insensitively, so a header sent as ETag is found too.
            return headers.GetValues("Etag").First();
        }
    }
}
