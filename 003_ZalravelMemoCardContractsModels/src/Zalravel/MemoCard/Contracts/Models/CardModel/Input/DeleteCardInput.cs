/*
 * Request naming the user and the card to delete, plus a reply declared in the Models namespace
 * that holds only a success flag.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.CardModel.Input
{
    public class DeleteCardInput : BaseInput
    {
        public Guid UserId { get; set; }
        public Guid CardId { get; set; }
    }
}

namespace Zalravel.MemoCard.Contracts.Models
{
    public class DeleteCardPayload
    {
        public bool IsSuccess { get; set; }
    }
}
