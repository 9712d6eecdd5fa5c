/*
 * IC site record, flagged by HomeSite; ParentID returns its own ID, as a top-level record.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class Site : IAPIModel
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public bool HomeSite { get; set; }
        public DateTime? Timestamp { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }

        public int ParentID
        {
            get
            {
                return ID;
            }
        }
    }
}
