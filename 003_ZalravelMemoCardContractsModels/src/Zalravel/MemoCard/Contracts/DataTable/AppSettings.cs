/*
 * SQLite row type that stores the app's sort, theme and language preferences under an
 * auto-incremented integer key.
 */
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// nameof ties the table name to the class name, so renaming the class also renames the table.
    /// </summary>
    [Table(nameof(AppSettings))]
    public class AppSettings
    {
        [PrimaryKey, AutoIncrement] public int InternalId { get; set; }
        public bool IsAlphabeticalSort { get; set; }
        public bool IsNewestSort { get; set; }
        public string AppTheme { get; set; }
        public bool IsSystemColorTheme { get; set; }
        public string PreferredLanguage { get; set; }
    }
}
