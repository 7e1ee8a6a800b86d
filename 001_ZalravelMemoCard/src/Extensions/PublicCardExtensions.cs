/*
 * Turns a public card detail into a ViewCardModel and uses ControlType to choose how the back of
 * the card is filled.
 */
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Extensions
{
    public static class PublicCardExtensions
    {
        public static ViewCardModel ToViewCardModel(this PublicCardDetail publicCardDetail, ICardService cardService)
        {
            // When ControlType is 1, the card gets no answers and keeps its BackText. Any other
            // value converts CardAnswer, and the card service builds the back from those converted
            // answers.
            var cardAnswerModel = publicCardDetail.ControlType == 1
                ? new System.Collections.Generic.List<ViewCardAnswerModel>()
                : publicCardDetail.CardAnswer.ToViewCardAnswerModel();

            // Every card built here is marked Active, and the other fields are copied unchanged.
            return new ViewCardModel
            {
                Active = true,
                FrontText = publicCardDetail.FrontText,
                BackText = publicCardDetail.ControlType == 1
                    ? publicCardDetail.BackText
                    : cardService.CreateCheckBoxControl(cardAnswerModel),
                CardAnswer = cardAnswerModel,
                CardSetId = publicCardDetail.CardSetId,
                CardId = publicCardDetail.CardId,
                ControlType = publicCardDetail.ControlType,
                OrderIndex = publicCardDetail.OrderIndex
            };
        }
    }
}
