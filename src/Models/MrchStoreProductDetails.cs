/*
 * MrchStoreProductDetails is one wide product row that mixes catalogue data, store stock, review
 * fields, credentials and paging input. ReturnMrchStoreProductDetails wraps a list of these rows
 * with a status, an error message and two counts. Every value except Is_VirtualItem is a string,
 * so prices, quantities and flags arrive unparsed.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchStoreProductDetails
    {
        /// <summary>
        /// An int, so when unset it reads 0 rather than null like the string fields.
        /// </summary>
        public int Is_VirtualItem { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string ProductID { get; set; }
        public string UpcCode { get; set; }
        public string UpcCodeForGetData { get; set; }
        public string ProductName { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string ShortDesc { get; set; }
        public string DetailDesc { get; set; }
        public string RegularPrice { get; set; }
        public string SalesPrice { get; set; }
        public string Discount { get; set; }
        public string Deposit { get; set; }
        public string Tax { get; set; }
        public string StockQty { get; set; }
        public string IsAddInStore { get; set; }
        public string Status { get; set; }
        public string ImagePath { get; set; }
        public string Size { get; set; }
        public string ProductStoreID { get; set; }

        /// <summary>
        /// Review fields are single strings on the product row itself, so one row carries at most
        /// one review.
        /// </summary>
        public string ReviewByName { get; set; }
        public string Rating { get; set; }
        public string ReviewDetail { get; set; }

        public string Flag { get; set; }
        public string Is_Top_Pic { get; set; }
        public string StoreID { get; set; }
        /// <summary>
        /// PageNo is a request input carried on the same type as the product data it returns.
        /// </summary>
        public string PageNo { get; set; }
        public string IsNonBrandItem { get; set; }
    }

    public class ReturnMrchStoreProductDetails
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Both counts are strings and must be parsed before use in paging arithmetic.
        /// </summary>
        public string TotalCount { get; set; }
        public string SubTotalCount { get; set; }
        public List<MrchStoreProductDetails> _objProductDetails { get; set; }
    }
}
