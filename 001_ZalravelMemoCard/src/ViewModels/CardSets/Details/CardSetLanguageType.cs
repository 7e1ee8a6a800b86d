namespace Zalravel.MemoCard.ViewModels.CardSets.Details
{
    /// <summary>
    /// Language filter values of SearchFilterInput.SelectedLanguage; the language ids start at 1.
    /// </summary>
    public static class CardSetLanguageType
    {
        /// <summary>
        /// No language filter: card sets of every language.
        /// </summary>
        public const int All = 0;
    }
}
