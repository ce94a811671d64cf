using System.Web.Mvc;
using System.Web.Routing;

namespace Allarel.Models
{
    /// <summary>
    /// Admin pages: sends a request without an admin login (Session["AdminUserId"]) to the login page.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method)]
    public class CustomFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session == null || filterContext.HttpContext.Session["AdminUserId"] == null)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Login" }));
                return;
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
