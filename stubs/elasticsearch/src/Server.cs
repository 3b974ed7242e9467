// Stand-in for an Elasticsearch server (no package serves one here), written from what Core's ElasticsearchService
// sends. `mono elasticsearch.exe --port 9200` listens on 127.0.0.1 and keeps JSON documents per index in memory:
//   PUT  /{index}/_doc/{id}               stores the body as the document's _source
//   POST /{index}/_search?from=N&size=N   query: bool (must, should with minimum_should_match, filter), term, terms,
//                                         range (gt, gte, lt, lte), multi_match; sort; _source (a list of fields);
//                                         answers the hits of the page and the total of all matches
// A field is a dotted path through objects and arrays ("article_type.article_type_id"); "name.keyword" is name.
// Nothing else of Elasticsearch is here: no mappings, analysis or aggregations. A filter scores 0, a term or range
// in must 1, a multi_match the count of the query's words found in its fields.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Elasticsearch
{
    public static class Server
    {
        private static readonly Dictionary<string, Dictionary<string, JObject>> Indexes = new Dictionary<string, Dictionary<string, JObject>>();

        public static void Main(string[] args)
        {
            int port = 9200;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                JObject reply;
                int status;
                try
                {
                    status = Handle(context.Request, out reply);
                }
                catch (Exception ex)
                {
                    status = 400;
                    reply = Error(status, "parsing_exception", ex.Message);
                }
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static int Handle(HttpListenerRequest request, out JObject reply)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            if (request.HttpMethod == "PUT" && path.Length == 3 && path[1] == "_doc")
            {
                Dictionary<string, JObject> index;
                if (!Indexes.TryGetValue(path[0], out index))
                {
                    Indexes[path[0]] = index = new Dictionary<string, JObject>();
                }
                bool created = !index.ContainsKey(path[2]);
                // The document is searchable at once, and query parameters such as refresh or
                // op_type are not read. Elasticsearch shows new documents only after a refresh,
                // answers 409 to op_type=create on an existing id, and adds _version, _seq_no and
                // _shards to this reply.
                index[path[2]] = JObject.Parse(body);
                reply = new JObject(new JProperty("_index", path[0]), new JProperty("_id", path[2]),
                    new JProperty("result", created ? "created" : "updated"));
                return created ? 201 : 200;
            }
            if ((request.HttpMethod == "POST" || request.HttpMethod == "GET") && path.Length == 2 && path[1] == "_search")
            {
                return Search(path[0].Split(','), body.Trim().Length > 0 ? JObject.Parse(body) : new JObject(), request.QueryString, out reply);
            }
            reply = Error(400, "illegal_argument_exception", "no handler for " + request.HttpMethod + " " + request.Url.AbsolutePath + " in this stand-in");
            return 400;
        }

        private class Hit
        {
            public string Index;
            public string Id;
            public JObject Source;
            public double Score;
        }

        private static int Search(string[] indexNames, JObject body, NameValueCollection parameters, out JObject reply)
        {
            var hits = new List<Hit>();
            // Names are taken literally, so a wildcard or _all, which Elasticsearch expands, gives
            // a 404 here.
            foreach (string name in indexNames)
            {
                Dictionary<string, JObject> index;
                if (!Indexes.TryGetValue(name, out index))
                {
                    reply = Error(404, "index_not_found_exception", "no such index [" + name + "]");
                    return 404;
                }
                foreach (KeyValuePair<string, JObject> document in index)
                {
                    double? score = Score(body["query"] as JObject, document.Value);
                    if (score.HasValue)
                    {
                        hits.Add(new Hit { Index = name, Id = document.Key, Source = document.Value, Score = score.Value });
                    }
                }
            }

            // Each sort entry must be an object such as {"date": {"order": "desc"}}. A bare field
            // name, which Elasticsearch accepts, fails the cast and the request is answered with
            // 400.
            var sort = (body["sort"] as JArray ?? new JArray()).Cast<JObject>().Select(spec => (JProperty)spec.First).ToList();
            List<Hit> sorted = hits.OrderBy(hit => hit, Comparer<Hit>.Create((a, b) => CompareHits(a, b, sort))).ToList();

            // There is no limit on from plus size, whereas Elasticsearch refuses pages past
            // index.max_result_window, which is 10000 by default.
            int from = parameters["from"] != null ? int.Parse(parameters["from"]) : (int?)body["from"] ?? 0;
            int size = parameters["size"] != null ? int.Parse(parameters["size"]) : (int?)body["size"] ?? 10;
            // Scores are returned even when sorting by a field; Elasticsearch then gives a null
            // _score and max_score unless track_scores is set.
            var page = new JArray(sorted.Skip(from).Take(size).Select(hit => new JObject(
                new JProperty("_index", hit.Index),
                new JProperty("_type", "_doc"),
                new JProperty("_id", hit.Id),
                new JProperty("_score", hit.Score),
                new JProperty("_source", SourceFields(hit.Source, body["_source"] as JArray)))));

            // The total is always exact, with relation eq; by default Elasticsearch counts exactly
            // only up to 10000 and then answers gte.
            reply = new JObject(
                new JProperty("took", 0),
                new JProperty("timed_out", false),
                new JProperty("_shards", new JObject(new JProperty("total", 1), new JProperty("successful", 1), new JProperty("skipped", 0), new JProperty("failed", 0))),
                new JProperty("hits", new JObject(
                    new JProperty("total", new JObject(new JProperty("value", hits.Count), new JProperty("relation", "eq"))),
                    new JProperty("max_score", hits.Count > 0 ? hits.Max(hit => hit.Score) : (double?)null),
                    new JProperty("hits", page))));
            return 200;
        }

        /// <summary>The score of a matching document, null when it does not match.</summary>
        private static double? Score(JObject query, JObject document)
        {
            if (query == null)
            {
                return 1;
            }
            var clause = (JProperty)query.First;
            JToken argument = clause.Value;
            JProperty field = argument.Type == JTokenType.Object ? ((JObject)argument).Properties().FirstOrDefault() : null;
            switch (clause.Name)
            {
                case "match_all":
                    return 1;
                case "bool":
                    double score = 0;
                    foreach (JObject must in Clauses(argument["must"]))
                    {
                        double? s = Score(must, document);
                        if (!s.HasValue) return null;
                        score += s.Value;
                    }
                    if (Clauses(argument["filter"]).Any(filter => !Score(filter, document).HasValue))
                    {
                        return null;
                    }
                    List<JObject> should = Clauses(argument["should"]);
                    // Only a whole count works; a percentage such as "75%", which Elasticsearch
                    // accepts, fails the cast and is answered with 400.
                    int needed = (int?)argument["minimum_should_match"]
                        ?? (argument["must"] == null && argument["filter"] == null && should.Count > 0 ? 1 : 0);
                    List<double?> matched = should.Select(s => Score(s, document)).Where(s => s.HasValue).ToList();
                    return matched.Count < needed ? null : score + matched.Sum();
                case "term":
                    return Values(document, field.Name).Any(value => Compare(value, field.Value) == 0) ? 1 : (double?)null;
                case "terms":
                    return Values(document, field.Name).Any(value => field.Value.Any(term => Compare(value, term) == 0)) ? 1 : (double?)null;
                case "range":
                    return Values(document, field.Name).Any(value => ((JObject)field.Value).Properties().All(bound => InRange(value, bound))) ? 1 : (double?)null;
                case "multi_match":
                    string[] words = Words((string)argument["query"]);
                    int count = argument["fields"].Sum(name => Values(document, (string)name).Sum(value => Words((string)value).Count(words.Contains)));
                    return count > 0 ? count : (double?)null;
                default:
                    throw new NotSupportedException("query [" + clause.Name + "] is not in this stand-in");
            }
        }

        private static List<JObject> Clauses(JToken token)
        {
            return token == null ? new List<JObject>() : token.Type == JTokenType.Array ? token.Cast<JObject>().ToList() : new List<JObject> { (JObject)token };
        }

        private static bool InRange(JToken value, JProperty bound)
        {
            int c = Compare(value, bound.Value);
            switch (bound.Name)
            {
                case "gt": return c > 0;
                case "gte": return c >= 0;
                case "lt": return c < 0;
                case "lte": return c <= 0;
                default: throw new NotSupportedException("range [" + bound.Name + "] is not in this stand-in");
            }
        }

        private static string[] Words(string text)
        {
            // Lowercasing and splitting on these characters is all the analysis here.
            // Elasticsearch's standard analyzer breaks words by Unicode text segmentation, so
            // other punctuation splits differently.
            return (text ?? string.Empty).ToLowerInvariant().Split(new[] { ' ', ',', '.', ';', ':', '-', '!', '?' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The values at a dotted path; arrays on the way give each of their items.</summary>
        private static List<JToken> Values(JToken document, string path)
        {
            var values = new List<JToken> { document };
            foreach (string name in path.Split('.'))
            {
                var next = new List<JToken>();
                foreach (JToken value in values)
                {
                    JToken child = value.Type == JTokenType.Object ? value[name] : name == "keyword" ? value : null;
                    AddValues(next, child);
                }
                values = next;
            }
            return values;
        }

        private static void AddValues(List<JToken> values, JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return;
            if (token.Type == JTokenType.Array)
            {
                foreach (JToken item in token) AddValues(values, item);
            }
            else
            {
                values.Add(token);
            }
        }

        /// <summary>Numbers (also numbers written as text) by value, other values as text.</summary>
        private static int Compare(JToken a, JToken b)
        {
            string x = Convert.ToString(((JValue)a).Value, CultureInfo.InvariantCulture);
            string y = Convert.ToString(((JValue)b).Value, CultureInfo.InvariantCulture);
            double m, n;
            if (double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out m) && double.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
            {
                return m.CompareTo(n);
            }
            return string.CompareOrdinal(x, y);
        }

        /// <summary>Sorts by each field in turn ("_score" too); a document without the field comes last.</summary>
        private static int CompareHits(Hit a, Hit b, List<JProperty> sort)
        {
            foreach (JProperty spec in sort)
            {
                string order = (string)spec.Value["order"] ?? (spec.Name == "_score" ? "desc" : "asc");
                bool descending = order == "desc";
                int c;
                if (spec.Name == "_score")
                {
                    c = a.Score.CompareTo(b.Score);
                }
                else
                {
                    JToken x = SortValue(a, spec.Name, descending), y = SortValue(b, spec.Name, descending);
                    if (x == null || y == null)
                    {
                        if (x != y) return x == null ? 1 : -1;
                        continue;
                    }
                    c = Compare(x, y);
                }
                if (c != 0) return descending ? -c : c;
            }
            return 0;
        }

        /// <summary>Of several values, the least sorts ascending, the greatest descending.</summary>
        private static JToken SortValue(Hit hit, string field, bool descending)
        {
            List<JToken> values = Values(hit.Source, field);
            return values.Count == 0 ? null : values.Aggregate((best, value) => (descending ? Compare(value, best) > 0 : Compare(value, best) < 0) ? value : best);
        }

        private static JObject SourceFields(JObject source, JArray fields)
        {
            // Only top-level names that match exactly are kept. Elasticsearch also takes dotted
            // paths, wildcards and "_source": false; here a _source that is not a list returns the
            // whole document.
            return fields == null ? source : new JObject(source.Properties().Where(p => fields.Any(f => (string)f == p.Name)));
        }

        private static JObject Error(int status, string type, string reason)
        {
            return new JObject(
                new JProperty("error", new JObject(new JProperty("type", type), new JProperty("reason", reason))),
                new JProperty("status", status));
        }
    }
}
