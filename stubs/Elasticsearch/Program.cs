// Stands in for Elasticsearch 7.17 for the REST calls NEST 7.17.5 makes for BribeRix (003_BribeRixAPI):
// GET / (product check), GET /_cluster/health, PUT/POST/DELETE /{index}/_doc/{id}, POST [/{index}]/_bulk,
// POST /{index}/_delete_by_query and GET/POST /{index}/_search (multi_match, match_all, term, range, prefix, bool; from/size,
// a negative from refused with 400 as Elasticsearch does).
// Documents are kept in memory; text fields are matched by lower-cased word tokens.
// Start: dotnet Elasticsearch.dll --urls http://127.0.0.1:PORT
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var app = WebApplication.CreateBuilder(args).Build();
var indices = new Dictionary<string, Dictionary<string, (long seq, JsonObject source)>>();
long sequence = 0;

app.Use(async (http, next) =>
{
    http.Response.Headers["X-Elastic-Product"] = "Elasticsearch";
    await next(http);
});

IResult Json(JsonNode body, int status = 200) => Results.Text(body.ToJsonString(), "application/json", null, status);
async Task<JsonObject> Body(HttpRequest request) =>
    JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync() is var s && s.Length > 0 ? s : "{}").AsObject();
Dictionary<string, (long seq, JsonObject source)> Index(string name) =>
    indices.TryGetValue(name, out var index) ? index : indices[name] = new();
JsonObject Shards() => new() { ["total"] = 1, ["successful"] = 1, ["failed"] = 0 };

JsonObject Put(string index, string id, JsonObject source)
{
    lock (indices)
    {
        bool created = !Index(index).ContainsKey(id);
        // _version stays 1 here even on update, whereas Elasticsearch raises it with each write.
        Index(index)[id] = (++sequence, source);
        return new() { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["_version"] = 1, ["result"] = created ? "created" : "updated",
            ["_shards"] = Shards(), ["_seq_no"] = sequence, ["_primary_term"] = 1, ["status"] = created ? 201 : 200 };
    }
}

JsonObject Delete(string index, string id)
{
    lock (indices)
    {
        bool found = Index(index).Remove(id);
        return new() { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["_version"] = 1, ["result"] = found ? "deleted" : "not_found",
            ["_shards"] = Shards(), ["_seq_no"] = ++sequence, ["_primary_term"] = 1, ["status"] = found ? 200 : 404 };
    }
}

string[] Tokens(JsonNode? value) => value == null ? [] : value is JsonArray array ? array.SelectMany(Tokens).ToArray()
    : Regex.Matches(value.ToString().ToLowerInvariant(), @"\w+").Select(m => m.Value).ToArray();

JsonNode? Field(JsonObject source, string path) =>
    path.Split('.').Aggregate((JsonNode?)source, (node, name) => node is JsonObject o ? o[name] : null);

// The query's field and its parameters: {"field": {"query"/"value": x, ...}} or {"field": x}.
(string field, JsonNode? value, JsonObject options) Clause(JsonNode query, string key)
{
    var (field, body) = query.AsObject().First(p => !p.Key.StartsWith('_'));
    return body is JsonObject o ? (field, o[key], o) : (field, body, new JsonObject());
}

int CompareValues(JsonNode? a, JsonNode? b) =>
    a is JsonValue va && b is JsonValue vb && va.TryGetValue<double>(out var da) && vb.TryGetValue<double>(out var db) ? da.CompareTo(db)
    : DateTime.TryParse(a?.ToString(), out var ta) && DateTime.TryParse(b?.ToString(), out var tb) ? ta.CompareTo(tb)
    : string.CompareOrdinal(a?.ToString(), b?.ToString());

