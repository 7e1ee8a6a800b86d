// Stand-in for the Xamarin.Forms Android platform (what Forms.Init sets up on the phone): the UI thread with its
// work queue, Device.PlatformServices, Device.Info, the phone idiom and the system styles.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MemoCardHost
{
    /// <summary>
    /// The UI thread: a work queue run by the main thread, with a SynchronizationContext that posts to it.
    /// </summary>
    internal sealed class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new();
        private readonly int _threadId = Environment.CurrentManagedThreadId;
        private static int _requests;

        /// <summary>
        /// The animation clock's tick while an animation runs; it runs when the queue is empty, at most 50 times a wait,
        /// so an endless animation doesn't keep the app busy.
        /// </summary>
        public Action Tick { get; set; }

        public static UiThread Main { get; } = new UiThread();

        public bool IsCurrent => Environment.CurrentManagedThreadId == _threadId;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Post(s => { try { d(s); } finally { done.Set(); } }, state);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Counts the HTTP requests in flight, so the app is not taken for idle while it waits for the service.
        /// </summary>
        public static void WatchHttp()
        {
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<System.Collections.Generic.KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _requests);
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _requests);
                    }), (name, _, _) => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }));
        }

        /// <summary>
        /// Runs the queued work until the app is idle: the queue empty, no request in flight, no busy worker thread
        /// and nothing new for a short while. After a minute of work it stops waiting, so a busy app can't hang the host.
        /// </summary>
        public void RunUntilIdle(int quietMilliseconds = 150)
        {
            var deadline = DateTime.UtcNow.AddMinutes(1);
            var ticks = 0;
            while (true)
            {
                var completed = ThreadPool.CompletedWorkItemCount;
                if (_queue.TryTake(out var item, Tick != null && ticks < 50 ? 0 : quietMilliseconds))
                {
                    Run(item.Callback, item.State);
                    continue;
                }
                if (Tick != null && ticks++ < 50)
                {
                    Tick();
                    continue;
                }
                ThreadPool.GetMaxThreads(out var maxWorkers, out _);
                ThreadPool.GetAvailableThreads(out var freeWorkers, out _);
                if ((Volatile.Read(ref _requests) == 0 && maxWorkers == freeWorkers && ThreadPool.PendingWorkItemCount == 0
                    && completed == ThreadPool.CompletedWorkItemCount) || DateTime.UtcNow > deadline)
                    return;
            }
        }

        /// <summary>
        /// Runs one piece of work; an exception that escapes it is shown as one line, as a crash report would be.
        /// </summary>
        public static void Run(SendOrPostCallback callback, object state)
        {
            try
            {
                callback(state);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        public static void Report(Exception e)
        {
            var inner = e is TargetInvocationException or AggregateException && e.InnerException != null ? e.InnerException : e;
            Console.WriteLine($"[error] {inner.GetType().Name}: {inner.Message}");
            Console.Error.WriteLine(e);
        }

        private sealed class Observer<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;
            public Observer(Action<T> onNext) => _onNext = onNext;
            public void OnCompleted() { }
            public void OnError(Exception error) { }
            public void OnNext(T value) => _onNext(value);
        }
    }

    /// <summary>
    /// The platform services Xamarin.Forms asks the device for.
    /// </summary>
    internal sealed class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !UiThread.Main.IsCurrent;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => UiThread.Main.Post(_ => action(), null);

        public Ticker CreateTicker() => new ImmediateTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Header => 96,
            NamedSize.Caption => 12,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine("[browser] " + uri.OriginalString);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }

    /// <summary>
    /// The animation clock: there is no screen to animate on, so each animation ends at its first tick.
    /// </summary>
    internal sealed class ImmediateTicker : Ticker
    {
        protected override void EnableTimer() => UiThread.Main.Tick = () => SendSignals(60000);

        protected override void DisableTimer() => UiThread.Main.Tick = null;
    }

    /// <summary>
    /// A phone's screen.
    /// </summary>
    internal sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2160);
        public override Size ScaledScreenSize => new Size(411, 822);
        public override double ScalingFactor => 2.625;
    }

    /// <summary>
    /// The system styles (Device.Styles), which Application asks for.
    /// </summary>
    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                resources[key] = new Style(typeof(Label));
            return resources;
        }
    }
}
