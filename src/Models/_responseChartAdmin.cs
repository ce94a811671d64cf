/*
 * Pairs a date with a store total, both as strings, for an admin chart.
 */
namespace Allarel.Models
{
    public class _responseChartAdmin
    {
        public string StoreDate { get; set; }
        public string TotalStore { get; set; }
    }
}
