/*
 * One product-store entry with its quantity and a selection flag.
 */
namespace Allarel.Models
{
    public class BulkStockUpdateProductModel
    {
        public bool IsSelected { get; set; }
        public string ProductStoreId { get; set; }
        public int Qty { get; set; }
    }
}
