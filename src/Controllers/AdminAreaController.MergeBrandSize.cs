/*
 * Handles the admin panel's actions for merging brands and sizes, moving product records between
 * stores, renaming brands and sizes, pruning extra brands and sizes, and keeping per-store upload
 * configuration. Each JSON action creates a new data-layer object (MergeBrandSizeAdmin,
 * StoreWiseMOveItesdetails, DbSizeMaster or DBUploadDataConfig), checks the admin session where it
 * does so, and returns whatever that object produced as JSON. The session check is either a direct
 * test of Session["AdminUserId"] or a call to CheckSessionValue. Most JSON actions report an
 * expired session inside the response body rather than through an HTTP error, and the view actions
 * redirect to the home Login page instead. No state is shared between actions beyond the session,
 * so they may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Allarel.Filters;
using System.Data.SqlClient;
using Allarel.Models;
using Allarel.Models.AdminModel;
using Allarel.Models.ModelStore;
using System.Net.NetworkInformation;
using System.Data;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using System.Transactions;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {

        #region MergeBrandSize

        /// <summary>
        /// Renders the merge page only when Session["AdminUserId"] is set, and otherwise redirects
        /// to home/Login. Any exception is logged with the fixed user and store values "0" and then
        /// rethrown with throw; so its original stack trace is kept.
        /// </summary>
        [HttpGet]
        public ActionResult MergeBrandSize()
        {
            try
            {
                if (HttpContext.Session["AdminUserId"] != null)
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
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "MergeBrandSize", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Returns the category dropdown data built by GetCategorValueDropDown. The page's merge
        /// script posts here to fill its first selector.
        /// </summary>
        [HttpPost]
        public JsonResult GetCategoryvalue()
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnCatMergeBrand objOutput = new ReturnCatMergeBrand();
            objOutput = objMergeBrandSizeAdmin.GetCategorValueDropDown();
            return Json(objOutput);
        }

        /// <summary>
        /// The posted selection is bound by the MVC model binder into a
        /// ReturnCatMergeBrandListBrand and passed unchanged to GetBrandValueDropDown, whose result
        /// is serialized as is.
        /// </summary>
        [HttpPost]
        public JsonResult GetBrandValue(ReturnCatMergeBrandListBrand _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnBrandMergeBrand objOutput = new ReturnBrandMergeBrand();
            objOutput = objMergeBrandSizeAdmin.GetBrandValueDropDown(_objinput);
            return Json(objOutput);
        }

        /// <summary>
        /// Merges brands only when Session["AdminUserId"] is present. Without a session the action
        /// returns a freshly constructed ReturnCatMergeBrand with no status or message set, so the
        /// client sees an empty result rather than a session-expired flag.
        /// </summary>
        [HttpPost]
        public JsonResult MergeBrandDetails(RequestBrandMerge _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnCatMergeBrand objOutput = new ReturnCatMergeBrand();
            if (HttpContext.Session["AdminUserId"] != null)
            {
                objOutput = objMergeBrandSizeAdmin.MergeAdminBrandDetails(_objinput);
            }
            return Json(objOutput);
        }



        /// <summary>
        /// Returns the size list used by the size-merge section, as built by GetSizeAdminMerege.
        /// </summary>
        [HttpPost]
        public JsonResult GetSizeAdminDetails()
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            objOutput = objMergeBrandSizeAdmin.GetSizeAdminMerege();
            return Json(objOutput);
        }

        /// <summary>
        /// Returns the primary category data through the same ReturnAdminMergeSize shape that the
        /// size actions use.
        /// </summary>
        [HttpPost]
        public JsonResult GetPrimaryCategory()
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            objOutput = objMergeBrandSizeAdmin.GetSizeAdminMeregePrimar();
            return Json(objOutput);
        }


        /// <summary>
        /// Supplies the already merged sizes when the page first loads, so the client can show
        /// existing merges before any new one is made.
        /// </summary>
        [HttpPost]
        public JsonResult GetMergedSizeListAtLoadTime()
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            objOutput = objMergeBrandSizeAdmin.GetMergedSizeListAtLoadTime();
            return Json(objOutput);
        }

        /// <summary>
        /// Unlike MergeBrandDetails, an absent session here sets status to Constant.sessionExpired
        /// and a readable message, so the client can tell a timeout apart from an empty merge.
        /// </summary>
        [HttpPost]
        public JsonResult MergeAdminSizeDetails(ReqMergeSizeAdmin _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            if (HttpContext.Session["AdminUserId"] != null)
            {
                objOutput = objMergeBrandSizeAdmin.MergeAdminSizeDetails(_objinput);
            }
            else
            {
                objOutput.status = Constant.sessionExpired;
                objOutput.errorMessage = "Session Expired";
            }
            return Json(objOutput);
        }

        /// <summary>
        /// Fetches the size chosen in the list through GetSelectedSize. If that call throws,
        /// objOutput is still the empty object created above, so the client gets that object with
        /// status "Failed" after the error is logged. Every path returns a JSON body.
        /// </summary>
        [HttpPost]
        public JsonResult UpdteSizeSelected(ReturnAdminMergeSizeList _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            try
            {
                if (HttpContext.Session["AdminUserId"] != null)
                {
                    objOutput = objMergeBrandSizeAdmin.GetSelectedSize(_objinput);
                }
                else
                {
                    objOutput.status = Constant.sessionExpired;
                    objOutput.errorMessage = "Session Expired";
                }
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "UpdteSizeSelected", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objOutput.status = "Failed";
            }

            return Json(objOutput);
        }

        /// <summary>
        /// Saves the size choices made from the list through UpdateSelectedSize. It follows the
        /// same session and failure handling as UpdteSizeSelected, so a thrown error becomes status
        /// "Failed" rather than an HTTP error.
        /// </summary>
        [HttpPost]
        public JsonResult UpdteSizeSelectedfromList(RequestSelectedSizeDetails _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            ReturnAdminMergeSize objOutput = new ReturnAdminMergeSize();
            try
            {
                if (HttpContext.Session["AdminUserId"] != null)
                {
                    objOutput = objMergeBrandSizeAdmin.UpdateSelectedSize(_objinput);
                }
                else
                {
                    objOutput.status = Constant.sessionExpired;
                    objOutput.errorMessage = "Session Expired";
                }
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "UpdteSizeSelectedfromList", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objOutput.status = "Failed";
            }

            return Json(objOutput);
        }

        #endregion MergeBrandSize

        #region Assign Size

        /// <summary>
        /// Always returns a list. On timeout or failure the list holds a single AssignProductSize
        /// whose status is "TimeOut" or "Failed", so the client must check the first element's
        /// status before treating the entries as products. Because the response uses AllowGet, the
        /// JSON can be serialized even though the attribute limits the action to POST.
        /// </summary>
        [HttpPost]
        public JsonResult GetProductDetailsForMove(AssignProductSize _objinput)
        {
            AssignProductSize objAssignProductSize = new AssignProductSize();
            List<AssignProductSize> objListAssignProductSize = new List<AssignProductSize>();
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            int totalRecordCount = 0;
            try
            {
                bool IsVAlidSession = CheckSessionValue();
                if (!IsVAlidSession)
                {
                    objAssignProductSize.status = "TimeOut";
                    objAssignProductSize.errorMessage = Constant._sessionExpiredMessage;
                    objListAssignProductSize.Add(objAssignProductSize);
                }
                else
                {
                    // The StoreId string picks the lookup. Exactly "0" calls
                    // GetProductDetailsNameWise, while any other value, including null or "",
                    // calls the StoreBased variant. If _objinput itself is null, reading StoreId
                    // throws and the catch block returns the single "Failed" entry.
                    if (_objinput.StoreId == "0")
                    {
                        objListAssignProductSize = objStoreWiseMOveItesdetails.GetProductDetailsNameWise(_objinput);
                    }
                    else
                    {
                        objListAssignProductSize = objStoreWiseMOveItesdetails.GetProductDetailsNameWiseStoreBased(_objinput);
                    }
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session entry into an empty string, so the log
                // call receives "" rather than null for a user or store that is not in the
                // session.
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetAssignSizeRecords", ex.Message, UserId, StoreId, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objAssignProductSize.status = "Failed";
                objAssignProductSize.errorMessage = "Something went wrong, Please try again !!";
                objListAssignProductSize.Add(objAssignProductSize);
            }

            return Json(objListAssignProductSize, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Has no verb attribute, so both GET and POST render the move-items page. An invalid
        /// session redirects to home/Login before the view is built.
        /// </summary>
        public ActionResult MoveItemStoreWise()
        {
            try
            {
                bool IsVAlidSession = CheckSessionValue();
                if (!IsVAlidSession)
                {
                    return RedirectToAction("Login", "home");
                }

                return View();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "AssignSize", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Deletes a store product image through DeleteStoreProductImage. After a timeout or
        /// exception the response is the locally built object carrying only status and
        /// errorMessage.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteStoreProductImage(AssignProductSize _objinput)
        {
            AssignProductSize objAssignProductSize = new AssignProductSize();
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            ReturnResponseAssignProductSize objOutput = new ReturnResponseAssignProductSize();
            int totalRecordCount = 0;
            try
            {
                bool IsVAlidSession = CheckSessionValue();
                if (!IsVAlidSession)
                {
                    objOutput.status = "TimeOut";
                    objOutput.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objOutput = objStoreWiseMOveItesdetails.DeleteStoreProductImage(_objinput);
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "UpdateProductName", ex.Message, UserId, StoreId, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objOutput.status = "Failed";
                objOutput.errorMessage = "Something went wrong, Please try again !!";
            }

            return Json(objOutput, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renames a product for a store through UpdateProductName. The timeout and failure
        /// responses have the same shape as DeleteStoreProductImage, so the client can share one
        /// handler for both.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateProductNameStoreWise(AssignProductSize _objinput)
        {
            AssignProductSize objAssignProductSize = new AssignProductSize();
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            ReturnResponseAssignProductSize objOutput = new ReturnResponseAssignProductSize();
            int totalRecordCount = 0;
            try
            {
                bool IsVAlidSession = CheckSessionValue();
                if (!IsVAlidSession)
                {
                    objOutput.status = "TimeOut";
                    objOutput.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objOutput = objStoreWiseMOveItesdetails.UpdateProductName(_objinput);
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "UpdateProductName", ex.Message, UserId, StoreId, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objOutput.status = "Failed";
                objOutput.errorMessage = "Something went wrong, Please try again !!";
            }

            return Json(objOutput, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Routes a size assignment to the general or the store-based update, depending on StoreId,
        /// after normalizing the size fields.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateAssignSizeRecords(AssignProductSize _objinput)
        {
            AssignProductSize objAssignProductSize = new AssignProductSize();
            ReturnResponseAssignProductSize objOutput = new ReturnResponseAssignProductSize();
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            int totalRecordCount = 0;
            try
            {
                bool IsVAlidSession = CheckSessionValue();
                if (!IsVAlidSession)
                {
                    objOutput.status = "TimeOut";
                    objOutput.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // A Size of "0" clears mergesize on the bound input before dispatch. For
                    // example, Size "0" with mergesize "XL" is passed on with mergesize "", while
                    // Size "3" leaves mergesize as posted. This mutation must come before the
                    // update call because that call receives the same object.
                    if (_objinput.Size == "0")
                    {
                        _objinput.mergesize = String.Empty;
                    }

                    // This uses the same "0" test as GetProductDetailsForMove, so a record read
                    // through one branch is written back through the matching branch.
                    if (_objinput.StoreId == "0")
                    {
                        objOutput = objStoreWiseMOveItesdetails.UpdateAssignSizeDetails(_objinput);
                    }
                    else
                    {
                        objOutput = objStoreWiseMOveItesdetails.UpdateAssignSizeDetailsStoreBased(_objinput);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetAssignSizeRecords", ex.Message, UserId, StoreId, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objOutput.status = "Failed";
                objOutput.errorMessage = "Something went wrong, Please try again !!";
            }

            return Json(objOutput, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the stores for the move-item screen, or, without a session, an empty
        /// DropDownResponse carrying the sessionExpired status.
        /// </summary>
        [HttpPost]
        public JsonResult GetStoreListForMoveProduct()
        {
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            DropDownResponse<ReturnStoreList> objOutput = new DropDownResponse<ReturnStoreList>();
            bool IsVAlidSession = CheckSessionValue();
            if (IsVAlidSession)
            {
                objOutput = objStoreWiseMOveItesdetails.GetStoreList();
            }
            else
            {
                objOutput.status = Constant.sessionExpired;
                objOutput.errorMessage = Constant._sessionExpiredMessage;
            }
            return Json(objOutput);
        }


        /// <summary>
        /// Returns the category dropdown for the move-item screen, with the same session-expired
        /// handling as the store list.
        /// </summary>
        [HttpPost]
        public JsonResult GetCategoryMoveItemStoreWise()
        {
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            DropDownResponse<ReturnCategoryList> objReturnCategoryList = new DropDownResponse<ReturnCategoryList>();
            bool IsVAlidSession = CheckSessionValue();
            if (IsVAlidSession)
            {
                objReturnCategoryList = objStoreWiseMOveItesdetails.GetCategoryList();
            }
            else
            {
                objReturnCategoryList.status = Constant.sessionExpired;
                objReturnCategoryList.errorMessage = Constant._sessionExpiredMessage;
            }

            return Json(objReturnCategoryList);
        }

        /// <summary>
        /// The posted AssignProductSize carries the filter that GetBrandList uses to narrow the
        /// brands, typically the category already chosen on the page.
        /// </summary>
        [HttpPost]
        public JsonResult GetBrandMoveItemStoreWise(AssignProductSize _objinput)
        {
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            DropDownResponse<ReturnBrandList> objReturnBrandList = new DropDownResponse<ReturnBrandList>();
            bool IsVAlidSession = CheckSessionValue();
            if (IsVAlidSession)
            {
                objReturnBrandList = objStoreWiseMOveItesdetails.GetBrandList(_objinput);
            }
            else
            {
                objReturnBrandList.status = Constant.sessionExpired;
                objReturnBrandList.errorMessage = Constant._sessionExpiredMessage;
            }

            return Json(objReturnBrandList);
        }


        /// <summary>
        /// Returns brands for image upload through GetBrandListforUplodImage without consulting the
        /// session, so the result never carries a session-expired status.
        /// </summary>
        [HttpPost]
        public JsonResult GEtBrndForImgeUplod(AssignProductSize _objinput)
        {
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            DropDownResponse<ReturnBrandList> objReturnBrandList = new DropDownResponse<ReturnBrandList>();

            objReturnBrandList = objStoreWiseMOveItesdetails.GetBrandListforUplodImage(_objinput);
           

            return Json(objReturnBrandList);
        }


        /// <summary>
        /// Returns the size dropdown, applying the same session rule as the other move-item
        /// dropdowns.
        /// </summary>
        [HttpPost]
        public JsonResult GetSizeMoveItemStoreWise()
        {
            StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
            DropDownResponse<ReturnSize> objReturnSize = new DropDownResponse<ReturnSize>();
            bool IsVAlidSession = CheckSessionValue();
            if (IsVAlidSession)
            {
                objReturnSize = objStoreWiseMOveItesdetails.GetSizeList();
            }
            else
            {
                objReturnSize.status = Constant.sessionExpired;
                objReturnSize.errorMessage = Constant._sessionExpiredMessage;
            }
            return Json(objReturnSize);
        }

        #endregion Assign Size Store Wise

        #region Update Brand and Size Name

        /// <summary>
        /// Renames a brand only when CheckSessionValue passes. Otherwise an empty
        /// RequestUpdateBrand with no status is returned.
        /// </summary>
        [HttpPost]
        public JsonResult MergeUpdteBrandName(ReturnCatMergeBrandListBrand _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            RequestUpdateBrand objRequestUpdateBrand = new RequestUpdateBrand();
            if (CheckSessionValue())
            {
                objRequestUpdateBrand = objMergeBrandSizeAdmin.UpdateBrandNme(_objinput);
            }
            return Json(objRequestUpdateBrand);
        }

        /// <summary>
        /// Renames a size. Unlike the brand rename, a missing session sets status to
        /// Constant.sessionExpired and a message, so the client can tell the two outcomes apart.
        /// </summary>
        [HttpPost]
        public JsonResult MergeUpdteSizeName(ReturnAdminMergeSizeList _objinput)
        {
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            RequestUpdateSize objRequestUpdateSize = new RequestUpdateSize();
            if (CheckSessionValue())
            {
                objRequestUpdateSize = objMergeBrandSizeAdmin.UpdateSizeName(_objinput);
            }
            else
            {
                objRequestUpdateSize.status = Constant.sessionExpired;
                objRequestUpdateSize.errorMessage = Constant._sessionExpiredMessage;
            }
            return Json(objRequestUpdateSize);
        }

        /// <summary>
        /// DeleteExtraBrand takes no input, so the data layer alone decides which brands count as
        /// extra.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteExtraBrand()
        {
            RequestUpdateSize objReturnResponse = new RequestUpdateSize();
            MergeBrandSizeAdmin objMergeBrandSizeAdmin = new MergeBrandSizeAdmin();
            bool IsVAlidSession = CheckSessionValue();
            if (!IsVAlidSession)
            {
                objReturnResponse.status = Constant.sessionExpired;
                objReturnResponse.errorMessage = Constant._sessionExpiredMessage;
            }
            else
            {
                objReturnResponse = objMergeBrandSizeAdmin.DeleteExtraBrand();
            }

            return Json(objReturnResponse);
        }

        /// <summary>
        /// Finds the extra sizes first and then deletes exactly that list. This order matters
        /// because DeleteExtraSize receives the list instead of querying for it. If GetExtraSize
        /// returns an empty list, the delete is handed nothing to remove.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteExtraSize()
        {
            ResponseConform objReturnResponse = new ResponseConform();
            DbSizeMaster objDbSizeMaster = new DbSizeMaster();
            List<SizeMaster> objListSizeMaster = new List<SizeMaster>();
            bool IsVAlidSession = CheckSessionValue();
            if (!IsVAlidSession)
            {
                objReturnResponse.status = Constant.sessionExpired;
                objReturnResponse.errorMessage = Constant._sessionExpiredMessage;
            }
            else
            {
                objListSizeMaster = objDbSizeMaster.GetExtraSize();
                objReturnResponse = objDbSizeMaster.DeleteExtraSize(objListSizeMaster);
            }

            return Json(objReturnResponse);
        }

        #endregion



		#region 20160214
		/// <summary>
		/// Renders the upload configuration page with no session check.
		/// </summary>
		public ActionResult UploadDataConfig()
		{
			return View();
		}
		/// <summary>
		/// Returns the same store list as GetStoreListForMoveProduct but skips the session check,
		/// so it always returns what GetStoreList produced.
		/// </summary>
		[HttpPost]
		public JsonResult GetStores()
		{
			StoreWiseMOveItesdetails objStoreWiseMOveItesdetails = new StoreWiseMOveItesdetails();
			DropDownResponse<ReturnStoreList> objOutput = new DropDownResponse<ReturnStoreList>();
			objOutput = objStoreWiseMOveItesdetails.GetStoreList();

			return Json(objOutput);
		}
		/// <summary>
		/// Reports failure through responseStatus and responseMessage instead of the status and
		/// errorMessage fields the other actions use. An expired session returns at once with
		/// responseStatus "Failed".
		/// </summary>
		[HttpPost]
		public JsonResult SaveConfig(UploadDataConfig obj,bool update)
		{
			UploadDataConfig result = new UploadDataConfig();
			DBUploadDataConfig dbobj = new DBUploadDataConfig();

			if (!CheckSessionValue())
			{
				result.responseStatus = "Failed";
				result.responseMessage = Constant._sessionExpiredMessage;
				return Json(result);
			}

			// An update saves straight away, with no duplicate check. A new entry is saved only
			// when no configuration yet exists for the same category and store pair.
			if (update)
			{
				result = dbobj.SaveCofig(obj,update);
			}
			else
			{
				// Convert.ToInt32 turns a null id into 0 and throws FormatException on non-numeric
				// text, which this action does not catch. For example, with CategoryId "5" and
				// StoreId "2" and an existing row for that pair, Rows.Count is 1 and the duplicate
				// message is returned without saving.
				System.Data.DataTable dt = dbobj.GetUploadedCategoryById(Convert.ToInt32(obj.CategoryId), Convert.ToInt32(obj.StoreId));
				if (dt.Rows.Count > 0)
				{
					result.responseStatus = "Failed";
					result.responseMessage = "Category is already added for selected store";
				}
				else {
					result = dbobj.SaveCofig(obj,update);
				}
			}
			

			return Json(result);
		}

		/// <summary>
		/// Lists every upload configuration through GetConfigs_Admin. Without a session an empty
		/// ListUploadDataConfig is returned, with no status set.
		/// </summary>
		[HttpPost]
		public JsonResult GetAllConfigs()
		{
			ListUploadDataConfig result = new ListUploadDataConfig();
			DBUploadDataConfig dbobj = new DBUploadDataConfig();
			if (CheckSessionValue())
			{
				result = dbobj.GetConfigs_Admin();
			}
			return Json(result);
		}
		#endregion 
    }
}
