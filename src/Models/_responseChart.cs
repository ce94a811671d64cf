/*
 * Holds one chart series: an order date with separate lists of category IDs, names and quantities,
 * and nothing here keeps those lists the same length.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class _responseChart
    {
        public List<string> Category { get; set; }
        public List<string> CategoryName { get; set; }
        public string OrderDate { get; set; }
        public List<string> Qty { get; set; }
    }
}
