/*
 * Contract for user-facing dialogs built on Acr.UserDialogs types: toasts with defaults for
 * position, alert type, icon and duration, awaitable alerts, and confirmations that pass a bool to
 * a callback, plus shortcuts for no-connection and general error messages.
 */
using Acr.UserDialogs;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Enums;

namespace Zalravel.MemoCard.Helpers.Dialog
{
    public interface IDialogHelper
    {
        void ShowToast(string message, ToastPosition toastPosition = ToastPosition.Bottom, AlertType alertType = AlertType.Info, string iconPath = null, string okText = "Ok", int duration = 15);
        Task AlertAsync(string title, string message, string okText = "Ok", System.Action onAction = null);
        Task ConfirmAsync(string title, string message, string okText, string cancelText, System.Action<bool> onAction);

        void ShowNoConnectionToast(string message);
        Task ShowGeneralError(string title, string message);
    }
}
