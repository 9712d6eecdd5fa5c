// Stands in for the IC (intranet) REST API as DataBridgeTask (001_DataBridge) and BribeRix's SearchIndexingService (003_BribeRixAPI) call it.
// Content and events come from the JSON data file given by --data (re-read on each request):
// { "settings":{}, "sites":[], "applications":[], "pages":[], "items":[], "people":[], "departments":[], "locations":[],
//   "itemEvents":[], "pageEvents":[], "searchEvents":[] }
// Start: dotnet IntranetApi.dll --data file.json --urls http://127.0.0.1:PORT [--apipath api] --clientname NAME --apikey KEY
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
string dataFile = app.Configuration["data"] ?? throw new ArgumentException("--data <file.json> is required");
string basicAuth = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(app.Configuration["clientname"] + ":" + app.Configuration["apikey"]));

JsonObject Data() => JsonNode.Parse(File.ReadAllText(dataFile), new JsonNodeOptions { PropertyNameCaseInsensitive = true }).AsObject();
IEnumerable<JsonNode> Rows(JsonObject data, string name) => (data[name] as JsonArray ?? new JsonArray()).Select(r => r.DeepClone());

// A list ordered by key (the ID, or the position for rows without one): first/last/limit, ETag, 304 and Link rel=next.
IResult List(HttpContext http, IEnumerable<JsonNode> rows, bool byId = true)
{
    var query = http.Request.Query;
    long first = long.TryParse(query["first"], out var f) ? f : 1;
    long last = long.TryParse(query["last"], out var l) ? l : long.MaxValue;
    int limit = int.TryParse(query["limit"], out var n) ? n : 50;
    var inRange = rows.Select((row, i) => (key: byId ? (long)row["ID"] : i + 1, row)).OrderBy(k => k.key)
        .Where(k => k.key >= first && k.key <= last).ToList();
    var page = inRange.Take(limit).ToList();
    string body = new JsonArray(page.Select(k => k.row).ToArray()).ToJsonString();
    string etag = "\"" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(body)))[..16] + "\"";
    http.Response.Headers.ETag = etag;
    if (http.Request.Headers.IfNoneMatch == etag)
        return Results.StatusCode(304);
    if (inRange.Count > page.Count)
        http.Response.Headers.Append("Link", $"<{http.Request.Scheme}://{http.Request.Host}{http.Request.PathBase}{http.Request.Path}?first={page[^1].key + 1}&limit={limit}{(query.ContainsKey("last") ? "&last=" + last : "")}>; rel=\"next\"");
    return Results.Text(body, "application/json");
}

// Children of a site or application; 410 Gone when the parent is no longer there.
IResult Children(HttpContext http, string parents, int id, string name, string parentKey)
{
    var data = Data();
    if (!Rows(data, parents).Any(p => (int)p["ID"] == id))
        return Results.StatusCode(410);
    return List(http, Rows(data, name).Where(r => (int?)r[parentKey] == id));
}

DateTimeOffset? Header(HttpContext http, string name) =>
    DateTimeOffset.TryParse(http.Request.Headers[name], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var d) ? d : null;

// Events modified after If-Modified-Since and up to X-Modified-Before (so windows that meet do not overlap or leave gaps).
IResult Events(HttpContext http, string name)
{
    var since = Header(http, "If-Modified-Since") ?? DateTimeOffset.MinValue;
    var before = Header(http, "X-Modified-Before") ?? DateTimeOffset.MaxValue;
    return List(http, Rows(Data(), name)
        .Select(e => (at: DateTimeOffset.Parse((string)e["Timestamp"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal), e))
        .Where(x => x.at > since && x.at <= before).OrderBy(x => x.at).Select(x => x.e), false);
}

var api = app.MapGroup("/" + (app.Configuration["apipath"] ?? "api")).AddEndpointFilter(async (context, next) =>
    context.HttpContext.Request.Headers.Authorization == basicAuth ? await next(context) : Results.Unauthorized());
api.MapGet("settings/", () => Results.Text((Data()["settings"] ?? new JsonObject()).ToJsonString(), "application/json"));
api.MapGet("sites/", (HttpContext http) => List(http, Rows(Data(), "sites")));
api.MapGet("sites/{id:int}/applications/", (HttpContext http, int id) => Children(http, "sites", id, "applications", "SiteId"));
api.MapGet("sites/{id:int}/pages/", (HttpContext http, int id) => Children(http, "sites", id, "pages", "SiteId"));
api.MapGet("applications/{id:int}/items/", (HttpContext http, int id) => Children(http, "applications", id, "items", "AppId"));
api.MapGet("people/", (HttpContext http) => List(http, Rows(Data(), "people")));
api.MapGet("people/departments/", (HttpContext http) => List(http, Rows(Data(), "departments")));
api.MapGet("people/locations/", (HttpContext http) => List(http, Rows(Data(), "locations"), false));
api.MapGet("stats/events/", (HttpContext http) => Events(http, "itemEvents"));
api.MapGet("pages/events/", (HttpContext http) => Events(http, "pageEvents"));
api.MapGet("stats/searches/", (HttpContext http) => Events(http, "searchEvents"));

app.Run();
