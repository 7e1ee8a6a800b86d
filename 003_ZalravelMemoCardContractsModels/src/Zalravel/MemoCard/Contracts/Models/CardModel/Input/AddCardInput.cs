/*
 * Request to add a card, pairing a user id with the EditCard to store. The reply,
 * UpsertCardPayload, sits in the Models namespace and returns the card with a success flag.
 */
using System;
using Zalravel.MemoCard.Contracts.Models.CardModel;

namespace Zalravel.MemoCard.Contracts.Models.CardModel.Input
{
    public class AddCardInput : BaseInput
    {
        public Guid UserId { get; set; }
        public EditCard EditCard { get; set; }
    }
}

namespace Zalravel.MemoCard.Contracts.Models
{
    public class UpsertCardPayload
    {
        public EditCard Card { get; set; }
        public bool IsSuccess { get; set; }
    }
}
