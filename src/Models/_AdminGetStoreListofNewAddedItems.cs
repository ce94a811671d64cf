/*
 * Pairs a store's ID and name with its count of newly added items, and the count is kept as text.
 */
namespace Allarel.Models
{
    public class _AdminGetStoreListofNewAddedItems
    {
        public long StoreID { get; set; }
        public string StoreNAme { get; set; }
        public string TotalItemCount { get; set; }
    }
}
