/*
 * Carries a customer's ID, email, first and last name and phone as strings.
 */
namespace Allarel.Models
{
    public class MrchReturnCustomerOrderCustomerDetails
    {
        public string CustomerID { get; set; }
        public string Email { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Phone { get; set; }
    }
}
