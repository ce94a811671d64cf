/*
 * Declares plain data shapes for orders, order items, delivery drivers, ratings, addresses, store
 * settings, carts, wish lists, searches, payment cards and customer details. None of them has
 * behaviour of its own: each is a set of auto-implemented properties. Every scalar value is a
 * string, including amounts, counts, flags, coordinates and dates, so any arithmetic, comparison
 * or range check is left to the code that reads them. Larger shapes nest smaller ones through
 * single-object and List properties, such as an order holding its items, coupons, payments and
 * driver details. Only one store-setting property has an initializer, so every other string,
 * object and list starts out null.
 */
using Allarel.BL.AppWebApi;
using System.Collections.Generic;

namespace Allarel.Models
{
    /// <summary>
    /// One order as a single flat record: header fields, store and shipping details, totals and
    /// nested collections. It also carries AppKey, AuthKey, status, errorMessage, pageNo,
    /// totalCount and subTotalCount, so the same object holds both order data and these call-level
    /// values.
    /// </summary>
    public class ReturnOrderHostoryMaster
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
        /// <summary>
        /// Payment_Type and PaymentType are two independent auto-properties. Assigning one leaves
        /// the other unchanged, so code that fills one and reads the other gets null.
        /// </summary>
        public string Payment_Type { get; set; }
        public string OrderDelivered { get; set; }
        public string OrderNumber { get; set; }
        public string ProcessStatus { get; set; }
        public string DoorDashOrderStatus { get; set; }
        public string DoorDahserStatus { get; set; }
        public string OrderCurrentStatus { get; set; }
        public string OrderStatusDate { set; get; }
        public string StoreAddress1 { get; set; }
        public string StoreAddress2 { get; set; }
        public string StoreCity { get; set; }
        public string StorePhoneNumber { get; set; }
        public string StoreName { get; set; }
        public string NotAcceptedReason { get; set; }
        public string StoreState { set; get; }
        public string StoreZipCode { set; get; }
        /// <summary>
        /// All totals are strings, and nothing in this class derives one total from another. Code
        /// that sums or compares them must parse each value, and decimal.Parse throws on a null or
        /// empty string, so use TryParse or check first.
        /// </summary>
        public string TotalPaymentAmount { set; get; }
        public string TotalNumberOfItems { set; get; }
        public string EstimatedDeliveryDate { set; get; }
        public string TotalUnitPrice { set; get; }
        public string TotalTaxAmount { set; get; }
        public string TotalDepositAmount { set; get; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
        /// <summary>
        /// Total_Discount is separate from TotalDiscountAmount and TotalCouponDiscount. Setting one
        /// never updates the others.
        /// </summary>
        public string Total_Discount { get; set; }
        public string ShippingFirstName { set; get; }
        public string ShippingLastName { set; get; }
        public string ShippingAddress1 { set; get; }
        public string ShippingAddress2 { set; get; }
        public string ShippingCity { set; get; }
        public string Shipping_State { set; get; }
        public string ShippingZipCode { set; get; }
        public string email_address { get; set; }
        public string phone_number { get; set; }
        public string TotalAmount { get; set; }
        /// <summary>
        /// Latitude and Longitude sit beside StoreLatitude and StoreLongitude as two unrelated
        /// coordinate pairs. Parsing them with a culture that writes a comma as its decimal
        /// separator can misread a value that uses a dot, so pass an invariant culture when
        /// converting.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string StoreLatitude { get; set; }
        public string StoreLongitude { get; set; }
        public string ShippingAddID { get; set; }
        public string ShippingAddressNo { get; set; }
        public string DelivaryboyID { get; set; }
        public string OrderDeliveredDateTime { get; set; }
        public string Order_Delivary_Type { get; set; }
        /// <summary>
        /// IsPayment_Completed, Is_Gift_Card_Redeemed, Is_All_Payment_Done and similar flags are
        /// strings, not bool. Tests on them are text comparisons, and null is possible when the
        /// flag was never set.
        /// </summary>
        public string IsPayment_Completed { get; set; }
        public string PaymentType { get; set; }
        public string pageNo { get; set; }
        public string DeliveryMethod { get; set; }
        public string TipAmount { get; set; }
        public string TotlaMiles { get; set; }
        public string SelfPickup_ServiceCharge { get; set; }
        public string offerTotalAmount { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Pickup_Instructions { get; set; }
        public string Is_Receipt_Printed_In_Pos { get; set; }
        public string Order_Detail_Type { get; set; }
        public string Total_GiftCard_Reddem_value { get; set; }
        public string Is_Gift_Card_Redeemed { get; set; }
        public string Is_All_Payment_Done { get; set; }
        /// <summary>
        /// The nested objects and lists below have no initializers and stay null until assigned.
        /// Check each one for null before reading members or iterating.
        /// </summary>
        public DelivaryBoyclass _objDelivaryBoyDetails { get; set; }
        /// <summary>
        /// Each element is one order line. The order's TotalNumberOfItems and totals are separate
        /// strings, and nothing here keeps them in step with this list.
        /// </summary>
        public List<OrderHistoryItemDetails> _objItemDetail { get; set; }
        public List<CouponRedeemValue> _objCoupanList { get; set; }
        public List<ReturnPaymentDetails> _objPaymentList { get; set; }
        /// <summary>
        /// This is a single object rather than a list, so one order instance can hold at most one
        /// delivery-creation record.
        /// </summary>
        public OrderHistDoordashCreateDeliveryDetaisl _objDoordashCreateDelDetails { get; set; }
        public DasherPersonalDetails _objDoorDash_dhaserDetails { get; set; }
        public List<OrderOfferDetails> _objOrderOfferDetails { get; set; }
        public Model_GiftCard_Receiver _objGiftCardDetail { get; set; }
    }

    /// <summary>
    /// Driver person and vehicle fields for the driver attached to an order. phone_number and
    /// dasher_phone_number_for_customer are separate values, and lat, lng and year are strings like
    /// everything else.
    /// </summary>
    public class DasherPersonalDetails
    {
        public string phone_number { get; set; }
        public string first_name { get; set; }
        public string dasher_phone_number_for_customer { get; set; }
        public string profile_image_url { get; set; }
        public string last_name { get; set; }
        public string id { get; set; }
        public string lat { get; set; }
        public string lng { get; set; }
        public string color { get; set; }
        public string make { get; set; }
        public string license_plate_number { get; set; }
        public string model { get; set; }
        public string year { get; set; }
    }

    /// <summary>
    /// Delivery-creation record nested in an order. Contains_Alcohol and Allow_Unattended_Delivery
    /// are text flags, and Updated_At, Estimated_Pickup_Time and Quoted_Delivery_Time are text
    /// times, with no conversion done here.
    /// </summary>
    public class OrderHistDoordashCreateDeliveryDetaisl
    {
        public string DetailID { get; set; }
        public string AllaRelOrderNo { get; set; }
        public string Doordash_OrderNO { get; set; }
        public string Driver_Reference_Tag { get; set; }
        public string Contains_Alcohol { get; set; }
        public string Updated_At { get; set; }
        public string Estimated_Pickup_Time { get; set; }
        public string Allow_Unattended_Delivery { get; set; }
        public string Tip { get; set; }
        public string Quoted_Delivery_Time { get; set; }
        public string Delivery_Tracking_Url { get; set; }
        public string Quantity { get; set; }
    }

    /// <summary>
    /// One payment row. An order holds these in a list, so a single order can carry several rows.
    /// Totalling their Amount values, after parsing, is left to the caller.
    /// </summary>
    public class ReturnPaymentDetails
    {
        public string PaymentDetailID { get; set; }
        public string OrderNumber { get; set; }
        public string Payment_Type { get; set; }
        public string Amount { get; set; }
        public string Date { get; set; }
    }

    /// <summary>
    /// A second order shape that adds billing fields and TotalNewCustomerDiscount. It shares many
    /// names with ReturnOrderHostoryMaster but does not inherit from it, so copying between the two
    /// needs member-by-member assignment.
    /// </summary>
    public class OrderHostoryMasterDetail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string CustomerID { get; set; }
        public string StoreID { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryTime { get; set; }
        public string PhoneNo { get; set; }
        public string Payment_Type { get; set; }
        public string OrderDate { get; set; }
        public string OrderDelivered { get; set; }
        public string OrderNumber { get; set; }
        public string OrderCurrentStatus { get; set; }
        public string OrderStatusDate { set; get; }
        public string StoreAddress1 { get; set; }
        public string StoreAddress2 { get; set; }
        public string StoreCity { get; set; }
        public string StoreName { get; set; }
        public string StoreState { set; get; }
        public string StoreZipCode { set; get; }
        public string StorePhoneNumber { set; get; }
        public string Latitude { get; set; }
        /// <summary>
        /// This member is named Longitiude here while ReturnOrderHostoryMaster uses Longitude.
        /// Copying that matches by name will not pair them.
        /// </summary>
        public string Longitiude { get; set; }
        public string TotalCouponDiscount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDepositAmount { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalNewCustomerDiscount { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalUnitPrice { get; set; }
        public string ShippingAddress1 { set; get; }
        public string ShippingAddress2 { set; get; }
        public string ShippingAddressNo { set; get; }
        public string ShippingCity { set; get; }
        public string ShippingFirstName { set; get; }
        public string ShippingLastName { set; get; }
        public string ShippingZipCode { set; get; }
        public string ShipAddLat { set; get; }
        public string ShipLatLong { set; get; }
        public string BillingAddress1 { set; get; }
        public string BillingAddress2 { set; get; }
        public string BillingCity { set; get; }
        public string BillingFirstName { set; get; }
        public string BillingLastNme { set; get; }
        public string BillingState { set; get; }
        public string BillingZip { set; get; }
        public string DeliveryMethod { set; get; }
        public string EmailAddress { set; get; }
        public string EstimatedDeliveryDate { set; get; }
        public string DelivaryBoyID { set; get; }
        public List<OrderHistoryItemDetails> _objItemDetail { get; set; }
        public List<CouponRedeemValue> _objCoupanList { get; set; }
        /// <summary>
        /// Only items, coupons and driver details are nested here. Unlike ReturnOrderHostoryMaster,
        /// there are no payment, offer or gift-card collections.
        /// </summary>
        public DelivaryBoyclass _objDelivaryBoyDetails { get; set; }
    }

    /// <summary>
    /// One order line. ItemTotalAmount is stored on its own beside SalesPrice, Qty, Discount,
    /// TaxAmount and Deposit. Nothing here recomputes it, so changing any of those fields leaves it
    /// as it was.
    /// </summary>
    public class OrderHistoryItemDetails
    {
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string ProductID { get; set; }
        public string ProductStoreID { get; set; }
        public string UpcNumber { get; set; }
        public string ProductName { get; set; }
        public string SalesPrice { get; set; }
        public string ImagePath { get; set; }
        public string Discount { get; set; }
        public string TaxAmount { get; set; }
        public string Deposit { get; set; }
        public string Qty { get; set; }
        public string IsVirtual { get; set; }
        public string Size { get; set; }
        public string WebsiteImagePath { get; set; }
        public string ItemTotalAmount { get; set; }
        /// <summary>
        /// OnceInDay, OnceInLife and OnceAtAddress are string flags with no checks attached in this
        /// class.
        /// </summary>
        public string OnceInDay { get; set; }
        public string OnceInLife { get; set; }
        public string OnceAtAddress { get; set; }
    }

    /// <summary>
    /// Driver position record with its own status, errorMessage and key fields. It repeats a few
    /// DelivaryBoyclass names but is an unrelated type, so values do not flow between the two
    /// automatically.
    /// </summary>
    public class DeliveryBoyLatLong
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string DeliveryBoyID { get; set; }
        public string OrderNo { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }

    }

    /// <summary>
    /// Driver profile with identity, contact, approval, location, device and rating fields, plus
    /// status and errorMessage on the same object.
    /// </summary>
    public class DelivaryBoyclass
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string DeliveryBoyID { get; set; }
        public string OrderNo { get; set; }
        public string StoreID { get; set; }
        public string ProfileImage { get; set; }
        public string KycImage { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string IsActive { get; set; }
        public string IsApproved { get; set; }
        public string CreateDate { get; set; }
        /// <summary>
        /// password and newpassword are two plain fields. This class does nothing with either value
        /// beyond storing it.
        /// </summary>
        public string password { get; set; }
        public string newpassword { get; set; }
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        public string DeviceTokenID { get; set; }
        public string CustomerId { get; set; }
        public string PaymentType { get; set; }
        public string IsGetPayment { get; set; }
        /// <summary>
        /// Nothing here divides TotalRating by NumberOfRating. Code that does must parse both and
        /// guard against NumberOfRating being zero or empty. Parsing "18" and "4" as int gives 18 /
        /// 4 = 4 by integer division, so convert to decimal first to get 4.5.
        /// </summary>
        public string TotalRating { get; set; }
        public string NumberOfRating { get; set; }
    }

    /// <summary>
    /// A single rating record holding two separate scores, StoreRatingPoint and
    /// DelivaryBoyRatingPoint, with the feedback text, identifiers, Status and errorMessage.
    /// </summary>
    public class RatingDetail
    {
        public string RatingID { get; set; }
        public string POSID { get; set; }
        public string StoreID { get; set; }
        public string StoreRatingPoint { get; set; }
        public string DelivaryBoyRatingPoint { get; set; }
        public string FedBackMesage { get; set; }
        public string CustomerID { get; set; }
        public string RatingDate { get; set; }
        public string OrderNo { get; set; }
        public string DelivaryBoID { get; set; }
        public string Status { get; set; }
        public string errorMessage { get; set; }
    }

    /// <summary>
    /// A saved address. Customer_id and customerID are independent properties, so a value written
    /// to one is not seen through the other.
    /// </summary>
    public class ShhippingAddress
    {
        public string Address1 { set; get; }
        public string Address2 { set; get; }
        public string ShippingID { set; get; }
        public string Shipping_No { get; set; }
        public string Customer_id { get; set; }
        public string customerID { set; get; }
        public string Name { set; get; }
        public string City { set; get; }
        public string State { set; get; }
        public string ZipCode { set; get; }
        public string Country { set; get; }
        public string PhoneNo { set; get; }
        public string Create_Date { set; get; }
        /// <summary>
        /// Coordinates are strings. Latitude and Longititude must be parsed before any distance
        /// work.
        /// </summary>
        public string Latitude { set; get; }
        public string Longititude { set; get; }
        public string AppKey { set; get; }
        public string AuthKey { set; get; }
        public string AddressType { set; get; }
    }

    /// <summary>
    /// Wraps a list of addresses with status and errorMessage. _objAddressList is null until
    /// assigned, not an empty list.
    /// </summary>
    public class ReturnShhipingAddress
    {
        public string status { set; get; }
        public string errorMessage { set; get; }
        public List<ShhippingAddress> _objAddressList { get; set; }
    }

    /// <summary>
    /// Holds one Size string per instance, so a size list is a collection of these objects.
    /// </summary>
    public class ItemSizeList
    {
        public string Size { set; get; }
    }

    /// <summary>
    /// Store configuration: delivery charges, discounts, contact and mail settings, purchase
    /// limits, allowed delivery hours, payment gateway fields, address and nested charge and
    /// schedule details. Every setting is text, including limits and percentages.
    /// </summary>
    public class StoreSettingDetails
    {
        public string AppKey { set; get; }
        public string AuthKey { set; get; }
        public string StoreDetailsID { set; get; }
        public string StoreID { set; get; }
        /// <summary>
        /// delivery_charge_constant, delivery_charge_percent and delivery_miles_allowed are
        /// strings. Nothing here combines them into a charge.
        /// </summary>
        public string delivery_charge_constant { set; get; }
        public string delivery_charge_percent { set; get; }
        public string delivery_miles_allowed { set; get; }
        public string Status { set; get; }
        public string ncust_discount_percent { set; get; }
        public string ncust_discount_constant { set; get; }
        public string ncust_min_order_amount { set; get; }
        public string cs_phone_number { set; get; }
        public string cs_email_address { set; get; }
        public string cs_contact_name { set; get; }
        public string Store_Order_Terms { set; get; }
        public string smtp_user_name { set; get; }
        public string smtp_password { set; get; }
        public string smtp_server_name { set; get; }
        public string smtp_server_port { set; get; }
        /// <summary>
        /// purchase_limit, single_item_quantity_limit and total_item_quantity_limit are only stored
        /// here. Nothing in this class enforces them.
        /// </summary>
        public string purchase_limit { set; get; }
        public string single_item_quantity_limit { set; get; }
        public string total_item_quantity_limit { set; get; }
        public string smtp_email_address { set; get; }
        /// <summary>
        /// Local and UTC delivery windows are separate pairs of strings, and TimeZone is a third
        /// independent field. Nothing here keeps the four times consistent with each other or with
        /// TimeZone.
        /// </summary>
        public string delivey_allowed_time_from { set; get; }
        public string delivey_allowed_time_to { set; get; }
        public string delivey_allowed_UTC_time_from { set; get; }
        public string delivey_allowed_UTC_time_to { set; get; }
        public string delivery_setup_minutes { set; get; }
        public string iscodallowed { set; get; }
        public string isselfpickupallowed { set; get; }
        public string IsCoupenAllowed { set; get; }
        public string IsVertualshow { set; get; }
        public string TotalCouponCount { set; get; }
        public string StorePaymentKey { set; get; }
        public string Is_For_Next_Day { set; get; }
        public string PaymentGatewayUsername { set; get; }
        public string PaymentGatewayPassword { set; get; }
        public string TimeForItemUpdate { set; get; }
        public string SelfPickup_ServiceCharge { set; get; }
        public string Mobile_Pdf_Link { set; get; }
        public string TotalOfferCount { set; get; }
        public string Is_Recipe_Allowed { set; get; }
        public string IsGiftCardAllowed { set; get; }
        /// <summary>
        /// Set when each instance is constructed, from the local clock via DateTime.Now, formatted
        /// as yyyyMMdd: a four-digit year, two-digit month and two-digit day, eight digits in all.
        /// An instance created before midnight and used after it still holds the earlier day. A
        /// deserializer or caller that assigns BATCH_ID replaces this value.
        /// </summary>
        public string BATCH_ID { set; get; } = string.Format("{0:yyyyMMdd}", System.DateTime.Now);
        public string TERMINAL_NBR { set; get; }
        public string DBA_NBR { set; get; }
        public string CUST_NBR { set; get; }
        public string MERCH_NBR { set; get; }
        public string MAC_ADDRESS { set; get; }
        public string EPX_Return_Url { set; get; }
        public string PaymentGatewayType { set; get; }
        public string Address1 { set; get; }
        public string Address2 { set; get; }
        public string City { set; get; }
        public string State { set; get; }
        public string StoreName { set; get; }
        public string StoreNo { set; get; }
        public string ZipCode { set; get; }
        public string POID { set; get; }
        public string Latitude { set; get; }
        public string Longititude { set; get; }
        public string Delivery_Through_Type { set; get; }
        public string Delivery_Through_Type_ID { set; get; }
        public string TimeZone { set; get; }
        /// <summary>
        /// The nested charge details and the delivery-time list are null until assigned.
        /// </summary>
        public StoreDeliveryTypechargeDetails _objStoreDeliveryTypechargeDetails { get; set; }
        public List<DeiveryTimeDetail> _objDeliveryTime { get; set; }
    }

    /// <summary>
    /// Holds first-mile, after-first, flat and percentage charge values together with
    /// Store_ChargeType and First_Miles_Value. Nothing here chooses among them or computes a
    /// charge.
    /// </summary>
    public class StoreDeliveryTypechargeDetails
    {
        public string ID { set; get; }
        public string StoreID { set; get; }
        public string Delivery_Through_Type { set; get; }
        public string Store_FirstMilesCharge { set; get; }
        public string Store_AfterFirstCharge { set; get; }
        public string Store_FlateCharge { set; get; }
        public string Store_Percentage_Charge { set; get; }
        public string Store_ChargeType { set; get; }
        public string Delivery_Through_Type_ID { set; get; }
        public string First_Miles_Value { set; get; }
    }

    /// <summary>
    /// One schedule entry carrying day, dayname, fromtime and totime. StoreSettingDetails keeps
    /// these in a list.
    /// </summary>
    public class DeiveryTimeDetail
    {
        public string day { set; get; }
        public string fromtime { set; get; }
        public string totime { set; get; }
        public string dayname { set; get; }
    }

    /// <summary>
    /// Flat weekly form of the schedule with three strings per day. Readers must use the member
    /// names exactly as declared, such as wedensday, thusday and fridayday, or the value will not
    /// be found.
    /// </summary>
    public class DeiveryTimeDetails
    {
        public string sunday { set; get; }
        public string sundayFromtime { set; get; }
        public string sundayTotime { set; get; }
        public string monday { set; get; }
        public string mondayFromtime { set; get; }
        public string mondayTotime { set; get; }
        public string tuesday { set; get; }
        public string tuesdayFromtime { set; get; }
        public string tuesdayTotime { set; get; }
        public string wedensday { set; get; }
        public string wedensdayFromtime { set; get; }
        public string wedensdayTotime { set; get; }
        public string thusday { set; get; }
        public string thusdayFromtime { set; get; }
        public string thusdayTotime { set; get; }
        public string fridayday { set; get; }
        public string fridayFromtime { set; get; }
        public string fridayTotime { set; get; }
        public string saturday { set; get; }
        public string saturdayFromtime { set; get; }
        public string saturdayTotime { set; get; }
    }

    /// <summary>
    /// Four strings identifying a customer and store together with the key fields.
    /// </summary>
    public class GetCustomerOderDetailInut
    {
        public string CustomerID { get; set; }
        public string StoreID { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// Holds two order lists, _objOrderHistory and _objCancelOrderList. Their element type is
    /// OrderHostoryMaster, not the ReturnOrderHostoryMaster declared above. Both are null until
    /// assigned.
    /// </summary>
    public class ReturnDeliveryBoyDashBoardOrerHistory
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Status { get; set; }
        public string errorMessage { get; set; }
        public string delivaryBoyID { get; set; }
        public string storeID { get; set; }
        public string orderNumber { get; set; }
        public string pageNo { get; set; }
        public string totalCount { get; set; }
        public string subTotalCount { get; set; }
        public string IsDelivered { get; set; }
        public List<OrderHostoryMaster> _objOrderHistory { get; set; }
        public List<OrderHostoryMaster> _objCancelOrderList { get; set; }
    }

    /// <summary>
    /// Splits orders into _objNewOrder and _objAssigned. They are two independent lists, and
    /// nothing here stops one order from appearing in both.
    /// </summary>
    public class ReturnDeliveryBoyDashBoard
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Status { get; set; }
        public string errorMessage { get; set; }
        public string delivaryBoyID { get; set; }
        public string storeID { get; set; }
        public string orderNumber { get; set; }
        public List<OrderHostoryMaster> _objNewOrder { get; set; }
        public List<OrderHostoryMaster> _objAssigned { get; set; }
    }

    /// <summary>
    /// Wraps a list of OrderHostoryMaster with status, errorMessage and count strings. The counts
    /// are not derived from the list's length.
    /// </summary>
    public class ReturnCustomerORderostory
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string totalCount { get; set; }
        public string subTotalCount { get; set; }
        public List<OrderHostoryMaster> _objReturn { get; set; }
    }

    /// <summary>
    /// One cart line with qty held as a string, so quantity checks need parsing. status,
    /// errorMessage and the key fields sit on each line.
    /// </summary>
    public class CustomerCartDetails
    {
        public string cartID { get; set; }
        public string storeID { get; set; }
        public string customerID { get; set; }
        public string qty { get; set; }
        public string posID { get; set; }
        public string upc_code { get; set; }

        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// Wraps cart lines with status and errorMessage. _objCartList is null until assigned.
    /// </summary>
    public class ReturnCustomerCartDetails
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<CustomerCartDetails> _objCartList { get; set; }
    }

    /// <summary>
    /// Wish-list entry that reuses the cartID name and adds productstoreid and productid. It is a
    /// separate type from CustomerCartDetails.
    /// </summary>
    public class CustomerWishList
    {
        public string cartID { get; set; }
        public string storeID { get; set; }
        public string customerID { get; set; }
        public string qty { get; set; }
        public string posID { get; set; }
        public string productstoreid { get; set; }
        public string productid { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// The list is named _objCartList but holds CustomerWishList entries, not cart lines.
    /// </summary>
    public class ReturnCustomerWishList
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<CustomerWishList> _objCartList { get; set; }
    }

    /// <summary>
    /// voletAmount is a single string beside the _objDataList rows. Nothing here sums the rows into
    /// it, so the two can disagree.
    /// </summary>
    public class ReturnDelivaryBoyVoletAmount
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string voletAmount { get; set; }
        public string delBoyID { get; set; }
        public string storeID { get; set; }
        public string option { get; set; }
        public string pageNO { get; set; }
        public List<DevliveryBoyVoletDetail> _objDataList { get; set; }
    }

    /// <summary>
    /// Search filters, all strings. Minprice and Maxprice must be parsed before comparing, since as
    /// text "9" sorts after "10". PageNo, PageSize and TotalRec are likewise text.
    /// </summary>
    public class SearchingParameter
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string upcCode { get; set; }
        public string SearchinText { get; set; }
        public string StoreID { get; set; }
        public string PageNo { get; set; }
        public string TotalRec { get; set; }
        public string SearchType { get; set; }
        public string size { get; set; }
        public string Minprice { get; set; }
        public string Maxprice { get; set; }
        public string BrandID { get; set; }
        public string CategoryID { get; set; }
        public string OrderingFalg { get; set; }
        public string PageSize { get; set; }
    }

