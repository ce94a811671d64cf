/*
 * Serves store-panel pages and AJAX endpoints for delivery-boy "Volet" records and for product
 * sales reports. Plain GET actions check the session, fill category and brand dropdowns where a
 * page needs them, and return the page. POST actions pass request values to DbDeliveryboyVolet or
 * DbStoreReportsDetails. They return either a partial view that the page loads into itself or a
 * JSON response. Every action that catches an exception logs it through CommonMethods with the
 * session's UserId and StoreID and sets ViewBag.errorMessage. BulkPriceUpdate rethrows after
 * logging. The others return an empty or "Failed" model instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Allarel.Models;

using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using Nexmo.Api;
using Allarel.Filters;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// Renders the transaction history for the given hisid as a partial view. If the database
        /// call throws, the view still gets the freshly created model, now marked "Failed" with an
        /// error message, so it can show the failure instead of breaking the page.
        /// </summary>
        [HttpPost]
        public PartialViewResult DeliveryboyVoletTransectionhisList(string hisid)
        {

            DeliveryboyVoletListsDetails LProvider = new DeliveryboyVoletListsDetails();

            DbDeliveryboyVolet db = new DbDeliveryboyVolet();
            try
            {
                LProvider = db.GetDeliveryBoyVoletTransectionhisList(hisid);

            }
            catch (Exception ex)
            {
                // The session values are read only for the error log. Convert.ToString turns a
                // missing session entry into an empty string, so logging still works after the
                // session has expired.
                string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "DeliveryboyVoletTransectionhisList", ex.Message, useridid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                LProvider.status = "Failed";
                LProvider.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_DeliveryboyVoletTransectionhisList", LProvider);
        }

        /// <summary>
        /// Passes the ids string unchanged to SavePaidVolet and returns its ResponseConform as
        /// JSON. AllowGet only permits JSON for GET. The HttpPost attribute still limits this
        /// action to POST requests.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDeliveryBoyVolet(string ids)
        {
            ResponseConform report = new ResponseConform();
            DbDeliveryboyVolet cust = new DbDeliveryboyVolet();
            int status = 0;
            try
            {
                report = cust.SavePaidVolet(ids);
            }
            catch (Exception ex)
            {
                string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                status = CommonMethods.ErrorLogEntry("StoreController ", "SaveDeliveryBoyVolet", ex.Message, useridid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // On failure the client gets a new ResponseConform with status "Failed", so the
                // script reading the JSON can check one field in both cases.
                report.status = "Failed";
                report.errorMessage = "Something went wrong, Please try again !!";

            }

            return Json(report, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same request and response shape as SaveDeliveryBoyVolet. The single delhiddid value is
        /// handed to AllSavePaidVolet, which does the saving.
        /// </summary>
        [HttpPost]
        public JsonResult AllSaveDeliveryBoyVolet(string delhiddid)
        {
            ResponseConform report = new ResponseConform();
            DbDeliveryboyVolet cust = new DbDeliveryboyVolet();
            int status = 0;
            try
            {
                report = cust.AllSavePaidVolet(delhiddid);
            }
            catch (Exception ex)
            {
                string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                status = CommonMethods.ErrorLogEntry("StoreController ", "AllSaveDeliveryBoyVolet", ex.Message, useridid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                report.status = "Failed";
                report.errorMessage = "Something went wrong, Please try again !!";

            }

            return Json(report, JsonRequestBehavior.AllowGet);
        }
        public ActionResult ProductSalesCategoryWise()
        {
            // CheckSessionValue returning 0 means no valid session, and the user is sent to the
            // Home login page before any dropdown data is loaded.
            int status = CheckSessionValue();
            if (status == 0)
            {
                return RedirectToAction("Login", "Home");
            }
            else
            {
                // GetCatList(0) and GetBrandList1(0, 0) supply items whose Value and Text
                // properties become the option value and label of each dropdown.
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");

                return View();
            }

        }

        /// <summary>
        /// Returns the sales rows for one category and brand within a date range as a partial view.
        /// No query runs unless both cid and bid are non-null and non-empty, so an incomplete
        /// filter renders an empty table.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductSelesDetailData(string FromDateId, string ToDateId, string cid, string bid)
        {
            List<_StoreProductSelesReport> myReport = new List<_StoreProductSelesReport>();
            {
                try
                {
                    DbStoreReportsDetails StoreUpdate = new DbStoreReportsDetails();
                    if (bid != "" && bid != null && cid != "" && cid != null)
                    {
                        // Each date is parsed and then reformatted with the current culture before
                        // it goes to the report query. An unparseable date throws FormatException,
                        // which is caught below, so the partial gets an empty list.
                        myReport = StoreUpdate.getProductSelescatbraDetails(Convert.ToDateTime(FromDateId).ToString(), Convert.ToDateTime(ToDateId).ToString(), cid, bid);


                    }
                }
                catch (Exception ex)
                {
                    string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                    string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                    // The source tag here is "Store Admin Side", while the Volet actions above log
                    // "Panel Side". This lets log entries be told apart by area.
                    CommonMethods.ErrorLogEntryPanel("StoreController", "ProductSelesDetailData", ex.Message, useridid, sid, "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return PartialView("_ProductSelesDetailData", myReport);

            }

        }

        public ActionResult ProductSalesSizeWise()
        {
            int status = CheckSessionValue();
            if (status == 0)
            {
                return RedirectToAction("Login", "Home");
            }
            else
            {
                // No dropdowns are prepared here. The page depends only on the date-filtered
                // partials loaded by its own script.
                return View();
            }

        }

        /// <summary>
        /// Sales details for a date range, rendered into the _ProductSelesFilterbyDateDetailData
        /// partial.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductSelesFilterbyDateDetailData(string FromDateId, string ToDateId)
        {
            List<_StoreProductSelesReport> myReport = new List<_StoreProductSelesReport>();
            {
                try
                {
                    DbStoreReportsDetails StoreUpdate = new DbStoreReportsDetails();
                    // && binds tighter than ||, so this reads as "both are "0"" or "both are
                    // null". In either case the report covers today only, from midnight to
                    // midnight. If only one side is "0", the else branch tries to parse "0" as a
                    // date, which fails, and the exception path logs and returns an empty list.
                    if (((FromDateId == "0") && (ToDateId == "0")) || FromDateId == null && ToDateId == null)
                    {
                        myReport = StoreUpdate.getProductSelesDetails(DateTime.Now.Date.ToString(), DateTime.Now.Date.ToString());

                    }
                    else
                    {
                        // Passes the parsed range to getProductSelesDetails. Both bounds are
                        // converted the same way, so the query receives strings in one consistent
                        // format.
                        myReport = StoreUpdate.getProductSelesDetails(Convert.ToDateTime(FromDateId).ToString(), Convert.ToDateTime(ToDateId).ToString());

                    }
                }
                catch (Exception ex)
                {
                    string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                    string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("StoreController", "ProductSelesFilterbyDateDetailData", ex.Message, useridid, sid, "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return PartialView("_ProductSelesFilterbyDateDetailData", myReport);

            }

        }

        public ActionResult ProductSalesDateWise()
        {
            // Same session gate as the other report pages.
            int status = CheckSessionValue();
            if (status == 0)
            {
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }

        }

        /// <summary>
        /// Same date handling as ProductSelesFilterbyDateDetailData, but it calls
        /// getProductSelesDetailsDateWise and renders the _ProductSelesDateWiseDetailData partial.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductSelesDateWiseDetailData(string FromDateId, string ToDateId)
        {
            List<_StoreProductSelesReport> myReport = new List<_StoreProductSelesReport>();
            {
                try
                {
                    DbStoreReportsDetails StoreUpdate = new DbStoreReportsDetails();
                    if (((FromDateId == "0") && (ToDateId == "0")) || FromDateId == null && ToDateId == null)
                    {
                        // With no dates given, the range defaults to today for both bounds.
                        myReport = StoreUpdate.getProductSelesDetailsDateWise(DateTime.Now.Date.ToString(), DateTime.Now.Date.ToString());

                    }
                    else
                    {
                        myReport = StoreUpdate.getProductSelesDetailsDateWise(Convert.ToDateTime(FromDateId).ToString(), Convert.ToDateTime(ToDateId).ToString());

                    }
                }
                catch (Exception ex)
                {
                    string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                    string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("StoreController", "ProductSelesDateWiseDetailData", ex.Message, useridid, sid, "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return PartialView("_ProductSelesDateWiseDetailData", myReport);
            }

        }

        /// <summary>
        /// The brand-wise page gets the same unfiltered category and brand dropdowns as the
        /// category-wise page.
        /// </summary>
        public ActionResult ProductSalesBrandWise()
        {
            int status = CheckSessionValue();
            if (status == 0)
            {
                return RedirectToAction("Login", "Home");
            }
            else
            {
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                return View();
            }

        }

        /// <summary>
        /// Lists cancelled or rejected orders for a date range. flagid is converted to an int and
        /// passed to the query to choose the kind of record. Convert.ToInt32 gives 0 for a null
        /// flagid and throws for non-numeric text, which ends in an empty list.
        /// </summary>
        [HttpPost]
        public PartialViewResult CancelRejectedOrderDetailsData(string FromDateId, string ToDateId, string flagid)
        {
            List<_StoreProductSelesReport> myReport = new List<_StoreProductSelesReport>();
            {
                try
                {
                    DbStoreReportsDetails StoreUpdate = new DbStoreReportsDetails();
                    if (((FromDateId == "0") && (ToDateId == "0")) || FromDateId == null && ToDateId == null)
                    {
                        // Same today-only default as the other date reports when both dates are
                        // "0" or both are null.
                        myReport = StoreUpdate.getcencelrejectDetails(DateTime.Now.Date.ToString(), DateTime.Now.Date.ToString(), Convert.ToInt32(flagid));

                    }
                    else
                    {
                        myReport = StoreUpdate.getcencelrejectDetails(Convert.ToDateTime(FromDateId).ToString(), Convert.ToDateTime(ToDateId).ToString(), Convert.ToInt32(flagid));

                    }
                }
                catch (Exception ex)
                {
                    string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                    string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("StoreController", "CancelRejectedOrderDetailsData", ex.Message, useridid, sid, "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return PartialView("_CancelRejectedOrderDetailsData", myReport);

            }

        }


        /// <summary>
        /// Loads the item lines of one order for a detail view. The order number goes straight to
        /// getCancelRejectItemDetails without any check, so an unknown number simply yields
        /// whatever that query returns.
        /// </summary>
        [HttpPost]
        public PartialViewResult CancelRejectItemDetailsData(string orderno)
        {
            List<_StoreProductSelesReport> myReport = new List<_StoreProductSelesReport>();
            {
                try
                {
                    DbStoreReportsDetails StoreUpdate = new DbStoreReportsDetails();

                    myReport = StoreUpdate.getCancelRejectItemDetails(orderno);

                }
                catch (Exception ex)
                {
                    string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                    string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("StoreController", "CancelRejectItemDetailsData", ex.Message, useridid, sid, "Store Admin Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return PartialView("_CancelRejectItemDetailsData", myReport);

            }

        }

        /// <summary>
        /// Checks Session["UserId"] directly rather than calling CheckSessionValue. A null user id
        /// redirects to login before any dropdowns are built.
        /// </summary>
        [HttpGet]
        public ActionResult BulkPriceUpdate()
        {
            int status;
            try
            {
                if (HttpContext.Session["UserId"] != null)

                {

                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                    return View();
                }
                return RedirectToAction("Login", "home");
            }
            catch (Exception ex)
            {
                // Unlike the other actions, this catch logs and then rethrows, so the error
                // reaches MVC's error handling instead of producing a normal view.
                string useridid = Convert.ToString(HttpContext.Session["UserId"]);
                string sid = Convert.ToString(HttpContext.Session["StoreID"]);
                status = CommonMethods.ErrorLogEntry("Store ", "UpdateBulkPrice", ex.Message, useridid, sid, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }

        }
    }
}
