/*
 * Plain data classes for a store ordering service. They cover a catalog tree of categories, brands
 * and items; order input and result shapes with nested cart, store, address, offer and gift-card
 * parts; payment and card-transaction records; push-message payloads; a generic list-returning
 * response envelope; and shared string constants. Apart from auto-properties, the only behavior is
 * MsgDetail's constructor, which presets Type. Nearly every value, including prices, quantities,
 * flags and dates, is a string, so parsing and validation happen wherever these objects are filled
 * or read. No constructor creates the nested lists and objects, so they start out null.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    #region category brand
    /// <summary>
    /// Top of the catalog tree: _BrandList holds BrandDetails, each of which holds Items in
    /// _ProductList. _CatImgList and _BrandList stay null until assigned, so readers must check
    /// them before iterating.
    /// </summary>
    public class CategoryDetails
    {
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string TaxCode { get; set; }
        public string Title { get; set; }
        public string Descripation { get; set; }
        public string DisplayOrder { get; set; }
        public string NonBrandCount { get; set; }
        public string ImagePath { get; set; }
        public string WebsiteImagePath { get; set; }
        public List<ImageList> _CatImgList { get; set; }
        public List<BrandDetails> _BrandList { get; set; }
        /// <summary>
        /// MaxPrice and MinPrice are text, so comparing them without parsing orders them by
        /// character. For example, "10" sorts before "9".
        /// </summary>
        public string MaxPrice { get; set; }
        public string MinPrice { get; set; }
    }
    /// <summary>
    /// Second level of the catalog tree. It carries its own CategoryID even when it sits inside a
    /// category's _BrandList, and nothing here forces the two to agree.
    /// </summary>
    public class BrandDetails
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string BrandName { get; set; }
        public string Title { get; set; }
        public string Descripation { get; set; }
        public string DisplayOrder { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// TotalBrand and BrandItemCount are counts held as text, so arithmetic on them needs a
        /// parse first. A null or empty value must be handled by the caller.
        /// </summary>
        public string TotalBrand { get; set; }
        public string BrandItemCount { get; set; }
        /// <summary>
        /// Both lists default to null. An empty brand and a brand whose lists were never filled
        /// look different to code that checks only for null.
        /// </summary>
        public List<ImageList> _BrandImgList { get; set; }
        public List<Items> _ProductList { get; set; }
    }
    /// <summary>
    /// Pairs a banner image path with a link. Both are free text, and no format is checked here.
    /// </summary>
    public class MobileBanner
    {
        public string bannerImagepath { get; set; }
        public string link { get; set; }
    }
    /// <summary>
    /// Identifier and title for one order status. The identifier is a string, so "1" and "01" count
    /// as different values in any equality check.
    /// </summary>
    public class OrderStatus
    {
        public string StatusID { get; set; }
        public string OrderStatusTitle { get; set; }
    }
    /// <summary>
    /// Leaf of the catalog tree. Besides product and price fields, it repeats the category and
    /// brand names and carries store identity, coordinates, distance, duration and rating. One
    /// instance therefore holds everything these fields describe without reference to its parent
    /// objects.
    /// </summary>
    public class Items
    {
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string ProductID { get; set; }
        public string ProductStoreID { get; set; }
        public string UpcNumber { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// SalesPrice, RegularPrice, Discount, TaxAmount and Deposit are separate strings. Nothing
        /// in this class derives one from another.
        /// </summary>
        public string SalesPrice { get; set; }
        public string RegularPrice { get; set; }
        public string Discount { get; set; }
        public string TaxAmount { get; set; }
        public string Deposit { get; set; }
        public string Size { get; set; }
        public string SmallDesc { get; set; }
        public string DetailDesc { get; set; }
        public string ImagePath { get; set; }
        public string WebsiteImagePath { get; set; }
        public string CreateDate { get; set; }
        public string IsVirtual { get; set; }
        public string AvailableStockQty { get; set; }
        public string IsActive { get; set; }
        public string PurQtyLimit { get; set; }
        /// <summary>
        /// Optional nested record for the IsVirtual case. It is null unless a caller sets it, and
        /// IsVirtual being set does not create it.
        /// </summary>
        public virtualItem _objVirtualItem { get; set; }
        public List<ImageList> _ItemImageList { get; set; }
        /// <summary>
        /// OnceAtAddress, OnceInDay and OnceInLife are string flags. Their accepted values are not
        /// defined in this class.
        /// </summary>
        public string OnceAtAddress { get; set; }
        public string OnceInDay { get; set; }
        public string OnceInLife { get; set; }
        public string StoreName { get; set; }
        public string StoreId { get; set; }
        /// <summary>
        /// Latitude and Longititude are text, so any distance calculation must parse them first.
        /// Distance and Duration arrive already as strings and are not computed here.
        /// </summary>
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        public string Duration { get; set; }
        public string Distance { get; set; }
        /// <summary>
        /// The only bool in this class. It defaults to false when never set, whereas the string
        /// properties default to null.
        /// </summary>
        public bool Is_In_Feature { get; set; }
        public string StoreRating { get; set; }
        public string StoreNumberOfRation { get; set; }
    }
    /// <summary>
    /// Repeats many Items fields under the same names and adds VirtualQty. No code here copies
    /// between the two classes, so a field added to one does not appear in the other.
    /// </summary>
    public class virtualItem
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string ProductID { get; set; }
        public string ProductStoreID { get; set; }
        public string UpcNumber { get; set; }
        public string ProductName { get; set; }
        public string SalesPrice { get; set; }
        public string RegularPrice { get; set; }
        public string Discount { get; set; }
        public string TaxAmount { get; set; }
        public string Deposit { get; set; }
        public string Size { get; set; }
        public string SmallDesc { get; set; }
        public string DetailDesc { get; set; }
        public string VirtualQty { get; set; }
        public string IsVirtual { get; set; }
    }
    /// <summary>
    /// Wraps a single path in an object, so every image collection in this file is a list of
    /// objects rather than a list of strings.
    /// </summary>
    public class ImageList
    {
        public string ImagePath { get; set; }
    }
    #endregion
    /// <summary>
    /// Message payload for an order event, carrying device token, order, store and delivery-person
    /// details plus AppKey and AuthKey.
    /// </summary>
    public class MsgDetail
    {
        /// <summary>
        /// Presets Type to "ORDER DETAILS". Object initializers run after the constructor, so new
        /// MsgDetail { Title = "x" } keeps "ORDER DETAILS", while an initializer that sets Type
        /// overrides it.
        /// </summary>
        public MsgDetail()
        {
            Type = "ORDER DETAILS";
        }

        public string TokenID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string OrderNo { get; set; }
        public string CustomerId { get; set; }
        public string AcceptStatus { get; set; }
        public string StoreID { get; set; }
        public string OrderDate { get; set; }
        public string AppKey { get; set; }
        public string DeliveryBoyId { get; set; }
        public string DeliveryBoyFirstName { get; set; }
        public string DeliveryBoyLastName { get; set; }
        public string DeliveryBoyPhone { get; set; }
        public string ReasonForReject { get; set; }
        public string AuthKey { get; set; }
        public string Type { get; set; }
        public string AcceptOrderMessage { get; set; }
        /// <summary>
        /// Free-text field like the rest. Its accepted values are not listed here.
        /// </summary>
        public string envoirmentType { get; set; }
        public string IsNewOrder { get; set; }
    }
    /// <summary>
    /// Smaller message payload with DeviceType. Unlike MsgDetail, it has no constructor, so every
    /// field starts null.
    /// </summary>
    public class BDOfferNotificationToCust
    {
        public string Message { get; set; }
        public string TokenID { get; set; }
        public string Title { get; set; }
        public string DeviceType { get; set; }
    }
    /// <summary>
    /// One cart line inside ReturnOrderDetails._ShoppingCart. Qty and the price fields are strings,
    /// and no line total is computed in this class.
    /// </summary>
    public class OrderDetails
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string ProductID { get; set; }
        public string UpcNumber { get; set; }
        public string ProductName { get; set; }

        public string SalesPrice { get; set; }
        public string RegularPrice { get; set; }

        public string Discount { get; set; }
        public string TaxAmount { get; set; }
        public string Deposit { get; set; }
        public string Qty { get; set; }
        public string ImagePath { get; set; }
    }
    /// <summary>
    /// Holds both FlatAmount and Percent for a store. How the two combine into a delivery charge is
    /// not decided in this class.
    /// </summary>
    public class DelivaryChargeDetail
    {
        public string AuthKey { get; set; }
        public string AppKey { get; set; }
        public string FlatAmount { get; set; }
        public string Percent { get; set; }
        public string StoreID { get; set; }
    }
    /// <summary>
    /// Order summary returned to a caller, holding Status and ErrorMessage, the totals, shipping
    /// fields and the cart. The totals are stored separately from the cart lines and nothing
    /// recomputes them, so changing one side does not update the other.
    /// </summary>
    public class ReturnOrderDetails
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string DeliveryChargeTotal { get; set; }
        public string DepositAmountTotal { get; set; }
        public string DiscountAmountTotal { get; set; }
        public string OrderNumber { get; set; }
        public string PaymentAmountTotal { get; set; }
        public string TaxAmountTotal { get; set; }
        public string OrderDeliverMethod { get; set; }
        public string TotalUnitPrice { get; set; }
        public string GrandTotal { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryTime { get; set; }
        public string StoreID { get; set; }
        public string CustomerID { get; set; }
        public string EmailID { get; set; }
        public string PhoneNumber { get; set; }
        public string ShppingAddressID { get; set; }
        public string ShippingFirstName { get; set; }
        public string ShppingLastName { get; set; }
        public string ShppingAddress1 { get; set; }
        public string ShppingAddress2 { get; set; }
        public string ShippingCity { get; set; }
        public string ShppingState { get; set; }
        public string ShppingZipCode { get; set; }
        /// <summary>
        /// Null until assigned. An order with no lines and one whose cart was never filled both
        /// need a null check.
        /// </summary>
        public List<OrderDetails> _ShoppingCart { get; set; }
        public string Transaction_Number { get; set; }
    }

    /// <summary>
    /// Largest order input. It combines header totals, coupon, delivery, tip, offer and gift-card
    /// fields with nested store, cart, customer, address, delivery-charge, offer and gift-card
    /// objects. Every nested member starts null. The amounts are independent strings, so nothing
    /// here keeps total_Payment_Amount consistent with the other totals.
    /// </summary>
    public class SaveOrderInputDetails
    {
        public string order_Date { get; set; }
        public string total_Delivery_Charge { get; set; }
        public string CouponValue { get; set; }
        public string DeliveryMethodID { get; set; }
        public string CustomerID { get; set; }
        public string total_Unit_Price { get; set; }
        public string total_Payment_Amount { get; set; }
        public string total_Coupon_Discount { get; set; }
        public string total_Discount_Amount { get; set; }
        public string PhoneDeviceId { get; set; }
        public string total_Deposit_Amount { get; set; }
        public string Total_Discount { get; set; }
        public string Delivar_Miles_Allowed { get; set; }
        public string StoreID { get; set; }
        public string total_Tax_Amount { get; set; }
        public string ValueFlag { get; set; }
        public string CouponCodeID { get; set; }
        public string CouponNumber { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string CouponRedeemValue { get; set; }
        /// <summary>
        /// orderNo and orderID also exist on every OrderDetailInput line. Nothing here copies the
        /// header values down to the lines.
        /// </summary>
        public string orderNo { get; set; }
        public string orderID { get; set; }
        public string DeviceType { get; set; }
        public string DeivceToken { get; set; }
        public string SelfPickup_ServiceCharge { get; set; }
        /// <summary>
        /// DeliveryTime and delivery_time are distinct properties, as are DeliveryDate, pickup_time
        /// and order_Date. Setting one leaves the others unchanged.
        /// </summary>
        public string DeliveryTime { get; set; }
        public string DeliveryDate { get; set; }
        public string Third_Party_Delivery_Charge { get; set; }
        public string Store_Delivery_Charge_Details { get; set; }
        public string Order_Source_Type { get; set; }
        public string Delivery_Through_Type { get; set; }
        public string Delivery_Through_Type_ID { get; set; }
        public string TotalMiles { get; set; }
        public string fee { get; set; }
        public string feedollervalue { get; set; }
        public string MilesForStoreChargecal { get; set; }
        public string StoreDelChargAmount { get; set; }
        public string TipAmount { get; set; }
        public string delivery_time { get; set; }
        public string pickup_time { get; set; }
        public string offerTotalAmount { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Order_Detail_Type { get; set; }
        /// <summary>
        /// Is_GiftCard_Redeemed and Is_All_Payment_Done are string flags, not bools.
        /// Total_GiftCard_Reddem_value is text, like the other amounts.
        /// </summary>
        public string Is_GiftCard_Redeemed { get; set; }
        public string Total_GiftCard_Reddem_value { get; set; }
        public string Is_All_Payment_Done { get; set; }
        public SaveOrderStoreInput _objStoreDetail { get; set; }
        /// <summary>
        /// Cart lines for the order. The list is null until assigned.
        /// </summary>
        public List<OrderDetailInput> _ShoppingCart { get; set; }
        public SaveOrderCustInput _objCustDetail { get; set; }
        public SaveOrderShhipinAdreesInput _objShipAdress { get; set; }
        public StoreDeliveryTypechargeDetails _objStoreDeliveryTypechargeDetails { get; set; }
        public List<OrderOfferDetails> _objOrderOfferDetails { get; set; }
        /// <summary>
        /// These two members use types from the BL.AppWebApi namespace, so this model depends on
        /// that layer.
        /// </summary>
        public BL.AppWebApi.Model_GiftCard_Order_Details _objGiftCardOrderDetail { get; set; }
        public List<BL.AppWebApi.Model_GiftCard_Redeem> _objRedeemGiftCardDetail { get; set; }
    }

    /// <summary>
    /// One offer applied to an order. Discount_Flat, Discount_Percentage, Min_Order_Amount,
    /// Max_Discount and Total_Offer_Amount are separate strings, and no discount is calculated from
    /// them in this class.
    /// </summary>
    public class OrderOfferDetails
    {
        public string OrderOfferID { get; set; }
        public string OrderNo { get; set; }
        public string StoreID { get; set; }
        public string OfferID { get; set; }
        public string TempleteID { get; set; }
        public string Offer_No { get; set; }
        public string Offer_Title { get; set; }
        public string Discount_Flat { get; set; }
        public string Discount_Percentage { get; set; }
        public string Use_Multiple { get; set; }
        /// <summary>
        /// Exp_Date_From and Exp_Date_To are text. Any date range check must parse them in a format
        /// agreed with whoever fills them.
        /// </summary>
        public string Exp_Date_From { get; set; }
        public string Exp_Date_To { get; set; }
        public string Min_Order_Amount { get; set; }
        public string Template_Name { get; set; }
        public string Max_Order { get; set; }
        public string Max_Discount { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string CustomerID { get; set; }
        public string Total_Offer_Amount { get; set; }
    }

    /// <summary>
    /// Input cart line. unitPrice, SalesPrice, RegularPrice and ItemTotalAmount are all
    /// independent. For example, Qty "3" with unitPrice "2.50" does not set ItemTotalAmount to
    /// "7.50" by itself.
    /// </summary>
    public class OrderDetailInput
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string Deposit { get; set; }
        public string Discount { get; set; }
        public string ImagePath { get; set; }
        public string orderID { get; set; }
        public string orderNo { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string productStoreID { get; set; }
        public string Qty { get; set; }
        public string RegularPrice { get; set; }
        public string SalesPrice { get; set; }
        public string TaxAmount { get; set; }
        public string unitPrice { get; set; }
        public string UpcNumber { get; set; }
        /// <summary>
        /// String flag paired with Items.IsVirtual of the same name.
        /// </summary>
        public string IsVirtual { get; set; }
        public string ItemTotalAmount { get; set; }
    }
    /// <summary>
    /// Store snapshot embedded in an order input, with address, contact and coordinates as text.
    /// </summary>
    public class SaveOrderStoreInput
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Distance { get; set; }
        public string State { get; set; }
        public string StoreName { get; set; }
        public string StoreNo { get; set; }
        public string ZipCode { get; set; }
        public string StoreID { get; set; }
        public string EmailID { get; set; }
        public string PhoneNo { get; set; }
        public string POSID { get; set; }
        public string Latitude { get; set; }
        public string LongiTitue { get; set; }
        /// <summary>
        /// A single string. Any list format it carries is not defined here.
        /// </summary>
        public string BlockCustomerList { get; set; }
    }
    /// <summary>
    /// Shipping address attached to an order input. It has its own AppKey, AuthKey and Customer_id,
    /// separate from the order-level ones.
    /// </summary>
    public class SaveOrderShhipinAdreesInput
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Create_Date { get; set; }
        public string Customer_id { get; set; }
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        public string Name { get; set; }
        public string PhoneNo { get; set; }
        public string ShippingID { get; set; }
        public string Shipping_No { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }
    /// <summary>
    /// Card processor response fields kept as raw text, including response, response_code,
    /// cvvresponse and avsresponse. Both orderid and OrderNO are present as separate properties.
    /// </summary>
    public class CardTransaction
    {
        public string TransaactionDetailId { get; set; }
        public string OrderNO { get; set; }
        public string response { get; set; }
        public string responsetext { get; set; }
        public string authcode { get; set; }
        public string transactionid { get; set; }
        public string type { get; set; }
        public string response_code { get; set; }
        public string cvvresponse { get; set; }
        public string avsresponse { get; set; }
        public string orderid { get; set; }
        public string Transaction_Type { get; set; }
    }
    /// <summary>
    /// Checkout result with billing address, payment and processor fields, plus Status and
    /// ErrorMessage.
    /// </summary>
    public class ReturnORderDetailCheckOut2
    {
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingCity { get; set; }
        public string BillingFirstName { get; set; }
        public string BillingLastName { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public string Payment_Type { get; set; }
        public string PaymentCardNo { get; set; }
        public string PaymentVaultNo { get; set; }
        public string ProcessorResponseText { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// PhoneDeviceID here and PhoneDeviceId below are two distinct properties because C# names
        /// are case-sensitive. Each must be set on its own.
        /// </summary>
        public string PhoneDeviceID { get; set; }
        public string CustomerID { get; set; }
        public string StoreID { get; set; }
        public string PhoneDeviceId { get; set; }
        public string ProcessorTransactionNo { get; set; }
        public string IsSuccess { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// One payment record for an order, with IsSuccess as a string flag alongside Status and
    /// ErrorMessage.
    /// </summary>
    public class PaymentDetail
    {
        public string PaymentDetailID { get; set; }
        public string OrderNumber { get; set; }
        public string OrderID { get; set; }
        public string Payment_Type { get; set; }
        public string PaymentCardNo { get; set; }
        public string PyamentResponseText { get; set; }
        public string PaymentVaultNo { get; set; }
        public string IsSuccess { get; set; }
        public string CustomerID { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Generic envelope that returns a list of T with status, errorMessage and totalRow. _objReturn
    /// is a public field rather than a property and is null until assigned. totalRow is text.
    /// </summary>
    public class Response<T>
    {
        public List<T> _objReturn;
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// Count kept as a string, separate from _objReturn. It is not derived from the list's
        /// length here.
        /// </summary>
        public string totalRow { get; set; }
    }
    /// <summary>
    /// Same status and errorMessage pair as Response&lt;T&gt;, but with no payload.
    /// </summary>
    public class ResponseConform
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
    }
    /// <summary>
    /// User-type labels held in public static fields that are not readonly. An assignment anywhere
    /// changes the value for the whole process. The values differ in case and spacing, for example
    /// "STOREADMIN" versus "Store Admin User", so exact string comparisons depend on them as
    /// written.
    /// </summary>
    public class ConstantUserType
    {
        public static string _SuperAdmin = "Super Admin";
        public static string _SuperAdminUser = "Super Admin User";
        public static string _StoreAdmin = "STOREADMIN";
        public static string _StoreAdminUser = "Store Admin User";
    }
    /// <summary>
    /// Shared messages and status words. The const members are copied into calling code when it
    /// compiles, so changing one requires rebuilding those callers. The static members are read at
    /// run time and can be reassigned.
    /// </summary>
    public class Constant
    {


        /// <summary>
        /// Static rather than const, like sessionExpired below, so its value is read when used and
        /// can change at run time.
        /// </summary>
        public static string _sessionExpiredMessage = "Session Expired, Please Login Again !!";
        public const string _fail = "Failed";
        public const string _success = "Success";
        public const string _timeout = "TimeOut";
        public const string _error = "Error";
        public static string sessionExpired = "SessionExpired";
        public const string _ok = "OK";
        public const string _paramMsg = "Please Pass All Required Parameter.";
        public const string _invalidReq = "Invalid Request";
        public const string _oppsMovment = "Something went wrong, our best int on it, sorry for intrupation !!";
        public const string _oppsMovmentPanel = "Something went wrong, Please try again !!";


    }

    /// <summary>
    /// Coupon definition with flat and percent discounts, validity dates and a minimum order
    /// amount, all as strings. It also has status and errorMessage, so one instance can carry a
    /// coupon together with an outcome.
    /// </summary>
    public class CouponCodeDetails
    {
        public string StoreID { get; set; }
        public string CouponCodeID { get; set; }
        public string CouponCode { get; set; }
        public string DiscountFlat { get; set; }
        public string CouponTitle { get; set; }
        public string DiscountPercent { get; set; }
        public string UseMultiple { get; set; }
        public string ExpDateFrom { get; set; }
        public string ExpDateTo { get; set; }
        public string MinOrderAmount { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }
    /// <summary>
    /// Record of a coupon redeemed on an order. CouponNo and CouponNumber are separate properties,
    /// as are CouponValue and CouponRedeemvalue, and ValueFlag is free text.
    /// </summary>
    public class CouponRedeemValue
    {
        public string CouponID { get; set; }
        public string StoreID { get; set; }
        public string CustomerId { get; set; }
        public string CouponNo { get; set; }
        public string OrderNo { get; set; }
        public string CouponNumber { get; set; }
        public string CouponValue { get; set; }
        public string CouponRedeemvalue { get; set; }
        public string ValueFlag { get; set; }
        public string Redeemdate { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// Flat order-history row joining order, store, shipping, payment, delivery and rating fields.
    /// totalCount, subTotalCount and pageNo are paging values held as text.
    /// </summary>
    public class OrderHostoryMaster
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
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
        /// <summary>
        /// TotalPaymentAmount here and Total_Payment_Amount below are distinct properties, as are
        /// Payment_Type and PaymentType. Nothing links them, so each is set independently.
        /// </summary>
        public string TotalPaymentAmount { get; set; }
        public string TotalNumberOfItems { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public string Total_Unit_Price { get; set; }
        public string Total_Tax_Amount { get; set; }
        public string Total_Deposit_Amount { get; set; }
        public string Total_Delivery_Charge { get; set; }
        public string Total_Discount_Amount { get; set; }
        public string Total_Payment_Amount { get; set; }
        public string Total_Coupon_Discount { get; set; }
        public string Total_Discount { get; set; }
        public string Shipping_First_name { get; set; }
        public string Shipping_Last_name { get; set; }
        public string Shipping_Address1 { get; set; }
        public string Shipping_Address2 { get; set; }
        public string Shipping_City { get; set; }
        public string Shipping_State { get; set; }
        public string Shipping_Zip { get; set; }
        public string email_address { get; set; }
        public string phone_number { get; set; }
        public string TotalAmount { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string StoreLatitude { get; set; }
        public string StoreLongitude { get; set; }
        public string ShippingAddID { get; set; }
        public string DelivaryboyID { get; set; }
        public string OrderDeliveredDateTime { get; set; }
        public string Order_Delivary_Type { get; set; }
        public string IsPayment_Completed { get; set; }
        public string PaymentType { get; set; }
        public string pageNo { get; set; }
        public string DeliveryMethod { get; set; }
        public string TipAmount { get; set; }
        public string TotalMiles { get; set; }
        public string TotalRating { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Pickup_Instructions { get; set; }
        public string offerTotalAmount { get; set; }
        public string Order_Detail_Type { get; set; }
        public string Is_Gift_Card_Redeemed { get; set; }
        public string Total_GiftCard_Reddem_value { get; set; }
        public string Is_All_Payment_Done { get; set; }
        /// <summary>
        /// Nested delivery-person details, item lines, redeemed coupons and payments. All four
        /// start null and are filled only if the code building the row assigns them.
        /// </summary>
        public DelivaryBoyclass _objDelivaryBoyDetails { get; set; }
        public List<OrderHistoryItemDetails> _objItemDetail { get; set; }
        public List<CouponRedeemValue> _objCoupanList { get; set; }
        public List<ReturnPaymentDetails> _objPaymentList { get; set; }
    }
}
