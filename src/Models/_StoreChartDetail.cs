/*
 * Holds one chart point: a category's ID and name, an order date and a quantity, all as text.
 */
namespace Allarel.Models
{
    public class _StoreChartDetail
    {
        public string categoryID { get; set; }
        public string CategoryName { get; set; }
        public string OrderDate { get; set; }
        public string Qty { get; set; }
    }
}
