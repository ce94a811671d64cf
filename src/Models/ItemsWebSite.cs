/*
 * Flat item record that combines store-product, product, category, brand, pricing, stock and
 * distance fields, plus a nested virtual-item object and a list of extra image paths.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ItemsWebSite
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public virtualItemWebSite _objVirtualItem { get; set; }
        public string AvailableStockQty { get; set; }
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CreateDate { get; set; }
        public string Deposit { get; set; }
        public string Description_Small { get; set; }
        public string DetailDesc { get; set; }
        public string Discount { get; set; }
        public string Distance { get; set; }
        public string Duration { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// The only scalar that is not text; IsVirtual, by contrast, is held as text.
        /// </summary>
        public bool Is_In_Feature { get; set; }
        public string IsVirtual { get; set; }
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        /// <summary>
        /// Not initialized, so it stays null unless a caller assigns a list.
        /// </summary>
        public List<string> MultipleImages { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductStoreID { get; set; }
        public string RegularPrice { get; set; }
        public string SalesPrice { get; set; }
        public string Size { get; set; }
        public string SmallDesc { get; set; }
        public string StoreId { get; set; }
        public string StoreName { get; set; }
        public string TaxAmount { get; set; }
        public string UpcNumber { get; set; }
        public string WebsiteImagePath { get; set; }
    }
}
