/*
 * Immutable summary of a card set. Every property is get-only and set once by the constructor, so
 * changing any value means building a new instance.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class CardSetInfo
    {
        public bool IsPublic { get; }
        public Guid CardSetId { get; }
        public string CardSetName { get; }
        public string Category { get; }
        public int CardCount { get; }
        public bool IsInLearnGroup { get; }
        public Guid CardSetFolderId { get; }
        public DateTime CreateDate { get; }

        /// <summary>
        /// Parameter order differs from property order, with isPublic last after createDate.
        /// Positional callers must follow this list, not the property layout.
        /// </summary>
        public CardSetInfo(Guid cardSetId,
            string cardSetName,
            string category,
            int cardCount,
            bool isInLearnGroup,
            Guid cardSetFolderId,
            DateTime createDate,
            bool isPublic)
        {
            CardSetId = cardSetId;
            CardSetName = cardSetName;
            Category = category;
            CardCount = cardCount;
            IsInLearnGroup = isInLearnGroup;
            CardSetFolderId = cardSetFolderId;
            CreateDate = createDate;
            IsPublic = isPublic;
        }
    }
}
