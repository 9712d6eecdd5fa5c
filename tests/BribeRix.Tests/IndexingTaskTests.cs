/*
 * Runs BribeRixIndexingTask as a separate process, in AutomationContainer under mono, against the
 * BribeRix started by the fixture. It then checks what the task logged and what a search finds
 * afterwards. RunTask writes a config with the fixture's port and a given API key into a fresh
 * temp folder. It starts the container, waits for it to end, returns the text of the log files,
 * and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace BribeRix.Tests
{
    // BribeRixIndexingTask run in the AutomationContainer against the started BribeRix, as the README runs it
    public class IndexingTaskTests : IClassFixture<BribeRixApp>
    {
        readonly BribeRixApp app;

        public IndexingTaskTests(BribeRixApp app)
        {
            this.app = app;
        }

        [Fact]
        public async Task AWrongKeyIsRefusedAndIndexesNothingThenTheTaskIndexesAll()
        {
            // A key other than the client's credential makes index-all answer 400, and the search
            // then finds no handbook.
            Assert.Contains("Index all was refused: 400", RunTask("00000000-0000-0000-0000-000000000000"));
            Assert.DoesNotContain("Employee handbook", (await app.Send("POST", "search/all?q=handbook", "user")).body);

            // The log line holds the message template followed by its property on the next line.
            // The count 37 is the same one index/all answers.
            Assert.Contains("Index all answered: {0}\"\n0 = \"37\"", RunTask(BribeRixApp.Credential));
            Assert.Contains("Employee handbook", (await app.Send("POST", "search/all?q=handbook", "user")).body);
        }

        string RunTask(string apiKey)
        {
            // AutomationContainer.exe and BribeRixIndexingTask.dll are expected next to the test
            // assembly.
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // A unique folder per run keeps one run's logs out of another's. The finally block
            // deletes it even when an assertion throws.
            var dir = Path.Combine(Path.GetTempPath(), "briberix-indexing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The client name is the same "briberix" the fixture signs its own tokens for.
                // Only the key changes between the two runs.
                File.WriteAllText(Path.Combine(dir, "config.json"), $"{{\"Search\":{{\"BasePath\":\"http://127.0.0.1:{app.HttpPort}/\",\"APIPath\":\"api/v1\",\"ClientName\":\"briberix\",\"APIKey\":\"{apiKey}\"}}}}");
                // The log files the task writes into dir start with "briberixindexing", the
                // pattern the log read-back below searches for.
                var container = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "AutomationContainer.exe")}\" \"{Path.Combine(bin, "BribeRixIndexingTask.dll")}\" BribeRixIndexingTask.SearchIndexingTask \"{dir}/config.json\" \"{dir}\" briberixindexing Information") { UseShellExecute = false });
                // Waits at most 120000 ms, two minutes, before failing the test.
                Assert.True(container.WaitForExit(120000), "the task did not end");
                // Joins the text of every matching log file, so Contains finds a line in any of
                // them.
                return string.Concat(Array.ConvertAll(Directory.GetFiles(dir, "briberixindexing*.txt"), File.ReadAllText));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
