/*
 * Holds the same store user profile fields as the update model together with AppKey, AuthKey and
 * StoreID, so one object carries both the request keys and the profile; every value is a string.
 */
namespace Allarel.Models
{
    public class MrchUserProfileDetail
    {
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string StoreID { get; set; }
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
