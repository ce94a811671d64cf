/*
 * Summarizes an order for administration: customer first name, order number, date and status,
 * amounts, delivery method, the assigned delivery person, and DoorDash status and URL fields.
 */
namespace Allarel.Models
{
    public class _AdminOrder
    {
        /// <summary>
        /// Delivery fields come as ID and name pairs, and DeliveryThroughType has a matching
        /// DeliveryThroughTypeId, all as strings.
        /// </summary>
        public string DeliveryBoyID { get; set; }
        public string DeliveryBoyName { get; set; }
        public string DeliveryMethod { get; set; }
        public string DeliveryThroughType { get; set; }
        public string DeliveryThroughTypeId { get; set; }
        /// <summary>
        /// Money values such as Discount, ItemTotalAmount, TaxAmount and TotalGiftCardRedeemAmount
        /// are text and must be parsed before any arithmetic.
        /// </summary>
        public string Discount { get; set; }
        public string DoorDashDeliveryBoyStatus { get; set; }
        public string DoorDashOrderUrl { get; set; }
        public string DoorDashStatus { get; set; }
        public string FirstName { get; set; }
        public string ItemTotalAmount { get; set; }
        public string Order_Detail_Type { get; set; }
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string OrderStatus { get; set; }
        public string TaxAmount { get; set; }
        public string TotalGiftCardRedeemAmount { get; set; }
        public string UnitPrice { get; set; }
    }
}
