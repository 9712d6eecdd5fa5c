// Stands in for the Stats REST API as DataBridgeTask (001_DataBridge) calls it: sources, resources, resource blocks,
// block content, item/page/search events and day sessions, kept in memory and written to the JSON state file given by
// --data after each change (read back at start if it exists, so runs can follow each other).
// Basic auth is checked against the enabled sources; a new state file starts with one source from --clientname/--apikey.
// Start: dotnet StatsApi.dll --data state.json --urls http://127.0.0.1:PORT [--apipath stats] --clientname NAME --apikey GUID
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// Every route reads and changes one shared State object, and the middleware lets one request
// through at a time. The IDs made from the largest ID plus one, or from a list's count plus one,
// therefore see the changes of one request at a time, and so does the file rewrite in OnStarting.
// Sessions are built only from item and page events already stored, so a day's events must be
// posted before that day's sessions.
var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
string dataFile = app.Configuration["data"] ?? throw new ArgumentException("--data <state.json> is required");
var fileOptions = new JsonSerializerOptions { WriteIndented = true };
var state = File.Exists(dataFile) ? JsonSerializer.Deserialize<State>(File.ReadAllText(dataFile)) : new State
{
    Sources = { new Source { ID = 1, Name = "IC", ClientName = app.Configuration["clientname"], APIKey = Guid.Parse(app.Configuration["apikey"]), CreatedDate = DateTime.UtcNow, Enabled = true } }
};
string saved = null;
var gate = new SemaphoreSlim(1);

// One request at a time; Basic auth against the sources; the state file is rewritten, before the answer goes out, when a change made it differ.
app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try
    {
        string auth = context.Request.Headers.Authorization;
        var pair = auth != null && auth.StartsWith("Basic ") ? Encoding.ASCII.GetString(Convert.FromBase64String(auth[6..])).Split(':', 2) : null;
        if (pair == null || !state.Sources.Any(s => s.Enabled && s.ClientName == pair[0] && Guid.TryParse(pair[1], out var key) && s.APIKey == key))
        {
            context.Response.StatusCode = 401;
            return;
        }
        context.Response.OnStarting(() =>
        {
            string json = JsonSerializer.Serialize(state, fileOptions);
            if (json != saved)
            {
                File.WriteAllText(dataFile + ".tmp", json);
                File.Move(dataFile + ".tmp", dataFile, true);
                saved = json;
            }
            return Task.CompletedTask;
        });
        await next();
    }
    finally
    {
        gate.Release();
    }
});

// A list in pages of 50 (?page=N) with absolute Link rel=next and rel=last only while there is a further page.
IResult List<T>(HttpContext http, IEnumerable<T> rows)
{
    var all = rows.ToList();
    int page = int.TryParse(http.Request.Query["page"], out var p) && p > 0 ? p : 1;
    int pages = Math.Max(1, (all.Count + 49) / 50);
    if (page < pages)
    {
        string url = $"{http.Request.Scheme}://{http.Request.Host}{http.Request.PathBase}{http.Request.Path}?page=";
        http.Response.Headers.Append("Link", $"<{url}{page + 1}>; rel=\"next\", <{url}{pages}>; rel=\"last\"");
    }
    return Results.Json(all.Skip((page - 1) * 50).Take(50));
}

IResult JsonOrNull(object value) => value == null ? Results.Text("null", "application/json") : Results.Json(value);

