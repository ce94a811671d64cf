/*
 * One customer entry for a newsletter list: email, name and phone, plus a Selected flag.
 */
namespace Allarel.Models
{
    public class NewsletterCustomerModel
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public bool Selected { get; set; }
    }
}
