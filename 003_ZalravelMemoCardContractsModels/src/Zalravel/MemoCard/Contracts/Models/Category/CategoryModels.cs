/*
 * Two-level category tree in which each MainCategory holds its SubCategory list. Both levels carry
 * a main-category id, a category id, a name and a resource id.
 */
using System.Collections.Generic;

namespace Zalravel.MemoCard.Contracts.Models.Category
{
    public class MainCategory
    {
        public int MainCategoryId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string ResourceId { get; set; }
        /// <summary>
        /// Not initialised, so it is null until assigned.
        /// </summary>
        public List<SubCategory> SubCategories { get; set; }
    }

    public class SubCategory
    {
        public int MainCategoryId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string ResourceId { get; set; }
    }
}
