using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Allarel.Filters;
using Allarel.Models;
using PagedList;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
}
}
