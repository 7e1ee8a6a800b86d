using System;
using System.IO;
using SQLite;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Core.Configuration;

namespace Zalravel.MemoCard.DataAccess
{
    /// <summary>
    /// The app's local database file in the user's local application data folder. Every table
    /// exists once the constructor has returned.
    /// </summary>
    public class MemoCardDatabase
    {
        /// <summary>
        /// Every table of the local database, in the order they are created and emptied.
        /// </summary>
        internal static readonly Type[] TableTypes =
        {
            typeof(McUser), typeof(CardSet), typeof(Card), typeof(CardAnswer), typeof(CardSetFolder),
            typeof(TempLearn), typeof(CurrentLearnConfig), typeof(LearnResult), typeof(QuestionResult),
            typeof(LearnSetting), typeof(AppSettings)
        };

        public MemoCardDatabase()
        {
            // Create makes the folder on a system where it does not exist yet.
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            SqLiteConnection = new SQLiteAsyncConnection(Path.Combine(folder, HttpClientSettings.McDataBaseName));
            SqLiteConnection.CreateTablesAsync(CreateFlags.None, TableTypes).Wait();
        }

        /// <summary>
        /// The one connection the app shares; the container hands it to the repository.
        /// </summary>
        public SQLiteAsyncConnection SqLiteConnection { get; }
    }
}
