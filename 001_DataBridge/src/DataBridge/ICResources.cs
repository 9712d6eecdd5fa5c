/*
 * Relative resource paths for the IC API, kept as static strings. Entries containing {0} are
 * templates, and their placeholder takes the identifier of the parent resource named just before
 * it in the path, such as the site for sites/{0}/pages/.
 */
namespace MivoTor.DataBridge
{
    public static class ICResources
    {
        public static readonly string Site = "sites/";
        public static readonly string Application = "sites/{0}/applications/";
        public static readonly string Page = "sites/{0}/pages/";
        public static readonly string Item = "applications/{0}/items/";
        public static readonly string People = "people/";
        public static readonly string Location = "people/locations/";
        public static readonly string Department = "people/departments/";
        public static readonly string ItemEvent = "stats/events/";
        public static readonly string SearchEvent = "stats/searches/";
        public static readonly string PageEvent = "pages/events/";
        public static readonly string Setting = "settings/";
    }
}
