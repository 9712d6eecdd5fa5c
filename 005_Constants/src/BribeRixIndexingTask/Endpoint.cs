/*
 * Builds relative request URIs by joining the Search API path with names from SearchResources.
 */
using System;

namespace BribeRixIndexingTask
{
	public class Endpoint
	{
		TaskConfig Config;

		public Endpoint(TaskConfig config)
		{
			Config = config;
		}

		public Uri SearchIndexAll()
		{
			// APIPath "api" yields "api/index/all".
			return new Uri($"{Config.Search.APIPath}/{SearchResources.IndexAll}", UriKind.Relative);
		}

	}
}
