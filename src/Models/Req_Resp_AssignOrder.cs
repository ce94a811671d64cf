/*
 * Pairs a DelivaryBoyId with an OrderNo and a DelivaryDate, all as text.
 */
using System.Web;

namespace Allarel.Models
{
    public class _AssignOrder
    {
        public string DelivaryBoyId { get; set; }
        public string OrderNo { get; set; }
        public string DelivaryDate { get; set; }
    }
}
