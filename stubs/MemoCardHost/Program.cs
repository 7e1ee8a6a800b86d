// Stand-in for the Android head (002_ZalravelMemoCardDroid's MainActivity): sets up the platform, loads the
// app as LoadApplication does, then runs the UI thread and takes one command a line from standard input.
using System;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Zalravel.MemoCard;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Core.Configuration;

namespace MemoCardHost
{
    internal static class Program
    {
        private static readonly object InputGate = new object();

        /// <summary>
        /// Reads the next input line; a piped line is echoed, so the output reads as a session.
        /// </summary>
        public static string ReadLine()
        {
            lock (InputGate)
            {
                var line = Console.ReadLine();
                if (line != null && Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                return line;
            }
        }

        private static void Main(string[] args)
        {
            HttpClientSettings.Instance.BaseEndpoint = args.FirstOrDefault()
                ?? Environment.GetEnvironmentVariable("MEMOCARD_SERVICE_URL") ?? "http://127.0.0.1:5080/api/{0}/";

            SynchronizationContext.SetSynchronizationContext(UiThread.Main);
            UiThread.WatchHttp();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IFirebaseAnalyticsService, Analytics>();
            UserDialogs.Instance = new ConsoleDialogs();

            var renderer = new Renderer();
            Run(() =>
            {
                var app = new App();
                Application.Current = app;
                app.SendStart();
                renderer.CreateCurrentPage();
                app.MainPage.SendAppearing();
            }, renderer);

            string line;
            while ((line = ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                Run(() => Execute(renderer, words), renderer, words[0] != "menu");
            }
        }

        private static void Execute(Renderer renderer, string[] words)
        {
            string Arg(int i) => i < words.Length ? words[i] : throw new ArgumentException($"{words[0]} needs more arguments");
            switch (words[0])
            {
                case "tap": renderer.Tap(Arg(1)); break;
                case "type": renderer.Type(Arg(1), words.Length > 2 ? words[2] : ""); break;
                case "enter": renderer.Enter(Arg(1)); break;
                case "pick": renderer.Pick(Arg(1), Arg(2)); break;
                case "refresh": renderer.Refresh(Arg(1)); break;
                case "scroll": renderer.Scroll(Arg(1)); break;
                case "post":
                    // The second argument is the last word; the first is all before it, so it may hold spaces.
                    var cut = Arg(2).LastIndexOf(' ');
                    renderer.Post(Arg(1), cut < 0 ? words[2] : words[2].Substring(0, cut), cut < 0 ? null : words[2].Substring(cut + 1));
                    break;
                case "menu": renderer.Menu(); break;
                case "go": renderer.Go(Arg(1)); break;
                case "back": renderer.Back(); break;
                default: throw new ArgumentException($"unknown command \"{words[0]}\"");
            }
        }

        /// <summary>
        /// Runs a command on the UI thread, waits until the app is idle and shows the screen.
        /// </summary>
        private static void Run(Action action, Renderer renderer, bool show = true)
        {
            try
            {
                action();
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("[error] " + e.Message);
                return;
            }
            catch (Exception e)
            {
                UiThread.Report(e);
            }
            void WaitUntilIdle()
            {
                do
                    UiThread.Main.RunUntilIdle();
                while (renderer.CreateCurrentPage());
            }
            WaitUntilIdle();
            if (show)
                renderer.Show(WaitUntilIdle);
        }
    }
}
