/*
 * Serves a store panel's delivery-staff records and store settings through MVC actions.
 * Delivery-staff actions call CheckSessionValue first. They then either run an update directly
 * against MySQL through the shared _sqlConn/_sqlCmd fields and _ConStr, or build a
 * StoreDeliveryBoyDetails from posted form fields and uploaded images and hand it to
 * DbDeliveryBoy. Those JSON actions reply with a ResponseConform carrying "TimeOut", "Success" or
 * "Failed", or whatever the DbDeliveryBoy call returned. Settings actions read and save through
 * StoreSettingDetailsNew, keyed by the session's StoreID, and log through
 * CommonMethods.ErrorLogEntry before rethrowing any exception.
 */
using Allarel.Filters;
using Allarel.Models;
using MySql.Data.MySqlClient;
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// strFID picks the column to write: 1 writes IsActive and 2 writes IsAproved, each set to
        /// strstsID for the row matching strID and the session store. Any other strFID skips both
        /// branches, so the reply carries the ResponseConform exactly as its constructor left it.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveDeliveryBoy(int strID, int strstsID, int strFID)
        {
            var response = new ResponseConform();
            // Holds only the error-log return value; it is never sent back to the caller.
            int result = 0;
            try
            {
                // A return of 0 is treated as an expired session, and no database work happens in
                // that case.
                int check = CheckSessionValue();
                if (check == 0)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    if (strFID == 1)
                    {
                        // The session StoreID is part of the WHERE clause, so a DeliveryBoyID
                        // belonging to another store matches nothing. For example, strID=7,
                        // strstsID=0 and session store 12 produce "Update tbl_deliveryboy_detail
                        // set IsActive=0 where DeliveryBoyID=7 and StoreID=12".
                        string query = "Update tbl_deliveryboy_detail set IsActive=" + strstsID + " where DeliveryBoyID=" + strID + " and StoreID=" + Convert.ToInt64(Session["StoreID"]);
                        // The connection and command are stored in controller fields rather than
                        // locals, so they are shared with any other code in this class that uses
                        // them.
                        _sqlConn = new MySqlConnection(_ConStr);
                        _sqlConn.Open();
                        _sqlCmd = new MySqlCommand(query, _sqlConn);
                        _sqlCmd.ExecuteNonQuery();
                        _sqlConn.Close();
                        // The row count from ExecuteNonQuery is not inspected, so an update that
                        // matches zero rows still reports Success.
                        response.status = "Success";
                        response.errorMessage = "Record Saved Successfully.";
                    }
                    else if (strFID == 2)
                    {
                        // Same statement shape as the IsActive branch, but it writes the approval
                        // column instead.
                        string query = "Update tbl_deliveryboy_detail set IsAproved=" + strstsID + " where DeliveryBoyID=" + strID + " and StoreID=" + Convert.ToInt64(Session["StoreID"]);
                        _sqlConn = new MySqlConnection(_ConStr);
                        _sqlConn.Open();
                        _sqlCmd = new MySqlCommand(query, _sqlConn);
                        _sqlCmd.ExecuteNonQuery();
                        _sqlConn.Close();
                        response.status = "Success";
                        response.errorMessage = "Record Saved Successfully.";
                    }
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(HttpContext.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Session["StoreID"]);
                result = CommonMethods.ErrorLogEntry("StoreController ", "ActiveDeactiveDeliveryBoy", ex.Message, UserId, StoreID, "Panel Side");
                // The action returns JSON rather than a view, so this ViewBag value is not
                // rendered; only the response fields below reach the client.
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                response.status = "Failed";
                response.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Reads the multipart form into a model and stores any profile and KYC images on disk. It
        /// then passes the model to DbDeliveryBoy.UpdateDeliveryBoy, whose ResponseConform becomes
        /// the reply unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult Edit()
        {
            var response = new ResponseConform();
            var model = new StoreDeliveryBoyDetails();
            var res = new DbDeliveryBoy();

            try
            {
                int check = CheckSessionValue();
                if (check == 0)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {

                    model.FirstName = Request.Form["fname"];
                    model.LastName = Request.Form["lname"];
                    model.Address = Request.Form["address"];
                    model.City = Request.Form["city"];
                    model.State = Request.Form["state"];
                    model.Email = Request.Form["email"];
                    model.PhoneNo = Request.Form["phone"];
                    model.PaymentTermID = Request.Form["payt"];
                    string avatarName = "";
                    string savedFileName = "";
                    // The record key arrives as a form string and is passed to the update without
                    // being parsed here.
                    model.DeliveryBoyID = Request.Form["DeliveryBoyID"];
                    ///User Profile KYC Image
                    HttpPostedFileBase uploadImageData = Request.Files["ProfileimgUpload"];
                    // With no file under this key the path is set to empty. If a file is posted
                    // but rejected by extension, or skipped because its name already exists,
                    // ProfileImagePath is never assigned and keeps whatever value the model starts
                    // with.
                    if (uploadImageData != null)
                    {
                        string fileExtension = System.IO.Path.GetExtension(uploadImageData.FileName);

                        // This is an exact string match on the extension, which includes the dot.
                        // So ".jpg" and ".JPG" pass, while a mixed-case ".Jpg" or a ".gif" is
                        // rejected silently, with no error in the reply.
                        if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                        {
                            // The stored name is the local time as fourteen digits, down to the
                            // second, plus the original extension. Two uploads to the same folder
                            // in the same second with the same extension get the same name.
                            var now = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            avatarName = now + fileExtension;
                            savedFileName = Server.MapPath("~/Images/DeliveryBoyProfile/") + avatarName;
                            // When the name is already taken, the upload is not saved and the
                            // model path stays unassigned, so the update proceeds without this
                            // image.
                            if (!System.IO.File.Exists(savedFileName))
                            {
                                uploadImageData.SaveAs(savedFileName);
                                FileInfo fileinfo = new FileInfo(savedFileName);
                                model.ProfileImagePath = avatarName;
                            }
                        }
                    }
                    else
                        model.ProfileImagePath = string.Empty;
                    ////End User Profile KYC Image 
                    /// User KYC Image
                    HttpPostedFileBase uploadKYCImageData = Request.Files["KYCimgUpload"];
                    // Handled the same way as the profile image but saved to the KYC folder. A
                    // profile and a KYC image from one request can therefore share a timestamp
                    // without colliding.
                    if (uploadKYCImageData != null)
                    {
                        string fileExtension = System.IO.Path.GetExtension(uploadKYCImageData.FileName);

                        if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                        {
                            var now = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            avatarName = now + fileExtension;
                            savedFileName = Server.MapPath("~/Images/DeliveryBoyKYC/") + avatarName;
                            if (!System.IO.File.Exists(savedFileName))
                            {
                                uploadKYCImageData.SaveAs(savedFileName);
                                FileInfo fileinfo = new FileInfo(savedFileName);
                                model.KYCImagePath = avatarName;
                            }
                        }
                    }
                    else
                        model.KYCImagePath = string.Empty;
                    ////Start Update Entry in the db
                    response = res.UpdateDeliveryBoy(model);
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(HttpContext.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Session["StoreID"]);
                int result = CommonMethods.ErrorLogEntry("StoreController ", "Edit", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // Replaces any response already returned by UpdateDeliveryBoy, so the client sees
                // only the generic failure.
                response.status = "Failed";
                response.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// strRowID is converted before the try block. A non-numeric value therefore throws out of
        /// the action unlogged and with no JSON reply, while a null string converts to 0.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteItem(string strRowID)
        {
            var response = new ResponseConform();
            long rowId = Convert.ToInt32(strRowID);
            int result = 0;
            try
            {

                int check = CheckSessionValue();
                if (check == 0)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    DbDeliveryBoy res = new DbDeliveryBoy();
                    // The delete result from DbDeliveryBoy is returned as is; this action adds no
                    // store or ownership check of its own.
                    response = res.DeleteDeliveryBoy(rowId);
                }

            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(HttpContext.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Session["StoreID"]);
                result = CommonMethods.ErrorLogEntry("StoreController ", "DeleteItem", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                response.status = "Failed";
                response.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Parses the form and saves images exactly as Edit does, but inserts through
        /// SaveDeliveryBoyDetails.
        /// </summary>
        [HttpPost]
        public JsonResult Create()
        {

            var model = new StoreDeliveryBoyDetails();
            var response = new ResponseConform();
            var res = new DbDeliveryBoy();
            var result = 0;
            try
            {
                int check = CheckSessionValue();
                if (check == 0)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    model.FirstName = Request.Form["fname"];
                    model.LastName = Request.Form["lname"];
                    model.Address = Request.Form["address"];
                    model.City = Request.Form["city"];
                    model.State = Request.Form["state"];
                    model.Email = Request.Form["email"];
                    model.PhoneNo = Request.Form["phone"];
                    model.PaymentTermID = Request.Form["payt"];
                    string avatarName = "";
                    string savedFileName = "";
                    model.DeliveryBoyID = Request.Form["DeliveryBoyID"];
                    ///User Profile KYC Image
                    HttpPostedFileBase uploadImageData = Request.Files["ProfileimgUpload"];
                    if (uploadImageData != null)
                    {
                        string fileExtension = System.IO.Path.GetExtension(uploadImageData.FileName);

                        if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                        {
                            var now = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            avatarName = now + fileExtension;
                            savedFileName = Server.MapPath("~/Images/DeliveryBoyProfile/") + avatarName;
                            if (!System.IO.File.Exists(savedFileName))
                            {
                                uploadImageData.SaveAs(savedFileName);
                                FileInfo fileinfo = new FileInfo(savedFileName);
                                model.ProfileImagePath = avatarName;
                            }
                        }
                    }
                    else
                        model.ProfileImagePath = string.Empty;
                    ////End User Profile KYC Image 
                    /// User KYC Image
                    HttpPostedFileBase uploadKYCImageData = Request.Files["KYCimgUpload"];
                    if (uploadKYCImageData != null)
                    {
                        string fileExtension = System.IO.Path.GetExtension(uploadKYCImageData.FileName);

                        if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                        {
                            var now = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            avatarName = now + fileExtension;
                            savedFileName = Server.MapPath("~/Images/DeliveryBoyKYC/") + avatarName;
                            if (!System.IO.File.Exists(savedFileName))
                            {
                                uploadKYCImageData.SaveAs(savedFileName);
                                FileInfo fileinfo = new FileInfo(savedFileName);
                                model.KYCImagePath = avatarName;
                            }
                        }
                    }
                    else
                        model.KYCImagePath = string.Empty;
                    ViewBag.msg = string.Empty;
                    // The insert runs only when DeliveryBoyID is null, "0" or empty. Any other
                    // value leaves the response unset, even though uploaded images have already
                    // been written to disk above.
                    if (model.DeliveryBoyID == null || model.DeliveryBoyID == "0" || model.DeliveryBoyID == "")
                        response = res.SaveDeliveryBoyDetails(model);

                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(HttpContext.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Session["StoreID"]);
                result = CommonMethods.ErrorLogEntry("StoreController ", "Create", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                response.status = "Failed";
                response.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// GET action for the settings page: it redirects to Home/Login on an expired session and
        /// otherwise renders the store's settings.
        /// </summary>
        [HttpGet]
        public ActionResult StoreSetting()
        {
            Models.StoreDetals.ReturnStoreSettingDetail _objStoreDetails = new Models.StoreDetals.ReturnStoreSettingDetail();
            try
            {
                int check = CheckSessionValue();
                if (check == 0)
                {
                    var returnConfirm = new ReturnConformation();
                    returnConfirm.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                else
                {
                    long storeid = 0;
                    // If the session holds no StoreID, storeid stays 0 and the settings lookup
                    // runs for store 0.
                    if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                    {
                        storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                    }
                    _objStoreDetails = new Models.StoreDetals.StoreSettingDetailsNew().GetStoreSetting(storeid);
                    return View(_objStoreDetails);
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(HttpContext.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Session["StoreID"]);
                int result = CommonMethods.ErrorLogEntry("StoreController ", "StoreSetting", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // Rethrowing after logging hands the failure to the MVC error pipeline instead of
                // returning a view.
                throw;
            }
        }

        /// <summary>
        /// Returns the "_StoreSettingPartial" view for the session store to a POST caller. Unlike
        /// the actions above, it does not call CheckSessionValue.
        /// </summary>
        [HttpPost]
        public PartialViewResult StoreSettingTable()
        {
            Models.StoreDetals.ReturnStoreSettingDetail _objStoreDetails = new Models.StoreDetals.ReturnStoreSettingDetail();
            // Read outside the try, so the catch can log them; a missing session value converts to
            // 0.
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {

                // storeid is converted to unsigned here. A negative value throws
                // OverflowException, which is caught, logged and rethrown.
                _objStoreDetails = new Models.StoreDetals.StoreSettingDetailsNew().GetStoreSetting(Convert.ToUInt32(storeid));
                return PartialView("_StoreSettingPartial", _objStoreDetails);
            }
            catch (Exception ex)
            {
                int result = CommonMethods.ErrorLogEntry("StoreController ", "StoreSettingTable", ex.Message, Convert.ToString(userid), Convert.ToString(storeid), "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }

        /// <summary>
        /// Normalises the bound settings model, saves it, and replies with the integer 0 on
        /// success. It has no session check, and any outcome of the save itself is not passed back.
        /// </summary>
        [HttpPost]
        public JsonResult CreateStoreSetting(Models.StoreDetals.ReturnStoreSettingDetail _objInput)
        {

            int result = 0;
            try
            {

                // A null or empty StoreDetailsID is replaced with "0" before saving.
                if (_objInput.StoreDetailsID == string.Empty || _objInput.StoreDetailsID == null)
                {
                    _objInput.StoreDetailsID = "0";
                }
                // Each flag is forced to "1" or "0": only the exact string "1" stays "1". Any
                // other value, including null, "true" or "on", becomes "0".
                if (_objInput.iscodallowed == "1")
                {
                    _objInput.iscodallowed = "1";
                }
                else
                {
                    _objInput.iscodallowed = "0";
                }
                if (_objInput.isCoupenallowed == "1")
                {
                    _objInput.isCoupenallowed = "1";
                }
                else
                {
                    _objInput.isCoupenallowed = "0";
                }
                if (_objInput.isVertualllowed == "1")
                {
                    _objInput.isVertualllowed = "1";
                }
                else
                {
                    _objInput.isVertualllowed = "0";
                }
                new Models.StoreDetals.StoreSettingDetailsNew().SaveUpdateStoreSettingDetils(_objInput);
                // result is still 0 at this point, so callers cannot tell an insert from an update
                // or learn anything from the save.
                return Json(result);
            }
            catch (Exception ex)
            {
                // Session ids are read only inside the catch, solely to label the error-log entry.
                int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
                int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
                result = CommonMethods.ErrorLogEntry("StoreController ", "CreateStoreSetting", ex.Message, Convert.ToString(userid), Convert.ToString(storeid), "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }

        }
    }
}
