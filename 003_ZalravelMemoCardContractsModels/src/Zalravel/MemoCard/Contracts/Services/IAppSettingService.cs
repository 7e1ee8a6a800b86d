/*
 * Reads and writes the app settings, including the theme and the two sort choices; each Set method
 * returns an AppSetting, while UpsertAppSetting returns only a Task.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface IAppSettingService
    {
        Task<AppSetting> GetAppSettingAsync();
        Task UpsertAppSetting(AppSetting appSetting);
        Task<AppSetting> SetAppTheme(string appThemeName, bool isSystemColorTheme);
        Task<AppSetting> SetAlphabeticalSortAsync(bool value);
        Task<AppSetting> SetNewestSortAsync(bool value);
    }
}
