/*
 * Declares no members of its own, so it has exactly what it inherits from MrchInventoryUpdateInfo.
 */
namespace Allarel.Models
{
    public class _InventoryUpdateInfo : MrchInventoryUpdateInfo
    {
    }
}
