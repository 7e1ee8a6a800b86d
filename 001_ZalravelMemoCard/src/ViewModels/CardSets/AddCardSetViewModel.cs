/*
 * Prepares the add-card-set screen. The constructor fills the language list and the main category
 * list once. OnAppearing runs on each visit: it reports the screen, refreshes the login state,
 * resets the edit state and awaits the folder load. Loading, saving and the shared properties live
 * in CardSetBase, which also gets the analytics service. This class keeps its own reference only
 * to report the screen name.
 */
using System;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Category;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Language;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.CardSets
{
    public class AddCardSetViewModel : CardSetBase
    {
        #region Fields

        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion

        #region Constructor

        public AddCardSetViewModel(
            IFolderService folderService,
            ICardSetService cardSetService,
            ILogService logService,
            IDialogHelper dialogHelper,
            ILanguageHelpers languageHelpers,
            ICategoryHelpers categoryHelpers,
            IFirebaseAnalyticsService firebaseAnalyticsService) :
            base(dialogHelper, logService, cardSetService, folderService, firebaseAnalyticsService)
        {
            _firebaseAnalyticsService = firebaseAnalyticsService;

            LanguageTypes = languageHelpers.InitLanguages();
            CategoryType = categoryHelpers.InitMainCategories();
        }

        #endregion

        #region OnAppearing

        public async Task OnAppearing()
        {
            // The user id falls back to Guid.Empty when McUser is null, so the screen report works
            // without a signed-in user.
            _firebaseAnalyticsService.SetCurrentScreen(
                "AddCardSetPage",
                ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            IsAuthenticated = IsAuthenticatedState();

            // A new ModifyCardSet on every appearance drops input left from an earlier visit
            // before the folders are loaded.
            ModifyCardSet = new ModifyCardSet();

            await LoadFolders();
        }

        #endregion
    }
}
