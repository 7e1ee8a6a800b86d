/*
 * Lists the card sets the user is currently learning, and starts or resumes a learning session for
 * one of them. On appearing, it fetches the current learn configurations, records on the shell
 * whether any exist, and rebuilds CardSetInfos from each config's card set info. Both commands use
 * IsBusy as a guard so a second navigation is not started while one is running. Starting opens the
 * learn-mode selection page, while continuing asks the learn service for saved settings, resolves
 * the target page from them and passes them along in the route query. Failures in either command
 * are logged and shown as a general error dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Extensions;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class LastLearnedCardSetViewModel : BaseViewModel
    {
        private ObservableCollection<CardSetItem> _cardSetInfos;

        private McUser _mcUser;

        private readonly ILearnService _learnService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private readonly ICardSetService _cardSetService;
        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;

        public ObservableCollection<CardSetItem> CardSetInfos
        {
            get => _cardSetInfos;
            set
            {
                _cardSetInfos = value;
                RaisePropertyChanged(() => CardSetInfos);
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

        /// <summary>
        /// Each read of these properties builds a new AsyncCommand around the method, and the
        /// command's parameter arrives as the CardSetItem.
        /// </summary>
        public IAsyncCommand<CardSetItem> ExecuteLearnStart => new AsyncCommand<CardSetItem>(StartLearnAsync);

        public IAsyncCommand<CardSetItem> ExecuteContinueLearn => new AsyncCommand<CardSetItem>(ContinueLearnAsync);

        public LastLearnedCardSetViewModel(ILearnService learnService,
            IFirebaseAnalyticsService firebaseAnalyticsService, ICardSetService cardSetService,
            ILogService logService, IDialogHelper dialogHelper)
        {
            _learnService = learnService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
            _cardSetService = cardSetService;
            _logService = logService;
            _dialogHelper = dialogHelper;

            // Shell.Current must be an AppShell, because the cast throws InvalidCastException
            // otherwise. The user is captured once here and used later for logging and for
            // building rows.
            McUser = ((AppShell) Shell.Current).McUser;
        }

        public async void OnAppearing()
        {
            // When no user is set, the analytics user id falls back to the empty-Guid string.
            _firebaseAnalyticsService.SetCurrentScreen(nameof(LastLearnedCardSetViewModel),
                ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            var currentLearnConfigs = (await _learnService.GetCurrentLearnConfigs()).ToList();

            // HasStartedLearning on the shell becomes true exactly when at least one learn config
            // exists.
            if (!currentLearnConfigs.Any())
            {
                ((AppShell) Shell.Current).HasStartedLearning = false;
            }
            else
            {
                ((AppShell) Shell.Current).HasStartedLearning = true;
            }

            // A fresh collection replaces the old one on each appearance, so rows from earlier
            // visits are not duplicated. Rows are then added one by one, in config order, as each
            // card set lookup completes.
            CardSetInfos = new ObservableCollection<CardSetItem>();
            
            foreach (var currentLearnConfig in currentLearnConfigs)
            {
                CardSetInfo cardSetInfo = await _cardSetService.GetCardSetInfo(currentLearnConfig.CardSetId);

                // A config whose card set info comes back null is skipped, so the list can have
                // fewer rows than there are configs.
                if (cardSetInfo != null)
                {
                    CardSetInfos.Add(cardSetInfo.ToCardSetItem(McUser.CreateCardSet, McUser.UserRole, true));
                }
            }
        }

        private async Task StartLearnAsync(CardSetItem cardSetItem)
        {
            try
            {
                // A null item, or a view model that is already busy, makes the command do nothing.
                if (cardSetItem != null && !IsBusy)
                {
                    _firebaseAnalyticsService.LogEvent("StartLearn", "userId",
                        ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
                    
                    IsBusy = true;
                    
                    // The query keys come from nameof. For example, a set with 25 cards gives
                    // SelectLearnModePage?CardSetId=<id>&CardCount=25.
                    await Shell.Current.GoToAsync($"SelectLearnModePage?" +
                                                  $"{nameof(CardSetItem.CardSetId)}={cardSetItem.CardSetId}" +
                                                  $"&{nameof(CardSetItem.CardCount)}={cardSetItem.CardCount}");
                }
            }
            catch (Exception e)
            {
                _logService.LogException(
                    $"Could not Start Learn | UserId: {McUser.UserId} | CardSetId : {cardSetItem?.CardSetId}", e);

                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ContinueLearnAsync(CardSetItem cardSetItem)
        {
            try
            {
                // Unlike StartLearnAsync, this logs the event before the guard, so it is recorded
                // even when the call is then ignored.
                _firebaseAnalyticsService.LogEvent("ContinueLearn", "userId",
                    ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
                
                if (cardSetItem != null && !IsBusy)
                {
                    IsBusy = true;

                    // Loads the saved learn settings for this set, and the helper maps those
                    // settings to the route of the matching learning page.
                    var learnSettingInfo = await _learnService.ContinueLearning(cardSetItem.CardSetId);

                    await GoToLearnPageAsync(ResolveLearningPageHelper.ResolveLearningPage(learnSettingInfo), learnSettingInfo);
                }
            }
            catch (Exception e)
            {
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                _logService.LogException(
                    $"Could not continue Learn. CardSet: {cardSetItem?.CardSetId}", e, LogSeverity.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// URL-encoding the serialized settings keeps JSON characters such as quotes, braces and
        /// ampersands from breaking the route query.
        /// </summary>
        private async Task GoToLearnPageAsync(string page, LearnSettingInfo learnSettingInfo)
        {
            // The settings travel as a URL-encoded JSON string in the query under the key
            // LearnSettingInfo.
            await Shell.Current.GoToAsync(
                $"{page}?LearnSettingInfo={HttpUtility.UrlEncode(JsonConvert.SerializeObject(learnSettingInfo))}");
        }
    }
}
