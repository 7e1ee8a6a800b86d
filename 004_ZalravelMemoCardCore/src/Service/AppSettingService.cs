/*
 * Reads and writes the app's stored settings record through the repository, converting between the
 * stored AppSettings row and the AppSetting model with ToAppSetting and ToAppSettings. Every
 * method loads the record with a match-all predicate and writes it back with InsertOrReplaceAsync,
 * so each call works on whichever record the repository returns. GetAppSettingAsync and
 * SetAppTheme create and save a default record when none is stored. The two sort setters expect a
 * record to exist already.
 */
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Extensions;

namespace Zalravel.MemoCard.Core.Service
{ 
    public class AppSettingService : IAppSettingService
    {
        private readonly IMcRepository _repository;

        public AppSettingService(IMcRepository repository)
        {
            _repository = repository;
        }

        public async Task<AppSetting> GetAppSettingAsync()
        {
            var local = await _repository.GetAsync<AppSettings>(x => true);

            if (local != null)
            {
                return local.ToAppSetting();
            }
            else
            {
                // These are the defaults for a first run: alphabetical sort on, newest sort off,
                // no theme and system color theme off. Saving them here means later reads find a
                // record.
                var appSettings = new AppSettings { IsAlphabeticalSort = true, IsNewestSort = false, AppTheme = null, IsSystemColorTheme = false};
                await _repository.InsertOrReplaceAsync<AppSettings>(appSettings);
                return appSettings.ToAppSetting();
            }
        }

        public async Task UpsertAppSetting(AppSetting appSetting)
        {
            // The model is converted to a table row and replaces the stored record as a whole, so
            // every field in appSetting is written, not just the changed ones.
            await _repository.InsertOrReplaceAsync<AppSettings>(appSetting.ToAppSettings());
        }

        public async Task<AppSetting> SetAppTheme(string appThemeName, bool isSystemColorTheme)
        {
            AppSettings currentAppSettings =
                await _repository.GetAsync<AppSettings>(x => true);

            if (currentAppSettings != null)
            {
                // Only the theme fields change here; the stored sort flags are kept as they are.
                currentAppSettings.AppTheme = appThemeName;
                currentAppSettings.IsSystemColorTheme = isSystemColorTheme;
            }
            else
            {
                currentAppSettings = new AppSettings
                {
                    IsAlphabeticalSort = true,
                    IsNewestSort = false,
                    AppTheme = appThemeName,
                    IsSystemColorTheme = isSystemColorTheme
                };
            }

            await _repository.InsertOrReplaceAsync<AppSettings>(currentAppSettings);
            

            return currentAppSettings.ToAppSetting();
        }

        public async Task<AppSetting> SetAlphabeticalSortAsync(bool value)
        {
            AppSettings currentAppSettings =
                await _repository.GetAsync<AppSettings>(x => true);

            // The two sort flags are kept as opposites: passing true gives alphabetical on and
            // newest off, and passing false gives the reverse.
            currentAppSettings.IsAlphabeticalSort = value;
            currentAppSettings.IsNewestSort = !value;

            await _repository.InsertOrReplaceAsync<AppSettings>(currentAppSettings);

            return currentAppSettings.ToAppSetting();
        }

        public async Task<AppSetting> SetNewestSortAsync(bool value)
        {
            AppSettings currentAppSettings =
                await _repository.GetAsync<AppSettings>(x => true);

            // This mirrors SetAlphabeticalSortAsync: true gives newest on and alphabetical off.
            currentAppSettings.IsNewestSort = value;
            currentAppSettings.IsAlphabeticalSort = !value;

            await _repository.InsertOrReplaceAsync<AppSettings>(currentAppSettings);

            return currentAppSettings.ToAppSetting();
        }
    }
}
