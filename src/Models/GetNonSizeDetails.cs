/*
 * Item record with brand, category, name, size and UPC fields, each held as text; nothing here
 * parses them.
 */
namespace Allarel.Models
{
    public class GetNonSizeDetails
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string ItemName { get; set; }
        public string Size { get; set; }
        public string UpcCode { get; set; }
    }
}
