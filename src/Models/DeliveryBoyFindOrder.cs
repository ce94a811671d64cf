/*
 * Declares DeliveryBoyFindOrder as a class with no members.
 */
namespace Allarel.Models
{
    public class DeliveryBoyFindOrder
    {
    }
}
