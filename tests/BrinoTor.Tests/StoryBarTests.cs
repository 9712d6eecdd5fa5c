/*
 * Tests of story bars and their stories in the shared app. They cover adding, finding, changing
 * and removing bars and stories, the editing takeover, image and video uploads stored in the app's
 * Drive folder, newest-first listing, and reordering. Each test works on its own bar id, 101 to
 * 105, because all collection classes share the same database.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace BrinoTor.Tests
{
    [Collection("BrinoTor")]
    public class StoryBarTests
    {
        readonly BrinoTorApp app;
        readonly string editor = Api.Token("storyboardeditor", 1);

        public StoryBarTests(BrinoTorApp app)
        {
            this.app = app;
        }

        [Fact]
        public void StoryBarIsAddedFoundChangedAndRemoved()
        {
            // A bar is created with 201. Reading it back shows lastModifiedBy resolved to user 1's
            // full name.
            Assert.Equal(HttpStatusCode.Created, app.Send("POST", "storybar", editor, Api.Form("ID=101&Display=true&Rows=2&UserID=1")).StatusCode);
            var found = app.Send("GET", "storybar/101", editor).Json();
            Assert.Equal(2, (int)found["rows"]);
            Assert.Equal("Site Administrator", (string)found["lastModifiedBy"]["fullName"]);

            // PUT answers the changed bar as JSON.
            var changed = app.Send("PUT", "storybar", editor, Api.Form("ID=101&Display=false&Rows=3&UserID=1")).Json();
            Assert.False((bool)changed["display"]);
            Assert.Equal(3, (int)app.Send("GET", "storybar/101", editor).Json()["rows"]);

            // DELETE answers "true", and the removed bar then answers 204.
            Assert.Equal("true", app.Send("DELETE", "storybar/101", editor).Body());
            Assert.Equal(HttpStatusCode.NoContent, app.Send("GET", "storybar/101", editor).StatusCode);
        }

        [Fact]
        public void AnotherEditorTakesTheStoryBarOverWithOverride()
        {
            // The bar is created by editor 1, so editor 2 asking to manage it without Override
            // gets 403. The message names the current editor.
            app.AddBar(102, 1);
            var other = Api.Token("storyboardeditor", 2);

            var refused = app.Send("PUT", "storybar/102/manage", other, Api.Form("ID=102&UserID=2&Override=false"));
            Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
            Assert.Equal("{\"Message\":\"Site Administrator is currently editing the Storyboard. Do you want to take it over?\"}", refused.Body());

            // With Override true the bar passes to user 2. Editor 1 is then refused in turn, also
            // on the path with a trailing slash.
            var taken = app.Send("PUT", "storybar/102/manage", other, Api.Form("ID=102&UserID=2&Override=true")).Json();
            Assert.Equal(2, (int)taken["userID"]);
            Assert.Equal("Story Editor", (string)taken["lastModifiedBy"]["fullName"]);
            Assert.Equal(HttpStatusCode.Forbidden, app.Send("PUT", "storybar/102/manage", editor, Api.Form("ID=102&UserID=1&Override=false")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, app.Send("PUT", "storybar/102/manage/", editor, Api.Form("ID=102&UserID=1&Override=false")).StatusCode);
        }

        [Fact]
        public void StoryWithImageAndVideoIsAddedFoundChangedAndRemoved()
        {
            app.AddBar(103, 1);
            var video = new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 };
            // The Image and Video fields name the files. The bytes go in the image_file and
            // video_file parts.
            var added = app.Send("POST", "storybar/103/story", editor, Api.Multipart(
                "StoryBarID=103&StoryTypeID=3&StoryStatusID=2&UserID=1&Title=Launch&Image=launch.png&Video=launch.mp4&Link=http%3A%2F%2Fexample.com&Target=_blank",
                Tuple.Create("image_file", "launch.png", Api.Png(800, 600)), Tuple.Create("video_file", "launch.mp4", video)));
            Assert.Equal(HttpStatusCode.Created, added.StatusCode);
            var id = added.Ids().Single();
            // Images land in Drive/Graphics/Stories and videos in its Videos subfolder.
            var image = Path.Combine(app.Drive, "Graphics", "Stories", "launch.png");
            var clip = Path.Combine(app.Drive, "Graphics", "Stories", "Videos", "launch.mp4");
            // The 800×600 PNG is stored at 400×300. The video bytes are stored unchanged.
            Assert.Equal(new Size(400, 300), Api.ImageSize(image));
            Assert.Equal(video, File.ReadAllBytes(clip));
            Assert.Equal("Launch", (string)app.Send("GET", $"storybar/103/story/{id}", editor).Json()["title"]);

            // A form without files keeps the stored image and video. The '+' in "Launch+day"
            // decodes to a space, giving "Launch day".
            var changed = app.Send("PUT", "storybar/103/story", editor, Api.Form(
                $"ID={id}&StoryBarID=103&StoryTypeID=3&StoryStatusID=1&UserID=1&Title=Launch+day&Image=launch.png&Video=launch.mp4&Link=http%3A%2F%2Fexample.com%2Fday&Target=_self")).Json();
            Assert.Equal("Launch day", (string)changed["title"]);
            Assert.Equal(1, (int)changed["storyStatusID"]);

            Assert.Equal("true", app.Send("DELETE", $"storybar/103/story/{id}", editor).Body());
            // Removing the story also removes both stored files.
            Assert.False(File.Exists(image) || File.Exists(clip));
            Assert.Equal(HttpStatusCode.NoContent, app.Send("GET", $"storybar/103/story/{id}", editor).StatusCode);

            // a story without a video changed to a video story with its upload
            var still = app.AddStory(103, "Still");
            var toVideo = app.Send("PUT", "storybar/103/story", editor, Api.Multipart(
                $"ID={still}&StoryBarID=103&StoryTypeID=3&StoryStatusID=2&UserID=1&Title=Still&Video=still.mp4&Link=http%3A%2F%2Fexample.com&Target=_blank",
                Tuple.Create("video_file", "still.mp4", video)));
            Assert.Equal("still.mp4", (string)toVideo.Json()["video"]);
        }

        [Fact]
        public void StoriesAreListedNewestFirstAndPublishedOnlyWhenAsked()
        {
            app.AddBar(104, 1);
            // The draft has status 1 and the others are published, status 2.
            var draft = app.AddStory(104, "Draft", 1);
            var one = app.AddStory(104, "One");
            var two = app.AddStory(104, "Two");

            // The editor sees all three, newest first. An anon token sees only the published ones,
            // whether or not published=true is given.
            Assert.Equal(new[] { two, one, draft }, app.Send("GET", "storybar/104/stories", editor).Ids());
            Assert.Equal(new[] { two, one }, app.Send("GET", "storybar/104/stories?published=true", Api.Token("anon", 9)).Ids());
            Assert.Equal(new[] { two, one }, app.Send("GET", "storybar/104/stories", Api.Token("anon", 9)).Ids());
        }

        [Fact]
        public void ReorderMovesAStoryDownUpToFirstAndToLastWithOrdinalsKeptContiguous()
        {
            app.AddBar(105, 1);
            // Listing is newest first, so the start order is A, B, C, D at ordinals 0 to 3.
            // move(0, 2) takes A out and puts it at 2, giving B, C, A, D.
            int d = app.AddStory(105, "D"), c = app.AddStory(105, "C"), b = app.AddStory(105, "B"), a = app.AddStory(105, "A");
            Func<int, int, int[]> move = (from, to) =>
            {
                Assert.Equal("true", app.Send("PUT", "storybar/105/reorder", editor, Api.Form($"ID=105&From={from}&To={to}")).Body());
                return app.Send("GET", "storybar/105/stories", editor).Ids();
            };

            Assert.Equal(new[] { b, c, a, d }, move(0, 2));
            Assert.Equal(new[] { b, d, c, a }, move(3, 1));
            Assert.Equal(new[] { c, b, d, a }, move(2, 0));
            Assert.Equal(new[] { b, d, a, c }, move(0, 3));
            Assert.Equal(new[] { b, a, d, c }, move(1, 2));

            // ordinals stay 0..n-1: past the last one is refused, also after a story is removed
            var beyond = app.Send("PUT", "storybar/105/reorder", editor, Api.Form("ID=105&From=0&To=4"));
            Assert.Equal(HttpStatusCode.BadRequest, beyond.StatusCode);
            Assert.Equal("[\"Specified argument was out of the range of valid values.\"]", beyond.Body());
            app.Send("DELETE", $"storybar/105/story/{b}", editor).EnsureSuccessStatusCode();
            Assert.Equal(new[] { d, c, a }, move(0, 2));
            Assert.Equal(HttpStatusCode.BadRequest, app.Send("PUT", "storybar/105/reorder", editor, Api.Form("ID=105&From=0&To=3")).StatusCode);
        }
    }
}
