/*
 * Wraps Acr.UserDialogs to show colored toasts, alerts and confirm dialogs. Toasts take their
 * background from the alert type through ResolveAlertType and get white message text and a black
 * action button.
 */
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Enums;
using XamarinColor = Xamarin.Forms.Color;

namespace Zalravel.MemoCard.Helpers.Dialog
{
    public class DialogHelper : IDialogHelper
    {
        /// <summary>
        /// duration is in seconds and defaults to 15. A null, empty or whitespace iconPath is
        /// passed on as null, so no icon is set.
        /// </summary>
        public void ShowToast(string message, ToastPosition toastPosition = ToastPosition.Bottom, AlertType alertType = AlertType.Info, string iconPath = null, string okText = "Ok", int duration = 15)
        {
            UserDialogs.Instance.Toast(new ToastConfig(message)
                .SetBackgroundColor(ResolveAlertType(alertType))
                .SetMessageTextColor(XamarinColor.White)
                .SetDuration(TimeSpan.FromSeconds(duration))
                .SetPosition(toastPosition)
                .SetIcon(string.IsNullOrWhiteSpace(iconPath) ? null : iconPath)
                .SetAction(x => x.SetText(okText).SetTextColor(XamarinColor.Black)));
        }

        /// <summary>
        /// Completes once the alert is dismissed. When onAction is given, it is handed to the
        /// dialog configuration as its OnAction.
        /// </summary>
        public async Task AlertAsync(string title, string message, string okText = "Ok", Action onAction = null)
        {
            await UserDialogs.Instance.AlertAsync(new AlertConfig
            {
                Title = title,
                Message = message,
                OnAction = onAction,
                OkText = okText
            });
        }

        /// <summary>
        /// The awaited result is discarded, so the caller learns the user's choice only through
        /// onAction, which receives it as a bool.
        /// </summary>
        public async Task ConfirmAsync(string title, string message, string okText, string cancelText,
            Action<bool> onAction)
        {
            await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Title = title,
                Message = message,
                OnAction = onAction,
                OkText = okText,
                CancelText = cancelText
            });
        }

        /// <summary>
        /// Maps Success, Warning, Errors and Info to four fixed hex colors, and any other value
        /// falls back to white. Errors uses the same hex value as the Entry validation color.
        /// </summary>
        private XamarinColor ResolveAlertType(AlertType alertType)
        {
            switch (alertType)
            {
                case AlertType.Success:
                    return XamarinColor.FromHex("#6fcd11");
                case AlertType.Warning:
                    return XamarinColor.FromHex("#e67e22");
                case AlertType.Errors:
                    return XamarinColor.FromHex("#d62c1a");
                case AlertType.Info:
                    return XamarinColor.FromHex("#3498db");
                default:
                    return XamarinColor.White;
            }
        }

        /// <summary>
        /// Works like ShowToast with the warning color, the bottom position, no icon, an "Ok"
        /// button and a fixed 20-second duration.
        /// </summary>
        public void ShowNoConnectionToast(string message)
        {
            UserDialogs.Instance.Toast(new ToastConfig(message)
                .SetBackgroundColor(ResolveAlertType(AlertType.Warning))
                .SetMessageTextColor(XamarinColor.White)
                .SetDuration(TimeSpan.FromSeconds(20))
                .SetPosition(ToastPosition.Bottom)
                .SetIcon(null)
                .SetAction(x => x.SetText("Ok").SetTextColor(XamarinColor.Black)));
        }

        /// <summary>
        /// Works like AlertAsync with "Ok" as the button text and no action.
        /// </summary>
        public async Task ShowGeneralError(string title, string message)
        {
            await UserDialogs.Instance.AlertAsync(new AlertConfig
            {
                Title = title,
                Message = message,
                OnAction = null,
                OkText = "Ok"
            });
        }
    }
}
