/*
 * String-only bag for an email request: app and auth keys, store ID, recipient, message, and the
 * sender's name, email and phone, with no validation.
 */
namespace Allarel.Models
{
    public class SendEmail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string Email { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Message { get; set; }
        public string Phone { get; set; }
        public string StoreID { get; set; }
        public string To { get; set; }
    }
}
