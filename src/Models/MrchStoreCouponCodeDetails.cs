/*
 * Describes store coupon codes and a list wrapper over MrchResponceCommonCls. Each
 * MrchStoreCouponCodeDetails holds a flat and a percent discount, a usage flag, a date range, a
 * minimum order amount and the AppKey and AuthKey pair, all as strings.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchStoreCouponCodeDetails
    {
        public string CouponCodeID { get; set; }
        public string StoreID { get; set; }
        public string CouponCode { get; set; }
        public string DiscountFlat { get; set; }
        public string CouponTitle { get; set; }
        public string DiscountPercent { get; set; }
        public string UseMultiple { get; set; }
        /// <summary>
        /// ExpDateFrom and ExpDateTo are free strings, so any date comparison needs parsing first.
        /// </summary>
        public string ExpDateFrom { get; set; }
        public string ExpDateTo { get; set; }
        public string MinOrderAmount { get; set; }
        /// <summary>
        /// CoupanStatus is separate from status, which sits with errorMessage as a per-row result
        /// field.
        /// </summary>
        public string CoupanStatus { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        
    }

    public class MrchStoreCouponCodeList : MrchResponceCommonCls
    {
        public List<MrchStoreCouponCodeDetails> list { get; set; }
    }
}
