// Stand-in for the phone's Xamarin.Forms platform (the Android renderers' host): Device.PlatformServices,
// Device.Info, the system resources in DependencyService, timers and main-thread calls on a queue that
// the host drains, and the app's HTTP (SharedStatuses.HttpClient, Flurl, SignalR) pointed at the backend stand-in.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Backend;
using Flurl.Http;
using Flurl.Http.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public static class Platform
    {
        public static PortalBackend Backend { get; private set; }
        /// <summary>Addresses the app asked the platform to open (Device.OpenUri).</summary>
        public static List<Uri> OpenedUris { get; } = new List<Uri>();
        /// <summary>Exceptions that reached the main loop (on a phone: a crash).</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();
        internal static int InFlight;
        private static bool _installed;

        /// <summary>Installs the platform (once) and hands the app a backend (each call: a fresh one unless given).</summary>
        public static PortalBackend Init(PortalBackend backend = null)
        {
            // The earlier app's SignalR connection is closed on the backend that holds it.
            RenbeBex.App.CurrentSignalRClient?.CloseConnection();
            Backend = backend ?? new PortalBackend();
            if (!_installed)
            {
                _installed = true;
                Device.PlatformServices = new PlatformServices();
                Device.Info = new HostDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                Device.SetFlowDirection(FlowDirection.LeftToRight);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, MemoryDeserializer>();
                DependencyService.Register<RenbeBex.CustomRender.NewDesign.CustomStatusBar, StatusBar>();
                Stand.Install();
                FlurlHttp.Configure(s => s.HttpClientFactory = new Factory());
                RenbeBex.SignalR.SignalRClient.HandlerFactory = () => new Handler();
            }
            Dispatcher.Reset();
            Stand.Reset();
            Errors.Clear();
            OpenedUris.Clear();
            // A fresh process: the app's shared HTTP client, its token and statuses start empty, no user is
            // signed in, no popup is shown and no SignalR connection is open.
            RenbeBex.Services.SharedStatuses.HttpClient = new HttpClient(new Handler());
            var shared = typeof(RenbeBex.Services.SharedStatuses);
            shared.GetField("_token", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
            shared.GetField("_i", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, 0);
            (shared.GetField("Statuses", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null) as System.Collections.IDictionary)?.Clear();
            typeof(RenbeBex.UserControls.LoadingPopup).GetProperty("IsLoadingVisible")?.SetValue(null, false);
            // ...and no earlier app instance still listens for the connection changing.
            typeof(Xamarin.Essentials.Connectivity).GetField(nameof(Xamarin.Essentials.Connectivity.ConnectivityChanged), BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
            foreach (var p in typeof(RenbeBex.Services.SharedStatuses.Ibda).GetProperties(BindingFlags.Static | BindingFlags.Public).Where(p => p.CanWrite))
                p.SetValue(null, p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null);   // the Ibda user, role, project, judge
            RenbeBex.Services.SharedStatuses.Taarrof.TaarrofUser = null;
            (RenbeBex.Services.SharedStatuses.NavigationService, RenbeBex.Services.SharedStatuses.TabsContainer, RenbeBex.Services.SharedStatuses.CompleteProfileTabsContainer) = (null, null, null);
            (RenbeBex.Services.SharedStatuses.CurrentPopUp, RenbeBex.Services.SharedStatuses.ItemsSelectorIsPopup) = (null, false);
            (RenbeBex.CurrentAppUser.ID, RenbeBex.CurrentAppUser.NationalID, RenbeBex.CurrentAppUser.IsSaudi) = (0, null, false);
            (RenbeBex.CurrentAppUser.MawhoobConditionsAccepted, RenbeBex.CurrentAppUser.CurrentMawhoobExam) = (true, 0);
            RenbeBex.App.CurrentQyiasDegreeModel = null;
            RenbeBex.Views.Tamyouz.TamyouzHelper.CurrentPeriodId = null;
            RenbeBex.App.CurrentSignalRClient = null;
            // ...and no page or view model of an earlier app still hears the messages the new one publishes.
            (typeof(PubSub.Hub).GetField("_handlers", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(PubSub.Hub.Default) as System.Collections.IList)?.Clear();
            return Backend;
        }

        /// <summary>Forwards every call to the current backend and counts calls in flight.</summary>
        public class Handler : HttpMessageHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
            {
                // SignalR's long polls wait for the portal's messages: they are not work the app waits for.
                var counts = !request.RequestUri.AbsolutePath.Contains("/signalr/", StringComparison.OrdinalIgnoreCase);
                if (counts) Interlocked.Increment(ref InFlight);
                try { return await new HttpMessageInvoker(Backend, false).SendAsync(request, token).ConfigureAwait(false); }
                finally { if (counts) Interlocked.Decrement(ref InFlight); }
            }
        }

        private class Factory : DefaultHttpClientFactory
        {
            public override HttpMessageHandler CreateMessageHandler() => new Handler();
        }
    }

    /// <summary>The main thread: a queue the host drains, with a SynchronizationContext so awaits come back to it.</summary>
    public class Dispatcher : SynchronizationContext
    {
        private static readonly BlockingCollection<(Action Action, bool Counts)> Queue = new BlockingCollection<(Action, bool)>();
        private static readonly List<Timer> Timers = new List<Timer>();
        /// <summary>The running app's main thread: each start gets a new one, and what an earlier app still posts or
        /// finishes on its own (an HTTP answer coming late, an async handler ending) is dropped with that app.</summary>
        public static Dispatcher Context { get; private set; } = new Dispatcher();
        /// <summary>async void methods (event handlers, commands) started on the main thread and not finished.</summary>
        public static int Pending;
        /// <summary>How many of the pending handlers the last settle found waiting (on the user, on a page, on a long poll).</summary>
        private static int _idle;

        public override void Post(SendOrPostCallback d, object state) { if (this == Context) Enqueue(() => d(state)); }
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() { if (this == Context) Interlocked.Increment(ref Pending); }
        public override void OperationCompleted() { if (this == Context && Interlocked.Decrement(ref Pending) < _idle) _idle = Pending; }
        public override SynchronizationContext CreateCopy() => this;

        public static void Enqueue(Action action, bool counts = true) => Queue.Add((action, counts));

        /// <summary>A timer posting its callback to the main thread until the callback answers false.</summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var context = Context;
            Timer timer = null;
            timer = new Timer(_ => Enqueue(() =>
            {
                if (context != Context || timer == null) return;
                bool again = false;
                again = callback();
                if (!again) { timer?.Dispose(); lock (Timers) Timers.Remove(timer); timer = null; }
            }, false), null, interval, interval);
            lock (Timers) Timers.Add(timer);
        }

        internal static void Reset()
        {
            Context = new Dispatcher();
            lock (Timers) { Timers.ForEach(t => t.Dispose()); Timers.Clear(); }
            while (Queue.TryTake(out _)) { }
            Pending = 0;
            _idle = 0;
        }

        /// <summary>Runs the action on the main thread (this thread, under the main-thread context).</summary>
        public static void Run(Action action, bool settle = true)
        {
            var old = Current;
            SetSynchronizationContext(Context);
            try { action(); }
            catch (Exception e) { Platform.Errors.Add(e is TargetInvocationException t ? t.InnerException : e); }
            finally { SetSynchronizationContext(old); }
            if (settle) Settle();
        }

        /// <summary>
        /// Drains the queue until the app's work has settled: nothing queued, no HTTP call in flight, and
        /// either no async handler pending (but those waiting on a dialog, or found waiting before) or
        /// nothing happening for a while (a handler waiting on a page).
        /// </summary>
        public static void Settle(int timeoutMs = 15000)
        {
            var total = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (total.ElapsedMilliseconds < timeoutMs)
            {
                if (Queue.TryTake(out var item, 5))
                {
                    Run(item.Action, false);
                    if (item.Counts) quiet.Restart();
                    continue;
                }
                if (Volatile.Read(ref Platform.InFlight) > 0) { quiet.Restart(); continue; }
                var ms = quiet.ElapsedMilliseconds;
                if (ms >= 40 && (Pending <= 0 || Stand.Dialogs().Any())) return;
                // Only the handlers already found waiting are left: no new work is coming from them.
                if (ms >= 300 && Pending <= _idle) return;
                if (ms >= 2000) { _idle = Pending; return; }
            }
        }
    }

    public class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => Dispatcher.Enqueue(action);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Body => 16, NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken token) => new HttpClient(new Platform.Handler()).GetStreamAsync(uri, token);
        public IIsolatedStorageFile GetUserStoreForApplication() => new Storage();
        public void OpenUriAction(Uri uri) => Platform.OpenedUris.Add(uri);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Dispatcher.StartTimer(interval, callback);
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
    }

    /// <summary>The app's own storage (Xamarin.Forms' image cache): a folder of the temp directory.</summary>
    public class Storage : IIsolatedStorageFile
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "RenbeBex.Host.store");
        private static string Full(string path) => Path.Combine(Root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>No animation frames off a phone: animations end at once.</summary>
    public class HostTicker : Ticker
    {
        public override bool SystemEnabled => false;
        protected override void EnableTimer() => Dispatcher.Enqueue(() => SendSignals(100000), false);
        protected override void DisableTimer() { }
    }

    /// <summary>A 360x640 phone screen at scale 3.</summary>
    public class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var d = new ResourceDictionary();
            foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 24.0), (Device.Styles.SubtitleStyleKey, 16.0), (Device.Styles.BodyStyleKey, 16.0),
                         (Device.Styles.CaptionStyleKey, 12.0), (Device.Styles.ListItemTextStyleKey, 16.0), (Device.Styles.ListItemDetailTextStyleKey, 14.0) })
                d[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return d;
        }
    }

    /// <summary>The phone's status bar, which the app's pages turn to their design (the platform projects hand it in).</summary>
    public class StatusBar : RenbeBex.CustomRender.NewDesign.CustomStatusBar
    {
        public static bool Designed { get; private set; }
        public void ChangeStatusBarDesign(bool flag) => Designed = flag;
    }

    /// <summary>Application.Properties, kept in memory.</summary>
    public class MemoryDeserializer : IDeserializer
    {
        private static IDictionary<string, object> _saved = new Dictionary<string, object>();
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(_saved));
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) { _saved = new Dictionary<string, object>(properties); return Task.CompletedTask; }
    }
}
