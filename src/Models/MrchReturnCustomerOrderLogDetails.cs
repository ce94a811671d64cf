/*
 * Flat record of one log entry for an order at a store, with delivery and reject fields,
 * ProcessStatus, a description and a date, all strings.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchReturnCustomerOrderLogDetails
    {
        public string OrderNo { get; set; }
        public string StoreID { get; set; }        
        public string DeliveryBoyID { get; set; }
        public string RejecteReason { get; set; }
        public string ProcessStatus { get; set; }
        public string Descripation { get; set; }
        public string Date { get; set; }
    
    }
}
