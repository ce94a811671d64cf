/*
 * Redirects to Home/Login, with an empty returnUrl, when a request has no referrer or its
 * referrer's host differs from the request's own host. Setting Result before the action runs stops
 * the action from executing. The null check comes first, so the host comparison never reads a
 * missing referrer.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Allarel.Filters
{
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method)]
    public class OpenDirectURLFilter : ActionFilterAttribute
    {

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Request.UrlReferrer == null || filterContext.HttpContext.Request.Url.Host != filterContext.HttpContext.Request.UrlReferrer.Host)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Login", returnUrl = "" }));
            }
        }
    }
}
