using System.Web.Mvc;

namespace Allarel
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // Applies HandleErrorAttribute to every MVC action, so unhandled exceptions render the
            // error view when custom errors are on.
            filters.Add(new HandleErrorAttribute());
        }
    }
}
