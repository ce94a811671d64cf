/*
 * Adds website order context to the gateway reply fields: order number, store, amount, tip,
 * CustomerRecvID, gift card flag and order detail type, plus a status and errorMessage.
 */
namespace Allarel.Models
{
    public class _paymentResponseDataWebsite
    {
        public string Amount { get; set; }
        public string authcode { get; set; }
        public string avsresponse { get; set; }
        public string CustomerRecvID { get; set; }
        public string cvvresponse { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// Is_GiftCard_Redeemed is a string rather than a bool, so callers decide how true and
        /// false are spelled.
        /// </summary>
        public string Is_GiftCard_Redeemed { get; set; }
        public string Order_Detail_Type { get; set; }
        public string orderNumber { get; set; }
        public string response_code { get; set; }
        public string responsetext { get; set; }
        public string status { get; set; }
        public string storeID { get; set; }
        public string tipAmount { get; set; }
        public string transactionid { get; set; }
    }
}
