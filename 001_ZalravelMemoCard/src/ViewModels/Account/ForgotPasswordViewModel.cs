/*
 * Runs the password-reset screen. Each time the page appears, the email field is replaced with a
 * fresh validatable value and its two rules are attached again. The reset command validates that
 * field, checks connectivity and sends the email with the current two-letter language code to the
 * identity service. On success it shows a toast and navigates back one level; on failure it shows
 * the service's message. Any exception shows a general error dialog and is logged with the email.
 * OnAppearing must run before any command, because EmailAddress stays null until it does.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Validation;
using Zalravel.MemoCard.Helpers.Validation.Roles;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Account
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        private readonly IIdentityService _identityService;
        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        /// <summary>
        /// Null until OnAppearing assigns it, so the commands below depend on the page having
        /// appeared.
        /// </summary>
        private ValidatableObject<string> _emailAddress;

        public ForgotPasswordViewModel(IIdentityService identityService,
                                       ILogService logService,
                                       IDialogHelper dialogHelper,
                                       IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _identityService = identityService;
            _logService = logService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        public ValidatableObject<string> EmailAddress
        {
            get => _emailAddress;
            private set
            {
                _emailAddress = value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command. The validation result is discarded;
        /// only the field's own validation state changes.
        /// </summary>
        public ICommand ValidateEmailAddressCommand =>
            new Command(() =>
            {
                ValidateEmailAddress();
            });

        public IAsyncCommand ExecuteBackCommand =>
            new AsyncCommand(GoBackToLoginAsync);
        public IAsyncCommand ExecuteResetCommand =>
            new AsyncCommand(ResetPasswordAsync);

        public void OnAppearing()
        {
            // The signed-in user's id is sent when there is one; otherwise the Guid.Empty string
            // is sent.
            _firebaseAnalyticsService.SetCurrentScreen("ForgotPasswordPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            ////Clear validations on appearing
            EmailAddress = new ValidatableObject<string>();
            // Must come after the replacement above, because the rules belong to the new instance.
            // The old instance's rules are dropped with it, so rules do not pile up across
            // appearances.
            AddValidations();
        }

        public async Task ResetPasswordAsync()
        {
            try
            {
                // An invalid email ends the method here, with no dialog and no service call.
                if (ValidateEmailAddress())
                {
                    if (IsConnected())
                    {
                        // The loading indicator is disposed when the using block exits, including
                        // when an exception propagates to the catch below.
                        using (UserDialogs.Instance.Loading(Helpers.Resource.TranslateExtensions.GetTranslation("LoadingWorkOngoing")))
                        {
                            var result = await _identityService.ResetPasswordRequestAsync(EmailAddress.Value, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                            if (result.ResetSuccess)
                            {
                                _firebaseAnalyticsService.LogEvent("forgot_password_send", "userEmail", EmailAddress.Value);

                                // A successful result may still carry a message from the service,
                                // which is shown instead of the translated success text.
                                var message = string.IsNullOrWhiteSpace(result.ResetErrorMessage)
                                    ? Helpers.Resource.TranslateExtensions.GetTranslation("PWForgotRequestSuccess")
                                    : result.ResetErrorMessage;
                                _dialogHelper.ShowToast(message, alertType: AlertType.Success);
                                // ".." pops one level off the navigation stack, back to the page
                                // this one was pushed from.
                                await GoBackToLoginAsync();
                            }
                            else
                            {
                                // The service's error text is used as a format string, and the
                                // email fills any {0} placeholder in it.
                                await _dialogHelper.AlertAsync(Helpers.Resource.TranslateExtensions.GetTranslation("InformationTitle"), string.Format(result.ResetErrorMessage, EmailAddress.Value));
                            }
                        }
                    }
                    else
                    {
                        _dialogHelper.ShowNoConnectionToast(Helpers.Resource.TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
                    }
                }
            }
            catch (Exception ex)
            {
                await _dialogHelper.ShowGeneralError(Helpers.Resource.TranslateExtensions.GetTranslation("ErrorTitle"), Helpers.Resource.TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                // Logging happens only after the error dialog's task completes.
                _logService.LogException($"Reset password for User: {EmailAddress.Value} failed", ex, LogSeverity.Error);
            }
        }

        private async Task GoBackToLoginAsync() =>
            await Shell.Current.GoToAsync("..");

        private bool ValidateEmailAddress() =>
            EmailAddress.Validate();

        private void AddValidations()
        {
            EmailAddress.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Helpers.Resource.TranslateExtensions.GetTranslation("ErrorMissingEntry") });
            EmailAddress.Validations.Add(new IsValidEmailAddressRule<string> { ValidationMessage = Helpers.Resource.TranslateExtensions.GetTranslation("ErrorInvalidEmailAddress") });
        }
    }
}
