using Jose;
using MivoTor.AutomatedTask;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;

namespace BribeRixIndexingTask
{
	public class SearchIndexingTask : AutomatedTask
	{
		// Config level.
		private Endpoint APIEndpoint;

		public SearchIndexingTask(string logLocation, string logFileName, string logLevel) : base(logLocation, logFileName, logLevel)
		{

		}

		public void Configure(TaskConfig config)
		{
			if (config != null)
			{
				// Build the Bearer token BribeRix's JWT check expects: role system for the client, signed with its APIKey.
				var payload = new { role = new string[] { "system" }, client = config.Search.ClientName, id = 0, expire = DateTime.UtcNow.AddHours(2).ToString("o") };
				string token = JWT.Encode(JsonConvert.SerializeObject(payload), Encoding.UTF8.GetBytes(config.Search.APIKey.ToUpper()), JwsAlgorithm.HS256);

				// Set timeout and endpoint.
				Constants.SearchClient.Timeout = TimeSpan.FromMinutes(60);
				Constants.SearchClient.BaseAddress = new Uri(config.Search.BasePath);

				// Request Headers.
				Constants.SearchClient.DefaultRequestHeaders.Accept.Clear();
				Constants.SearchClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
				Constants.SearchClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");

				Logger.Information("Search Endpoint is: {0}", Constants.SearchClient.BaseAddress);

				APIEndpoint = new Endpoint(config);
			}
			else
			{
				throw new Exception("Task Not configured!");
			}
		}

		public override void Execute()
		{
			try
			{
				Logger.Information("Begin SearchIndexingTask Execute!");
				Active = true;
				TaskConfig _config = JsonConvert.DeserializeObject<TaskConfig>(Config);

				if (APIEndpoint == null)
				{
					Configure(_config);
				}

				// Run the main body.
				StartAsync().Wait();
			}
			catch (Exception ex)
			{
				Logger.Error(ex, ex.ToString());
			}
			finally
			{
				Active = false;
				Logger.Information("End SearchIndexingTask Execute!");
			}
		}

		public override bool IsActive()
		{
			return Active;
		}

		public async Task StartAsync()
		{
			var response = await Constants.SearchClient.GetAsync(APIEndpoint.SearchIndexAll());
			string body = await response.Content.ReadAsStringAsync();

			if (!response.IsSuccessStatusCode)
			{
				throw new Exception($"Index all was refused: {(int)response.StatusCode} {body}");
			}

			Logger.Information("Index all answered: {0}", body);
		}
	}
}
