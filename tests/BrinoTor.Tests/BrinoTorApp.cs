using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Xunit;

namespace BrinoTor.Tests
{
    // Starts BrinoTor the way the README does (008_BrinoTor/start.sh) on free ports, waits until it answers, and stops it.
    public sealed class BrinoTorApp : IDisposable
    {
        // The seeded APIKey (App_Data/schema.sql).
        public const string Client = "storybar";
        public const string Credential = "6F1C2E4A-8B3D-4C5E-9A7F-0B1C2D3E4F50";

        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        public HttpClient Http { get; }
        public string Root { get; }
        public string Drive { get; }

        public BrinoTorApp()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx"))) root = root.Parent;
            Root = root.FullName;
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(root.FullName, "008_BrinoTor", "start.sh") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            var httpPort = FreePort();
            start.EnvironmentVariables["BRINOTOR_HTTP_PORT"] = httpPort.ToString();
            start.EnvironmentVariables["BRINOTOR_FASTCGI_PORT"] = FreePort().ToString();
            start.EnvironmentVariables["BRINOTOR_SQL_PORT"] = FreePort().ToString();
            start.EnvironmentVariables["BRINOTOR_DRIVE"] = Drive = Path.Combine(Path.GetTempPath(), "brinotor-drive-" + Guid.NewGuid());
            process = new Process { StartInfo = start };
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            Http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{httpPort}/api/v1/"), Timeout = TimeSpan.FromSeconds(60) };
            var until = DateTime.UtcNow.AddMinutes(3);
            while (true)
            {
                try
                {
                    var status = Http.GetAsync("storystatus/list").Result.StatusCode;
                    if (status != HttpStatusCode.BadGateway) break;
                }
                catch (AggregateException) { }
                if (process.HasExited || DateTime.UtcNow > until)
                {
                    Dispose();
                    throw new Exception("BrinoTor did not start:\n" + output);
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

        // HS256 JWT with the payload SecurityService reads, signed with the credential in upper case.
        public static string Token(string payloadJson, string credential = Credential)
        {
            Func<byte[], string> b64 = b => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var unsigned = b64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + b64(Encoding.UTF8.GetBytes(payloadJson));
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(credential.ToUpperInvariant())))
                return unsigned + "." + b64(hmac.ComputeHash(Encoding.ASCII.GetBytes(unsigned)));
        }

        public static string Payload(string roles, int id)
        {
            return $"{{\"role\":[{roles}],\"client\":\"{Client}\",\"id\":{id},\"expire\":\"{DateTime.UtcNow.AddHours(1):o}\"}}";
        }

        public void Dispose()
        {
            Http.Dispose();
            if (!process.HasExited)
            {
                // SIGTERM, so that start.sh stops what it started
                Process.Start("kill", process.Id.ToString()).WaitForExit();
                process.WaitForExit(30000);
            }
            if (Directory.Exists(Drive)) Directory.Delete(Drive, true);
        }
    }

    [CollectionDefinition("BrinoTor")]
    public class BrinoTorCollection : ICollectionFixture<BrinoTorApp> { }
}
