/*
 * Copies each public card answer detail, field by field, into a ViewCardAnswerModel.
 */
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel.Payload;
using System.Linq;

namespace Zalravel.MemoCard.Extensions
{
    public static class PublicCardAnswerDetailExtension
    {
        public static List<ViewCardAnswerModel> ToViewCardAnswerModel(this IEnumerable<PublicCardAnswerDetail> cardAnswerDetail)
        {
            // ToList runs the query at once and returns a new list. Empty input gives an empty
            // list, and null input makes Select throw.
            return cardAnswerDetail.Select(item => new ViewCardAnswerModel
            {
                CardAnswerId = item.CardAnswerId,
                CardId = item.CardId,
                AnswerText = item.AnswerText,
                IsCorrect = item.IsCorrect
            }).ToList();
        }
    }
}
