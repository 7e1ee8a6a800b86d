namespace Zalravel.MemoCard.Contracts.Enums.Settings
{
    /// <summary>
    /// App theme, stored by name in AppSettings.AppTheme. DarkTheme, LightTheme and MemoCardLight
    /// are other names for Dark and Light.
    /// </summary>
    public enum ThemeType
    {
        Auto = 0,
        System = 1,
        Light = 2,
        LightTheme = Light,
        MemoCardLight = Light,
        Dark = 3,
        DarkTheme = Dark,
        FenmeTorLight = 4,
        FenmeTorDark = 5
    }
}
