/*
 * Gathers everything for one card payment and its result: billing name, company, address and
 * contact, amounts, gateway credentials, URL and environment type, tokens, order and store IDs,
 * and the gateway's reply fields.
 */
namespace Allarel.Models
{
    public class paymentcard
    {
        public string adress1 { get; set; }
        /// <summary>
        /// Amount, delchargeAmount and tipAmount are separate strings, and this type neither adds
        /// nor validates them.
        /// </summary>
        public string Amount { get; set; }
        public string authcode { get; set; }
        public string avsresponse { get; set; }
        public string city { get; set; }
        public string companyname { get; set; }
        public string CustomerRecvID { get; set; }
        public string cvvresponse { get; set; }
        public string delchargeAmount { get; set; }
        public string email { get; set; }
        public string envoirmentType { get; set; }
        public string errorMessage { get; set; }
        public string firstname { get; set; }
        public string Is_GiftCard_Redeemed { get; set; }
        public string lastname { get; set; }
        public string Order_Detail_Type { get; set; }
        public string OrderNo { get; set; }
        public string pamentType { get; set; }
        /// <summary>
        /// The gateway username and password sit in public properties, so any serialization or
        /// logging of this object includes them.
        /// </summary>
        public string paymentgetwaypassword { get; set; }
        public string paymentgetwayusername { get; set; }
        public string PaymentToken { get; set; }
        public string phone { get; set; }
        public string response_code { get; set; }
        public string responsetext { get; set; }
        public string ResponseToken { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Status and errorMessage report the payment outcome alongside the raw response_code and
        /// responsetext.
        /// </summary>
        public string Status { get; set; }
        public string storeID { get; set; }
        public string tipAmount { get; set; }
        public string transactionid { get; set; }
        public string url { get; set; }
        public string zip { get; set; }
    }
}
