/*
 * Supplies the language list for selection and maps a requested language code onto one the app
 * supports. The list holds the service's main languages first and then its other languages, each
 * group sorted by translated name. As a result, a main language always comes before any other
 * language, whatever the alphabetical order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Zalravel.MemoCard.Contracts.Models.Language;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.Helpers.Language
{
    public class LanguageHelpers : ILanguageHelpers
    {
        private readonly ILanguageService _languageService;

        public LanguageHelpers(ILanguageService languageService)
        {
            _languageService = languageService;
        }

        public ObservableCollection<LanguageType> InitLanguages()
        {
            var languages = new ObservableCollection<LanguageType>();

            foreach (var language in _languageService.GetMainLanguages().Select(language => new LanguageType
            {
                Type = language.Type.GetTranslation(),
                Id = language.Id
            }).ToList().OrderBy(x => x.Type))
            {
                languages.Add(language);
            }

            foreach (var language in _languageService.GetOtherLanguages().Select(language => new LanguageType
            {
                Type = language.Type.GetTranslation(),
                Id = language.Id
            }).ToList().OrderBy(x => x.Type))
            {
                languages.Add(language);
            }

            return languages;
        }

        public string ValidateSupportedLanguage(string language)
        {
            // Only the four listed codes pass through unchanged. The match is exact and
            // case-sensitive, so "de" stays "de" while "DE", "es" or null all become "en".
            const string defaultLanguage = "en";

            switch (language)
            {
                case "en":
                case "de":
                case "fr":
                case "it":
                    return language;
                default:
                    return defaultLanguage;
            }
        }
    }
}
