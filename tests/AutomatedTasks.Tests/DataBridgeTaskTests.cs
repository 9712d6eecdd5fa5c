using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AutomatedTasks.Tests
{
    public class DataBridgeTaskTests
    {
        /// <summary>
        /// This value is read once per test process, so every At call within a run gives the same
        /// dates even if the run crosses midnight.
        /// </summary>
        private static readonly DateTime Today = DateTime.UtcNow.Date;

        [Fact]
        public void FirstRunCopiesContentEventsWithAPersonAndDaySessions()
        {
            using (var run = new DataBridgeRun(Intranet(2)))
            {
                var stats = run.Run();

                // Each expected type is paired with one or more IC list paths, and Distinct
                // collapses the paths that share a type.
                Assert.Equal(new[] { "application", "department", "item", "location", "page", "person", "site" }, stats["Resources"].Select(r => (string)r["Type"]).Distinct().OrderBy(t => t));
                // The IC rows carry Title, but the Stats content rows are expected to carry Name.
                Assert.Equal(new[] { "Intranet", "Archive" }, Rows(stats, "api/sites/").Select(r => (string)r["Name"]));
                Assert.Equal("news", Rows(stats, "api/sites/1/applications/").Single()["AppType"]);
                Assert.Equal(new[] { "Item 1", "Item 2" }, Rows(stats, "api/applications/10/items/").Select(r => (string)r["Title"]));
                Assert.Equal(new[] { 200 }, Rows(stats, "api/sites/2/pages/").Select(r => (int)r["ICPageID"]));
                // Ann has an Employee record and Guest has only a User, so the expected types are
                // employee and login in that order.
                Assert.Equal(new[] { "employee", "login" }, Rows(stats, "api/people/").Select(r => (string)r["UserType"]));
                Assert.Equal("Sales", Rows(stats, "api/people/departments/").Single()["Name"]);
                Assert.Equal("London", Rows(stats, "api/people/locations/").Single()["Name"]);
                // For every resource, LastPageSize must equal the total number of rows stored
                // across all its blocks.
                Assert.All(stats["Resources"], r => Assert.Equal(Rows(stats, (string)r["Path"]).Length, (int)r["LastPageSize"]));
                Assert.Contains("Test Intranet", (string)stats["Sources"][0]["Config"]);

                // The person 0 item event at 09:30 is expected to be dropped, and the same holds
                // for the person 0 page view and search.
                Assert.Equal(new[] { At(-5, 9, 0) }, Dates(stats, "ItemEvents"));
                Assert.Equal(new[] { At(-5, 8, 50), At(-5, 10, 0) }, Dates(stats, "PageEvents"));
                Assert.Equal("news", stats["SearchEvents"].Single()["Term"]);
                // Person 1 has a view of page 100 on site 1 at 08:50 and an item view in app 10 on
                // site 1 at 09:00, giving one session. The view of page 200 on site 2 at 10:00
                // gives a session that starts and ends at the same time.
                Assert.Equal(new[] { $"1@1 {At(-5, 8, 50)}-{At(-5, 9, 0)}", $"1@2 {At(-5, 10, 0)}-{At(-5, 10, 0)}" }, Sessions(stats));
            }
        }

        [Fact]
        public void UpdateRunRewritesChangedBlocksMarksGoneResourcesAndAddsNewerEvents()
        {
            var data = Intranet(2);
            using (var run = new DataBridgeRun(data))
            {
                run.Run();
                data["items"][1]["Title"] = "Item 2 renamed";
                data["sites"][1].Remove();
                // This removes page 200, the Handbook page of site 2, so the page list of site 1
                // stays the same.
                data["pages"][1].Remove();
                ((JArray)data["itemEvents"]).Add(ItemEvent(1, 2, At(-3, 11, 0)));
                ((JArray)data["pageEvents"]).Add(new JObject { ["PersonID"] = 1, ["ID"] = 100, ["Type"] = "view", ["Timestamp"] = At(-3, 11, 30) });
                run.Write(data);
                var stats = run.Run();

                Assert.Equal("Item 2 renamed", Rows(stats, "api/applications/10/items/")[1]["Title"]);
                Assert.Equal(new[] { "Intranet" }, Rows(stats, "api/sites/").Select(r => (string)r["Name"]));
                Assert.Equal("London", Rows(stats, "api/people/locations/").Single()["Name"]);
                // Locations and the other unchanged lists are still expected to keep their rows
                // from the first run.
                Assert.Equal(new[] { "api/sites/2/applications/", "api/sites/2/pages/" }, stats["Resources"].Where(r => (bool)r["Gone"]).Select(r => (string)r["Path"]));
                // 304: the blocks whose IC answer did not change are left as they were.
                Assert.Equal(new[] { "api/applications/10/items/", "api/sites/" }, stats["Blocks"].Where(b => b["UpdatedDate"].Type != JTokenType.Null)
                    .Select(b => (string)stats["Resources"].First(r => r["ID"].Equals(b["ResourceID"]))["Path"]).OrderBy(p => p));

                // Each earlier event appears once, so the second run is expected to fetch only
                // events that are newer than those already stored.
                Assert.Equal(new[] { At(-5, 9, 0), At(-3, 11, 0) }, Dates(stats, "ItemEvents"));
                Assert.Equal(new[] { At(-5, 8, 50), At(-5, 10, 0), At(-3, 11, 30) }, Dates(stats, "PageEvents"));
                // The new item view at 11:00 and page view at 11:30 on day -3 both belong to
                // person 1 on site 1, so they form one session.
                Assert.Equal(new[] { $"1@1 {At(-5, 8, 50)}-{At(-5, 9, 0)}", $"1@2 {At(-5, 10, 0)}-{At(-5, 10, 0)}", $"1@1 {At(-3, 11, 0)}-{At(-3, 11, 30)}" }, Sessions(stats));
            }
        }

        [Fact]
        public void FullBlocksCloseAtTheirLastIdAndTheNext50GetANewBlock()
        {
            var data = Intranet(55);
            using (var run = new DataBridgeRun(data))
            {
                Assert.Equal(new[] { "?first=1&last=50 50 as created", "?first=51&limit=50 5 as created" }, ItemBlocks(run.Run()));

                data["items"] = Intranet(105)["items"];
                run.Write(data);
                // The first block's IC answer is unchanged, so it stays as created. The second
                // block grows to 50 rows and is closed at last=100, and items 101 to 105 get a new
                // block.
                Assert.Equal(new[] { "?first=1&last=50 50 as created", "?first=51&last=100 50 updated", "?first=101&limit=50 5 as created" }, ItemBlocks(run.Run()));
            }
        }

        [Fact]
        public void EventWindowsReachBackFifteenYearsAndFollowNextPagesOnce()
        {
            var data = Intranet(1);
            // -4000 days is about 11 years back, inside the fifteen-year reach. The 60 events at
            // -2 days, one a minute from 10:00 to 10:59, exceed the 50-row page and so need a next
            // link.
            data["itemEvents"] = new JArray(new[] { ItemEvent(1, 1, At(-4000, 0, 0)), ItemEvent(1, 1, At(-100, 0, 0)) }
                .Concat(Enumerable.Range(0, 60).Select(m => ItemEvent(1, 1, At(-2, 10, m)))));
            using (var run = new DataBridgeRun(data))
            {
                var dates = Dates(run.Run(), "ItemEvents");

                // Every one of the 62 events has a distinct minute, so this count shows that each
                // of them arrived.
                Assert.Equal(62, dates.Distinct().Count());
                Assert.Equal(new[] { At(-4000, 0, 0), At(-100, 0, 0), At(-2, 10, 0) }, dates.Take(3));
                Assert.Equal(At(-2, 10, 59), dates.Last());
            }
        }

        private static JObject Intranet(int items)
        {
            return new JObject
            {
                ["settings"] = new JObject { ["SiteName"] = "Test Intranet" },
                ["sites"] = new JArray(new JObject { ["ID"] = 1, ["Title"] = "Intranet", ["HomeSite"] = true }, new JObject { ["ID"] = 2, ["Title"] = "Archive" }),
                ["applications"] = new JArray(new JObject { ["ID"] = 10, ["SiteId"] = 1, ["AppType"] = "news", ["Title"] = "News" }),
                ["items"] = new JArray(Enumerable.Range(1, items).Select(i => new JObject { ["ID"] = i, ["AppId"] = 10, ["Title"] = "Item " + i, ["Context"] = new JArray("news") })),
                ["pages"] = new JArray(new JObject { ["ID"] = 100, ["SiteId"] = 1, ["Title"] = "Welcome" }, new JObject { ["ID"] = 200, ["SiteId"] = 2, ["Title"] = "Handbook" }),
                ["departments"] = new JArray(new JObject { ["ID"] = 1, ["Name"] = "Sales" }),
                ["locations"] = new JArray(new JObject { ["Name"] = "London" }),
                ["people"] = new JArray(
                    new JObject { ["ID"] = 1, ["DisplayName"] = "Ann", ["Employee"] = new JObject { ["ID"] = 1, ["DepartmentID"] = 1, ["Location"] = "London" }, ["User"] = new JObject { ["ID"] = 1, ["Username"] = "ann" } },
                    new JObject { ["ID"] = 2, ["DisplayName"] = "Guest", ["User"] = new JObject { ["ID"] = 2, ["Username"] = "guest" } }),
                ["itemEvents"] = new JArray(ItemEvent(1, 1, At(-5, 9, 0)), ItemEvent(0, 1, At(-5, 9, 30))),
                ["pageEvents"] = new JArray(
                    new JObject { ["PersonID"] = 1, ["ID"] = 100, ["Type"] = "view", ["Timestamp"] = At(-5, 8, 50) },
                    new JObject { ["PersonID"] = 1, ["ID"] = 200, ["Type"] = "view", ["Timestamp"] = At(-5, 10, 0) },
                    new JObject { ["PersonID"] = 0, ["ID"] = 100, ["Type"] = "view", ["Timestamp"] = At(-5, 10, 5) }),
                ["searchEvents"] = new JArray(new JObject { ["PersonID"] = 1, ["Criteria"] = "news", ["Timestamp"] = At(-5, 9, 10) }, new JObject { ["PersonID"] = 0, ["Criteria"] = "lunch", ["Timestamp"] = At(-5, 9, 15) })
            };
        }

        private static JObject ItemEvent(int person, int item, string at)
        {
            return new JObject { ["PersonID"] = person, ["AppID"] = 10, ["ItemID"] = item, ["Type"] = "view", ["Timestamp"] = at };
        }

        private static string At(int days, int hour, int minute)
        {
            // At(-5, 9, 0) gives 09:00:00Z on the date five days before today's UTC date.
            return Today.AddDays(days).AddHours(hour).AddMinutes(minute).ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        private static string Date(JToken date)
        {
            // A Stats date is brought back to UTC in the same format At uses, so the two can be
            // compared as plain strings.
            return date.Value<DateTime>().ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        private static string[] Dates(JObject stats, string events)
        {
            return stats[events].Select(e => Date(e["EventDate"])).ToArray();
        }

        private static string[] Sessions(JObject stats)
        {
            // Each session becomes "person@site start-end", and sessions are sorted by their start
            // time.
            return stats["Sessions"].OrderBy(s => Date(s["StartDate"])).Select(s => $"{s["PersonID"]}@{s["SiteID"]} {Date(s["StartDate"])}-{Date(s["EndDate"])}").ToArray();
        }

        private static JToken[] Rows(JObject stats, string path)
        {
            // Single throws unless exactly one resource has this path.
            int id = (int)stats["Resources"].Single(r => (string)r["Path"] == path)["ID"];
            // Content is keyed by the block ID as a JSON property name, hence the string index,
            // and a block with no stored content adds no rows.
            return stats["Blocks"].Where(b => (int)b["ResourceID"] == id).SelectMany(b => stats["Content"][(string)b["ID"]] ?? new JArray()).ToArray();
        }

        private static string[] ItemBlocks(JObject stats)
        {
            int id = (int)stats["Resources"].Single(r => (string)r["Path"] == "api/applications/10/items/")["ID"];
            // Each block is written as its query string, its row count, and whether it was updated
            // after it was created, where an UpdatedDate of null means it never was.
            return stats["Blocks"].Where(b => (int)b["ResourceID"] == id).Select(b => ((string)b["URI"]).Substring("api/applications/10/items/".Length)
                + " " + stats["Content"][(string)b["ID"]].Count() + (b["UpdatedDate"].Type == JTokenType.Null ? " as created" : " updated")).ToArray();
        }
    }
}
