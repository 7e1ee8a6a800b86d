/*
 * Builds an edit model from a stored card and its answers. It copies the card's fields and
 * converts the answers through CardAnswerExtensions, using the same modify state for both.
 */
using System.Collections.Generic;
using System.Linq;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;

namespace Zalravel.MemoCard.Controls.Extensions
{
    public static class CardExtensions
    {
        /// <summary>
        /// modifyState defaults to Insert and goes both to the card and to every answer, so a
        /// single call gives the whole card one state.
        /// </summary>
        public static EditCard ToEditCard(this Contracts.DataTable.Card card, IEnumerable<CardAnswer> cardAnswer, ModifyState modifyState = ModifyState.Insert) =>
            new EditCard
            {
                Active = card.Active,
                BackText = card.BackText,
                CardId = card.CardId,
                ControlType = card.ControlType,
                FrontText = card.FrontText,
                OrderIndex = card.OrderIndex,
                CardSetId = card.CardSetId,
                ModifyState = modifyState,
                CardAnswer = CardAnswerExtensions.ToEditCardAnswer(cardAnswer, modifyState).ToList()
            };
    }
}
