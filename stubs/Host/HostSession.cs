// Stands in for Droid/MainActivity.OnCreate (and the activity's life after it): Forms.Init, the
// platform services registered in FreshIOC and DependencyService, the API address, LoadApplication(new
// App()) and the app's start; then the text screen shows the app and takes commands. The Host program
// and the tests both drive the app through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenviVex;
using FenviVex.Helpers;
using FenviVex.Services;
using FreshMvvm;
using Xamarin.Forms;

namespace Stubs.Host
{
    public sealed class HostSession : IDisposable
    {
        readonly Action<string> _output;
        readonly List<string> _lines = new List<string>();
        List<Page> _shown = new List<Page>();

        public App App { get; private set; }
        public TextScreen Screen { get; } = new TextScreen();

        /// <summary>The screen after the last command (or the start).</summary>
        public string Text { get; private set; }

        /// <summary>The lines printed while the last command ran (toasts, alerts, dialled numbers…).</summary>
        public IReadOnlyList<string> Lines { get { lock (_lines) return _lines.ToList(); } }

        /// <summary>The pages shown, outermost first, and the page on top.</summary>
        public IReadOnlyList<Page> Shown => HeadlessForms.Loop.Invoke(() => TextScreen.ShownPages(App));
        public Page Top => Shown.LastOrDefault();

        /// <summary>Set when the app exits (IPlatformService.ExitApp) or `quit` is given.</summary>
        public bool Closed { get; private set; }

        HostSession(Action<string> output) { _output = output; }

        /// <summary>Starts the app with its data in dataFolder, talking to the API at apiUrl.</summary>
        public static HostSession Start(string dataFolder, string apiUrl, Action<string> output = null)
        {
            var session = new HostSession(output);
            session.Launch(dataFolder, apiUrl);
            return session;
        }

        void Launch(string dataFolder, string apiUrl)
        {
            HeadlessForms.Init();
            Directory.CreateDirectory(dataFolder);
            StandIn.DataFolder = dataFolder;
            StandIn.NextPhoto = null;
            StandIn.Log = Write;
            var loop = HeadlessForms.Loop;
            loop.OnError = e => Write("[error] " + e);
            loop.AfterEach = CatchUp;
            HeadlessForms.Services.OpenUri = uri => Write("[open] " + uri);
            HeadlessForms.Services.Quit = () => Closed = true;
            Screen.Dialogs.Subscribe();

            // What MainActivity.OnCreate registers, in the same way.
            FreshIOC.Container.Register<IThemeService, ThemeService>();
            FreshIOC.Container.Register<IPlatformService, PlatformService>();
            FreshIOC.Container.Register<FenviVex.Services.Comman.IMediaService, MediaService>();
            FreshIOC.Container.Register<IDialer, PhoneDialer>();
            FreshIOC.Container.Register<ISocialService, SocialService>();
            FreshIOC.Container.Register<IAnalyticsService, AnalyticsService>();
            FreshIOC.Container.Register<IFirstPinYinChar, FirstPinYin>();
            FreshIOC.Container.Register<IPushService, PushService>();
            FreshIOC.Container.Register<FenviVex.Services.Comman.IHUDProvider, HUDProvider>();
            FreshIOC.Container.Register<ICheckUpdateAndDownload, CheckUpdateAndDownload>();
            FreshIOC.Container.Register<IReadSIMCardMsgServer, ReadSIMCardMsgServer>();
            DependencyService.Register<ISQLite, SQLiteFile>();

            Settings.ApiUrl = apiUrl;
            Settings.PingHost = new Uri(apiUrl).Host;   // the network check pings the API's machine
            loop.Invoke(() =>
            {
                App = new App();
                CatchUp();
                App.SendStart();
            });
            Settle();
        }

        /// <summary>Runs one command (see README) and returns the screen after it.</summary>
        public string Run(string command)
        {
            lock (_lines)
                _lines.Clear();
            var parts = (command ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.Length > 0 ? parts[0] : "show";
            var rest = parts.Length > 1 ? parts[1] : null;
            try
            {
                switch (verb)
                {
                    case "show": break;
                    case "quit": Closed = true; return "";
                    case "photo": StandIn.NextPhoto = Path.GetFullPath(rest ?? ""); break;
                    default:
                        var message = HeadlessForms.Loop.Invoke(() => Screen.Do(App, verb, rest));
                        if (message != null)
                            Write(message);
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Write(e.Message);
            }
            catch (Exception e)
            {
                Write("[error] " + e);
            }
            Settle();
            return Text;
        }

        /// <summary>The number of the first element whose line on the screen contains text (0 when none).</summary>
        public int Number(string text)
        {
            foreach (var line in Text.Split('\n'))
            {
                var trimmed = line.Trim();
                var space = trimmed.IndexOf(' ');
                if (space > 0 && int.TryParse(trimmed.Substring(0, space), out var number) && trimmed.Substring(space).Contains(text))
                    return number;
            }
            return 0;
        }

        /// <summary>Waits for the app to finish reacting, then redraws the screen; again while rows shown for the first time come into view (a list may load its next page).</summary>
        void Settle()
        {
            List<Action> appearing = null;
            do
            {
                HeadlessForms.Loop.WaitIdle();
                Text = HeadlessForms.Loop.Invoke(() => { CatchUp(); var shown = Screen.Show(App); appearing = Screen.Appearing.ToList(); return shown; });
                foreach (var row in appearing)
                    HeadlessForms.Loop.Post(row);
            }
            while (appearing.Count > 0);
        }

        /// <summary>What the renderers do after each change: pages on screen are live, and appear or disappear.</summary>
        void CatchUp()
        {
            if (App == null)
                return;
            foreach (var page in TextScreen.AllPages(App))
                Enable(page);
            var now = TextScreen.ShownPages(App);
            var before = _shown;
            _shown = now;
            foreach (var page in before)
                if (!now.Contains(page))
                    page.SendDisappearing();
            foreach (var page in now)
            {
                if (page.Bounds.Width <= 0)   // the renderer gives a page shown for the first time the screen's size
                    page.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
                page.SendAppearing();
            }
        }

        /// <summary>A renderer for the element and each view in it (Platform.SetRenderer sets IsPlatformEnabled), innermost first; a carousel's first current item.</summary>
        void Enable(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                if (!(child is Page))
                    Enable(child);
            // the carousel renderer, when it first shows items: the current item is the one at Position
            if (element is Xamarin.Forms.CarouselView carousel && carousel.CurrentItem == null && carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position) is object item)
                ((IElementController)carousel).SetValueFromRenderer(Xamarin.Forms.CarouselView.CurrentItemProperty, item);
            if (!(element is VisualElement visual) || visual.IsPlatformEnabled)
                return;
            visual.IsPlatformEnabled = true;
            if (element is FenviVex.Control.CustomWebView2 web)   // CustomWebViewRenderer_Droid2.InitializeCommands
            {
                web.RefreshCommand = () =>
                {
                    var url = (web.Source as UrlWebViewSource)?.Url;
                    Write("[reload] " + url);
                    web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.Refresh, web.Source, url, WebNavigationResult.Success));   // the web client when the reloaded page finishes
                };
                web.StopLodingCommand = () => Write("[stop loading] " + (web.Source as UrlWebViewSource)?.Url);
            }
        }

        void Write(string line)
        {
            lock (_lines)
                _lines.Add(line);
            _output?.Invoke(line);
        }

        public void Dispose()
        {
            Screen.Dialogs.Unsubscribe();
            HeadlessForms.Loop.AfterEach = null;
            HeadlessForms.Loop.Invoke(() => App?.SendSleep());
            App = null;
        }
    }
}
