/*
 * Plain data shapes for the merchant side: store settings and store details, delivery staff and
 * their wallet records, virtual items, and customer orders with their nested item and
 * delivery-staff records. Almost every value is a string, including amounts, counts, flags,
 * coordinates and dates, so any code that does arithmetic or comparisons must parse them first;
 * Is_For_Next_Day is the only member declared bool. Several types repeat the same set of members
 * with small changes in spelling or letter case. MrchResponceCommonCls supplies status and
 * errorMessage to the two types that derive from it, while the other types declare their own
 * copies. None of the types contain logic, and MrchProfile is the only one that holds static
 * state.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// Store-level settings. Every member is an auto-property that stays null until it is assigned,
    /// except Is_For_Next_Day, which starts as false. Code that reads a charge, distance or limit
    /// must therefore handle null, empty and non-numeric text before converting. This type spells
    /// IsCodAllowed and IsSelfPickupAllowed in Pascal case, while MrchStoreSettingUpdate and
    /// MrchStoreSettingDetail use iscodallowed and isselfpickupallowed, so copying values by name
    /// between them has to ignore case.
    /// </summary>
    public class MrchStoreSetting
    {

        /// <summary>
        /// The status and errorMessage members sit beside AppKey and AuthKey, so one instance can
        /// carry both the keys of a call and the outcome fields.
        /// </summary>
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string StoreDetailsID { get; set; }

        /// <summary>
        /// Charges, percentages, miles and minimum amounts are text. A value such as "2.5" must be
        /// parsed as a decimal, and parsing with a culture that uses a comma as its decimal
        /// separator reads it differently than the invariant culture does.
        /// </summary>
        public string delivery_charge_constant { get; set; }
        public string delivery_charge_percent { get; set; }
        public string delivery_miles_allowed { get; set; }
        public string ncust_discount_percent { get; set; }
        public string ncust_discount_constant { get; set; }
        public string ncust_min_order_amount { get; set; }
        public string cs_phone_number { get; set; }
        public string cs_email_address { get; set; }
        public string cs_contact_name { get; set; }
        public string Store_Order_Terms { get; set; }
        public string smtp_user_name { get; set; }
        public string smtp_password { get; set; }
        public string smtp_server_name { get; set; }
        public string smtp_server_port { get; set; }
        public string smtp_email_address { get; set; }
        /// <summary>
        /// Property names act as the wire names for any serializer or binder that maps by name, so
        /// renaming a spelling such as delivey_allowed_time_from also changes which incoming field
        /// fills it. The two time bounds are strings with no format enforced here.
        /// </summary>
        public string delivey_allowed_time_from { get; set; }
        public string delivey_allowed_time_to { get; set; }
        public string delivery_setup_minutes { get; set; }
        /// <summary>
        /// Yes/no options are strings rather than bools. Nothing in this type fixes which text
        /// means "on", so every reader has to agree on the form the rest of the program writes.
        /// </summary>
        public string IsCodAllowed { get; set; }
        public string IsSelfPickupAllowed { get; set; }
        public string StoreID { get; set; }
        public string isCoupenallowed { get; set; }
        public string isVertualllowed { get; set; }
        public string isNotificationallowed { get; set; }
        public string purchase_limit { get; set; }
        public string single_item_quantity_limit { get; set; }
        public string total_item_quantity_limit { get; set; }

        /// <summary>
        /// This is the one bool in the type, so an unset value reads as false rather than null, and
        /// a missing field cannot be told apart from an explicit false.
        /// </summary>
        public bool Is_For_Next_Day { get; set; }
        /// <summary>
        /// The gateway credentials are ordinary string properties next to the other settings.
        /// Anything that logs or returns the whole object therefore includes them.
        /// </summary>
        public string PaymentGatewayUsername { get; set; }
        public string PaymentGatewayPassword { get; set; }

        public string TimeForItemUpdate { get; set; }

        public string SelfPickup_ServiceCharge { get; set; }


        public string Is_Recipe_Allowed { get; set; }

        public string IsGiftCardAllowed { get; set; }

    }
    /// <summary>
    /// Store identity, address and login data together with DeviceToken, AuthToken and DeviceType.
    /// Latitude and Longititude (spelled as declared) are strings and must be parsed before any
    /// distance math.
    /// </summary>
    public class MrchStoreDetails
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Address1 { get; set; }

        public string UserID { get; set; }
        public string City { get; set; }
        public string StoreID { get; set; }
        public string StoreName { get; set; }
        public string PhoneNo { get; set; }
        public string EmailID { get; set; }
        public string Password { get; set; }
        public string POSID { get; set; }
        public string Address2 { get; set; }
        public string ZipCode { get; set;}
        public string StateName { get; set; }

        public string DeviceToken { get; set; }
        public string AuthToken { get; set; }

        public string StateID { get; set; }
        public string Latitude { get; set; }
        public string Longititude { get; set; }

        public string DeviceType { get; set; }
    }
    public class MrchProfile
    {
        /// <summary>
        /// These properties are static, so each one has a single value per application domain. That
        /// value is shared by every caller and every request, and it persists until something
        /// overwrites it. Creating an instance of MrchProfile carries no data of its own.
        /// </summary>
        public static string StoreID { get; set; }
        public static string UserID { get; set; }
        public static string Address { get; set; }
        public static string EmailID { get; set; }
        public static string Mobile { get; set; }

        
    }


    /// <summary>
    /// deliveryboylist is an auto-property that stays null until it is assigned. Readers must check
    /// for null before iterating, unlike the lists on MrchMainListAssignVirtualItem and
    /// SizeforVirtualitem, which start out empty.
    /// </summary>
    public class MrchMainReturnDeliveryBoyDetail
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<MrchDeliveryBoyDetail> deliveryboylist { get; set; }
    
    }
    /// <summary>
    /// Full delivery-staff record. Compared with MrchStoreDeliveryBoyDetails, it names the email
    /// Email_address, the approval flag IsAproved and the password password (lower case), and it
    /// adds TokenID, coordinates and rating fields. Mapping between the two types therefore cannot
    /// rely on identical names.
    /// </summary>
    public class MrchDeliveryBoyDetail
    {
        public string DeliveryBoyID { get; set; }
        public string StoreID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PhoneNo { get; set; }
        public string Email_address { get; set; }
        public string IsActive { get; set; }
        public string IsAproved { get; set; }
        public string CreateDate { get; set; }
        public string password { get; set; }

        public string TokenID { get; set; }
        public string ProfileImagePath { get; set; }
        public string KYCImagePath { get; set; }

        public string Latitude { get; set; }
        public string Longititude { get; set; }
        /// <summary>
        /// The rating total and the rating count are separate strings. Combining them needs both to
        /// be parsed, and the count can be "0" or null.
        /// </summary>
        public string Total_Rating { get; set; }
        public string No_Of_Rating { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }

        public string PaymentTermID { get; set; }
        public string PaymentTermText { get; set; }

    }
    /// <summary>
    /// Carries one delivery-staff identifier and store identifier plus two text flags, Flag and
    /// IsFlag. The type itself does not define which values the flags take or how they combine.
    /// </summary>
    public class MrchIsActiveIsApproveDeliveryBoy
    {
        public string DeliveryBoyID { get; set; }
        public string StoreID { get; set; }
        public string Flag { get; set; }
        public string IsFlag { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }

    }
    /// <summary>
    /// Delivery-staff record without the token, coordinate and rating fields. It uses Email,
    /// Password and IsApproved where MrchDeliveryBoyDetail uses Email_address, password and
    /// IsAproved.
    /// </summary>
    public class MrchStoreDeliveryBoyDetails
    {
        public string PaymentTermID { get; set; }
        public string PaymentTermText { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string DeliveryBoyID { get; set; }
        public string ProfileImagePath { get; set; }
        public string KYCImagePath { get; set; }
        public string StoreID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string IsActive { get; set; }
        public string IsApproved { get; set; }
        public string CreateDate { get; set; }

    }

    public class MrchDeliveryBoyWalletDetail
    {
        public string DeliveryBoyID { get; set; }
        public string StoreID { get; set; }
        /// <summary>
        /// The page number is text, so a caller parses it and must decide how to treat null, empty
        /// or non-numeric values.
        /// </summary>
        public string pageNO { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        /// <summary>
        /// VoletIds is a single string even though the name is plural. Any list of identifiers it
        /// holds has to be joined and split by the code on each side, and this type does not fix
        /// the separator. IsPayAll and UserID sit alongside it as further text fields.
        /// </summary>
        public string VoletIds { get; set; }

        public string IsPayAll { get; set; }
        public string UserID { get; set; }
    }
    /// <summary>
    /// One wallet entry for one order. Total_Amount is stored, not computed: nothing in this type
    /// ties it to Total_PaidAmount plus Total_UnpaidAmount, or to Del_Charge_Amount plus
    /// Tip_Amount. Any consistency between them depends on whoever fills the object.
    /// </summary>
    public class MrchDeliveryboyVoletDetalis
    {
        public string VoletID { get; set; }
        public string DeliveryBoyID { get; set; }
        public string DeliveryBoyName { get; set; }
        public string StoreID { get; set; }
        public string OrderNo { get; set; }
        public string Del_Charge_Amount { get; set; }
        public string Tip_Amount { get; set; }
        public string Total_PaidAmount { get; set; }
        public string Total_UnpaidAmount { get; set; }
        public string Total_Amount { get; set; }
        public string EntryDate { get; set; }
        public string IsPaid { get; set; }
        public string PaidDate { get; set; }
    }
    /// <summary>
    /// Inherits status and errorMessage from MrchResponceCommonCls. It carries two lists of the
    /// same element type plus two record counts held as strings. Both lists stay null until
    /// assigned.
    /// </summary>
    public class MrchDeliveryboyVoletListsDetails : MrchResponceCommonCls
    {
        public string totalrecords { get; set; }
        public string subrecords { get; set; }
        public List<MrchDeliveryboyVoletDetalis> TrnsectionList { get; set; }
        public List<MrchDeliveryboyVoletDetalis> DeliveryboyVoletList { get; set; }

    }
    // Update StoreSetting
    public class MrchStoreSettingUpdate
    {
        /// <summary>
        /// A narrower shape than MrchStoreSetting. It cannot carry the new-customer discount
        /// fields, isNotificationallowed, the purchase and quantity limits, Is_For_Next_Day, the
        /// gateway credentials, TimeForItemUpdate, SelfPickup_ServiceCharge, Is_Recipe_Allowed or
        /// IsGiftCardAllowed. Values for those must travel in another type.
        /// </summary>
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string StoreID { get; set; }
        public string delivery_charge_constant { get; set; }
        public string delivery_charge_percent { get; set; }
        public string ncust_min_order_amount { get; set; }
        public string delivery_miles_allowed { get; set; }
        public string iscodallowed { get; set; }
        public string isCoupenallowed { get; set; }
        public string isselfpickupallowed { get; set; }
        public string cs_phone_number { get; set; }
        public string cs_email_address { get; set; }
        public string cs_contact_name { get; set; }
        public string isVertualllowed { get; set; }
        public string smtp_user_name { get; set; }
        public string smtp_password { get; set; }
        public string smtp_server_name { get; set; }
        public string smtp_server_port { get; set; }
        public string smtp_email_address { get; set; }
        public string delivery_setup_minutes { get; set; }
        public string delivey_allowed_time_from { get; set; }
        public string delivey_allowed_time_to { get; set; }
        public string Store_Order_Terms { get; set; }

    }
    /// <summary>
    /// Holds every member of MrchStoreSetting, using lower-case iscodallowed and
    /// isselfpickupallowed. It also adds Status, isCoupenallowedYes and StorePaymentKey.
    /// </summary>
    public class MrchStoreSettingDetail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }

        public string StoreDetailsID { get; set; }
        public string StoreID { get; set; }
        public string delivery_charge_constant { get; set; }
        public string delivery_charge_percent { get; set; }
        public string delivery_miles_allowed { get; set; }
        public string ncust_discount_percent { get; set; }
        public string ncust_discount_constant { get; set; }
        public string ncust_min_order_amount { get; set; }
        public string cs_phone_number { get; set; }
        public string cs_email_address { get; set; }
        public string cs_contact_name { get; set; }
        public string Store_Order_Terms { get; set; }
        public string smtp_user_name { get; set; }
        public string smtp_password { get; set; }
        public string smtp_server_name { get; set; }
        public string smtp_server_port { get; set; }
        public string smtp_email_address { get; set; }
        public string delivey_allowed_time_from { get; set; }
        public string delivey_allowed_time_to { get; set; }
        public string delivery_setup_minutes { get; set; }
        public string iscodallowed { get; set; }
        public string isselfpickupallowed { get; set; }
        /// <summary>
        /// Names in C# are case-sensitive, so Status and status are two independent members. A
        /// serializer or binder that matches names without regard to case sees them as one name, so
        /// keep this in mind before renaming either one.
        /// </summary>
        public string Status { get; set; }
        public string isCoupenallowed { get; set; }
        public string isVertualllowed { get; set; }
        public string isCoupenallowedYes { get; set; }

        public string StorePaymentKey { get; set; }
        public string isNotificationallowed { get; set; }
        // purchase
        public string purchase_limit { get; set; }
        /// <summary>
        /// The purchase and quantity limits are strings. A comparison such as a quantity against
        /// single_item_quantity_limit only works after both values are parsed as numbers, because
        /// string comparison orders "10" before "9".
        /// </summary>
        public string single_item_quantity_limit { get; set; }
        public string total_item_quantity_limit { get; set; }

        public bool Is_For_Next_Day { get; set; }

        public string PaymentGatewayUsername { get; set; }
        public string PaymentGatewayPassword { get; set; }

        public string TimeForItemUpdate { get; set; }

        public string SelfPickup_ServiceCharge { get; set; }

        public string Is_Recipe_Allowed { get; set; }

        public string IsGiftCardAllowed { get; set; }
    }
    /// <summary>
    /// A small shape for a store's notification option, carrying AuthToken in addition to AppKey
    /// and AuthKey.
    /// </summary>
    public class MrchNotification
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }
        public string StoreID { get; set; }
        public string isNotificationallowed { get; set; }
    }


    /// <summary>
    /// All three password values are plain strings. The type does not compare newpassword with
    /// rePassword or check oldpassword, so any such check has to be done by the code that receives
    /// it.
    /// </summary>
    public class MrchChangePassword
    {
        public string oldpassword { get; set; }
        public string newpassword { get; set; }
        public string rePassword { get; set; }
        public string StoreID { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }


        public string UserID { get; set; }
        public string EmailID { get; set; }
    }

    /// <summary>
    /// Holds the same twelve item members as MrchVirtualItemList plus AppKey, AuthKey, AuthToken,
    /// status and errorMessage. Qty and ProductValue are text.
    /// </summary>
    public class MrchVirtualItemDetails
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }

        public string AuthToken { get; set; }
        public string ProductStoreID { get; set; }
        public string Size { get; set; }
        public string StoreID { get; set; }
        public string Item_Code { get; set; }
        public string Qty { get; set; }
        public string Active_Status { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string ProductName { get; set; }
        public string ProductValue { get; set; }
    }
    public class MrchVirtualItemList
    {
        public string ProductStoreID { get; set; }
        public string Size { get; set; }
        public string StoreID { get; set; }
        public string Item_Code { get; set; }
        public string Qty { get; set; }
        public string Active_Status { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string ProductName { get; set; }
        public string ProductValue { get; set; }
    }
    /// <summary>
    /// VirtualItemList stays null until assigned, so a reply built without setting it carries no
    /// list rather than an empty one.
    /// </summary>
    public class MrchMainListVirtualItem
    {
        public string status { get; set; }
        public string errorMessage { get; set; }

        public List<MrchVirtualItemList> VirtualItemList { get; set; }
    }

    /// <summary>
    /// The size member here is ItemSize, while the virtual-item types above call it Size. This type
    /// also carries ProductValue, which MrchAssignVirtualItemList does not.
    /// </summary>
    public class MrchAssignVirtualItem
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string ID { get; set; }
        public string CategoryName { get; set; }
        public string StoreID { get; set; }
        public string ProductName { get; set; }
        public string ProductValue { get; set; }
        public string ItemSize { get; set; }
        public string Item_Code { get; set; }
        public string Qty { get; set; }
        public string CategoryID { get; set; }
        public string Active_Status { get; set; }
    }
    /// <summary>
    /// Listing shape for assigned items. Compared with MrchAssignVirtualItem, it has no
    /// ProductValue and no keys or status fields.
    /// </summary>
    public class MrchAssignVirtualItemList
    {
        public string ID { get; set; }
        public string CategoryName { get; set; }
        public string StoreID { get; set; }
        public string ProductName { get; set; }
        public string ItemSize { get; set; }
        public string Item_Code { get; set; }
        public string Qty { get; set; }
        public string CategoryID { get; set; }
        public string Active_Status { get; set; }
    }

    public class MrchMainListAssignVirtualItem
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// This is a public field with an initializer, not a property. Each new instance therefore
        /// starts with an empty list instead of null, and readers can iterate it without a null
        /// check unless it is reassigned to null. Serializers that only read properties will skip
        /// it.
        /// </summary>
        public List<MrchAssignVirtualItemList> AssignVirtualItemList = new List<MrchAssignVirtualItemList>();
    }



    public class SizeforVirtualitem
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// Uses the same field-with-initializer pattern as AssignVirtualItemList, so Sizelist is
        /// empty, not null, on a new instance.
        /// </summary>
        public List<VirtualItemSizeList> Sizelist = new List<VirtualItemSizeList>();     

        
    }
    /// <summary>
    /// A size identifier and its display value, both kept as strings.
    /// </summary>
    public class VirtualItemSizeList
    {
        public string VirtualSizeId { get; set; }
        public string VirtualSizeVal { get; set; }
    }
    /// <summary>
    /// Inherits status and errorMessage. It keeps new and ongoing orders in separate lists of the
    /// same element type, and both lists stay null until assigned.
    /// </summary>
    public class MrchNewOnGoingOrderList : MrchResponceCommonCls
    {
        public List<MrchReturnCustomerOrderDetail> NewOrderList { get; set; }
        public List<MrchReturnCustomerOrderDetail> OnGoingOrderList { get; set; }

    }
    /// <summary>
    /// Declares its own status and errorMessage instead of deriving from MrchResponceCommonCls.
    /// totalRecords and subTotalRecords are strings, so paging math needs them parsed.
    /// </summary>
    public class RetrunMerchantOrderHistory
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string totalRecords { get; set; }
        public string subTotalRecords { get; set; }
        public List<MrchReturnCustomerOrderDetail> NewOrderList { get; set; }
    }

    /// <summary>
    /// The same members as RetrunMerchantOrderHistory plus OnGoingOrderList.
    /// </summary>
    public class RetrunOnGoingMerchantOrderHistory
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string totalRecords { get; set; }
        public string subTotalRecords { get; set; }
        public List<MrchReturnCustomerOrderDetail> NewOrderList { get; set; }
        public List<MrchReturnCustomerOrderDetail> OnGoingOrderList { get; set; }
    }
    /// <summary>
    /// Base for the two types in this file that derive from it. Adding a member here adds it to
    /// MrchDeliveryboyVoletListsDetails and MrchNewOnGoingOrderList.
    /// </summary>
    public class MrchResponceCommonCls
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
    }
    /// <summary>
    /// One order as shown in a list, with its items, customer and delivery staff nested in the _obj
    /// members. It has fewer members than MrchReturnCustomerOrderHistoryDetail.
    /// </summary>
    public class MrchReturnCustomerOrderDetail
    {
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
        /// <summary>
        /// The totals are stored strings and are not derived from the item list. Nothing here
        /// recomputes TotalPaymentAmount from the unit price, tax, deposit, delivery charge and
        /// discount fields, so they can disagree if filled inconsistently.
        /// </summary>
        public string TotalPaymentAmount { get; set; }
        public string TotalNumberOfItems { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public string TotalUnitPrice { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalDepositAmount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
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
        /// <summary>
        /// Both the delivery point and the store position are string coordinates. Each must be
        /// parsed before any distance calculation, and a null on either side has to be handled.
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
        public string IsPayment_Completed { get; set; }
        public string PaymentType { get; set; }
        public string pageNo { get; set; }
        public string DeliveryMethod { get; set; }
        public string DeliveryBoyTipAmount { get; set; }

        public string Delivery_Through_Type { get; set; }
        public string DoorDash_Order_Status { get; set; }
        public string dasher_Status { get; set; }

        public string Delivery_Through_Type_ID { get; set; }
        public string Dasher_Driver_Url { get; set; }
        public string DoorDash_Orderid { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Pickup_Instructions { get; set; }

        public string offerTotalAmount { get; set; }
        public string Order_Detail_Type { get; set; }
        public string Is_Gift_Card_Redeemed { get; set; }
        public string Total_GiftCard_Reddem_value { get; set; }
        public string Is_All_Payment_Done { get; set; }
        /// <summary>
        /// The nested item list and the nested objects are null until assigned, so a reader walking
        /// into an order must check each one.
        /// </summary>
        public List<MrchReturnCustomerOrderItemDetails> _objItemDetail { get; set; }
        public MrchReturnCustomerOrderCustomerDetails _objCustomerDetails { get; set; }
        public MrchReturnCustomerOrderDelivaryBoyDetail _objDelivaryBoyDetails { get; set; }
    }


    /// <summary>
    /// One line of an order. Price, discount, tax, deposit and quantity are strings, so arithmetic
    /// needs parsing first: joining Qty "3" and Qty "2" with + as strings gives "32", not 5. No
    /// per-line total is stored.
    /// </summary>
    public class MrchReturnCustomerOrderItemDetails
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

        public string ItemSize { get; set; }
        
    }
    /// <summary>
    /// One request shape used for several order operations. Members a given call does not use
    /// simply stay null. The date bounds, page number and IsFlag are text whose format this type
    /// does not enforce.
    /// </summary>
    public class MrchRequestOrder
    {
        public string StoreID { get; set; }
        public string OrderNumber { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }
        public string ReasonForReject { get; set; }
        public string DelivaryBoyId { get; set; }
        public string ToDateId { get; set; }
        public string FromDateId { get; set; }
        public string IsFlag { get; set; }
        public string pageNO { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }

        public string IsNewOrderDetails { get; set; }
        public string envoirmentType { get; set; }

        public string Pickup_Instruction { get; set; }
    }

    /// <summary>
    /// Detail view of one order. It holds every order member of MrchReturnCustomerOrderDetail and
    /// adds the keys, status, counts, store address, Order_Source_Type and
    /// SelfPickup_ServiceCharge.
    /// </summary>
    public class MrchReturnCustomerOrderHistoryDetail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Both counts are strings. A caller must parse them before comparing them with a page size
        /// or with each other.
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

        /// <summary>
        /// The store address is flattened into the order record here, while
        /// MrchReturnCustomerOrderDetail only has the store coordinates.
        /// </summary>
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
        public string TotalDiscountAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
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

        public string Delivery_Through_Type { get; set; }

        public string DoorDash_Order_Status { get; set; }
        public string dasher_Status { get; set; }
        public string Delivery_Through_Type_ID { get; set; }
        public string Dasher_Driver_Url { get; set; }
        public string DoorDash_Orderid { get; set; }
        public string Order_Source_Type { get; set; }
        public string offerTotalAmount { get; set; }
        public string SelfPickup_ServiceCharge { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string Pickup_Instructions { get; set; }
        public string Order_Detail_Type { get; set; }
        public string Is_Gift_Card_Redeemed { get; set; }
        public string Total_GiftCard_Reddem_value { get; set; }
        public string Is_All_Payment_Done { get; set; }
        /// <summary>
        /// Every nested object and list below starts as null. A caller has to null-check each one
        /// separately, because one being filled does not imply any other is filled.
        /// </summary>
        public MrchReturnCustomerOrderDelivaryBoyDetail _objDelivaryBoyDetails { get; set; }
        public List<MrchReturnCustomerOrderItemDetails> _objItemDetail { get; set; }
        public List<MrchReturnCustomerOrderCouponRedeemValue> _objCoupanList { get; set; }
        public List<MrchReturnCustomerOrderPaymentDetails> _objPaymentList { get; set; }
        public List<MrchReturnCustomerOrderLogDetails> _objOrderLogList { get; set; }
        public MrchReturnCustomerOrderRatingDetails _objOrderRatin { get; set; }
        public MrchReturnCustomerOrderCustomerDetails _objCustomerDetails { get; set; }
        public OrderHistDoordashCreateDeliveryDetaisl _objDoordashCreateDelDetails { get; set; }
        public DasherPersonalDetails _objDoorDash_dhaserDetails { get; set; }
        public List<OrderOfferDetails> _objOrderOfferDetails { get; set; }

    }



    /// <summary>
    /// Summary of the delivery staff attached to an order. It has no coordinates, token or
    /// credentials, unlike MrchDeliveryBoyDetail.
    /// </summary>
    public class MrchReturnCustomerOrderDelivaryBoyDetail
    {
        public string DeliveryBoyID { get; set; }
        public string OrderNo { get; set; }
        public string StoreID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The rating fields are named TotalRating and NumberOfRating here but Total_Rating and
        /// No_Of_Rating in MrchDeliveryBoyDetail, so copying between them by name does not match
        /// these two.
        /// </summary>
        public string TotalRating { get; set; }
        public string NumberOfRating { get; set; }
    }
}
