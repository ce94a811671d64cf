/*
 * Holds one position as text: lat and lng, the destination DestiLat and DestiLong, plus delid,
 * title and description.
 */
namespace Allarel.Models
{
    public class DeliveryBoyLocation
    {
        public string delid { get; set; }
        public string description { get; set; }
        public string DestiLat { get; set; }
        public string DestiLong { get; set; }
        public string lat { get; set; }
        public string lng { get; set; }
        public string title { get; set; }
    }
}
