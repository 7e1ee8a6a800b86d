/*
 * Pairs a card set id with a user id and does not derive from BaseInput.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.CardSets
{
    public class CopyCardSetModel
    {
        public Guid CardSetId { get; set; }
        public Guid UserId { get; set; }
    }
}
