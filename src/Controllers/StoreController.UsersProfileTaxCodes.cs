/*
 * MVC actions for the store admin area: creating store users with an optional profile image,
 * reading and updating menu rights, showing and updating the user and store profile, changing a
 * password, and managing tax codes. Each action builds a database helper object, hands it request
 * or session data, and returns its result as JSON, a partial view or a full view. The session
 * values "UserId" and "StoreID" are the shared state: profile actions read them as their keys, and
 * catch blocks pass them to the error log. Full-page GET actions check CheckSessionValue first and
 * redirect to Home/Login when it returns 0, while the tax-code JSON actions report a "TimeOut"
 * status instead. Caught exceptions are logged through CommonMethods and turned into a generic
 * "Something went wrong" response rather than being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using System.Globalization;
using Allarel.Filters;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// type:Post
        /// Method for add alter store user
        /// </summary>
        [HttpPost]
        public JsonResult CreateUser()
        {
            // The response starts as a fresh ResponseConform, so whatever status SaveUserDetails
            // or the catch block sets is what the client receives as JSON.
            StoreUserDetails _objStoreUserDetails = new StoreUserDetails();
            ResponseConform responseconform = new ResponseConform();
            DbStoreUser objDbStoreUser = new DbStoreUser();
            try
            {
                // The fields are read by name from the posted form, so these keys must match the
                // client's form field names exactly; a missing key leaves the property null.
                _objStoreUserDetails.FirstName = Request.Form["fname"];
                _objStoreUserDetails.LastName = Request.Form["lname"];
                _objStoreUserDetails.Address = Request.Form["address"];
                _objStoreUserDetails.City = Request.Form["city"];
                _objStoreUserDetails.State = Request.Form["state"];
                _objStoreUserDetails.Password = Request.Form["password"];
                _objStoreUserDetails.EmailID = Request.Form["email"];
                _objStoreUserDetails.PhoneNo = Request.Form["phone"];
                string filename = "";
                string path = "";
                // UserID is passed straight through from the form, and SaveUserDetails receives it
                // as given.
                _objStoreUserDetails.UserID = Request.Form["UserID"];
                // The image comes from the multipart file field "ProfileimgUpload"; when no such
                // field is posted the profile image path is set to an empty string.
                HttpPostedFileBase file = Request.Files["ProfileimgUpload"];
                if (file != null)
                {
                    var DataExt = System.IO.Path.GetExtension(file.FileName);
                    // The extension test is case-sensitive against six exact spellings, so
                    // "photo.PNG" passes but "photo.Jpg" or a ".gif" file is not saved. In those
                    // cases ProfileImagePath is never assigned and keeps the model's default.
                    if (DataExt == ".jpg" || DataExt == ".JPG" || DataExt == ".jpeg" || DataExt == ".JPEG" || DataExt == ".png" || DataExt == ".PNG")
                    {
                        // The stored name is built from the current local time to the second plus
                        // the original extension, with its case kept. An upload of "photo.PNG" is
                        // therefore stored as the 14-digit timestamp followed by ".PNG", under
                        // ~/Images/StoreUserProfile/.
                        string datefilename = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        filename = datefilename + DataExt;
                        path = Server.MapPath("~/Images/StoreUserProfile/") + filename; ;
                        // Two uploads with the same extension in the same second map to the same
                        // path. The second one is then not saved, and its ProfileImagePath stays
                        // unset.
                        if (!System.IO.File.Exists(path))
                        {
                            file.SaveAs(path);
                            String attachementFilePath = System.IO.Path.GetFileName(path);
                            _objStoreUserDetails.ProfileImagePath = filename;
                        }
                    }
                }
                else
                    _objStoreUserDetails.ProfileImagePath = string.Empty;

                ViewBag.msg = string.Empty;
                // SaveUserDetails receives the filled model, including the image file name only,
                // not the full server path, and its ResponseConform is returned as is.
                responseconform = objDbStoreUser.SaveUserDetails(_objStoreUserDetails);
            }
            catch (Exception ex)
            {
                // Session values are converted with Convert.ToString, which gives an empty string
                // rather than throwing when the session has expired, so logging still works.
                string userid = Convert.ToString(HttpContext.Session["UserId"]);
                string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                Allarel.Models.CommonMethods.ErrorLogEntryPanel("StoreController ", "CreateUser", ex.Message, userid, storeID, "store admin Side");

                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                responseconform.status = "Failed";
                responseconform.errorMessage = "Something went wrong, Please try again !!";
            }

            // AllowGet lets the JsonResult serialize even if the request arrives as GET, although
            // the action is marked HttpPost.
            return Json(responseconform, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Method for get user menu
        /// </summary>
        /// <param name="userid">Pass logged in userid</param>
        [HttpPost]
        public JsonResult GetAllMenu(string userid)
        {
            GetUserRightsResponse returnRightsResponse = new GetUserRightsResponse();
            DBUserRights dbrights = new DBUserRights();
            // The menu list is always fetched for the "Store" scope; the userid argument is not
            // passed on.
            returnRightsResponse = dbrights.GetAllMenu("Store");
            return Json(returnRightsResponse);
        }
        /// <summary>
        /// Method for update the user Rights
        /// </summary>
        /// <param name="ListUserRights">Accept list of user Id ,Menu Id and Rights Id</param>
        [HttpPost]
        public JsonResult UpdateRights(List<UserRights> ListUserRights)
        {
            DBUserRights dbrights = new DBUserRights();
            GetUserRightsResponse returnRightsResponse = new GetUserRightsResponse();
            // The whole posted list is forwarded in one call with the "Store" scope, and the
            // helper's response is returned unchanged with no local error handling.
            returnRightsResponse = dbrights.UpdateRights(ListUserRights, "Store");
            return Json(returnRightsResponse);
        }
        /// <summary>
        /// Full profile page: shows the logged-in user's details and the store's details together
        /// in one StoreProfileDetail model.
        /// </summary>
        [HttpGet]
        public ActionResult StoreProfile()
        {
            int sessionStatus = CheckSessionValue();
            // These conversions run before the session check; Convert.ToInt32 turns a missing
            // session value into 0 rather than throwing.
            int userid = Convert.ToInt32(HttpContext.Session["UserId"]);
            int storeID = Convert.ToInt32(HttpContext.Session["StoreID"]);
            if (sessionStatus == 0)
            {
                ReturnConformation returnConform = new ReturnConformation();
                returnConform.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                DbActionCreateUsers _objDbCreateuser = new DbActionCreateUsers();
                StoreProfileDetail _objStoreProfileDetail = new StoreProfileDetail();
                try
                {
                    // The state dropdown is built from StateList items through their Value and
                    // Text properties and placed in ViewBag for the view.
                    ViewBag.State = new SelectList(_Objcommonmethod.StateList(), "Value", "Text");
                    _objStoreProfileDetail.StoreUserDetail = _objDbCreateuser.GetUserDetails(userid);
                    _objStoreProfileDetail.StoreDetail = _objDbCreateuser.GetStoreDetailsProfile(storeID);


                }
                catch (Exception ex)
                {
                    CommonMethods.ErrorLogEntryPanel("StoreControll", "StoreProfile", ex.Message, Convert.ToString(userid), Convert.ToString(storeID), "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }

                // The view is returned even after an exception, so it may receive a model with one
                // or both sections left as created.
                return View(_objStoreProfileDetail);
            }
        }
        //Function for Get Profile Deatil
        [HttpPost]
        public PartialViewResult StoreProfiletable()
        {
            DbActionCreateUsers _objDbCreateuser = new DbActionCreateUsers();
            UpateStoreUserProfile _objuserdetail = new UpateStoreUserProfile();
            string userid = Convert.ToString(HttpContext.Session["UserId"]);
            string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
            try
            {
                // The user id in session is stored as an object and converted to a string and back
                // to an int; a missing value becomes 0 before the lookup.
                _objuserdetail = _objDbCreateuser.GetUserDetails(Convert.ToInt32(userid));
            }
            catch (Exception ex)
            {
                int errorStatus = CommonMethods.ErrorLogEntry("StoreControll", "StoreProfiletable", ex.Message, userid, storeID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            // On failure the partial still renders, using the empty UpateStoreUserProfile created
            // above.
            return PartialView("_StoreUserProfilePartial", _objuserdetail);
        }
        //Function for Get Profile Deatil
        [HttpPost]
        public PartialViewResult StoreDetailsProfile()
        {
            DbActionCreateUsers _objDbCreateuser = new DbActionCreateUsers();
            UpateStoreDetailProfile _objuserdetail = new UpateStoreDetailProfile();
            try
            {
                // The lookup key is the store id from session, not the user id.
                int UserID = Convert.ToInt32(HttpContext.Session["StoreID"]);
                _objuserdetail = _objDbCreateuser.GetStoreDetailsProfile(Convert.ToInt32(UserID));
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(HttpContext.Session["UserId"]);
                string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                int errorStatus = CommonMethods.ErrorLogEntry("StoreControll", "StoreProfiletable", ex.Message, userid, storeID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            // As with the user partial, an exception yields the empty UpateStoreDetailProfile
            // rather than an error result.
            return PartialView("_StoreDetailsProfile", _objuserdetail);
        }
        //Function for Update Store Profile
        [HttpPost]
        public JsonResult updatestoreProfile(UpateStoreUserProfile _objInput)
        {
            DbActionCreateUsers _objDbCreateUser = new DbActionCreateUsers();
            string modifiedby = string.Empty;
            ResponseConform responseconform = new ResponseConform();
            try
            {
                // The model is bound from the posted form by MVC, and the helper's ResponseConform
                // is returned as JSON as is.
                responseconform = _objDbCreateUser.UpdateUserDetail(_objInput);
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(HttpContext.Session["UserId"]);
                string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "updatestoreProfile", ex.Message, userid, storeID, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                responseconform.status = "Failed";
                responseconform.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(responseconform, JsonRequestBehavior.AllowGet);
        }
        //Function for Update Store Profile
        [HttpPost]
        public JsonResult updatestoreDetailProfile(UpateStoreDetailProfile _objInput)
        {
            DbActionCreateUsers _objDbCreateUser = new DbActionCreateUsers();
            string modifiedby = string.Empty;
            ResponseConform responseconform = new ResponseConform();
            try
            {
                // Same flow as updatestoreProfile, but it updates the store's own detail record
                // through UpateStoreDetailProfile.
                responseconform = _objDbCreateUser.UpdateStoreDetailProfile(_objInput);
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(HttpContext.Session["UserId"]);
                string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "updatestoreProfile", ex.Message, userid, storeID, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                responseconform.status = "Failed";
                responseconform.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(responseconform, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Page shell for the password change; the form itself comes from StoreUserpasswordtable.
        /// </summary>
        [HttpGet]
        public ActionResult Storechangepass()
        {
            int sessionStatus = CheckSessionValue();
            if (sessionStatus == 0)
            {
                ReturnConformation returnConform = new ReturnConformation();
                returnConform.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }

        }

        /// <summary>
        /// Function for storeuser password
        /// </summary>
        [HttpPost]
        public PartialViewResult StoreUserpasswordtable()
        {

            // Renders the password form partial with no model and no session check.
            return PartialView("_storeUserPasswordPartial");

        }


        /// <summary>
        /// Function For Change New Password
        /// </summary>
        [HttpPost]
        public JsonResult changepassword(AdminChangePassword _objInput)
        {
            string modifiedby = string.Empty;
            DbActionCreateUsers _objDbCrateUser = new DbActionCreateUsers();
            ReturnConformation returnConform = new ReturnConformation();
            try
            {
                // The posted AdminChangePassword model is passed unchanged, and the helper's
                // ReturnConformation (Status and ErrorMsg) becomes the JSON reply.
                returnConform = _objDbCrateUser.ChangePassWord(_objInput);
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(HttpContext.Session["UserId"]);
                string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                int errorStatus = CommonMethods.ErrorLogEntry("Store", "changePassword", ex.Message, userid, storeID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                returnConform.Status = "Failed";
                returnConform.ErrorMsg = "Something went wrong, Please try again !!";
            }

            return Json(returnConform);
        }

        /// <summary>
        /// Function For Store Tax Code page
        /// </summary>
        [HttpGet]
        public ActionResult TaxCode()
        {
            // Same session gate as the other page actions: 0 means no valid session, so the user
            // is sent to the login page.
            int sessionStatus = CheckSessionValue();
            if (sessionStatus == 0)
            {
                ReturnConformation returnConform = new ReturnConformation();
                returnConform.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }
        }
        /// <summary>
        /// Function For Get Tax Code List
        /// </summary>
        [HttpPost]
        public PartialViewResult TaxCodeTemp()
        {
            ReturnTaxCode returnTax = new ReturnTaxCode();
            DbTaxCodeDetail _objdbTax = new DbTaxCodeDetail();
            try
            {
                // Loads every tax code for the list partial; on error the same partial renders
                // with status "Error" so the view can show the message.
                returnTax = _objdbTax.TaxCodeList();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("TaxCodeTemp()", "TaxCodeTemp()", ex.Message, "0", "", "Store Admin Panel");
                returnTax.status = "Error"; returnTax.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_TaxCodePartial", returnTax);
        }
        /// <summary>
        /// Function For Get Tax List
        /// </summary>
        [HttpPost]
        public PartialViewResult TaxCodeTable(long id)
        {
            ReturnTaxCode returnTax = new ReturnTaxCode();
            mStoreMaster storedetail = new mStoreMaster();
            DbTaxCodeDetail _objdbTax = new DbTaxCodeDetail();
            try
            {
                // An id of 0 skips the lookup, and the partial renders an empty ReturnTaxCode,
                // which serves as a blank form for a new tax code.
                if (id != 0)
                    returnTax = _objdbTax.TaxCodeListByID(id);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("TaxCodeTable()", "TaxCodeTable()", ex.Message, "0", "", "Store Admin Panel");
                returnTax.status = "Error"; returnTax.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_TaxCodePartial", returnTax);
        }

        /// <summary>
        /// Function For CreateTax Code
        /// </summary>
        [HttpPost]
        public JsonResult CreateTaxCode()
        {
            ResponseConform responseconform = new ResponseConform();
            List<TaxCodeMaster> lsttax = new List<TaxCodeMaster>();
            TaxCodeMaster _objtaxMaster = new TaxCodeMaster();
            DbTaxCodeDetail _objdbtax = new DbTaxCodeDetail();
            try
            {
                // The session is checked inside the try block, so an expired session returns
                // status "TimeOut" as JSON rather than a redirect.
                int sessionStatus = CheckSessionValue();
                if (sessionStatus == 0)
                {
                    responseconform.status = "TimeOut";
                    responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objtaxMaster.TaxCode = Request.Form["taxcode"];
                    // Percentage is passed on as the raw form string; no numeric parsing happens
                    // here.
                    _objtaxMaster.Percentage = Request.Form["percentage"];
                    _objtaxMaster.Description = Request.Form["description"];

                    // The hidden ID decides the mode passed to InsertTaxCode. A missing ID or "0"
                    // calls mode "1" without setting ID, while any other value, for example "15",
                    // sets ID and calls mode "2". An empty string is neither null nor "0", so it
                    // also takes mode "2".
                    if (Request.Form["ID"] != "0" && Request.Form["ID"] != null)
                    {
                        _objtaxMaster.ID = Request.Form["ID"];
                        responseconform = _objdbtax.InsertTaxCode(_objtaxMaster, "2");
                    }
                    else
                        responseconform = _objdbtax.InsertTaxCode(_objtaxMaster, "1");

                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->CreateTaxCode", "CreateTaxCode()", ex.Message, "0", "", "Store Admin Panel");
                responseconform.status = "Error"; responseconform.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(responseconform);
        }
        /// <summary>
        /// Function for Delete Tax code
        /// </summary>
        [HttpPost]
        public JsonResult DeleteTaxCode(long id)
        {
            ResponseConform responseconform = new ResponseConform();
            DbTaxCodeDetail _objdbtax = new DbTaxCodeDetail();
            try
            {
                int sessionStatus = CheckSessionValue();
                if (sessionStatus == 0)
                {
                    responseconform.status = "TimeOut";
                    responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // Deletion is only reached with a valid session; the id comes from the posted
                    // value, and the helper's response is returned.
                    responseconform = _objdbtax.DeleteTaxCode(id);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCode", "InsertTaxCode()", ex.Message, "0", "", "Store Admin Panel");
                responseconform.status = "Error"; responseconform.errorMessage = "Something went wrong, Please try again !!";
                return Json(responseconform);
            }
            return Json(responseconform);
        }
        /// <summary>
        /// Function For tax code setting page
        /// </summary>
        [HttpGet]
        public ActionResult TaxCodeSetting()
        {
            // Tax code settings page: fills dropdowns for tax codes and categories after the
            // session check.
            int sessionStatus = CheckSessionValue();
            if (sessionStatus == 0)
            {
                ReturnConformation returnConform = new ReturnConformation();
                returnConform.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                try
                {
                    // Both lists are requested with 0 and wrapped as SelectLists on Value and
                    // Text. If GetCatList throws, ViewBag.TaxCode is already set but
                    // ViewBag.Category is not.
                    ViewBag.TaxCode = new SelectList(GetTaxCodeList(0),"Value", "Text");
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                }
                catch (Exception ex)
                {
                    string userid = Convert.ToString(HttpContext.Session["UserId"]);
                    string storeID = Convert.ToString(HttpContext.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("Store ", "TaxCodeSetting", ex.Message, userid, storeID, "Panel Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                // The view is returned on both the success path and the error path, with
                // ViewBag.errorMessage set only on the error path.
                return View();
            }
        }

        
    }
}
