/*
 * Returns the main categories and the sub categories as two separate synchronous lists.
 */
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models.Category;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ICategoryService
    {
        List<MainCategory> InitMainCategory();
        List<SubCategory> InitSubCategory();
    }
}
