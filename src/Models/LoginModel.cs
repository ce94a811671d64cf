/*
 * Holds a UserName and a Password as text.
 */
namespace Allarel.Models
{
    public class LoginModel
    {
        public string Password { get; set; }
        public string UserName { get; set; }
    }
}
