/*
 * Defines the order list and report row shapes. _ListOrdermodel and _StoreProductSelesReport
 * inherit Status and ErrorMsg from ReturnConformation. The other report rows are plain string
 * fields, and the two Return classes wrap a list with their own status and errorMessage. Every
 * amount, quantity and date is text, so any totalling or sorting needs parsing first.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class _ListOrdermodel : ReturnConformation
    {
        /// <summary>
        /// noticount is a string beside the list, not computed from it, so it can differ from the
        /// number of orders in _objListOrder.
        /// </summary>
        public string noticount { get; set; }
        public List<_AdminOrder> _objListOrder { get; set; }

    }


    /// <summary>
    /// Because it inherits ReturnConformation, each report row carries its own Status and ErrorMsg
    /// in addition to the order, customer and amount fields.
    /// </summary>
    public class _StoreProductSelesReport : ReturnConformation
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

        /// <summary>
        /// Deposite, CouponRedeem, TotalAmount, tax, Deliverycharge and Tip_Amount are stored
        /// separately; the class does not check that TotalAmount agrees with the others.
        /// </summary>
        public string Deposite { get; set; }

        public string CouponRedeem { get; set; }
        public string TotalAmount { get; set; }
        public string tax { get; set; }
        public string statustype { get; set; }
        public string Deliverycharge { get; set; }
        public string Tip_Amount { get; set; }
    }

    public class ReportOrderHostory
    {
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string OrderStatus { get; set; }
        public string DeliveryMethod { get; set; }
        public string TotalAmout { get; set; }
        public string DelivaryBoyname { get; set; }
        public string TotalGiftCardRedeem{ get; set; }
    }

    public class ReportCategoryBrandSizeWise
    {
        public string OrderDate { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        /// <summary>
        /// TotalQty is text, so adding rows by string concatenation would give "12" from "1" and
        /// "2" instead of 3.
        /// </summary>
        public string TotalQty { get; set; }
        public string SalesPrice { get; set; }
        public string Discount { get; set; }
        public string Deposite { get; set; }
        public string TotalTax { get; set; }
        public string TotalAmount { get; set; }
        public string Size { get; set; }


    }

    public class ReturnCouponReddemDetails
    {
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string TotalUnitprice { get; set; }
        public string CouponReddemValue { get; set; }
        public string TotalAmount { get; set; }
        public string TotalTaxAmout { get; set; }
    }

    /// <summary>
    /// ItemQty is text, so comparing it with a number needs parsing first.
    /// </summary>
    public class ReportLowStockItems
     {
         public string ProductName { get; set; }
         public string UpcCode { get; set; }
         public string Size { get; set; }
         public string ItemQty { get; set; }
    }

    public class ReportProductSalesDetails
    {
        public string Category { get; set; }
        public string BrandName { get; set; }
        public string ItemName { get; set; }
        public string Size { get; set; }
        public string SoldQty { get; set; }
        public string Price { get; set; }
    }

    public class ReportDeliveryBoyReject
    {
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string DeliveryBoy { get; set; }
        public string TotalQty { get; set; }
        public string TotalAmount { get; set; }
    }

    public class ReportPaymentDetails
    {
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string TotalUnitPrice { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalDepositAmount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
        public string tipamount { get; set; }
        /// <summary>
        /// Gift card, offer and extra charge amounts sit beside the other totals as independent
        /// strings, with no sum kept here.
        /// </summary>
        public string TotalGiftCardAmt{ get; set; }
        public string TotalOfferAmt { get; set; }
        public string ExtraCharge { get; set; }
        
    }

    public class ReturnReportPaymentDetails
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<ReportPaymentDetails> _objReturn { get; set; }

        /// <summary>
        /// The cash and card totals are separate strings next to the list, not derived from its
        /// rows.
        /// </summary>
        public string totalcashpyment { get; set; }
        public string totalcardpayment { get; set; }
    }

    public class ReturnReportOrderRejectDoordsh
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// _objreturn is null until assigned, so a consumer must check it before iterating.
        /// </summary>
        public List<ReportOrderRejectDoorDsh> _objreturn { get; set; }
    }
}
