/*
 * Tests of the rules around the endpoints: the paging Link header, the role and user-id filters,
 * required-field validation, and the JWT check of expiry and client. They share the collection's
 * app, so paging uses its own bar, 107.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace BrinoTor.Tests
{
    [Collection("BrinoTor")]
    public class RuleTests
    {
        readonly BrinoTorApp app;
        /// <summary>
        /// Editor token of user 1, the "Site Administrator" in the seeded data.
        /// </summary>
        readonly string editor = Api.Token("storyboardeditor", 1);

        public RuleTests(BrinoTorApp app)
        {
            this.app = app;
        }

        [Fact]
        public void PagesLinkToTheFirstPreviousCurrentNextAndLastPage()
        {
            // Five stories with perpage 2 make 3 pages holding 2, 2 and 1. Page 1 has no first or
            // previous link, and page 3 has no next or last link.
            app.AddBar(107, 1);
            for (var i = 0; i < 5; i++) app.AddStory(107, "S" + i);
            // Expected links are absolute, built on the client's BaseAddress, and spell perpage in
            // lower case.
            Func<int, string> page = n => $"<{app.Http.BaseAddress}storybar/107/stories?page={n}&perpage=2>";
            Func<int, System.Net.Http.HttpResponseMessage> get = n => app.Send("GET", $"storybar/107/stories?page={n}&perpage=2", editor);

            // The header must be one value with its parts in the order first, previous, current,
            // next, last.
            Assert.Equal($"{page(1)}; rel=\"current\",{page(2)}; rel=\"next\",{page(3)}; rel=\"last\"", get(1).Headers.GetValues("Link").Single());
            var middle = get(2);
            Assert.Equal(2, middle.Ids().Length);
            Assert.Equal($"{page(1)}; rel=\"first\",{page(1)}; rel=\"previous\",{page(2)}; rel=\"current\",{page(3)}; rel=\"next\",{page(3)}; rel=\"last\"",
                middle.Headers.GetValues("Link").Single());
            var last = get(3);
            Assert.Single(last.Ids());
            Assert.Equal($"{page(1)}; rel=\"first\",{page(2)}; rel=\"previous\",{page(3)}; rel=\"current\"", last.Headers.GetValues("Link").Single());
        }

        [Fact]
        public void FiltersRefuseAMissingRoleAndAnotherUsersId()
        {
            // The role "anon" may not list story statuses, which answers 401 with the role
            // message.
            var missingRole = app.Send("GET", "storystatus/list", Api.Token("anon", 1));
            Assert.Equal(HttpStatusCode.Unauthorized, missingRole.StatusCode);
            Assert.Equal("{\"Message\":\"Unauthorized. Insufficient role to perform request.\"}", missingRole.Body());

            const string notTheUser = "{\"Message\":\"Unauthorized. Request user id does not match authorized user id.\"}";
            // A token for user 3 asking for user 2's path is refused.
            var otherId = app.Send("GET", "user/2/bookmarks", Api.Token("anon", 3));
            Assert.Equal(HttpStatusCode.Unauthorized, otherId.StatusCode);
            Assert.Equal(notTheUser, otherId.Body());
            // The path id matches the token here, but the body's UserID 2 does not, and the same
            // message comes back. So the form model is checked too.
            var otherModel = app.Send("POST", "user/3/bookmark", Api.Token("anon", 3), Api.Form("UserID=2&LinkDesc=x&Link=y&LinkTarget=_blank"));
            Assert.Equal(notTheUser, otherModel.Body());

            // another user's status id under the user's own id: refused, and that status stays current
            var owner = Api.Token("anon", 4);
            // The status starts five minutes back, so it is the current one.
            var status = (int)app.Send("POST", "user/4/status", owner, Api.Form($"UserID=4&IconID=1&Comments=Away&Start={DateTime.Now.AddMinutes(-5):s}")).Json()["id"];
            Assert.Equal(HttpStatusCode.Unauthorized, app.Send("DELETE", $"user/3/status/{status}", Api.Token("anon", 3)).StatusCode);
            Assert.Equal(status, (int)app.Send("GET", "user/4/status", owner).Json()["id"]);
        }

        [Fact]
        public void AnEmptyRequiredFieldIsAnsweredWithTheModelsMessages()
        {
            // Both empty fields are reported, in a JSON array in field order.
            var response = app.Send("POST", "user/1/bookmark", Api.Token("anon", 1), Api.Form("UserID=1&LinkDesc=&Link=&LinkTarget=_blank"));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("[\"The LinkDesc field is required.\",\"The Link field is required.\"]", response.Body());
        }

        [Fact]
        public void TheJwtCheckRefusesAnExpiredTokenAndAnUnknownClient()
        {
            // Built from a raw payload so the client and expiry can be set freely. It is still
            // signed with the seeded key.
            Func<string, string, string> token = (client, expire) =>
                BrinoTorApp.Token($"{{\"role\":[\"storyboardeditor\"],\"client\":\"{client}\",\"id\":1,\"expire\":\"{expire}\"}}");

            var expired = app.Send("GET", "storystatus/list", token(BrinoTorApp.Client, DateTime.UtcNow.AddMinutes(-5).ToString("o")));
            // An expired token answers 400, not 401.
            Assert.Equal(HttpStatusCode.BadRequest, expired.StatusCode);
            Assert.StartsWith("{\"Message\":\"The authorization token is expired", expired.Body());

            var unknown = app.Send("GET", "storystatus/list", token("nobody", DateTime.UtcNow.AddHours(1).ToString("o")));
            // An unknown client also answers 400, and the message names the client.
            Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
            Assert.Equal("{\"Message\":\"The APIKey client name nobody does not exist.\"}", unknown.Body());
        }
    }
}
