namespace Zalravel.MemoCard.Control.Enum
{
    /// <summary>
    /// Reverse mode of a learn session, in the numbers of LearnSettingInfo.ReverseMode
    /// (ReverseModeType): question first, answer first, or a coin flip per card.
    /// </summary>
    public enum ReverseMode
    {
        PerQuestion = 1,
        PerCard = 2,
        PerChance = 3
    }

    /// <summary>
    /// Kind of a card, in the numbers of Card.ControlType (1 is a text card).
    /// </summary>
    public enum CardType
    {
        MultipleChoice = 2
    }

    /// <summary>
    /// Control a learning card is answered with, in the numbers of LearningCard.ControlType.
    /// </summary>
    public enum LearnControlType
    {
        CheckBox = 2
    }
}
