// Stand-in for the portal's servers (api.portal.example, sapi.portal.example): an in-process
// HttpMessageHandler that answers the app's routes from the state it keeps. Each part's routes are
// in Routes/<Part>Routes.cs, in a method marked [Routes] that the constructor calls. A '*' in a route's
// path matches any text; exact paths win over patterns. A handler may answer later (a Task<object>).
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RoutesAttribute : Attribute { }

    public class BackendResponse
    {
        public BackendResponse(HttpStatusCode status, object body = null) { Status = status; Body = body; }
        public HttpStatusCode Status { get; }
        public object Body { get; }
    }

    public class BackendRequest
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public Dictionary<string, string> Query { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body { get; set; }
        public List<(string Name, string FileName, byte[] Data)> Files { get; } = new List<(string, string, byte[])>();
        public HttpRequestHeaders Headers { get; set; }

        public JToken Json => string.IsNullOrWhiteSpace(Body) ? null : JToken.Parse(Body);
        public string Arg(string name) => Query.TryGetValue(name, out var v) ? v : null;
        public long Long(string name) => long.TryParse(Arg(name), out var v) ? v : 0;
    }

    public class BackendStore
    {
        private readonly Dictionary<string, List<JObject>> _tables = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, JToken> _data = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase);
        public static string DataFolder { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "data");

        public List<JObject> Table(string name)
        {
            lock (_tables)
            {
                if (!_tables.TryGetValue(name, out var t))
                {
                    t = new List<JObject>();
                    var seed = System.IO.Path.Combine(DataFolder, name + ".json");
                    // A table's seed is data/<table>.json, and data/<table>.<part>.json where each part seeds its own rows.
                    foreach (var file in new[] { seed }.Concat(Directory.GetFiles(DataFolder, name + ".*.json").OrderBy(f => f)).Where(File.Exists))
                        t.AddRange(JArray.Parse(File.ReadAllText(file)).OfType<JObject>());
                    _tables[name] = t;
                }
                return t;
            }
        }

        /// <summary>Adds the row, giving it a new "ID" when it has none; returns the ID.</summary>
        public long Insert(string table, JObject row)
        {
            var t = Table(table);
            lock (t)
            {
                var id = row.Value<long?>("ID") ?? 0;
                if (id == 0)
                {
                    id = t.Select(r => r.Value<long?>("ID") ?? 0).DefaultIfEmpty(0).Max() + 1;
                    row["ID"] = id;
                }
                t.RemoveAll(r => (r.Value<long?>("ID") ?? 0) == id);
                t.Add(row);
                return id;
            }
        }

        public JObject Find(string table, string key, object value) =>
            Table(table).FirstOrDefault(r => string.Equals(r[key]?.ToString(), value?.ToString(), StringComparison.OrdinalIgnoreCase));

        /// <summary>A lookup file of data/ (read once).</summary>
        public JToken Data(string name)
        {
            lock (_data)
            {
                if (!_data.TryGetValue(name, out var d))
                    _data[name] = d = JToken.Parse(File.ReadAllText(System.IO.Path.Combine(DataFolder, name + ".json")));
                return d;
            }
        }
    }

    public partial class PortalBackend : HttpMessageHandler
    {
        private readonly List<(string Method, string Path, Func<BackendRequest, object> Handler)> _routes = new List<(string, string, Func<BackendRequest, object>)>();

        public BackendStore Store { get; } = new BackendStore();
        /// <summary>Every request answered, in order ("GET /path?query").</summary>
        public List<string> Calls { get; } = new List<string>();
        /// <summary>The SMS and e-mails the portal sent (to whom, text), oldest first: what the phone or inbox that gets them shows.</summary>
        public List<(string To, string Text)> Sent { get; } = new List<(string, string)>();

        public PortalBackend()
        {
            foreach (var m in typeof(PortalBackend).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                         .Where(m => m.GetCustomAttribute<RoutesAttribute>() != null))
                m.Invoke(this, null);
        }

        /// <summary>Sends an SMS or e-mail to the address (kept in Sent).</summary>
        protected void Send(object to, string text) { lock (Sent) Sent.Add((to?.ToString(), text)); }

        protected void Map(string method, string path, Func<BackendRequest, object> handler) => _routes.Add((method.ToUpperInvariant(), path, handler));

        public static object Result(string code, object obj, string message = "") =>
            new JObject { ["ResultCode"] = code, ["ResultMessage"] = message, ["ResultObject"] = obj == null ? JValue.CreateNull() : JToken.FromObject(obj) };

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var req = new BackendRequest { Method = request.Method.Method.ToUpperInvariant(), Path = request.RequestUri.AbsolutePath, Headers = request.Headers };
            foreach (var pair in request.RequestUri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=', 2);
                req.Query[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            if (request.Content is MultipartContent multipart)
            {
                foreach (var part in multipart)
                {
                    var disposition = part.Headers.ContentDisposition;
                    if (disposition?.FileName != null)
                        req.Files.Add((disposition.Name?.Trim('"'), disposition.FileName.Trim('"'), await part.ReadAsByteArrayAsync(cancellationToken)));
                    else if (disposition?.Name != null)
                        req.Query[disposition.Name.Trim('"')] = await part.ReadAsStringAsync(cancellationToken);
                }
            }
            else if (request.Content is FormUrlEncodedContent form)
            {
                foreach (var pair in (await form.ReadAsStringAsync(cancellationToken)).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = pair.Split('=', 2);
                    req.Query[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
            }
            else if (request.Content != null)
                req.Body = await request.Content.ReadAsStringAsync(cancellationToken);
            lock (Calls) Calls.Add($"{req.Method} {req.Path}{request.RequestUri.Query}");

            // Exact paths first, then patterns, the longest first.
            var route = _routes.Where(r => r.Method == req.Method && Matches(r.Path, req.Path))
                .OrderBy(r => r.Path.Contains('*')).ThenByDescending(r => r.Path.Length).FirstOrDefault();
            if (route.Handler == null)
                return new HttpResponseMessage(HttpStatusCode.NotFound) { RequestMessage = request, Content = new StringContent("{\"Message\":\"No route " + req.Method + " " + req.Path + "\"}", Encoding.UTF8, "application/json") };
            var answer = route.Handler(req);
            if (answer is Task<object> pending) answer = await pending;
            var status = answer is BackendResponse r ? r.Status : HttpStatusCode.OK;
            var body = answer is BackendResponse br ? br.Body : answer;
            var content = body is byte[] bytes ? (HttpContent)new ByteArrayContent(bytes)
                : new StringContent(body is string s ? JsonConvert.SerializeObject(s) : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return new HttpResponseMessage(status) { RequestMessage = request, Content = content };
        }

        /// <summary>A '*' in a pattern stands for any text ("*/api/Lookup/GetAreas" matches any service's prefix).</summary>
        private static bool Matches(string pattern, string path) =>
            pattern.Contains('*') ? System.Text.RegularExpressions.Regex.IsMatch(path, "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                                  : string.Equals(pattern.TrimEnd('/'), path.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
    }
}
