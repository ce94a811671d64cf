/*
 * Models a customer order in full. The top-level class holds request keys, result status and
 * paging counts, and the order's store, shipping, payment and delivery fields. It also holds
 * nested lists for items, coupon redemptions, payments, status log entries and offers, plus single
 * objects for rating, delivery person and customer. The detail classes below are flat rows that
 * fill those lists. None of the classes compute anything, so totals such as NetTotal and
 * TotalAmount are kept exactly as supplied and never recalculated from the item rows.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace Allarel.Models 
{
    /// <summary>
    /// Has no members, so an instance carries no data.
    /// </summary>
    public class ReturnCustomerDetailInput
    {

    }

    public class ReturnCustomerOrderHistoryDetail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        /// <summary>
        /// totalCount, subTotalCount and pageNo are strings, so paging arithmetic needs parsing;
        /// for example, "2" must become 2 before an offset can be computed.
        /// </summary>
        public string totalCount { get; set; }
        public string subTotalCount { get; set; }
        public string errorMessage { get; set; }

        public string CustomerID { get; set; }
        public string StoreID { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryTime { get; set; }
        public string OrderDate { get; set; }
        public string OrderID { get; set; }
        public string Payment_Type { get; set; }
        public string OrderDelivered { get; set; }
        public string OrderNumber { get; set; }
        public string ProcessStatus { get; set; }
        public string OrderCurrentStatus { get; set; }
        public string OrderStatusDate { get; set; }
        public string StoreAddress1 { get; set; }
        public string StoreAddress2 { get; set; }
        public string StoreCity { get; set; }
        public string StorePhoneNumber { get; set; }
        public string StoreName { get; set; }
        public string StoreState { get; set; }
        public string StoreZipCode { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalNumberOfItems { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public string TotalUnitPrice { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalDepositAmount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string Discount { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
        /// <summary>
        /// Discount, TotalDiscountAmount, TotalCouponDiscount and Total_Discount are four
        /// independent properties; the class keeps no relation among them.
        /// </summary>
        public string Total_Discount { get; set; }
        public string ShippingFirstName { get; set; }
        public string ShippingLastName { get; set; }
        public string ShippingAddress1 { get; set; }
        public string ShippingAddress2 { get; set; }
        public string ShippingCity { get; set; }
        public string Shipping_State { get; set; }
        public string ShippingZipCode { get; set; }
        public string email_address { get; set; }
        public string phone_number { get; set; }
        public string TotalAmount { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        /// <summary>
        /// Store coordinates are held apart from Latitude and Longitude above, which sit with the
        /// shipping fields.
        /// </summary>
        public string StoreLatitude { get; set; }
        public string StoreLongitude { get; set; }
        public string ShippingAddID { get; set; }
        public string ShippingAddressNo { get; set; }

        public string DelivaryboyID { get; set; }
        public string OrderDeliveredDateTime { get; set; }
        public string Order_Delivary_Type { get; set; }
        public string IsPayment_Completed { get; set; }
        public string PaymentType { get; set; }
        public string pageNo { get; set; }
        public string DeliveryMethod { get; set; }
        public string DeliveryBoyTipAmount { get; set; }
        public string OfferAmountTotal { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Pickup_Instructions { get; set; }
        public string SelfPickupTime { get; set; }
        public string GiftCardRedeemAmt { get; set; }
        public string SelfPickUpCharge { get; set; }
        public string NetTotal { get; set; }
        public string OrderDetailType { get; set; }
        public string DoordashOrderNo { get; set; }

        /// <summary>
        /// Nested objects and lists start as null; a consumer must check each before reading, and a
        /// producer must assign a new list before adding rows.
        /// </summary>
        public ReturnCustomerOrderDelivaryBoyDetail _objDelivaryBoyDetails {get;set;}
        public List<ReturnCustomerOrderItemDetails> _objItemDetail { get; set; }
        public List<ReturnCustomerOrderCouponRedeemValue> _objCoupanList { get; set; }
        public List<ReturnCustomerOrderPaymentDetails> _objPaymentList { get; set; }
        public List<ReturnCustomerOrderLogDetails> _objOrderLogList { get; set; }
        public ReturnCustomerOrderRatingDetails _objOrderRatin { get; set; }

        /// <summary>
        /// _objdasher is a list while _objDelivaryBoyDetails is a single object, so the two can
        /// hold different numbers of entries for one order.
        /// </summary>
        public List<DasherDetail> _objdasher { get; set; }
        public ReturnCustomerOrderCustomerDetails _objCustomerDetails { get; set; }
        /// <summary>
        /// Written with its full namespace, which names the same type as OrderOfferDetails would
        /// inside Allarel.Models.
        /// </summary>
        public List<Allarel.Models.OrderOfferDetails> _objOrderOfferDetails { get; set; }
    }

    public class ReturnCustomerOrderItemDetails
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string ProductID { get; set; }
        public string UpcNumber { get; set; }
        public string ProductName { get; set; }
        public string SalesPrice { get; set; }
        public string ImagePath { get; set; }
        public string Discount { get; set; }
        public string TaxAmount { get; set; }
        public string Deposit { get; set; }
        public string Qty { get; set; }
        public string IsVirtual { get; set; }
        public string Brand_Name { get; set; }       
        public string Category_Name { get; set; }
        public string TotalAmount { get; set; }
        public string size { get; set; }
        /// <summary>
        /// TaxAmountWithQty and QtyWithUnitPrice are stored values, not derived here from Qty,
        /// TaxAmount or SalesPrice, so whoever fills a row must keep them consistent.
        /// </summary>
        public string TaxAmountWithQty { get; set; }
        public string QtyWithUnitPrice { get; set; }

       




    }

    public class ReturnCustomerOrderCouponRedeemValue
    {
        public string CouponID { get; set; }
        public string StoreID { get; set; }
        public string CustomerId { get; set; }
        public string CouponNo { get; set; }
        public string OrderNo { get; set; }
        /// <summary>
        /// CouponValue and CouponRedeemvalue are separate strings, and ValueFlag is plain text with
        /// no fixed set of values enforced here.
        /// </summary>
        public string CouponValue { get; set; }
        public string CouponRedeemvalue { get; set; }
        public string ValueFlag { get; set; }
        public string Redeemdate { get; set; }
    }

    public class ReturnCustomerOrderPaymentDetails
    {
        public string PaymentDetailID { get; set; }
        public string OrderNumber { get; set; }
        public string Payment_Type { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// Date is text, so sorting payments by it orders characters, not times.
        /// </summary>
        public string Date { get; set; }
    }

    public class ReturnCustomerOrderLogDetails
    {
        public string OrderNo { get; set; }
        public string StoreID { get; set; }
        public string DeliveryBoyID { get; set; }
        public string RejecteReason { get; set; }
        public string ProcessStatus { get; set; }
        public string Descripation { get; set; }
        /// <summary>
        /// Each log row repeats OrderNo and StoreID, so an entry still identifies its order outside
        /// its parent list.
        /// </summary>
        public string Date { get; set; }
    }

    public class ReturnCustomerOrderRatingDetails
    {
        /// <summary>
        /// Rating points are strings, so averaging them requires parsing each value first.
        /// </summary>
        public string StoreRatingPoint { get; set; }
        public string DelivaryBoyRatingPoint { get; set; }
        public string FedBackMesage { get; set; }
        public string OrderNo { get; set; }
    }
}
