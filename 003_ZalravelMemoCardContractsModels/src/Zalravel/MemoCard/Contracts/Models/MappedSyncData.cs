/*
 * Sync data mapped to local DataTable rows: lists of card sets, cards, answers and folders, each
 * beside an int count, plus the user row. The counts are separate fields and are not derived from
 * the list sizes.
 */
using Zalravel.MemoCard.Contracts.DataTable;
using System.Collections.Generic;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class MappedSyncData
    {
        public List<CardSet> CardSets { get; set; }
        public int ImportedCardSets { get; set; }
        public List<Card> Cards { get; set; }
        public int ImportedCards { get; set; }
        public List<CardAnswer> CardAnswers { get; set; }
        public int ImportedCardAnswers { get; set; }
        public List<CardSetFolder> CardSetFolders { get; set; }
        public int ImportedCardSetFolders { get; set; }
        public McUser McUser { get; set; }
    }
}
