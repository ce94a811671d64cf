/*
 * Handles a store panel's product, coupon and customer screens, mostly through POST actions that
 * answer with JSON or partial views. Most JSON actions first call CheckSessionValue; a result of 0
 * produces status "TimeOut" with the session-expired message and skips the work. Otherwise the
 * input goes to a data-layer object (_objStoreProduct, _objStoreCoupon, DbStoreProductDetails or
 * DbCustomerDetails), and its result object is returned unchanged. The two status toggles instead
 * run an UPDATE on a new MySqlConnection kept in the shared _sqlConn and _sqlCmd fields. Failures
 * are logged with the session's UserId and StoreID, then turned into a "Failed" JSON reply or
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Allarel.Models;
using MySql.Data.MySqlClient;
using System.Data;
using Allarel.Filters;
using System.Security.Cryptography;
using static Allarel.Models.CommonMethods;
using static Allarel.Models.CommonMethodClass;
using static Allarel.Models.StrQuery;
using Newtonsoft.Json;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// Renders the add-product review partial with a freshly constructed StoreProductDetails,
        /// so the form opens without values from any earlier product. Any exception is logged and
        /// rethrown, so the caller receives the error rather than a view.
        /// </summary>
        [HttpPost]
        public PartialViewResult ReviewDetailsAddStoreProduct()
        {
            StoreProductDetails objReview = new StoreProductDetails();
            try
            {
                return PartialView("_ReviewDetailsAddStoreProduct", objReview);
            }

            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = ErrorLogEntry("StoreController ", "AddItemInStoreTable", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }

        /// <summary>
        /// Builds brand dropdown items for the given id. When _id is 0 the list comes back
        /// completely empty, without even the placeholder. Otherwise the result is the placeholder
        /// followed by one item per row of the first result table; two brand rows give three items.
        /// </summary>
        public List<SelectListItem> GetStoreBrandList(long _id)
        {
            string _query = "";
            string _condition = string.Empty;
            // Used as the store value for the query when the session has no StoreID, so the lookup
            // then runs for store "0".
            string StoretypeId = "0";
            DropDownBrand objdll = new DropDownBrand();
            List<DropDownBrand> li = new List<DropDownBrand>();
            JavaScriptSerializer js = new JavaScriptSerializer();
            List<SelectListItem> Values = new List<SelectListItem>();

            try
            {
                if (_id != 0)
                {
                    if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                    {
                        StoretypeId = System.Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                    }
                    // _ds is a shared field, so the brand rows replace whatever DataSet another
                    // method of this controller left there.
                    _ds = new DataSet();
                    // The session store value and _id go as text into _query7, and
                    // objDAL.DataSet_return runs the resulting query.
                    _ds = objDAL.DataSet_return(_query7(StoretypeId, _id.ToString()));

                    // The placeholder is added first with value "0", so a form posted with no
                    // brand chosen sends 0.
                    Values.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    foreach (DataRow row in _ds.Tables[0].Rows)
                    {
                        // Each row must supply BrandID and BrandName columns; both are converted
                        // with ToString for the item's value and text.
                        Values.Add(new SelectListItem { Value = row["BrandID"].ToString(), Text = row["BrandName"].ToString() });
                    }
                }

     

                return Values;
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                // Logged through ErrorLogEntryPanel under the labels "AdminAreaController" and
                // "GetBrandList(long)", so log searches must use those names, not this method's.
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "GetBrandList(long)", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }
        }

        /// <summary>
        /// Saves a product to the store through _objStoreProduct.SaveItemToStore and returns its
        /// ResponseConform, whose fields are status and errorMessage.
        /// </summary>
        [HttpPost]
        public JsonResult CreateItemInStore(StoreProductDetails _objInput)
        {
            ResponseConform objReturn = new ResponseConform();
            int _res = 0;
            try
            {
                // A value of 0 from CheckSessionValue is taken as an expired session; nothing is
                // saved and the client gets "TimeOut".
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    objReturn.status = "TimeOut";
                    objReturn.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objReturn = _objStoreProduct.SaveItemToStore(_objInput);
                }
            }
            catch (Exception ex)
            {
                // The client receives only a generic "Failed" message; the exception text goes to
                // the error log alone.
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                _res = ErrorLogEntry("StoreController ", "CreateItemInStore", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objReturn.status = "Failed";
                objReturn.errorMessage = "Something went wrong, Please try again !!";
            }

            return Json(objReturn);
        }

        /// <summary>
        /// Sets the Status column of the tbl_product_store_master row whose productstoreid equals
        /// hdnProductId to hdnstsId. Because hdnstsId is an int, its text in the statement is
        /// always a number.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveProductFromStore(string hdnProductId, int hdnstsId)
        {
            Response<SliderImage> objMenu = new Response<SliderImage>();
            int _res = 0;

            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    objMenu.status = "TimeOut";
                    objMenu.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The row id is bound as the @productstoreid parameter rather than written
                    // into the statement text.
                    String _query = "Update tbl_product_store_master set Status=" + hdnstsId.ToString() + " where productstoreid=@productstoreid;";
                    // Each call opens its own connection and stores it, with the command, in
                    // shared fields; the connection is closed right after the update.
                    _sqlConn = new MySqlConnection(_ConStr);
                    _sqlConn.Open();
                    _sqlCmd = new MySqlCommand(_query, _sqlConn);
                    // A null id is sent as an empty string rather than as a database null.
                    _sqlCmd.Parameters.AddWithValue("@productstoreid", hdnProductId ?? string.Empty);
                    _sqlCmd.ExecuteNonQuery();
                    _sqlConn.Close();
                    // "Success" is reported whether or not any row matched, since the
                    // ExecuteNonQuery count is not checked.
                    objMenu.status = "Success";
                    objMenu.errorMessage = "Data Successfully Saved";
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                _res = ErrorLogEntry("StoreController ", "ActiveDeactiveProductFromStore(int,int)", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objMenu.status = "Failed";
                objMenu.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(objMenu, JsonRequestBehavior.AllowGet);
        }
           /// <summary>
           /// Deletes a store item through DbStoreProductDetails.DeleteItemFromStore. A new data
           /// object is created for each request.
           /// </summary>
           [HttpPost]
        public JsonResult DeleteFromStore(long id)
        {
            int _res = 0;
            // ReturnConformation carries Status and ErrorMsg, unlike the status and errorMessage
            // of ResponseConform, so client code must read different JSON keys for this action.
            ReturnConformation _objReturn = new ReturnConformation();
            DbStoreProductDetails _objrpd = new DbStoreProductDetails();
            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    _objReturn.Status = "TimeOut";
                    _objReturn.ErrorMsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objReturn = _objrpd.DeleteItemFromStore(id);
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                _res = ErrorLogEntry("StoreController ", "DeleteFromStore", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objReturn.Status = "Failed";
                _objReturn.ErrorMsg = "Something went wrong, Please try again !!";
            }

            return Json(_objReturn, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Passes upc, proid and tpID unchanged as strings to TopPickItem and returns its
        /// ReturnConformation. No parsing or checking happens here.
        /// </summary>
        [HttpPost]
        public JsonResult AddToTopPick(string upc, string proid, string tpID)
        {
            int _res = 0;
            ReturnConformation _objReturn = new ReturnConformation();
            DbStoreProductDetails _objrpd = new DbStoreProductDetails();
            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    _objReturn.Status = "TimeOut";
                    _objReturn.ErrorMsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objReturn = _objrpd.TopPickItem(upc, proid, tpID);
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                _res = ErrorLogEntry("StoreController", "AddToTopPick", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objReturn.Status = "Failed";
                _objReturn.ErrorMsg = "Something went wrong, Please try again !!";
            }

            return Json(_objReturn, JsonRequestBehavior.AllowGet);
        }
        
        
        /// <summary>
        /// Saves review details through SaveReviewDetail. Like DeleteFromStore, the reply uses the
        /// Status and ErrorMsg keys.
        /// </summary>
        [HttpPost]
        public JsonResult AddReviewDetail(StoreProductDetails _objin)
        {
            int _res = 0;
            ReturnConformation _objReturn = new ReturnConformation();
            DbStoreProductDetails _objrpd = new DbStoreProductDetails();
            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    _objReturn.Status = "TimeOut";
                    _objReturn.ErrorMsg = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objReturn = _objrpd.SaveReviewDetail(_objin);
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                _res = ErrorLogEntry("StoreController", "AddReviewDetail", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objReturn.Status = "Failed";
                _objReturn.ErrorMsg = "Something went wrong, Please try again !!";
            }

            return Json(_objReturn, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shows the coupon page. With an expired session the browser is redirected to Home/Login
        /// instead of getting a JSON status, because this is a full-page GET.
        /// </summary>
        [HttpGet]
        public ActionResult Coupan()
        {
            int _s = CheckSessionValue();
            if (_s == 0)
            {
                ReturnConformation _objReturn = new ReturnConformation();
                _objReturn.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }
        }
        /// <summary>
        /// Loads the coupons for the session's store into _CoupanPartial. There is no session check
        /// here; without a StoreID the lookup asks for store 0.
        /// </summary>
        [HttpPost]
        public PartialViewResult CoupanTable()
        {
            List<_StoreCouponCodeDetails> _obj = new List<_StoreCouponCodeDetails>();
            try
            {
                long _sID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    // A StoreID that is not numeric makes Convert.ToInt64 throw; the catch then
                    // logs the error and rethrows it.
                    _sID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _obj = _objStoreCoupon.GetCouponCodeDetails(Convert.ToInt64(_sID));

                return PartialView("_CoupanPartial", _obj);
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreControll", "CoupanTable", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }
        }

        /// <summary>
        /// Creates or updates a coupon based on CouponCodeID.
        /// </summary>
        [HttpPost]
        public JsonResult CreateCoupan(_StoreCouponCodeDetails _objInput)
        {
            ResponseConform _objReturn = new ResponseConform();            
            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    _objReturn.status = "TimeOut";
                    _objReturn.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // Only the exact string "0" creates a new coupon. "12" updates coupon 12, and
                    // null or "00" also take the update path, because the comparison is plain
                    // string equality.
                    if (_objInput.CouponCodeID == "0")
                        _objReturn = _objStoreCoupon.SaveCouponCodeDetails(_objInput);
                    else
                        _objReturn = _objStoreCoupon.UpdateCouponCodeDetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreController ", "CreateCoupan(_obj)", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }

            return Json(_objReturn);
        }

        /// <summary>
        /// Deletes the coupon with the given id through _objStoreCoupon.DeleteCouponCode after the
        /// session check, and returns its ResponseConform.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteCoupan(long id)
        {
            ResponseConform _objReturn = new ResponseConform();
            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    _objReturn.status = "TimeOut";
                    _objReturn.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objReturn = _objStoreCoupon.DeleteCouponCode(id);
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreController ", "DeleteCoupan(long)", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objReturn);
        }

        /// <summary>
        /// Sets the Status of a tbl_coupon_master row. Both arguments are ints, so the statement
        /// text holds only numbers; id 7 and sts 0 give "Update tbl_coupon_master set Status=0
        /// where CouponID=7".
        /// </summary>
        [HttpPost]
        public JsonResult activeDeactiveCoupan(int id, int sts)
        {
            Response<SliderImage> objMenu = new Response<SliderImage>();

            try
            {
                int _s = CheckSessionValue();
                if (_s == 0)
                {
                    objMenu.status = "TimeOut";
                    objMenu.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    String _query = "Update tbl_coupon_master set Status=" + sts.ToString() + " where CouponID=" + id.ToString();
                    _sqlConn = new MySqlConnection(_ConStr);
                    _sqlConn.Open();
                    _sqlCmd = new MySqlCommand(_query, _sqlConn);
                    _sqlCmd.ExecuteNonQuery();
                    _sqlConn.Close();
                    // As with products, success is reported without checking how many rows
                    // changed.
                    objMenu.status = "Success";
                    objMenu.errorMessage = "Data Successfully Saved";
                }
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreController ", "activeDeactiveCoupan", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objMenu.status = "Failed";
                objMenu.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(objMenu);
        }

        /// <summary>
        /// Checks Session["UserId"] directly rather than calling CheckSessionValue, and redirects
        /// to Login on the home controller when it is absent.
        /// </summary>
        [HttpGet]
        public ActionResult CustomerList()
        {
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {

                return View();

            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }

        /// <summary>
        /// Loads the customer list through GetCustomerDetails without passing a store id and
        /// without a session check, then renders _PartialCustList.
        /// </summary>
        [HttpPost]
        public PartialViewResult CustomerTable()
        {
            DbCustomerDetails _prodRev = new DbCustomerDetails();
            List<StoreCustomerDetails> _obj = new List<StoreCustomerDetails>();
            try
            {
               
                _obj = _prodRev.GetCustomerDetails();


                return PartialView("_PartialCustList", _obj);
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreController ", "CustomerTable", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }

        /// <summary>
        /// Passes id and fid unchanged to _BlockCustomer and returns its ReturnConformation. There
        /// is no session check, and an exception is rethrown, so the client gets an error response
        /// instead of a "Failed" JSON reply.
        /// </summary>
        [HttpPost]
        public JsonResult BlockCust(long id,int fid)
        {
            DbCustomerDetails odjin = new DbCustomerDetails();
            ReturnConformation objReturn = new ReturnConformation();
            try
            {
                objReturn = odjin._BlockCustomer( id,fid);
                return Json(objReturn);
            }
            catch (Exception ex)
            {
                String UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                int _res = CommonMethods.ErrorLogEntry("StoreController ", "BlockCust", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }

        /// <summary>
        /// Has no HTTP verb attribute, so it answers any request method. It uses the same UserId
        /// check as CustomerList and redirects to Login when that value is absent.
        /// </summary>
        public ActionResult StoreSearchProduct()
        {
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {

                return View();

            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }
    }
}
