/*
 * Declares an empty class with no members, so it carries no data.
 */
namespace Allarel.Models
{
    public class ShippingInfo
    {
    }
}
