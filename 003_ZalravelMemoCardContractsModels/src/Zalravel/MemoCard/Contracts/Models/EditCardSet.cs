/*
 * Editable card set fields, marked [Serializable]. Categories are integer ids, and MainLanguage is
 * a nullable int, so it may be unset.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    [Serializable]
    public class EditCardSet
    {
        public Guid CardSetId { get; set; }
        public Guid FolderId { get; set; }
        public string CardSetName { get; set; }
        public string CardSetDesc { get; set; }
        public int MainCategory { get; set; }
        public int SubCategory { get; set; }
        public bool IsPublic { get; set; }
        public int? MainLanguage { get; set; }
    }
}
