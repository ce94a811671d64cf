/*
 * Generic envelope that the transaction controller returns: status text, an error or success
 * message, and a payload.
 */
namespace Allarel.CygnusPaymentGateway.Models
{
    public class APIResponse<T>
    {
        public T _objReturn { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string totalRow { get; set; }
    }
}
