// What every test starts from: the stand-in API (one for all tests), a fresh data folder, and the
// real App started the way the Host starts it.
using System;
using System.IO;
using System.Linq;
using Stubs.Api;
using Stubs.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenviVex.Tests
{
    public sealed class ApiFixture : IDisposable
    {
        public ApiServer Server { get; } = ApiServer.Start();
        public void Dispose() => Server.Dispose();
    }

    [CollectionDefinition("app")]
    public sealed class AppCollection : ICollectionFixture<ApiFixture> { }

    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        readonly ApiFixture _api;
        HostSession _session;

        protected AppTest(ApiFixture api)
        {
            _api = api;
            DataFolder = Path.Combine(Path.GetTempPath(), "fenvivex-test-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>This test's data folder (settings, SQLite file).</summary>
        protected string DataFolder { get; }

        /// <summary>The running app (the last one started).</summary>
        protected HostSession App => _session;

        /// <summary>Starts the app (again) on this test's data folder, as a phone starts it.</summary>
        protected HostSession Start()
        {
            _session?.Dispose();
            _session = HostSession.Start(DataFolder, _api.Server.BaseUrl);
            return _session;
        }

        protected string Run(string command) => _session.Run(command);

        /// <summary>
        /// Taps what a person would tap to hit the line showing text: the line itself when it reacts
        /// to taps, else the tap area holding it, else the tap area laid over its row.
        /// </summary>
        protected string Tap(string text)
        {
            var lines = _session.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            int at = lines.FindIndex(l => Numbered(l) && l.Contains(text));
            Assert.True(at >= 0, "no \"" + text + "\" on the screen:\n" + _session.Text);
            int indent = Indent(lines[at]);
            if (!lines[at].EndsWith("(tap)") && !lines[at].Contains(" tap-area") && !lines[at].Contains(" button "))
            {
                int holder = Enumerable.Range(0, at).Reverse().FirstOrDefault(i => Numbered(lines[i]) && Indent(lines[i]) < indent && lines[i].Contains("tap-area"), -1);
                int over = Enumerable.Range(at + 1, lines.Count - at - 1).FirstOrDefault(i => Numbered(lines[i]) && Indent(lines[i]) == indent && lines[i].Contains("tap-area"), -1);
                at = holder >= 0 ? holder : over;
                Assert.True(at >= 0, "nothing to tap at \"" + text + "\":\n" + _session.Text);
            }
            return Run("tap " + lines[at].Trim().Split(' ')[0]);
        }

        /// <summary>Types into the entry showing text (its placeholder or its text).</summary>
        protected string Type(string field, string value)
        {
            int number = _session.Number(field);
            Assert.True(number > 0, "no field \"" + field + "\" on the screen:\n" + _session.Text);
            return Run("type " + number + " " + value);
        }

        /// <summary>Signs in on the sign-in page.</summary>
        protected void SignIn(string user, string password)
        {
            Type("请输入统一编码", user);
            Type("请输入密码", password);
            Tap("\"登录\"");
        }

        /// <summary>First launch, past the guide: the sign-in page shows.</summary>
        protected void StartToSignIn()
        {
            Start();
            Run("item " + App.Number("carousel") + " 3");
            Tap("tap-area");
            Assert.IsType<FenviVex.Pages.LoginPage>(App.Top);
        }

        /// <summary>First launch, past the guide, signed in (the stand-in's agent01 unless named): the home tab shows.</summary>
        protected void StartSignedIn(string user = "agent01", string password = "123456")
        {
            StartToSignIn();
            SignIn(user, password);
            Assert.IsType<FenviVex.Pages.HomePage>(App.Top);
        }

        static bool Numbered(string line) => int.TryParse(line.Trim().Split(' ')[0], out _);
        static int Indent(string line) => line.Length - line.TrimStart().Length;

        public void Dispose()
        {
            _session?.Dispose();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
