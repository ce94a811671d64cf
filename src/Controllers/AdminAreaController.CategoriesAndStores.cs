/*
 * Handles admin panel requests for categories and stores: it lists them into partial views,
 * creates and edits categories with an optional image, uploads store images, creates stores, and
 * changes or deletes them. Each action builds a fresh data-layer object (CategoryMasterDetail or
 * AdminStoreDetails), fills it from form or route values, and returns the result as JSON or a
 * partial view. Most actions that change data call CheckSessionValue first and answer TimeOut when
 * it fails. Uploaded images are saved under Images/Category or Images/Store with a timestamp name.
 * Exceptions are logged through ErrorLogEntryPanel and turned into a failure status.
 */
using Allarel.Filters;
using Allarel.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Data.OleDb;
using System.Globalization;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        /// <summary>
        /// Renders the category grid. There is no session check here; whatever GetCategoryList
        /// returns goes straight to _CategoryPartial.
        /// </summary>
        [HttpPost]
        public PartialViewResult CategoryTable(string categoryForm)
        {
            CategoryMasterDetail objCatDetail = new CategoryMasterDetail();
            ReturnAdminCategory objresultData = new ReturnAdminCategory();
            try
            {
                objresultData = objCatDetail.GetCategoryList();
            }
            catch (Exception ex)
            {
                // Session values are objects, so Convert.ToString turns a missing user id into an
                // empty string and the log call still gets a string.
                String adminUserId = Convert.ToString(HttpContext.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), adminUserId, "0", "Admin Panel Side");
                objresultData.status = "Error";
                objresultData.errorMessage = "Something went wrong, Please try again !!";
                // An empty list is set so _CategoryPartial has a non-null collection to render
                // next to the Error status.
                objresultData._objCatList = new List<_AdminCategory>();

            }

            return PartialView("_CategoryPartial", objresultData);
        }

        /// <summary>
        /// Reads a multipart form (the first posted file plus the CategoryName, Title, Description
        /// and DisplayOrder fields), passes them to CreateNewCategory and returns its
        /// ReturnAdminCategory as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult CreateCategory()
        {
            CategoryMasterDetail objCatDetail = new CategoryMasterDetail();
            ReturnAdminCategory objresultData = new ReturnAdminCategory();
            _AdminCategory objCategory = new _AdminCategory();

            try
            {

                // When CheckSessionValue returns false, nothing is read from the request and the
                // client gets TimeOut with the shared expiry message.
                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objresultData.status = "TimeOut";
                    objresultData.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {


                    // Indexing Files[0] throws when the request has no file part; the catch then
                    // answers Failed, so the form must always post a file slot.
                    HttpPostedFileBase file = Request.Files[0];
                    string ifileExtension = "";
                    string pathToCheck = string.Empty;
                    if (file != null)
                    {
                        string fileExtension = System.IO.Path.GetExtension(file.FileName);
                        // The comparison is exact, so only these six spellings pass. An extension
                        // such as ".Jpg" or ".gif" falls to the else branch, and the category is
                        // still created, without an image.
                        if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                        {
                            // Names the file by the current second: an upload at 14:05:09 gets a
                            // 14-digit stamp ending in 140509, followed by the extension exactly
                            // as posted, such as ".PNG".
                            var dd = (DateTime.Now).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            ifileExtension = dd + fileExtension;

                            pathToCheck = Server.MapPath("~/Images/Category/") + ifileExtension; //tempPath for checking duplicate file name

                            // Two uploads in the same second map to the same name; the second one
                            // is not saved, and ImagePath is left unset for that request.
                            if (!System.IO.File.Exists(pathToCheck))
                            {
                                file.SaveAs(pathToCheck);
                                string fileName = System.IO.Path.GetFileName(pathToCheck);
                                // Only the bare file name is kept, not the mapped physical path,
                                // so whoever reads ImagePath must add the Images/Category folder.
                                objCategory.ImagePath = fileName;

                            }

                        }
                        else
                        {
                            ViewBag.msg = "Upload Only Image File";
                        }


                    }

                    // A missing form field makes Trim throw on null, which lands in the catch and
                    // yields Failed before anything is saved.
                    objCategory.CategoryName = Request.Form["CategoryName"].Trim();
                    objCategory.Title = Request.Form["Title"].Trim();
                    objCategory.Descripation = Request.Form["Description"].Trim();
                    objCategory.DisplayOrder = Request.Form["DisplayOrder"].Trim();


                    objresultData = objCatDetail.CreateNewCategory(objCategory);
                }
            }
            catch (Exception ex)
            {
                String adminUserId = Convert.ToString(HttpContext.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), adminUserId, "0", "Admin Panel Side");
                // Failures here report Failed, while CategoryTable reports Error, so clients must
                // handle both strings.
                objresultData.status = "Failed";
                objresultData.errorMessage = "Something went wrong, Please try again !!";
                return Json(objresultData, JsonRequestBehavior.AllowGet);
            }

            return Json(objresultData, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Follows the same flow as CreateCategory but updates an existing record, identified by
        /// the catid form field, through UpdateCategory.
        /// </summary>
        [HttpPost]
        public JsonResult EditCategory()
        {
            CategoryMasterDetail objCatDetail = new CategoryMasterDetail();
            ReturnAdminCategory objresultData = new ReturnAdminCategory();
            Response<BannerMaster> objresultData1 = new Response<BannerMaster>();
            _AdminCategory objCategory = new _AdminCategory();

            string fileName = "";
            // Preset to empty so that, when no acceptable image is saved, UpdateCategory receives
            // an empty string rather than an unset value.
            objCategory.ImagePath = string.Empty;
            try
            {

                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objresultData.status = "TimeOut";
                    objresultData.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {



                    // Every posted file is tried, and each one saved overwrites ImagePath, so with
                    // several files the last one saved wins. A second file in the same second is
                    // skipped because its stamped name already exists.
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i];
                        if (file != null)
                        {
                            string fileExtension = System.IO.Path.GetExtension(file.FileName);
                            if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                            {
                                var dd = (DateTime.Now).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                                fileName = dd + fileExtension;

                                string pathToCheck = Server.MapPath("~/Images/Category/") + fileName; //tempPath for checking duplicate file name

                                if (!System.IO.File.Exists(pathToCheck))
                                {
                                    file.SaveAs(pathToCheck);
                                    string filename = System.IO.Path.GetFileName(pathToCheck);
                                    objCategory.ImagePath = filename;
                                }


                            }
                            else
                            {
                                ViewBag.msg = "Upload Only Image File";
                            }
                        }
                    }
                   
                    // The id is taken as posted, without the Trim applied to the text fields
                    // below.
                    objCategory.CategoryID = Request.Form["catid"];
                    objCategory.CategoryName = Request.Form["CategoryName"].Trim();
                    objCategory.Title = Request.Form["Title"].Trim();
                    objCategory.Descripation = Request.Form["Description"].Trim();
                    objCategory.DisplayOrder = Request.Form["DisplayOrder"].Trim();

                    objresultData = objCatDetail.UpdateCategory(objCategory);
                }
            }
            catch (Exception ex)
            {
                String adminUserId = Convert.ToString(HttpContext.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), adminUserId, "0", "Admin Panel Side");
                objresultData.status = "Failed";
                objresultData.errorMessage = "Something went wrong, Please try again !!";
                return Json(objresultData, JsonRequestBehavior.AllowGet);

            }

            return Json(objresultData, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Passes id and value unchanged to CategoryMasterDetail.DeleteCategory, which decides what
        /// value selects.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteCategory(int id, int value)
        {
            CategoryMasterDetail objCatDetail = new CategoryMasterDetail();
            ReturnAdminCategory objresultData = new ReturnAdminCategory();
            try
            {

                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objresultData.status = "TimeOut";
                    objresultData.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    DBActionCategory objDBACat = new DBActionCategory();

                    objresultData = objCatDetail.DeleteCategory(id, value);
                }
            }
            catch (Exception ex)
            {
                String adminUserId = Convert.ToString(HttpContext.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), adminUserId, "0", "Admin Panel Side");
                objresultData.status = "Failed";
                objresultData.errorMessage = "Something went wrong, Please try again !!";
                return Json(objresultData, JsonRequestBehavior.AllowGet);

            }

            return Json(objresultData, JsonRequestBehavior.AllowGet);
        }
        #region Store Methods
        /// <summary>
        /// GET entry for the store page. A request without AdminUserId in session is redirected to
        /// home/Login instead of getting the view.
        /// </summary>
        [HttpGet]
        public ActionResult StoreHome()
        {
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // Fills the state select list the view binds to, using the Value and Text
                    // properties of the items from StateDropdown.
                    ViewBag.State = new SelectList(StateDropdown(), "Value", "Text");
                    return View();
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                // On failure the view is still returned, but ViewBag.State may be unset, so the
                // view must cope with its absence.
                return View();
            }
        }

        /// <summary>
        /// Answers the POST with _StorePartial over an empty list; StoreTable renders the same
        /// partial with the rows from GetStoreList.
        /// </summary>
        [HttpPost]
        public ActionResult StoreHome(string StartFrom)
        {
            List<mStoreMaster> objsm = new List<mStoreMaster>();

            try
            {

                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    return PartialView("_StorePartial", objsm);
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("StoreHome ", "StoreHome", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                return PartialView("_StorePartial", objsm);
            }
        }

        /// <summary>
        /// Loads all stores through GetStoreList without a session check. On an exception it
        /// renders the partial with the empty list and sets ViewBag.errorMessage.
        /// </summary>
        [HttpPost]
        public PartialViewResult StoreTable()
        {
            List<mStoreMaster> objsm = new List<mStoreMaster>();
            mStoreMaster objsmm = new mStoreMaster();
            AdminStoreDetails AdminStoreDetails = new AdminStoreDetails();
            try
            {
                objsm = AdminStoreDetails.GetStoreList();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "StoreTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return PartialView("_StorePartial", objsm);
        }
        /// <summary>
        /// Builds the state options: a selected placeholder with Value "0", then one item per row
        /// of the first table returned for mode "2", taken from the ID and Name columns.
        /// </summary>
        [Authorize]
        public List<SelectListItem> StateDropdown()
        {
            List<SelectListItem> items = new List<SelectListItem>();
            AdminStoreDetails AdminStoreDetails = new AdminStoreDetails();
            mStoreMaster objStore = new mStoreMaster();
            try
            {
                // The DataSet is stored in the controller field _ds rather than a local, so it
                // stays on the controller instance after this method returns.
                _ds = AdminStoreDetails.AdmingetStoreList(objStore, "2");
                // The placeholder is added only after the query returns. A failing query therefore
                // gives an empty list, while a query with no rows gives just this item.
                items.Add(new SelectListItem { Value = "0", Text = "--- Select State ---", Selected = true });
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // Ids are stored as strings, so the placeholder's "0" and the row ids
                        // share one type when the form posts the choice back.
                        items.Add(new SelectListItem { Value = dr["ID"].ToString(), Text = dr["Name"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "StateDropdown", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return items;
        }

        /// <summary>
        /// For Store Image Upload
        /// </summary>
        [HttpPost]
        public JsonResult UploadStoreImage()
        {
            // Saves the first posted file under Images/Store and reports the outcome in a
            // statusclass; on success, errormsg carries the saved file name rather than an error
            // text. When the extension is rejected or the stamped name already exists, this method
            // sets neither field.
            statusclass objsc = new statusclass();
            try
            {
                // There is no session check. A request without a file part throws here and gets
                // Failed.
                HttpPostedFileBase file = Request.Files[0];
                string filename = string.Empty;

                if (file != null)
                {
                    string fileExtension = System.IO.Path.GetExtension(file.FileName);
                    if (fileExtension == ".jpg" || fileExtension == ".JPG" || fileExtension == ".jpeg" || fileExtension == ".JPEG" || fileExtension == ".png" || fileExtension == ".PNG")
                    {
                        var dd = (DateTime.Now).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        var _filename = dd + fileExtension;

                        filename = Server.MapPath("~/Images/Store/") + _filename;
                        // Uses the same one-second naming as the category uploads, so a clash
                        // within one second leaves the file unsaved and sets no success status.
                        if (!System.IO.File.Exists(filename))
                        {
                            file.SaveAs(filename);
                            objsc._status = "success";
                            objsc.errormsg = _filename;

                        }
                    }
                    else
                    {
                        ViewBag.msg = "Upload Only Image File";
                    }
                }
            }
            catch (Exception ex)
            {

                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "UploadStoreImage", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objsc._status = "Failed";
                objsc.errormsg = "Oppss Something Is Going Wrong. !!";
            }
            return Json(objsc);
        }

        /// <summary>
        /// Takes the store fields bound into mStoreMaster and passes them to
        /// AdminStoreDetails.CreateStore, returning its statusclass.
        /// </summary>
        [HttpPost]
        public JsonResult CreateStore(mStoreMaster stm)
        {
            statusclass objsc = new statusclass();
            AdminStoreDetails AdminStoreDetails = new AdminStoreDetails();
            try
            {

                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objsc._status = "TimeOut";
                    objsc.errormsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    // Rebuilds the state list as StoreHome does, which runs the state query again
                    // on every create.
                    ViewBag.State = new SelectList(StateDropdown(), "Value", "Text");
                    // The selected state arrives in State and is copied into StateID before the
                    // data layer receives the model.
                    stm.StateID = stm.State;
                    objsc = AdminStoreDetails.CreateStore(stm);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "CreateStore", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objsc._status = "Failed";
                objsc.errormsg = "Oppss Something Is Going Wrong. !!";
            }
            return Json(objsc);
        }
        /// <summary>
        /// Sends the store id and the sts value to ActivateDeactivateStore and returns its status
        /// as JSON. A timed-out session gets TimeOut without that call.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveStore(int id, int sts)
        {
            statusclass objsc = new statusclass();
            AdminStoreDetails AdminStoreDetails = new AdminStoreDetails();
            try
            {

                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objsc._status = "TimeOut";
                    objsc.errormsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    objsc = AdminStoreDetails.ActivateDeactivateStore(id, sts);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "ActiveDeactiveItem", ex.Message, "0", "0", "Panel Side");
                objsc._status = "Error";
                objsc.errormsg = "Something went wrong, Please try again !!";
            }
            return Json(objsc, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult DeleteStore(int id)
        {
            statusclass objsc = new statusclass();
            AdminStoreDetails AdminStoreDetails = new AdminStoreDetails();
            try
            {

                bool isActiveSession = CheckSessionValue();

                if (!isActiveSession)
                {
                    objsc._status = "TimeOut";
                    objsc.errormsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    // Only StoreID is filled, as a string, and the data layer is called with mode
                    // "9" and this id alone.
                    mStoreMaster stm = new mStoreMaster();
                    stm.StoreID = id.ToString();
                    AdminStoreDetails.AdminStoreAddData(stm, "9");
                    // Success is set once AdminStoreAddData returns without throwing; its return
                    // value is not read.
                    objsc._status = "Success";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "DeleteStore", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objsc._status = "Failed";
                objsc.errormsg = "Oppss Something Is Going Wrong. !!";
            }
            return Json(objsc, JsonRequestBehavior.AllowGet);
        }

        #region end store methods

        #endregion
    }
    #endregion
}
