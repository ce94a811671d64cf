namespace Allarel.Models
{
    public class _StoreGetNewAddedItems
    {
        public int StoreID { get; set; }
    }
}
