/*
 * Lets the user choose simple, system or exam learning for one card set, then moves on to the
 * settings page. ApplyQueryAttributes reads the card set id and card count from the route, and
 * OnAppearing starts a fresh LearnSettingInfo. The select command fills in mode, set id and card
 * total, then navigates to LearnSettingPage with the object as JSON. A bad query sends the user
 * back a page; a failed selection shows a general error and stays.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Learn
{
    /// <summary>
    /// Gets its card set id and count through IQueryAttributable rather than the constructor.
    /// </summary>
    public class SelectLearnModeViewModel : BaseViewModel, IQueryAttributable
    {
        #region Fields

        private Guid _cardSetId;
        private string _cardCount;
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly ICardService _cardService;
        /// <summary>
        /// Built anew in OnAppearing and filled only in SelectLearnModeAsync.
        /// </summary>
        private LearnSettingInfo _learnSettingInfo;

        #endregion

        #region Public Methods

        /// <summary>
        /// Guid.Parse throws on a missing or malformed id, and Guid.Empty is rejected explicitly. A
        /// missing CardCount key also ends in the catch, with CardSetId already set. CardCount is
        /// kept as raw text and checked only when a mode is selected.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                CardSetId = Guid.Parse(HttpUtility.UrlDecode(query[nameof(CardSetId)]));
                CardCount = HttpUtility.UrlDecode(query[nameof(CardCount)]);

                if (CardSetId == Guid.Empty)
                    throw new Exception("CardSetId in SelectLearnMode was empty");
            }
            catch (Exception exception)
            {
                _logService.LogException(
                    $"Could load query parameter {nameof(CardSetId)} " +
                    $"for {nameof(SelectLearnModeViewModel)} | UserId: {((AppShell) Shell.Current).McUser.UserId}",
                    exception);

                // Not awaited, so the back navigation is queued while the dialog is still showing.
                _dialogHelper.ShowGeneralError(
                    "ErrorTitle".GetTranslation(),
                    "ErrorGeneralMessage".GetTranslation());

                // Go back to previous page is important to achieve a clean state; it is queued on
                // the main thread, where Shell navigates.
                Device.BeginInvokeOnMainThread(async () => await Shell.Current.GoToAsync(".."));
            }
        }

        #region Variables

        /// <summary>
        ///     Cardset ID from nav param
        /// </summary>
        public Guid CardSetId
        {
            get => _cardSetId;
            set
            {
                _cardSetId = value;
                RaisePropertyChanged(() => CardSetId);
            }
        }

        /// <summary>
        ///     Holds current configuration of the Learn Settings
        /// </summary>
        private LearnSettingInfo LearnSettingInfo
        {
            get => _learnSettingInfo;
            set
            {
                _learnSettingInfo = value;
                RaisePropertyChanged(() => LearnSettingInfo);
            }
        }

        /// <summary>
        ///     Shows cards to learn (shortcut before entering Learn Settings)
        /// </summary>
        public string CardCount
        {
            get => _cardCount;
            set
            {
                _cardCount = value;
                RaisePropertyChanged(() => CardCount);
            }
        }

        // Used in XAML
        public LearnMode Simple { get; set; } = LearnMode.Simple;
        public LearnMode System { get; set; } = LearnMode.System;
        public LearnMode Exam { get; set; } = LearnMode.Exam;

        #endregion

        #region Commands

        /// <summary>
        /// A new AsyncCommand is built on each read; the tapped LearnMode value is passed directly
        /// to SelectLearnModeAsync.
        /// </summary>
        public IAsyncCommand<LearnMode> ExecuteSelectLearnMode =>
            new AsyncCommand<LearnMode>(SelectLearnModeAsync);

        #endregion

        #region Constructor

        public SelectLearnModeViewModel(
            ILogService logService,
            IDialogHelper dialogHelper,
            ICardService cardService)
        {
            _logService = logService;
            _dialogHelper = dialogHelper;
            _cardService = cardService;
        }

        #endregion

        #endregion

        #region OnAppearing

        public void OnAppearing()
        {
            // A new object on every appearance keeps mode and totals from an earlier pick from
            // carrying over, and SelectLearnModeAsync depends on it being set here.
            LearnSettingInfo = new LearnSettingInfo();
        }

        #endregion

        #region Private Methods

        private async Task SelectLearnModeAsync(LearnMode learnMode)
        {
            try
            {
                // Non-numeric or null text makes the count come from the card service instead. For
                // example, "12" is used as 12 with no lookup, while "abc" triggers
                // GetCardCountAsync.
                if (!int.TryParse(CardCount, out var amountOfCards))
                    amountOfCards = await _cardService.GetCardCountAsync(CardSetId);

                LearnSettingInfo.LearnMode = learnMode;
                LearnSettingInfo.CardSetId = CardSetId;
                LearnSettingInfo.CardsToLearnTotal = amountOfCards;

                // The key is nameof(LearnSettingInfo), the same key LearnSettingViewModel reads in
                // its ApplyQueryAttributes.
                await Shell.Current.GoToAsync(
                    $"LearnSettingPage?{nameof(LearnSettingInfo)}={JsonConvert.SerializeObject(LearnSettingInfo)}");
            }
            catch (Exception exception)
            {
                // Covers both the count lookup and the navigation; the page stays open, so the
                // user can pick again.
                _logService.LogException(
                    $"Could not Start {learnMode} LearnMode | " +
                    $"UserId: {((AppShell) Shell.Current).McUser.UserId} | CardSetId : {CardSetId}",
                    exception);

                await _dialogHelper.ShowGeneralError(
                    "ErrorTitle".GetTranslation(),
                    "ErrorGeneralMessage".GetTranslation());
            }
        }

        #endregion
    }
}
