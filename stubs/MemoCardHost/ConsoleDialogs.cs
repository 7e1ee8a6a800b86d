// Stand-in for Acr.UserDialogs' Android dialogs: alerts, toasts and busy overlays are printed as one line,
// and a confirm is answered by the next input line.
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace MemoCardHost
{
    internal sealed class ConsoleDialogs : IUserDialogs
    {
        public IProgressDialog Loading(string title)
        {
            Console.WriteLine("[loading] " + title);
            return new Overlay();
        }

        public IDisposable Alert(string message, string title, string okText)
        {
            Console.WriteLine("[alert] " + Join(title, message));
            return new Overlay();
        }

        public Task AlertAsync(AlertConfig config)
        {
            // Completes at once and runs OnAction immediately, while the library's task waits for
            // the user to dismiss the alert.
            Alert(config.Message, config.Title, config.OkText);
            config.OnAction?.Invoke();
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText)
        {
            Console.WriteLine("[confirm] " + Join(title, message) + " (yes/no)");
            var answer = Program.ReadLine()?.Trim().ToLowerInvariant();
            // Only yes, y or ok accepts, in any case; end of input gives false.
            return Task.FromResult(answer is "yes" or "y" or "ok");
        }

        public async Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            var result = await ConfirmAsync(config.Message, config.Title, config.OkText, config.CancelText);
            config.OnAction?.Invoke(result);
            return result;
        }

        public IDisposable Toast(ToastConfig config)
        {
            Console.WriteLine("[toast] " + config.Message);
            return new Overlay();
        }

        private static string Join(string title, string message) =>
            Regex.Replace(string.IsNullOrEmpty(title) ? message : title + ": " + message, @"\s*\n\s*", " ");

        private sealed class Overlay : IProgressDialog
        {
            public void Dispose()
            {
            }
        }
    }
}
