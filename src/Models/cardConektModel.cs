/*
 * Shapes a card payment call: Paymentapi bundles credentials with billing, shipping and card
 * objects, and _paymentResDetails holds the reply.
 */
using System.Web;

namespace Allarel.Models
{
    public class CardInfo
    {
        public string type { get; set; }
        public string amount { get; set; }
        public string encrypted_payment { get; set; }
        public string ccexp { get; set; }
        public string cvv { get; set; }
     }
    public class Paymentapi
    {
         public string username {get;set;}
        public string password {get;set;}
        public BillingInfo billingInfo { get; set; }
        public ShippingInfo shippingInfo {get;set;}
      public CardInfo cardInfo {get;set;} 
    }

    public class _paymentResDetails
    {
        /// <summary>
        /// status and code are value types, so an unset reply reads as false and 0 rather than
        /// null.
        /// </summary>
        public bool status { get; set; }
        public int code { get; set; }
        public string message { get; set; }
        public _paymentResponseData _paymentResponse { get; set; }
    }
}
