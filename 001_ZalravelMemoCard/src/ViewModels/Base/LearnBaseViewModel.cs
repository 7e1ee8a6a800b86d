/*
 * Runs one flashcard learning session as a bindable view model. The current card, the flip, busy
 * and visibility flags, and the result charts are properties the view binds to, and its commands
 * call an injected learn method. Answer and skip commands record the outcome through that learn
 * method and then call ProcessNextCard. ProcessNextCard advances rounds or levels in System mode,
 * then fetches the next card and prepares it; when no card comes back it marks the session
 * finished and, outside System mode, saves a result and builds the charts. Failures are logged,
 * shown as a general error and followed by navigation back to the private learn route.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Contracts.Strategy;
using Zalravel.MemoCard.Control.Enum;
using Zalravel.MemoCard.Controls.CheckBox.ViewModel;
using Zalravel.MemoCard.Extensions;
using Zalravel.MemoCard.Helpers;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Learn;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Views;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChartEntry = Microcharts.ChartEntry;
using ReverseMode = Zalravel.MemoCard.Control.Enum.ReverseMode;

namespace Zalravel.MemoCard.ViewModels.Base
{
    public class LearnBaseViewModel : ExtendedBindableObject
    {
        private bool _isFlipped;
        /// <summary>
        /// Re-entry guard for the skip, answer and check paths: each returns early while it is set
        /// and clears it in finally. Restart and next-question paths neither check nor set it.
        /// </summary>
        private bool _isBusy;
        private bool _answeredCorrect;
        private LearningCard? _currentCard;
        private LearnSettingInfo? _learnSettingInfo;
        private ObservableCollection<BindableCheckBoxViewModel>? _listCheckBox;
        private ProgressStatus? _progressStatus;
        private BindableCheckBoxViewModel? _selectedCheckBox;
        private bool _finishedLearn;
        private bool _showReverseControls;
        private bool _showNormalControls;
        private bool _isOnlySkippedAnswerButtonVisible;
        private bool _isOnlyWrongAnswerButtonVisible;
        private bool _skipSaveLearnResult;
        private Chart? _donatChart;
        private Chart? _lineChart;

        private readonly CheckBoxHelper _checkBoxHelper;
        private readonly ILearnMethod _learnMethod;
        private readonly ILogService _logService;
        private readonly ILearnResultService _learnResultService;
        private readonly ILearnService _learnService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private readonly IDialogHelper _dialogHelper;

        /// <summary>
        /// Reset to UtcNow whenever a card is prepared, and passed with each selected or checked
        /// answer to the learn method.
        /// </summary>
        public DateTime StartTime { get; set; }


        /// <summary>
        /// Toggled by the flip command, set true once a checkbox answer has been checked, and reset
        /// to false after a selected answer and by the next-question command.
        /// </summary>
        public bool IsFlipped
        {
            get => _isFlipped;
            set
            {
                _isFlipped = value;
                RaisePropertyChanged(() => IsFlipped);
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// Written by the check-answer path and by the next-question command, which resets it to
        /// false.
        /// </summary>
        public bool AnsweredCorrect
        {
            get => _answeredCorrect;
            set
            {
                _answeredCorrect = value;
                RaisePropertyChanged(() => AnsweredCorrect);
            }
        }

        public LearningCard? CurrentCard
        {
            get => _currentCard;
            set
            {
                _currentCard = value;
                RaisePropertyChanged(() => CurrentCard);
            }
        }

        public LearnSettingInfo? LearnSettingInfo
        {
            get => _learnSettingInfo;
            set
            {
                _learnSettingInfo = value;
                RaisePropertyChanged(() => LearnSettingInfo);
            }
        }

        /// <summary>
        /// Uses SetProperty, so assigning a value the default comparer finds equal raises no
        /// change. CheckBoxTapped changes items in place, while the check-answer path replaces the
        /// whole collection.
        /// </summary>
        public ObservableCollection<BindableCheckBoxViewModel>? ListCheckBox
        {
            get => _listCheckBox;
            set => SetProperty(ref _listCheckBox, value);
        }

        public ProgressStatus? ProgressStatus
        {
            get => _progressStatus;
            set
            {
                _progressStatus = value;
                RaisePropertyChanged(() => ProgressStatus);
            }
        }

        public BindableCheckBoxViewModel? SelectedCheckBox
        {
            get => _selectedCheckBox;
            set => SetProperty(ref _selectedCheckBox, value);
        }

        public bool FinishedLearn
        {
            get => _finishedLearn;
            set
            {
                _finishedLearn = value;
                RaisePropertyChanged(() => FinishedLearn);
            }
        }

        /// <summary>
        /// Only PrepareCurrentCard writes this and ShowNormalControls, and only in PerChance
        /// reverse mode. In other modes both keep their last value, which is false until first set.
        /// </summary>
        public bool ShowReverseControls
        {
            get => _showReverseControls;
            set
            {
                _showReverseControls = value;
                RaisePropertyChanged(() => ShowReverseControls);
            }
        }

        public bool ShowNormalControls
        {
            get => _showNormalControls;
            set
            {
                _showNormalControls = value;
                RaisePropertyChanged(() => ShowNormalControls);
            }
        }

        /// <summary>
        /// Set only when a session outside System mode ends: true when the progress status has at
        /// least one skipped card, and for the next flag at least one wrong answer.
        /// </summary>
        public bool IsOnlySkippedAnswerButtonVisible
        {
            get => _isOnlySkippedAnswerButtonVisible;
            set
            {
                _isOnlySkippedAnswerButtonVisible = value;
                RaisePropertyChanged(() => IsOnlySkippedAnswerButtonVisible);
            }
        }

        public bool IsOnlyWrongAnswerButtonVisible
        {
            get => _isOnlyWrongAnswerButtonVisible;
            set
            {
                _isOnlyWrongAnswerButtonVisible = value;
                RaisePropertyChanged(() => IsOnlyWrongAnswerButtonVisible);
            }
        }

        public bool SkipSaveLearnResult
        {
            get => _skipSaveLearnResult;
            set
            {
                _skipSaveLearnResult = value;
                RaisePropertyChanged(() => SkipSaveLearnResult);
            }
        }

        public Chart? DonatChart
        {
            get => _donatChart;
            set
            {
                _donatChart = value;
                RaisePropertyChanged(() => DonatChart);
            }
        }

        public Chart? LineChart
        {
            get => _lineChart;
            set
            {
                _lineChart = value;
                RaisePropertyChanged(() => LineChart);
            }
        }

        /// <summary>
        /// True only when network access is reported as Internet; the result goes to the learn
        /// method with answers, system restarts and level changes.
        /// </summary>
        public bool IsConnected()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Stores the value and raises a change only when the default equality comparer for T finds
        /// it different, and then returns true. The optional callback runs before the notification,
        /// and CallerMemberName supplies the calling property's name.
        /// </summary>
        private bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action? onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region Interface Commands

        /// <summary>
        /// Each of these is an expression-bodied property, so every read builds a new command. The
        /// restart command receives the RestartType as an int.
        /// </summary>
        public IAsyncCommand<int> ExecuteRestart => new AsyncCommand<int>(async restartType => await ProcessRestartAsync(restartType));
        public IAsyncCommand ExecuteSkip => new AsyncCommand(async () => await ProcessSkipAsync());
        public IAsyncCommand<bool> ExecuteSelectedAnswer => new AsyncCommand<bool>(async isCorrect => await ProcessSelectedAnswerAsync(isCorrect));
        public IAsyncCommand ExecuteCheckAnswer => new AsyncCommand(async () => await ProcessCheckAnswerAsync());
        /// <summary>
        /// Goes through RestartSystemLearn, which asks for confirmation before restarting.
        /// </summary>
        public IAsyncCommand ExecuteSystemRestart => new AsyncCommand(RestartSystemLearn);
        public ICommand ExecuteNextQuestion => new Command(ExecuteNextQuestionAsync);
        public ICommand ExecuteFlipCard => new Command(ProcessFlipState);
        public ICommand CheckBoxTappedCommand => new Command(CheckBoxTapped);

        #endregion

        /// <summary>
        /// Only stores the dependencies. LearnSettingInfo stays null here, and almost every path
        /// dereferences it with the null-forgiving operator, so a derived class has to set it
        /// before any command runs.
        /// </summary>
        protected LearnBaseViewModel(
            ILearnMethod learnMethod,
            CheckBoxHelper checkBoxHelper,
            ILogService logService,
            ILearnResultService learnResultService,
            ILearnService learnService,
            IDialogHelper dialogHelper,
            IFirebaseAnalyticsService firebaseAnalyticsService
        )
        {
            _checkBoxHelper = checkBoxHelper;
            _learnMethod = learnMethod;
            _logService = logService;
            _learnResultService = learnResultService;
            _learnService = learnService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        /// <summary>
        /// Toggles IsChecked on every item whose MenuTitle matches the selected one, so items with
        /// the same title all toggle together. ListCheckBox and SelectedCheckBox must both be set.
        /// </summary>
        private void CheckBoxTapped()
        {
            foreach (var listItem in ListCheckBox!)
            {
                if (listItem.MenuTitle == SelectedCheckBox!.MenuTitle)
                {
                    listItem.IsChecked = !listItem.IsChecked;
                }
            }
        }

        /// <summary>
        /// Vibrates for 200 ms only on a wrong answer and only when vibration is switched on in the
        /// learn settings.
        /// </summary>
        private void Vibrate(bool isCorrect)
        {
            if (!isCorrect && LearnSettingInfo!.IsVibrationActive)
            {
                Vibration.Vibrate(TimeSpan.FromMilliseconds(200));
            }
        }

        private void ProcessFlipState()
        {
            IsFlipped = IsFlipped == false;
        }

        /// <summary>
        /// Hands the skip to the learn method first, then asks ProcessNextCard for the following
        /// card.
        /// </summary>
        private async Task ProcessSkipAsync()
        {
            if (IsBusy)
                return;

            try
            {
                // Logs the current user's id, or the empty Guid as a string when no user is set.
                _firebaseAnalyticsService.LogEvent("SkipQuestion", "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                IsBusy = true;
                await _learnMethod.ProcessUserSkipAsync(CurrentCard!);
                await ProcessNextCard();
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not skip question in LearnMethod: {_learnMethod.Name} | " +
                                         $"UserId: {LearnSettingInfo!.UserId}", ex, LogSeverity.Error);

                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                // Leaves the learn page after any failure, so the session does not continue in an
                // unknown state.
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces LearnSettingInfo with what the learn method returns, prepares a System restart
        /// with those settings and loads the first card. None of this is guarded by IsBusy.
        /// </summary>
        public async Task ProcessRestartSystemLearn()
        {
            try
            {
                _firebaseAnalyticsService.LogEvent("ProcessRestartSystem", "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                // The loading indicator is disposable, and the using block keeps it open until the
                // restart and the next card load have both finished.
                using (var dialog = UserDialogs.Instance.Loading(TranslateExtensions.GetTranslation("ButtonRestart") + "..."))
                {
                    LearnSettingInfo = await _learnMethod.ProcessSystemLearnRestartAsync(LearnSettingInfo!, IsConnected());
                    await _learnService.PrepareLearn(LearnSettingInfo!, RestartType.System, false);
                    await ProcessNextCard();
                }
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not ProcessRestartSystemLearn in LearnMethod: {_learnMethod.Name} | " +
                                         $"UserId: {LearnSettingInfo!.UserId}", ex, LogSeverity.Error);

                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
            }
        }

        /// <summary>
        /// Defaults to a full restart. Unlike the analytics call, the log message dereferences
        /// McUser with the null-forgiving operator.
        /// </summary>
        public async Task ProcessRestartAsync(int restartType = (int) RestartType.Full)
        {
            _firebaseAnalyticsService.LogEvent("ProcessRestartSimple", "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            _logService.LogMessage($"Restarted {LearnSettingInfo!.LearnMode.ToString()} Mode with restart type: {((RestartType)restartType).ToString()}. ",
                $"User ({((AppShell) Shell.Current).McUser!.UserId}) restarted with the learn " +
                $"modus (LearnModus: {LearnSettingInfo!.LearnMode.ToString()} | " +
                $"WriteMode: {LearnSettingInfo!.WriteMode} | Reverse: {LearnSettingInfo!.ReverseMode} | " +
                $"Shuffle: {LearnSettingInfo!.ShuffleMode}). CardSetId: {LearnSettingInfo.CardSetId}", string.Empty, LogSeverity.Info);
            
            // A CurrentOnly restart prepares nothing and just returns to the private learn route.
            if (restartType == (int) RestartType.CurrentOnly)
            {
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
                return;
            }

            // When PrepareLearn returns false, only an error dialog is shown: there is no
            // navigation, and SkipSaveLearnResult keeps its earlier value.
            if (await _learnService.PrepareLearn(LearnSettingInfo!, (RestartType) restartType, false))
            {
                // WrongOnly restarts are replays, so their results are kept out of the saved
                // history; every other restart type, a full pass too, switches saving back on.
                if (restartType == (int) RestartType.WrongOnly)
                {
                    SkipSaveLearnResult = true;
                }
                else
                {
                    SkipSaveLearnResult = false;
                }

                await ProcessNextCard();
            }
            else
            {
                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
            }
        }

        /// <summary>
        /// Used for cards answered with a right or wrong button. The order is: record the answer,
        /// vibrate if wrong, turn the card back and load the next card, so the new card shows its
        /// front side.
        /// </summary>
        private async Task ProcessSelectedAnswerAsync(bool isCorrect)
        {
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                await _learnMethod.ProcessUserAnswerAsync(LearnSettingInfo!, CurrentCard!,
                    isCorrect, StartTime, IsConnected());

                Vibrate(isCorrect);

                IsFlipped = false;

                await ProcessNextCard();
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not processSelectedAnswer CardSetId: " +
                                         $"{CurrentCard!.CardSetId} | CardId: {CurrentCard!.CardId} | " +
                                         $"LearnMode {_learnMethod.Name}",
                    ex, LogSeverity.Error);

                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Used for checkbox cards and does not advance to the next card. The learn method scores
        /// the ticked boxes and returns correctness together with an updated list, which replaces
        /// ListCheckBox. The card then flips to show the outcome, and the next-question command
        /// moves on.
        /// </summary>
        private async Task ProcessCheckAnswerAsync()
        {
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                var checkAnswer = await _learnMethod.ProcessCheckAnswerAsync(LearnSettingInfo!, StartTime,
                    IsConnected(), CurrentCard!, ListCheckBox!.ToBindableCheckBoxModelList());

                Vibrate(checkAnswer.IsCorrect);

                AnsweredCorrect = checkAnswer.IsCorrect;

                ListCheckBox = checkAnswer.CheckBoxList.ToBindableCheckBoxViewModel();

                IsFlipped = true;
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not processSelectedAnswer CardSetId: " +
                                         $"{CurrentCard!.CardSetId} | CardId: {CurrentCard!.CardId} | " +
                                         $"LearnMode {_learnMethod.Name}",
                    ex, LogSeverity.Error);

                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Async void because Command takes a plain Action. It loads the next card first and then
        /// clears the flip and correctness flags. ProcessNextCard handles its own exceptions.
        /// </summary>
        private async void ExecuteNextQuestionAsync()
        {
            await ProcessNextCard();
            IsFlipped = false;
            AnsweredCorrect = false;
        }

        /// <summary>
        /// Asks the learn method where the System session stands. A new round replaces the
        /// settings. A new learn part moves to the next level and shows a popup. None saves the
        /// current config. Any other value throws, and ProcessNextCard's handler catches it.
        /// </summary>
        private async Task ProcessNextCardForSystem()
        {
            var learnProcessStatus = await _learnMethod.CheckLearnProcessStatus(LearnSettingInfo!);

            switch (learnProcessStatus)
            {
                case LearnProcessStatusType.NewRound:
                    LearnSettingInfo = await _learnMethod.ProcessNewRound(LearnSettingInfo!);
                    break;

                case LearnProcessStatusType.NewLearnPart:
                    LearnSettingInfo = await _learnMethod.ProcessNextLevel(LearnSettingInfo!, IsConnected());
                
                    // Only levels 2 to 5 have their own message text; any other level shows the
                    // popup with an empty message.
                    var popUpMessage = LearnSettingInfo.CardSetLevel switch
                    {
                        2 => TranslateExtensions.GetTranslation("SystemNextLevel2"),
                        3 => TranslateExtensions.GetTranslation("SystemNextLevel3"),
                        4 => TranslateExtensions.GetTranslation("SystemNextLevel4"),
                        5 => TranslateExtensions.GetTranslation("SystemNextLevel5"),
                        _ => string.Empty
                    };

                    await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("SystemNextLevelTitle"), popUpMessage, "OK", null);
                    break;

                case LearnProcessStatusType.None:
                    await _learnService.SaveCurrentLearnConfig(LearnSettingInfo!);
                    break;
                    
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// In PerChance mode a random choice decides which set of controls is shown. Checkbox cards
        /// get a fresh list built here.
        /// </summary>
        private async Task PrepareCurrentCard()
        {
            if (LearnSettingInfo!.ReverseMode == (int) ReverseMode.PerChance)
            {
                var randomBool = RandomBoolean.GetBoolean();
                ShowNormalControls = randomBool;
                ShowReverseControls = !randomBool;
            }

            if (CurrentCard!.ControlType == (int) LearnControlType.CheckBox)
            {
                // The last argument is true for PerCard or PerQuestion modes, or when normal
                // controls are showing. In other modes ShowNormalControls may still hold a value
                // from an earlier card.
                ListCheckBox = _checkBoxHelper.CreateCheckBoxList(CurrentCard, LearnSettingInfo!,
                    LearnSettingInfo!.ReverseMode == (int) ReverseMode.PerCard ||
                    LearnSettingInfo.ReverseMode == (int) ReverseMode.PerQuestion ||
                    ShowNormalControls);
            }

            // Progress, StartTime and FinishedLearn are reset for every card, so timing is
            // measured from this point.
            ProgressStatus = await _learnMethod.LoadProgressStatusAsync(LearnSettingInfo!.CardSetId,
                LearnSettingInfo.CardSetLevel);
            StartTime = DateTime.UtcNow;
            FinishedLearn = false;
        }
        
        /// <summary>
        /// Shared by every path that moves on. In System mode the round or level state is updated
        /// before the card is fetched, so the new level is used for the fetch. A null card means
        /// nothing is left to learn.
        /// </summary>
        protected async Task ProcessNextCard()
        {
            try
            {
                _firebaseAnalyticsService.LogEvent(nameof(ProcessNextCard), "userId", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

                if (LearnSettingInfo!.LearnMode == LearnMode.System)
                {
                    await ProcessNextCardForSystem();
                }

                CurrentCard = await _learnMethod.GetCardAsync(LearnSettingInfo!.CardSetId,
                    LearnSettingInfo.CardSetLevel,
                    LearnSettingInfo.LearnMode);

                if (CurrentCard != null)
                {
                    await PrepareCurrentCard();
                    return;
                }

                // Reloads progress after the last card, so the end screen, the visibility flags
                // and the saved result all use the final counts.
                ProgressStatus = await _learnMethod.LoadProgressStatusAsync(LearnSettingInfo.CardSetId,
                    LearnSettingInfo.CardSetLevel);

                FinishedLearn = true;

                // A System session stops here: it is marked finished, but no buttons, saved result
                // or charts are produced.
                if (LearnSettingInfo.LearnMode == LearnMode.System)
                    return;

                // For example, Skipped 0 and AnsweredWrong 3 shows only the wrong-answers button.
                IsOnlySkippedAnswerButtonVisible = ProgressStatus!.Skipped > 0;
                IsOnlyWrongAnswerButtonVisible = ProgressStatus!.AnsweredWrong > 0;

                // Set by ProcessRestartAsync: WrongOnly restarts run without saving a result, so
                // only first and full passes and other restart types add a point to the result
                // history.
                if (!SkipSaveLearnResult)
                {
                    // The stored result is the count of correct answers from the final progress
                    // status.
                    await _learnResultService.SaveLearnResultAsync(new LearnResult
                    {
                        CardSetId = LearnSettingInfo.CardSetId,
                        DateTime = DateTime.Now,
                        Result = ProgressStatus!.AnsweredCorrect
                    });
                }

                // Runs after the save, so it reads the result history only once the new result has
                // been handed to the service.
                LineChart = await GenerateLearnEffort();
                DonatChart = GenerateActualResult();
            }
            catch (Exception ex)
            {
                // The whole learn settings object is serialized into the log to describe the
                // failing state.
                _logService.LogException($"Could not process next card. LearnSettingInfo : {JsonConvert.SerializeObject(LearnSettingInfo)}", ex, LogSeverity.Error);

                await _dialogHelper.ShowGeneralError(TranslateExtensions.GetTranslation("ErrorTitle"),
                    TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                await Shell.Current.GoToAsync("//CardSet/Learn/Private");
            }
        }

        /// <summary>
        /// Builds a donut with correct, wrong and skipped slices from the current progress status;
        /// each slice is labelled with its count.
        /// </summary>
        private DonutChart GenerateActualResult()
        {
            var entries = new List<ChartEntry>
            {
                new ChartEntry(ProgressStatus!.AnsweredCorrect)
                {
                    Color = SKColor.Parse("#6fcd11"),
                    Label = "Correct",
                    TextColor = SKColors.White,
                    ValueLabel = ProgressStatus.AnsweredCorrect.ToString(),
                    ValueLabelColor = SKColor.Parse("#6fcd11")
                },
                new ChartEntry(ProgressStatus.AnsweredWrong)
                {
                    Color = SKColor.Parse("#d62c1a"),
                    Label = "Wrong",
                    TextColor = SKColors.White,
                    ValueLabel = ProgressStatus.AnsweredWrong.ToString(),
                    ValueLabelColor = SKColor.Parse("#d62c1a"),
                },
                new ChartEntry(ProgressStatus.Skipped)
                {
                    Color = SKColor.Parse("#939393"),
                    Label = "Skipped",
                    TextColor = SKColors.White,
                    ValueLabel = ProgressStatus.Skipped.ToString(),
                    ValueLabelColor = SKColor.Parse("#939393"),
                }
            };

            return new DonutChart
            {
                IsAnimated = true,
                BackgroundColor = SKColor.Parse("#313237"),
                LabelTextSize = 42,
                Entries = entries
            };
        }

        /// <summary>
        /// Orders the stored results for the card set by RowId and colours each point green when it
        /// is higher than the one before, or red otherwise. The first point is compared with 0. For
        /// example, results 4, 6, 6, 3 give green, green, red, red.
        /// </summary>
        private async Task<LineChart> GenerateLearnEffort()
        {
            var lastSixResults = await _learnResultService.GetLearnResultAsync( _learnSettingInfo!.CardSetId);

            List<ChartEntry> entries = new List<ChartEntry>();
            var lastLearnResult = 0;

            foreach (var result in lastSixResults.OrderBy(x => x.RowId))
            {
                if (lastLearnResult < result.Result)
                {
                    entries.Add(new ChartEntry(result.Result)
                        {Color = SKColor.Parse("#6fcd11")});
                }
                else
                {
                    entries.Add(new ChartEntry(result.Result)
                        {Color = SKColor.Parse("#d62c1a")});
                }

                lastLearnResult = result.Result;
            }

            var lineChart = new LineChart
            {
                LineMode = LineMode.Spline,
                BackgroundColor = SKColor.Parse("#313237"),
                Entries = entries,
                LineSize = 5
            };

            return lineChart;
        }

        /// <summary>
        /// Asks the user to confirm first; if they cancel, nothing changes.
        /// </summary>
        public async Task RestartSystemLearn()
        {
            if (await UserDialogs.Instance.ConfirmAsync(TranslateExtensions.GetTranslation("RestartText"),
                    TranslateExtensions.GetTranslation("RestartTitle"), "OK", "Cancel"))
            {
                await ProcessRestartSystemLearn();
            }
        }
    }
}
