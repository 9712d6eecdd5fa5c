/*
 * Stats search event with a term, a click flag, an optional date and a Source-prefixed person ID.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class EventSearch : IEventModel
    {
        public int ID { get; set; }
        public int PersonID { get; set; }
        public string Term { get; set; }
        public bool Click { get; set; }
        public DateTime? EventDate { get; set; }
        public int SourcePersonID { get; set; }
    }
}
