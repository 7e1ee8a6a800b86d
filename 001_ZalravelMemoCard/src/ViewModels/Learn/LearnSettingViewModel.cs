/*
 * Shows and edits the settings for one learn run, then starts it. LearnSettingInfo arrives as
 * URL-encoded JSON in the Shell query. OnAppearing overwrites its shuffle, reverse, write and
 * vibration values with stored user settings, and the change commands edit the same object in
 * place. StartLearnAsync prepares the learn content and stamps a new round id, card set name,
 * level and user id onto that object. It then saves it as the current config and navigates to the
 * page ResolveLearningPageHelper picks, passing the object on as encoded JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Learn
{
    /// <summary>
    /// Because it implements IQueryAttributable, Shell hands the route's query values to
    /// ApplyQueryAttributes, and that is the only place LearnSettingInfo is filled from navigation.
    /// </summary>
    public class LearnSettingViewModel : BaseViewModel, IQueryAttributable
    {
        #region Fields

        /// <summary>
        /// One instance is shared by all members: OnAppearing and the change handlers edit it, and
        /// StartLearnAsync completes it and sends it on.
        /// </summary>
        private LearnSettingInfo _learnSettingInfo;
        private readonly ILearnService _learnService;
        private readonly ILearnSettingsService _learnSettingsService;
        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;
        private readonly ICardSetService _cardSetService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion

        #region Public Methods

        /// <summary>
        /// A missing key throws KeyNotFoundException and malformed JSON throws from Json.NET. A
        /// JSON null yields null, which is turned into an exception, so all three cases reach the
        /// same catch.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                LearnSettingInfo = JsonConvert.DeserializeObject<LearnSettingInfo>(
                    HttpUtility.UrlDecode(query[nameof(LearnSettingInfo)]));

                if (LearnSettingInfo == null)
                    throw new Exception("LearnSettingInfo was empty.");
            }
            catch (Exception exception)
            {
                _logService.LogException(
                    $"Could load query parameter {nameof(LearnSettingInfo)} " +
                    $"for {nameof(LearnSettingViewModel)} | UserId: {((AppShell) Shell.Current).McUser.UserId}",
                    exception);

                // The returned task is not awaited, so the back navigation below is queued without
                // waiting for the dialog to close.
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
        ///     LearnSettingInfo from nav param
        /// </summary>
        public LearnSettingInfo LearnSettingInfo
        {
            get => _learnSettingInfo;
            set
            {
                _learnSettingInfo = value;
                // Announces only the replacement of the whole object; changes to its own
                // properties do not pass through this setter.
                RaisePropertyChanged(() => LearnSettingInfo);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new command; the string parameter from the binding is passed straight
        /// to the handler.
        /// </summary>
        public ICommand ExecuteChangeShuffleModeCommand => new Command<string>(ChangeShuffleMode);
        public ICommand ExecuteChangeReverseModeCommand => new Command<string>(ChangeReverseMode);
        public ICommand ExecuteChangeWriteModeCommand => new Command<string>(ChangeWriteMode);
        public ICommand ExecuteStartLearnCommand => new Command(StartLearn);

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the services; nothing is loaded here because LearnSettingInfo arrives later
        /// through ApplyQueryAttributes.
        /// </summary>
        public LearnSettingViewModel(
            ILogService logService,
            ILearnSettingsService learnSettingsService,
            ILearnService learnService,
            IDialogHelper dialogHelper,
            ICardSetService cardSetService,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _logService = logService;
            _learnSettingsService = learnSettingsService;
            _learnService = learnService;
            _dialogHelper = dialogHelper;
            _cardSetService = cardSetService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        #endregion

        #endregion

        #region OnAppearing

        /// <summary>
        /// Stored user settings overwrite the shuffle, reverse, write and vibration values that
        /// came in through navigation. When ApplyQueryAttributes could not set LearnSettingInfo,
        /// the page is on its way back and nothing is overwritten.
        /// </summary>
        public async void OnAppearing()
        {
            if (LearnSettingInfo == null) return;
            var learnSettings = await _learnSettingsService.GetLearnSettingsAsync();
            LearnSettingInfo.ShuffleMode = learnSettings.ShuffleMode;
            LearnSettingInfo.ReverseMode = learnSettings.ReverseMode;
            LearnSettingInfo.WriteMode = learnSettings.WriteMode;
            LearnSettingInfo.IsVibrationActive = learnSettings.IsVibrationActive;
        }

        #endregion

        #region Click Command Methods

        /// <summary>
        /// async void wrapper so a plain Command can start the task; all exceptions are caught
        /// inside StartLearnAsync.
        /// </summary>
        private async void StartLearn()
        {
            await StartLearnAsync();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the start sequence under a loading dialog: analytics event, PrepareLearn, round
        /// data, saving the config, a log entry and navigation. Any failure, including PrepareLearn
        /// returning false, is logged and shown as a general error. IsBusy is cleared in finally so
        /// the button works again.
        /// </summary>
        private async Task StartLearnAsync()
        {
            // Quit if another process is currently ongoing.
            if (IsBusy) return;

            try
            {
                IsBusy = true;
                // Disposing the loading dialog closes it when the block ends, including when an
                // exception leaves it.
                using (UserDialogs.Instance.Loading("LearnStart".GetTranslation()))
                {
                    // The event is sent before PrepareLearn, so starts that fail later are still
                    // counted.
                    _firebaseAnalyticsService.LogEvent("started_learn", new Dictionary<string, string>
                    {
                        { "userId", ((AppShell)Shell.Current).McUser.UserId.ToString() },
                        { "learnMode", LearnSettingInfo.LearnMode.ToString() },
                        { "writeMode", LearnSettingInfo.WriteMode.ToString() },
                        { "reverseMode", LearnSettingInfo.ReverseMode.ToString() },
                        { "shuffleMode", LearnSettingInfo.ShuffleMode.ToString() },
                        { "cardSetId", LearnSettingInfo.CardSetId.ToString() }
                    });

                    // Initialise learn. Fill learn table with learn content.
                    var isSuccessful = await _learnService.PrepareLearn(
                        LearnSettingInfo,
                        RestartType.Restart,
                        false);

                    // A false result becomes an exception so it shares the catch path; the message
                    // carries the ids and modes for the log.
                    if (!isSuccessful)
                        throw new Exception($"Prepare Learn failed. CardSetId : {LearnSettingInfo.CardSetId} |" +
                                            $"UserId: {((AppShell)Shell.Current).McUser.UserId} | LearnMode: {LearnSettingInfo.LearnMode.ToString()} |" +
                                            $"WriteMode: {LearnSettingInfo.WriteMode} | Reverse: {LearnSettingInfo.ReverseMode} | " +
                                            $"Shuffle: {LearnSettingInfo.ShuffleMode}");

                    // Start Learn Round.
                    LearnSettingInfo.LearnRoundId = Guid.NewGuid();
                    // A card set that is not found locally does not stop the start: the name falls
                    // back to a translated text and the level to 1.
                    var cardSet = await _cardSetService.GetLocalCardSetAsync(LearnSettingInfo.CardSetId);
                    LearnSettingInfo.CardSetName = cardSet?.CardSetName ?? "StartLearning".GetTranslation();
                    LearnSettingInfo.CardSetLevel = cardSet?.CardSetLevel ?? 1;
                    // McUser is read without a null check, so a signed-in user is required here;
                    // without one the start ends in the catch below.
                    LearnSettingInfo.UserId = ((AppShell) Shell.Current).McUser.UserId;

                    // Saved after all round fields are set, so the stored config holds the same
                    // values that go to the learning page.
                    await _learnService.SaveCurrentLearnConfig(LearnSettingInfo);

                    _logService.LogMessage(
                        "Start " + LearnSettingInfo.LearnMode.ToString() + " Mode.",
                        $"User ({((AppShell) Shell.Current).McUser.UserId}) started with the learn " +
                        "modus (LearnModus: " + LearnSettingInfo.LearnMode.ToString() + " | " +
                        $"WriteMode: {LearnSettingInfo.WriteMode} | Reverse: {LearnSettingInfo.ReverseMode} | " +
                        $"Shuffle: {LearnSettingInfo.ShuffleMode}). CardSetId: {LearnSettingInfo.CardSetId}",
                        string.Empty);

                    // Navigate to learning page
                    await GoToLearnPageAsync(
                        ResolveLearningPageHelper.ResolveLearningPage(LearnSettingInfo));
                }
            }
            catch (Exception exception)
            {
                _logService.LogException(
                    $"Could not start learn. CardSetId : {LearnSettingInfo.CardSetId}",
                    exception);

                await _dialogHelper.ShowGeneralError(
                    "ErrorTitle".GetTranslation(),
                    "ErrorGeneralMessage".GetTranslation());
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        ///     Wrapper for GoToAsync
        /// </summary>
        /// <param name="page">Url of the navigation route</param>
        /// <returns></returns>
        private async Task GoToLearnPageAsync(string page)
        {
            // The JSON is URL-encoded into the route. The receiving ApplyQueryAttributes
            // URL-decodes it before deserializing.
            await Shell.Current.GoToAsync(
                $"{page}?{nameof(LearnSettingInfo)}={HttpUtility.UrlEncode(JsonConvert.SerializeObject(LearnSettingInfo))}");
        }

        #endregion

        #region Changing Learn Settings

        /// <summary>
        /// Accepts only "1" and "2". Any other string, including null, hits the default arm and
        /// keeps the value, so "3" leaves ShuffleMode unchanged.
        /// </summary>
        private void ChangeShuffleMode(string value)
        {
            LearnSettingInfo.ShuffleMode = value switch
            {
                "1" => 1,
                "2" => 2,
                _ => LearnSettingInfo.ShuffleMode
            };
        }

        /// <summary>
        /// Accepts "1" to "3", and any other string keeps the current value. The write-mode check
        /// below runs even when the value did not change.
        /// </summary>
        private void ChangeReverseMode(string value)
        {
            LearnSettingInfo.ReverseMode = value switch
            {
                "1" => 1,
                "2" => 2,
                "3" => 3,
                _ => LearnSettingInfo.ReverseMode
            };

            // Answer first and shuffled directions are not combined with typed answers. Choosing
            // either one switches writing off.
            var reverseMode = LearnSettingInfo.ReverseMode;

            // ReSharper disable once ConvertIfStatementToSwitchStatement
            if (LearnSettingInfo.WriteMode == (int)WriteModeType.OnlyAccept && (reverseMode == (int)ReverseModeType.FirstAnswer || reverseMode == (int)ReverseModeType.Shuffle))
                LearnSettingInfo.WriteMode = (int)WriteModeType.Disable;
        }

        private void ChangeWriteMode(string value)
        {
            _ = _dialogHelper.AlertAsync(
                "InformationTitle".GetTranslation(),
                "WriteModeNotImpl".GetTranslation(),
                "OK");
        }

        #endregion
    }
}
