using System.Web.Mvc;

namespace Allarel.Filters
{
    // View lookup builds paths from the route values, which keep the URL's casing;
    // on a case-sensitive file system they must carry the declared names.
    public class DeclaredRouteNameFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // For a ReflectedActionDescriptor, ActionName echoes the name matched from the URL.
            // For that case the method and its ActionName attribute are read instead. Other
            // descriptors keep their ActionName.
            ReflectedActionDescriptor _action = filterContext.ActionDescriptor as ReflectedActionDescriptor;
            // ControllerName is the class name without the "Controller" suffix, so it carries the
            // declared casing.
            filterContext.RouteData.Values["controller"] = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            filterContext.RouteData.Values["action"] = _action != null ? DeclaredActionName(_action) : filterContext.ActionDescriptor.ActionName;
        }

        private static string DeclaredActionName(ReflectedActionDescriptor action)
        {
            // An ActionName attribute wins over the method name, because routing matched that
            // name, not the method's.
            object[] names = action.MethodInfo.GetCustomAttributes(typeof(ActionNameAttribute), true);
            return names.Length > 0 ? ((ActionNameAttribute)names[0]).Name : action.MethodInfo.Name;
        }
    }
}
