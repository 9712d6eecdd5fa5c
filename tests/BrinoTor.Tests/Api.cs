/*
 * Helpers for the BrinoTor tests, mostly extension methods on the shared BrinoTorApp. They build
 * role tokens and send requests synchronously by blocking on Result. They also build url-encoded
 * and multipart bodies and make PNG bytes for uploads. AddBar and AddStory set up data through the
 * API itself, and the JSON readers return a response's body, parsed JSON or id list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json.Linq;

namespace BrinoTor.Tests
{
    // Requests to the started app with a Bearer token for a role and user id.
    static class Api
    {
        /// <summary>
        /// The role is quoted to make one JSON array element. Token("anon", 3) gives role ["anon"]
        /// and id 3.
        /// </summary>
        public static string Token(string role, int id) => BrinoTorApp.Token(BrinoTorApp.Payload("\"" + role + "\"", id));

        public static HttpResponseMessage Send(this BrinoTorApp app, string method, string path, string token, HttpContent content = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), path) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // Blocking on Result lets the tests be plain synchronous [Fact] methods.
            return app.Http.SendAsync(request).Result;
        }

        /// <summary>
        /// The string is sent as given, so values must already be URL-encoded, as AddStory does for
        /// Link.
        /// </summary>
        public static HttpContent Form(string form) => new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");

        // multipart: the fields of a form ("a=1&b=2") plus files (field name, file name, bytes)
        public static HttpContent Multipart(string form, params Tuple<string, string, byte[]>[] files)
        {
            var content = new MultipartFormDataContent();
            // Every field needs an '='. The value is unescaped because a multipart part carries
            // the raw text and not the form encoding.
            foreach (var pair in form.Split('&').Select(p => p.Split('=')))
                content.Add(new StringContent(Uri.UnescapeDataString(pair[1])), "\"" + pair[0] + "\"");
            foreach (var f in files)
                content.Add(new ByteArrayContent(f.Item3), "\"" + f.Item1 + "\"", "\"" + f.Item2 + "\"");
            return content;
        }

        /// <summary>
        /// A blank bitmap of the given size, encoded as PNG. StoryBarTests uploads an 800×600 one
        /// and checks the size that gets stored.
        /// </summary>
        public static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static Size ImageSize(string path)
        {
            // Disposing the image releases the file, so a later delete of it is not blocked by
            // this read.
            using (var image = Image.FromFile(path)) return image.Size;
        }

        // a story bar of editor userId, and a story on it (its id; a new story is listed first)
        public static void AddBar(this BrinoTorApp app, int id, int userId)
        {
            // The editor token's id equals UserID, and the bar has one row and is displayed.
            // EnsureSuccessStatusCode throws if the bar is not created.
            app.Send("POST", "storybar", Token("storyboardeditor", userId), Form($"ID={id}&Display=true&Rows=1&UserID={userId}")).EnsureSuccessStatusCode();
        }

        public static int AddStory(this BrinoTorApp app, int bar, string title, int status = 2)
        {
            // Added by user 1. Status 2 is "Published" in the seeded statuses, and 1 is "Draft".
            // The title is not encoded, so callers pass plain words. Ids()[0] takes the first id
            // of the answer, which is the new story.
            return app.Send("POST", $"storybar/{bar}/story", Token("storyboardeditor", 1),
                Form($"StoryBarID={bar}&StoryTypeID=1&StoryStatusID={status}&UserID=1&Title={title}&Link=http%3A%2F%2Fexample.com&Target=_blank")).Ids()[0];
        }

        public static string Body(this HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

        public static JToken Json(this HttpResponseMessage response) => JToken.Parse(response.Body());

        /// <summary>
        /// Expects the body to be a JSON array of objects, each with an "id".
        /// </summary>
        public static int[] Ids(this HttpResponseMessage response) => response.Json().Select(s => (int)s["id"]).ToArray();
    }
}
