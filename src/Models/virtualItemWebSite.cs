/*
 * Declares no members, so it carries exactly what virtualItem defines.
 */
namespace Allarel.Models
{
    public class virtualItemWebSite : virtualItem
    {
    }
}
