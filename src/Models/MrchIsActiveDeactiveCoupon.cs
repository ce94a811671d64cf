/*
 * Bundles CouponID, StoreID, an IsActive value and the AppKey and AuthKey credentials, all as
 * strings.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchIsActiveDeactiveCoupon
    {
        public string CouponID { get; set; }
        public string StoreID { get; set; }
        public string IsActive { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }
}
