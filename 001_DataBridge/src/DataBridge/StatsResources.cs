/*
 * Relative resource paths for the Stats API, kept as static strings. In the resource-and-block
 * templates, {0} takes the resource identifier and {1} the block identifier, in the order they
 * appear in the path.
 */
namespace MivoTor.DataBridge
{
    public static class StatsResources
    {
        public static readonly string Application = "resources/{0}/blocks/{1}/applications";
        public static readonly string Block = "resources/{0}/blocks";
        public static readonly string Resource = "resources/";
        public static readonly string Content = "resources/{0}/blocks/{1}/content";
        public static readonly string ItemEvent = "events/items";
        public static readonly string Session = "events/sessions";
        public static readonly string SearchEvent = "events/searches";
        public static readonly string PageEvent = "events/pages";
        public static readonly string Source = "sources/";
    }
}
