/*
 * One product-store entry with a flag for whether it is selected.
 */
namespace Allarel.Models
{
    public class BulkOnSaleApplyProductModel
    {
        public bool IsSelected { get; set; }
        public string ProductStoreId { get; set; }
    }
}