// Score of a document for a query; null when it does not match.
double? Score(JsonNode query, JsonObject source)
{
    var (kind, body) = query.AsObject().First();
    switch (kind)
    {
        case "match_all":
            return 1;
        case "multi_match":
        {
            // Hits are counted and ^ boosts dropped here; Elasticsearch scores with BM25 and
            // applies the boosts.
            var words = body!["fields"]!.AsArray().SelectMany(f => Tokens(Field(source, f!.ToString().Split('^')[0]))).ToHashSet();
            int hits = Tokens(body["query"]).Count(words.Contains);
            return hits > 0 ? hits : null;
        }
        case "term":
        {
            var (field, value, _) = Clause(body!, "value");
            var actual = Field(source, field);
            return actual != null && CompareValues(actual, value) == 0 || Tokens(actual).Contains(value?.ToString()) ? 1 : null;
        }
        case "prefix":
        {
            // A .keyword field holds the whole value (as dynamic mapping makes it); a text field its words
            var (field, value, options) = Clause(body!, "value");
            var comparison = (bool?)options["case_insensitive"] == true ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var values = field.EndsWith(".keyword") ? [Field(source, field[..^".keyword".Length])?.ToString() ?? ""] : Tokens(Field(source, field));
            return values.Any(v => v.StartsWith(value!.ToString(), comparison)) ? 1 : null;
        }
        case "range":
        {
            var (field, _, bounds) = Clause(body!, "gte");
            var actual = Field(source, field);
            if (actual == null) return null;
            foreach (var (op, bound) in bounds)
            {
                int c = CompareValues(actual, bound);
                // Only gte and lte bound the range here; gt and lt are ignored, unlike
                // Elasticsearch.
                if (op == "gte" && c < 0 || op == "lte" && c > 0) return null;
            }
            return 1;
        }
        case "bool":
        {
            IEnumerable<JsonNode> Clauses(string name) => body![name] is JsonArray a ? a.Select(n => n!) : body[name] is JsonObject o ? [o] : [];
            double score = 0;
            foreach (var q in Clauses("must"))
                if (Score(q, source) is double s) score += s; else return null;
            return Clauses("filter").Any(q => Score(q, source) == null) ? null : score;
        }
        default:
            // This surfaces as a 500 here; Elasticsearch refuses an unknown query with 400.
            throw new NotSupportedException("query " + kind);
    }
}

List<(string id, double score, JsonObject source)> Matching(string index, JsonNode? query)
{
    lock (indices)
        return Index(index).Select(d => (d.Key, d.Value.seq, score: Score(query ?? new JsonObject { ["match_all"] = new JsonObject() }, d.Value.source), d.Value.source))
            .Where(d => d.score != null).OrderByDescending(d => d.score).ThenBy(d => d.seq).Select(d => (d.Key, d.score!.Value, d.source)).ToList();
}

app.MapMethods("/", ["GET", "HEAD"], () => Json(new JsonObject
{
    ["name"] = "briberix-standin", ["cluster_name"] = "briberix", ["cluster_uuid"] = "stand-in",
    ["version"] = new JsonObject { ["number"] = "7.17.5", ["build_flavor"] = "default", ["build_type"] = "tar", ["build_hash"] = "stand-in",
        ["build_date"] = "2022-06-23T21:57:28.736740635Z", ["build_snapshot"] = false, ["lucene_version"] = "8.11.1",
        ["minimum_wire_compatibility_version"] = "6.8.0", ["minimum_index_compatibility_version"] = "6.0.0-beta1" },
    ["tagline"] = "You Know, for Search"
}));

app.MapGet("/_cluster/health/{index?}", (string? index) =>
{
    int count;
    lock (indices) count = index == null ? indices.Count : indices.ContainsKey(index) ? 1 : 0;
    return Json(new JsonObject
    {
        ["cluster_name"] = "briberix", ["status"] = "green", ["timed_out"] = false, ["number_of_nodes"] = 1, ["number_of_data_nodes"] = 1,
        ["active_primary_shards"] = count, ["active_shards"] = count, ["relocating_shards"] = 0, ["initializing_shards"] = 0,
        ["unassigned_shards"] = 0, ["delayed_unassigned_shards"] = 0, ["number_of_pending_tasks"] = 0, ["number_of_in_flight_fetch"] = 0,
        ["task_max_waiting_in_queue_millis"] = 0, ["active_shards_percent_as_number"] = 100.0
    });
});

