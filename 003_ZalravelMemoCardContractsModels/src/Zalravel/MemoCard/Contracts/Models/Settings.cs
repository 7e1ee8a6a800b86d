/*
 * Setting models whose constructors fill every property. AppSetting mirrors the preference columns
 * of the SQLite AppSettings row without its integer key. ReverseMode, ShuffleMode and WriteMode
 * each pair a name string with an enum value. LearnSettingInfo stores these three modes as plain
 * ints rather than as these types.
 */
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Enums.Learn;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class AppSetting
    {
        /// <summary>
        /// Argument order follows the AppSettings columns: the two sort flags, then theme,
        /// system-theme flag and language. Swapping the two leading bools still compiles but mixes
        /// up the sort settings.
        /// </summary>
        public AppSetting(bool isAlphabeticalSort, bool isNewestSort, string appTheme, bool isSystemColorTheme, string preferredLanguage)
        {
            IsAlphabeticalSort = isAlphabeticalSort;
            IsNewestSort = isNewestSort;
            AppTheme = appTheme;
            IsSystemColorTheme = isSystemColorTheme;
            PreferredLanguage = preferredLanguage;
        }

        public bool IsAlphabeticalSort { get; set; }
        public bool IsNewestSort { get; set; }
        public string AppTheme { get; set; }
        public bool IsSystemColorTheme { get; set; }
        public string PreferredLanguage { get; set; }
    }

    public class ReverseMode
    {
        /// <summary>
        /// Parameters take the name first, then the enum, which ShuffleMode and WriteMode follow
        /// too.
        /// </summary>
        public ReverseMode(string reverseModeName, ReverseModeType reverseModeType)
        {
            ReverseModeName = reverseModeName;
            ReverseModeType = reverseModeType;
        }

        public ReverseModeType ReverseModeType { get; set; }
        public string ReverseModeName { get; set; }
    }

    public class ShuffleMode
    {
        public ShuffleMode(string shuffleModeName, ShuffleModeType shuffleModeType)
        {
            ShuffleModeName = shuffleModeName;
            ShuffleModeType = shuffleModeType;
        }

        public string ShuffleModeName { get; set; }
        public ShuffleModeType ShuffleModeType { get; set; }
    }

    public class WriteMode
    {
        public WriteMode(string writeModeName, WriteModeType writeModeType)
        {
            WriteModeName = writeModeName;
            WriteModeType = writeModeType;
        }

        public string WriteModeName { get; set; }
        public WriteModeType WriteModeType { get; set; }
    }
}
