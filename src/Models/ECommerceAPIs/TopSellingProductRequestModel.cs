/*
 * Request and row shapes for top-selling product listings. The request pages with nullable page
 * number and size and takes a caller location and store id, and each result row describes one
 * product together with its store, category, brand, distance and rating. The on-sale models in
 * OnSaleProductModel derive from both classes here.
 */
using System;
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class TopSellingProductRequestModel
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        /// <summary>
        /// Nullable, so a caller can leave paging unset rather than sending zero.
        /// </summary>
        public int? PageNo { get; set; }
        public int? PageSize { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string StoreId { get; set; }
    }

    /// <summary>
    /// Flat product row; product, store, category and brand data all sit side by side, so one list
    /// can be bound without lookups.
    /// </summary>
    public class TopSellingProductResultModel
    {
        public string ProductID { get; set; }
        public string Product_Name { get; set; }
        public string Upc_Code { get; set; }
        public string SalePrice { get; set; }
        public string Item_Qty { get; set; }
        public string Discount { get; set; }
        public string Size { get; set; }
        public string NonInventory { get; set; }
        public string StoreID { get; set; }
        public string StoreName { get; set; }
        /// <summary>
        /// Store coordinates, held as text like every other field except Is_In_Feature.
        /// </summary>
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        public string CategoryID { get; set; }
        public string Category_Name { get; set; }
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string Is_VirtualItem { get; set; }
        public string VirtualProductName { get; set; }
        public string Is_In_Offers { get; set; }
        public string ProductImagePath { get; set; }
        public string Description_Small { get; set; }
        public string Duration { get; set; }
        public string Distance { get; set; }
        /// <summary>
        /// The only non-string field in the row, so it serialises as true or false rather than as
        /// text.
        /// </summary>
        public Boolean Is_In_Feature { get; set; }
        public string StoreRating { get; set; }
        public string StoreNumberOfRation { get; set; }
    }
}
