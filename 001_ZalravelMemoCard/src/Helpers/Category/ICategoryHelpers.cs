/*
 * Contract for building the observable main-category collection and the subcategory list for a
 * selected main category.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.Category;

namespace Zalravel.MemoCard.Helpers.Category
{
    public interface ICategoryHelpers
    {
        ObservableCollection<MainCategory> InitMainCategories();
        List<SubCategory> InitSubCategories(int selectedMainCategory);
    }
}
