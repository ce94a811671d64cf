using System.Web;

namespace Allarel.Common
{
    public static class SessionUtility
    {
        public static string AffiliateSession
        {
            get
            {
                return System.Web.HttpContext.Current.Response.Cookies["AllaRelUser"].Value;
            }
            set
            {
                System.Web.HttpContext.Current.Response.Cookies["AllaRelUser"].Value = value;
            }
        }
    }
}
