/*
 * Stats item event. It holds Stats-side person, application and item IDs next to Source-prefixed
 * copies of them, and an optional EventDate.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class EventItem : IEventModel
    {
        public int ID { get; set; }
        public int PersonID { get; set; }
        public int ApplicationID { get; set; }
        public int SiteID { get; set; }
        public string Type { get; set; }
        public int ItemID { get; set; }
        public DateTime? EventDate { get; set; }
        public int SourcePersonID { get; set; }
        public int SourceApplicationID { get; set; }
        public int SourceItemID { get; set; }
    }
}
