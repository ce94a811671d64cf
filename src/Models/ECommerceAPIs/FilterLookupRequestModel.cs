/*
 * Request and result shapes for building product filter options. A request narrows by category,
 * brand, sizes, price range, search text and store, and the result returns the price bounds
 * together with category, brand and size options, each carrying an item count.
 * HomeFilteredProductRequestModel extends the request with paging and sorting.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    /// <summary>
    /// Filter inputs, all optional in shape; prices are passed as text, not numbers.
    /// </summary>
    public class FilterLookupRequestModel
    {
        public string AuthKey { get; set; }
        public string AppKey { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        /// <summary>
        /// Several sizes can be chosen at once, unlike category and brand, which take a single id
        /// each.
        /// </summary>
        public List<string> SizeList { get; set; }
        public string Minprice { get; set; }
        public string Maxprice { get; set; }
        public string SearchText { get; set; }
        public string StoreId { get; set; }

    }

    /// <summary>
    /// Derives from ResponseConform, so status members from that base travel alongside the option
    /// lists.
    /// </summary>
    public class FilterLookupResultModel : ResponseConform
    {
        public string Minprice { get; set; }
        public string Maxprice { get; set; }
        public List<FilterLookupCategoryModel> Categories { get; set; }
        public List<FilterLookupBrandModel> Brands { get; set; }
        public List<FilterLookupSizeModel> Sizes { get; set; }

    }

    public class FilterLookupCategoryModel
    {
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryItemCount { get; set; }
    }

    public class FilterLookupBrandModel
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string BrandItemCount { get; set; }
    }

    public class FilterLookupSizeModel
    {
        public string Size { get; set; }
        public string SizeItemCount { get; set; }
    }

    /// <summary>
    /// Price bounds alone, the same pair that the result model carries inline.
    /// </summary>
    public class FilterLookupPriceModel
    {
        public string Minprice { get; set; }
        public string Maxprice { get; set; }
    }

}
