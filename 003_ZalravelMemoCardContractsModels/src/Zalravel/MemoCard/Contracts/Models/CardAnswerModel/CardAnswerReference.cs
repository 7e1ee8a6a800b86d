/*
 * Two shapes for one card answer. EditCardAnswer adds a ModifyState value for editing, and
 * ViewCardAnswerModel carries the same four fields without it.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.CardAnswerModel
{
    public class EditCardAnswer
    {
        public Enums.ModifyState CardAnswerState { get; set; }
        public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
    }

    public class ViewCardAnswerModel
    {
        public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
    }

}
