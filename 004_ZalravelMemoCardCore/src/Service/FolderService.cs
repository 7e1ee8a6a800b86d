using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Extensions;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Provides the functionality to interact with the card set folder
    /// </summary>
    public class FolderService : IFolderService
    {
        private readonly IMcRepository _repository;

        /// <summary>
        /// Initializes a new instance of <see cref="FolderService"/>
        /// </summary>
        /// <param name="repository">Instance of <see cref="IMcRepository"/></param>
        public FolderService(IMcRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Loads the card set folders
        /// </summary>
        /// <param name="defaultFolderName">Folder name to select by default</param>
        /// <param name="resolveMainFolderId">True - current main folder is loaded and used as default value</param>
        /// <returns>List of <see cref="CSFolder"/></returns>
        public async Task<ObservableCollection<CSFolder>> LoadCardSetFolderAsync(String defaultFolderName, Boolean resolveMainFolderId = false)
        {
            var userFolders = new ObservableCollection<CSFolder>();
            var folders = (await _repository.GetAllAsync<CardSetFolder>()).ToList();
            // The default entry is only added when no stored folder already has the empty Guid as
            // id, so the list never holds two entries with Guid.Empty.
            if (folders.All(x => x.FolderId != Guid.Empty))
            {
                // The default entry comes first, so callers see it ahead of every stored folder.
                userFolders.Add(new CSFolder(resolveMainFolderId ? await ResolveMainFolderId(folders) : Guid.Empty, defaultFolderName, true));
            }

            foreach (var folder in folders)
            {
                userFolders.Add(folder.ToCSFolder());
            }

            return userFolders;
        }

        /// <summary>
        /// Falls back to the entry named defaultFolderName when folderId matches nothing; throws if
        /// that name is also absent.
        /// </summary>
        public CSFolder ResolveFolderOrDefault(
            ObservableCollection<CSFolder> folders,
            String defaultFolderName,
            Guid folderId)
        {
            return folders
                       .FirstOrDefault(x => x.FolderId == folderId)
                   ?? folders.First(x => x.FolderName == defaultFolderName);
        }

        /// <summary>
        /// This method tries to resolve the folder id for the main folder in case the user has some card sets and no custom folders
        /// </summary>
        /// <param name="folders">List of available <see cref="CardSetFolder"/></param>
        /// <returns>Folder id or empty Guid</returns>
        private async Task<Guid> ResolveMainFolderId(IReadOnlyCollection<CardSetFolder> folders)
        {
            // Collects folder ids of card sets outside a learn group that point to no stored
            // folder.
            var folderIds = (await _repository.GetAllAsync<CardSet>())
                .ToList()
                .Where(x => !x.IsInLearnGroup)
                .Where(cardSet => folders.All(folder => folder.FolderId != cardSet.CardSetFolderId))
                .Select(x => x.CardSetFolderId)
                .Distinct().ToList();

            // With several such ids the first one is taken; with none the empty Guid is returned.
            return folderIds.Any() ? folderIds.FirstOrDefault() : Guid.Empty;
        }
    }
}
