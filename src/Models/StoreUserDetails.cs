/*
 * Holds a store user's contact, login and profile fields as plain strings with no checks, so
 * dates, flags and IDs stay unparsed text.
 */
namespace Allarel.Models
{
    public class StoreUserDetails
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string CreateDate { get; set; }
        public string EmailID { get; set; }
        public string FirstName { get; set; }
        public string IsActive { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string PhoneNo { get; set; }
        public string ProfileImagePath { get; set; }
        /// <summary>
        /// State and StateName are set separately, and nothing here keeps them in step.
        /// </summary>
        public string State { get; set; }
        public string StateName { get; set; }
        public string StoreID { get; set; }
        public string UserID { get; set; }
    }
}
