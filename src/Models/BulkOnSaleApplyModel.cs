/*
 * Describes a bulk on-sale action: brand, category and size, an expiry date range held as text, a
 * calculation type and decimal value, and the product list.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class BulkOnSaleApplyModel
    {
        public int BrandId { get; set; }
        public int CalculationType { get; set; }
        public int CategoryId { get; set; }
        public string ExpDateFrom { get; set; }
        public string ExpDateTo { get; set; }
        public List<BulkOnSaleApplyProductModel> ProductList { get; set; }
        public string Size { get; set; }
        public decimal Value { get; set; }
    }
}
