/*
 * Flattens a ModifyCardSet form model into an EditCardSet that holds ids in place of the selected
 * objects.
 */
using System;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.ViewModels.CardSets;

namespace Zalravel.MemoCard.Extensions
{
    public static class ModifyCardSetExtensions
    {
        public static EditCardSet ToEditCardSet(this ModifyCardSet modifyCardSet)
        {
            // A null CardSetId becomes new Guid(), which is Guid.Empty. SelectedFolder,
            // SelectedMainCategory, SelectedSubCategory and SelectedLanguage must all be non-null,
            // or reading their ids throws.
            var model = new EditCardSet
            {
                CardSetName = modifyCardSet.CardSetName, 
                CardSetId = modifyCardSet.CardSetId ?? new Guid(),
                FolderId = modifyCardSet.SelectedFolder.FolderId,
                CardSetDesc = modifyCardSet.CardSetDesc,
                MainCategory = modifyCardSet.SelectedMainCategory.CategoryId,
                SubCategory = modifyCardSet.SelectedSubCategory.CategoryId,
                IsPublic = modifyCardSet.IsPublic,
                MainLanguage = modifyCardSet.SelectedLanguage.Id
            };

            return model;
        }
    }
}
