/*
 * Holds the editable profile of a store user, keyed by UserID: first and last name, address, city,
 * state, email and phone, all strings.
 */
namespace Allarel.Models
{
    public class MrchUpateStoreUserProfile
    {
        public string UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string EmailID { get; set; }
        public string PhoneNo { get; set; }
    }
}
