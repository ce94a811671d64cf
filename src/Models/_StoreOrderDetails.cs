/*
 * Collects one order's full details for a store: the customer, the list of ordered items, the
 * shipping address, charges and totals, plus a status and errorMessage for the outcome.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class _StoreOrderDetails
    {
        public StoreCustomerDetails _objCustomerdetails { get; set; }
        /// <summary>
        /// This type does not create the customer object or the item list, so both stay null until
        /// a caller assigns them.
        /// </summary>
        public List<ItemDetails> _objItemdetails { get; set; }
        /// <summary>
        /// Charges and amounts such as DeliveryChrg, DepositAmount and TaxAmount are strings and
        /// need parsing before any sum.
        /// </summary>
        public string DeliveryChrg { get; set; }
        public string DepositAmount { get; set; }
        public string Discount { get; set; }
        public string errorMessage { get; set; }
        public string ItemTotalAmount { get; set; }
        public string OrderNo { get; set; }
        public string Quantity { get; set; }
        public string ShippingAddress1 { get; set; }
        public string ShippingAddress2 { get; set; }
        public string ShippingCity { get; set; }
        public string ShippingState { get; set; }
        public string Shippingzip { get; set; }
        public string status { get; set; }
        public string TaxAmount { get; set; }
        public string UnitPrice { get; set; }
    }
}
