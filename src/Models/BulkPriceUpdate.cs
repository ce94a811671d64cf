/*
 * Holds one product row for bulk price editing, joining category, brand, product, store and image
 * fields in a flat shape; every value, including Price and the IDs, is kept as text.
 */
using System.Web;

namespace Allarel.Models
{
    public class BulkPriceUpdate
    {
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string ProductID { get; set; }
        public string ProductStoreID { get; set; }
        public string Upc_Code { get; set; }
        public string ProductName { get; set; }
        public string StoreID { get; set; }
        public string Price { get; set; }
        public string Status { get; set; }
        public string Size { get; set; }
        public string StoreNAme { get; set; }
        public string ImagePath { get; set; }
    }
}
