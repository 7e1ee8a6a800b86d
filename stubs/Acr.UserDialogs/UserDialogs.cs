// Stand-in for the Acr.UserDialogs package (7.x API): the dialog calls MemoCard makes.
// The platform shows the dialogs: it implements IUserDialogs and sets UserDialogs.Instance.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Holds the dialogs of the platform the app runs on.
    /// </summary>
    public static class UserDialogs
    {
        private static IUserDialogs _instance;

        /// <summary>
        /// The platform's dialogs; the platform sets them at its start.
        /// </summary>
        public static IUserDialogs Instance
        {
            get => _instance ?? throw new InvalidOperationException("UserDialogs.Instance is not set by the platform.");
            set => _instance = value;
        }
    }

    /// <summary>
    /// The dialogs a platform shows.
    /// </summary>
    public interface IUserDialogs
    {
        /// <summary>Shows a busy overlay with the title until the result is disposed.</summary>
        IProgressDialog Loading(string title);

        /// <summary>Shows a message with one button.</summary>
        IDisposable Alert(string message, string title, string okText);

        /// <summary>Shows an alert; completes when it is dismissed, after its OnAction ran.</summary>
        Task AlertAsync(AlertConfig config);

        /// <summary>Asks a question; true when OK is pressed.</summary>
        Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText);

        /// <summary>Asks a question; the answer is also handed to its OnAction.</summary>
        Task<bool> ConfirmAsync(ConfirmConfig config);

        /// <summary>Shows a short message.</summary>
        IDisposable Toast(ToastConfig config);
    }

    /// <summary>
    /// A busy overlay; disposing it closes it.
    /// </summary>
    public interface IProgressDialog : IDisposable
    {
    }

    /// <summary>
    /// Where a toast appears.
    /// </summary>
    public enum ToastPosition
    {
        Top,
        Bottom
    }

    /// <summary>
    /// An alert with one button.
    /// </summary>
    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public Action OnAction { get; set; }
    }

    /// <summary>
    /// A question with OK and Cancel.
    /// </summary>
    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public Action<bool> OnAction { get; set; }
    }

    /// <summary>
    /// A toast, filled through its Set methods.
    /// </summary>
    public class ToastConfig
    {
        public ToastConfig(string message) => Message = message;

        public string Message { get; set; }
        public Color? BackgroundColor { get; set; }
        public Color? MessageTextColor { get; set; }
        public TimeSpan? Duration { get; set; }
        public ToastPosition Position { get; set; } = ToastPosition.Bottom;
        public string Icon { get; set; }
        public ToastAction Action { get; set; }

        public ToastConfig SetBackgroundColor(Color color) { BackgroundColor = color; return this; }
        public ToastConfig SetMessageTextColor(Color color) { MessageTextColor = color; return this; }
        public ToastConfig SetDuration(TimeSpan? duration) { Duration = duration; return this; }
        public ToastConfig SetPosition(ToastPosition position) { Position = position; return this; }
        public ToastConfig SetIcon(string icon) { Icon = icon; return this; }

        /// <summary>Adds the toast's button, set up by the given callback.</summary>
        public ToastConfig SetAction(Action<ToastAction> configure)
        {
            Action = new ToastAction();
            configure(Action);
            return this;
        }
    }

    /// <summary>
    /// The button of a toast.
    /// </summary>
    public class ToastAction
    {
        public string Text { get; set; }
        public Color? TextColor { get; set; }

        public ToastAction SetText(string text) { Text = text; return this; }
        public ToastAction SetTextColor(Color color) { TextColor = color; return this; }
    }
}
