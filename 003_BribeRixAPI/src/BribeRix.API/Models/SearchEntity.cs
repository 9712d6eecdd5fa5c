using System;

namespace BribeRix.Models
{
    /// <summary>
    /// A search entity as it is stored in Elasticsearch: IC content (a site, page, application, item of an application, or employee)
    /// with what the searches filter on and the bulk deletes delete by.
    /// </summary>
    public class SearchEntity
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public int? SiteId { get; set; }
        public int? AppId { get; set; }
        public int? BlogId { get; set; }
        public bool Archived { get; set; }
        public int? DepartmentId { get; set; }
        public int? DivisionId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
        public DateTime? Timestamp { get; set; }
    }
}
