/*
 * Settings bag for one remote API: paths, client name and key.
 */
namespace BribeRixIndexingTask
{
	public class APIConfig
	{
		public string BasePath { get; set; }
		public string APIPath { get; set; }
		public string ClientName { get; set; }
		public string APIKey { get; set; }
	}
}
