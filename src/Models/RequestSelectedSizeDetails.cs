/*
 * Describes one item by UPC code, item, brand and category names and size, all strings;
 * ReturnAdminMergeSize holds a list of these.
 */
namespace Allarel.Models
{
    public class RequestSelectedSizeDetails
    {
        public string brandName { get; set; }
        public string cateogoryName { get; set; }
        public string itemName { get; set; }
        public string size { get; set; }
        public string upcCode { get; set; }
    }
}
