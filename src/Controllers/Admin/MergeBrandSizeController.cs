/*
 * Serves the admin page for merging brand sizes: both actions return the same MergeBrandSize view,
 * and every action runs under the SessionExpireFilter, NoCacheFilter and OpenDirectURLFilter
 * attributes on the class.
 */
using Allarel.Filters;
using System.Web.Mvc;

namespace Allarel.Controllers.Admin
{
    [SessionExpireFilter]
    [NoCacheFilter]
    [OpenDirectURLFilter]
    public class MergeBrandSizeController : Controller
    {
        // GET: MergeBrandSize
        public ActionResult Index()
        {
            return View("~/Views/AdminArea/MergerBrandSize/MergeBrandSize.cshtml");
        }

        public ActionResult MergeBrandSize()
        {
            return View("~/Views/AdminArea/MergerBrandSize/MergeBrandSize.cshtml");
        }
    }
}
