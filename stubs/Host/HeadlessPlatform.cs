// Stands in for Xamarin.Forms.Platform.Android's Forms.Init (the phone's platform): Xamarin.Forms runs
// headless here. One thread of our own is the "main thread" (a single-threaded loop, with its own
// SynchronizationContext so awaits come back to it); timers run on it; named sizes are numbers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Host
{
    /// <summary>The main thread: runs posted work one item at a time, in order.</summary>
    public sealed class UiLoop
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;
        int _busy;
        long _lastActivity = Environment.TickCount64;

        public UiLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsLoopThread => Thread.CurrentThread == _thread;

        /// <summary>Where errors of posted work go (the app would crash or log them on a phone).</summary>
        public Action<Exception> OnError { get; set; }

        /// <summary>Runs after each piece of work (the renderers catching up with the pages).</summary>
        public Action AfterEach { get; set; }

        public void Post(Action action)
        {
            Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
            _queue.Add(action);
        }

        /// <summary>Runs the function on the loop and waits for its result.</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsLoopThread)
                return func();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action) => Invoke(() => { action(); return 0; });

        /// <summary>
        /// Waits until the loop has had nothing to do and no HTTP request was open for quietMs
        /// (or maxMs passed): the app has finished reacting to the last command.
        /// </summary>
        public void WaitIdle(int quietMs = 250, int maxMs = 20000)
        {
            var start = Environment.TickCount64;
            while (Environment.TickCount64 - start < maxMs)
            {
                var now = Environment.TickCount64;
                bool idle = _queue.Count == 0 && Volatile.Read(ref _busy) == 0 && HttpWatch.Open == 0;
                if (!idle)
                    Interlocked.Exchange(ref _lastActivity, now);
                else if (now - Interlocked.Read(ref _lastActivity) >= quietMs)
                    return;
                Thread.Sleep(10);
            }
        }

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new LoopContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref _busy, 1);
                try { action(); }
                catch (Exception e) { OnError?.Invoke(e); }
                try { AfterEach?.Invoke(); }
                catch (Exception e) { OnError?.Invoke(e); }
                finally
                {
                    Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
                    Volatile.Write(ref _busy, 0);
                }
            }
        }

        sealed class LoopContext : SynchronizationContext
        {
            readonly UiLoop _loop;
            public LoopContext(UiLoop loop) { _loop = loop; }
            public override void Post(SendOrPostCallback d, object state) => _loop.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => _loop.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>Counts HTTP requests in flight (any HttpClient in the process), so "idle" waits for answers.</summary>
    static class HttpWatch
    {
        static int _open;
        static bool _started;
        public static int Open => Volatile.Read(ref _open);

        public static void Start()
        {
            if (_started)
                return;
            _started = true;
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _open);
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _open);
                    }));
            }));
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> _next;
            public Observer(Action<T> next) { _next = next; }
            public void OnNext(T value) => _next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }

    /// <summary>Xamarin.Forms' platform services, as the Android platform gives them, on our loop.</summary>
    public sealed class HeadlessPlatformServices : IPlatformServices
    {
        readonly UiLoop _loop;
        public HeadlessPlatformServices(UiLoop loop) { _loop = loop; }

        /// <summary>What Device.OpenUri asked for (a phone opens the browser).</summary>
        public Action<Uri> OpenUri { get; set; }
        public Action Quit { get; set; }

        public bool IsInvokeRequired => !_loop.IsLoopThread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(action);

        public Ticker CreateTicker() => new LoopTicker(_loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var bytes = MD5.HashData(Encoding.UTF8.GetBytes(input));
            var sb = new StringBuilder();
            foreach (var b in bytes)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>Android's sizes in sp (Micro 10, Small 14, Default/Body 14, Medium 17, Large 22…).</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => new SizeRequest(new Size(0, 0));

        /// <summary>Downloads (for image sources); only from this machine, the one place there is a server.</summary>
        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            if (!uri.IsLoopback)
                return null;
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                return await response.Content.ReadAsStreamAsync();
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(Path.GetTempPath(), "fenvivex-store"));

        public void OpenUriAction(Uri uri) => OpenUri?.Invoke(uri);

        public void QuitApplication() => Quit?.Invoke();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _loop.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Animation ticks (16 ms) on the loop.</summary>
        sealed class LoopTicker : Ticker
        {
            readonly UiLoop _loop;
            Timer _timer;
            public LoopTicker(UiLoop loop) { _loop = loop; }
            protected override void EnableTimer() => _timer = new Timer(_ => _loop.Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { _timer?.Dispose(); _timer = null; }
        }
    }

    /// <summary>The app's isolated storage (Xamarin.Forms keeps its image cache there): a folder.</summary>
    sealed class FolderStorage : IIsolatedStorageFile
    {
        readonly string _root;
        public FolderStorage(string root) { _root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(_root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    /// <summary>A phone's screen: 360×640 dp at 3× (1080×1920 px), portrait.</summary>
    public sealed class HeadlessDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>The platform's system styles (Application asks DependencyService for them).</summary>
    public sealed class HeadlessSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Forms.Init for this machine: once per process.</summary>
    public static class HeadlessForms
    {
        static UiLoop _loop;
        static HeadlessPlatformServices _services;

        public static UiLoop Loop => _loop;
        public static HeadlessPlatformServices Services => _services;

        public static void Init()
        {
            if (_loop != null)
                return;
            HttpWatch.Start();
            _loop = new UiLoop();
            _services = new HeadlessPlatformServices(_loop);
            Device.PlatformServices = _services;
            Device.Info = new HeadlessDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResources>();
        }
    }
}
