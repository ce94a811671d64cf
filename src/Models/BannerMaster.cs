/*
 * Holds a banner's ID, link URL, image path, status and store ID.
 */
namespace Allarel.Models
{
    public class BannerMaster
    {
        public string BannerId { get; set; }
        public string BannerURL { get; set; }
        public string ImagePath { get; set; }
        public string Status { get; set; }
        public string StoreId { get; set; }
    }
}
