using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

namespace Zalravel.MemoCard.Tests
{
    /// <summary>
    /// Runs the app as a user does: the service stand-in on a free loopback port, and the app in the
    /// stand-in head (stubs/MemoCardHost) with a script of commands on its standard input. The data
    /// folder (database and preferences) is the session's own and outlives each run, so a second run
    /// is the app's next start.
    /// </summary>
    public sealed class AppSession : IAsyncDisposable
    {
        private readonly WebApplication _server;
        private string _failingEndpoint;
        private int _failures;
        private int _passes;

        private AppSession(WebApplication server)
        {
            _server = server;
        }

        /// <summary>
        /// The commands that log ada@example.org in from the start's not-logged-in panel.
        /// </summary>
        public static readonly string[] LogInAda = { "tap 4", "type 1 ada@example.org", "type 2 secret1", "tap 4" };

        public string DataHome { get; } = Directory.CreateTempSubdirectory("memocard-app").FullName;

        public string ServiceUrl => _server.Urls.First() + "/api/{0}/";

        public static async Task<AppSession> StartAsync(string seedFile = "ServiceStandIn.seed.json")
        {
            var server = Server.Program.Build(new[]
            {
                "--urls", "http://127.0.0.1:0", "--seed", Path.Combine(AppContext.BaseDirectory, seedFile)
            });
            var session = new AppSession(server);
            server.Use(async (context, next) =>
            {
                if (session._failures > 0 && context.Request.Path.Value!.EndsWith("/" + session._failingEndpoint) && session._passes-- <= 0)
                {
                    session._failures--;
                    context.Response.StatusCode = 503;
                    return;
                }
                await next();
            });
            await server.StartAsync();
            return session;
        }

        /// <summary>
        /// The service answers the next <paramref name="count"/> calls of the endpoint, after the first
        /// <paramref name="after"/>, with 503, as a service that is down for a while does.
        /// </summary>
        public void Fail(string endpoint, int count, int after = 0)
        {
            _failingEndpoint = endpoint;
            _failures = count;
            _passes = after;
        }

        /// <summary>
        /// Starts the app, types the commands (one a line) and returns all it showed once the
        /// input ended.
        /// </summary>
        public async Task<string> RunAsync(params string[] commands)
        {
            // The head is built beside the tests (bin/<configuration>/net10.0) in its own folder.
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = output.Parent!.Parent!.Parent!.Parent!.Parent!.FullName;
            var host = Path.Combine(root, "stubs", "MemoCardHost", "bin", output.Parent.Name, output.Name, "MemoCardHost.dll");
            var start = new ProcessStartInfo("dotnet", $"\"{host}\" \"{ServiceUrl}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            start.Environment["XDG_DATA_HOME"] = DataHome;
            start.Environment["HOME"] = DataHome;

            using var process = Process.Start(start)!;
            var shown = process.StandardOutput.ReadToEndAsync();
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands)
                await process.StandardInput.WriteLineAsync(command);
            process.StandardInput.Close();

            if (!process.WaitForExit(120_000))
            {
                process.Kill(true);
                throw new TimeoutException("The app did not end: " + await shown);
            }
            return await shown + await error;
        }

        /// <summary>
        /// What the app showed after the command's nth line (a negative n counts from the end), up
        /// to the next command.
        /// </summary>
        public static string After(string screen, string command, int occurrence = 1)
        {
            var lines = Regex.Matches(screen, "^> " + Regex.Escape(command) + "( |$)", RegexOptions.Multiline);
            var shown = screen.Substring(lines[occurrence > 0 ? occurrence - 1 : lines.Count + occurrence].Index);
            return shown.Substring(0, (shown + "\n> ").IndexOf("\n> ", 2));
        }

        public async ValueTask DisposeAsync()
        {
            await _server.StopAsync();
            await _server.DisposeAsync();
        }
    }
}
