/*
 * Carries a product image upload or listing entry, with product, brand, category, UPC code and
 * image path, a FromDate and ToDate pair, and an errormessage for the result.
 */
namespace Allarel.Models
{
    public class _AdminUploadImage
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CreateDate { get; set; }
        public string errormessage { get; set; }
        /// <summary>
        /// FromDate and ToDate are plain strings, so this type checks no date format or order.
        /// </summary>
        public string FromDate { get; set; }
        public string ImagePath { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string Status { get; set; }
        public string ToDate { get; set; }
        public string Upc_Code { get; set; }
    }
}