DateTime ParseDate(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

// The IC site of an application or page, from the application/page rows the content holds.
int SiteOf(string idName, int id, string siteName) => state.Content.Values.SelectMany(rows => rows.AsArray())
    .Where(r => r[idName] != null && (int)r[idName] == id && r[siteName] != null).Select(r => (int)r[siteName]).FirstOrDefault();

var api = app.MapGroup("/" + (app.Configuration["apipath"] ?? "stats"));

api.MapGet("sources/", (HttpContext http) => List(http, state.Sources));
api.MapPut("sources/", (Source body) =>
{
    state.Sources[state.Sources.FindIndex(s => s.ID == body.ID)] = body;
    body.UpdatedDate = DateTime.UtcNow;
    return body;
});

api.MapGet("resources/", (HttpContext http, string Path) =>
    Path == null ? List(http, state.Resources) : JsonOrNull(state.Resources.FirstOrDefault(r => r.Path == Path)));
api.MapPost("resources/", (Resource body) =>
{
    body.ID = state.Resources.Select(r => r.ID).DefaultIfEmpty().Max() + 1;
    state.Resources.Add(body);
    return body;
});
api.MapPut("resources/", (string Path, Resource body) =>
{
    var index = state.Resources.FindIndex(r => r.Path == Path);
    body.ID = state.Resources[index].ID;
    body.Path = Path;
    state.Resources[index] = body;
    return body;
});

api.MapGet("resources/{rid:int}/blocks", (HttpContext http, int rid, string URI) =>
    URI == null ? List(http, state.Blocks.Where(b => b.ResourceID == rid)) : JsonOrNull(state.Blocks.FirstOrDefault(b => b.ResourceID == rid && b.URI == URI)));
api.MapPost("resources/{rid:int}/blocks", (int rid, Block body) =>
{
    body.ID = state.Blocks.Select(b => b.ID).DefaultIfEmpty().Max() + 1;
    body.ResourceID = rid;
    body.CreatedDate = DateTime.UtcNow;
    state.Blocks.Add(body);
    return body;
});
api.MapPut("resources/{rid:int}/blocks", (int rid, Block body) =>
{
    var block = state.Blocks.First(b => b.ID == body.ID && b.ResourceID == rid);
    block.URI = body.URI;
    block.ETag = body.ETag;
    block.UpdatedDate = DateTime.UtcNow;
    return block;
});
api.MapPost("resources/{rid:int}/blocks/{bid:int}/content", (int rid, int bid, JsonArray rows) =>
{
    state.Content[bid] = rows;
    return Results.Json(new { BlockID = bid, Rows = rows.Count });
});

api.MapGet("events/items", (HttpContext http) => List(http, state.ItemEvents.OrderBy(e => e.EventDate).ThenBy(e => e.ID)));
api.MapPost("events/items", (JsonArray rows) =>
{
    foreach (var r in rows)
        state.ItemEvents.Add(new EventItem
        {
            ID = state.ItemEvents.Count + 1, PersonID = (int)r["PersonID"], SourcePersonID = (int)r["PersonID"], ApplicationID = (int)r["AppID"], SourceApplicationID = (int)r["AppID"],
            ItemID = (int)r["ItemID"], SourceItemID = (int)r["ItemID"], SiteID = SiteOf("ICApplicationID", (int)r["AppID"], "ICSiteID"), Type = (string)r["Type"], EventDate = ParseDate((string)r["EventDate"])
        });
    return Results.Json(new { Rows = rows.Count });
});
api.MapGet("events/pages", (HttpContext http) => List(http, state.PageEvents.OrderBy(e => e.EventDate).ThenBy(e => e.ID)));
api.MapPost("events/pages", (JsonArray rows) =>
{
    foreach (var r in rows)
        state.PageEvents.Add(new EventPage
        {
            ID = state.PageEvents.Count + 1, PersonID = (int)r["PersonID"], SourcePersonID = (int)r["PersonID"], PageID = (int)r["PageID"], SourcePageID = (int)r["PageID"],
            SiteID = SiteOf("ICPageID", (int)r["PageID"], "ICSiteId"), Type = (string)r["Type"], EventDate = ParseDate((string)r["EventDate"])
        });
    return Results.Json(new { Rows = rows.Count });
});
api.MapGet("events/searches", (HttpContext http) => List(http, state.SearchEvents.OrderBy(e => e.EventDate).ThenBy(e => e.ID)));
api.MapPost("events/searches", (JsonArray rows) =>
{
    foreach (var r in rows)
        state.SearchEvents.Add(new EventSearch
        {
            ID = state.SearchEvents.Count + 1, PersonID = (int)r["PersonID"], SourcePersonID = (int)r["PersonID"], Term = (string)r["Criteria"], Click = (bool)r["Clicked"], EventDate = ParseDate((string)r["EventDate"])
        });
    return Results.Json(new { Rows = rows.Count });
});

// Sessions: the list by EndDate; a POSTed day replaces that day's sessions with one per person and site, first to last event.
api.MapGet("events/sessions", (HttpContext http) => List(http, state.Sessions.OrderBy(s => s.EndDate).ThenBy(s => s.ID)));
api.MapPost("events/sessions", (string StartDate) =>
{
    var day = ParseDate(StartDate).Date;
    state.Sessions.RemoveAll(s => s.StartDate.Value.Date == day);
    var made = state.ItemEvents.Select(e => (e.PersonID, e.SiteID, e.EventDate)).Concat(state.PageEvents.Select(e => (e.PersonID, e.SiteID, e.EventDate)))
        .Where(e => e.EventDate.Value.Date == day).GroupBy(e => (e.PersonID, e.SiteID))
        .Select(g => new Session { PersonID = g.Key.PersonID, SiteID = g.Key.SiteID, StartDate = g.Min(e => e.EventDate), EndDate = g.Max(e => e.EventDate) }).ToList();
    foreach (var s in made)
    {
        s.ID = state.Sessions.Select(x => x.ID).DefaultIfEmpty().Max() + 1;
        s.Duration = (int)(s.EndDate.Value - s.StartDate.Value).TotalSeconds;
        state.Sessions.Add(s);
    }
    return Results.Json(made);
});

app.Run();

class State
{
    public List<Source> Sources { get; set; } = new();
    public List<Resource> Resources { get; set; } = new();
    public List<Block> Blocks { get; set; } = new();
    public Dictionary<int, JsonArray> Content { get; set; } = new();
    public List<EventItem> ItemEvents { get; set; } = new();
    public List<EventPage> PageEvents { get; set; } = new();
    public List<EventSearch> SearchEvents { get; set; } = new();
    public List<Session> Sessions { get; set; } = new();
}
class Source { public int ID { get; set; } public string Name { get; set; } public string ClientName { get; set; } public string Config { get; set; } public Guid APIKey { get; set; } public DateTime CreatedDate { get; set; } public DateTime? UpdatedDate { get; set; } public bool Enabled { get; set; } }
class Resource { public int ID { get; set; } public string Path { get; set; } public string Type { get; set; } public string LastURI { get; set; } public int LastPageLimit { get; set; } public int LastPageSize { get; set; } public string LastETag { get; set; } public string Version { get; set; } public bool Gone { get; set; } }
class Block { public int ID { get; set; } public int ResourceID { get; set; } public string URI { get; set; } public string ETag { get; set; } public DateTime CreatedDate { get; set; } public DateTime? UpdatedDate { get; set; } }
class EventItem { public int ID { get; set; } public int PersonID { get; set; } public int ApplicationID { get; set; } public int SiteID { get; set; } public string Type { get; set; } public int ItemID { get; set; } public DateTime? EventDate { get; set; } public int SourcePersonID { get; set; } public int SourceApplicationID { get; set; } public int SourceItemID { get; set; } }
class EventPage { public int ID { get; set; } public int PersonID { get; set; } public int SiteID { get; set; } public string Type { get; set; } public int PageID { get; set; } public DateTime? EventDate { get; set; } public int SourcePersonID { get; set; } public int SourcePageID { get; set; } }
class EventSearch { public int ID { get; set; } public int PersonID { get; set; } public string Term { get; set; } public bool Click { get; set; } public DateTime? EventDate { get; set; } public int SourcePersonID { get; set; } }
class Session { public int ID { get; set; } public int PersonID { get; set; } public DateTime? StartDate { get; set; } public DateTime? EndDate { get; set; } public int SiteID { get; set; } public int Duration { get; set; } }
