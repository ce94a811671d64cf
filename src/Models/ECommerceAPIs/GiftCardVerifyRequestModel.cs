/*
 * Request and result shapes for gift cards. Redeeming reuses the verify request through
 * inheritance, so a redeem call carries the card number and mobile plus the amount and store order
 * details, and both results derive from ResponseConform to carry the returned balance.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class GiftCardVerifyRequestModel
    {
        public string AuthKey { get; set; }
        public string AppKey { get; set; }
        public string GiftCardNumber { get; set; }
        public string CustomerMobile { get; set; }
    }

    public class GiftCardVerifyResultModel : ResponseConform
    {
        public string BalanceAmount { get; set; }
        public string GiftCardId { get; set; }
        public string GiftCardAmount { get; set; }
    }

    /// <summary>
    /// Inherits the keys, card number and customer mobile, then adds what a redemption needs.
    /// </summary>
    public class GiftCardRedeemRequestModel : GiftCardVerifyRequestModel
    {
        public string RedeemAmount { get; set; }
        /// <summary>
        /// Typed as an int while the amount stays text.
        /// </summary>
        public int StoreOrderNumber { get; set; }
        public string StorePOSID { get; set; }
    }

    public class GiftCardRedeemResultModel : ResponseConform
    {
        public string BalanceAmount { get; set; }
    }
}
