/*
 * Builds the MVC route table at startup. Requests for .axd resource handlers are ignored, one
 * fixed dashboard URL goes to Store/Index, and all other URLs follow controller/action/id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Allarel
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // This route is registered ahead of Default because routes are tried in order.
            // Otherwise the generic pattern would read this URL as controller StoreDashboard with
            // action StoreDashBoard.
            routes.MapRoute(
                name: "StoreDashboard",
                url: "StoreDashboard/StoreDashBoard",
                defaults: new { controller = "Store", action = "Index" }
            );

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