app.MapMethods("/{index}/_doc/{id}", ["PUT", "POST"], async (HttpRequest request, string index, string id) =>
{
    var result = Put(index, id, await Body(request));
    return Json(result, (int)result["status"]!);
});

app.MapDelete("/{index}/_doc/{id}", (string index, string id) =>
{
    var result = Delete(index, id);
    return Json(result, (int)result["status"]!);
});

async Task<IResult> Bulk(HttpRequest request, string? index)
{
    var lines = (await new StreamReader(request.Body).ReadToEndAsync()).Split('\n', StringSplitOptions.RemoveEmptyEntries);
    var items = new JsonArray();
    for (int i = 0; i < lines.Length; i++)
    {
        var (action, meta) = JsonNode.Parse(lines[i])!.AsObject().First();
        string target = (string?)meta!["_index"] ?? index!, id = (string)meta["_id"]!;
        var result = action == "delete" ? Delete(target, id) : Put(target, id, JsonNode.Parse(lines[++i])!.AsObject());
        items.Add(new JsonObject { [action] = result });
    }
    return Json(new JsonObject { ["took"] = 1, ["errors"] = false, ["items"] = items });
}
app.MapPost("/_bulk", (HttpRequest request) => Bulk(request, null));
app.MapPost("/{index}/_bulk", (HttpRequest request, string index) => Bulk(request, index));

app.MapPost("/{index}/_delete_by_query", async (HttpRequest request, string index) =>
{
    // A missing index is created empty here and 0 deletions are reported; Elasticsearch answers
    // 404.
    var matching = Matching(index, (await Body(request))["query"]);
    foreach (var d in matching)
        Delete(index, d.id);
    return Json(new JsonObject
    {
        ["took"] = 1, ["timed_out"] = false, ["total"] = matching.Count, ["deleted"] = matching.Count, ["batches"] = 1,
        ["version_conflicts"] = 0, ["noops"] = 0, ["retries"] = new JsonObject { ["bulk"] = 0, ["search"] = 0 },
        ["throttled_millis"] = 0, ["requests_per_second"] = -1.0, ["throttled_until_millis"] = 0, ["failures"] = new JsonArray()
    });
});

app.MapMethods("/{index}/_search", ["GET", "POST"], async (HttpRequest request, string index) =>
{
    var body = await Body(request);
    lock (indices)
        if (!indices.ContainsKey(index))
            return Json(new JsonObject { ["error"] = new JsonObject { ["type"] = "index_not_found_exception", ["reason"] = "no such index [" + index + "]" }, ["status"] = 404 }, 404);
    var matching = Matching(index, body["query"]);
    int from = (int?)body["from"] ?? 0, size = (int?)body["size"] ?? 10;
    if (from < -1)
        return Json(new JsonObject { ["error"] = new JsonObject { ["type"] = "illegal_argument_exception", ["reason"] = "[from] parameter cannot be negative, found [" + from + "]" }, ["status"] = 400 }, 400);
    var hits = new JsonArray(matching.Skip(from).Take(size).Select(d => (JsonNode)new JsonObject
    {
        ["_index"] = index, ["_type"] = "_doc", ["_id"] = d.id, ["_score"] = d.score, ["_source"] = d.source.DeepClone()
    }).ToArray());
    return Json(new JsonObject
    {
        ["took"] = 1, ["timed_out"] = false, ["_shards"] = new JsonObject { ["total"] = 1, ["successful"] = 1, ["skipped"] = 0, ["failed"] = 0 },
        ["hits"] = new JsonObject
        {
            ["total"] = new JsonObject { ["value"] = matching.Count, ["relation"] = "eq" },
            ["max_score"] = matching.Count > 0 ? matching[0].score : null,
            ["hits"] = hits
        }
    });
});

app.Run();
