/*
 * MrchStoreProductSelesReport is one report row that joins customer contact, order, product and
 * amount fields. MrchStorReport holds a list of such rows plus TotalRecords and Subrecords. Both
 * types extend MrchResponceCommonCls, so each row carries the base members as well as the wrapper.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchStoreProductSelesReport:MrchResponceCommonCls
    {
        public string CustName { get; set; }
        public string EmailID { get; set; }
        public string MobileNumber { get; set; }
        public string Address { get; set; }
        public string RejectReason { get; set; }
        public string OrderNo { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string Date { get; set; }
        public string ProductName { get; set; }
        public string QTY { get; set; }
        public string Price { get; set; }
        public string Discount { get; set; }
        public string Deposite { get; set; }
        public string CouponRedeem { get; set; }
        /// <summary>
        /// TotalAmount is a string beside the separate tax, deposit, coupon, delivery and tip
        /// strings; no total is computed in this type.
        /// </summary>
        public string TotalAmount { get; set; }
        public string tax { get; set; }
        public string statustype { get; set; }
        public string Deliverycharge { get; set; }
        public string Tip_Amount { get; set; }
    }
    
    public class MrchStorReport:MrchResponceCommonCls
    {
        /// <summary>
        /// A public field, not a property, unlike the other members here.
        /// </summary>
        public string TotalRecords;

        public string Subrecords;
        public List<MrchStoreProductSelesReport> _objreturn { get; set; }
       
    }
}
