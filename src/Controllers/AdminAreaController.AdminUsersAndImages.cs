/*
 * Admin-panel actions for deleting product rows, viewing inventory update history, managing admin
 * users and their profile images, editing menu rights, and uploading product images keyed by UPC.
 * Page actions redirect to home/Login when the admin session is missing, while several JSON
 * actions report a session-timeout status instead. Each action builds its data-layer object
 * (DbActionProduct, AdminUserDetails, DBUserRights, AdminProductDetails, AdminStoreDetails),
 * delegates the work, and returns the result as JSON or a partial view. Most errors are logged
 * through CommonMethods and then either turned into a "Failed"/"Error" status or rethrown.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Net.Mail;
using Nexmo.Api;
using Allarel.Filters;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Globalization;
using System.Web.Security;
namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        #region Table new item methods
        /// <summary>
        /// Removes products matching the given ids, category, brand and size, plus an optional UPC
        /// that defaults to empty, and always answers with a ResponseConform in JSON.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteNewItemFromTable(string ids, int cat, int brand, string size,String upc="")
        {
            ResponseConform DDBL_Response = new ResponseConform();
            DbActionProduct DDAL_Response = new DbActionProduct();
            int Insertlog_result = 0;
            try
            {
                bool checkSession = CheckSessionValue();
                // With an expired session no delete is attempted and the client gets status
                // "TimeOut" with the shared expiry message.
                if (checkSession == false)
                {
                    DDBL_Response.status = "TimeOut";
                    DDBL_Response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The data-layer response replaces the local object outright, so its status
                    // and message are what the client sees.
                    DDBL_Response = DDAL_Response.DeleteProduct(ids, cat, brand, size,upc);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and mapped to status "Failed", so the caller gets JSON
                // rather than an error page.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteProduct", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                DDBL_Response.status = "Failed";
                DDBL_Response.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(DDBL_Response);
        }
        #endregion
        #region InventoryUpdateInfo
        /// <summary>
        /// For store update/Delete/Add stock and other info
        /// </summary>
        /// <returns></returns>
        public ActionResult InventoryUpdateInfo()
        {
            try
            {
                // This action reads the AdminUserId session key directly instead of calling
                // CheckSessionValue; a missing key sends the browser to the login page.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] == null)
                {
                    return RedirectToAction("Login", "home");
                }
                else
                {
                    return View();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea", "InventoryUpdateInfo", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                // After logging, the exception is rethrown with its stack trace kept, so the
                // framework's error handling produces the response.
                throw;
            }
        }

        [HttpPost]
        public PartialViewResult InventoryUpdateInfoData(string FromDateId,string ToDateId)
        {
            List<_InventoryUpdateInfo> _objResult = new List<_InventoryUpdateInfo>();
            AdminStoreDetails _obActdetailAdmin = new AdminStoreDetails();
            try
            {
                DateTime dateNow = DateTime.Today;
                DbOrderDetails dba_liquordetails = new DbOrderDetails();
                // Because && binds tighter than ||, this branch runs only when both dates are "0"
                // or both are null; a mix such as "0" with a real date falls to the else branch.
                if(FromDateId =="0"&& ToDateId=="0"|| FromDateId ==null && ToDateId == null)
                {
                    DateTime fnlFromDate = DateTime.Now.Date;
                    // The default window is today and the date seven days earlier, passed as the
                    // first and second arguments in that order.
                    DateTime fnlToDate = DateTime.Now.Date.AddDays(-7);
                    _objResult = _obActdetailAdmin.GetUpdateDetailReocrd(fnlFromDate, fnlToDate);
                }
                else
                {

                    // Dates are parsed with Convert.ToDateTime under the server culture; a null
                    // string becomes DateTime.MinValue, while an unparsable value such as "0"
                    // throws and lands in the catch, which rethrows.
                    _objResult = _obActdetailAdmin.GetUpdateDetailReocrd(Convert.ToDateTime(FromDateId), Convert.ToDateTime(ToDateId));
                }

                return PartialView("_InventoryUpdateInfoData", _objResult);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea", "InventoryUpdateInfoData", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }



        #endregion

        #region Admin list
        [HttpGet]
        public ActionResult AdminUser()
        {

            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {

                // The state dropdown is built from StateDropdown items, using their Value and Text
                // properties for the option value and label.
                ViewBag.State = new SelectList(StateDropdown(), "Value", "Text");
                return View("AdminUser");
            }

            else
            {
                return RedirectToAction("Login", "home");
            }

        }
        #region Get admin list
        [HttpPost]
        public PartialViewResult AdminUserTable()
        {
            DbStoreUser _objdb = new DbStoreUser();
            AdminUserDetails AdminUser = new AdminUserDetails();
            List<StoreUserDetails> _objResult = new List<StoreUserDetails>();
            try
            {
                // The partial gets the same state list as the full page, so forms inside the table
                // can render their dropdowns.
                ViewBag.State = new SelectList(StateDropdown(), "Value", "Text");
                _objResult = AdminUser.GetAdminUserList();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
            }

            // If loading fails, the partial still renders, but with an empty list.
            return PartialView("_AdminUserTable", _objResult);
        }
        #endregion
        #region Status/Active/deactive
        [HttpPost]
        public JsonResult ActiveDeactiveAdminUser(int strID, int strstsID, int strFID)
        {
            ResponseConform _ob_response = new ResponseConform();
            AdminUserDetails AdminUser = new AdminUserDetails();
            int Insertlog_result = 0;
            try
            {

                // All three integers are passed through unchanged; how they select the user and
                // the new status is decided in AdminUserDetails.
                _ob_response = AdminUser.ActiveDeactiveAdminUser(strID, strstsID, strFID);
            }
            catch (Exception ex)
            {
                Insertlog_result = CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _ob_response.status = "Failed";
                _ob_response.errorMessage = "Oppss Something Is Going Wrong.";
            }
            // Errors are logged and reported as status "Failed" so the client always gets a
            // ResponseConform.
            return Json(_ob_response, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Delete admin user

        [HttpPost]
        public JsonResult DeleteAdminUser(string strRowID)
        {
            ResponseConform _objreturn = new ResponseConform();
            // The conversion sits outside the try, so a non-numeric id throws out of the action
            // instead of producing a "Failed" response; a null id converts to 0.
            long storeID = Convert.ToInt32(strRowID);
            int Insertlog_result = 0;
            try
            {
                AdminUserDetails AdminUser = new AdminUserDetails();
                // Deletion is done entirely by AdminUserDetails.DeleteUser, and its response is
                // returned as is.
                _objreturn = AdminUser.DeleteUser(storeID);
            }
            catch (Exception ex)
            {
                Insertlog_result = CommonMethods.ErrorLogEntry("AdminArea ", "DeleteItem", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_objreturn, JsonRequestBehavior.AllowGet);

        }
        #endregion
        #region Create admin users
        [HttpPost]
        public JsonResult CreateAdminUser()
        {
            StoreUserDetails _ob_CreateUser = new StoreUserDetails();
            ResponseConform _objreturn = new ResponseConform();
            AdminUserDetails AdminUser = new AdminUserDetails();
            try
            {
                // User fields are read by name from the posted form, so the client must send
                // fname, lname, address, city, state, password, email and phone; a missing field
                // leaves the property null.
                _ob_CreateUser.FirstName = Request.Form["fname"];
                _ob_CreateUser.LastName = Request.Form["lname"];
                _ob_CreateUser.Address = Request.Form["address"];
                _ob_CreateUser.City = Request.Form["city"];
                _ob_CreateUser.State = Request.Form["state"];
                _ob_CreateUser.Password = Request.Form["password"];
                _ob_CreateUser.EmailID = Request.Form["email"];
                _ob_CreateUser.PhoneNo = Request.Form["phone"];

                var newFileName = "";
                var newfile = "";
                _ob_CreateUser.UserID = Request.Form["UserID"];
                // The profile image is optional; with no file under ProfileimgUpload the stored
                // image path is set to empty.
                HttpPostedFileBase _FileupLoad = Request.Files["ProfileimgUpload"];
                if (_FileupLoad != null)
                {
                    string subext = System.IO.Path.GetExtension(_FileupLoad.FileName);
                    // Only these six exact extension spellings are accepted; any other, including
                    // mixed case such as ".Jpg", saves nothing and leaves ProfileImagePath unset.
                    if (subext == ".jpg" || subext == ".JPG" || subext == ".jpeg" || subext == ".JPEG" || subext == ".png" || subext == ".PNG")
                    {
                        // The new name is a 14-digit timestamp to the second plus the original
                        // extension, such as a 14-digit value followed by ".png".
                        string date = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        newFileName = date + subext;
                        newfile = Server.MapPath("~/Images/AdminUserProfile/") + newFileName;
                        // If a file with that name already exists, for example from another upload
                        // in the same second, nothing is saved and ProfileImagePath stays unset.
                        if (!System.IO.File.Exists(newfile))
                        {
                            _FileupLoad.SaveAs(newfile);
                            string fName = Path.GetFileName(newfile);
                            _ob_CreateUser.ProfileImagePath = newFileName;
                        }
                    }
                }
                else
                {
                    _ob_CreateUser.ProfileImagePath = string.Empty;
                }

                ViewBag.msg = string.Empty;
                // The user record is saved whether or not an image was stored; SaveAdminUserDetail
                // decides success or failure.
                _objreturn = AdminUser.SaveAdminUserDetail(_ob_CreateUser);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_objreturn, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #endregion
        #region GetMenu


        [HttpPost]
        public JsonResult GetAllMenu(string type)
        {
            GetUserRightsResponse _ibObjResult = new GetUserRightsResponse();
            DBUserRights _objdb = new DBUserRights();
            // The menu type is passed straight to DBUserRights.GetAllMenu, and its rights response
            // is serialized unchanged.
            _ibObjResult = _objdb.GetAllMenu(type);
            return Json(_ibObjResult);
        }
        #endregion
        #region update rights
        [HttpPost]
        public JsonResult UpdateRights(List<UserRights> ListUserRights)
        {
            DBUserRights _objdb = new DBUserRights();
            GetUserRightsResponse _ibObjResult = new GetUserRightsResponse();
            // The rights list is saved under the fixed role label "Admin"; the store-admin variant
            // below uses "StoreAdmin".
            _ibObjResult = _objdb.UpdateRights(ListUserRights, "Admin");
            return Json(_ibObjResult);
        }
        [HttpPost]
        public JsonResult UpdateStoreAdminRights(List<UserRights> ListUserRights)
        {
            DBUserRights _objdb = new DBUserRights();
            GetUserRightsResponse _ibObjResult = new GetUserRightsResponse();
            // Same flow as UpdateRights, but it calls UpdateStoreAdminRights with the "StoreAdmin"
            // label.
            _ibObjResult = _objdb.UpdateStoreAdminRights(ListUserRights, "StoreAdmin");
            return Json(_ibObjResult);
        }
        [HttpPost]
        public JsonResult StoreRegisterationComplete(int storeid)
        {
            DBUserRights _objdb = new DBUserRights();
            GetRegDetails _ibObjResult = new GetRegDetails();
            // Looks up registration details for the store id and returns them as JSON.
            _ibObjResult = _objdb.GetREgisterationdetil(storeid);
            return Json(_ibObjResult);
        }
        #endregion
        #region Update pending image

        /// <summary>
        /// Output : UploadProductImage
        /// </summary>
        [HttpGet]
        public ActionResult UploadProductImage()
        {
            try
            {
                // The session key is checked directly; a missing AdminUserId redirects to the
                // login page.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] == null)
                {
                    return RedirectToAction("Login", "home");
                }
                else
                {
                    return View();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductMove", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Input : _objinput as _AdminUploadImage
        /// Output : JsonResult
        /// </summary>
        [HttpPost]
        public JsonResult GetProductImage(_AdminUploadImage _objinput)
        {

            AdminProductDetails _objDbAction = new AdminProductDetails();
            List<_AdminUploadImage> _objResult = new List<_AdminUploadImage>();
            _AdminUploadImage imgUpd = new _AdminUploadImage();
            int Insertlog_result = 0;
            try
            {
                // The posted _AdminUploadImage acts as the search filter for GetUploadImageList.
                _objResult = _objDbAction.GetUploadImageList(_objinput);

            }
            catch (Exception ex)
            {
                // On failure the error is logged and an empty list is returned, because only
                // _objResult is serialized.
                Insertlog_result = CommonMethods.ErrorLogEntry("AdminArea ", "DeleteItem", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                imgUpd.Status = "Failed";
                imgUpd.errormessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_objResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Input : upcCode
        /// Output : JsonResult
        /// </summary>
        [HttpPost]
        public JsonResult UploadFileToServer(string upcCode)
        {
            _AdminUploadImage imgObj = new _AdminUploadImage();
            System.Collections.Generic.List<_AdminUploadImage> list = new List<_AdminUploadImage>();
            AdminProductDetails _objAdminproductdetail = new AdminProductDetails();
            HttpPostedFileBase file = null;
            Response<_AdminUploadImage> Response = new Response<_AdminUploadImage>();
            // The session check runs before the try, so the expired-session response carries
            // Constant.sessionExpired rather than a file result.
            bool checkSession = CheckSessionValue();
            if (checkSession == false)
            {
                Response.status = Constant.sessionExpired;
                Response.errorMessage = Constant._sessionExpiredMessage;
            }
            else
            {
                // Only the first uploaded file is used; any further files in the request are
                // ignored.
                if (Request.Files.Count > 0)
                {
                    HttpFileCollectionBase files = Request.Files;
                    file = Request.Files[0];
                }
                string newfile = "";
                string newFileName = "";
                if (file != null)
                {
                    try
                    {
                        
                        string subext = System.IO.Path.GetExtension(file.FileName);
                        
                        // Other extensions skip the save and leave the response status unset, so
                        // the client gets neither "Success" nor an error message.
                        if (subext == ".jpg" || subext == ".JPG" || subext == ".jpeg" || subext == ".JPEG" || subext == ".png" || subext == ".PNG")
                        {
                            newfile = Server.MapPath("~/Images/Product/");
                            newFileName = upcCode + subext;
                            // Replacing the whole original name yields just the UPC plus the
                            // uploaded extension, e.g. UPC "012345" with "photo.PNG" becomes
                            // "012345.PNG".
                            newfile = newfile + System.IO.Path.GetFileName(file.FileName.Replace(file.FileName, newFileName));
                            // An existing image for the same UPC and extension is deleted first,
                            // so a new upload replaces it.
                            if (System.IO.File.Exists(newfile))
                                System.IO.File.Delete(newfile);
                            file.SaveAs(newfile);

                            // Only the file name is stored, not the full server path, together
                            // with the UPC that links the image to the product.
                            imgObj.ImagePath = newFileName;
                            imgObj.Upc_Code = Convert.ToString(upcCode);
                            Response._objReturn = _objAdminproductdetail.UpdateImage(imgObj);
                            // "Success" is set after UpdateImage returns; its own outcome is
                            // carried separately in _objReturn.
                            Response.status = "Success";
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure during save or update is reported as "Error"; a file written
                        // before the failure stays on disk.
                        Response.status = "Error";
                        Response.errorMessage = "Something Went Wrong";
                    }
                }
                else
                {
                    // Reached when the request carries no files at all.
                    Response.status = "Failed";
                    Response.errorMessage = "No File Selected";
                }
            }
            return Json(Response);
        }

        [HttpPost]
        public JsonResult GetUpcInStore(string upc)
        {
            Response<mStoreMaster> Response = new Response<mStoreMaster>();
            AdminProductDetails productadmin = new AdminProductDetails();
            try
            {
                // An expired session returns the shared expiry status and message without querying
                // stores.
                if (!CheckSessionValue())
                {
                    Response.status = Constant.sessionExpired;
                    Response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The response from GetUpcUsedInStore replaces the local one, so its status
                    // and data are what the client sees.
                    Response = productadmin.GetUpcUsedInStore(upc);
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are not logged; they only set status "Error" with a generic
                // message.
                Response.status = "Error";
                Response.errorMessage = "Something Went Wrong";
            }
            return Json(Response);
        }

        public ActionResult UploadPendingProductImages()
        {
            try
            {
                // Unlike UploadProductImage, this page uses CheckSessionValue to decide whether to
                // redirect to the login page.
                if (!CheckSessionValue())
                {
                    return RedirectToAction("Login", "home");
                }
                else
                {
                    return View();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductMove", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        #endregion
    }
}
