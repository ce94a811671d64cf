/*
 * Groups a store's registration and setting values as strings. These cover delivery charge as a
 * constant and as a percent, allowed delivery miles and setup minutes, the self-pickup service
 * charge, purchase limit, tax code, order terms, payment gateway login and key, delivery-through
 * type and charge, and upload and update timing fields.
 */
namespace Allarel.Models
{
    public class RegisterationDEtails
    {
        public string DataUploadCategory { get; set; }
        public string delivery_charge_constant { get; set; }
        public string delivery_charge_percent { get; set; }
        public string delivery_miles_allowed { get; set; }
        public string delivery_setup_minutes { get; set; }
        public string DeliveryBoy { get; set; }
        public string DeliveryThroughChrge { get; set; }
        public string DeliveryThroughType { get; set; }
        public string PaymentGatewayPassword { get; set; }
        public string PaymentGatewayUsername { get; set; }
        public string purchase_limit { get; set; }
        public string selfpicup_service_charge { get; set; }
        public string Store_Order_Terms { get; set; }
        public string StorePaymentKey { get; set; }
        public string StoreReg { get; set; }
        public string StoreSetting { get; set; }
        public string TaxCode { get; set; }
        public string TimeForItemUpdate { get; set; }
    }
}
