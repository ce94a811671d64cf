/*
 * Response with two OrderHostoryMaster lists, _objDelivered and _objReject. Both start empty, so
 * they are not null unless reassigned. Status text comes with them.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class DeliveryBoyOrderHistory
    {
        public List<OrderHostoryMaster> _objDelivered { get; set; } = new List<OrderHostoryMaster>();
        public List<OrderHostoryMaster> _objReject { get; set; } = new List<OrderHostoryMaster>();
        public string errorMessage { get; set; }
        public string Status { get; set; }
    }
}
