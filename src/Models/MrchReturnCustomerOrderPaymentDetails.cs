/*
 * One payment row for an order, with every field stored as a string, so Amount must be parsed
 * before any arithmetic.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchReturnCustomerOrderPaymentDetails
    {
        public string PaymentDetailID { get; set; }
        public string OrderNumber { get; set; }
        public string Payment_Type { get; set; }
        public string Amount { get; set; }
        public string Date { get; set; }
    
    }
}
