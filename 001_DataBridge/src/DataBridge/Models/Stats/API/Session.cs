/*
 * Stats session record, with a nullable start and end, a site and an integer Duration.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class Session : IEventModel
    {
        public int ID { get; set; }
        public int PersonID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int SiteID { get; set; }
        public int Duration { get; set; }
    }
}
