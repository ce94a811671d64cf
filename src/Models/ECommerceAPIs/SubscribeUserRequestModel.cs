/*
 * Request carrying the keys, an email address and a store id for subscribing a user.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class SubscribeUserRequestModel
    {
        public string AuthKey { get; set; }
        public string AppKey { get; set; }

        public string Email { get; set; }
        public string StoreID { get; set; }

    }
}
