using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AutomatedTasks.Tests
{
    /// <summary>
    /// The IC and Stats stand-ins started on free ports over a temporary folder; Run() runs DataBridgeTask in the
    /// AutomationContainer under mono, as run-sample.sh does, and returns what the Stats stand-in then holds.
    /// </summary>
    public sealed class DataBridgeRun : IDisposable
    {
        private const string StatsKey = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "databridge-test-" + Guid.NewGuid().ToString("N"));
        private readonly Process ic, stats;

        public DataBridgeRun(JObject icData)
        {
            Directory.CreateDirectory(dir);
            Write(icData);
            int icPort = FreePort(), statsPort = FreePort();
            ic = Start("IntranetApi", icPort, $"--data \"{dir}/ic-data.json\" --clientname databridge --apikey ic-key");
            stats = Start("StatsApi", statsPort, $"--data \"{dir}/stats.json\" --clientname _ic_stats --apikey {StatsKey}");
            File.WriteAllText(Path.Combine(dir, "config.json"), new JObject
            {
                ["IC"] = new JObject { ["BasePath"] = $"http://127.0.0.1:{icPort}/", ["APIPath"] = "api", ["ClientName"] = "databridge", ["APIKey"] = "ic-key" },
                ["Stats"] = new JObject { ["BasePath"] = $"http://127.0.0.1:{statsPort}/", ["APIPath"] = "stats", ["ClientName"] = "_ic_stats", ["APIKey"] = StatsKey }
            }.ToString());
            foreach (int port in new[] { icPort, statsPort })
                for (int i = 0; !Answers(port); i++)
                    Assert.True(i < 150, "stand-in did not start on port " + port);
        }

        public void Write(JObject icData)
        {
            File.WriteAllText(Path.Combine(dir, "ic-data.json"), icData.ToString());
        }

        public JObject Run()
        {
            var container = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "AutomationContainer.exe")}\" \"{Path.Combine(Bin, "MivoTor.DataBridgeTask.dll")}\" MivoTor.AutomatedTask.DataBridgeTask \"{dir}/config.json\" \"{dir}\" databridge Information") { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to its end before waiting, so a full pipe cannot stall the
            // task while the test waits for it to exit.
            string errors = container.StandardError.ReadToEnd();
            // The task gets 300000 ms, which is five minutes.
            Assert.True(container.WaitForExit(300000), "the task did not end");
            Assert.True(container.ExitCode == 0, errors);
            // All log files matching databridge-*.txt in the folder are joined, and the test fails
            // if any of them holds an error entry.
            string log = string.Concat(Directory.GetFiles(dir, "databridge-*.txt").Select(File.ReadAllText));
            Assert.DoesNotContain("] Error:", log);
            return JObject.Parse(File.ReadAllText(Path.Combine(dir, "stats.json")));
        }

        public void Dispose()
        {
            foreach (var process in new[] { ic, stats })
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(dir, true);
        }

        private static Process Start(string standIn, int port, string arguments)
        {
            string configuration = new DirectoryInfo(Bin).Parent.Name;
            string dll = Path.GetFullPath(Path.Combine(Bin, "../../../../../stubs", standIn, "bin", configuration, "net10.0", standIn + ".dll"));
            // The logging switch is passed as command-line configuration so that only warnings and
            // worse reach the test output.
            return Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port} {arguments} --Logging:LogLevel:Default=Warning") { UseShellExecute = false });
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                Thread.Sleep(200);
                return false;
            }
        }
    }
}
