/*
 * Action filter that redirects to the Home controller's Login action, before the action runs,
 * whenever the session stores no items.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Allarel.Filters
{
    public class SessionExpireFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            // A session that exists but holds nothing also counts as expired; setting Result skips
            // the action.
            if (filterContext.HttpContext.Session.Count == 0)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Login" }));
            }
        }
    }
}
