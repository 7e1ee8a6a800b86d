/*
 * Folder entry with an id, a name and an AllFlashCards flag, all set by the one constructor and
 * still writable afterwards.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class CSFolder
    {
        public Guid FolderId { get; set; }
        public string FolderName { get; set; }
        public bool AllFlashCards { get; set; }

        public CSFolder(Guid folderId, string folderName, bool allFlashCards)
        {
            FolderId = folderId;
            FolderName = folderName;
            AllFlashCards = allFlashCards;
        }
    }
}
