/*
 * xUnit tests that drive the running BrinoTor app over HTTP through app.Send, each request
 * carrying a role token from Api.Token. The theme test reads the simple theme, changes it through
 * multipart PUTs and checks the stored settings and the graphics resized into the Graphics/Home
 * folder of app.Drive. The product tests check the listed updates, the configured log location and
 * the log level. The level test tails the day's log file to see which entries a request writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace BrinoTor.Tests
{
    [Collection("BrinoTor")]
    public class ThemeProductTests
    {
        readonly BrinoTorApp app;
        /// <summary>
        /// Token for admin with id 1, used by every product request below.
        /// </summary>
        readonly string admin = Api.Token("admin", 1);

        public ThemeProductTests(BrinoTorApp app)
        {
            this.app = app;
        }

        [Fact]
        public void SimpleThemeIsReadAndChangedWithItsGraphicResizedIntoHome()
        {
            var designer = Api.Token("sitedesigner", 1);
            var theme = app.Send("GET", "theme/simple", designer).Json();
            Assert.Equal("Arial", (string)theme["font"]);
            Assert.False((bool)theme["headerGradient"]);

            // Sends the same fixed theme fields on each call; only SiteWidth and the one uploaded
            // file part (form field, file name, bytes) change.
            Func<string, Tuple<string, string, byte[]>, System.Net.Http.HttpResponseMessage> change = (siteWidth, file) => app.Send("PUT", "theme/simple", designer, Api.Multipart(
                $"ThemeID=1&ThemeVersion=2&Font=Verdana&FontSize=14px&FixedWidth=false&SiteWidth={siteWidth}&TopFrameHeight=120&TopMenuHeight=50" +
                "&HeaderGradient=true&HeaderBorderColor=%23CCCCCC&SiteBGColor=%23F0F0F0&SiteBGPosition=top&TopFrameColor=%23224466" +
                "&TopFrameBGAlignCenter=true&TopFrameEffect=1&PrimaryColor=%23336699&SecondaryColor=%2399CCFF&TopFrameCompact=false&TopFrameGraphicPadding=10",
                file));
            var home = Path.Combine(app.Drive, "Graphics", "Home");
            // A non-image upload under an .aspx name is refused with a JSON error list, and
            // nothing is written into Home.
            var refused = change("1000", Tuple.Create("sitebgimage_file", "page.aspx", new byte[] { 60, 37 }));
            Assert.Equal("[\"page.aspx is not an image file!\"]", refused.Body());
            Assert.False(File.Exists(Path.Combine(home, "page.aspx")));
            Assert.Equal("true", change("", Tuple.Create("sitebgimage_file", "bg.png", Api.Png(4, 4))).Body());
            Assert.Equal("", (string)app.Send("GET", "theme/simple", designer).Json()["siteWidth"]);   // empty: 100% wide
            Assert.Equal("true", change("1000", Tuple.Create("topframegraphic_file", "logo.png", Api.Png(300, 120))).Body());

            theme = app.Send("GET", "theme/simple", designer).Json();
            Assert.Equal(new object[] { "Verdana", "1000", "120", "logo.png", true, true },
                new object[] { (string)theme["font"], (string)theme["siteWidth"], (string)theme["topFrameHeight"], (string)theme["topFrameGraphic"], (bool)theme["headerGradient"], (bool)theme["topFrameBGAlignCenter"] });
            // The 300x120 logo is scaled to height 100, keeping its 2.5 aspect ratio, so it is 250
            // wide.
            Assert.Equal(new Size(250, 100), Api.ImageSize(Path.Combine(home, "Top_logo.png")));     // 120 - 2 * 10 high
            // The compact copy is 30 high, so 30 * 2.5 gives 75 wide.
            Assert.Equal(new Size(75, 30), Api.ImageSize(Path.Combine(home, "Compact_logo.png")));   // 50 - 2 * 10 high
        }

        [Fact]
        public void UpdatesNewerThanTheVersionSettingAreListed()
        {
            // Version 1.0.0: upgrades of a higher major or minor version, patches of the same minor version
            var updates = app.Send("GET", "product/updates", admin).Json();
            // Expected newest first: the major upgrade, then the minor one, then the patch.
            Assert.Equal(new[] { "2.0.0", "1.1.0", "1.0.1" }, updates.Select(u => (string)u["version"]));
        }

        [Fact]
        public void LogLocationIsTheWebConfigSetting()
        {
            // The whole body is compared, so any extra JSON field would fail this test.
            Assert.Equal("{\"location\":\"App_Data/logs\"}", app.Send("GET", "product/loglocation", admin).Body());
        }

        [Fact]
        public void LogLevelChangesTheRunningLoggersLevel()
        {
            // The log file name carries today's date, so this path only matches the file written
            // today.
            var log = Path.Combine(app.Root, "008_BrinoTor", "App_Data", "logs", $"BrinoTor-{DateTime.Now:yyyyMMdd}.txt");
            Func<string> loggedByAFind = () =>
            {
                // Starting from the file's current length means only what this one request logs is
                // read back; 0 when the file does not exist yet.
                var from = File.Exists(log) ? new FileInfo(log).Length : 0;
                app.Send("GET", "product/loglocation", admin).EnsureSuccessStatusCode();
                // FileShare.ReadWrite lets the file open while the running logger still holds it
                // for writing.
                using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Position = from;
                    return new StreamReader(stream).ReadToEnd();
                }
            };

            // At level 4 Debug entries are written; at level 1 the same request no longer logs its
            // method call.
            Assert.Equal("true", app.Send("POST", "product/loglevel", admin, Api.Form("Name=LogLevel&Value=4")).Body());
            Assert.Contains("[Debug] Begin: calling method FindLogLocation", loggedByAFind());
            Assert.Equal("true", app.Send("POST", "product/loglevel", admin, Api.Form("Name=LogLevel&Value=1")).Body());
            Assert.DoesNotContain("FindLogLocation", loggedByAFind());
        }
    }
}
