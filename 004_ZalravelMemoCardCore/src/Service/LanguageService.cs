/*
 * Supplies two fixed language lists, a main set of four and a larger set of others, each entry
 * pairing a numeric Id with a Type string. Every call builds fresh list and entry objects, so
 * callers may sort, filter or edit a result without affecting later calls. The two lists share no
 * Id, and the class holds no state and reads no external data.
 */
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.Language;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Holds the available languages for the application
    /// </summary>
    public class LanguageService : ILanguageService
    {
        /// <summary>
        /// Ids run 1 to 4 here while the other list starts at 7, so Ids 5 and 6 appear in neither
        /// list.
        /// </summary>
        public List<LanguageType> GetMainLanguages()
        {
            // Here each Id equals its list index plus one, a pattern the other list does not keep.
            return new List<LanguageType>
                   {
                       new LanguageType { Id = 1, Type = "LanguageGerman" }, // German
                       new LanguageType { Id = 2, Type = "LanguageEnglish" }, // English
                       new LanguageType { Id = 3, Type = "LanguageFrench" }, // French
                       new LanguageType { Id = 4, Type = "LanguageItalian" } // Italian
                   };
        }

        /// <summary>
        /// Returns 43 entries, none of whose Ids overlap the main list.
        /// </summary>
        public List<LanguageType> GetOtherLanguages()
        {
            // Entries are ordered by ascending Id, not by name, so for example Dutch (42) follows
            // Hindi (41) and Croatian (66) follows Corsican (65); callers wanting alphabetical
            // order must sort the result themselves. The Ids have gaps, so look entries up by Id
            // rather than using an Id as an index: Id 7 sits at index 0 and Id 130 at index 42.
            return new List<LanguageType>
            {
                new LanguageType() { Id = 7, Type = "LanguageAfrikaans" }, // Afrikaans
                new LanguageType() { Id = 8, Type = "LanguageAlbanian" }, // Albanian
                new LanguageType() { Id = 10, Type = "LanguageArabic" }, // Arabic
                new LanguageType() { Id = 11, Type = "LanguageArmenian" }, // Armenian
                new LanguageType() { Id = 16, Type = "LanguageBasque" }, // Basque
                new LanguageType() { Id = 18, Type = "LanguageBengali" }, // Bengali
                new LanguageType() { Id = 21, Type = "LanguageBreton" }, // Breton
                new LanguageType() { Id = 22, Type = "LanguageBulgarian" }, // Bulgarian
                new LanguageType() { Id = 24, Type = "LanguageChinese" }, // Chinese
                new LanguageType() { Id = 25, Type = "LanguageDanish" }, // Danish
                new LanguageType() { Id = 27, Type = "LanguageEsperanto" }, // Esperanto
                new LanguageType() { Id = 28, Type = "LanguageEstonian" }, // Estonian
                new LanguageType() { Id = 29, Type = "LanguageFaroese" }, // Faroese
                new LanguageType() { Id = 31, Type = "LanguageFinnish" }, // Finnish
                new LanguageType() { Id = 32, Type = "LanguageFrisian" }, // Frisian
                new LanguageType() { Id = 35, Type = "LanguageGreek" }, // Greek
                new LanguageType() { Id = 39, Type = "LanguageHebrew" }, // Hebrew
                new LanguageType() { Id = 41, Type = "LanguageHindi" }, // Hindi
                new LanguageType() { Id = 42, Type = "LanguageDutch" }, // Dutch
                new LanguageType() { Id = 43, Type = "LanguageIndonesian" }, // Indonesian
                new LanguageType() { Id = 48, Type = "LanguageIrish" }, // Irish
                new LanguageType() { Id = 49, Type = "LanguageIcelandic" }, // Icelandic
                new LanguageType() { Id = 50, Type = "LanguageJapanese" }, // Japanese
                new LanguageType() { Id = 58, Type = "LanguageKazakh" }, // Kazakh
                new LanguageType() { Id = 64, Type = "LanguageKorean" }, // Korean
                new LanguageType() { Id = 65, Type = "LanguageCorsican" }, // Korsican
                new LanguageType() { Id = 66, Type = "LanguageCroatian" }, // Croatian
                new LanguageType() { Id = 70, Type = "LanguageLetvian" }, // Letwian
                new LanguageType() { Id = 79, Type = "LanguageMacedonian" }, // Mazedonian
                new LanguageType() { Id = 84, Type = "LanguageNorwegian" }, // Norwegian
                new LanguageType() { Id = 90, Type = "LanguagePolish" }, // Polish
                new LanguageType() { Id = 91, Type = "LanguagePortuguese" }, // Portuguese
                new LanguageType() { Id = 95, Type = "LanguageRomanian" }, // Romanian
                new LanguageType() { Id = 96, Type = "LanguageRussian" }, // Russian
                new LanguageType() { Id = 102, Type = "LanguageSwedish" }, // Swedish
                new LanguageType() { Id = 103, Type = "LanguageSerbian" }, // Serbian
                new LanguageType() { Id = 107, Type = "LanguageSlovakian" }, // Slowakian
                new LanguageType() { Id = 108, Type = "LanguageSlovenian" }, // Slovenian
                new LanguageType() { Id = 110, Type = "LanguageSpanish" }, // Spanish
                new LanguageType() { Id = 123, Type = "LanguageCzech" }, // Czech
                new LanguageType() { Id = 125, Type = "LanguageTurkish" }, // Turkish
                new LanguageType() { Id = 129, Type = "LanguageUkrainian" }, // Ukrainian
                new LanguageType() { Id = 130, Type = "LanguageHungarian" } // Hungarian
            };
        }
    }
}
