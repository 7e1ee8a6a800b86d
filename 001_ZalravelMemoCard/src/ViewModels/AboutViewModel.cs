/*
 * Backs the About screen. When the page appears, it logs the screen view to Firebase Analytics
 * with the current user id. It then loads the app settings and shows a logo only when the theme
 * matches. A command opens a link with its language placeholder filled in. OpenTerms reads the
 * AppSettings loaded in OnAppearing, so until that load succeeds every link falls back to English.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        private AppSetting _appSettings;
        private bool _isFenmeTorLogoVisible;
        private readonly IAppSettingService _appSettingService;
        private readonly ILogService _logService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        public AppSetting AppSettings
        {
            get => _appSettings;
            set
            {
                _appSettings = value;
                RaisePropertyChanged(() => AppSettings);
            }
        }

        public bool IsFenmeTorLogoVisible
        {
            get => _isFenmeTorLogoVisible;
            set
            {
                _isFenmeTorLogoVisible = value;
                RaisePropertyChanged(() => IsFenmeTorLogoVisible);
            }
        }

        public AboutViewModel(IAppSettingService appSettingService, ILogService logService, 
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _appSettingService = appSettingService;
            _logService = logService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        /// <summary>
        /// Because this is async void, the catch below is the only handler for its exceptions.
        /// These include a failed cast of Shell.Current, a settings load that throws, or null
        /// settings, and any failure leaves the previous AppSettings and logo flag in place.
        /// </summary>
        public async void OnAppearing()
        {
            try
            {
                // With no signed-in user, the null-conditional gives null, and the empty Guid
                // string is sent as the user id.
                _firebaseAnalyticsService.SetCurrentScreen("AboutPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? System.Guid.Empty.ToString());

                AppSettings = await _appSettingService.GetAppSettingAsync();
                // Case-sensitive substring match, so any theme name containing "FenmeTor"
                // shows the logo.
                if (!string.IsNullOrWhiteSpace(AppSettings.AppTheme) && AppSettings.AppTheme.Contains("FenmeTor"))
                {
                    IsFenmeTorLogoVisible = true;
                }
                else
                {
                    IsFenmeTorLogoVisible = false;
                }
            }
            catch (System.Exception e)
            {
                _logService.LogException("Could not get appSettings in AboutViewModel", e);
            }
        }

        /// <summary>
        /// A new command object is built on every read of this property.
        /// </summary>
        public IAsyncCommand<string> ClickCommand => new AsyncCommand<string>(OpenTerms);

        private async Task OpenTerms(string url)
        {
            // For example, with PreferredLanguage "de", "/{language}/terms" becomes "/de/terms".
            // With settings not yet loaded or a blank language, it becomes "/en/terms".
            if (!string.IsNullOrWhiteSpace(AppSettings?.PreferredLanguage)) 
            {
                // The browser task is discarded rather than awaited, so this method completes
                // before the browser opens.
                _ = Browser.OpenAsync(url.Replace("{language}", AppSettings.PreferredLanguage));
            }
            else
            {
                _ = Browser.OpenAsync(url.Replace("{language}", "en"));
            }
        }
    }

}
