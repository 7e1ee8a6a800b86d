/*
 * Models for a learning session: the learner's settings, the cards and answers used while
 * learning, check-box state for answers, progress counters, and the request and reply shapes that
 * save answers and card or card-set levels. LearnSettingInfo is the only class here that raises
 * change notifications, and it does so just for its shuffle, reverse, write, vibration and
 * card-count settings. ProgressStatus starts with a fresh SystemProgressStatus, whose five
 * percentage strings start empty rather than null. The two update payloads can carry an Exception
 * beside their success flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zalravel.MemoCard.Contracts.Enums.Learn;

namespace Zalravel.MemoCard.Contracts.Models
{
    /// <summary>
    /// Same shape as LanguageType: ToString returns Type, so converting a Gender to a string gives
    /// its text.
    /// </summary>
    public class Gender
    {
        public int Id { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return Type;
        }
    }

    /// <summary>
    /// Check-box state tied to one answer by CardAnswerId. Setting these plain properties raises no
    /// change event, unlike LearnSettingInfo.
    /// </summary>
    public class BindableCheckBoxModel
    {
        public Guid CardAnswerId { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsChecked { get; set; }
        public bool IsCorrect { get; set; }
        public bool IsWrong { get; set; }
        public string MenuTitle { get; set; }
        public string IconSource { get; set; }
    }

    public class CheckBoxResult
    {
        /// <summary>
        /// Creating the list here makes CheckBoxList start empty, not null, although the setter can
        /// still replace it.
        /// </summary>
        public CheckBoxResult()
        {
            CheckBoxList = new List<BindableCheckBoxModel>();
        }

        public List<BindableCheckBoxModel> CheckBoxList { get; set; }
        public bool IsCorrect { get; set; }
    }

    /// <summary>
    /// Card as used during learning, with its level and answers. LearningCardAnswer is not
    /// initialised, so it is null until assigned.
    /// </summary>
    public class LearningCard
    {
        public Guid CardSetId { get; set; }
        public Guid CardId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public int CardLevel { get; set; }
        public List<LearningCardAnswer> LearningCardAnswer { get; set; }
    }

    public class LearningCardAnswer
    {
        public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
    }

    /// <summary>
    /// Settings for one learning round. Only the six field-backed properties below raise
    /// PropertyChanged; the auto-properties above raise nothing when set.
    /// </summary>
    public class LearnSettingInfo : System.ComponentModel.INotifyPropertyChanged
    {
        public int CardSetLevel { get; set; }
        public LearnMode LearnMode { get; set; }
        public Guid CardSetId { get; set; }
        public Guid UserId { get; set; }
        public Guid LearnRoundId { get; set; }
        public string CardSetName { get; set; }

        int _shuffleMode;
        /// <summary>
        /// Stored as an int, not as the ShuffleModeType enum used by the ShuffleMode class in
        /// Settings. The setter raises PropertyChanged on every assignment, even when the value is
        /// unchanged, and ReverseMode and WriteMode below do the same.
        /// </summary>
        public int ShuffleMode
        {
            get
            {
                return _shuffleMode;
            }
            set
            {
                _shuffleMode = value;
                NotifyPropertyChanged();
            }
        }

        int _reverseMode;
        public int ReverseMode
        {
            get
            {
                return _reverseMode;
            }
            set
            {
                _reverseMode = value;
                NotifyPropertyChanged();
            }
        }

        int _writeMode;
        public int WriteMode
        {
            get
            {
                return _writeMode;
            }
            set
            {
                _writeMode = value;
                NotifyPropertyChanged();
            }
        }

        bool _isVibrationActive;
        public bool IsVibrationActive
        {
            get
            {
                return _isVibrationActive;
            }
            set
            {
                _isVibrationActive = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, so null and zero are distinct values here, unlike CardsToLearnTotal.
        /// </summary>
        int? _cardsToLearn;
        public int? CardsToLearn
        {
            get
            {
                return _cardsToLearn;
            }
            set
            {
                _cardsToLearn = value;
                NotifyPropertyChanged();
            }
        }

        int _cardsToLearnTotal;
        public int CardsToLearnTotal
        {
            get
            {
                return _cardsToLearnTotal;
            }
            set
            {
                _cardsToLearnTotal = value;
                NotifyPropertyChanged();
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name; for example, the ReverseMode
        /// setter sends "ReverseMode". With no subscribers the event is null, and the check skips
        /// the call.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Counters for a learning round. PercentageOfDone is text, so any number formatting happens
    /// wherever it is set.
    /// </summary>
    public class ProgressStatus
    {
        public int AnsweredWrong { get; set; }
        public int AnsweredCorrect { get; set; }
        public int Skipped { get; set; }
        public int CardLearned { get; set; }
        public int CardToLearn { get; set; }
        public int TotalCardCount { get; set; }
        /// <summary>
        /// Starts as a new instance, so it is not null unless it is replaced.
        /// </summary>
        public SystemProgressStatus SystemProgressStatus { get; set; } = new SystemProgressStatus();
        public string PercentageOfDone { get; set; }
    }

    /// <summary>
    /// A count, a done flag and a percentage string for each of five levels; the strings start as
    /// empty strings, not null.
    /// </summary>
    public class SystemProgressStatus
    {
        public int Level1 { get; set; }
        public bool IsLevel1Done { get; set; }
        public int Level2 { get; set; }
        public bool IsLevel2Done { get; set; }
        public int Level3 { get; set; }
        public bool IsLevel3Done { get; set; }
        public int Level4 { get; set; }
        public bool IsLevel4Done { get; set; }
        public int Level5 { get; set; }
        public bool IsLevel5Done { get; set; }

        public string Level1Percentage { get; set; } = string.Empty;
        public string Level2Percentage { get; set; } = string.Empty;
        public string Level3Percentage { get; set; } = string.Empty;
        public string Level4Percentage { get; set; } = string.Empty;
        public string Level5Percentage { get; set; } = string.Empty;
    }

    /// <summary>
    /// Result of one answered card, sent to be saved: the card and card-set levels and rounds, the
    /// learn round id, a learn system type, and start and end times.
    /// </summary>
    public class QuestionResultInput : BaseInput
    {
        public bool AnswerCorrect { get; set; }
        public Guid CardId { get; set; }
        public int CardLevel { get; set; }
        public int CardRound { get; set; }
        public Guid CardSetId { get; set; }
        public int CardSetLevel { get; set; }
        public int CardSetRound { get; set; }
        public int ControlType { get; set; }
        public Guid UserId { get; set; }
        public DateTime DateTime { get; set; }
        public Guid LearnRoundId { get; set; }
        public int LearnSystemType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class QuestionResultPayload
    {
        public bool SavedSuccessfully { get; set; }
    }

    public class UpdateCardLevelInput : BaseInput
    {
        public Guid UserId { get; set; }
        public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public int CardLevel { get; set; }
        public int ChangedAt { get; set; }
        public int ControlType { get; set; }
        public bool ApplyToCardSet { get; set; }
    }

    /// <summary>
    /// Carries the Exception object itself beside the flag, so a failure's details come back in the
    /// reply.
    /// </summary>
    public class UpdateCardLevelPayload
    {
        public bool SavedSuccessfully { get; set; }
        public Exception Exception { get; set; }
    }

    public class UpdateCardSetLevelInput : BaseInput
    {
        public Guid UserId { get; set; }
        public Guid CardSetId { get; set; }
        public int CardSetLevel { get; set; }
        public int ChangedAt { get; set; }
    }

    /// <summary>
    /// Same shape as UpdateCardLevelPayload, for card-set level changes.
    /// </summary>
    public class UpdateCardSetLevelPayload
    {
        public bool SavedSuccessfully { get; set; }
        public Exception Exception { get; set; }
    }
}
