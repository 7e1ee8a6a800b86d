/*
 * Picks and applies the app's colour theme. ResolveTenantTheme turns an OS light/dark setting and
 * the current shell user's tenant settings into a ThemeType, and SetAppTheme puts the matching
 * resource dictionary in place. ResolveTenantTheme also writes UserAppTheme and needs
 * Shell.Current to be an AppShell.
 */
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums.Settings;
using Zalravel.MemoCard.Themes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Helpers.Theme
{
    public static class ThemeHelper
    {
        /// <summary>
        /// Lower-case, because it is compared with a lower-cased ThemeName.
        /// </summary>
        private const string FenmeTor = "fenmetor";
        /// <summary>
        /// Returns false and changes nothing when MergedDictionaries is null. Otherwise it clears
        /// every merged dictionary, not only an earlier theme, and adds exactly one; System and any
        /// unlisted value get the MemoCard light theme.
        /// </summary>
        public static bool SetAppTheme(ThemeType selectedTheme)
        {
            var mergedDictionary = Application.Current.Resources.MergedDictionaries;
            if (mergedDictionary == null)
            {
                return false;
            }

            mergedDictionary.Clear();
            switch (selectedTheme)
            {
                case ThemeType.Dark:
                    mergedDictionary.Add(new MemoCardDarkTheme());
                    break;
                case ThemeType.Light:
                    mergedDictionary.Add(new MemoCardLightTheme());
                    break;
                case ThemeType.FenmeTorLight:
                    mergedDictionary.Add(new FenmeTorLightTheme());
                    break;
                case ThemeType.FenmeTorDark:
                    mergedDictionary.Add(new FenmeTorDarkTheme());
                    break;
                case ThemeType.System:
                default:
                    mergedDictionary.Add(new MemoCardLightTheme());
                    break;
            }
            return true;
        }
        /// <summary>
        /// For example, a user whose tenant ThemeName is "FenmeTor", with osAppTheme Unspecified
        /// and RequestedTheme Dark, gets FenmeTorDark. The same user with osAppTheme Light gets
        /// FenmeTorLight, whatever RequestedTheme is.
        /// </summary>
        public static ThemeType ResolveTenantTheme(OSAppTheme osAppTheme)
        {
            McUser tenantSetting = ((AppShell)Shell.Current).McUser;

            // UserAppTheme is set before any branch runs, so it takes the passed value even when
            // that is Unspecified.
            Application.Current.UserAppTheme = osAppTheme;
            // With no user or a blank tenant name, Unspecified maps straight to Light, and
            // RequestedTheme is not checked here, unlike in the tenant branches below.
            if (tenantSetting == null || string.IsNullOrWhiteSpace(tenantSetting.TenantName))
            {
                switch (osAppTheme)
                {
                    case OSAppTheme.Dark:
                        return ThemeType.Dark;
                    case OSAppTheme.Unspecified:
                    case OSAppTheme.Light:
                    default:
                        return ThemeType.Light;
                }
            }

            // ThemeName is compared case-insensitively, e.g. "FenmeTor" matches; a null
            // ThemeName with a tenant name set throws here.
            if (tenantSetting.ThemeName.ToLower() == FenmeTor)
            {
                // An explicit Dark or Light setting wins; only Unspecified asks the platform's
                // RequestedTheme, and Light is the final default.
                switch (osAppTheme)
                {
                    case OSAppTheme.Dark:
                        return ThemeType.FenmeTorDark;
                    case OSAppTheme.Light:
                        return ThemeType.FenmeTorLight;
                    case OSAppTheme.Unspecified:
                    default:
                        switch (Application.Current.RequestedTheme)
                        {
                            case OSAppTheme.Dark:
                                return ThemeType.FenmeTorDark;
                            case OSAppTheme.Light:
                                return ThemeType.FenmeTorLight;
                            case OSAppTheme.Unspecified:
                            default:
                                return ThemeType.FenmeTorLight;
                        }
                }
            }
            else
            {
                // Any other non-null ThemeName, the empty string included, uses the MemoCard
                // themes with the same fallback through RequestedTheme.
                switch (osAppTheme)
                {
                    case OSAppTheme.Dark:
                        return ThemeType.Dark;
                    case OSAppTheme.Light:
                        return ThemeType.Light;
                    case OSAppTheme.Unspecified:
                    default:
                        switch (Application.Current.RequestedTheme)
                        {
                            case OSAppTheme.Dark:
                                return ThemeType.Dark;
                            case OSAppTheme.Light:
                                return ThemeType.Light;
                            case OSAppTheme.Unspecified:
                            default:
                                return ThemeType.Light;
                        }
                }
            }
        }
    }
}
