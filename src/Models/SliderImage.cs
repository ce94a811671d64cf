/*
 * Holds one slider image row as strings: image ID and path, link, display order and status, plus
 * the brand, category and item code it refers to.
 */
namespace Allarel.Models
{
    public class SliderImage
    {
        public string BrandID { get; set; }
        public string BrandName { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string DisplayOrder { get; set; }
        public string ImageID { get; set; }
        public string ImagePath { get; set; }
        public string ItemCode { get; set; }
        public string Link { get; set; }
        public string Status { get; set; }
    }
}
