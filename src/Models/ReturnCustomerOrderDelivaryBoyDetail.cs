/*
 * Subclasses MrchReturnCustomerOrderDelivaryBoyDetail without adding any members of its own.
 */
namespace Allarel.Models
{
    public class ReturnCustomerOrderDelivaryBoyDetail : MrchReturnCustomerOrderDelivaryBoyDetail
    {
    }
}
