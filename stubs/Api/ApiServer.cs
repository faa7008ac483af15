// Stand-in for the app's backend web API, which cannot be had here: the estate-agent back end the app
// calls at https://appapi.example/api, https://api.propertyapp.example/api and
// https://appapi.realty.example/api (all collapsed into one base http://127.0.0.1:PORT/api). It serves
// exactly the calls listed in shared/api-endpoints.md, keeps its state in memory (seeded from seed.json),
// listens on 127.0.0.1 only, and starts Azurite (npm package `azurite`) for the blob storage the app
// writes its pictures to.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;

namespace Stubs.Api
{
    public sealed class ApiServer : IDisposable
    {
        WebApplication _app;
        Azurite _azurite;

        public string BaseUrl { get; private set; }
        internal Store Store { get; private set; }

        ApiServer() { }

        /// <summary>Starts the API on a free loopback port (and Azurite beside it).</summary>
        public static ApiServer Start(string seedFile = null) => StartAt(seedFile, 0);

        internal static ApiServer StartAt(string seedFile, int port, bool standalone = false)
        {
            seedFile ??= Path.Combine(AppContext.BaseDirectory, "seed.json");
            var server = new ApiServer();
            var store = new Store(seedFile);
            server.Store = store;
            server._azurite = Azurite.TryStart();

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = Array.Empty<string>(), ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            builder.Services.AddSingleton(store);
            // In-process (Host, tests) the API must not take over the process's Ctrl+C / SIGTERM.
            if (!standalone) builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            var app = builder.Build();
            Routes.Map(app, store);
            app.StartAsync().GetAwaiter().GetResult();

            var addr = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            var actualPort = new Uri(addr.Replace("[::]", "127.0.0.1")).Port;
            server.BaseUrl = $"http://127.0.0.1:{actualPort}/api";
            store.ApiRoot = server.BaseUrl;
            if (server._azurite != null)
            {
                store.BlobEndpoint = server._azurite.BlobEndpoint;
                store.BlobConnectionString = server._azurite.ConnectionString;
            }
            server._app = app;
            return server;
        }

        public void Dispose()
        {
            try { _app?.StopAsync().GetAwaiter().GetResult(); } catch { }
            try { (_app as IAsyncDisposable)?.DisposeAsync().AsTask().GetAwaiter().GetResult(); } catch { }
            _app = null;
            _azurite?.Dispose();
            _azurite = null;
        }

