/*
 * Stats resource record found by Path; it keeps the last URI, page limit, page size and ETag,
 * along with a version and a Gone flag.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class Resource
    {
        public int ID { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public string LastURI { get; set; }
        public int LastPageLimit { get; set; }
        public int LastPageSize { get; set; }
        public string LastETag { get; set; }
        public string Version { get; set; }
        public bool Gone { get; set; }
    }
}
