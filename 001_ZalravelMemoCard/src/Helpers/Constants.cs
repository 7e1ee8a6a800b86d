/*
 * Nested static classes scope compile-time string constants, reached as
 * Constants.Preferences.Settings.DefaultAppLanguage and Constants.Preferences.Settings.Language.
 */
namespace Zalravel.MemoCard.Helpers
{
    public static class Constants
    {
        #region Preferences

        public static class Preferences
        {
            #region Settings

            public static class Settings
            {
                public const string DefaultAppLanguage = "en-GB";
                public const string Language = "Language";
            }

            #endregion
        }

        #endregion
    }
}
