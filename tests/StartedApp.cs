/*
 * Each subclass instance runs the start script under bash and gathers its standard output and
 * error into one buffer, which is used only in the startup failure message. The constructor then
 * polls the probe route until any reply other than 502 arrives. Dispose sends SIGTERM and waits
 * for the script to exit, and the static Token helper builds signed bearer tokens for the
 * requests.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace BackEnd.Tests
{
    // Starts a web app the way the README does (its start.sh, with every port setting PREFIX_*_PORT on a free port), waits
    // until the probe route answers, and stops it. Shared by the BrinoTor and BribeRix tests.
    public abstract class StartedApp : IDisposable
    {
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        public HttpClient Http { get; }
        public string Root { get; }
        public int HttpPort { get; }

        protected StartedApp(string startScript, string prefix, string probe, params string[] ports)
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx"))) root = root.Parent;
            Root = root.FullName;
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, startScript) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            HttpPort = FreePort();
            // With prefix "APP" and a port name "DB", for example, the variables are APP_HTTP_PORT
            // and APP_DB_PORT, and each gets its own free port.
            start.EnvironmentVariables[prefix + "_HTTP_PORT"] = HttpPort.ToString();
            foreach (var name in ports)
                start.EnvironmentVariables[prefix + "_" + name + "_PORT"] = FreePort().ToString();
            // Configure runs after the port variables are set, so a subclass can override them.
            Configure(start.EnvironmentVariables);
            process = new Process { StartInfo = start };
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            Http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{HttpPort}/api/v1/"), Timeout = TimeSpan.FromSeconds(60) };
            var until = DateTime.UtcNow.AddMinutes(3);
            while (true)
            {
                try
                {
                    // Any status other than 502 counts as started, including errors raised by the
                    // app itself. A refused connection surfaces from .Result as an
                    // AggregateException and is retried every 500 ms for up to three minutes.
                    if (Http.GetAsync(probe).Result.StatusCode != HttpStatusCode.BadGateway) break;
                }
                catch (AggregateException) { }
                if (process.HasExited || DateTime.UtcNow > until)
                {
                    // The caller never gets the instance when the constructor throws, so the
                    // script is stopped here.
                    Dispose();
                    throw new Exception(startScript + " did not start:\n" + output);
                }
                Thread.Sleep(500);
            }
        }

        // Further settings of the start script's environment
        protected virtual void Configure(StringDictionary environment)
        {
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the OS pick a free loopback port, which is released again before the
            // script binds it.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // HS256 JWT with the payload SecurityService reads, signed with the credential in upper case.
        public static string Token(string payloadJson, string credential)
        {
            // This is base64url without padding, as JWT segments use.
            Func<byte[], string> b64 = b => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var unsigned = b64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + b64(Encoding.UTF8.GetBytes(payloadJson));
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(credential.ToUpperInvariant())))
                return unsigned + "." + b64(hmac.ComputeHash(Encoding.ASCII.GetBytes(unsigned)));
        }

        public virtual void Dispose()
        {
            Http?.Dispose();
            if (!process.HasExited)
            {
                // SIGTERM, so that start.sh stops what it started
                Process.Start("kill", process.Id.ToString()).WaitForExit();
                // The wait is at most 30 seconds, and after that the process is left running.
                process.WaitForExit(30000);
            }
        }
    }
}
