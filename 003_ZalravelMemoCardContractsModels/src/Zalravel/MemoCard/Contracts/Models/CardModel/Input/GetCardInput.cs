/*
 * Request for the cards of one card set on behalf of a user, plus the reply GetCardPayload, which
 * holds those cards as a list of EditCard.
 */
using System;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.CardModel;

namespace Zalravel.MemoCard.Contracts.Models.CardModel.Input
{
    public class GetCardInput : BaseInput
    {
        public Guid CardSetId { get; set; }
        public Guid UserId { get; set; }
    }
}

namespace Zalravel.MemoCard.Contracts.Models
{
    public class GetCardPayload
    {
        public List<EditCard> EditCard { get; set; }
    }
}
