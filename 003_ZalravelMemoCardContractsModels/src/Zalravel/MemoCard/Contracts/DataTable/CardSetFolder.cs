/*
 * SQLite table of card set folders, keyed by Guid and holding a name.
 */
using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    [Table(nameof(CardSetFolder))]
    public class CardSetFolder
    {
        [PrimaryKey] public Guid FolderId { get; set; }
        public string Name { get; set; }
    }
}
