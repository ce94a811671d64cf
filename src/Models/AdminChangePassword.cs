/*
 * Carries an admin's current and new password for a password change.
 */
namespace Allarel.Models
{
    public class AdminChangePassword
    {
        public string newpassword { get; set; }
        public string oldpassword { get; set; }
    }
}
