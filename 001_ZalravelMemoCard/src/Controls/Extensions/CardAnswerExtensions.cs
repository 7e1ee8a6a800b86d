/*
 * Turns stored card answers into edit models, copying each answer's fields and giving every result
 * the same modify state.
 */
using System.Collections.Generic;
using System.Linq;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;

namespace Zalravel.MemoCard.Controls.Extensions
{
    public static class CardAnswerExtensions
    {
        /// <summary>
        /// ToList builds the list once, at call time, so later changes to the source sequence are
        /// not seen in the returned list.
        /// </summary>
        public static IEnumerable<EditCardAnswer> ToEditCardAnswer(
            this IEnumerable<CardAnswer> cardAnswers,
            ModifyState modifyState) =>
            cardAnswers
            .Select(cardAnswer =>
                new EditCardAnswer
                {
                    AnswerText = cardAnswer.AnswerText,
                    CardId = cardAnswer.CardId,
                    IsCorrect = cardAnswer.IsCorrect,
                    CardAnswerId = cardAnswer.CardAnswerId,
                    CardAnswerState = modifyState
                })
            .ToList();
    }
}
