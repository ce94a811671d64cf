/*
 * Declares DeliveryBoyLocationbound as a class with no members.
 */
namespace Allarel.Models
{
    public class DeliveryBoyLocationbound
    {
    }
}
