/*
 * Serves the store panel's bulk price, banner and delivery-boy screens. Each screen has a full
 * view or first partial, and later POST actions that reload a partial table or return JSON. The
 * session's UserId and StoreID show whether a user is logged in, scope banners to a store
 * (defaulting to "0"), and are written to the error log. Most actions log a failure through
 * CommonMethods and then rethrow it; BulkPriceUpdatePrice instead returns a Failed JSON response.
 * Banner create and edit save uploaded images under ~/Images/Banner/ and pass only the file name
 * to DbBanner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using MySql.Data.MySqlClient;
using System.Data;
using System.Security.Cryptography;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        //
        // GET: /Store/

        #region Bulk Price Upadte
        [HttpPost]
        public PartialViewResult UpdateBulkPrice(string form)
        {
            var bulkList = new List<BulkPriceUpdate>();
            var bulk = new DbTaxCodeDetail();
            try
            {
                // Fills the category and brand dropdown sources with 0 as the filter argument; the
                // form parameter is never read.
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                // An id of 0 loads the starting list; BulkPriceUpdateTable later passes non-zero
                // ids to narrow it.
                bulkList = bulk.BulkPriceDetailByID(0);

                return PartialView("_BulkPriceUpdatePartial", bulkList);
            }
            catch (Exception ex)
            {
                var Userid = Convert.ToString(HttpContext.Session["UserId"]);
                var Storeid = Convert.ToString(HttpContext.Session["StoreID"]);

                // Convert.ToString on a missing session value gives an empty string, so the log
                // entry still gets written; the exception is then rethrown to the caller.
                int _err = CommonMethods.ErrorLogEntry("Store ", "UpdateBulkPrice(string)", ex.Message, Userid, Storeid, "Panel Side");

                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }

        [HttpPost]
        public PartialViewResult BulkPriceUpdateTable(long id, long id2)
        {
            DbActionProduct _Objproduct = new DbActionProduct();
            int _count = 0;
            var bulkList = new List<BulkPriceUpdate>();
            var bulk = new DbTaxCodeDetail();
            try
            {


                // With only id set, the list comes from BulkPriceDetailByID; with both ids set,
                // GetItemListForBulkPrice filters by both. When id is 0, no branch matches and the
                // partial gets an empty list.
                if (id != 0 && id2 == 0)
                {
                    bulkList = bulk.BulkPriceDetailByID(id);
                }
                else if (id != 0 && id2 != 0)
                {
                    bulkList = bulk.GetItemListForBulkPrice(id, id2, 0);
                }
                else if (id != 0 && id2 == 0)
                {
                    bulkList = bulk.BulkPriceDetailByID(id).Where(x => x.BrandID == Convert.ToString(0)).ToList();
                }

                return PartialView("_BulkPriceUpdatePartial", bulkList);
            }
            catch (Exception ex)
            {
                var Userid = Convert.ToString(HttpContext.Session["UserId"]);
                var Storeid = Convert.ToString(HttpContext.Session["StoreID"]);
                _count = CommonMethods.ErrorLogEntry("Store ", "BulkPriceUpdateTable", ex.Message, Userid, Storeid, "Panel Side");

                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }


        [HttpPost]
        public JsonResult BulkPriceUpdatePrice(string ids, int cat, int brand)
        {
            DbActionProduct _Objproduct = new DbActionProduct();
            int _count = 0;
            // Parsing runs before the try block, so a non-numeric or empty entry (for example
            // "3,,5") throws FormatException instead of producing a Failed response.
            var Ids = ids.Split(',').Select(int.Parse).ToList();
            var resp = new ResponseConform();
            var bulk = new DbTaxCodeDetail();
            var bulkPrice = new BulkPriceUpdate();
            try
            {
                // The price is read from the posted form field "price", not from a parameter, and
                // the same value is applied to every id.
                bulkPrice.Price = Request.Form["price"];
                foreach (var item in Ids)
                {
                    // resp is replaced on each pass, so the JSON reports only the last UpdatePrice
                    // result; for ids "4,9" it is the response for 9.
                    resp = bulk.UpdatePrice(bulkPrice, item, cat, brand);
                }

            }
            catch (Exception ex)
            {
                var Userid = Convert.ToString(HttpContext.Session["UserId"]);
                var Storeid = Convert.ToString(HttpContext.Session["StoreID"]);
                _count = CommonMethods.ErrorLogEntry("Store ", "BulkPriceUpdatePrice", ex.Message, Userid, Storeid, "Panel Side");

                ViewBag.errorMessage = "Something went wrong, Please try again !!";

                // Failures here become a Failed JSON reply instead of a rethrow, so the client
                // always gets a response object to check.
                resp.status = "Failed";
                resp.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(resp);
        }

        #endregion

        #region Banners

        #region banner
        [HttpGet]
        public ActionResult Banner()
        {
            try
            {
                // A missing UserId sends the user to the home Login action instead of showing the
                // empty banner form.
                if (HttpContext.Session["UserId"] != null)
                {
                    BannerMaster _banner = new BannerMaster();
                    return View(_banner);
                }
                return RedirectToAction("Login", "home");
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Banner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        [HttpPost]
        public PartialViewResult BannerTable()
        {
            List<BannerMaster> _banner = new List<BannerMaster>();
            BannerMaster _BannerMaster = new BannerMaster();
            DbBanner _DbBanner = new DbBanner();
            int _count = 0;
            try
            {
                // With no StoreID in the session, GetBanner is called with "0".
                string storeId = "0";
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    storeId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _banner = _DbBanner.GetBanner(storeId);
                return PartialView("_BannerPartial", _banner);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "DeleteStore", ex.Message, "0", "0", "Panel Side");
                throw;
            }
        }

        [HttpPost]
        public JsonResult CreateBanner()
        {
            Response<BannerMaster> _Obj = new Response<BannerMaster>();
            BannerMaster _BannerMaster = new BannerMaster();
            DbBanner _DbBanner = new DbBanner();
            string teStr = "";
            try
            {
                // Every posted file is checked and saved in turn; an empty Files collection skips
                // the loop entirely.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];

                    string[] allowedExtensions = { ".jpg", ".jpeg", ".png" };
                    string fileExtension = Path.GetExtension(file.FileName);
                    // The extension check is per file and case-insensitive, so ".PNG" passes. The
                    // first rejected file returns Error at once, and files saved earlier in the
                    // loop stay on disk.
                    if (!allowedExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
                    {
                        _Obj.status = "Error";
                        _Obj.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                        return Json(_Obj);
                    }

                    // The saved name is the local time to the second as 14 digits plus the
                    // upload's own extension, so "photo.jpg" becomes fourteen digits followed by
                    // ".jpg".
                    string date = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    teStr = date + fileExtension;
                    // Save the file to a directory
                    string filePath = Path.Combine(Server.MapPath("~/Images/Banner/"), teStr);
                    file.SaveAs(filePath);
                }
                string storeId = "0";
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    storeId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                // teStr holds the name of the last file saved; with no upload it stays "" and that
                // empty string is stored as ImagePath.
                _BannerMaster.ImagePath = teStr;
                _BannerMaster.BannerURL = Request.Form["txtBannerURL"];
                _BannerMaster.StoreId = storeId;
                _Obj = _DbBanner.Create(_BannerMaster);

                return Json(_Obj);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "CreateBanner", ex.Message, "0", "0", "Panel Side");
                throw;
            }
        }

        [HttpPost]
        public JsonResult EditBanner()
        {
            string id = "";
            // The banner id comes from the form field imgID and is read before the session check.
            id = Convert.ToString(Request.Form["imgID"]);
            BannerMaster _BannerMaster = new BannerMaster();
            DbBanner _DbBanner = new DbBanner();
            Response<BannerMaster> resp = new Response<BannerMaster>();
            try
            {
                int _check = 0;
                // A return of 0 from CheckSessionValue is treated as an expired session; the
                // client gets status TimeOut and the constant message, and nothing is saved.
                _check = CheckSessionValue();
                if (_check == 0)
                {
                    resp.status = "TimeOut";
                    resp.errorMessage = Constant._sessionExpiredMessage;
                    return Json(resp, JsonRequestBehavior.AllowGet);
                }
                string teStr = "";
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    string fileExtension = Path.GetExtension(file.FileName);
                    string[] allowedExtensions = { ".jpg", ".jpeg", ".png" };
                    if (!allowedExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
                    {
                        resp.status = "Error";
                        resp.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                        return Json(resp);
                    }
                    string date = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    teStr = date + fileExtension;
                    // Save the file to a directory
                    string filePath = Path.Combine(Server.MapPath("~/Images/Banner/"), teStr);
                    file.SaveAs(filePath);

                }
                // ImagePath is set only when a new file was saved; otherwise it keeps the
                // BannerMaster default, and DbBanner.UpdateBanner decides what that means.
                if (teStr != "")
                {
                    _BannerMaster.ImagePath = teStr;
                }
                _BannerMaster.BannerId = id;
                _BannerMaster.BannerURL = Request.Form["txtBannerURL"];
                resp = _DbBanner.UpdateBanner(_BannerMaster);

                return Json(resp);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "EditBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        [HttpPost]
        public JsonResult ActiveDeactiveItemBanner(int id, int sts)
        {
            int _count = 0;
            BannerMaster _BannerMaster = new BannerMaster();
            DbBanner _DbBanner = new DbBanner();
            Response<BannerMaster> resp = new Response<BannerMaster>();
            try
            {
                int _check = 0;
                _check = CheckSessionValue();
                if (_check == 0)
                {
                    resp.status = "TimeOut";
                    resp.errorMessage = Constant._sessionExpiredMessage;
                    return Json(resp, JsonRequestBehavior.AllowGet);
                }
                // Both ints are passed to DbBanner as strings; sts is not range-checked here.
                _BannerMaster.BannerId = Convert.ToString(id);
                _BannerMaster.Status = Convert.ToString(sts); ;
                resp = _DbBanner.ActiveDeactiveBanner(_BannerMaster);
                return Json(resp, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ActiveDeactiveItemBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// This action has no verb attribute, so it answers any HTTP verb and replies with JSON
        /// that allows GET.
        /// </summary>
        public JsonResult DeleteBanner(int id)
        {
            int _count = 0;
            BannerMaster _BannerMaster = new BannerMaster();
            DbBanner _DbBanner = new DbBanner();
            Response<BannerMaster> resp = new Response<BannerMaster>();
            try
            {
                int _check = 0;
                _check = CheckSessionValue();
                if (_check == 0)
                {
                    resp.status = "TimeOut";
                    resp.errorMessage = Constant._sessionExpiredMessage;
                    return Json(resp, JsonRequestBehavior.AllowGet);
                }
                // The session is checked before the id is set, so an expired session returns
                // TimeOut without calling deleteBanner.
                _BannerMaster.BannerId = Convert.ToString(id);
                resp = _DbBanner.deleteBanner(_BannerMaster);
                return Json(resp, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        #endregion
        #endregion


        /// <summary>
        /// NonAction keeps MVC from routing requests to this public method. It runs the given query
        /// text exactly as passed and fills a new DataSet with every result set returned. The
        /// connection, command, adapter and DataSet are kept in controller fields, so each call
        /// replaces them.
        /// </summary>
        [NonAction]
        public DataSet getDataset(string _query)
        {
            try
            {
                _sqlConn = new MySqlConnection(_ConStr);
                (_sqlConn).Open();
                _sqlCmd = new MySqlCommand(_query, _sqlConn);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                (_sqlAdp).Fill(_ds);
                (_sqlConn).Close();
                return _ds;
            }
            catch (Exception ex)
            {
                var Userid = Convert.ToString(HttpContext.Session["UserId"]);
                var Storeid = Convert.ToString(HttpContext.Session["StoreID"]);

                // The failure is logged with the session's user and store ids and then rethrown,
                // so callers must handle the exception.
                int _err = CommonMethods.ErrorLogEntry("StoreController ", "getDataset", ex.Message, Userid, Storeid, "Panel Side");
                throw;
            }
        }




        [HttpGet]
        public ActionResult DeliveryBoyHome()
        {
            // Reads the session through HttpContext.Current rather than the controller's
            // HttpContext; a missing UserId redirects to Login.
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {
                ViewBag.PaymentTerms = new SelectList(_Objcommonmethod.PaymentTermsList(), "Value", "Text");
                return View();
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }

        [HttpPost]
        public PartialViewResult DeliveryBoyTable()
        {

            DbDeliveryBoy _DbDeliveryBoy = new DbDeliveryBoy();
            try
            {
                // The payment terms dropdown source is rebuilt for the partial because the partial
                // cannot see the parent view's ViewBag.
                ViewBag.PaymentTerms = new SelectList(_Objcommonmethod.PaymentTermsList(), "Value", "Text");
                // The list is fetched with no store or session argument, so any filtering happens
                // inside DbDeliveryBoy.
                List<StoreDeliveryBoyDetails> _DelvryBoyList = _DbDeliveryBoy.getDeliveryBoyDetails();
                return PartialView("_DelivryBoyPartial", _DelvryBoyList);
            }
            catch (Exception ex)
            {
                var Userid = Convert.ToString(HttpContext.Session["UserId"]);
                var Storeid = Convert.ToString(HttpContext.Session["StoreID"]);

                int _err = CommonMethods.ErrorLogEntry("StoreControll ", "DeliveryBoyTable", ex.Message, Userid, Storeid, "Panel Side");
                throw;
            }
        }
    }
}
