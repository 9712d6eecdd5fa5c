/*
 * Fixture that starts BrinoTor through StartedApp with its start script and settings. Each start
 * gets its own temp Drive folder, passed through the environment and deleted on Dispose. Token and
 * Payload build signed JWTs for the seeded client. The collection definition makes every class
 * marked "BrinoTor" share one running app.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using BackEnd.Tests;
using Xunit;

namespace BrinoTor.Tests
{
    // BrinoTor started the way the README does (008_BrinoTor/start.sh) on free ports, with its own Drive folder.
    public sealed class BrinoTorApp : StartedApp
    {
        // The seeded APIKey (App_Data/schema.sql).
        public const string Client = "storybar";
        /// <summary>
        /// The key tokens are signed with unless a test passes another one.
        /// </summary>
        public const string Credential = "6F1C2E4A-8B3D-4C5E-9A7F-0B1C2D3E4F50";

        /// <summary>
        /// The Guid makes the folder unique to this fixture instance.
        /// </summary>
        public string Drive { get; } = Path.Combine(Path.GetTempPath(), "brinotor-drive-" + Guid.NewGuid());

        public BrinoTorApp() : base("008_BrinoTor/start.sh", "BRINOTOR", "storystatus/list", "FASTCGI", "SQL")
        {
        }

        protected override void Configure(StringDictionary environment)
        {
            // The app gets the folder through BRINOTOR_DRIVE. StoryBarTests looks for uploaded
            // files under Drive/Graphics/Stories.
            environment["BRINOTOR_DRIVE"] = Drive;
        }

        public static string Token(string payloadJson, string credential = Credential)
        {
            // The credential defaults to the seeded key. StoryStatusTests passes another key to
            // get a signature error.
            return StartedApp.Token(payloadJson, credential);
        }

        public static string Payload(string roles, int id)
        {
            // roles is a raw JSON fragment, so each role must already be quoted. The token expires
            // one hour ahead, written in round-trip ("o") format.
            return $"{{\"role\":[{roles}],\"client\":\"{Client}\",\"id\":{id},\"expire\":\"{DateTime.UtcNow.AddHours(1):o}\"}}";
        }

        public override void Dispose()
        {
            // The folder is removed after base.Dispose, and only if it exists.
            base.Dispose();
            if (Directory.Exists(Drive)) Directory.Delete(Drive, true);
        }
    }

    /// <summary>
    /// xUnit gives all classes in this collection one BrinoTorApp and runs them one after another.
    /// Each test therefore uses its own story bar id to keep its data apart.
    /// </summary>
    [CollectionDefinition("BrinoTor")]
    public class BrinoTorCollection : ICollectionFixture<BrinoTorApp> { }
}
