/*
 * Stats page event pairing PersonID and PageID with Source-prefixed copies of them, plus a site, a
 * type and an optional date.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class EventPage
    {
        public int ID { get; set; }
        public int PersonID { get; set; }
        public int SiteID { get; set; }
        public string Type { get; set; }
        public int PageID { get; set; }
        public DateTime? EventDate { get; set; }
        public int SourcePersonID { get; set; }
        public int SourcePageID { get; set; }
    }
}
