/*
 * Holds the fields of a payment gateway reply: response code and text, authorization code, AVS and
 * CVV results, and the transaction ID.
 */
namespace Allarel.Models
{
    public class _paymentResponseData
    {
        public string authcode { get; set; }
        public string avsresponse { get; set; }
        public string cvvresponse { get; set; }
        public string response_code { get; set; }
        public string responsetext { get; set; }
        public string transactionid { get; set; }
    }
}
