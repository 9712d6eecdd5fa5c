/*
 * Integration tests that drive the started BribeRix over HTTP: system-role tokens index or delete
 * content, and user-role searches then show what the index holds. A search with hits answers 201
 * Created, and a search with none answers 204 NoContent. Those two statuses are how most checks
 * tell whether an item is indexed. xUnit gives every test in this class the same BribeRixApp, so
 * the index one test fills or empties is the index the next test sees.
 */
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace BribeRix.Tests
{
    // The config and index jobs (roles admin and system), each checked through a search of what it indexed or deleted
    public class IndexTests : IClassFixture<BribeRixApp>
    {
        /// <summary>
        /// One instance shared by all tests of this class, so index changes made by one test carry
        /// over to the others.
        /// </summary>
        readonly BribeRixApp app;

        public IndexTests(BribeRixApp app)
        {
            this.app = app;
        }

        [Fact]
        public async Task ConfigAnswersTheLogLocationAndChangesTheLogLevel()
        {
            // The log location comes back as a small JSON object holding the path.
            Assert.Equal("{\"location\":\"App_Data/logs\"}", (await app.Send("GET", "config/loglocation", "admin")).body);
            // Name and Value travel in the query string. Send still attaches an empty url-encoded
            // body because the method is POST. A successful change answers 201 Created with the
            // body "true".
            var logLevel = await app.Send("POST", "config/loglevel?Name=LogLevel&Value=3", "admin");
            Assert.Equal(HttpStatusCode.Created, logLevel.status);
            Assert.Equal("true", logLevel.body);
        }

        [Fact]
        public async Task ClusterHealthAnswersTheClusterStatus()
        {
            // A plain user token is enough for the cluster health path.
            var health = await app.Send("GET", "search/clusterhealth", "user");

            Assert.Equal(HttpStatusCode.OK, health.status);
            // Contains is used because the body carries more fields than the status.
            Assert.Contains("\"status\":\"Green\"", health.body);
        }

        [Fact]
        public async Task IndexAllIndexesTheICContentAndASitesContentIsDeletedAndIndexedAgain()
        {
            // Indexing everything answers the count of indexed documents as a bare number: 37 for
            // the sample IC data.
            Assert.Equal("37", (await app.Send("GET", "index/all", "system")).body);
            Assert.Contains("Employee handbook", (await app.Send("POST", "search/all?q=handbook", "user")).body);

            // Deleting site 2 answers 14, the number of documents removed. The handbook search
            // then answers 204, so the handbook belongs to site 2. Indexing site 2 again answers
            // the same 14 and brings it back.
            Assert.Equal("14", (await app.Send("DELETE", "index/all/site/2", "system")).body);
            Assert.Equal(HttpStatusCode.NoContent, (await app.Send("POST", "search/all?q=handbook", "user")).status);

            Assert.Equal("14", (await app.Send("GET", "index/all/site/2", "system")).body);
            Assert.Contains("Employee handbook", (await app.Send("POST", "search/all?q=handbook", "user")).body);
        }

        [Fact]
        public async Task EachContentTypesItemIsIndexedAndDeletedOnItsOwn()
        {
            // Pairs of (index path, search path) for each content type. Each q is a word of that
            // item, so the search finds something only while the item is indexed.
            var items = new[]
            {
                ("appbuilder/10/item/100", "appbuilder/10?q=launch"), ("job/190", "job?q=developer"), ("page/1", "page?q=welcome"),
                ("site/1", "site?q=intranet"), ("application/14", "application?q=discussion"), ("employee/3", "employee?q=carol")
            };
            foreach (var (item, search) in items)
            {
                // The delete's answer is not checked. Only the 204 of the search that follows is.
                await app.Send("DELETE", "index/" + item, "system");
                Assert.Equal(HttpStatusCode.NoContent, (await app.Send("POST", "search/" + search, "user")).status);

                // Indexing a single item answers "1", after which its search answers 201 Created
                // again.
                Assert.Equal("1", (await app.Send("GET", "index/" + item, "system")).body);
                Assert.Equal(HttpStatusCode.Created, (await app.Send("POST", "search/" + search, "user")).status);
            }
        }

        [Fact]
        public async Task AnApplicationsContentIsIndexedAndDeletedInBulk()
        {
            // Application 10 indexes 2 items, and its archived path indexes 1 more. Deleting the
            // archived one makes the prototype search answer 204, so "Rocket prototype notes" is
            // the archived item.
            Assert.Equal("2", (await app.Send("GET", "index/appbuilder/10", "system")).body);
            Assert.Equal("1", (await app.Send("GET", "index/appbuilder/10/archived", "system")).body);
            Assert.Contains("Rocket prototype notes", (await app.Send("POST", "search/appbuilder/10?q=prototype", "user")).body);

            Assert.Equal("1", (await app.Send("DELETE", "index/appbuilder/10/archived", "system")).body);
            Assert.Equal(HttpStatusCode.NoContent, (await app.Send("POST", "search/appbuilder/10?q=prototype", "user")).status);
            // After the application's 2 items are removed, a search of application 10 without q
            // answers 204, so nothing of it is left.
            Assert.Equal("2", (await app.Send("DELETE", "index/appbuilder/10", "system")).body);
            Assert.Equal(HttpStatusCode.NoContent, (await app.Send("POST", "search/appbuilder/10", "user")).status);

            // The three blog posts are indexed one by one, and those answers are not checked. The
            // delete under blog/11/blog/1 then removes 2 of them. What remains holds the picnic
            // post and nothing with "Quarterly".
            foreach (var post in new[] { 110, 111, 112 })
                await app.Send("GET", "index/blog/11/post/" + post, "system");
            Assert.Equal("2", (await app.Send("DELETE", "index/blog/11/blog/1", "system")).body);
            var blog = (await app.Send("POST", "search/blog/11", "user")).body;
            Assert.Contains("Summer picnic recap", blog);
            Assert.DoesNotContain("Quarterly", blog);
        }

        [Fact]
        public async Task EmployeesAreIndexedByDepartmentAndByDivision()
        {
            // Employees 1 to 3 are removed first, so the employee search below shows only what the
            // department and division indexing add back.
            foreach (var id in new[] { 1, 2, 3 })
                await app.Send("DELETE", "index/employee/" + id, "system");

            // Department 5 indexes 2 employees, Alice and Bob, but not Carol.
            Assert.Equal("2", (await app.Send("GET", "index/employee/department/5", "system")).body);
            var employees = (await app.Send("POST", "search/employee", "user")).body;
            Assert.Contains("Alice Smith", employees);
            Assert.Contains("Bob Jones", employees);
            Assert.DoesNotContain("Carol White", employees);

            // Division 50 also indexes 2 employees, and Carol is among them.
            Assert.Equal("2", (await app.Send("GET", "index/employee/division/50", "system")).body);
            Assert.Contains("Carol White", (await app.Send("POST", "search/employee", "user")).body);
        }
    }
}
