/*
 * Loads the card set folders into an observable collection and picks one folder out of such a
 * collection by id, given a default folder name.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface IFolderService
    {
        Task<ObservableCollection<CSFolder>> LoadCardSetFolderAsync(string defaultFolderName, bool resolveMainFolderId = false);
        CSFolder ResolveFolderOrDefault(ObservableCollection<CSFolder> folders, string defaultFolderName, Guid folderId);
    }
}
