using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using BackEnd.Tests;

namespace BribeRix.Tests
{
    // BribeRix started the way the README does (003_BribeRixAPI/start.sh, with its sample IC data) on free ports.
    public sealed class BribeRixApp : StartedApp
    {
        // The APIKey of App_Data/briberix.sql
        const string Client = "briberix";
        public const string Credential = "A3D5C7E9-1B2F-4A6C-8E0D-9F1A2B3C4D5E";

        public BribeRixApp() : base("003_BribeRixAPI/start.sh", "BRIBERIX", "search/clusterhealth", "FASTCGI", "SQL", "ES", "IC")
        {
        }

        // A request with a Bearer token of the role
        public async Task<(HttpStatusCode status, string body, HttpResponseMessage response)> Send(string method, string path, string role)
        {
            // The client must be the one in briberix.sql. The token expires an hour ahead, written
            // in round-trip "o" format.
            var payload = $"{{\"role\":[\"{role}\"],\"client\":\"{Client}\",\"id\":0,\"expire\":\"{DateTime.UtcNow.AddHours(1):o}\"}}";
            var request = new HttpRequestMessage(new HttpMethod(method), path);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token(payload, Credential));
            // Only POST gets a body, an empty form. Other methods send none.
            if (method == "POST") request.Content = new StringContent("", Encoding.UTF8, "application/x-www-form-urlencoded");
            var response = await Http.SendAsync(request);
            return (response.StatusCode, await response.Content.ReadAsStringAsync(), response);
        }
    }
}
