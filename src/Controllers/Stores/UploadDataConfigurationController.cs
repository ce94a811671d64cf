/*
 * Serves the upload data configuration page and JSON endpoints that save, list and delete
 * configurations through DBUploadDataConfig, scoping saves and listings to the store id kept in
 * Session["StoreID"]. The class-level filter attributes apply to every action here.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;

namespace Allarel.Controllers.Stores
{
    [Filters.SessionExpireFilter]
    [Filters.NoCacheFilter]
    [Filters.OpenDirectURLFilter]
    public class UploadDataConfigurationController : Controller
    {
        // GET: /UploadDataConfiguration/
        public ActionResult UploadDataConfig()
        {
            return View();
        }

        [HttpPost]
        public JsonResult SaveConfig(UploadDataConfig obj, bool update)
        {
            UploadDataConfig objreturn = new UploadDataConfig();
            DBUploadDataConfig objDBUploadDataConfig = new DBUploadDataConfig();
            // StoreId is overwritten from the session, so saved configurations are tied to the
            // session's store rather than to any StoreId the client posted.
            obj.StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

            objreturn = objDBUploadDataConfig.SaveCofig(obj, update);

            return Json(objreturn);
        }

        [HttpPost]
        public JsonResult GetAllConfigs()
        {
            ListUploadDataConfig objreturn = new ListUploadDataConfig();
            DBUploadDataConfig objDBUploadDataConfig = new DBUploadDataConfig();
            string strId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
            // The listing is filtered by the session's store id, read the same way as in
            // SaveConfig.
            objreturn = objDBUploadDataConfig.GetConfigs(strId);

            return Json(objreturn);
        }

        [HttpPost]
        public JsonResult DeleteConfig(string Id, string isdeleted)
        {
            UploadDataConfig objreturn = new UploadDataConfig();
            DBUploadDataConfig objDBUploadDataConfig = new DBUploadDataConfig();

            // A delete is attempted only while a store id is in session; otherwise the endpoint
            // returns a new, empty UploadDataConfig.
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                objreturn = objDBUploadDataConfig.DeleteConfig(Id, isdeleted);


            return Json(objreturn);
        }
    }
}
