/*
 * Holds four active-record counts as strings, filled by CountAdminDashboarData.
 */
namespace Allarel.Models
{
    public class AdminDashboardCount
    {
        public string CountBrand { get; set; }
        public string CountCategory { get; set; }
        public string CountItems { get; set; }
        public string CountStore { get; set; }
    }
}
