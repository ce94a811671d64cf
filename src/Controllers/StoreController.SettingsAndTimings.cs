/*
 * These are store panel actions for four things: tax-code-to-category settings, bulk price update
 * settings, weekly time slots (per-category sale times, store opening times and delivery times),
 * and the virtual item page. Each action reads the user and store ids from the ASP.NET session and
 * hands storage to a Db* helper object or to _objSotreSetting. It then returns a view, a partial
 * view or a JSON status object. Most actions that write data first call CheckSessionValue, where 0
 * means the session is gone. Caught exceptions are logged through CommonMethods.ErrorLogEntryPanel
 * and become a "Failed" status with a generic message. The three time-slot savers replace the
 * stored set: they delete the existing rows, insert each posted slot whose times are not "00:00",
 * and report success only when every insert succeeded.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Allarel.Filters;
using Allarel.Models;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PagedList;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// TAXCODE SETTING
        /// </summary>
        [HttpPost]
        public PartialViewResult TaxCodeSetting(string form)
        {
           
            // The model is created before the try block so the catch block can set status fields
            // on it, and the partial view always gets a model.
            ReturnTaxCodesetting objTaxCode = new ReturnTaxCodesetting();
            DbTaxCodeDetail objDbTaxCode = new DbTaxCodeDetail();
            try
            {
                // These select lists feed the tax code and category dropdowns in the partial. If
                // either list builder throws, the settings list below is never loaded.
                ViewBag.TaxCode = new SelectList(GetTaxCodeList(0), "Value", "Text");
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                // This replaces the empty model with the stored settings list. On an exception the
                // empty model is kept and only its status fields are filled.
                objTaxCode = objDbTaxCode.TaxCodeSettingList();
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session entry into an empty string instead of
                // throwing, so logging still works after the session has expired.
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                CommonMethods.ErrorLogEntryPanel("Store ", "TaxCodeSetting", ex.Message, userid, storeid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // The "Failed" status and the message travel inside the model, so the partial can
                // tell an error from an empty list.
                objTaxCode.status ="Failed" ;
                objTaxCode.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_TaxCodeSettingPartial", objTaxCode);
        }

        /// <summary>
        /// TAXCODE SETTING
        /// </summary>
        [HttpPost]
        public PartialViewResult TaxCodeSettingTable(long ID)
        {

            ReturnTaxCodesetting objTaxCode = new ReturnTaxCodesetting();
            DbTaxCodeDetail objDbTaxCode = new DbTaxCodeDetail();
            try
            {
                // An ID of 0 loads nothing. The partial then renders with the empty model and no
                // status set.
                if (ID != 0)
                {
                    // This loads the single setting row for the given ID into the same partial
                    // used by TaxCodeSetting.
                    objTaxCode = objDbTaxCode.TaxCodeSettingByID(ID);
                }

            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                CommonMethods.ErrorLogEntryPanel("Store ", "TaxCodeSettingtable", ex.Message, userid, storeid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objTaxCode.status = "Failed";
                objTaxCode.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_TaxCodeSettingPartial", objTaxCode);
        }

        /// <summary>
        /// TAXCODE SETTING
        /// </summary>
        [HttpPost]
        public JsonResult CreateTaxCodeSetting()
        {
            // The response object is created up front so the session-timeout branch and the catch
            // block can both fill it before it is serialized.
            ResponseConform objResponseConfirm = new ResponseConform();
            List<TaxCodeSetting> objTaxCodeList = new List<TaxCodeSetting>();
            TaxCodeSetting objTaxeCode = new TaxCodeSetting();
            DbTaxCodeDetail objDbTaxCode = new DbTaxCodeDetail();
            try
            {
                // A result of 0 means the session has expired. The client gets "TimeOut" and the
                // shared session-expired message, and no database call is made.
                int flag = CheckSessionValue();
                if (flag == 0)
                {
                    objResponseConfirm.status = "TimeOut";
                    objResponseConfirm.errorMessage = Constant._sessionExpiredMessage;

                }
                else
                {

                    // A posted ID that is present and not "0" selects the update path. A missing
                    // ID or "0" falls through to insert. The form values stay strings and go
                    // straight into the model.
                    if (Request.Form["ID"] != "0" && Request.Form["ID"] != null)
                    {
                        objTaxeCode.ID = Request.Form["ID"];
                        objTaxeCode.CategoryID = Request.Form["Category"];
                        objTaxeCode.StoreID = Request.Form["percentage"];
                        objTaxeCode.TaxCodeID = Request.Form["taxcode"];
                        // The helper's response object replaces the local one as it is, so its
                        // status and message are whatever the update returns.
                        objResponseConfirm = objDbTaxCode.UpdateTaxCodeSetting(objTaxeCode);
                    }
                    else
                    {               
                        // The insert path sets only CategoryID and TaxCodeID and leaves ID unset.
                        objTaxeCode.CategoryID = Request.Form["Category"];
                        objTaxeCode.TaxCodeID = Request.Form["taxcode"];
                        objResponseConfirm = objDbTaxCode.InsertTaxCodeSetting(objTaxeCode);
                    }
                }
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                CommonMethods.ErrorLogEntryPanel("Store ", "CreateTaxCodesetting", ex.Message, userid, storeid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objResponseConfirm.status = "Failed";
                objResponseConfirm.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(objResponseConfirm);
        }

        [HttpPost]
        public JsonResult DeleteTaxCodeSetting(long id)
        {
            ResponseConform objResponse = new ResponseConform();
            List<TaxCodeSetting> objTaxCodeList = new List<TaxCodeSetting>();
            mStoreMaster objmStoreMst = new mStoreMaster();
            DbTaxCodeDetail objDbTaxCode = new DbTaxCodeDetail();
            try
            {
                // The session check comes first, so an expired session never reaches the delete.
                int flag = CheckSessionValue();
                if (flag == 0)
                {
                    objResponse.status = "TimeOut";
                    objResponse.errorMessage = Constant._sessionExpiredMessage;

                }
                else
                {
                    // The id from the request goes straight to the helper, and its response is
                    // returned unchanged as JSON.
                    objResponse = objDbTaxCode.DeleteTaxCodeSetting(id);
                }
            }

            catch (Exception ex)
            {
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteTaxCodesetting", ex.Message, userid, storeid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objResponse.status = "Failed";
                objResponse.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(objResponse);
        }

        /// <summary>
        /// BULK PRICE UPDATE SETTING
        /// </summary>
        [HttpGet]
        public ActionResult BulkPriceUpdateSetting()
        {
            // On an expired session this GET action redirects to Home/Login instead of returning a
            // status object.
            int flag = CheckSessionValue();
            if (flag == 0)
            {
                ReturnConformation objRetrunResponse = new ReturnConformation();
                objRetrunResponse.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                BulkPriceUpdateSetting objBulkPriceUpdateSetting = new BulkPriceUpdateSetting();
                // Convert.ToInt32 turns a missing session entry into 0, so the lookup below then
                // runs with store id 0.
                int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
                int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
                try
                {
                    // This loads the bulk price settings of the current store. If it throws, the
                    // view gets the freshly created empty object and ViewBag carries the error
                    // text.
                    objBulkPriceUpdateSetting = _objSotreSetting.BulkPriceDetailByID(storeid);
                    

                }
                catch (Exception ex)
                {
                    CommonMethods.ErrorLogEntryPanel("Store", "BulkPriceUpdateSetting()", ex.Message, Convert.ToString(userid), Convert.ToString(storeid), "Panel Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return View(objBulkPriceUpdateSetting);
            }
        }

        [HttpPost]
        public PartialViewResult BulkPriceUpdateSettingTable()
        {
            BulkPriceUpdateSetting objResponse = new BulkPriceUpdateSetting();
            // These are read outside the try block, so the catch block can log them.
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
               // The store id goes through Convert.ToUInt32 here. A negative session value raises
               // OverflowException, which the catch block logs, and the partial gets the empty
               // model.
               objResponse = _objSotreSetting.BulkPriceDetailByID(Convert.ToUInt32(storeid));
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("StoreController ", "BulkPriceUpdateSettingTable", ex.Message, Convert.ToString(userid), Convert.ToString(storeid), "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_BulkPriceUpdateSettingPartial", objResponse);
        }

        [HttpPost]
        public JsonResult CreateBulkPriceUpdateSetting(BulkPriceUpdateSetting _objInput)
        {
            ResponseConform objResponse = new ResponseConform();
           
            try
            {
                // An expired session is reported here as "Failed" with the session-expired
                // message, not as "TimeOut" as in the tax code actions.
                int flag = CheckSessionValue();
                if (flag == 0)
                {
                    objResponse.errorMessage = Constant._sessionExpiredMessage;
                    objResponse.status = "Failed";
                }
                else
                {
                    // The model bound from the posted form is passed to the save routine without
                    // changes. Its result becomes the JSON reply.
                    objResponse = _objSotreSetting.BulkPriceUpdateSettingSave(_objInput);
                }
                    
                 
            }
            catch (Exception ex)
            {
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                CommonMethods.ErrorLogEntryPanel("StoreController ", "CreateBulkPriceUpdateSetting", ex.Message, userid, storeid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objResponse.status = "Failed";
                objResponse.errorMessage = "Something went wrong, Please try again !!";
                
            }
            

            return Json(objResponse);
        }


        /// <summary>
        /// SET SALE TIME BY CATEGEORY
        /// </summary>
        public ActionResult SetSaleTime()
        {
            // This fills the category dropdown the page uses to choose whose sale times to edit.
            // The times themselves are fetched through GetSaleTime.
            ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
            return View();
        }

        [HttpPost]
        public JsonResult SaveSaleTime(List<SaleTimeSetting> objSaleTimeList, string catid)
        {
            DbSaleTime objDbSaleTime = new DbSaleTime();
            List<SaleTimeSetting> objList = new List<SaleTimeSetting>();
            ResponseSaleTimeSetting objResponseSaleTimeSetting = new ResponseSaleTimeSetting();
            int flag = 0;
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            int dbflag = 0;
            int count = 0;

            // Existing slots for this category and store are deleted before any insert, so the
            // posted list replaces what was stored and is not merged with it.
            if (objDbSaleTime.GetSaleTime(Convert.ToInt32(catid), storeid).Count > 0)
            {
                objDbSaleTime.DeleteSaleTime(Convert.ToInt32(catid), storeid);

            }
            // With a null or empty list, the old slots are already gone by this point. The
            // response is returned without its status or message set here.
            if (objSaleTimeList != null && objSaleTimeList.Count > 0)
            {
                foreach (var item in objSaleTimeList)
                {
                    SaleTimeSetting objSaleTime = new SaleTimeSetting();
                    objSaleTime.catid = catid;
                    objSaleTime.weekday = item.weekday;
                    objSaleTime.starttime = item.starttime;
                    objSaleTime.endtime = item.endtime;
                    // The store id on each saved row comes from the session, not from the posted
                    // item.
                    objSaleTime.storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                    // A slot whose start or end is "00:00" is skipped and not counted. That lets
                    // the page leave a day with no times out of storage.
                    if (!objSaleTime.starttime.Equals("00:00") && !objSaleTime.endtime.Equals("00:00"))
                    {
                        // count tracks attempted inserts and flag tracks inserts whose helper
                        // returned 1. Any other return value counts as a failure.
                        dbflag = objDbSaleTime.SaveSaleTime(objSaleTime);
                        count++;
                        if (dbflag == 1)
                            flag++;
                    }

                }

                // For example, three posted slots, one with start "00:00", give count 2. If one of
                // the two inserts returns 1 and the other 0, flag is 1, so the reply is "Fail",
                // but the successful row stays stored.
                if (count==flag)
                {
                    objResponseSaleTimeSetting.status = "Success";
                    objResponseSaleTimeSetting.errorMessage = "Sale Time Updated Successfully";
                }
                else
                {
                    objResponseSaleTimeSetting.status = "Fail";
                    objResponseSaleTimeSetting.errorMessage = "Something Went Wrong";
                }

            }


            return Json(objResponseSaleTimeSetting);
        }

        [HttpPost]
        public JsonResult GetSaleTime(string catid)
        {
            DbSaleTime objDbSaleTime = new DbSaleTime();
            List<SaleTimeSetting> objListSaleTimeSetting = new List<SaleTimeSetting>();
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            // Convert.ToInt32 turns a null catid into 0. The list for the current session store is
            // returned as JSON for the page to fill its fields.
            objListSaleTimeSetting = objDbSaleTime.GetSaleTime(Convert.ToInt32(catid), storeid);
            return Json(objListSaleTimeSetting);
        }


        // GET STORE TIMINGS

        public ActionResult StoreTimings()
        {           
            // This renders only the page. The stored times are loaded afterwards through
            // GetStoreTime, and edits are posted to SaveStoreTime.
            return View();
        }

        [HttpPost]
        public JsonResult SaveStoreTime(List<SaleTimeSetting> objSaleTimeList)
        {
            DbStoreTimngs objDbStoreTimings = new DbStoreTimngs();
            List<SaleTimeSetting> objList = new List<SaleTimeSetting>();
            ResponseSaleTimeSetting objResponseSaleTimeSetting = new ResponseSaleTimeSetting();
            int flag = 0;
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            int dbflag = 0;
            int count = 0;

            // All stored opening times for the store are removed first, so the posted list becomes
            // the full new set.
            if (objDbStoreTimings.GetStoreTime(storeid).Count > 0)
            {
                objDbStoreTimings.DeleteStoreTime(storeid);

            }
            // With a null or empty list, the old rows are already deleted and the status fields
            // are not set here.
            if (objSaleTimeList != null && objSaleTimeList.Count > 0)
            {
                foreach (var item in objSaleTimeList)
                {
                    SaleTimeSetting objSaleTime = new SaleTimeSetting();
                    objSaleTime.weekday = item.weekday;
                    objSaleTime.starttime = item.starttime;
                    objSaleTime.endtime = item.endtime;
                    objSaleTime.storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                    // Slots with a "00:00" start or end are skipped and not counted, as in
                    // SaveSaleTime.
                    if (!objSaleTime.starttime.Equals("00:00") && !objSaleTime.endtime.Equals("00:00"))
                    {
                        dbflag = objDbStoreTimings.SaveStoreTime(objSaleTime);
                        count++;
                        if (dbflag == 1)
                            flag++;
                    }

                }

                // The reply is "Success" only when every attempted insert returned 1. Rows
                // inserted before a failure are not undone.
                if (count == flag)
                {
                    objResponseSaleTimeSetting.status = "Success";
                    objResponseSaleTimeSetting.errorMessage = "Store Time Updated Successfully";
                }
                else
                {
                    objResponseSaleTimeSetting.status = "Fail";
                    objResponseSaleTimeSetting.errorMessage = "Something Went Wrong";
                }

            }


            return Json(objResponseSaleTimeSetting);
        }

        [HttpPost]
        public JsonResult GetStoreTime()
        {
            DbStoreTimngs objDbStoreTimings = new DbStoreTimngs();
            List<SaleTimeSetting> objListSaleTimeSetting = new List<SaleTimeSetting>();
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            // This returns the store's opening-time rows for the session store id, using the same
            // SaleTimeSetting shape as sale times.
            objListSaleTimeSetting = objDbStoreTimings.GetStoreTime(storeid);
            return Json(objListSaleTimeSetting);
        }

        // Store delivery time

        [HttpPost]
        public JsonResult SaveStoreDeliveryTime(List<SaleTimeSetting> objSaleTimeList)
        {
            DbStoreDeliveryTimings objDbStoreDeliveryTimings = new DbStoreDeliveryTimings();
            List<SaleTimeSetting> objList = new List<SaleTimeSetting>();
            ResponseSaleTimeSetting objResponseSaleTimeSetting = new ResponseSaleTimeSetting();
            int flag = 0;
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            int dbflag = 0;
            int count = 0;

            // The delete-then-insert replacement is repeated here for delivery times, keyed only
            // by the session store id.
            if (objDbStoreDeliveryTimings.GetStoreDeliveryTime(storeid).Count > 0)
            {
                objDbStoreDeliveryTimings.DeleteStoreDeliveryTime(storeid);

            }
            if (objSaleTimeList != null && objSaleTimeList.Count > 0)
            {
                foreach (var item in objSaleTimeList)
                {
                    SaleTimeSetting objSaleTime = new SaleTimeSetting();
                    objSaleTime.weekday = item.weekday;
                    objSaleTime.starttime = item.starttime;
                    objSaleTime.endtime = item.endtime;
                    // The store id on each row is taken from the session, as in the other two
                    // savers.
                    objSaleTime.storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);


                    // A "00:00" start or end leaves that day's delivery slot out of storage.
                    if (!objSaleTime.starttime.Equals("00:00") && !objSaleTime.endtime.Equals("00:00"))
                    {
                        dbflag = objDbStoreDeliveryTimings.SaveStoreDeliveryTime(objSaleTime);
                        count++;
                        if (dbflag == 1)
                            flag++;
                    }

                }

                // A single insert that does not return 1 makes the whole reply "Fail", while the
                // other inserted rows remain.
                if (count == flag)
                {
                    objResponseSaleTimeSetting.status = "Success";
                    objResponseSaleTimeSetting.errorMessage = "Delivery Time Updated Successfully";
                }
                else
                {
                    objResponseSaleTimeSetting.status = "Fail";
                    objResponseSaleTimeSetting.errorMessage = "Something Went Wrong";
                }

            }


            return Json(objResponseSaleTimeSetting);
        }

        [HttpPost]
        public JsonResult GetStoreDeliveryTime()
        {
            DbStoreDeliveryTimings objDbStoreDeliveryTimings = new DbStoreDeliveryTimings();
            List<SaleTimeSetting> objListSaleTimeSetting = new List<SaleTimeSetting>();
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            // This returns the delivery slots for the session store as JSON in the same shape the
            // save action accepts.
            objListSaleTimeSetting = objDbStoreDeliveryTimings.GetStoreDeliveryTime(storeid);
            return Json(objListSaleTimeSetting);
        }
        //Virtual item setting

        /// <summary>
        /// ADD VIRTUAL ITEM FOR SETTING PRICES 
        /// </summary>

        [HttpGet]
        public ActionResult AddVirtualItem()
        {
            // An expired session sends the user to Home/Login before any category data is built.
            int flag = CheckSessionValue();
            if (flag == 0)
            {
                ReturnConformation objRetrunResponse = new ReturnConformation();
                objRetrunResponse.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                // The category dropdown is built with the same GetCatList(0) call used by the tax
                // code and sale time pages.
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                return View();
            }
        }
    }
}
