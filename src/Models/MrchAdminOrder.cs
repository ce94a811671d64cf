/*
 * Declares a model class in Allarel.Models that has no members of its own.
 */
namespace Allarel.Models
{
    public class MrchAdminOrder
    {
    }
}
