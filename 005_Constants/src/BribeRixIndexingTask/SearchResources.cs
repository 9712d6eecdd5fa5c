/*
 * Holds path segments that Endpoint appends to the configured API path.
 */
namespace BribeRixIndexingTask
{
	public static class SearchResources
	{
		public static readonly string IndexAll = "index/all";
	}
}
