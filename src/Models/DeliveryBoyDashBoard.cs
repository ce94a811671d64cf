/*
 * Subclass whose constructor makes both inherited order lists empty instead of null.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class DeliveryBoyDashBoard : ReturnDeliveryBoyDashBoard
    {
        public DeliveryBoyDashBoard()
        {
            _objNewOrder = new List<OrderHostoryMaster>();
            _objAssigned = new List<OrderHostoryMaster>();
        }
    }
}
