/*
 * Runs once at application start and registers areas, Web API configuration, global MVC filters
 * including DeclaredRouteNameFilter, MVC routes and authentication, in that order. Web API setup
 * comes first, so any routes it adds are tried before the MVC ones.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Allarel.Filters;

namespace Allarel
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            GlobalFilters.Filters.Add(new DeclaredRouteNameFilter());
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            AuthConfig.RegisterAuth();
        }
    }
}
