/*
 * Describes a product newly added to a store, with its UPC code, size, category, brand, sale price
 * and item quantity.
 */
namespace Allarel.Models
{
    public class _StoreGetNewAddedItems
    {
        /// <summary>
        /// StoreID is an int here, unlike the long in _AdminGetNewAddedItems, so store IDs above
        /// the int range cannot be held.
        /// </summary>
        public int StoreID { get; set; }
        public string ProductID { get; set; }
        public string Upc_Code { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string SalePrice { get; set; }
        public string Item_Qty { get; set; }
    }
}
