/*
 * IC application record, read through IAPIModel, with an optional Timestamp.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class Application : IAPIModel
    {
        public int ID { get; set; }
        public string AppType { get; set; }
        public string Description { get; set; }
        public int SiteId { get; set; }
        public DateTime? Timestamp { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// The parent is the owning site, so records group by SiteId rather than by their own ID.
        /// </summary>
        public int ParentID
        {
            get
            {
                return SiteId;
            }
        }
    }
}
