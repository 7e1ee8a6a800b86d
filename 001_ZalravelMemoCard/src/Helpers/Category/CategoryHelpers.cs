/*
 * Builds the category tree shown to the user. Each main category from the service gets a
 * translated name and its own sub-category list. Both levels are sorted by translated name, so
 * their order follows the current translation rather than the ids.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zalravel.MemoCard.Contracts.Models.Category;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Helpers.Resource;

namespace Zalravel.MemoCard.Helpers.Category
{
    public class CategoryHelpers : ICategoryHelpers
    {
        private readonly ICategoryService _categoryService;

        public CategoryHelpers(ICategoryService categoryService)
        {
            _categoryService = categoryService;
        }

        public ObservableCollection<MainCategory> InitMainCategories()
        {
            var mainCategories = new ObservableCollection<MainCategory>();

            // InitSubCategories runs once for each main category, and each run asks the service
            // for the whole sub-category set again before filtering it.
            foreach (var mainCategory in _categoryService.InitMainCategory())
            {
                mainCategories.Add(new MainCategory
                {
                    Name = mainCategory.ResourceId.GetTranslation(),
                    CategoryId = mainCategory.CategoryId,
                    MainCategoryId = mainCategory.MainCategoryId,
                    SubCategories = InitSubCategories(mainCategory.MainCategoryId)
                });
            }

            return new ObservableCollection<MainCategory>(mainCategories.OrderBy(x => x.Name));
        }

        /// <summary>
        /// Keeps only the sub-categories whose MainCategoryId equals the argument. An id with no
        /// matches gives an empty list.
        /// </summary>
        public List<SubCategory> InitSubCategories(int selectedMainCategory)
        {
            return _categoryService.InitSubCategory()
                .Where(x => x.MainCategoryId == selectedMainCategory).Select(category => new SubCategory
                {
                    Name = category.ResourceId.GetTranslation(),
                    CategoryId = category.CategoryId,
                    MainCategoryId = category.MainCategoryId
                }).ToList().OrderBy(x => x.Name).ToList();
        }
    }
}
