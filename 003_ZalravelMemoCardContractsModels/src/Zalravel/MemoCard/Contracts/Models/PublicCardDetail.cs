/*
 * Card of a public card set with text for both sides, control type, order and
 * PublicCardAnswerDetail answers. Unlike ViewCardModel it has no Active flag, and its answer list
 * starts null.
 */
using System;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel.Payload;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class PublicCardDetail
    {
        public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public int OrderIndex { get; set; }
        public List<PublicCardAnswerDetail> CardAnswer { get; set; }
    }
}
