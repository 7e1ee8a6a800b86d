using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// A local card set. Category is the shown category text; MainCategoryId and SubCategoryId hold
    /// category ids. CardCount is kept on the row so a list needs no count query.
    /// </summary>
    [Table(nameof(CardSet))]
    public class CardSet
    {
        [PrimaryKey] public Guid CardSetId { get; set; }
        public string CardSetName { get; set; }
        public string CardSetDesc { get; set; }
        public int CardSetLevel { get; set; }
        public int ChangedAt { get; set; }
        public bool IsDirty { get; set; }
        public string Category { get; set; }
        public Guid CardSetFolderId { get; set; }
        public bool IsInLearnGroup { get; set; }
        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public int LanguageId { get; set; }
        public bool IsPublic { get; set; }
        public DateTime CreateDate { get; set; }
        public int CardCount { get; set; }
    }
}
