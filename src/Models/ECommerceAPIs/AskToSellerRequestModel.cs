/*
 * Request and view shapes for a shopper's question to a store about a product: the request carries
 * keys, the product-store id, a contact email, a message and the quantity asked for, and the view
 * model presents one stored question with the store's reply and product details.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class AskToSellerRequestModel
    {
        public string AuthKey { get; set; }
        public string AppKey { get; set; }
        public string ProductStoreID { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The only typed field here; the view model holds AskQty as text instead.
        /// </summary>
        public int AskQty { get; set; }
    }

    /// <summary>
    /// Display shape, so every field, dates and quantities included, is a string.
    /// </summary>
    public class AskToSellerViewModel
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string EntryDate { get; set; }
        public string Message { get; set; }
        public string AskQty { get; set; }
        public string StoreReply { get; set; }
        public string Replydate { get; set; }
        public string Status { get; set; }
        public string Item_qty { get; set; }
        public string Upc_Code { get; set; }
        public string Product_Name { get; set; }
        public string ImagePath { get; set; }
    }
}
