/*
 * Reply to a card set change: the set and folder ids, a success flag, a category image URL and
 * translated category text.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class ModifyCardSetPayload
    {
        public Guid CardSetId { get; set; }
        public bool IsSuccess { get; set; }
        public string CategoryImageUrl { get; set; }
        public string TranslatedCategory { get; set; }
        public Guid CardSetFolderId { get; set; }
    }
}
