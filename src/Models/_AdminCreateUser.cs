/*
 * Carries the details for creating a user, such as email, password, name, address, phone and
 * profile image path, and carries the outcome back in status and errorMessage.
 */
namespace Allarel.Models
{
    public class _AdminCreateUser
    {
        public string EmailID { get; set; }
        public string errorMessage { get; set; }
        public string Password { get; set; }
        public string status { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNo { get; set; }
        public string ProfileImagePath { get; set; }
        public string State { get; set; }
        public string UserID { get; set; }
    }
}
