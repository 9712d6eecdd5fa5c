/*
 * Holds the top-level task settings; Endpoint builds its URIs from the API settings in Search.
 */
namespace BribeRixIndexingTask
{
	public class TaskConfig
	{
		public APIConfig Search { get; set; }
	}
}
