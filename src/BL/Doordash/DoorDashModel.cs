/*
 * Plain data types for a delivery integration: request bodies for creating a delivery, checking
 * its status and cancelling it, the response shapes those calls map to, and the nested address,
 * customer and item types they compose. Apart from one empty constructor there is no behaviour;
 * every member is an auto-property or a static string field, so any conversion, validation or
 * defaulting happens in the code that fills or reads them. Several shapes come in pairs that
 * differ only in member types, with money and flags held as int and bool in one class but as
 * string in another, so the class chosen decides what values a payload can carry.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Allarel.BL.Doordash
{
    public class DoorDashModel
    {
        /// <summary>
        /// Holds no state; the parameterless constructor does nothing beyond creating the object.
        /// </summary>
        public DoorDashModel()
        {
        }
    }

    public static class DoorDashKeyValue
    {
      
        /// <summary>
        /// Both values already begin with the Bearer scheme word, so each is the complete value of
        /// a bearer-token Authorization header rather than a bare key; as static fields they are
        /// shared by every caller in the process.
        /// </summary>
        public static string developerKey = "Bearer " + "YOUR_DOORDASH_API_KEY";
        public static string doordahs_development_key = "Bearer " + "YOUR_DOORDASH_API_KEY";
    }

    /// <summary>
    /// Result of a delivery-creation step: snake_case members sit beside others such as
    /// feedollervalue, MilesForStoreChargecal, StoreDelChargAmount, Status and ErrorMessage. Every
    /// scalar is a string, so fee and charge amounts stay as text and any arithmetic needs a parse
    /// first.
    /// </summary>
    public class ResDeliveryCreatetionDoorDash
    {
        /// <summary>
        /// Per-field problems as field and error pairs; null unless something assigns a list.
        /// </summary>
        public List<ReqFieldErrorsDoorStep> field_errors { get; set; }
        public ReqDropoffAddress dropoff_address { get; set; }
        public string delivery_time { get; set; }
        public string pickup_window_start_time { get; set; }
        public string fee { get; set; }
        public string feedollervalue { get; set; }
        public string pickup_time { get; set; }
        public string currency { get; set; }
        public string pickup_window_end_time { get; set; }
        public string id { get; set; }
        public string MilesForStoreChargecal { get; set; }
        public string StoreDelChargAmount { get; set; }

        public string Status { get; set; }
        public string ErrorMessage { get; set; }

        
    }

    /// <summary>
    /// Input for the creation step; besides the two addresses it carries store and shipping
    /// coordinates and order_value as strings, so any numeric use needs parsing.
    /// </summary>
    public class ReqDeliveryCreatetionDoorDash
    {
        public ReqDropoffAddress dropoff_address { get; set; }
        public ReqpickupAddress pickup_address { get; set; }
        public string delivery_time { get; set; }
        public string pickup_window_start_time { get; set; }
        public string fee { get; set; }
        public string pickup_time { get; set; }
        public string currency { get; set; }
        public string pickup_window_end_time { get; set; }
        public string id { get; set; }
        public string order_value { get; set; }
        public string external_store_id { get; set; }
        public string external_business_name { get; set; }
        public string storeid { get; set; }
        public string ShipAdressLatitude { get; set; }
        public string ShipAdressLongititude { get; set; }
        public string Storelatitude { get; set; }
        public string Storelongititude { get; set; }
    }

    /// <summary>
    /// One entry of field_errors: the field name and the error text for it.
    /// </summary>
    public class ReqFieldErrorsDoorStep
    {
        public string field { get; set; }
        public string error { get; set; }
    }

    /// <summary>
    /// Address without dasher_parking_details; ReqpickupAddress has exactly the same five members,
    /// so the two match in content but not in type.
    /// </summary>
    public class ReqDropoffAddress
    {
        public string city { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        public string unit { get; set; }
        public string zip_code { get; set; }
    }

    public class ReqpickupAddress
    {
        public string city { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        public string unit { get; set; }
        public string zip_code { get; set; }
    }

    /// <summary>
    /// Body for creating a delivery. Unset value members keep their defaults: false for the four
    /// flags, 0 for tip, num_items and cash_on_delivery, 0.0 for order_value; strings and nested
    /// objects start as null.
    /// </summary>
    public class ReqCreateDoordashDelviry
    {
        public ReqCreateDelPickupAddress pickup_address { get; set; }
        public string pickup_phone_number { get; set; }
        public ReqCreateDelDropoffAddress dropoff_address { get; set; }
        public ReqCreateDelCustomer customer { get; set; }
        /// <summary>
        /// A double here, while the creation responses use int or string for order_value, so 12.5
        /// fits this class but not the int-based ones.
        /// </summary>
        public double order_value { get; set; }
        public string delivery_time { get; set; }
        public List<ReqCreateDelPickupItem> items { get; set; }
        public bool team_lift_required { get; set; }
        public string pickup_business_name { get; set; }
        public string pickup_instructions { get; set; }
        public string dropoff_instructions { get; set; }
        /// <summary>
        /// tip, num_items and cash_on_delivery are whole numbers; a fractional amount cannot be
        /// stored in them.
        /// </summary>
        public long tip { get; set; }
        public string driver_reference_tag { get; set; }
        public string external_business_name { get; set; }
        public bool contains_alcohol { get; set; }
        public bool requires_catering_setup { get; set; }
        public long num_items { get; set; }
        public bool signature_required { get; set; }
        public long cash_on_delivery { get; set; }
    }

    /// <summary>
    /// Recipient details; should_send_notifications is a bool here but a string in
    /// CustomerForDoorDash.
    /// </summary>
    public class ReqCreateDelCustomer
    {
        public string phone_number { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string business_name { get; set; }
        public bool should_send_notifications { get; set; }
    }

    public class ReqCreateDelPickupAddress
    {
        public string city { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        /// <summary>
        /// A long, unlike the string zip_code of the drop-off classes; as a number it keeps no
        /// leading zero, so 02134 becomes 2134.
        /// </summary>
        public long zip_code { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// Coordinates nest in their own object, with Lng and Lat as strings; unlike the snake_case
        /// members around them, these names are capitalised.
        /// </summary>
        public ReqCreateDelPickupLocation Location { get; set; }
    }

    public class ReqCreateDelPickupLocation
    {
        public string Lng { get; set; }
        public string Lat { get; set; }
    }
    public class ReqCreateDelDropoffAddress
    {
        public string city { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        public string unit { get; set; }
        public string zip_code { get; set; }
    }

    /// <summary>
    /// One item to carry; quantity is a long here, while Item uses int.
    /// </summary>
    public class ReqCreateDelPickupItem
    {
        public string name { get; set; }
        public string description { get; set; }
        public string barcode { get; set; }
        public long quantity { get; set; }
        public string external_id { get; set; }
        public string volume { get; set; }
        public string weight { get; set; }
    }
    /// <summary>
    /// Typed form of the creation response: flags are bool, times such as updated_at and
    /// estimated_pickup_time are DateTime, and id, fee, tip, order_value, cash_on_delivery and
    /// quantity are int. Its members match doordash_delivery name for name; only the address,
    /// customer and item types differ.
    /// </summary>
    public class ResponseDoordashCreateDeliverytemp
    {
        public string rating { get; set; }
        public string pickup_window_start_time { get; set; }
        public string actual_return_time { get; set; }
        public string driver_reference_tag { get; set; }
        public bool contains_alcohol { get; set; }
        public DateTime updated_at { get; set; }
        public string currency { get; set; }
        public DateTime estimated_pickup_time { get; set; }
        public string delivery_verification_image_url { get; set; }
        public string order_volume { get; set; }
        public int id { get; set; }
        public string dasher_status { get; set; }
        public DateTime estimated_delivery_time { get; set; }
        public int fee { get; set; }
        public DateTime quoted_pickup_time { get; set; }
        public ReqCreateDelDropoffAddress dropoff_address { get; set; }
        public bool allow_unattended_delivery { get; set; }
        public int tip { get; set; }
        public bool team_lift_required { get; set; }
        public string estimated_return_time { get; set; }
        public string batch_id { get; set; }
        public string external_store_id { get; set; }
        public bool is_return_delivery { get; set; }
        public string pickup_instructions { get; set; }
        public string dasher { get; set; }
        public string status { get; set; }
        public DateTime quoted_delivery_time { get; set; }
        public string actual_pickup_time { get; set; }
        public string delivery_window_start_time { get; set; }
        public bool signature_required { get; set; }
        public string delivery_window_end_time { get; set; }
        public ReqCreateDelPickupItem pickup_address { get; set; }
        public bool barcode_scanning_required { get; set; }
        public string submit_platform { get; set; }
        public string store_point { get; set; }
        public string delivery_tracking_url { get; set; }
        public string external_delivery_id { get; set; }
        public ReqCreateDelCustomer customer { get; set; }
        public string return_delivery_id { get; set; }
        public string parent_delivery_id { get; set; }
        public int order_value { get; set; }
        public List<ReqCreateDelPickupItem> items { get; set; }
        public int cash_on_delivery { get; set; }
        public string route_id { get; set; }
        public string dropoff_instructions { get; set; }
        public string actual_delivery_time { get; set; }
        public string signature_image_url { get; set; }
        public int quantity { get; set; }
        public string pickup_window_end_time { get; set; }
    }


    /// <summary>
    /// String form of the same response: every scalar except quoted_delivery_time is a string, and
    /// ourstatus and errorMessage are added for the app's own outcome of the call.
    /// </summary>
    public class ResponseDoordashCreateDelivery
    {
        public string rating { get; set; }
        public string pickup_window_start_time { get; set; }
        public string actual_return_time { get; set; }
        public string driver_reference_tag { get; set; }
        public string contains_alcohol { get; set; }
        public string updated_at { get; set; }
        public string currency { get; set; }
        public string estimated_pickup_time { get; set; }
        public string delivery_verification_image_url { get; set; }
        public string order_volume { get; set; }
        public string id { get; set; }
        public string dasher_status { get; set; }
        public string estimated_delivery_time { get; set; }
        public string fee { get; set; }
        public string quoted_pickup_time { get; set; }
        public ReqCreateDelDropoffAddress dropoff_address { get; set; }
        public string allow_unattended_delivery { get; set; }
        public string tip { get; set; }
        public string team_lift_required { get; set; }
        public string estimated_return_time { get; set; }
        public string batch_id { get; set; }
        public string external_store_id { get; set; }
        public string is_return_delivery { get; set; }
        public string pickup_instructions { get; set; }
        public string dasher { get; set; }
        public string status { get; set; }
        /// <summary>
        /// The only DateTime among this class's scalars; every other time member here is a string.
        /// </summary>
        public DateTime quoted_delivery_time { get; set; }
        public string actual_pickup_time { get; set; }
        public string delivery_window_start_time { get; set; }
        public string signature_required { get; set; }
        public string delivery_window_end_time { get; set; }
        public ReqCreateDelPickupItem pickup_address { get; set; }
        public string barcode_scanning_required { get; set; }
        public string submit_platform { get; set; }
        public string store_point { get; set; }
        public string delivery_tracking_url { get; set; }
        public string external_delivery_id { get; set; }
        public ReqCreateDelCustomer customer { get; set; }
        public string return_delivery_id { get; set; }
        public string parent_delivery_id { get; set; }
        public string order_value { get; set; }
        public List<ReqCreateDelPickupItem> items { get; set; }
        public string cash_on_delivery { get; set; }
        public string route_id { get; set; }
        public string dropoff_instructions { get; set; }
        public string actual_delivery_time { get; set; }
        public string signature_image_url { get; set; }
        public string quantity { get; set; }
        public string pickup_window_end_time { get; set; }
        public string ourstatus { get; set; }
        public string errorMessage { get; set; }
    }

    /// <summary>
    /// Status lookup input with two identifiers, orderno and doordashorderid, both held as strings.
    /// </summary>
    public class RequestDoorDashDeliveryStatus
    {
        public string orderno { get; set; }
        public string doordashorderid { get; set; }     

    }


    /// <summary>
    /// status and message describe the outcome; doordash_delivery_status holds the full delivery
    /// record and stays null until assigned.
    /// </summary>
    public class ResponseDoorDashDeliveryStatus
    {
        public string status { get; set; }
        public string message { get; set; }
        public doordash_delivery doordash_delivery_status { get; set; }
    }

    /// <summary>
    /// Cancel input with the order number and a reason code; RequestDoorDashCancelApi carries the
    /// reason code alone.
    /// </summary>
    public class RequestDoorDashDeliveryCancel
    {
        public string orderno { get; set; }
        public string reason_code { get; set; }  
        
    }   

    /// <summary>
    /// cancelled_at is a string, so any time comparison needs it parsed first.
    /// </summary>
    public class ResponseDoorDashDeliveryCancel
    {
        public string message { get; set; }
        public string status { get; set; }
        public string cancelled_at { get; set; }
    }

    public class RequestDoorDashCancelApi
    {
        public string reason_code { get; set; }       

    }


    /// <summary>
    /// Address with dasher_parking_details, used by doordash_delivery; PickupAddress has the same
    /// six members.
    /// </summary>
    public class DropoffAddress
    {
        public string city { get; set; }
        public string dasher_parking_details { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        public string unit { get; set; }
        public string zip_code { get; set; }
    }

    public class PickupAddress
    {
        public string city { get; set; }
        public string dasher_parking_details { get; set; }
        public string state { get; set; }
        public string street { get; set; }
        public string unit { get; set; }
        public string zip_code { get; set; }
    }

    /// <summary>
    /// Customer shape inside doordash_delivery; should_send_notifications is kept as a string.
    /// </summary>
    public class CustomerForDoorDash
    {
        public string phone_number { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string should_send_notifications { get; set; }
        public string business_name { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// Item shape inside doordash_delivery; compared with ReqCreateDelPickupItem it adds is_damaged
    /// and scan_status and holds quantity as int.
    /// </summary>
    public class Item
    {
        public string name { get; set; }
        public string weight { get; set; }
        public string description { get; set; }
        public string barcode { get; set; }
        public bool is_damaged { get; set; }
        public string volume { get; set; }
        public string scan_status { get; set; }
        public string external_id { get; set; }
        public int quantity { get; set; }
    }

    /// <summary>
    /// Delivery record carried by ResponseDoorDashDeliveryStatus; same member names and scalar
    /// types as ResponseDoordashCreateDeliverytemp, but its nested members use DropoffAddress,
    /// PickupAddress, CustomerForDoorDash and a list of Item.
    /// </summary>
    public class doordash_delivery
    {
        public string rating { get; set; }
        public string pickup_window_start_time { get; set; }
        public string actual_return_time { get; set; }
        public string driver_reference_tag { get; set; }
        public bool contains_alcohol { get; set; }
        public DateTime updated_at { get; set; }
        public string currency { get; set; }
        public DateTime estimated_pickup_time { get; set; }
        public string delivery_verification_image_url { get; set; }
        public string order_volume { get; set; }
        /// <summary>
        /// id is an int here but a string in ResponseDoordashCreateDelivery, so an identifier above
        /// 2,147,483,647 fits only the string form.
        /// </summary>
        public int id { get; set; }
        public string dasher_status { get; set; }
        public DateTime estimated_delivery_time { get; set; }
        public int fee { get; set; }
        public DateTime quoted_pickup_time { get; set; }
        public DropoffAddress dropoff_address { get; set; }
        public bool allow_unattended_delivery { get; set; }
        public int tip { get; set; }
        public bool team_lift_required { get; set; }
        public string estimated_return_time { get; set; }
        public string batch_id { get; set; }
        public string external_store_id { get; set; }
        public bool is_return_delivery { get; set; }
        public string pickup_instructions { get; set; }
        public string dasher { get; set; }
        public string status { get; set; }
        public DateTime quoted_delivery_time { get; set; }
        public string actual_pickup_time { get; set; }
        public string delivery_window_start_time { get; set; }
        public bool signature_required { get; set; }
        public string delivery_window_end_time { get; set; }
        public PickupAddress pickup_address { get; set; }
        public bool barcode_scanning_required { get; set; }
        public string submit_platform { get; set; }
        public string store_point { get; set; }
        public string delivery_tracking_url { get; set; }
        public string external_delivery_id { get; set; }
        public CustomerForDoorDash customer { get; set; }
        public string return_delivery_id { get; set; }
        public string parent_delivery_id { get; set; }
        public int order_value { get; set; }
        public List<Item> items { get; set; }
        public int cash_on_delivery { get; set; }
        public string route_id { get; set; }
        public string dropoff_instructions { get; set; }
        public string actual_delivery_time { get; set; }
        public string signature_image_url { get; set; }
        public int quantity { get; set; }
        public string pickup_window_end_time { get; set; }
    }

    /// <summary>
    /// Identifies an order to process by order number, customer and store, all held as strings.
    /// </summary>
    public class DoordashOrderProcessDetails
    {
        public string orderNo { get; set; }
        public string customerID { get; set; }
        public string storeID { get; set; }      
    }


    /// <summary>
    /// Minimal outcome shape: a status word and an error message, nothing else.
    /// </summary>
    public class WindowsServiceConfirmation {

        public string status { get; set; }
        public string errorMessage { get; set; }
    }


}
