/*
 * Request bodies bound by the transaction controller. The empty BillingInfo and CardInfo classes
 * here are separate from the Allarel.Models types that TransactionRequest's properties use.
 */
namespace Allarel.CygnusPaymentGateway.Models
{
    public class TransactionRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public Allarel.Models.BillingInfo BillingInfo { get; set; }
        public Allarel.Models.CardInfo CardInfo { get; set; }
    }

    public class RefundRequest
    {
        public string TransactionId { get; set; }
        public string Amount { get; set; }
    }

    public class BillingInfo
    {
    }
    public class CardInfo
    {
    }
}
