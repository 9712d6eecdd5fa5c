using MivoTor.DataBridge.Models.IC.API;

namespace BribeRix.Services.Indexing
{
    /// <summary>
    /// An item of an IC application, with the blog a blog post is in and whether an AppBuilder item is archived.
    /// </summary>
    public class ContentItem : Item
    {
        public int? BlogId { get; set; }
        public bool Archived { get; set; }
    }
}
