/*
 * Answer row of a public card: the answer id, its card id, the answer text and a correctness flag.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models.CardAnswerModel.Payload
{
    public class PublicCardAnswerDetail
    {
        public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
    }
}
