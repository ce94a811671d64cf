/*
 * Describes a virtual item for a store, with its category, brand, item code, size, sale price and
 * quantity, and even the numeric-looking values are strings.
 */
namespace Allarel.Models
{
    public class VirtualItemDetails
    {
        /// <summary>
        /// Active_Status is free text, and this type enforces no set of allowed values.
        /// </summary>
        public string Active_Status { get; set; }
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string ID { get; set; }
        public string Item_Code { get; set; }
        public string ProductName { get; set; }
        public string ProductValue { get; set; }
        public string Qty { get; set; }
        public string SalePrice { get; set; }
        public string Size { get; set; }
        public string StoreID { get; set; }
    }
}
