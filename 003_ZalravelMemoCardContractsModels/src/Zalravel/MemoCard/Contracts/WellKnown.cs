/*
 * Nested static classes that give constants a dotted path. The default app theme is the name of
 * ThemeType.MemoCardLight, computed once when the class initialises.
 */
using Zalravel.MemoCard.Contracts.Enums.Settings;

namespace Zalravel.MemoCard.Contracts
{
    public static class WellKnown
    {
        public static class Constants
        {
            public static class Preferences
            {
                public static class Settings
                {
                    /// <summary>
                    /// An enum's ToString gives the member name, so renaming MemoCardLight changes
                    /// this default string.
                    /// </summary>
                    public static readonly string DefaultAppTheme = ThemeType.MemoCardLight.ToString();
                }
            }
        }
    }
}
