/*
 * Editable card with text for both sides, control type, order, level, change markers and its list
 * of EditCardAnswer entries.
 */
using System;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;

namespace Zalravel.MemoCard.Contracts.Models.CardModel
{
    public class EditCard
    {
        public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public bool Active { get; set; }
        public int OrderIndex { get; set; }
        public ModifyState ModifyState { get; set; }
        public int CardLevel { get; set; }
        public int ChangedAt { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDirty { get; set; }
        /// <summary>
        /// Not initialised, so it is null until a caller assigns a list, whereas ViewCardModel
        /// starts with an empty one.
        /// </summary>
        public List<EditCardAnswer> CardAnswer { get; set; }
    }
}
