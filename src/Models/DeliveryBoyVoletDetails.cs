/*
 * Carries delchargeAmount and tipAmount along with the order, store and delivery IDs, all as
 * unparsed text.
 */
namespace Allarel.Models
{
    public class DeliveryBoyVoletDetails
    {
        public string delchargeAmount { get; set; }
        public string DeliveryBoyID { get; set; }
        public string OrderNo { get; set; }
        public string storeID { get; set; }
        public string tipAmount { get; set; }
    }
}
