/*
 * Inherits the customer ID, email, name and phone fields of MrchReturnCustomerOrderCustomerDetails
 * and adds nothing.
 */
namespace Allarel.Models
{
    public class ReturnCustomerOrderCustomerDetails : MrchReturnCustomerOrderCustomerDetails
    {
    }
}
