/*
 * Signs the user out as soon as the sign-out page appears. The identity service is called first,
 * then the Shell's authentication flags and user are reset, the app theme is set back to the
 * device's light or dark theme and saved in the app settings, the flyout header is rebuilt, stored
 * preferences are cleared and the app moves to the login route. Every step runs inside one try
 * block, so a failure stops the steps that follow it and is only logged.
 */
using System;
using Acr.UserDialogs;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Settings;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Theme;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.Views.Header;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Account
{
    public class SignOutViewModel : BaseViewModel
    {
        #region Properties

        #region Services

        private readonly IIdentityService _identityService;
        private readonly ILogService _logService;
        private readonly IAppSettingService _appSettingService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;


        #endregion

        #endregion

        #region Constructor

        public SignOutViewModel(IIdentityService identityService,
            ILogService logService,
            IAppSettingService appSettingService,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _identityService = identityService;
            _logService = logService;
            _appSettingService = appSettingService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }
        #endregion

        /// <summary>
        /// An async void handler cannot be awaited by its caller, so exceptions are caught and
        /// logged here rather than passed on.
        /// </summary>
        public async void OnAppearing()
        {
            try
            {
                _firebaseAnalyticsService.SetCurrentScreen("SignOutPage", ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
                using (var loadingDialog = UserDialogs.Instance.Loading(nameof(Translation.LoadingSignOutUser).GetTranslation()))
                {
                    // Sign-out comes first; if it throws, the Shell state, theme and preferences
                    // are left untouched.
                    await _identityService.SignOutAsync();
                    ((AppShell) Shell.Current).IsAuthenticated = false;
                    ((AppShell) Shell.Current).IsPublicCardSetDenied = false;
                    ((AppShell) Shell.Current).IsAddCardSetDenied = false;
                    ((AppShell) Shell.Current).McUser = null;
                    // The theme is applied at once and then saved, so the stored setting matches
                    // the device theme as well.
                    ThemeHelper.SetAppTheme(Device.PlatformServices.RequestedTheme == OSAppTheme.Dark
                        ? ThemeType.DarkTheme
                        : ThemeType.LightTheme);

                    var appSetting = await _appSettingService.GetAppSettingAsync();
                    appSetting.AppTheme = Device.PlatformServices.RequestedTheme == OSAppTheme.Dark
                        ? ThemeType.DarkTheme.ToString()
                        : ThemeType.LightTheme.ToString();
                    await _appSettingService.UpsertAppSetting(appSetting);
                    // A new header instance is built now that McUser has been cleared.
                    Shell.Current.FlyoutHeader = new FlyoutHeader();
                    // Removes every key stored through Xamarin.Essentials Preferences for the app.
                    Preferences.Clear();
                    await Shell.Current.GoToAsync("//Login");
                }
            }
            catch (Exception e)
            {
                _logService.LogException("Could not sign Out user", e);
            }
        }
    }
}
