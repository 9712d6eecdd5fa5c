/*
 * Tests that the seeded story statuses are listed only for a properly signed token. They also
 * check that a missing or wrongly signed token gets the filter's 400 message. Get sends
 * asynchronously and can leave out the Authorization header, which Api.Send always sets.
 */
using System.Net;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Xunit;

namespace BrinoTor.Tests
{
    [Collection("BrinoTor")]
    public class StoryStatusTests
    {
        readonly BrinoTorApp app;

        public StoryStatusTests(BrinoTorApp app)
        {
            this.app = app;
        }

        Task<HttpResponseMessage> Get(string path, string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // With a null token the request goes out with no Authorization header at all.
            if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return app.Http.SendAsync(request);
        }

        [Fact]
        public async Task ListStoryStatusAnswersTheSeededStatusesToAValidToken()
        {
            var response = await Get("storystatus/list", BrinoTorApp.Token(BrinoTorApp.Payload("\"storyboardeditor\"", 1)));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The two seeded statuses come back in id order: 1 Draft and 2 Published.
            Assert.Equal("[{\"id\":1,\"name\":\"Draft\"},{\"id\":2,\"name\":\"Published\"}]", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ARequestWithoutATokenGetsTheFiltersError()
        {
            var response = await Get("storystatus/list", null);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("{\"Message\":\"Authorization token missing or malformed!\"}", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ATokenNotSignedWithTheClientsCredentialIsRefused()
        {
            // Signed with a key other than the client's seeded credential, so the signature check
            // fails.
            var token = BrinoTorApp.Token(BrinoTorApp.Payload("\"storyboardeditor\"", 1), "00000000-0000-0000-0000-000000000000");

            var response = await Get("storystatus/list", token);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("{\"Message\":\"Invalid signature.\"}", await response.Content.ReadAsStringAsync());
        }
    }
}
