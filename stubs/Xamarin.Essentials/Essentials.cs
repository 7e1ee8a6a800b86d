// Stand-in for the Xamarin.Essentials package: the device calls MemoCard makes, done on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The UI thread, as Xamarin.Forms' platform knows it.
    /// </summary>
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }

    /// <summary>
    /// Key/value settings, kept in a file in the local application data folder.
    /// </summary>
    public static class Preferences
    {
        private static readonly object Gate = new object();

        public static bool ContainsKey(string key)
        {
            lock (Gate)
                return Load(null).ContainsKey(key);
        }

        public static string Get(string key, string defaultValue)
        {
            lock (Gate)
                return Load(null).TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (Gate)
            {
                var values = Load(null);
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Save(null, values);
            }
        }

        /// <summary>Removes every key of the default store.</summary>
        public static void Clear() => Clear(null);

        /// <summary>Removes every key of the store with this shared name.</summary>
        public static void Clear(string sharedName)
        {
            lock (Gate)
                File.Delete(PathOf(sharedName));
        }

        private static string PathOf(string sharedName) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "Xamarin.Essentials", sharedName == null ? "preferences" : "preferences." + Uri.EscapeDataString(sharedName));

        // One "key<TAB>value" a line, both escaped.
        private static Dictionary<string, string> Load(string sharedName)
        {
            var path = PathOf(sharedName);
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return File.ReadAllLines(path).Select(line => line.Split('\t'))
                .ToDictionary(parts => Uri.UnescapeDataString(parts[0]), parts => Uri.UnescapeDataString(parts[1]));
        }

        private static void Save(string sharedName, Dictionary<string, string> values)
        {
            var path = PathOf(sharedName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(pair => Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value)));
        }
    }

    public enum NetworkAccess
    {
        Internet
    }

    /// <summary>
    /// The network state; this machine counts as online.
    /// </summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    /// <summary>
    /// Opens a web page: prints its address as "[browser] address".
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("[browser] " + uri);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri.OriginalString);
    }

    /// <summary>
    /// Opens an address with the app that handles it: prints it as the browser does.
    /// </summary>
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri) => Browser.OpenAsync(uri.OriginalString);
    }

    /// <summary>
    /// Haptic feedback; this machine has none.
    /// </summary>
    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration)
        {
        }
    }
}
