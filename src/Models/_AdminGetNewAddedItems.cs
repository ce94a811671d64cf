/*
 * Describes a newly added product as listed for administration, with its store, category, brand,
 * size, descriptions, image and UPC code.
 */
namespace Allarel.Models
{
    public class _AdminGetNewAddedItems
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string DetailDesc { get; set; }
        public string ImagePath { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string SmallDesc { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// StoreID is a long while the other identifiers are strings, so it reads 0 when never set.
        /// </summary>
        public long StoreID { get; set; }
        public string StoreNAme { get; set; }
        public string Upc_Code { get; set; }
    }
}
