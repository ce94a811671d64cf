/*
 * Wraps a list of DeliveryBoyLocation with status and error text; the list starts as null.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class DeliveryBoyLocationList
    {
        public List<DeliveryBoyLocation> DelBoyLocList { get; set; }
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
