using System.Web.Http;

namespace Allarel
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // The template has no {id} segment, so ids must come from the query string or the
            // body.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}",
                defaults: new { action = RouteParameter.Optional }
            );
        }
    }
}
