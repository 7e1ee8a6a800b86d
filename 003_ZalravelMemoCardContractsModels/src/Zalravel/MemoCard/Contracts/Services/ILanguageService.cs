/*
 * Returns the languages split into two lists: the main languages and the other languages.
 */
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.Language;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ILanguageService
    {
        List<LanguageType> GetMainLanguages();
        List<LanguageType> GetOtherLanguages();
    }
}
