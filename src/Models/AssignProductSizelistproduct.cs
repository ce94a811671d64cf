/*
 * Describes a product by name, brand, category, size and UPC code, with status and error message
 * strings.
 */
namespace Allarel.Models
{
    public class AssignProductSizelistproduct
    {
        public string BrandName { get; set; }
        public string CategoryName { get; set; }
        public string errorMessage { get; set; }
        public string ProductName { get; set; }
        public string Size { get; set; }
        public string status { get; set; }
        public string UpcCode { get; set; }
    }
}
