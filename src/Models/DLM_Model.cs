/*
 * Holds a product's per-store pricing and stock fields. Every amount, including RegularPrice,
 * SalesPrice, TaxAmount and ItmQty, is a string, so sorting them as text differs from numeric
 * order: "9" sorts after "10".
 */
using System.Web;

namespace Allarel.Models
{
    public class _StoreProductDetails
    {
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductStoreID { get; set; }
        public string RegularPrice { get; set; }
        public string SalesPrice { get; set; }
        public string Discount { get; set; }
        public string Deposit { get; set; }
        public string Size { get; set; }
        public string TaxAmount { get; set; }
        public string DisplayOrder { get; set; }
        public string ItmQty { get; set; }
    }
}
