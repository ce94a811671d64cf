/*
 * Flat record of coupon fields tied to an order: coupon and store ids, customer, coupon and order
 * numbers, value, redeemed value, ValueFlag and date, every field a string.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchReturnCustomerOrderCouponRedeemValue
    {
        public string CouponID { get; set; }
        public string StoreID { get; set; }
        public string CustomerId { get; set; }
        public string CouponNo { get; set; }
        public string OrderNo { get; set; }
        public string CouponValue { get; set; }
        public string CouponRedeemvalue { get; set; }
        public string ValueFlag { get; set; }
        public string Redeemdate { get; set; }
    
    }
}
