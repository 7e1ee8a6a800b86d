/*
 * Builds the ModifyCardSet edit model from a stored CardSet, together with the language, main
 * category and folder that the caller passes in.
 */
using System.Linq;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.Category;
using Zalravel.MemoCard.Contracts.Models.Language;
using Zalravel.MemoCard.ViewModels.CardSets;

namespace Zalravel.MemoCard.Extensions
{
    public static class CardSetExtensions
    {
        public static ModifyCardSet ToModifyCardSet(this CardSet cardSet, LanguageType languageType, MainCategory mainCategory, CSFolder folder)
        {
            // The sub-category is the first entry in mainCategory.SubCategories whose CategoryId
            // equals cardSet.SubCategoryId, or null if none matches. When mainCategory is null, an
            // empty SubCategory is used instead.
            var model = new ModifyCardSet
            {
                CardSetId = cardSet.CardSetId,
                CardSetName = cardSet.CardSetName,
                CardSetDesc = cardSet.CardSetDesc,
                IsPublic = cardSet.IsPublic,
                SelectedLanguage = languageType,
                SelectedMainCategory = mainCategory,
                SelectedSubCategory = mainCategory != null ? mainCategory.SubCategories.FirstOrDefault(x => x.CategoryId == cardSet.SubCategoryId) : new SubCategory(),
                SelectedFolder = folder
            };

            return model;
        }
    }
}
