/*
 * Backs the learning settings screen. It offers translated choices for card direction, shuffle
 * order and answer writing, plus a vibration switch, and saves each choice through
 * ILearnSettingsService. OnAppearing has to run before any change command, because it builds the
 * option lists and then picks the stored selections out of them. The view binds the Selected
 * properties and calls the three commands when a choice changes, while vibration is saved straight
 * from its property setter. The reverse and write commands share one rule: write mode OnlyAccept
 * is allowed only together with reverse mode FirstQuestion. Errors are logged and never reach the
 * caller.
 */
using Acr.UserDialogs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.ViewModels.Settings
{
    public class LearnSettingsViewModel : Base.BaseViewModel
    {
        #region Public Properties

        /// <summary>
        /// Option list for the card direction picker. LoadReverseModeOption replaces the whole
        /// collection rather than editing it in place.
        /// </summary>
        private ObservableCollection<ReverseMode> _reverseMode;
        public ObservableCollection<ReverseMode> ReverseMode
        {
            get => _reverseMode;
            set
            {
                _reverseMode = value;
                RaisePropertyChanged(() => ReverseMode);
            }
        }

        /// <summary>
        /// Set from OnAppearing, from the view, and by ExecuteChangeWriteModeAsync when it enforces
        /// the write-mode rule. It is null if the stored value matches none of the options.
        /// </summary>
        private ReverseMode _selectedReverseMode;
        public ReverseMode SelectedReverseMode
        {
            get => _selectedReverseMode;
            set
            {
                _selectedReverseMode = value;
                RaisePropertyChanged(() => SelectedReverseMode);
            }
        }

        private ObservableCollection<ShuffleMode> _shuffleMode;
        public ObservableCollection<ShuffleMode> ShuffleMode
        {
            get => _shuffleMode;
            set
            {
                _shuffleMode = value;
                RaisePropertyChanged(() => ShuffleMode);
            }
        }

        private ShuffleMode _selectedShuffleMode;
        public ShuffleMode SelectedShuffleMode
        {
            get => _selectedShuffleMode;
            set
            {
                _selectedShuffleMode = value;
                RaisePropertyChanged(() => SelectedShuffleMode);
            }
        }

        private ObservableCollection<WriteMode> _writeMode;
        public ObservableCollection<WriteMode> WriteMode
        {
            get => _writeMode;
            set
            {
                _writeMode = value;
                RaisePropertyChanged(() => WriteMode);
            }
        }

        private WriteMode _selectedWriteMode;
        public WriteMode SelectedWriteMode
        {
            get => _selectedWriteMode;
            set
            {
                _selectedWriteMode = value;
                RaisePropertyChanged(() => SelectedWriteMode);
            }
        }

        private bool _isVibrationActive;
        /// <summary>
        /// The setter also saves the new value, so every assignment, including the one made while
        /// loading, is written back through the service.
        /// </summary>
        public bool IsVibrationActive
        {
            get => _isVibrationActive;
            set
            {
                _isVibrationActive = value;
                // The save is started without waiting for it, so RaisePropertyChanged fires before
                // the service call has finished.
                ExecuteChangeIsVibrationActive();
                RaisePropertyChanged(() => IsVibrationActive);
            }
        }

        /// <summary>
        /// The property body runs on every read, so each read returns a new AsyncCommand instance.
        /// </summary>
        public IAsyncCommand ExecuteChangeReverseMode => new AsyncCommand(ExecuteChangeReverseAsync);
        public IAsyncCommand ExecuteChangeShuffleMode => new AsyncCommand(ExecuteChangeShuffleModeAsync);
        public IAsyncCommand ExecuteChangeWriteMode => new AsyncCommand(ExecuteChangeWriteModeAsync);

        #endregion Public Properties

        #region Private Variables

        private readonly ILearnSettingsService _learnSettingsService;
        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion Private Variables

        #region Public Constructoer

        public LearnSettingsViewModel(
            ILearnSettingsService learnSettingsService,
            ILogService logService,
            IDialogHelper dialogHelper,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            // The IsBusy flag is raised only while the dependencies are stored; no loading happens
            // here.
            IsBusy = true;

            _learnSettingsService = learnSettingsService;
            _logService = logService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            IsBusy = false;
        }

        #endregion Public Constructoer

        #region Private Binding Excecute Methods

        /// <summary>
        /// An async void wrapper, so the synchronous setter can start the save.
        /// ChangeIsVibrationActiveAsync catches and logs its own exceptions.
        /// </summary>
        private async void ExecuteChangeIsVibrationActive()
        {
            await ChangeIsVibrationActiveAsync();
        }

        public async void OnAppearing()
        {
            // Reports the screen to analytics with the shell user's id. If McUser is null, it
            // falls back to the string form of Guid.Empty.
            _firebaseAnalyticsService.SetCurrentScreen("LearnSettingPage", ((AppShell)AppShell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            IsBusy = true;

            try
            {
                // The option lists must exist before the FirstOrDefault lookups below run against
                // them. If a loader fails, its property stays unset and the lookup throws, which
                // the catch here then reports.
                LoadReverseModeOption();
                LoadShuffleModeOption();
                LoadWriteModeOption();

                var learnSettings = await _learnSettingsService.GetLearnSettingsAsync();
                // Stored settings are ints, matched by casting each option's enum. For example, a
                // stored value equal to (int)WriteModeType.Disable selects the "No" entry.
                SelectedWriteMode = WriteMode.FirstOrDefault(x => (int)x.WriteModeType == learnSettings.WriteMode);
                SelectedShuffleMode = ShuffleMode.FirstOrDefault(x => (int)x.ShuffleModeType == learnSettings.ShuffleMode);
                SelectedReverseMode = ReverseMode.FirstOrDefault(x => (int)x.ReverseModeType == learnSettings.ReverseMode);
                // This assignment goes through the setter, so loading also saves the same
                // vibration value again.
                IsVibrationActive = learnSettings.IsVibrationActive;
            }
            catch (Exception ex)
            {
                // Any failure while loading shows a generic translated alert and logs the
                // exception. IsBusy is still cleared in finally.
                await _dialogHelper.AlertAsync(TranslateExtensions.GetTranslation("ErrorTitle"), TranslateExtensions.GetTranslation("ErrorGeneralMessage"));
                _logService.LogException("Could not load LearnSettingPage", ex, LogSeverity.Error);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void LoadWriteModeOption()
        {
            try
            {
                // The order of the items is the order shown in the picker. Labels come from
                // translation keys, and the enum carries the value that is saved.
                WriteMode = new ObservableCollection<WriteMode>()
                {
                    new WriteMode(TranslateExtensions.GetTranslation("Yes"), WriteModeType.OnlyAccept),
                    new WriteMode(TranslateExtensions.GetTranslation("No"), WriteModeType.Disable)
                };
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not LoadWriteModeOption LearnSettingsViewModel" +
                    $"| UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private void LoadReverseModeOption()
        {
            try
            {
                // Three directions are offered. The FirstQuestion entry is the one
                // ExecuteChangeWriteModeAsync falls back to.
                ReverseMode = new ObservableCollection<ReverseMode>()
                {
                    new ReverseMode(TranslateExtensions.GetTranslation("QuestionFirst"), ReverseModeType.FirstQuestion),
                    new ReverseMode(TranslateExtensions.GetTranslation("AnswerFirst"), ReverseModeType.FirstAnswer),
                    new ReverseMode(TranslateExtensions.GetTranslation("ButtonShuffle"), ReverseModeType.Shuffle)
                };
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not LoadReverseModeOption LearnSettingsViewModel" +
                    $"| UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private void LoadShuffleModeOption()
        {
            try
            {
                // Two shuffle options. Unlike the other two lists, this one takes part in no
                // cross-setting rule.
                ShuffleMode = new ObservableCollection<ShuffleMode>()
                {
                    new ShuffleMode(TranslateExtensions.GetTranslation("ButtonOriginal"), ShuffleModeType.Original),
                    new ShuffleMode(TranslateExtensions.GetTranslation("ButtonShuffle"), ShuffleModeType.Shuffle)
                };
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not LoadShuffleModeOption LearnSettingsViewModel" +
                    $"| UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private async Task ExecuteChangeReverseAsync()
        {
            try
            {
                // The new direction is saved first. The rule check below then decides whether the
                // write mode has to give way.
                await _learnSettingsService.SetReverseMode(SelectedReverseMode.ReverseModeType);
                // Writing answers (OnlyAccept) is only allowed with FirstQuestion. For example,
                // choosing FirstAnswer while OnlyAccept is set switches the write mode to Disable.
                if (SelectedReverseMode.ReverseModeType != ReverseModeType.FirstQuestion && SelectedWriteMode.WriteModeType == WriteModeType.OnlyAccept)
                {
                    SelectedWriteMode = WriteMode.FirstOrDefault(x => x.WriteModeType == WriteModeType.Disable);
                    // The field holds the same object just assigned through the property, so the
                    // Disable choice is the one that is saved.
                    await _learnSettingsService.SetWriteMode(_selectedWriteMode.WriteModeType);
                    
                    // Shows an error toast at the bottom of the screen so the user sees why their
                    // other choice changed.
                    _dialogHelper.ShowToast("Antwort schreiben kannn nur bei Lernrichtung Frage zuerst ausgewählt werden!", ToastPosition.Bottom, AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not set ReverseMode in LearnSettingsViewModel " +
                    $"{SelectedReverseMode.ReverseModeType} " +
                    $"| UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private async Task ExecuteChangeShuffleModeAsync()
        {
            try
            {
                // Saves the shuffle choice as is; no other setting depends on it.
                await _learnSettingsService.SetShuffleMode(SelectedShuffleMode.ShuffleModeType);
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not set ShuffleMode in LearnSettingsViewModel " +
                    $"{SelectedShuffleMode.ShuffleModeType} " +
                    $"| UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private async Task ExecuteChangeWriteModeAsync()
        {
            try
            {
                // The write mode is saved before the check, so an OnlyAccept choice is kept and
                // the direction is changed to fit it, not the reverse.
                await _learnSettingsService.SetWriteMode(SelectedWriteMode.WriteModeType);
                if (SelectedReverseMode.ReverseModeType != ReverseModeType.FirstQuestion && SelectedWriteMode.WriteModeType == WriteModeType.OnlyAccept)
                {
                    // Forces the direction to FirstQuestion, the only one allowed with OnlyAccept,
                    // and then saves it, so both stored values satisfy the rule again.
                    SelectedReverseMode = ReverseMode.FirstOrDefault(x => x.ReverseModeType == ReverseModeType.FirstQuestion);
                    await _learnSettingsService.SetReverseMode(_selectedReverseMode.ReverseModeType);

                    _dialogHelper.ShowToast("Antwort schreiben kannn nur bei Lernrichtung Frage zuerst ausgewählt werden!", ToastPosition.Bottom, AlertType.Error);
                }
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not set WriteMode in LearnSettingsViewModel " +
                $"{SelectedWriteMode.WriteModeType} | " +
                $"UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        private async Task ChangeIsVibrationActiveAsync()
        {
            try
            {
                // Reads the property at call time, so the value saved is whatever
                // IsVibrationActive holds when this runs.
                await _learnSettingsService.SetVibrationActive(IsVibrationActive);
            }
            catch (Exception ex)
            {
                _logService.LogException($"Could not set IsVibrationActive in LearnSettingsViewModel" +
                    $" {IsVibrationActive} | UserId: {((AppShell)AppShell.Current).McUser?.UserId}", ex, LogSeverity.Error);
            }
        }

        #endregion Private Binding Excecute Methods
    }
}
