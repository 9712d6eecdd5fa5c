/*
 * Search event record; AppID and ItemID may be null, so a search need not point at an item.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class SearchEvent : IEventModel
    {
        public int PersonID { get; set; }
        public int? AppID { get; set; }
        public int? ItemID { get; set; }
        public string Criteria { get; set; }
        public string URL { get; set; }
        public DateTime? Timestamp { get; set; }
    }
}
