/*
 * Contract for building the list of language choices and checking a language string against the
 * supported ones.
 */
using System.Collections.ObjectModel;
using Zalravel.MemoCard.Contracts.Models.Language;

namespace Zalravel.MemoCard.Helpers.Language
{
    public interface ILanguageHelpers
    {
        ObservableCollection<LanguageType> InitLanguages();
        string ValidateSupportedLanguage(string language);
    }
}
