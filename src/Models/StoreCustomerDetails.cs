/*
 * Holds a store customer's profile as strings (ID, names, email, phone, birth date, status), plus
 * a boolean block flag.
 */
namespace Allarel.Models
{
    public class StoreCustomerDetails
    {
        public string CustomerID { get; set; }
        public string DateOfBirth { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public bool IsBlock { get; set; }
        public string LastName { get; set; }
        public string PhoneNo { get; set; }
        public string Status { get; set; }
    }
}
