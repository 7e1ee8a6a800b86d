namespace Zalravel.MemoCard.Contracts.Enums.Learn
{
    /// <summary>
    /// Learn method; its name picks the method and is stored by name in a learn config.
    /// </summary>
    public enum LearnMode
    {
        Simple = 0,
        System = 1,
        Exam = 2,
        Custom = 3
    }

    /// <summary>
    /// Stored as its number in LearnSetting.ShuffleMode and LearnSettingInfo.ShuffleMode.
    /// </summary>
    public enum ShuffleModeType
    {
        Original = 1,
        Shuffle = 2
    }

    /// <summary>
    /// Stored as its number in LearnSetting.ReverseMode and LearnSettingInfo.ReverseMode.
    /// </summary>
    public enum ReverseModeType
    {
        FirstQuestion = 1,
        FirstAnswer = 2,
        Shuffle = 3
    }

    /// <summary>
    /// Stored as its number in LearnSetting.WriteMode and LearnSettingInfo.WriteMode.
    /// </summary>
    public enum WriteModeType
    {
        Disable = 1,
        OnlyAccept = 2
    }

    /// <summary>
    /// How a round starts. The numbers are the restart buttons' command parameters; Core and the
    /// app use different names for the same value.
    /// </summary>
    public enum RestartType
    {
        FirstStart = 0,
        Full = FirstStart,
        Restart = FirstStart,
        System = FirstStart,
        Resume = FirstStart,
        RetryIncorrect = 1,
        WrongOnly = RetryIncorrect,
        RetryUnanswered = 2,
        CurrentOnly = 3
    }

    /// <summary>
    /// State of a system-mode round after an answer; Core and the app use different names for the
    /// same value.
    /// </summary>
    public enum LearnProcessStatusType
    {
        Finished = 0,
        None = Finished,
        Continue = 1,
        NewRound = Continue,
        NextLevelReady = 2,
        NewLearnPart = NextLevelReady
    }

    /// <summary>
    /// Compared with LearnSettingInfo.ShuffleMode; ShuffleEverything is ShuffleModeType.Shuffle.
    /// </summary>
    public enum LearnShuffeMode
    {
        ShuffleEverything = 2
    }

    /// <summary>
    /// Compared with LearnSettingInfo.ReverseMode, in the numbers of ReverseModeType: answer first
    /// shows the correct answers ticked in place of the question, and the coin flip ticks them only
    /// on the reverse side.
    /// </summary>
    public enum LernReverseMode
    {
        NoReverse = 1,
        ReverseQuestion = 2,
        ReverseAnswer = 3
    }
}
