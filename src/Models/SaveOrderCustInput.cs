/*
 * Holds a customer's email, first name, last name and phone as strings.
 */
namespace Allarel.Models
{
    public class SaveOrderCustInput
    {
        public string Email { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Phone { get; set; }
    }
}
