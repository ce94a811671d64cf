/*
 * Declares no members, inheriting everything from StoreDetals.ReturnStoreProductDetails.
 */
namespace Allarel.Models
{
    public class StoreProductDetails : StoreDetals.ReturnStoreProductDetails
    {
    }
}
