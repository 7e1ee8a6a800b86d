/*
 * SQLite row for one answered question. It holds the card's and card set's level and round at that
 * time, the user, and the learn round with its start and end dates.
 */
using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// A question result kept until it can be sent to the server.
    /// </summary>
    [Table(nameof(QuestionResult))]
    public class QuestionResult
    {
        /// <summary>
        /// AutoIncrement lets SQLite assign Id on insert, so new rows can leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement] public int Id { get; set; }
        public bool AnswerCorrect { get; set; }
        public Guid CardId { get; set; }
        public int CardLevel { get; set; }
        public int CardRound { get; set; }
        public Guid CardSetId { get; set; }
        public int CardSetLevel { get; set; }
        public int CardSetRound { get; set; }
        public int ControlType { get; set; }
        public Guid UserId { get; set; }
        public DateTime DateTime { get; set; }
        public Guid LearnRoundId { get; set; }
        public int LearnSystemType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
