/*
 * Holds brand, category, customer and item counts as strings, with status and error message text.
 */
namespace Allarel.Models
{
    public class StoreDashboardCount
    {
        public string CountBrand { get; set; }
        public string CountCategory { get; set; }
        public string CountCustomer { get; set; }
        public string CountItems { get; set; }
        public string ErrorMsg { get; set; }
        public string Status { get; set; }
    }
}
