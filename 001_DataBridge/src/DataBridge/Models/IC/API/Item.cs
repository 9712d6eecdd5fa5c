/*
 * IC item record with a breadcrumb trail of key/value pairs and context strings.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class Item : IAPIModel
    {
        public int ID { get; set; }
        public KeyValuePair[] Breadcrumb { get; set; }
        public string[] Context { get; set; }
        public string Description { get; set; }
        public int AppId { get; set; }
        public DateTime? Timestamp { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// The parent is the application, so ParentID returns AppId and not the item's own ID.
        /// </summary>
        public int ParentID
        {
            get
            {
                return AppId;
            }
        }
    }
}
