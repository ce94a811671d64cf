/*
 * Bundles many lists for one store into a single response: banners, slider images, brands,
 * categories, sizes, order statuses and four Items lists (products, offers, top picks and customer
 * favourites). Alongside the lists are flags for recipes, gift cards and non-brand items, a price
 * range in MinPrice and MaxPrice, two counts, the request keys and the status and errorMessage
 * pair. Every scalar value is a string.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnCategory
    {
        public List<MobileBanner> _BannerList { get; set; }
        public List<BrandDetails> _BrandList { get; set; }
        public List<CategoryDetails> _objCatMaster { get; set; }
        public List<Items> _objCustFavourate { get; set; }
        public List<Items> _objOffersList { get; set; }
        public List<OrderStatus> _objOrderStatusList { get; set; }
        public List<Items> _objProductList { get; set; }
        public List<SearchSize_ListDetails> _objSizeList { get; set; }
        public List<Items> _objTopPics { get; set; }
        public List<SliderImage> _SliderImageList { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string errorMessage { get; set; }
        public string Is_Recipe_Allowed { get; set; }
        public string IsGiftCardAllowed { get; set; }
        public string IsNonBrandItem { get; set; }
        public string MaxPrice { get; set; }
        public string MinPrice { get; set; }
        public string status { get; set; }
        public string StoreID { get; set; }
        public string TotalCount { get; set; }
        public string TotalItemCount { get; set; }
    }
}
