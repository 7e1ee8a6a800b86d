/*
 * Detail of a public card set: its description, view and download counts, an optional rating and
 * its cards, plus the request that asks for it by card set and user.
 */
using System;
using System.Collections.Generic;

namespace Zalravel.MemoCard.Contracts.Models.CardSets
{
    public class PublicCardSetDetail
    {
        public Guid CardSetId { get; set; }
        public string CardSetName { get; set; }
        public string CardSetDesc { get; set; }
        public int ViewCount { get; set; }
        public int DownloadCount { get; set; }
        /// <summary>
        /// Nullable, so a missing rating is null rather than zero.
        /// </summary>
        public decimal? Rating { get; set; }
        public List<PublicCardDetail> Cards { get; set; }
        public bool Success { get; set; }
    }

    public class PubilcCardSetDetailInput : BaseInput
    {
        public Guid CardSetId { get; set; }
        public Guid UserId { get; set; }
    }
}
