// Stand-in for the app's backend web API: the in-memory state, seeded from seed.json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Stubs.Api
{
    /// <summary>
    /// All state of the stand-in API. Every collection is a JsonArray of JsonObjects taken from the
    /// seed file and changed in place by the endpoints; one lock guards it all.
    /// </summary>
    public sealed class Store
    {
        public readonly object Gate = new object();
        public JsonObject Data { get; }

        /// <summary>The session token of an account: made from its id and password, so it still holds after a
        /// restart (the Host's next start with the same data folder) and ends with a password change.</summary>
        public static string SessionToken(JsonObject u) =>
            u.Str("userId") + "." + Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(u.Str("userId") + ":" + u.Str("password")))).Substring(0, 32);

        /// <summary>The account a token belongs to, or null.</summary>
        public JsonObject TokenUser(string token) => All("users").FirstOrDefault(u => SessionToken(u) == token);

        /// <summary>SMS codes handed out, by phone number.</summary>
        public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
        /// <summary>Follow-up owed by an agent (userId → "realty:ID" or "customer:ID"), set when a contact phone is read.</summary>
        public readonly Dictionary<string, string> OwedFollowUp = new Dictionary<string, string>();
        int _nextId = 50000;
        readonly Random _rnd = new Random();

        /// <summary>Blob settings (set by ApiServer when Azurite is up; otherwise a note).</summary>
        public string BlobConnectionString { get; set; } = "Azurite is not installed: run `npm install` in stubs/Api (UseDevelopmentStorage=false)";
        public string BlobEndpoint { get; set; } = "";   // http://127.0.0.1:P/devstoreaccount1 (no slash)
        public string ApiRoot { get; set; } = "";        // http://127.0.0.1:P/api

        public static readonly JsonSerializerOptions Opts = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            DictionaryKeyPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            PropertyNameCaseInsensitive = true,
        };

        public Store(string seedFile)
        {
            var text = File.ReadAllText(seedFile);
            Data = JsonNode.Parse(text, documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })!.AsObject();
            // ids handed out later start above every seeded id
            int max = 0;
            foreach (var kv in Data)
                if (kv.Value is JsonArray arr)
                    foreach (var n in arr)
                        if (n is JsonObject o)
                            foreach (var p in o)
                                if (p.Value is JsonValue v && v.TryGetValue<int>(out var i) && (p.Key.EndsWith("ID", StringComparison.OrdinalIgnoreCase) || p.Key.Equals("id", StringComparison.OrdinalIgnoreCase)))
                                    max = Math.Max(max, i);
            _nextId = Math.Max(_nextId, max + 1);
        }

        public JsonArray Arr(string name)
        {
            if (Data[name] is JsonArray a) return a;
            a = new JsonArray();
            Data[name] = a;
            return a;
        }

        public JsonObject Obj(string name) => Data[name] as JsonObject ?? new JsonObject();

        public int NextId() => Interlocked.Increment(ref _nextId);
        public string NewCode() => _rnd.Next(100000, 999999).ToString();

        public IEnumerable<JsonObject> All(string name) => Arr(name).OfType<JsonObject>();

        public JsonObject Find(string name, string key, int? id) =>
            id == null ? null : All(name).FirstOrDefault(o => o.Int(key) == id);

        /// <summary>Turns a stored image reference into a URL on this machine: "blob:container/name" → Azurite URL, "/x" → API URL.</summary>
        public string Url(string s)
        {
            if (string.IsNullOrEmpty(s)) return s ?? "";
            if (s.StartsWith("blob:")) return (string.IsNullOrEmpty(BlobEndpoint) ? ApiRoot + "/img" : BlobEndpoint) + "/" + s.Substring(5);
            if (s.StartsWith("/")) return ApiRoot + s;
            return s;
        }

        public JsonNode Clone(JsonNode n) => n == null ? null : JsonNode.Parse(n.ToJsonString());
    }

    /// <summary>Case-insensitive, lenient readers over JsonNodes (the app's names vary in case).</summary>
    public static class JsonExt
    {
        public static JsonNode Get(this JsonNode o, string name)
        {
            if (o is not JsonObject obj) return null;
            if (obj.TryGetPropertyValue(name, out var v)) return v;
            foreach (var kv in obj)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }

        public static string Str(this JsonNode o, string name)
        {
            var v = o.Get(name);
            if (v == null) return null;
            if (v is JsonValue jv)
            {
                if (jv.TryGetValue<string>(out var s)) return s;
                return jv.ToJsonString();
            }
            return v.ToJsonString();
        }

        public static int? Int(this JsonNode o, string name) => ToInt(o.Get(name));

        public static int? ToInt(JsonNode v)
        {
            if (v is not JsonValue jv) return null;
            if (jv.TryGetValue<int>(out var i)) return i;
            if (jv.TryGetValue<long>(out var l)) return (int)l;
            if (jv.TryGetValue<double>(out var d)) return (int)d;
            if (jv.TryGetValue<string>(out var s) && int.TryParse(s.Trim(), out i)) return i;
            if (jv.TryGetValue<bool>(out var b)) return b ? 1 : 0;
            return null;
        }

        public static double? Num(this JsonNode o, string name)
        {
            var v = o.Get(name);
            if (v is not JsonValue jv) return null;
            if (jv.TryGetValue<double>(out var d)) return d;
            if (jv.TryGetValue<string>(out var s) && double.TryParse(s.Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d)) return d;
            return null;
        }

        public static bool? Bool(this JsonNode o, string name)
        {
            var v = o.Get(name);
            if (v is not JsonValue jv) return null;
            if (jv.TryGetValue<bool>(out var b)) return b;
            if (jv.TryGetValue<string>(out var s) && bool.TryParse(s.Trim(), out b)) return b;
            if (jv.TryGetValue<int>(out var i)) return i != 0;
            return null;
        }

        public static List<int> Ints(this JsonNode o, string name)
        {
            var r = new List<int>();
            if (o.Get(name) is JsonArray a)
                foreach (var n in a) { var i = ToInt(n); if (i != null) r.Add(i.Value); }
            return r;
        }

        public static JsonArray Arr(this JsonNode o, string name) => o.Get(name) as JsonArray;

        /// <summary>Sets a key, replacing an existing key that differs only in case.</summary>
        public static void Set(this JsonObject o, string name, JsonNode value)
        {
            var existing = o.Select(kv => kv.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase) && k != name);
            if (existing != null) o.Remove(existing);
            o[name] = value;
        }

        public static bool Has(this string s, string part) =>
            string.IsNullOrEmpty(part) || (s ?? "").IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
