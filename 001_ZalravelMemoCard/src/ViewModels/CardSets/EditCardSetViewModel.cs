/*
 * Loads an existing card set into an editable ModifyCardSet when the edit page appears.
 * OnAppearing logs the screen, loads the folder list, then builds the form model from the card set
 * whose id TappedCardSetEditViewModel saved in Preferences under "CardSetId". The language and
 * main category lists come from helpers in the constructor, and the saved set's ids are looked up
 * in them. Any failure is logged and shown as a general error dialog, and a failed load also sends
 * the user back to the private card set list.
 */
namespace Zalravel.MemoCard.ViewModels.CardSets
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using MemoCard.Contracts.DataTable;
    using MemoCard.Contracts.Models.Category;
    using MemoCard.Contracts.Models.Language;
    using MemoCard.Contracts.Services;
    using MemoCard.ViewModels.Base;
    using MemoCard.Extensions;
    using MemoCard.Helpers.Category;
    using MemoCard.Helpers.Language;
    using MemoCard.Helpers.Dialog;
    using MemoCard.Contracts.Services.Firebase;
    using static MemoCard.Helpers.Resource.TranslateExtensions;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class EditCardSetViewModel : CardSetBase
    {
        private readonly ILogService _logService;
        private readonly ICardSetService _cardSetService;
        private readonly IFolderService _folderService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        /// <summary>
        /// The services go to CardSetBase and are also kept here. The language and main category
        /// lists are filled once here, because PrepareModifyCardSet searches them.
        /// </summary>
        public EditCardSetViewModel(
            ICategoryHelpers categoryHelpers,
            ILanguageHelpers languageHelpers,
            IDialogHelper dialogHelper,
            ILogService logService,
            ICardSetService cardSetService,
            IFolderService folderService,
            IFirebaseAnalyticsService firebaseAnalyticsService) : base(
                dialogHelper,
                logService,
                cardSetService,
                folderService,
                firebaseAnalyticsService)
        {
             _logService = logService;
            _cardSetService = cardSetService;
            _folderService = folderService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            LanguageTypes = languageHelpers.InitLanguages();
            CategoryType = categoryHelpers.InitMainCategories();
        }
        /// <summary>
        /// LoadFolders must finish first: PrepareModifyCardSet resolves the set's folder from
        /// Folders, and with no folders the folder cannot be matched.
        /// </summary>
        public async Task OnAppearing()
        {
            try
            {
                // When no user is signed in, the empty Guid's text is sent as the user id.
                _firebaseAnalyticsService.SetCurrentScreen("EditCardSetViewPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                await LoadFolders();
                ModifyCardSet = await PrepareModifyCardSet();
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not init EditCardSetViewModel for User: {McUser.UserId}",
                                         ex,
                                         Contracts.Enums.LogSeverity.Error);
                await _dialogHelper.ShowGeneralError(GetTranslation("ErrorTitle"), GetTranslation("ErrorGeneralMessage"));
            }
        }
        /// <summary>
        /// Returns null after any failure, so ModifyCardSet is then set to null. Failures include a
        /// missing or malformed id, a set not found locally, or a main category that does not match
        /// exactly once.
        /// </summary>
        private async Task<ModifyCardSet> PrepareModifyCardSet()
        {
            Guid cardSetId = Guid.Empty;
            try
            {
                Preferences.ContainsKey("CardSetId");
                var guidString = Preferences.Get("CardSetId", null);
                // A missing key gives null here, and Guid.Parse then throws, which sends control
                // to the catch below.
                cardSetId = Guid.Parse(guidString);
                var cardSet = await _cardSetService.GetLocalCardSetAsync(cardSetId);

                if (cardSet == null)
                {
                    throw new Exception($"Could not laod cardset from id {cardSetId} in EditCardSet");
                }

                // Single throws when no category has this id or more than one does, so an unknown
                // category aborts the load.
                SelectedMainCategory = CategoryType.Single(x => x.CategoryId == cardSet.MainCategoryId);

                // A language id with no match gives a null language, not an error. The folder
                // falls back to the translated all-card-sets entry through ResolveFolderOrDefault.
                return cardSet.ToModifyCardSet(LanguageTypes.FirstOrDefault(x => x.Id == cardSet.LanguageId),
                                               SelectedMainCategory,
                                               _folderService.ResolveFolderOrDefault(Folders,
                                                                                     GetTranslation("FolderAllCardSets"),
                                                                                     cardSet.CardSetFolderId));
            }
            catch (Exception ex)
            {
                // cardSetId is still Guid.Empty here when the parse itself failed.
                _logService.LogException($"Could not start Edit CardSet for User: {McUser.UserId} and CardSetId : {cardSetId}",
                                         ex,
                                         Contracts.Enums.LogSeverity.Error);
                await _dialogHelper.ShowGeneralError(GetTranslation("ErrorTitle"), GetTranslation("ErrorGeneralMessage"));
                // The user is sent to the private learn list so the edit page is not left with an
                // empty form.
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");

            }

            return null;
        }
    }
}
