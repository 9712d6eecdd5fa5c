/*
 * Search and suggest tests against the sample IC content, with user-role tokens. The constructor
 * indexes everything before each test, because xUnit builds a new instance of the class for every
 * test. Ids pulls the string ids out of a JSON body in body order, and the asserts compare those
 * lists. A search with hits answers 201 Created, and an empty result answers 204.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace BribeRix.Tests
{
    // Search and suggest (role user) over the sample IC content, indexed before each test
    public class SearchTests : IClassFixture<BribeRixApp>
    {
        readonly BribeRixApp app;

        public SearchTests(BribeRixApp app)
        {
            this.app = app;
            // Constructors cannot await, so Wait blocks until indexing ends. The count it answers
            // is not checked here.
            app.Send("GET", "index/all", "system").Wait();
        }

        static string[] Ids(string body)
        {
            // Captures every "id":"…" string value in order. A body with {"id":"page-2"} gives
            // ["page-2"]. Numeric ids are not matched because the pattern needs quotes.
            return Regex.Matches(body, "\"id\":\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public async Task SearchAllFindsTheWordsOfQInEveryType()
        {
            var response = await app.Send("POST", "search/all?q=Rocket", "user");

            Assert.Equal(HttpStatusCode.Created, response.status);
            // Both sides are sorted, so only the set of hits counts, not the ranking. "Rocket"
            // hits four documents across three types.
            Assert.Equal(new[] { "employee-1", "item-100", "item-101", "page-2" }, Ids(response.body).OrderBy(id => id));
        }

        [Fact]
        public async Task ATypesSearchFindsOnlyThatTypeAndApplication()
        {
            // A lowercase q still finds the capitalised word. A type or application path limits
            // the hits to it, and blog 11 has none, so it answers 204.
            Assert.Equal(new[] { "page-2" }, Ids((await app.Send("POST", "search/page?q=rocket", "user")).body));
            Assert.Equal(new[] { "item-100", "item-101" }, Ids((await app.Send("POST", "search/appbuilder/10?q=rocket", "user")).body));
            Assert.Equal(HttpStatusCode.NoContent, (await app.Send("POST", "search/blog/11?q=rocket", "user")).status);
        }

        [Fact]
        public async Task SearchIsPagedByPageAndPerPageWithALinkHeader()
        {
            // With 37 documents and 5 per page there are 8 pages: 7 full ones and 2 documents on
            // page 8. Page 2 therefore links previous to 1, next to 3 and last to 8.
            var second = await app.Send("POST", "search/all?page=2&perPage=5", "user");
            var links = string.Join(",", second.response.Headers.GetValues("Link"));
            Assert.Equal(5, Ids(second.body).Length);
            Assert.Contains("page=3&perPage=5>; rel=\"next\"", links);
            Assert.Contains("page=8&perPage=5>; rel=\"last\"", links);
            Assert.Contains("page=1&perPage=5>; rel=\"previous\"", links);

            var last = await app.Send("POST", "search/all?page=8&perPage=5", "user");
            Assert.Equal(2, Ids(last.body).Length);
            // The last page has no next link.
            Assert.DoesNotContain("rel=\"next\"", string.Join(",", last.response.Headers.GetValues("Link")));

            // Page 0 asks Elasticsearch for a negative from, which it refuses: an error, not an empty page.
            var refused = await app.Send("POST", "search/all?page=0&perPage=5", "user");
            Assert.Equal(HttpStatusCode.BadRequest, refused.status);
            // The error body is a JSON array of messages.
            Assert.Equal("[\"Elasticsearch search failed\"]", refused.body);
        }

        [Fact]
        public async Task AnEmptyQMatchesAllOfTheType()
        {
            // An empty q and a missing q both match every page of the type.
            Assert.Equal(new[] { "page-1", "page-2", "page-3" }, Ids((await app.Send("POST", "search/page?q=", "user")).body));
            Assert.Equal(new[] { "page-1", "page-2", "page-3" }, Ids((await app.Send("POST", "search/page", "user")).body));
            // Only 10 ids come back although 37 are indexed, so the answer is one page of them.
            Assert.Equal(10, Ids((await app.Send("POST", "search/all?q=", "user")).body).Length);
        }

        [Fact]
        public async Task AnInvalidSearchFilterIsABadRequest()
        {
            // startDate cannot be bound as a date. The answer is 400 with the binder's message
            // naming the StartDate property.
            var response = await app.Send("POST", "search/page?q=rocket&startDate=soon", "user");

            Assert.Equal(HttpStatusCode.BadRequest, response.status);
            Assert.Equal("[\"The value 'soon' is not valid for StartDate.\"]", response.body);
        }

        [Fact]
        public async Task SuggestAnswersTheTitlesOfTheTypeThatStartWithQ()
        {
            // Suggest is a GET that answers a JSON array of titles. The prefix match ignores case,
            // since ROCK finds "Rocket club". suggest/all answers 204 for "club" although a page
            // has that title.
            Assert.Equal("[\"Rocket launch plan\",\"Rocket budget\"]", (await app.Send("GET", "suggest/appbuilder?q=rock", "user")).body);
            Assert.Equal("[\"Rocket club\"]", (await app.Send("GET", "suggest/page?q=ROCK", "user")).body);
            Assert.Equal("[\"Printer jammed\"]", (await app.Send("GET", "suggest/ticket?q=print", "user")).body);
            Assert.Equal(HttpStatusCode.NoContent, (await app.Send("GET", "suggest/all?q=club", "user")).status);
        }
    }
}
