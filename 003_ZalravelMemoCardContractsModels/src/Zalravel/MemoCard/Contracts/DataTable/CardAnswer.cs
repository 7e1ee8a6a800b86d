/*
 * SQLite row for one answer of a card. It is linked to its card through CardId, and IsCorrect
 * marks which answers are right.
 */
using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// One answer of a multiple-choice card.
    /// </summary>
    [Table(nameof(CardAnswer))]
    public class CardAnswer
    {
        [PrimaryKey] public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
