/*
 * Declares no members, inheriting every member of MrchStoreDeliveryBoyDetails.
 */
namespace Allarel.Models
{
    public class StoreDeliveryBoyDetails : MrchStoreDeliveryBoyDetails
    {
    }
}
