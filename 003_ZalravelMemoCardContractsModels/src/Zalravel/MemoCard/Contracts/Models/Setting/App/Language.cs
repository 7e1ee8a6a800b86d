/*
 * Language entry built from a name and a CI string; both stay settable after construction.
 */
namespace Zalravel.MemoCard.Contracts.Models.Setting.App
{
    public class Language
    {
        public Language(string languageName, string ci)
        {
            LanguageName = languageName;
            CI = ci;
        }

        public string LanguageName { get; set; }
        public string CI { get; set; }
    }
}
