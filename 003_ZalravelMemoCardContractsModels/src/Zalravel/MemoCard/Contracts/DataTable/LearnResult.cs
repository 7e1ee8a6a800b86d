using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// Result of one finished round of a card set.
    /// </summary>
    [Table(nameof(LearnResult))]
    public class LearnResult
    {
        [PrimaryKey, AutoIncrement] public int RowId { get; set; }
        public Guid CardSetId { get; set; }
        public DateTime DateTime { get; set; }
        public int Result { get; set; }
    }
}
