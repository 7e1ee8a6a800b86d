/*
 * Request for one card set by id for a given user, with BaseInput's common fields.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.CardSets
{
    public class GetCardSetInput : BaseInput
    {
        public Guid CardSetId { get; set; }

        public Guid UserId { get; set; }
    }
}