    /// <summary>
    /// The Cardtype property differs from the class name CardType only in letter case. C# forbids a
    /// member named exactly like its enclosing type, so this casing is needed for it to compile.
    /// </summary>
    public class CardType
    {
        public string AppKey { set; get; }
        public string AuthKey { set; get; }
        public string CardID { get; set; }
        public string CardNo { get; set; }
        public string ExpiryDate { get; set; }
        public string CustomerID { get; set; }
        public string Cardtype { get; set; }
        public string PageSize { get; set; }
    }

    /// <summary>
    /// Records a page visit with optional category, brand and product IDs and a ReviewDate string.
    /// </summary>
    public class AppLogDetail
    {
        public string AppKey { set; get; }
        public string AuthKey { set; get; }
        public string AppLogID { get; set; }
        public string StoreID { get; set; }
        public string CustomerID { get; set; }
        public string Page { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string ProductID { get; set; }
        public string ReviewDate { get; set; }
    }

    /// <summary>
    /// Account and device details in one object, including Password and TempPassword as plain
    /// strings, with store identifiers and the key fields.
    /// </summary>
    public class ReturnCustomerDetails
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string PhoneDeviceId { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string DOB { get; set; }
        public string StoreID { get; set; }
        public string POSID { get; set; }
        public string StoreNumber { get; set; }
        public string TempPassword { get; set; }
        public string CustomerID { get; set; }
        public string NotificationFlag { get; set; }
        public string Create_IP { get; set; }
        public string AppVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceOS { get; set; }
        public string DeviceOSVersion { get; set; }
        public string DeviceIMEI { get; set; }
        public string DeviceType { get; set; }
    }

