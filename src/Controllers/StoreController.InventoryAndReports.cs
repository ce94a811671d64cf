/*
 * Serves the store admin panel's inventory and report endpoints. GET page actions check for a
 * logged-in session and either render their view or redirect to Home/Login. The POST actions read
 * an optional date range and call a data-layer method on DbStoreProductDetails, DbVirtualItem or
 * ReportDetail, then return the rows as JSON or as a partial view. Most handlers catch exceptions
 * and return an empty or default result, logging the session's user and store ids first
 * (GetOrderREjectdoordashList skips the logging). getProductyUpc, DeliveryBoyListReport and
 * ReportLowStockItemsDetails instead rethrow after logging. The StoreID in session limits the
 * delivery boy list and the low-stock report to one store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using Allarel.Filters;

using MySql.Data.MySqlClient;

using Allarel.Models;

using Nexmo.Api;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {

        #region Inventory

        /// <summary>
        /// Looks up one store product by the UPC passed as ID and returns it as JSON. It does no
        /// session check. On failure it logs and then rethrows, so the caller gets an error
        /// response rather than a status object.
        /// </summary>
        [HttpPost]
        public JsonResult getProductyUpc(string ID)
        {
            DbStoreProductDetails _objItem = new DbStoreProductDetails();
            int result = 0;
            StoreProductDetails item = new StoreProductDetails();
            try
            {
                item = _objItem.GetStoreItemsDetailsByUPC(ID);
                return Json(item);
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session entry into an empty string instead of
                // throwing, so logging still works after the session has expired.
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                result = CommonMethods.ErrorLogEntry("Store ", "getProductyUpc", ex.Message, uid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // A bare throw keeps the original stack trace, so the MVC error handling sees the
                // real exception.
                throw;
            }
        }

        /// <summary>
        /// Returns the size assignment rows for the product described by _objinput, fetched through
        /// DbVirtualItem.getAssignSizeDetails. The JSON body is the list ids on every path. When
        /// the session has expired or the lookup throws, the client receives the empty list created
        /// at the start.
        /// </summary>
        [HttpPost]
        public JsonResult GetAssignSizeRecords(Allarel.Models.AssignProductSizelistproduct _objinput)
        {
            AssignProductSizelistproduct _objoutput = new AssignProductSizelistproduct();
            List<AssignProductSizelistproduct> ids = new List<AssignProductSizelistproduct>();
            DbVirtualItem _objDbVirtualItem = new DbVirtualItem();
            int result = 0;
            try
            {

                // A result of 0 is treated as an expired session. Any other value lets the lookup
                // run.
                int _intfalgSessionCheck = CheckSessionValue();
                if (_intfalgSessionCheck == 0)
                {
                    _objoutput.status = "TimeOut";
                    _objoutput.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    ids = _objDbVirtualItem.getAssignSizeDetails(_objinput);
                }







            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetAssignSizeRecords", ex.Message, uid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objoutput.status = "Failed";
                _objoutput.errorMessage = "Something went wrong, Please try again !!";
            }
            // AllowGet permits the list to be serialized for a GET response, but the HttpPost
            // attribute means only POST requests reach this action.
            return Json(ids, JsonRequestBehavior.AllowGet);

        }




        /// <summary>
        /// Saves store-wise size assignments from _objinput through
        /// DbVirtualItem.UpdateItemSizeStoreWise and returns that call's result as JSON. When the
        /// session has expired or the update throws, the response is a fresh object whose status is
        /// "TimeOut" or "Failed" with a matching errorMessage, so the client can branch on status.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateAssignSizeRecords(Allarel.Models.AssignProductSizelistproduct _objinput)
        {
            AssignProductSizelistproduct _objoutput = new AssignProductSizelistproduct();

            DbVirtualItem _objDbVirtualItem = new DbVirtualItem();
            int result = 0;
            try
            {
                int _intfalgSessionCheck = CheckSessionValue();
                if (_intfalgSessionCheck == 0)
                {
                    _objoutput.status = "TimeOut";
                    _objoutput.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The returned object replaces _objoutput entirely, so on success its status
                    // and message come from the data layer.
                    _objoutput = _objDbVirtualItem.UpdateItemSizeStoreWise(_objinput);
                }







            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetAssignSizeRecords", ex.Message, uid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objoutput.status = "Failed";
                _objoutput.errorMessage = "Something went wrong, Please try again !!";

            }
            return Json(_objoutput, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Renders the add-inventory page only when a UserId is in session, and redirects to
        /// Home/Login otherwise. It tests UserId directly instead of calling CheckSessionValue.
        /// </summary>
        [HttpGet]
        public ActionResult AddStoreInventory()
        {
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {
                return View();
            }
            else
            {
                return RedirectToAction("Login", "Home");
            }
        }

        #endregion Inventory

        #region Reports

        /* Dispaly Login user Order information */
        [HttpPost]
        public PartialViewResult ReportOrderHistoryData(string FromDateId, string ToDateId, string flagid)
        {
            // Starts empty so that the partial view still renders, with no rows, when date parsing
            // or the query fails.
            List<ReportOrderHostory> objReportOrderHostory = new List<ReportOrderHostory>();
            try
            {
                // Both bounds default to today's date at midnight. They are replaced only when
                // neither parameter is the sentinel "0". For example, FromDateId "0" with any
                // ToDateId leaves the range as today to today.
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    // Convert.ToDateTime parses with the server's current culture, so the posted
                    // date text must match that format. An unparseable value throws and lands in
                    // the catch, which yields an empty report.
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);
                }

                objReportOrderHostory = _objReportDetail.GetOrderHGistoryData(_fromDate, _ToDate, flagid);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                // The error is logged and swallowed. The partial receives the empty list, and
                // ViewBag.errorMessage is available to it.
                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportOrderHistoryData", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_OrderHistoryData", objReportOrderHostory);
        }
        /* Dispaly Login user Product information */
        [HttpPost]
        public PartialViewResult ReportSalesCategoryWise(string FromDateId, string ToDateId, string cid, string bid)
        {
            // Uses the same "0" date-range rule as ReportOrderHistoryData. The cid and bid strings
            // go to ReportDetail.ReportSalesCategoryWise as they arrive.
            List<ReportCategoryBrandSizeWise> objReportDetail = new List<ReportCategoryBrandSizeWise>();
            try
            {
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);
                }

                objReportDetail = _objReportDetail.ReportSalesCategoryWise(_fromDate, _ToDate, cid, bid);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportSalesCategoryWise", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_ProductSelesDetailData", objReportDetail);
        }
        /* Dispaly Login user Product information Brand Wise*/
        [HttpPost]
        public PartialViewResult ReportSalesBrandWise(string FromDateId, string ToDateId, string bid)
        {
            // Uses the same date-range rule. Only the bid filter is forwarded, to
            // ReportDetail.ReportSalesBrandWise.
            List<ReportCategoryBrandSizeWise> objReportDetail = new List<ReportCategoryBrandSizeWise>();
            try
            {
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);
                }

                objReportDetail = _objReportDetail.ReportSalesBrandWise(_fromDate, _ToDate, bid);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportSalesBrandWise", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_CancelRejectedOrderDetailsData", objReportDetail);
        }
        /* Dispaly Login user Product information Size Wise */
        [HttpPost]
        public PartialViewResult ReportSalesSizeWise(string FromDateId, string ToDateId)
        {
            // Uses the same date-range rule with no extra filter. The rows come from
            // ReportDetail.ReportSalesSizeWise.
            List<ReportCategoryBrandSizeWise> objReportDetail = new List<ReportCategoryBrandSizeWise>();
            try
            {
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);
                }
                objReportDetail = _objReportDetail.ReportSalesSizeWise(_fromDate, _ToDate);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportSalesSizeWise", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_ProductSelesFilterbyDateDetailData", objReportDetail);
        }

        /* Delivery Boy */

        public List<SelectListItem> DeliveryBoyListReport()
        {
            // Builds the dropdown items of active delivery boys for the store held in session. The
            // list is read directly with SQL through objDAL rather than through ReportDetail.
            string strQuery = "";
            List<SelectListItem> Deliveryboylst = new List<SelectListItem>();
            try
            {

                // Without a StoreID in session the id stays 0, so the query filters on StoreID =
                // 0.
                long _intStoreId = 0;
                if (Session["StoreID"] != null)
                {
                    _intStoreId = Convert.ToInt64(Session["StoreID"]);
                }

                // Because _intStoreId is a long, the text spliced into the SQL is always a number.
                // Only rows with isactive = 1 are listed, ordered by FirstName.
                strQuery = "select * from tbl_deliveryboy_detail where StoreID= " + _intStoreId + " and isactive =1 order by FirstName";
                // _ds and objDAL are not declared in this method, so they are controller instance
                // members. Assigning _ds here replaces whatever that field held before.
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(strQuery);


                // The placeholder with Value "0" is added before any rows, so it comes first even
                // when the store has no delivery boys.
                Deliveryboylst.Add(new SelectListItem { Value = "0", Text = "--Select Delivery Boy--" });
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // Text joins FirstName and LastName with a space. A DBNull column converts to
                    // an empty string, so FirstName "A" with a null LastName gives "A ".
                    Deliveryboylst.Add(new SelectListItem { Value = dr["DeliveryBoyID"].ToString(), Text = dr["FirstName"].ToString() + " " + dr["LastName"].ToString() });
                }
                return Deliveryboylst;
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController ", "DeliveryBoyListReport", ex.Message, uid, sid, "Panel Side");
                // Rethrown after logging, so DeliveryBoyReport fails instead of showing an empty
                // dropdown.
                throw;
            }

        }

        /// <summary>
        /// An expired session (CheckSessionValue returns 0) redirects to Home/Login. Otherwise the
        /// view gets ViewBag.DeliveryboyList, with each item's Value used as the option value and
        /// Text as the label.
        /// </summary>
        [HttpGet]
        public ActionResult DeliveryBoyReport()
        {
            int _intfalgSessionCheck = CheckSessionValue();
            if (_intfalgSessionCheck == 0)
            {
                ReturnConformation _objResult = new ReturnConformation();
                _objResult.Status = Constant._sessionExpiredMessage;

                return RedirectToAction("Login", "Home");
            }
            else
            {
                // DeliveryBoyListReport queries the database on every page load, and its
                // exceptions propagate out of this action.
                ViewBag.DeliveryboyList = new SelectList(DeliveryBoyListReport(), "Value", "Text");

                return View();

            }
        }

        /* Dispaly Login user Order History Data Delivery Boy Wise
        */
        [HttpPost]
        public PartialViewResult ReportOrderHistoryDataDelBoyWise(string FromDateId, string ToDateId, string did)
        {
            // Uses the same date-range rule. The did string is forwarded to
            // GetOrderHGistoryDataDelBoyWise, and the result is rendered as the delivery boy
            // partial.
            List<ReportOrderHostory> objReportOrderHostory = new List<ReportOrderHostory>();
            try
            {
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);
                }

                objReportOrderHostory = _objReportDetail.GetOrderHGistoryDataDelBoyWise(_fromDate, _ToDate, did);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportOrderHistoryDataDelBoyWise", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_PartialDeliveryBoyReport", objReportOrderHostory);
        }

        /// <summary>
        /// Renders only when a UserId is in session. The "home" controller name differs in case
        /// from "Home" elsewhere, but MVC matches controller names case-insensitively, so both
        /// redirects reach the same controller.
        /// </summary>
        [HttpGet]
        public ActionResult CouponRedeemReport()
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
        /// Uses the same session gate as CouponRedeemReport.
        /// </summary>
        [HttpGet]
        public ActionResult OfferRedeemReport()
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

        /* Dispaly Login user Coupon Redeem information */
        [HttpPost]
        public PartialViewResult ReportGetCouponRedeemDetails(string FromDateId, string ToDateId, int flagid)
        {
            // Here flagid is bound as an int, unlike the string flag in ReportOrderHistoryData. A
            // missing value fails binding of this non-nullable parameter before the action body
            // runs, so the catch below never sees it.
            List<ReturnCouponReddemDetails> objReturnCouponReddemDetails = new List<ReturnCouponReddemDetails>();
            try
            {
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                ReportDetail _objReportDetail = new ReportDetail();

                if (FromDateId != "0" && ToDateId != "0")
                {
                    _fromDate = Convert.ToDateTime(FromDateId);
                    _ToDate = Convert.ToDateTime(ToDateId);


                }
                objReturnCouponReddemDetails = _objReportDetail.ReportGetCouponRedeemDetails(_fromDate, _ToDate, flagid);
            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportGetCouponRedeemDetails", ex.Message, uid, sid, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_CouponRedeemPartial", objReturnCouponReddemDetails);
        }

        /// <summary>
        /// Uses the same session gate as the other report pages.
        /// </summary>
        [HttpGet]
        public ActionResult ReportOrderRejectedByDoordash()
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
        /// Reads the range from _objinput.FromDate and ToDate with the same "0" sentinel and
        /// returns the Repororderrejectdoordash result as JSON. There is no session check.
        /// </summary>
        [HttpPost]
        public JsonResult GetOrderREjectdoordashList(ReportOrderRejectDoorDsh _objinput)
        {
            ReturnReportOrderRejectDoordsh _objoutput = new ReturnReportOrderRejectDoordsh();
            ReportDetail _objReportDetail = new ReportDetail();
            try
            {
                // Defaults to today, as in the partial-view reports. A null _objinput would also
                // raise inside the try.
                DateTime _fromDate = DateTime.Now.Date;
                DateTime _ToDate = DateTime.Now.Date;

                if (_objinput.FromDate != "0" && _objinput.ToDate != "0")
                {
                    _fromDate = Convert.ToDateTime(_objinput.FromDate);
                    _ToDate = Convert.ToDateTime(_objinput.ToDate);
                }

                _objoutput = _objReportDetail.Repororderrejectdoordash(_fromDate, _ToDate);
            }
            catch (Exception)
            {
                
                
            }

            return Json(_objoutput);
        }

        /// <summary>
        /// Uses the same session gate as the other report pages.
        /// </summary>
        [HttpGet]
        public ActionResult LowStockItemsDetails()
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

        /* Dispaly Login user Product information */
        [HttpPost]
        public PartialViewResult ReportLowStockItemsDetails()
        {
            // Filled only on success. On failure the method rethrows, so this partial is never
            // rendered empty.
            List<ReportLowStockItems> objReportDetail = new List<ReportLowStockItems>();
            try
            {

                // The store id from session, or 0 when it is absent, limits the low-stock query to
                // that store.
                long _intStoreId = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    _intStoreId = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                ReportDetail _objReportDetail = new ReportDetail();
                objReportDetail = _objReportDetail.ReportLowStockItems(Convert.ToInt64(_intStoreId));

            }
            catch (Exception ex)
            {
                string uid = Convert.ToString(Session["UserId"]);
                string sid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                // Logs through ErrorLogEntry rather than ErrorLogEntryPanel as most report actions
                // do, then rethrows so the request fails.
                int result = CommonMethods.ErrorLogEntry("StoreController", "ReportLowStockItemsDetails", ex.Message, uid, sid, "Panel Side");
                throw;
            }

            return PartialView("_LowStockItemsPartial", objReportDetail);
        }

        /* Dispaly Login user Product information */
        [HttpGet]
        public ActionResult ReportProductSalesDetails()
        {
            // Renders the product sales page only for a logged-in user. Its rows are loaded by the
            // POST partial actions above.
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {
                return View();
            }
            else
            {
                return RedirectToAction("Login", "home");
            }

        }

        #endregion Reports
    }



}
