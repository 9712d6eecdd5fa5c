/*
 * Stats block record tied to a resource through ResourceID, with its URI, ETag and timestamps.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class ResourceBlock
    {
        public int ID { get; set; }
        public int ResourceID { get; set; }
        public string URI { get; set; }
        public string ETag { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
    }
}
