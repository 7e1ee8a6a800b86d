/*
 * Display shape of a card: front and back text, control type, order, an active flag and its
 * answers.
 */
using System;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;

namespace Zalravel.MemoCard.Contracts.Models.CardModel
{
    public class ViewCardModel
    {
        public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public int OrderIndex { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Starts as an empty list, so it can be iterated without a null check unless it is set to
        /// null.
        /// </summary>
        public List<ViewCardAnswerModel> CardAnswer { get; set; } = new List<ViewCardAnswerModel>();
    }
}
