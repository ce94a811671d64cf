/*
 * Describes a bulk stock update: brand, category and size, calculation method and type as integer
 * codes, UpdateQty and LessQty amounts, and the product list.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class BulkStockUpdateModel
    {
        public int BrandId { get; set; }
        public int CalculationMethod { get; set; }
        public int CalculationType { get; set; }
        public int CategoryId { get; set; }
        public int LessQty { get; set; }
        public List<BulkStockUpdateProductModel> ProductList { get; set; }
        public string Size { get; set; }
        public int UpdateQty { get; set; }
    }
}
