/*
 * Page event record identified by PersonID, ID, Type and an optional Timestamp.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class PageEvent : IEventModel
    {
        public int PersonID { get; set; }
        public int ID { get; set; }
        public string Type { get; set; }
        public DateTime? Timestamp { get; set; }
    }
}
