/*
 * Carries one order as seen for a delivery assignment, combining key and result fields, order and
 * store details, money totals, the shipping address with coordinates, and delivery status in a
 * single flat object. Every property is a string with no behaviour, so unset fields read as null,
 * and amounts, dates and coordinates need parsing before any arithmetic or comparison.
 */
using System.Web;

namespace Allarel.Models
{
    public class DelivaryBoyDashBoard
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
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
        public string StoreName { get; set; }
        public string StoreState { get; set; }
        public string StoreZipCode { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalNumberOfItems { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public string Total_Unit_Price { get; set; }
        public string Total_Tax_Amount { get; set; }
        public string Total_Deposit_Amount { get; set; }
        public string Total_Delivery_Charge { get; set; }
        public string Total_Discount_Amount { get; set; }
        /// <summary>
        /// Total_Payment_Amount is a separate property from TotalPaymentAmount above; setting one
        /// leaves the other null, so code reading the total must use the one its source filled.
        /// </summary>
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
        /// <summary>
        /// Latitude and Longitude are strings, so a value such as "40.7" must be parsed before any
        /// distance calculation.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string ShippingAddID { get; set; }

        public string DelivaryboyID { get; set; }
        public string OrderDeliveredDateTime { get; set; }
        public string Order_Delivary_Type { get; set; }
        public string IsPayment_Completed { get; set; }
        /// <summary>
        /// PaymentType and Payment_Type are likewise independent properties that can hold different
        /// values on the same object.
        /// </summary>
        public string PaymentType { get; set; }


        

    }
}
