/*
 * Thin wrapper that looks up an admin user's profile by ID through AdminDashboardDetails.
 */
namespace Allarel.Models
{
    public class AdminDashboard
    {
        public _AdminCreateUser GetAdminUserDetails(int _userID)
        {
            AdminDashboardDetails _objAdmin = new AdminDashboardDetails();
            return _objAdmin.GetAdminUserDetails(_userID);
        }
    }
}
