/*
 * Exposes the AllaRelUser cookie of the current HTTP request as a string, giving null when no such
 * cookie was sent; setting it writes the value to the response cookie.
 */
using System.Web;

namespace Allarel.Common
{
    public static class SessionUtility
    {
        public static string AffiliateSession
        {
            get
            {
                HttpCookie cookie = System.Web.HttpContext.Current.Request.Cookies["AllaRelUser"];
                return cookie != null ? cookie.Value : null;
            }
            set
            {
                System.Web.HttpContext.Current.Response.Cookies["AllaRelUser"].Value = value;
            }
        }
    }
}
