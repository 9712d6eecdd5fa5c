/*
 * Tests of a user's bookmarks, status and story views through the app's HTTP endpoints. Each test
 * uses its own user id (6, 5, 7) in both the token and the route.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrinoTor.Tests
{
    [Collection("BrinoTor")]
    public class UserTests
    {
        readonly BrinoTorApp app;

        public UserTests(BrinoTorApp app)
        {
            this.app = app;
        }

        [Fact]
        public void BookmarksAreAddedAndListedByDescription()
        {
            var user = Api.Token("anon", 6);
            var added = app.Send("POST", "user/6/bookmark", user, Api.Form("UserID=6&LinkDesc=Zeta+news&Link=http%3A%2F%2Fexample.com%2Fz&LinkTarget=_blank"));
            Assert.Equal(HttpStatusCode.Created, added.StatusCode);
            // A new bookmark comes back as 201 Created with linkTypeID 1.
            Assert.Equal(1, (int)added.Json()["linkTypeID"]);
            app.Send("POST", "user/6/bookmark", user, Api.Form("UserID=6&LinkDesc=Alpha+docs&Link=http%3A%2F%2Fexample.com%2Fa&LinkTarget=_self"));

            // Listing sorts by description, so Alpha comes first though it was added second.
            Assert.Equal(new[] { "Alpha docs", "Zeta news" }, app.Send("GET", "user/6/bookmarks", user).Json().Select(b => (string)b["linkDesc"]));
        }

        [Fact]
        public void StatusIsFoundAddedEndingTheOpenOneAndRemoved()
        {
            var user = Api.Token("anon", 5);
            // Adds a status with the given start and no End, returning its new id.
            Func<string, int> add = start => (int)app.Send("POST", "user/5/status", user, Api.Form($"UserID=5&IconID=1&Comments=Away&Start={start}")).Json()["id"];
            Func<HttpStatusCode> findStatus = () => app.Send("GET", "user/5/status", user).StatusCode;
            // 204 NoContent means the user has no current status.
            Assert.Equal(HttpStatusCode.NoContent, findStatus());

            // the second status ends the first, so the one that started last (the first) is no longer current
            add(DateTime.Now.AddHours(-1).ToString("s"));
            add(DateTime.Now.AddHours(-2).ToString("s"));
            Assert.Equal(HttpStatusCode.NoContent, findStatus());

            // Started ten minutes ago with no end, so this one is current.
            var current = add(DateTime.Now.AddMinutes(-10).ToString("s"));
            Assert.Equal(current, (int)app.Send("GET", "user/5/status", user).Json()["id"]);
            // Deleting the current status answers "true", and afterwards none is current.
            Assert.Equal("true", app.Send("DELETE", $"user/5/status/{current}", user).Body());
            Assert.Equal(HttpStatusCode.NoContent, findStatus());

            // a status that has started and ends later is current
            var until = (int)app.Send("POST", "user/5/status", user, Api.Form($"UserID=5&IconID=1&Comments=Away&Start={DateTime.Now.AddMinutes(-5):s}&End={DateTime.Now.AddHours(1):s}")).Json()["id"];
            Assert.Equal(until, (int)app.Send("GET", "user/5/status", user).Json()["id"]);
        }

        [Fact]
        public void StoryViewsAreAddedAndChangedInTheUsersStoriesAndCounted()
        {
            app.AddBar(106, 1);
            var story = app.AddStory(106, "Seen");
            var viewer = Api.Token("anon", 7);
            Func<JToken> listed = () => app.Send("GET", "storybar/106/user/7/stories?page=1&perpage=10", viewer).Json().Single();
            // Before any view the story is listed with a null viewDate.
            Assert.Equal(JTokenType.Null, listed()["viewDate"].Type);

            Assert.Equal(HttpStatusCode.Created, app.Send("POST", $"storybar/106/story/{story}/view", viewer, Api.Form($"StoryID={story}&UserID=7")).StatusCode);
            var first = (DateTime)listed()["viewDate"];
            // PUT sets a new view date, later than the first one.
            app.Send("PUT", $"storybar/106/story/{story}/view", viewer, Api.Form($"StoryID={story}&UserID=7")).EnsureSuccessStatusCode();
            Assert.True((DateTime)listed()["viewDate"] > first);
            // A second POST for the same story and user is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, app.Send("POST", $"storybar/106/story/{story}/view", viewer, Api.Form($"StoryID={story}&UserID=7")).StatusCode);

            // The editor sees a clickTotal of 2 after one created view, one changed view and one
            // refused repeat.
            Assert.Equal(2, (int)app.Send("GET", $"storybar/106/story/{story}", Api.Token("storyboardeditor", 1)).Json()["clickTotal"]);
        }
    }
}
