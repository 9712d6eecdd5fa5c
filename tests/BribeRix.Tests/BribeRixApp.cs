using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BribeRix.Tests
{
    // Starts BribeRix the way the README does (003_BribeRixAPI/start.sh, with its sample IC data) on free ports, waits until it
    // answers, and stops it.
    public sealed class BribeRixApp : IDisposable
    {
        // The APIKey of App_Data/briberix.sql
        const string Client = "briberix";
        public const string Credential = "A3D5C7E9-1B2F-4A6C-8E0D-9F1A2B3C4D5E";

        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        readonly HttpClient http;
        public readonly int HttpPort;

        public BribeRixApp()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx"))) root = root.Parent;
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(root.FullName, "003_BribeRixAPI", "start.sh") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            HttpPort = FreePort();
            start.EnvironmentVariables["BRIBERIX_HTTP_PORT"] = HttpPort.ToString();
            foreach (var name in new[] { "FASTCGI", "SQL", "ES", "IC" })
                start.EnvironmentVariables["BRIBERIX_" + name + "_PORT"] = FreePort().ToString();
            process = new Process { StartInfo = start };
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{HttpPort}/api/v1/"), Timeout = TimeSpan.FromSeconds(60) };
            var until = DateTime.UtcNow.AddMinutes(3);
            while (true)
            {
                try
                {
                    if (http.GetAsync("search/clusterhealth").Result.StatusCode != HttpStatusCode.BadGateway) break;
                }
                catch (AggregateException) { }
                if (process.HasExited || DateTime.UtcNow > until)
                {
                    Dispose();
                    throw new Exception("BribeRix did not start:\n" + output);
                }
                Thread.Sleep(500);
            }
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // A request with a Bearer token of the role: an HS256 JWT signed with the client's credential in upper case
        public async Task<(HttpStatusCode status, string body, HttpResponseMessage response)> Send(string method, string path, string role)
        {
            Func<byte[], string> b64 = b => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var payload = $"{{\"role\":[\"{role}\"],\"client\":\"{Client}\",\"id\":0,\"expire\":\"{DateTime.UtcNow.AddHours(1):o}\"}}";
            var unsigned = b64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + b64(Encoding.UTF8.GetBytes(payload));
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Credential.ToUpperInvariant())))
            {
                var request = new HttpRequestMessage(new HttpMethod(method), path);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", unsigned + "." + b64(hmac.ComputeHash(Encoding.ASCII.GetBytes(unsigned))));
                if (method == "POST") request.Content = new StringContent("", Encoding.UTF8, "application/x-www-form-urlencoded");
                var response = await http.SendAsync(request);
                return (response.StatusCode, await response.Content.ReadAsStringAsync(), response);
            }
        }

        public void Dispose()
        {
            http.Dispose();
            if (!process.HasExited)
            {
                // SIGTERM, so that start.sh stops what it started
                Process.Start("kill", process.Id.ToString()).WaitForExit();
                process.WaitForExit(30000);
            }
        }
    }
}
