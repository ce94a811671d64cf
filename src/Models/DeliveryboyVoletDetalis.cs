/*
 * Subclass of MrchDeliveryboyVoletDetalis that adds no members.
 */
namespace Allarel.Models
{
    public class DeliveryboyVoletDetalis : MrchDeliveryboyVoletDetalis
    {
    }
}
