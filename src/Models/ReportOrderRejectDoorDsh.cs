/*
 * Holds an order's number, date, status, delivery method and total amount, plus FromDate and
 * ToDate, all as strings.
 */
namespace Allarel.Models
{
    public class ReportOrderRejectDoorDsh
    {
        public string DeliveryMethod { get; set; }
        public string FromDate { get; set; }
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string OrderStatus { get; set; }
        public string ToDate { get; set; }
        public string TotalAmount { get; set; }
    }
}
