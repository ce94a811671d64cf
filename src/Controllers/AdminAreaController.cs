/*
 * Serves the admin panel's pages and AJAX endpoints: dashboard counts, order lookup and rejection,
 * password change, admin profile view and update, store charts and store list, and the sale flyer
 * PDF folder. Each action creates a fresh model helper, calls one method on it and hands the
 * result to a view, partial view, JSON or a serialized string. Several actions first read
 * Session["AdminUserId"] and either redirect to home/Login or return a "TimeOut" status when it is
 * missing; the rest call their model directly. Exceptions are caught per action, logged through
 * CommonMethods with the session user id, and turned into an error status or message instead of
 * being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using Allarel.Models.StoreDetals;
using MySql.Data.MySqlClient;
using System.IO;
using Allarel.Models.AdminModel;
using Allarel.Filters;

namespace Allarel.Controllers
{
    [NoCacheFilter]
    [SessionExpireFilter]
    [OpenDirectURLFilter]
    public partial class AdminAreaController : Controller
    {
        List<MySqlParameter> _objListParam;
        DataSet _ds;
        MySqlCommand _sqlCmd;

        [CustomFilter]
        public ActionResult Index()
        {
            // Cleared first so the view shows no error unless the catch block below sets one.
            ViewBag.errorMessage = string.Empty;
            AdminDashboardDetails _objres = new AdminDashboardDetails();
            AdminDashboardCount _objCount = new AdminDashboardCount();
            DbStoreProductDetails _objDbrive = new DbStoreProductDetails();
            try
            {
                // A missing session sends the user to the login page instead of rendering the
                // dashboard.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // One call returns all four dashboard totals, which are copied into ViewBag
                    // for the view to display.
                    _objCount = _objres.CountAdminDashboarData();
                    ViewBag.Storecount = _objCount.CountStore;
                    ViewBag.CatagoryCount = _objCount.CountCategory;
                    ViewBag.ItemCount = _objCount.CountItems;
                    ViewBag.SubCatCount = _objCount.CountBrand;
                    return View();
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                // On failure the same view is rendered with only errorMessage set, so the count
                // entries in ViewBag are absent rather than zero.
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Index", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                return View();
            }
        }
        /// <summary>
        /// to get All Order Detail
        /// </summary>
        [HttpPost]
        public JsonResult GetOrderInfo(string ordid)
        {
            ReturnCustomerOrderHistoryDetail _objReturn = new ReturnCustomerOrderHistoryDetail();
            StoreDashbord _objres = new StoreDashbord();
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // The order id string is passed through unchanged, and the model's result is
                    // returned as JSON to the caller.
                    _objReturn = _objres.ReturnCustomerOrderHostoryDetails(ordid);
                }
                else
                {
                    // "TimeOut" with errorMessage "OK" lets the client script tell an expired
                    // session apart from a failed lookup.
                    _objReturn.status = "TimeOut";
                    _objReturn.errorMessage = "OK";
                }
            }
            catch (Exception ex)
            {
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdminAreaController", "GetOrderInfo", ex.Message, userid, "0", "Admin Panel");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objReturn);
        }
        /// <summary>
        /// to Reject Order 
        /// </summary>
        public string RejectOrder(MsgDetail _objin)
        {
            // Stays null unless the success path serializes the result; the check after the catch
            // uses that to serialize the TimeOut and Failed outcomes as well.
            string json = null;
            StoreDashbord _objres = new StoreDashbord();
            ReturnConformation _objReturn = new ReturnConformation();
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    _objReturn = _objres.RejectOrder(_objin);
                    // JavaScriptSerializer turns the confirmation object into a JSON string
                    // because this action returns a plain string rather than a JsonResult.
                    System.Web.Script.Serialization.JavaScriptSerializer sz = new System.Web.Script.Serialization.JavaScriptSerializer();
                    json = sz.Serialize(_objReturn);
                }
                else
                {
                    // Same TimeOut/"OK" pair as GetOrderInfo, so clients can treat an expired
                    // session the same way on both endpoints.
                    _objReturn.Status = "TimeOut";
                    _objReturn.ErrorMsg = "OK";
                }
            }
            catch (Exception ex)
            {
                // Status "Failed" with a readable message is what the client receives when the
                // reject call throws.
                _objReturn.Status = "Failed";
                _objReturn.ErrorMsg = "Something went wrong, Please try again !!";
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "RejectOrder", ex.Message, userid, "0", "Admin Panel");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            if (json == null)
            {
                // Covers both the TimeOut branch and the catch branch, so the method never returns
                // null and always returns a serialized ReturnConformation.
                json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(_objReturn);
            }
            return json.ToString();
        }
        /// <summary>
        /// Password Change Page For Admin
        /// </summary>
        [HttpGet]
        public ActionResult Adminchangepass()
        {
            try
            {
                // Only the session check guards this page; the view itself needs no model.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    return View();
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdminPasswordChange ", "AdminPasswordChange", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                return View();
            }
        }

        [HttpGet]
        public JsonResult GetStoreChart()
        {
            Response<_responseChartAdmin> _objchart = new Response<_responseChartAdmin>();
            AdminDashboardDetails _objAdmin = new AdminDashboardDetails();
            try
            {
                // The model builds the whole response wrapper, including its status, and it is
                // returned as-is with GET allowed.
                _objchart =  _objAdmin._TotalStoreChartDetail();
                return Json(_objchart, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("GetStoreChart ", "GetStoreChart", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                _objchart.status = "Error";
                _objchart.errorMessage = "Something went wrong, Please try again !!";
                // An empty list is assigned so the client receives an empty array in _objReturn
                // alongside the Error status.
                _objchart._objReturn = new List<_responseChartAdmin>();
                return Json(_objchart, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        public PartialViewResult GetAllStores()
        {
            ReturnStoreAdminDashboard tabs = new ReturnStoreAdminDashboard();
            AdminDashboardDetails _objres = new AdminDashboardDetails();
            try
            {
                // The partial view is rendered in every case; on failure it receives the default
                // object with status "Error" so the view can show the message.
                tabs = _objres.GetStoreList();
            }
            catch (Exception ex)
            {
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("GetAllStores ", "GetAllStores", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                tabs.status = "Error";
                tabs.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("GetAllStoresPartial", tabs);
        }

        [HttpPost]
        public JsonResult GetStoreSellingChart(long ID)
        {
            List<_responseChart> _objChat = new List<_responseChart>();
            DbStoreOrderDetail _objStoreOrder = new DbStoreOrderDetail();
            try
            {
                // ID selects the store whose selling chart data is fetched; on an exception the
                // empty list created above is returned instead.
                _objChat = _objStoreOrder._StoreSellingChartDetail(ID);
            }
            catch (Exception ex)
            {
                var UserIDS = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                // This path logs through ErrorLogEntry with store-side labels rather than
                // ErrorLogEntryPanel.
                int error = CommonMethods.ErrorLogEntry("StoreController", "GetSellingChart", ex.Message, UserIDS, "0", "Panel Side");
            }
            return Json(_objChat, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public PartialViewResult AdminUserpasswordtable()
        {
            // Returns only the password form markup; no data or session lookup is involved.
            return PartialView("_AdminUserPasswordPartial");
        }

        [HttpPost]
        public JsonResult changepassword(AdminChangePassword _objInput)
        {
            ReturnConformation _objres = new ReturnConformation();
            AdminDashboardDetails _objpass = new AdminDashboardDetails();
            try
            {
                // The model receives the submitted form as-is and returns Status and ErrorMsg,
                // which are sent back as JSON.
                _objres = _objpass.ChangeAdminPassWord(_objInput);
            }
            catch (Exception ex)
            {
                var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("ChangeAdminPassWord ", "ChangeAdminPassWord", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                _objres.Status = "Failed";
                // The client gets Failed with this message whenever the model call throws.
                _objres.ErrorMsg = "Oppss Something Is Going Wrong.";
            }
            return Json(_objres);
        }

        [HttpGet]
        public ActionResult AdminUserProfile()
        {
            _AdminCreateUser _objuser = new _AdminCreateUser();
            AdminDashboardDetails _objres = new AdminDashboardDetails();

            // Read before the try so the catch can log it; Convert.ToString turns a missing
            // session value into an empty string.
            var userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // The state list comes from StateDropdown and is wrapped in a SelectList for
                    // the profile form's dropdown.
                    ViewBag.State = new SelectList(StateDropdown(), "Value", "Text");
                    // The session id string is converted to an int to load this admin's details;
                    // if the load throws, the view still renders with the empty model created
                    // above.
                    _objuser = _objres.GetAdminUserDetails(Convert.ToInt32(userid));

                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminUserProfile ", "AdminUserProfile", ex.Message.ToString(), userid, "0", "Admin Panel Side");
            }
            return View(_objuser);
        }

        [HttpPost]
        public PartialViewResult AdminUserProfiletable()
        {
            _AdminCreateUser _objres = new _AdminCreateUser();
            AdminDashboard _objadmin = new AdminDashboard();
            string adminid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);

            try
            {
                // An absent or empty session id becomes "0" so Convert.ToInt32 does not throw; for
                // example, no session leads to GetAdminUserDetails(0).
                if (string.IsNullOrEmpty(adminid))
                {
                    adminid = "0";
                }
                // This partial loads details through AdminDashboard, while the full profile page
                // uses AdminDashboardDetails.
                _objres = _objadmin.GetAdminUserDetails(Convert.ToInt32(adminid));
                return PartialView("_AdminUserProfilePartial", _objres);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminUserProfiletable ", "AdminUserProfiletable", ex.Message.ToString(), adminid, "0", "Admin Panel Side");
                // The same partial view is returned on failure, carrying status "Error" and a
                // message in place of profile data.
                _objres.status = "Error";
                _objres.errorMessage = "Something went wrong, Please try again !!";
                return PartialView("_AdminUserProfilePartial", _objres);
            }
        }

        [HttpPost]
        public JsonResult updateAdminProfile(AdminUpdateAdminProfile _objInput)
        {
            ResponseConform _objres = new ResponseConform();
            AdminDashboardDetails _objRe = new AdminDashboardDetails();
            // Used only for the error log; the update itself relies on the fields in _objInput.
            var adminid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
            try
            {
                _objres = _objRe.UpdateAdminUserDetail(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), adminid, "0", "Admin Panel Side");
                _objres.status = "Error";
                _objres.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objres);
        }

        [HttpGet]
        public ActionResult SaleFlyer()
        {
            // No try block here, so an exception from listing the folder is not caught by this
            // action.
            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {
                SaleFlyerModel _objModel = new SaleFlyerModel();
                var fileFolder = Server.MapPath("~/Images/Sale_Flyer/");
                // Only files ending in .pdf in the Sale_Flyer image folder are considered.
                string[] fileList = Directory.GetFiles(fileFolder, "*.pdf");
                foreach (string name in fileList)
                {
                    // Path.GetFileName strips the server path so only the bare file name reaches
                    // the view.
                    var filename = Path.GetFileName(name);
                    // Each iteration overwrites PdfFilename, so with several PDFs the model keeps
                    // the last name GetFiles returned, and with none it keeps the model's default.
                    _objModel.PdfFilename = filename;
                }
                return View(_objModel);
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }

        [HttpPost]
        public JsonResult DeleteSaleFlyer()
        {
            ResponseConform _objres = new ResponseConform();
            try
            {
                var fileFolder = Server.MapPath("~/Images/Sale_Flyer/");
                // Every PDF in the folder is removed, not a single named flyer.
                string[] fileList = Directory.GetFiles(fileFolder, "*.pdf");
                foreach (string name in fileList)
                {
                    // The existence check skips a file that has disappeared since the folder was
                    // listed, so that case does not reach File.Delete.
                    if (System.IO.File.Exists(name))
                    {
                        System.IO.File.Delete(name);
                    }
                }
                // Success is reported even when the folder held no PDFs and nothing was deleted.
                _objres.status = "Success";
                _objres.errorMessage = "sale flyer file deleted!";
            }
            catch (Exception ex)
            {
                // The user id is logged as an empty string because this action never reads the
                // session.
                CommonMethods.ErrorLogEntryPanel("DeleteSaleFlyer", "DeleteSaleFlyer", ex.Message.ToString(), "", "0", "Admin Panel Side");
                _objres.status = "Error";
                _objres.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objres);
        }
    }
}
