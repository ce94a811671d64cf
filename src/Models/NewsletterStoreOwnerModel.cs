/*
 * One store owner entry for a newsletter list: store name, POSID, city, email and mobile, plus a
 * Selected flag.
 */
namespace Allarel.Models
{
    public class NewsletterStoreOwnerModel
    {
        public string City { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string POSID { get; set; }
        public bool Selected { get; set; }
        public string Storename { get; set; }
    }
}
