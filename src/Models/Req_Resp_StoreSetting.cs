/*
 * Groups a store's settings, covering delivery charges and limits, customer contact, mail server
 * details, order limits, delivery hours, allowed payment and pickup options, and payment gateway
 * credentials, into one flat object with no logic.
 */
using System.Web;

namespace Allarel.Models
{
    #region Store Setting Detail
    public class _StoreSettingDetail
     {
        public string StoreDetailsID { get; set; }
        public string StoreID { get; set; }
        public string delivery_charge_constant { get; set; }
        public string selfpicup_service_charge { get; set; }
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
        public string purchase_limit { get; set; }
        public string single_item_quantity_limit { get; set; }
        public string total_item_quantity_limit { get; set; }
        /// <summary>
        /// Is_For_Next_Day is the only bool here, so it defaults to false when unset, while the
        /// string flags below default to null, which differs from any text value they may hold.
        /// </summary>
        public bool Is_For_Next_Day { get; set; }
        
        public string smtp_email_address { get; set; }
        /// <summary>
        /// The delivery time window is kept as two strings, so any check that a time falls between
        /// them requires the caller to parse both first.
        /// </summary>
        public string delivey_allowed_time_from { get; set; }
        public string delivey_allowed_time_to { get; set; }
        public string delivery_setup_minutes { get; set; }
        public string iscodallowed { get; set; }
        public string isselfpickupallowed { get; set; }


        public string Status { get; set; }

        public string isCoupenallowed { get; set; }

        public string isVertualllowed { get; set; }

        public string isCoupenallowedYes { get; set; }

        public string StorePaymentKey { get; set; }
         public string isNotificationallowed { get; set; }

         public string PaymentGatewayUsername { get; set; }
         public string PaymentGatewayPassword { get; set; }

         public string TimeForItemUpdate { get; set; }

         
    }
    #endregion
}
