using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// State of one card in the running round; IsCorrect is null while the card is unanswered or
    /// skipped.
    /// </summary>
    [Table(nameof(TempLearn))]
    public class TempLearn
    {
        [PrimaryKey] public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public bool Asked { get; set; }
        public bool? IsCorrect { get; set; }
        public int CardLevel { get; set; }
    }
}
