using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace Installer.Tests
{
    // Runs InstallMivoTorModule's Main on a temp copy of the shipped sample applicationHost.config (the IIS stand-in's file).
    public class InstallerTests
    {
        static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.config");

        static int Install(string file, params string[] args)
        {
            // The installer reads the config path from this variable, so each call points it at
            // its own temp copy.
            Environment.SetEnvironmentVariable("APPLICATIONHOST_CONFIG", file);
            // Main's string[] goes inside an object[] so reflection passes it as one argument
            // rather than spreading it.
            return (int)Assembly.Load("InstallMivoTorModule").EntryPoint.Invoke(null, new object[] { args });
        }

        static string Copy()
        {
            var file = Path.GetTempFileName();
            // GetTempFileName has already created an empty file, so the copy must overwrite it.
            File.Copy(Sample, file, true);
            return file;
        }

        // The module is already there: exact host, host with a port (trimmed), or the https catch-all binding.
        [Theory]
        [InlineData("intranet.example", "http")]
        [InlineData("intranet.example:8080", "http")]
        [InlineData("other.example", "https")]
        public void ExistingModuleExits2WithPoolOnV4(string host, string protocol)
        {
            var file = Copy();
            Assert.Equal(2, Install(file, @"C:\inetpub\intranet", @"C:\inetpub\modules\StoryBar", "StoryBar", host, protocol, "/modules"));
            // Exit 2 still leaves IntranetPool on the v4.0 runtime.
            var pool = XDocument.Load(file).Descendants("add").Single(e => (string)e.Attribute("name") == "IntranetPool");
            Assert.Equal("v4.0", (string)pool.Attribute("managedRuntimeVersion"));
            File.Delete(file);
        }

        [Fact]
        public void NoMatchingDirectoryExits1AndLeavesFile()
        {
            var file = Copy();
            Assert.Equal(1, Install(file, @"D:\elsewhere", @"C:\inetpub\modules\StoryBar", "StoryBar", "intranet.example", "http", "/modules"));
            // A byte-for-byte match with the sample shows exit 1 wrote nothing.
            Assert.Equal(File.ReadAllText(Sample), File.ReadAllText(file));
            File.Delete(file);
        }

        // A new module fails under Mono at the folder rights (GetAccessControl), after the site was stopped: exit 1, the site started again.
        [Fact]
        public void NewModuleThatFailsExits1WithSiteStartedAgain()
        {
            var file = Copy();
            Assert.Equal(1, Install(file, @"C:\inetpub\intranet", @"C:\inetpub\modules\BribeRix", "BribeRix", "intranet.example", "http", "/modules"));
            var site = XDocument.Load(file).Descendants("site").Single(e => (string)e.Attribute("name") == "Intranet");
            Assert.Equal("Started", (string)site.Attribute("state"));
            // The failed module must not leave an application at /modules/BribeRix.
            Assert.DoesNotContain(site.Elements("application"), e => (string)e.Attribute("path") == "/modules/BribeRix");
            File.Delete(file);
        }
    }
}
