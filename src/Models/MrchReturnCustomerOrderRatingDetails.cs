/*
 * Holds the store and delivery rating points, a feedback message and OrderNo for one order, all as
 * strings.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchReturnCustomerOrderRatingDetails
    {
        public string StoreRatingPoint { get; set; }
        public string DelivaryBoyRatingPoint { get; set; }
        public string FedBackMesage { get; set; }
        public string OrderNo { get; set; }
    }
}
