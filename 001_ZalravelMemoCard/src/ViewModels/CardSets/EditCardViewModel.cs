/*
 * Drives a card editor page that is shown as a local HTML file and saves the card JSON that page
 * sends back. OnAppearing loads the app settings and picks the editor file from their theme and
 * preferred language. SaveCard needs a connection. It parses the JSON, sends it to the card
 * service for the signed-in user and reports the result as a toast or an error dialog.
 */
namespace Zalravel.MemoCard.ViewModels.CardSets
{
    using System;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using MemoCard.Contracts.DataTable;
    using MemoCard.Contracts.Models;
    using MemoCard.Contracts.Models.CardModel;
    using MemoCard.Contracts.Services;
    using MemoCard.Helpers.Dialog;
    using MemoCard.Helpers.Language;
    using MemoCard.ViewModels.Base;
    using Newtonsoft.Json;
    using Xamarin.Forms;
    using static MemoCard.Helpers.Resource.TranslateExtensions;

    public class EditCardViewModel : BaseViewModel
    {
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly ICardService _cardService;
        private readonly IAppSettingService _appSettingService;
        private readonly ILanguageHelpers _languageHelpers;

        /// <summary>
        /// The name of the editor HTML file the page loads. It is set only in OnAppearing.
        /// </summary>
        private string _htmlFile;
        public string HtmlFile
        {
            get { return _htmlFile; }
            set
            {
                _htmlFile = value;
                RaisePropertyChanged(() => HtmlFile);
            }
        }

        private McUser _mcUser;
        private McUser McUser
        {
            get { return _mcUser; }
            set
            {
                _mcUser = value;
                RaisePropertyChanged(() => McUser);
            }
        }

        private AppSetting _appSetting;
        private AppSetting AppSetting
        {
            get { return _appSetting; }
            set
            {
                _appSetting = value;
                RaisePropertyChanged(() => AppSetting);
            }
        }
        public EditCardViewModel(IDialogHelper dialogHelper,
                                 ILogService logService,
                                 ICardService cardService,
                                 IAppSettingService appSettingService,
                                 ILanguageHelpers languageHelpers)
        {
            _dialogHelper = dialogHelper;
            _logService = logService;
            _cardService = cardService;
            _appSettingService = appSettingService;
            _languageHelpers = languageHelpers;
            // The user is read once, at construction, so SaveCard uses whoever was signed in when
            // this view model was made.
            McUser = ((AppShell)Shell.Current).McUser;
        }
        /// <summary>
        /// The settings must be loaded before SelectCardEditorPage runs, because it reads
        /// AppSetting.
        /// </summary>
        public async Task OnAppearing()
        {
            AppSetting = await _appSettingService.GetAppSettingAsync();
            HtmlFile = SelectCardEditorPage();
        }
        /// <summary>
        /// The strings are not interpolated, so Replace fills the placeholder. For example, the
        /// theme "Dark" lowercases to "dark", and if the checked language is "en" the result is
        /// "McCardEditorDark_en.html".
        /// </summary>
        private string SelectCardEditorPage()
        {
            var language = _languageHelpers.ValidateSupportedLanguage(AppSetting.PreferredLanguage);
            return (AppSetting.AppTheme.ToLower().Contains("dark")
                ? "McCardEditorDark_{language}.html"
                : "McCardEditor_{language}.html").Replace("{language}", language);
        }
        /// <summary>
        /// Returns true only when online and the upsert reports success. Offline, a failed upsert
        /// and any exception all return false, each with its own message.
        /// </summary>
        public async Task<bool> SaveCard(string editCardJson)
        {
            try
            {
                if (IsConnected())
                {
                    // The loading dialog is disposed when the using block exits, also on return or
                    // exception, so it never stays on screen.
                    using (UserDialogs.Instance.Loading(GetTranslation("SaveCardOnProgress")))
                    {
                        var card = JsonConvert.DeserializeObject<EditCard>(editCardJson);
                        var success = await _cardService.UpsertCardAsync(McUser.UserId, card);

                        if (!success)
                        {
                            await _dialogHelper.ShowGeneralError(GetTranslation("ErrorTitle"), GetTranslation("ErrorGeneralMessage"));
                        }
                        else
                        {
                            _dialogHelper.ShowToast(GetTranslation("SavedCard"), ToastPosition.Top, Contracts.Enums.AlertType.Success);
                        }

                        return success;
                    }
                }

                // Reached only when IsConnected is false.
                _dialogHelper.ShowNoConnectionToast(GetTranslation("ErrorConnectionMessage"));
                return false;
            }
            catch (Exception ex)
            {
                // The raw card JSON is written into the log message.
                await _dialogHelper.ShowGeneralError(GetTranslation("ErrorTitle"), GetTranslation("ErrorGeneralMessage"));
                _logService.LogException($"Could not save card {editCardJson} from app for UserId {McUser.UserId}",
                                        ex,
                                        Contracts.Enums.LogSeverity.Error);
                return false;
            }
        }
    }
}
