/*
 * Backs the create and edit form for a card set. It holds the form state in a ModifyCardSet
 * object, exposes commands the view binds to for validation, category selection and the public
 * flag, and saves through the card set service. LoadFolders fills the folder list and preselects
 * its first entry. Saving checks connectivity and validation, then adds when the form has no
 * CardSetId yet and updates otherwise, logging an analytics event in both cases. After a
 * successful add, the stored id sends later saves down the update path and the page navigates to
 * the card editor for the new set.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.Category;
using Zalravel.MemoCard.Contracts.Models.Language;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Extensions;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.CardSets
{
    public class CardSetBase : BaseViewModel
    {
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly ICardSetService _cardSetService;
        private readonly IFolderService _folderService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        /// <summary>
        /// Category instance taken from CategoryType that matches the form's chosen main category;
        /// LoadSubCategory sets it.
        /// </summary>
        private MainCategory                   _selectedMainCategory;
        private ObservableCollection<MainCategory>  _categoryType;
        private McUser                         _mcUser;
        private ObservableCollection<CSFolder> _folders;
        private ObservableCollection<LanguageType> _languageTypes;
        /// <summary>
        /// Created eagerly so the validate commands and LoadFolders can read ModifyCardSet before
        /// anything assigns it.
        /// </summary>
        private ModifyCardSet _modifyCardSet = new ModifyCardSet();

        public CardSetBase(
            IDialogHelper dialogHelper,
            ILogService logService,
            ICardSetService cardSetService,
            IFolderService folderService,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _dialogHelper           = dialogHelper;
            _logService             = logService;
            _cardSetService         = cardSetService;
            _folderService          = folderService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
            // Requires Shell.Current to be an AppShell at construction; the user taken here
            // supplies the UserId for analytics events and service calls.
            McUser = ((AppShell) Shell.Current).McUser;
        }

        /// <summary>
        /// Each read of these command properties builds a new Command; the validate lambdas read
        /// ModifyCardSet only when run, so they act on whatever form object is assigned at that
        /// moment.
        /// </summary>
        public ICommand LoadSubCategoryCommand => new Command(LoadSubCategory);

        public ICommand ValidateCardSetNameCommand =>
            new Command(() => ModifyCardSet.ValidateCardSetName());

        public ICommand ValidateMainCategoryCommand =>
            new Command(() => ModifyCardSet.ValidateMainCategory());

        public ICommand ValidateSubCategoryCommand =>
            new Command(() => ModifyCardSet.ValidateSubCategory());

        public ICommand ValidateLanguageCommand =>
            new Command(() => ModifyCardSet.ValidateLanguage());

        public ICommand TogglePrivateCardSetCommand =>
            new Command<bool>(TogglePrivateCardSet);

        public IAsyncCommand SaveCardSetCommand =>
            new AsyncCommand(SaveCardSet);

        public ModifyCardSet ModifyCardSet
        {
            get => _modifyCardSet;
            set
            {
                _modifyCardSet = value;
                RaisePropertyChanged(() => ModifyCardSet);
            }
        }

        public MainCategory SelectedMainCategory
        {
            get => _selectedMainCategory;
            set
            {
                _selectedMainCategory = value;
                RaisePropertyChanged(() => SelectedMainCategory);
            }
        }

        public ObservableCollection<MainCategory> CategoryType
        {
            get => _categoryType;
            set
            {
                _categoryType = value;
                RaisePropertyChanged(() => CategoryType);
            }
        }

        public McUser McUser
        {
            get => _mcUser;
            set
            {
                _mcUser = value;
                RaisePropertyChanged(() => McUser);
            }
        }

        public ObservableCollection<CSFolder> Folders
        {
            get => _folders;
            set
            {
                _folders = value;
                RaisePropertyChanged(() => Folders);
            }
        }

        public ObservableCollection<LanguageType> LanguageTypes
        {
            get => _languageTypes;
            set
            {
                _languageTypes = value;
                RaisePropertyChanged(() => LanguageTypes);
            }
        }

        /// <summary>
        /// Lädt alle deine CardSet Foldern
        /// </summary>
        public async Task LoadFolders()
        {
            // Folders is first replaced by an empty collection, so bindings show an empty list
            // while the service call is awaited.
            Folders = new ObservableCollection<CSFolder>();
            // The translated label and the flag are passed to the folder service as they are; the
            // returned collection replaces the empty placeholder.
            Folders = await _folderService.LoadCardSetFolderAsync("FolderAllCardSets".GetTranslation(), true);
            // First() throws InvalidOperationException if the service returns no folders, and that
            // exception reaches the caller.
            ModifyCardSet.SelectedFolder = Folders.First();
        }

        /// <summary>
        /// Speichern des CardSet
        /// </summary>
        private async Task SaveCardSet()
        {
            // Connection is checked before validation, so an offline user sees only the connection
            // toast and no field errors.
            if (!IsConnected())
            {
                _dialogHelper.ShowNoConnectionToast("ErrorConnectionMessage".GetTranslation());
                return;
            }

            var newCardSet = false;
            // ValidateCardSetEntry judges the whole form; on false the method returns before the
            // loading dialog opens.
            if (!ModifyCardSet.ValidateCardSetEntry())
                return;

            // The loading dialog is disposed when the using block ends, before the navigation
            // below runs.
            using (UserDialogs.Instance.Loading("SaveCardSetOnProgress".GetTranslation()))
            {
                // A null CardSetId marks a card set that has never been stored; once an add
                // succeeds the id is set, and later saves take the update branch.
                if (ModifyCardSet.CardSetId == null)
                {
                    // The analytics event is logged before the service call, so it is recorded
                    // even if the add then fails.
                    _firebaseAnalyticsService.LogEvent(eventName: "added_new_cardSet",
                                                       paramName: "userId",
                                                       value: McUser.UserId.ToString());
                    newCardSet = true;
                    await SaveCardSetInternalAsync();
                }
                else
                {
                    _firebaseAnalyticsService.LogEvent(eventName: "updated_cardSet",
                                                       paramName: "userId",
                                                       value: McUser.UserId.ToString());
                    await UpdateCardSetInternalAsync();
                }
            }

            // This runs after the dialog is gone and reads the id assigned during the add; a
            // failed add leaves it null and stays on the page.
            if (newCardSet && ModifyCardSet.CardSetId != null)
            {
                await Shell.Current.GoToAsync($"TappedCardSetEdit?IsCardPageSelected=true" +
                                              $"&CardSetId={ModifyCardSet.CardSetId}");
            }
        }

        private async Task UpdateCardSetInternalAsync()
        {
            // The current UI culture is sent as a two-letter code, for example "de" for a German
            // UI; a false result is reported as a general error.
            var result = await _cardSetService.UpdateCardSetAsync(
                             ModifyCardSet.ToEditCardSet(),
                             McUser.UserId,
                             CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

            if (result)
            {
                _dialogHelper.ShowToast("ChangeSavedText".GetTranslation());
                return;
            }

            await _dialogHelper.ShowGeneralError("ErrorTitle".GetTranslation(),
                                                 "ErrorGeneralMessage".GetTranslation());
        }

        private async Task SaveCardSetInternalAsync()
        {
            // The service returns the new id or null; null is treated as failure and only shows an
            // alert.
            var cardSetId = await _cardSetService.AddNewCardSetAsync(
                                ModifyCardSet.ToEditCardSet(),
                                McUser.UserId,
                                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

            if (cardSetId != null)
            {
                // Storing the id here is what lets SaveCardSet navigate to the new card set and
                // what sends the next save to the update path.
                if (ModifyCardSet != null)
                    ModifyCardSet.CardSetId = cardSetId;
                _dialogHelper.ShowToast("AddedNewCardSet".GetTranslation());
                return;
            }

            await _dialogHelper.AlertAsync("ErrorTitle".GetTranslation(),
                                           "ErrorSaveNewCardSetFailed".GetTranslation());
        }

        /// <summary>
        /// Status PrivateCardSet ändern
        /// </summary>
        private void TogglePrivateCardSet(bool value)
        {
            try
            {
                // The bound bool is stored in IsPublic unchanged; any exception from the setter is
                // logged and swallowed.
                ModifyCardSet.IsPublic = value;
            }
            catch (Exception exception)
            {
                _logService.LogException("Could not Toggle CardSet Private / Public", exception);
            }
        }

        /// <summary>
        /// SubKategorie laden
        /// </summary>
        private void LoadSubCategory()
        {
            // Runs only when a main category is chosen. Single throws if CategoryType is null, has
            // no entry with that MainCategoryId, or has more than one. The matched instance from
            // CategoryType, not the form's own object, becomes SelectedMainCategory.
            if (ModifyCardSet.SelectedMainCategory != null)
                SelectedMainCategory
                    = CategoryType.Single(x => x.MainCategoryId == ModifyCardSet.SelectedMainCategory.MainCategoryId);
        }
    }
}
