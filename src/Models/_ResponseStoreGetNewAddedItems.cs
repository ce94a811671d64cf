/*
 * Returns only a status and an error message, with no item data.
 */
namespace Allarel.Models
{
    public class _ResponseStoreGetNewAddedItems
    {
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
