/*
 * Runs the sign-in screen. On appearance it creates fresh email and password fields with their
 * rules. The login command validates both fields, checks connectivity, authenticates with email,
 * password and language, and logs the outcome. An unactivated account gets a confirm dialog that
 * offers to resend the activation mail. A successful login clears local tables, stores the user,
 * marks the shell authenticated, loads the user, applies theme and flyout header, and navigates to
 * the private card sets. Any other result shows the service's message, and exceptions show a
 * general error and are logged. The registration and forgot-password commands navigate to routes
 * under Login.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Zalravel.MemoCard.Contracts.Enums.Settings;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Theme;
using Zalravel.MemoCard.Helpers.Validation;
using Zalravel.MemoCard.Helpers.Validation.Roles;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Views.Header;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Account
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IIdentityService _identityService;
        private readonly IUserService _userService;
        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IMcRepository _repository;
        private readonly IAppSettingService _appSettingService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        /// <summary>
        /// Null until OnAppearing assigns it; the validate and login commands assume the page has
        /// appeared.
        /// </summary>
        private ValidatableObject<string> _emailAddress;

        /// <summary>
        /// Same lifecycle as the email field: replaced with an empty instance on every appearance.
        /// </summary>
        private ValidatableObject<string> _password;

        public LoginViewModel(IIdentityService identityService,
                              IUserService userService,
                              ILogService logService,
                              IDialogHelper dialogHelper,
                              IMcRepository repository,
                              IAppSettingService appSettingService,
                              IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _identityService = identityService;
            _userService = userService;
            _logService = logService;
            _repository = repository;
            _dialogHelper = dialogHelper;
            _appSettingService = appSettingService;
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

        public ValidatableObject<string> Password
        {
            get => _password;
            private set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        /// <summary>
        /// Like the other command properties, each read builds a new command instance.
        /// </summary>
        public ICommand ValidateEmailAddressCommand =>
            new Command(() =>
            {
                ValidateEmailAddress();
            });

        public ICommand ValidatePasswordCommand =>
            new Command(() =>
            {
                ValidatePassword();
            });

        public IAsyncCommand ExecuteLoginCommand =>
            new AsyncCommand(LoginAsync);

        public IAsyncCommand ExecuteRegistrationCommand =>
            new AsyncCommand(RegisterAsync);

        public IAsyncCommand ExecuteForgotPasswordCommand =>
            new AsyncCommand(ForgotPasswordAsync);

        public void OnAppearing()
        {
            // The shell user's id is sent if one is set; otherwise the Guid.Empty string is sent.
            _firebaseAnalyticsService.SetCurrentScreen("LoginPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            ////Clear validations on appearing
            EmailAddress = new ValidatableObject<string>();
            Password = new ValidatableObject<string>();
            // Rules are added to the instances just created, so each appearance starts with
            // exactly one password rule and two email rules.
            AddValidations();
        }

        public async Task LoginAsync()
        {
            try
            {
                // ValidateLogin runs both validators before combining their results, so both
                // fields get their validation state even when the first one fails.
                if (ValidateLogin())
                {
                    if (IsConnected())
                    {
                        // The loading indicator stays up for the whole block, including the resend
                        // confirmation and the post-login setup, and is disposed even on
                        // exceptions.
                        using (UserDialogs.Instance.Loading(TranslateExtensions.GetTranslation("LoadingLoginUser")))
                        {
                            var result = await _identityService.AuthenticateAsync(EmailAddress.Value, Password.Value, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                            // A null UserMessage is logged as an empty string.
                            _logService.LogMessage("User Authentication",
                            $"User {EmailAddress.Value} | Result: IsAuth: {result.IsAuthenticated} | AuthNotActivated: {result.AccountNotActivated}",
                            result.UserMessage ?? "",
                            logSeverity: LogSeverity.Information);

                            // This flag is checked before IsAuthenticated, so an unactivated
                            // account never reaches the login setup, whatever IsAuthenticated
                            // holds.
                            if (result.AccountNotActivated)
                            {
                                // ConfirmAsync returns true only for the resend button; cancelling
                                // leaves the user on the login page with no further action.
                                if (await UserDialogs.Instance.ConfirmAsync(
                                    result.UserMessage,
                                    TranslateExtensions.GetTranslation("ErrorLoginFailed"),
                                    TranslateExtensions.GetTranslation("ButtonResendActivationMail"),
                                    TranslateExtensions.GetTranslation("ButtonCancel")))
                                {
                                    // ResendActivationMail catches its own exceptions, so a
                                    // failure there does not reach the catch of this method.
                                    await ResendActivationMail();
                                }
                            }
                            else
                            {
                                if (result.IsAuthenticated)
                                {
                                    _firebaseAnalyticsService.SetUserId(result.McUserAppDto.UserId.ToString());
                                    // Local tables are emptied before the new user is stored.
                                    // Reversing these two steps would wipe the user that was just
                                    // added.
                                    await _repository.TruncateAllTablesAsync();
                                    await _userService.AddNewUserToApp(result.McUserAppDto);
                                    ((AppShell)Shell.Current).IsAuthenticated = true;
                                    ((AppShell)Shell.Current).McUser = await _identityService.GetLoggedInUserAsync();

                                    //Theme
                                    await SetThemeOnLogin();

                                    //LogoSettings
                                   ManageAppLogo();

                                    // The "//" prefix makes this an absolute route, so the login
                                    // pages are not left beneath the card-set page.
                                    await Shell.Current.GoToAsync("//CardSet/Learn/Private");
                                }
                                else
                                {
                                    await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorLoginFailed"), result.UserMessage);
                                }
                            }
                        }

                        // Returning here skips the no-connection toast after any of the three
                        // online outcomes.
                        return;
                    }

                    // Reached only when validation passed but IsConnected returned false.
                    _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
                }
            }
            catch (Exception ex)
            {
                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"), TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                // The error is logged only after the error dialog's task completes, and the log
                // message names the email.
                _logService.LogException($"Auth for User: {EmailAddress.Value} failed", ex, LogSeverity.Error);
            }
        }

        /// <summary>
        /// Picks the flyout header from the shell's current user. With no user, or with any theme
        /// name other than "fenmetor", it sets the default header. For "fenmetor" it sets that
        /// theme's header, denies public card sets, and denies adding card sets unless the user has
        /// CreateCardSet or the Admin role. For example, CreateCardSet false with a non-admin role
        /// gives IsAddCardSetDenied true. Only that branch writes the deny flags; the other
        /// branches leave them unchanged.
        /// </summary>
        public static void ManageAppLogo()
        {
            try {
                var mcUser =((AppShell)Shell.Current).McUser;
                if (mcUser == null)
                {
                    Shell.Current.FlyoutHeader = new FlyoutHeader();
                }
                else if (mcUser.ThemeName == "fenmetor")
                {
                    Shell.Current.FlyoutHeader = new FlyoutHeaderFenmeTor();
                    ((AppShell)Shell.Current).IsPublicCardSetDenied = true;
                    ((AppShell)Shell.Current).IsAddCardSetDenied = !mcUser.CreateCardSet && mcUser.UserRole != (int) RoleType.Admin;
                }
                else
                {
                    Shell.Current.FlyoutHeader = new FlyoutHeader();
                }
            }
            catch (Exception)
            {
                // Any exception while choosing the header falls back to the default header.
                Shell.Current.FlyoutHeader = new FlyoutHeader();
            }
        }

        /// <summary>
        /// Starts from the OS-requested theme. If a stored AppTheme string exists, a value
        /// containing "Dark" maps to OSAppTheme.Dark, and any other non-null value, even an empty
        /// one, maps to Light. The chosen tenant theme is then persisted and applied.
        /// </summary>
        private async Task SetThemeOnLogin()
        {
            var appSettings = await _appSettingService.GetAppSettingAsync();
            var theme = ThemeHelper.ResolveTenantTheme(Device.PlatformServices.RequestedTheme);

            if (appSettings.AppTheme != null)
            {
                theme = ThemeHelper.ResolveTenantTheme(appSettings.AppTheme.Contains("Dark") ? OSAppTheme.Dark : OSAppTheme.Light);
            }

            await _appSettingService.SetAppTheme(theme.ToString(), true);
            ThemeHelper.SetAppTheme(theme);
        }

        /// <summary>
        /// Checks connectivity again because it runs after a user dialog. Errors are handled here
        /// and not passed back to LoginAsync.
        /// </summary>
        private async Task ResendActivationMail()
        {
            try
            {
                if (IsConnected())
                {
                    var result = await _identityService.ResendActivationMailAsync(EmailAddress.Value, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

                    if (result.ResendSuccess)
                    {
                        // As in the reset flow, a successful result may carry its own message,
                        // which replaces the translated success text.
                        var message = string.IsNullOrWhiteSpace(result.ResendErrorMessage)
                            ? Helpers.Resource.TranslateExtensions.GetTranslation("ResendActivationMailSuccessMessageDialog")
                            : result.ResendErrorMessage;
                        _logService.LogMessage("Resend activationMail success for " + EmailAddress.Value, string.Empty, string.Empty, logSeverity: LogSeverity.Information);
                        _dialogHelper.ShowToast(message, alertType: AlertType.Success);
                    }
                    else
                    {
                        // The failure text is used as a format string, with the email filling any
                        // {0} placeholder, and is shown as a warning toast.
                        _dialogHelper.ShowToast(string.Format(result.ResendErrorMessage, EmailAddress.Value), alertType: AlertType.Warning);
                    }
                }
                else
                {
                    _dialogHelper.ShowNoConnectionToast(TranslateExtensions.GetTranslation("ErrorConnectionMessage"));
                }
            }
            catch (Exception ex)
            {
                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"), TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                _logService.LogException($"Could not resent ActivationMail for User {EmailAddress.Value}", ex, LogSeverity.Error);
            }
        }

        /// <summary>
        /// Absolute routes under Login; the true argument animates the navigation.
        /// </summary>
        private async Task RegisterAsync() =>
            await Shell.Current.GoToAsync("//Login/Registration", true);

        private async Task ForgotPasswordAsync() =>
            await Shell.Current.GoToAsync("//Login/ForgotPassword", true);

        /// <summary>
        /// Both validators are stored in locals so that neither is skipped by &amp;&amp;
        /// short-circuiting.
        /// </summary>
        private bool ValidateLogin()
        {
            var isValidEmailAddress = ValidateEmailAddress();
            var isValidPassword = ValidatePassword();

            return isValidEmailAddress && isValidPassword;
        }

        private bool ValidatePassword() =>
            Password.Validate();

        private bool ValidateEmailAddress() =>
            EmailAddress.Validate();

        /// <summary>
        /// The password gets only a non-empty rule, while the email gets non-empty and email-format
        /// rules.
        /// </summary>
        private void AddValidations()
        {
            Password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Helpers.Resource.TranslateExtensions.GetTranslation("ErrorMissingEntry") });
            EmailAddress.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Helpers.Resource.TranslateExtensions.GetTranslation("ErrorMissingEntry") });
            EmailAddress.Validations.Add(new IsValidEmailAddressRule<string> { ValidationMessage = Helpers.Resource.TranslateExtensions.GetTranslation("ErrorInvalidEmailAddress") });
        }
    }
}
