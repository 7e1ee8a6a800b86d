/*
 * Converts between the AppSetting record and the AppSettings model in both directions, copying the
 * same five fields: two sort flags, the theme, the system-colour flag and the preferred language.
 */
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class AppSettingsExtension
	{
		internal static AppSetting ToAppSetting(this AppSettings appSettings)
		{
			// The arguments are positional, so their order must match AppSetting's constructor. A
			// swap between same-typed flags would still compile.
			return new AppSetting(appSettings.IsAlphabeticalSort, appSettings.IsNewestSort, appSettings.AppTheme, appSettings.IsSystemColorTheme, appSettings.PreferredLanguage);
		}

		internal static AppSettings ToAppSettings(this AppSetting appSetting)
		{
			return new AppSettings
			{
				IsAlphabeticalSort = appSetting.IsAlphabeticalSort,
				IsSystemColorTheme = appSetting.IsSystemColorTheme,
				AppTheme = appSetting.AppTheme,
				IsNewestSort = appSetting.IsNewestSort,
				PreferredLanguage = appSetting.PreferredLanguage
			};
		}
	}
}
