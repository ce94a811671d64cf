/*
 * Marks the responses of the actions it decorates as uncacheable before the action runs. The
 * expiry is set one day in the past, all caches must revalidate, and the response is marked
 * no-cache and no-store.
 */
using System.Web;
using System.Web.Mvc;

namespace Allarel.Filters
{
    public class NoCacheFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            filterContext.HttpContext.Response.Cache.SetExpires(System.DateTime.UtcNow.AddDays(-1));
            filterContext.HttpContext.Response.Cache.SetValidUntilExpires(false);
            filterContext.HttpContext.Response.Cache.SetRevalidation(System.Web.HttpCacheRevalidation.AllCaches); 
            filterContext.HttpContext.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            filterContext.HttpContext.Response.Cache.SetNoStore();
        }
    }
}
