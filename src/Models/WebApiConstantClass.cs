/*
 * Named string constants for payment kinds, order kinds, user and token types, device types, bulk
 * price directions, settlement and delivery options, order statuses and delivery charge modes,
 * plus numeric action codes for stored procedure calls. Each string constant is a literal, so code
 * comparing against it matches only the exact text, spaces and letter case included. ENUM_DBACTION
 * members are cast to int and sent as the _action parameter, as GetWriteUse does with UPDATE.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public static class ConstPaymentType
    {
        public const string CASHDELIVERY = "CASH ON DELIVERY";
        public const string CARD = "CARD";
        public const string COUPON = "COUPON";
        public const string CASHPAY = "CASH";
        public const string ENVOIRMENTTYPE = "TEST";

        public const string SALES = "SALES";
        public const string REFUND = "REFUND";
        public const string GIFTCARD = "GIFTCARD";
    }
    public static class ConstOrderType
    {
        public const string NORMAL = "NORMAL";
        public const string GIFT = "GIFT";
        public const string GIFTCARD = "GIFTCARD";
    }
    /// <summary>
    /// ConsOrderType is distinct from ConstOrderType above and holds delivery modes rather than
    /// order kinds.
    /// </summary>
    public static class ConsOrderType
    {
        public const string HOMEDELIVERY = "HOME DELIVERY";
        public const string SELFPICKUP = "SELF PICKUP";
    }
    public static class ConstUserType
    {

        public const string ADMIN = "ADMIN";
        public const string ADMINUSER = "ADMINUSER";
        public const string STOREADMIN = "STOREADMIN";
        public const string STOREUSER = "STOREUSER";
        public const string CUSTDEVICETYPEANDROID = "ANDROID";
        public const string CUSTDEVICETYPEIPHON = "IPHONE";
        public const string CUSTOMERTOKEN = "CUSTOMERTOKEN";
        public const string DELIVARYBOYTOKEN = "DELBOYTOKEN";
        public const string MERCHANTTOKEN = "MERCHANTTOKEN";
    }
    /// <summary>
    /// The explicit numbers matter because members are cast to int and passed as _action, so UPDATE
    /// sends 2.
    /// </summary>
    public enum ENUM_DBACTION
    {
        INSERT = 1,
        UPDATE = 2,
        DELETE = 3,
        SELECTALL = 4,
        SELECTRECORD = 5
    }

    public static class BulkPriseUpdateConstant
    {
        public const string Increase = "INCREASE";
        public const string Decrease = "DECREASE";
        public const string Same = "SAME";
        public const string Margin = "MARGIN";
        public const string Markup = "MARKUP";
    }

    /// <summary>
    /// The constant named SETTELD holds the text "SETTLED".
    /// </summary>
    public static class IsdelchargeSetteld
    {
        public const string SETTELD = "SETTLED";
        public const string NOTSETTLED = "NOTSETTLED";
    }

    public static class DelivaryBoyPaymentTerm
    {
        public const string TIPWITHDELCHARE = "BOTH TIP AND DELIVERY CHARGE";
        public const string ONLYTIP = "ONLY TIP";
        public const string NOTIPNOCHARE = "NO TIP NO DELIVERY CHARGE";
    }

    public static class DeviceTypeConstant
    {
        public const string ANDROID = "ANDROID";
        public const string IOS = "IOS";
    }

    public static class StoreDeliveryThroughOption
    {
        public const string SELF_DELIVERY = "SELF DELIVERY";
        public const string DOOR_DASh_DELIVERY = "DOOR DASH DELIVERY";
    }

    /// <summary>
    /// Status texts are mixed case with spaces, for example "In Process", unlike the upper-case
    /// constants elsewhere in this file.
    /// </summary>
    public static class OrderStautsConstant
    {
        public const string INPROCESS = "In Process";
        public const string DISPATCHED = "Dispatched";
        public const string DELIVERED = "Delivered";
        public const string PENDING = "Pending";
        public const string REJECTED = "Rejected";
        public const string CANCELED = "Cancelled";
        public const string ACCEPTED = "Accepted";
        /// <summary>
        /// The text is "Not Accept", not "Not Accepted", so exact comparisons need this form.
        /// </summary>
        public const string NOTACCEPTED = "Not Accept";
        public const string ASSIGNED = "Assigned";
        public const string INQUEUE = "In Queue";
    }


    public static class StoreDeliveryChargeType
    {
        public const string CHARGE_ON_MILES = "CHARGE ON MILES";
        public const string FLAT_DOLLER_CHARGE = "FLAT DOLLER CHARGE";
        /// <summary>
        /// Comparisons use the value "FALT PERCENTAGE CHARGE", whose spelling differs from the
        /// constant's name.
        /// </summary>
        public const string FLATE_PERCENTAGE_CHARGE = "FALT PERCENTAGE CHARGE";
    }
}