    /// <summary>
    /// Store entry with Distance, Duration and rating strings plus a subset of StoreSettingDetails
    /// fields under the same names. There is no link between the two types.
    /// </summary>
    public class ReturnStoreDetails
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
        public string POID { get; set; }
        public string State_name { get; set; }
        public string ShortState_name { get; set; }
        public string StoreLatitue { get; set; }
        public string StoreLongititue { get; set; }
        public string StoreRating { get; set; }
        public string StoreNumberOfRation { get; set; }
        public string Duration { get; set; }
        public string StoreDetailsID { get; set; }
        public string delivery_charge_constant { set; get; }
        public string delivery_charge_percent { set; get; }
        public string delivery_miles_allowed { set; get; }
        public string ncust_discount_constant { set; get; }
        public string ncust_discount_percent { set; get; }
        public string cs_phone_number { set; get; }
        public string cs_contact_name { set; get; }
        public string Store_Order_Terms { set; get; }
        public string delivey_allowed_time_from { set; get; }
        public string delivey_allowed_time_to { set; get; }
        public string delivery_setup_minutes { set; get; }
        public string delivery_throgh_type { get; set; }
        public string storePhoneNumber { set; get; }
        public string storeImagePath { set; get; }
    }

    /// <summary>
    /// One earnings row. Total_Amount is stored on its own, and nothing here keeps it equal to any
    /// combination of del_Charge_Amount and Tip_Amount. isPaid is a string flag.
    /// </summary>
    public class DevliveryBoyVoletDetail
    {
        public string orderNo { set; get; }
        public string del_Charge_Amount { set; get; }
        public string Tip_Amount { set; get; }
        public string Total_Amount { set; get; }
        public string EntryDate { set; get; }
        public string isPaid { set; get; }
        public string paidDate { set; get; }
        public string customerID { set; get; }
    }

    /// <summary>
    /// Only Distance and Duration as strings. Any unit or format must be settled by the producer
    /// and the reader.
    /// </summary>
    public class ReturnDetailStoreDistanceMiles
    {
        public string Distance { get; set; }
        public string Duration { get; set; }
    }
}
