/*
 * Describes a product as edited in administration, with its category, brand, UPC code, size,
 * image, gallery folder, status and verification flag.
 */
namespace Allarel.Models
{
    public class _AdminProduct
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// DetailDesc and DetailDescs are separate properties, like SmallDesc and SmallDescs, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public string DetailDesc { get; set; }
        public string DetailDescs { get; set; }
        public string GalleryFolder { get; set; }
        public string ImagePath { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string SmallDesc { get; set; }
        public string SmallDescs { get; set; }
        public string Status { get; set; }
        public string Upc_Code { get; set; }
        public string VerifiedFlag { get; set; }
    }
}
