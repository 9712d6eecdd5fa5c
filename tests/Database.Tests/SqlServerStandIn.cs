/*
 * Serves as the collection fixture for "SqlServer", so every test class in that collection shares
 * one running process and database. Dispose kills the process and removes its database files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BackEnd.Tests
{
    // Starts the SQL Server stand-in (stubs/SqlServer) on a free port with a new database file, and stops it.
    public sealed class SqlServerStandIn : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// A new Guid per run keeps each run's database file apart.
        /// </summary>
        readonly string dbFile = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid() + ".db");

        public string ConnectionString { get; }

        public SqlServerStandIn()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx"))) root = root.Parent;
            // Picks the most recently written SqlServer.dll when several builds exist.
            var dll = Directory.GetFiles(Path.Combine(root.FullName, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port 0 --db \"{dbFile}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Takes the digits between a colon and a comma, e.g. ":51234," gives "51234"; empty if
            // no line came.
            var port = Regex.Match(process.StandardOutput.ReadLine() ?? "", @":(\d+),").Groups[1].Value;
            ConnectionString = $"Data Source=127.0.0.1,{port};Initial Catalog=BackEnd;User ID=sa;Password=stand-in";
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            // Deletes the database file and any file whose name begins with it.
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(dbFile), Path.GetFileName(dbFile) + "*")) File.Delete(file);
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerStandIn> { }
}
