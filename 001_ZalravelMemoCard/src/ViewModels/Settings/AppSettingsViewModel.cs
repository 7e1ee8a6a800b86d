/*
 * Backs the app settings screen by loading the stored settings and turning them into theme flags,
 * a theme index and a selectable language list. OnAppearing must run before the language and theme
 * commands, because they read and change the AppSetting it loads. A language change applies the
 * culture first, then saves it, then rebuilds the list. A theme change saves it through the
 * settings service, then applies it. The remaining commands open external pages in the system's
 * preferred browser.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Settings;
using Zalravel.MemoCard.Contracts.Exceptions;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.Setting.App;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Theme;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Settings
{
    /// <summary>
    /// Every failure inside the language and theme handlers is caught and logged, so the screen
    /// keeps its previous state.
    /// </summary>
    public class AppSettingsViewModel : BaseViewModel
    {
        private readonly ILogService _logService;
        private readonly IAppSettingService _appSettingService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        private ObservableCollection<Language> _languages;
        private Language _selectedLanguage;
        /// <summary>
        /// Holds the settings object that is read and changed by the theme and language handlers,
        /// replaced after each theme save.
        /// </summary>
        private AppSetting _appSetting;
       
        public AppSetting AppSetting
        {
            get => _appSetting;
            set { _appSetting = value; RaisePropertyChanged(() => AppSetting); }
        }

        public AppSettingsViewModel(
            ILogService logService,
            IAppSettingService appSettingService,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _logService = logService;
            _appSettingService = appSettingService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        public bool ThemeDark
        {
            get => _themeDark;
            set { _themeDark = value; RaisePropertyChanged(() => ThemeDark); }
        }

        public bool ThemeLight
        {
            get => _themeLight;
            set { _themeLight = value; RaisePropertyChanged(() => ThemeLight); }
        }

        public bool ThemeSystem
        {
            get => _themeSystem;
            set { _themeSystem = value; RaisePropertyChanged(() => ThemeSystem); }
        }

        /// <summary>
        /// Theme index used by the theme command: 0 follows the device theme, 1 is light and 2 is
        /// dark.
        /// </summary>
        private int _selectedTheme;
        private bool _themeDark;
        private bool _themeLight;
        private bool _themeSystem;

        private int SelectedTheme
        {
            get => _selectedTheme;
            set { _selectedTheme = value; RaisePropertyChanged(() => SelectedTheme); }
        }

        public ObservableCollection<Language> Languages
        {
            get => _languages;
            set { _languages = value; RaisePropertyChanged(() => Languages); }
        }

        public Language SelectedLanguage
        {
            get => _selectedLanguage;
            set { _selectedLanguage = value; RaisePropertyChanged(() => SelectedLanguage); }
        }

        public IAsyncCommand ExecuteChangeLanguageCommand => new AsyncCommand(ChangeLanguage);
        /// <summary>
        /// The command parameter is the theme index described on SelectedTheme.
        /// </summary>
        public IAsyncCommand<int> ExecuteChangeTheme => new AsyncCommand<int>(ChangeTheme);

        public async Task OnAppearing()
        {
            // Falls back to an empty Guid string when no user is signed in.
            _firebaseAnalyticsService.SetCurrentScreen("AppSettingsPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            AppSetting = await _appSettingService.GetAppSettingAsync();

            ThemeSystem = AppSetting.IsSystemColorTheme;
            // Theme names are matched by lower-cased substring, so a name like "TenantDark" still
            // sets the dark flag.
            ThemeDark = !AppSetting.IsSystemColorTheme && AppSetting.AppTheme.ToLower().Contains("dark");
            ThemeLight = !AppSetting.IsSystemColorTheme && AppSetting.AppTheme.ToLower().Contains("light");
            // Any stored non-system theme whose name lacks "light" maps to index 2, for example
            // "dark" gives 2 and "light" gives 1.
            SelectedTheme = !AppSetting.IsSystemColorTheme ? AppSetting.AppTheme.ToLower().Contains("light") ? 1 : 2 : 0;

            await LoadLanguage();
        }

        /// <summary>
        /// Reads SelectedLanguage, so a null selection or a null AppSetting raises an exception
        /// that is logged here.
        /// </summary>
        private async Task ChangeLanguage()
        {
            try
            {
                var culture = CultureInfo.GetCultureInfo(SelectedLanguage.CI);
                // The culture is applied before saving, so the running app changes language even
                // if the save below fails.
                LocalizationResourceManager.Instance.SetCulture(culture);

                AppSetting.PreferredLanguage = SelectedLanguage.CI;
                await _appSettingService.UpsertAppSetting(AppSetting);

                // Reload Languages with new Language
                await LoadLanguage();
            }
            catch (Exception e)
            {
                _logService.LogException($"Could not change language for userid: {((AppShell)Xamarin.Forms.Shell.Current).McUser?.UserId}", e);
            }
        }

        private async Task LoadLanguage()
        {
            try
            {
                // The list is recreated on every call so GetTranslation picks up the current
                // culture.
                Languages = new ObservableCollection<Language>
                {
                    new Language("German".GetTranslation(), "de"),
                    new Language("English".GetTranslation(), "en"),
                    new Language("French".GetTranslation(), "fr"),
                    new Language("Italian".GetTranslation(), "it"),
                };

                // Only a missing preference is filled in; an existing one is kept as stored.
                if (AppSetting.PreferredLanguage == null)
                {
                    var systemLanguage = CultureInfo.CurrentCulture;
                    // Only the four listed codes are kept; any other system language falls back to
                    // English, for example a Spanish device giving "es" yields "en".
                    AppSetting.PreferredLanguage = systemLanguage.TwoLetterISOLanguageName switch
                    {
                        "en" => systemLanguage.TwoLetterISOLanguageName,
                        "de" => systemLanguage.TwoLetterISOLanguageName,
                        "fr" => systemLanguage.TwoLetterISOLanguageName,
                        "it" => systemLanguage.TwoLetterISOLanguageName,
                        _ => "en"
                    };

                    // The derived default is saved right away so later loads read it from the
                    // stored settings.
                    await _appSettingService.UpsertAppSetting(AppSetting);
                }

                // Single throws when the stored code matches none or more than one entry, which
                // the catch below logs, leaving the previous selection unchanged.
                SelectedLanguage = Languages.Single(x => x.CI == AppSetting.PreferredLanguage);
            }
            catch (Exception e)
            {
                _logService.LogException("Could not load language for Userid", e);
            }
        }

        private async Task ChangeTheme(int selectedTheme)
        {
            try
            {
                // Choosing the theme that is already active does nothing, which avoids a redundant
                // save and reapply.
                if (SelectedTheme == selectedTheme) return;

                switch (selectedTheme)
                {
                    case 0:
                        // Resolves the device's current light or dark preference into the app's
                        // own theme type.
                        ThemeType systemTheme = ThemeHelper.ResolveTenantTheme(Device.PlatformServices.RequestedTheme);
                        // The true flag stores that the theme follows the device, and the returned
                        // settings replace the local copy.
                        AppSetting = await _appSettingService.SetAppTheme(systemTheme.ToString(), true);
                        ThemeHelper.SetAppTheme(systemTheme);
                        SelectedTheme = 0;
                        break;
                    case 1:
                        // The light and dark cases store false so the choice stays fixed
                        // regardless of the device theme.
                        ThemeType lightTheme = ThemeHelper.ResolveTenantTheme(OSAppTheme.Light);
                        AppSetting = await _appSettingService.SetAppTheme(lightTheme.ToString(), false);
                        ThemeHelper.SetAppTheme(lightTheme);
                        SelectedTheme = 1;
                        break;
                    case 2:
                        ThemeType darkTheme = ThemeHelper.ResolveTenantTheme(OSAppTheme.Dark);
                        AppSetting = await _appSettingService.SetAppTheme(darkTheme.ToString(), false);
                        ThemeHelper.SetAppTheme(darkTheme);
                        SelectedTheme = 2;
                        break;
                    // Indexes other than 0, 1 and 2 are ignored without saving or changing the
                    // theme.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                _logService.LogException("Could not change theme for Userid", e);
            }
        }

        /// <summary>
        /// allowsMultipleExecutions false keeps repeated taps from opening several browser pages
        /// while one launch is pending.
        /// </summary>
        public IAsyncCommand InstagramCommand => new AsyncCommand(InstagramCommandClicked, allowsMultipleExecutions: false);

        private async Task InstagramCommandClicked()
        {
            await Browser.OpenAsync(new Uri("https://www.instagram.com/example-account/"), BrowserLaunchMode.SystemPreferred);
        }

        public Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand FacebookCommand => new AsyncCommand(FacebookCommandClicked, allowsMultipleExecutions: false);

        private async Task FacebookCommandClicked()
        {
            await Browser.OpenAsync(new Uri("https://www.facebook.com/example-page/"), BrowserLaunchMode.SystemPreferred);
        }

        public Xamarin.CommunityToolkit.ObjectModel.IAsyncCommand WebCommand => new AsyncCommand(WebCommandClicked, allowsMultipleExecutions: false);

        private async Task WebCommandClicked()
        {
            await Browser.OpenAsync(new Uri("https://www.flashcards.example/"), BrowserLaunchMode.SystemPreferred);
        }
    }
}
