using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// A card of a set. ControlType 1 is a text card, 2 a multiple-choice card; ChangedAt is in
    /// unix seconds.
    /// </summary>
    [Table(nameof(Card))]
    public class Card
    {
        [PrimaryKey] public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public int CardLevel { get; set; }
        public bool IsDirty { get; set; }
        public int ChangedAt { get; set; }
        public bool Active { get; set; }
        public int OrderIndex { get; set; }
    }
}
