/*
 * IC page record shaped like Item, with breadcrumb and context, but attached to a site.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class Page : IAPIModel
    {
        public int ID { get; set; }
        public KeyValuePair[] Breadcrumb { get; set; }
        public string[] Context { get; set; }
        public string Description { get; set; }
        public int SiteId { get; set; }
        public DateTime? Timestamp { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// The parent is the site, so pages group under SiteId in the same way as Application.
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
