/*
 * Item event record; every ID here is required, unlike in SearchEvent.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class ItemEvent : IEventModel
    {
        public int PersonID { get; set; }
        public int AppID { get; set; }
        public int ItemID { get; set; }
        public string Type { get; set; }
        public DateTime? Timestamp { get; set; }
    }
}
