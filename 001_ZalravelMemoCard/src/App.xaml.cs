/*
 * Starts the app by building the service container from a lazily created database connection and
 * the runtime platform, then showing the shell with the identity service. On start and on resume,
 * it loads the stored app setting. A missing preferred language is filled from the device culture;
 * an existing one is applied. The setting is then saved, and the theme is applied on the main
 * thread. An Auto theme is resolved from the system theme and stored. Last, the flyout header and
 * card-set permissions are chosen from the current shell user.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Settings;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.DataAccess;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Theme;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace Zalravel.MemoCard
{
    /// <summary>
    /// The application entry point.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        private static MemoCardDatabase _database;

        private static MemoCardDatabase Database
        {
            // Creates the database on first access and reuses the same instance for every later
            // access.
            get => _database ??= new MemoCardDatabase();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            ServiceCollectionExtension.InitServiceCollection(Database.SqLiteConnection, Device.RuntimePlatform);
            InitializeComponent();
            MainPage = new AppShell(Container.Current.Services.GetRequiredService<IIdentityService>());
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Blocks OnStart until the settings are loaded and saved, running the async work on a
            // thread-pool thread. The theme work it posts to the main thread runs later.
            var _ = Task.Run(async () =>
            {
                return await SetUserProfileSettings();
            }).Result;
        }

        protected override void OnSleep()
        {
            base.OnSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Repeats the start-up settings pass on resume, so an Auto theme is resolved again
            // from the current system theme.
            var _ = Task.Run(async () =>
            {
                return await SetUserProfileSettings();
            }).Result;
        }

        /// <summary>
        /// Sets the user profile settings.
        /// </summary>
        private async Task<bool> SetUserProfileSettings()
        {
            var appSettingService = Container.Current.Services.GetRequiredService<IAppSettingService>();
            var appSetting = await appSettingService.GetAppSettingAsync();

            if (appSetting.PreferredLanguage is null)
            {
                var ci = CultureInfo.CurrentCulture;
                // Keeps only supported languages: a culture of de-CH gives "de", and es-ES falls
                // back to "en". This branch only stores the language; the culture is set from it
                // on a later pass, when the value is no longer null.
                appSetting.PreferredLanguage = ci.TwoLetterISOLanguageName switch
                {
                    "en" or "de" or "fr" or "it" => ci.TwoLetterISOLanguageName,
                    _ => "en",
                };
            }
            else
            {
                LocalizationResourceManager.Instance.SetCulture(CultureInfo.GetCultureInfo(appSetting.PreferredLanguage));
            }

            // Written before the theme below, so the theme saved there is not overwritten by this
            // older setting.
            await appSettingService.UpsertAppSetting(appSetting);

            var theme = EnumHelper.ToEnum(appSetting.AppTheme, ThemeType.Auto);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (theme == ThemeType.Auto)
                {
                    var systemTheme = ThemeHelper.ResolveTenantTheme(Device.PlatformServices.RequestedTheme);
                    // Blocks the main thread until the resolved system theme is stored with the
                    // flag true. The returned setting replaces the local copy.
                    appSetting = Task.Run(() =>
                    {
                        return appSettingService.SetAppTheme(systemTheme.ToString(), true);
                    }).Result;
                    ThemeHelper.SetAppTheme(systemTheme);
                }
                else
                {
                    ThemeHelper.SetAppTheme(theme);
                }
                // Runs after the theme is applied and on the main thread, because it replaces
                // Shell UI.
                ManageAppLogo();
            });

            return true;
        }

        /// <summary>
        /// Manages the application logo.
        /// </summary>
        public void ManageAppLogo()
        {
            try
            {
                var mcUser = ((AppShell)Shell.Current).McUser;

                // Without a user, the default header is shown and the permission flags are left as
                // they are.
                if (mcUser == null)
                {
                    Shell.Current.FlyoutHeader = new Views.Header.FlyoutHeader();
                }
                else if (mcUser.ThemeName == "fenmetor")
                {
                    // For this theme, public card sets are always denied. Adding is denied only
                    // when the user lacks CreateCardSet and is not Admin; for example,
                    // CreateCardSet false with an Admin role gives true && false, so adding is
                    // allowed.
                    Shell.Current.FlyoutHeader = new Views.Header.FlyoutHeaderFenmeTor();
                    ((AppShell)Shell.Current).IsPublicCardSetDenied = true;
                    ((AppShell)Shell.Current).IsAddCardSetDenied = !mcUser.CreateCardSet && !(mcUser.UserRole == (int)RoleType.Admin);
                }
                else
                {
                    Shell.Current.FlyoutHeader = new Views.Header.FlyoutHeader();
                }
            }
            catch (Exception)
            {
                // Any failure, such as Shell.Current not being an AppShell, falls back to the
                // default header.
                Shell.Current.FlyoutHeader = new Views.Header.FlyoutHeader();
            }
        }
    }
}