        /// <summary>Stand-alone run: dotnet run --project stubs/Api -- --urls http://127.0.0.1:PORT [--seed FILE]</summary>
        public static int Main(string[] args)
        {
            int port = 5080;
            string seed = null;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--urls")
                {
                    var u = args[i + 1].Split(';')[0].Replace("*", "127.0.0.1").Replace("+", "127.0.0.1");
                    port = new Uri(u).Port;
                }
                if (args[i] == "--seed") seed = args[i + 1];
            }
            using var server = StartAt(seed, port, standalone: true);
            Console.WriteLine($"FenviVex stand-in API listening on {server.BaseUrl}");
            Console.WriteLine(server.Store.BlobEndpoint.Length > 0 ? $"Azurite blob endpoint {server.Store.BlobEndpoint}" : "Azurite not started: " + server.Store.BlobConnectionString);
            Console.WriteLine("Account: agent01 / 123456. Ctrl+C to stop.");
            var done = new ManualResetEventSlim();
            server._app.Lifetime.ApplicationStopping.Register(() => done.Set()); // Ctrl+C, SIGTERM
            done.Wait();
            return 0;
        }
    }

    /// <summary>
    /// Both methods return at once and register no signal handlers. ASP.NET Core's default
    /// ConsoleLifetime, by contrast, waits for start and stops the host on Ctrl+C or SIGTERM.
    /// </summary>
    sealed class QuietLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }

    /// <summary>Azurite (blob service only) on a free loopback port, in a temp folder.</summary>
    sealed class Azurite : IDisposable
    {
        public const string Account = "devstoreaccount1";
        public const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
        public static readonly string[] Containers = { "avatar", "feedback", "sisimages", "sisthumbnails", "certificates" };

        const string Watchdog =
            "const{spawn}=require('child_process');const a=process.argv.slice(1);const pp=+a.shift();" +
            "const c=spawn(process.execPath,a,{stdio:'inherit'});" +
            "const stop=()=>{try{c.kill()}catch(e){}process.exit(0)};" +
            "process.on('SIGTERM',stop);process.on('SIGINT',stop);c.on('exit',code=>process.exit(code||0));" +
            "setInterval(()=>{try{process.kill(pp,0)}catch(e){stop()}},1000);";

        Process _proc;
        string _dir;
        public string BlobEndpoint { get; private set; }
        public string ConnectionString => $"DefaultEndpointsProtocol=http;AccountName={Account};AccountKey={Key};BlobEndpoint={BlobEndpoint};";

        static string FindMain()
        {
            var env = Environment.GetEnvironmentVariable("FENVIVEX_AZURITE");
            if (!string.IsNullOrEmpty(env) && File.Exists(env)) return env;
            var rel = Path.Combine("node_modules", "azurite", "dist", "src", "blob", "main.js");
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                var d = new DirectoryInfo(start);
                for (int i = 0; d != null && i < 8; i++, d = d.Parent)
                {
                    foreach (var cand in new[] { Path.Combine(d.FullName, rel), Path.Combine(d.FullName, "stubs", "Api", rel), Path.Combine(d.FullName, "Api", rel) })
                        if (File.Exists(cand)) return cand;
                }
            }
            return null;
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        public static Azurite TryStart()
        {
            var main = FindMain();
            if (main == null) return null;
            var a = new Azurite();
            try
            {
                a._dir = Path.Combine(Path.GetTempPath(), "fenvivex-azurite-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(a._dir);
                var port = FreePort();
                var psi = new ProcessStartInfo("node")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // A small node wrapper runs Azurite as its child and ends it when this process is gone,
                // so a killed API (or test run) leaves no Azurite behind.
                psi.ArgumentList.Add("-e");
                psi.ArgumentList.Add(Watchdog);
                psi.ArgumentList.Add(Environment.ProcessId.ToString());
                foreach (var arg in new[] { main, "--blobHost", "127.0.0.1", "--blobPort", port.ToString(), "--location", a._dir, "--skipApiVersionCheck", "--loose", "--silent" })
                    psi.ArgumentList.Add(arg);
                a._proc = Process.Start(psi);
                a._proc.OutputDataReceived += (s, e) => { };
                a._proc.ErrorDataReceived += (s, e) => { };
                a._proc.BeginOutputReadLine();
                a._proc.BeginErrorReadLine();
                var deadline = DateTime.UtcNow.AddSeconds(20);
                bool up = false;
                while (DateTime.UtcNow < deadline && !a._proc.HasExited)
                {
                    try { using var c = new TcpClient(); c.Connect(IPAddress.Loopback, port); up = true; break; }
                    catch { Thread.Sleep(100); }
                }
                if (!up) { a.Dispose(); return null; }
                a.BlobEndpoint = $"http://127.0.0.1:{port}/{Account}";
                var account = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(a.ConnectionString);
                var client = account.CreateCloudBlobClient();
                foreach (var name in Containers)
                    client.GetContainerReference(name).CreateIfNotExistsAsync(
                        Microsoft.WindowsAzure.Storage.Blob.BlobContainerPublicAccessType.Blob, null, null).GetAwaiter().GetResult();
                return a;
            }
            catch
            {
                a.Dispose();
                return null;
            }
        }

        public void Dispose()
        {
            try { if (_proc != null && !_proc.HasExited) { _proc.Kill(true); _proc.WaitForExit(5000); } } catch { }
            _proc?.Dispose();
            _proc = null;
            try { if (_dir != null && Directory.Exists(_dir)) Directory.Delete(_dir, true); } catch { }
        }
    }

    /// <summary>Small helpers shared by the endpoint files.</summary>
    static class Http
    {
        public const int PageSize = 20;

        public static IResult Json(object o) =>
            Results.Text(o is JsonNode n ? n.ToJsonString(Store.Opts) : JsonSerializer.Serialize(o, Store.Opts), "application/json; charset=utf-8");

        public static IResult Text(string s, int status = 200) => Results.Text(s, "text/plain; charset=utf-8", statusCode: status);

        public static string QueryValue(this HttpRequest r, string name) => r.Query.Value(name);

        /// <summary>The request's form-encoded body (empty when it has none).</summary>
        public static async Task<IFormCollection> FormBody(this HttpRequest r) =>
            r.HasFormContentType ? await r.ReadFormAsync() : FormCollection.Empty;

        public static string Value(this IEnumerable<KeyValuePair<string, StringValues>> values, string name)
        {
            foreach (var kv in values)
                if (string.Equals(kv.Key.Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    var v = kv.Value.ToString().Trim();
                    return v.Length == 0 ? null : v;
                }
            return null;
        }

        public static int? QueryInt(this HttpRequest r, string name) => int.TryParse(r.QueryValue(name), out var i) ? i : null;
        public static bool? QueryBool(this HttpRequest r, string name) => bool.TryParse(r.QueryValue(name), out var b) ? b : null;
        public static int Page(this HttpRequest r) => Math.Max(0, r.QueryInt("pageIndex") ?? 0);

        public static async Task<JsonNode> Body(this HttpRequest r)
        {
            using var sr = new StreamReader(r.Body);
            var t = await sr.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(t)) return null;
            try { return JsonNode.Parse(t); } catch { return null; }
        }

        public static JsonObject User(this HttpContext c) => c.Items["user"] as JsonObject;
        public static string Uid(this HttpContext c) => c.User()?.Str("userId") ?? "";

        public static JsonArray Page<T>(IEnumerable<T> items, int pageIndex, Func<T, JsonNode> map)
        {
            var a = new JsonArray();
            foreach (var x in items.Skip(pageIndex * PageSize).Take(PageSize)) a.Add(map(x));
            return a;
        }

        public static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        public static string Day(string iso) => string.IsNullOrEmpty(iso) ? "" : (iso.Length >= 10 ? iso.Substring(0, 10) : iso);

        public static JsonArray ToArr(IEnumerable<JsonNode> items)
        {
            var a = new JsonArray();
            foreach (var i in items) a.Add(i);
            return a;
        }

        /// <summary>A dictionary entry {fieldID,key,value,index} by key, from a named dictionary in the seed.</summary>
        public static string DictValue(Store s, string dict, int? key)
        {
            if (key == null) return "";
            var arr = s.Obj("realtyDisct").Arr(dict) ?? s.Obj("clientDisct").Arr(dict);
            var e = arr?.OfType<JsonObject>().FirstOrDefault(o => o.Int("key") == key);
            return e?.Str("value") ?? "";
        }
    }

    static partial class Routes
    {
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEUlEQVR4nGO4sCABK2IYWhIAb2t0AWClKGQAAAAASUVORK5CYII=");

        static bool Open(HttpRequest r)
        {
            var p = (r.Path.Value ?? "").TrimEnd('/').ToLowerInvariant();
            var m = r.Method.ToUpperInvariant();
            return (p == "/api" && m == "HEAD")
                || (p == "/api/auth" && m == "POST")
                || (p == "/api/sms" && m == "GET")
                || (p == "/api/resetpwd" && m == "POST")
                || p.StartsWith("/api/img/");
        }

        public static void Map(WebApplication app, Store store)
        {
            app.Use(async (ctx, next) =>
            {
                if (!Open(ctx.Request))
                {
                    string auth = ctx.Request.Headers.Authorization.ToString();
                    string token = auth.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase) ? auth.Substring(6).Trim() : "";
                    JsonObject user = null;
                    lock (store.Gate) user = store.TokenUser(token);
                    if (user == null)
                    {
                        ctx.Response.StatusCode = 401;
                        ctx.Response.ContentType = "text/plain; charset=utf-8";
                        await ctx.Response.WriteAsync("登录已失效，请重新登录");
                        return;
                    }
                    ctx.Items["user"] = user;
                }
                try { await next(); }
                catch (Exception ex) when (!ctx.Response.HasStarted)
                {
                    ctx.Response.StatusCode = 500;
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    await ctx.Response.WriteAsync("stand-in API error: " + ex.Message);
                }
            });

            // HEAD /api: the probe WebApiHelper.NewClient sends once.
            app.MapMethods("/api", new[] { "HEAD" }, () => Results.Ok());
            // Seeded pictures (not in blob storage) are served here, anonymously.
            app.MapGet("/api/img/{**name}", () => Results.Bytes(Png, "image/png"));

            var api = app.MapGroup("/api");
            MapAuth(api, store);
            MapHouses(api, store);
            MapCustomers(api, store);
            MapNewHouse(api, store);
            MapMiniShop(api, store);
            MapOthers(api, store);
        }
    }
}
