/*
 * Serves store-admin reports and inventory actions, all scoped by session values. Each report
 * action reads a date range where "0" in either argument keeps both bounds at today, passes the
 * range to a ReportDetail method, and returns the rows as a partial view or JSON. The payment
 * actions also count delivered card and cash orders for the session's StoreID with raw SQL through
 * objDAL, reusing the shared _ds field. The bulk upload saves an Excel workbook under
 * ~/Content/Excel, reads its first sheet through OLE DB, and sends each row to ItemBulckUpdate.
 * Page actions redirect to Home/Login when CheckSessionValue returns 0, then put dropdown lists in
 * ViewBag.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Net.Mail;
using Allarel.Filters;
using PagedList;
using Nexmo.Api;
using Newtonsoft.Json;
namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        #region Report Product Sales Details
        /// <summary>
        /// Returns product sales rows for the chosen range as a partial view, rendering the same
        /// view on success and on failure.
        /// </summary>
        [HttpPost]
        public PartialViewResult ReportProductSalesDetails(string FromDateId, string ToDateId)
        {
            // Starts as an empty list so that a failed lookup still renders the partial, with no
            // rows and ViewBag.errorMessage set.
            List<ReportProductSalesDetails> _Model = new List<ReportProductSalesDetails>();
            try
            {
                DateTime FromDate = DateTime.Now.Date;
                DateTime ToDate = DateTime.Now.Date;
                ReportDetail objReportPurchasemodel = new ReportDetail();
                // Both arguments must differ from "0" for either to be used, so "0" in just one of
                // them leaves both bounds at today. A null argument passes this test, and
                // Convert.ToDateTime then yields DateTime.MinValue; unparsable text throws
                // FormatException and lands in the catch.
                if (FromDateId != "0" && ToDateId != "0")
                {
                    FromDate = Convert.ToDateTime(FromDateId);
                    ToDate = Convert.ToDateTime(ToDateId);
                }
                _Model = objReportPurchasemodel.ReportProductSaleDetail(FromDate, ToDate);

            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session key into an empty string, so logging
                // itself does not throw on an expired session.
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportProductSalesDetails", ex.Message, _userID, _StoreId, "Store Admin Side");

                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_PartialReportProductSalesDetails", _Model);
        }
        #endregion

        #region Report delivery boy rejection
        [HttpGet]
        public ActionResult ReportDeliveryBoyReject()
        {
            int Flag = CheckSessionValue();     // For Checking Session
            if (Flag == 0)
            {
                ReturnConformation objRC = new ReturnConformation();
                objRC.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }

            // The delivery boy dropdown is bound through the Value and Text properties of the
            // items DeliveryBoyListReport returns.
            ViewBag.DeliveryboyList = new SelectList(DeliveryBoyListReport(), "Value", "Text");
            return View();
        }

        #endregion
        #region Report delivery boy rejection details
        /// <summary>
        /// Same date rule as the sales report; the delivery boy id in did is forwarded as the raw
        /// string, unchecked.
        /// </summary>
        [HttpPost]
        public PartialViewResult ReportDeliveryBoyRejectDetails(string FromDateId, string ToDateId, string did)
        {
            List<ReportDeliveryBoyReject> _Model = new List<ReportDeliveryBoyReject>();
            try
            {
                DateTime FromDate = DateTime.Now.Date;
                DateTime ToDate = DateTime.Now.Date;
                ReportDetail objReportPurchasemodel = new ReportDetail();
                if (FromDateId != "0" && ToDateId != "0")
                {
                    FromDate = Convert.ToDateTime(FromDateId);
                    ToDate = Convert.ToDateTime(ToDateId);
                }
                _Model = objReportPurchasemodel.ReportDeliveryBoyRejectDetails(FromDate, ToDate, did);

            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportDeliveryBoyRejectDetails", ex.Message, _userID, _StoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_PartialReportDeliveryBoyReject", _Model);
        }

        #endregion
        #region Report Payment Details
        /// <summary>
        /// Shows all-time counts of delivered card and cash orders for the session's store, with no
        /// date filter.
        /// </summary>
        [HttpGet]
        public ActionResult PaymentDetailsReport()
        {
            string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
            string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
            // The session check runs before _StoreId is converted, so an expired session redirects
            // instead of failing on an empty store id.
            int Flag = CheckSessionValue();     // For Checking Session
            if (Flag == 0)
            {
                ReturnConformation objRC = new ReturnConformation();
                objRC.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            // The id is parsed as a 32-bit int and then widened; a value outside int range throws,
            // and this action has no try block.
            Int64 storeid = Convert.ToInt32(_StoreId);

            string query = "select count(*) as total_count from tbl_order_master where payment_type='card' and processstatus='Delivered' and StoreID= " + storeid;
            string querycash = "select count(*) as total_count from tbl_order_master where payment_type='cash' and processstatus='Delivered' and StoreID= " + storeid;
            // _ds is a controller-level field that other actions in this class also overwrite, so
            // it only holds this query's result until the next assignment.
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(query);
            DataSet _dscash = new DataSet();
            _dscash = objDAL.DataSet_return(querycash);
           // count(*) always returns exactly one row, so Rows[0] exists even when the store has no
           // matching orders.
           int  TotalCardPayment = Convert.ToInt32(_ds.Tables[0].Rows[0]["total_count"].ToString());
            int TotalCashPayment = Convert.ToInt32(_dscash.Tables[0].Rows[0]["total_count"].ToString());
            ViewBag.CardPayment = TotalCardPayment;
             ViewBag.CashPayment = TotalCashPayment;
            return View();
        }     
        #endregion

        #region Report Payment Details
        /// <summary>
        /// With no verb attribute, a POST reaches only this overload, while the GET above is marked
        /// [HttpGet]. It returns the payment rows plus card and cash counts for the same date
        /// range.
        /// </summary>
        public JsonResult PaymentDetailsReport(string FromDateId, string ToDateId, string flagid)
        {
            ReturnReportPaymentDetails _Model = new ReturnReportPaymentDetails();
            try
            {
                string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                DateTime FromDate = DateTime.Now.Date;
                DateTime ToDate = DateTime.Now.Date;
                ReportDetail objReportPurchasemodel = new ReportDetail();
                if (FromDateId != "0" && ToDateId != "0")
                {
                    FromDate = Convert.ToDateTime(FromDateId);
                    ToDate = Convert.ToDateTime(ToDateId);
                }
                // flagid is forwarded as is; its meaning is decided inside ReportPaymentDetails.
                _Model = objReportPurchasemodel.ReportPaymentDetails(FromDate, ToDate, flagid);

                //total card and cash payment
                Int64 storeid = Convert.ToInt32(_StoreId);
                // Both bounds are inclusive and compare only the date part of Order_Date. With the
                // default range, FromDate equals ToDate equals today, so only today's delivered
                // orders are counted.
                string query = "select count(*) as total_count from tbl_order_master where payment_type='card' and processstatus='Delivered' and StoreID= " + storeid + " and date(Order_Date) >='" + string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(FromDate)) + "' and date(Order_Date) <='" + string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(ToDate)) + "'";
                string querycash = "select count(*) as total_count from tbl_order_master where payment_type='cash' and processstatus='Delivered' and StoreID= " + storeid + " and date(Order_Date) >='" + string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(FromDate)) + "' and date(Order_Date) <='" + string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(ToDate)) + "'";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(query);
                DataSet _dscash = new DataSet();
                _dscash = objDAL.DataSet_return(querycash);
                int TotalCardPayment = Convert.ToInt32(_ds.Tables[0].Rows[0]["total_count"].ToString());
                int TotalCashPayment = Convert.ToInt32(_dscash.Tables[0].Rows[0]["total_count"].ToString());
                _Model.totalcardpayment = Convert.ToString(TotalCardPayment);
                _Model.totalcashpyment = Convert.ToString(TotalCashPayment);        
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "ReportDeliveryBoyRejectDetails", ex.Message, _userID, _StoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            // Json is called without JsonRequestBehavior.AllowGet, so only a POST can receive this
            // response.
            return Json(_Model);
        }

        #endregion

        #region Save BULK ITEM  
        /// <summary>
        /// Reads an uploaded Excel sheet and applies each row as a bulk inventory update, answering
        /// with JSON success or failure.
        /// </summary>
        [HttpPost]
        public ActionResult SaveBulkItemDetail()
        {

            // Id ends up as the sheet's row count. The three counters tally ItemBulckUpdate return
            // codes 1, 2 and 3; other codes are not counted.
            int Id = 0;
            int No_Attr = 0;
            int No_supply = 0;
            int No_Img = 0;
            string categoryname = string.Empty;
            string quantity = string.Empty;
            string price = string.Empty;
            string size = string.Empty;
            string barcodename = string.Empty;
            string suppliername = string.Empty;

            try
            {
                // Checks UserId directly instead of calling CheckSessionValue; without it the
                // request is redirected to login rather than answered with JSON.
                if (System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    var DbProduct = new DbStoreProductDetails();
                    string methodName = "";
                    DataSet importData = new DataSet();
                    // With no uploaded file, nothing is read and execution falls through to the
                    // success response.
                    if (Request.Files.Count > 0)
                    {
                        HttpPostedFileBase file = Request.Files[0];
                        //file properties
                        string extension = System.IO.Path.GetExtension(file.FileName);
                        // The comparison is case-sensitive, so ".XLSX" or ".XLS" skips reading;
                        // importData then has no tables and the failure JSON is returned at the
                        // check below.
                        if (extension == ".xls" || extension == ".xlsx")
                        {
                            // The file is stored under its client-supplied name. A same-named
                            // earlier upload is deleted first so SaveAs writes a fresh copy.
                            string path = Server.MapPath("~/Content/Excel/") + System.IO.Path.GetFileName(file.FileName);
                            if (System.IO.File.Exists(path))
                            {
                                System.IO.File.Delete(path);
                            }
                            file.SaveAs(path);
                            string connectionString = string.Empty;
                            // HDR=Yes makes the first sheet row a header, so it is not returned as
                            // data. The branches below replace this default with the Jet provider
                            // for .xls.
                            connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";
                            if (extension == ".xls")
                            {
                                connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=2\"";
                            }
                            else if (extension == ".xlsx")
                            {
                                connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";
                            }
                            OleDbConnection conn = new OleDbConnection(connectionString);

                            // Get the name of the First Sheet.
                            conn.Open();
                            DataTable dtb = new DataTable();
                            // The schema table has one row per sheet or named range, with the name
                            // in TABLE_NAME.
                            dtb = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            if (dtb == null)
                            {
                                // MVC turns a null ActionResult into an empty response, so the
                                // client gets no JSON here.
                                return null;
                            }
                            // If the workbook lists no tables, excelSheets[0] below throws
                            // IndexOutOfRangeException, which reaches the catch and is rethrown.
                            String[] excelSheets = new String[dtb.Rows.Count];
                            int t = 0;
                            foreach (DataRow row in dtb.Rows)
                            {
                                excelSheets[t] = row["TABLE_NAME"].ToString();
                                t++;
                            }
                            // The name is bracketed because OLE DB sheet names such as Sheet1$
                            // carry a trailing dollar sign.
                            string queri = String.Format("Select * from [{0}]", excelSheets[0]);
                            using (OleDbDataAdapter odaa = new OleDbDataAdapter(queri, conn))
                            {
                                odaa.Fill(importData);
                            }
                            conn.Close();

                        }
                        if (importData.Tables.Count == 0)
                            return Json(new { success = false, responseText = "Something went wrong , please try again !!" }, JsonRequestBehavior.AllowGet);
                        Id = importData.Tables[0].Rows.Count;

                        // Columns are read by position, not header: 0 barcode, 1 supplier, 2
                        // category, 3 size, 4 quantity, 5 price. A sheet with fewer than six
                        // columns throws.
                        for (int i = 0; i < importData.Tables[0].Rows.Count; i++)
                        {
                            barcodename = importData.Tables[0].Rows[i][0].ToString();
                            suppliername = importData.Tables[0].Rows[i][1].ToString();
                            //category
                            categoryname = importData.Tables[0].Rows[i][2].ToString();
                            //size
                            size = importData.Tables[0].Rows[i][3].ToString();
                            //qty
                            quantity = importData.Tables[0].Rows[i][4].ToString();
                            //price
                            price = importData.Tables[0].Rows[i][5].ToString();

                            // An empty cell reads as DBNull, whose ToString gives "". This check
                            // must precede Convert.ToDecimal, which throws on "". For example, ""
                            // becomes "0" and "-5" becomes "0", while "12.50" is kept.
                            if (price == string.Empty || price == null)
                            {
                                price = "0";
                            }
                            // Non-numeric text such as "abc" throws FormatException here. That
                            // stops the loop, but rows already sent to ItemBulckUpdate stay
                            // updated.
                            if (Convert.ToDecimal(price) < 0)
                            {
                                price = "0";
                            }

                            // Quantity, size and the other text values are passed through as read;
                            // only the price is normalised first.
                            int _Flag = DbProduct.ItemBulckUpdate(barcodename, suppliername, categoryname, size, quantity, price);
                            if (_Flag == 1)
                            {
                                No_Attr++;
                            }
                            if (_Flag == 2)
                            {
                                No_supply++;
                            }
                            if (_Flag == 3)
                            {
                                No_Img++;
                            }
                        }
                    }

                    // Success is reported only while methodName is empty.
                    if (methodName == "")
                    {
                        return Json(new { success = true, responseText = "Your Inventory has been Updated" }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        return Json(new { success = false, responseText = "Something went wrong , please try again !!" }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }

            }
            catch (Exception ex)
            {
                // The exception goes back up to MVC, so the client gets an error page instead of
                // the JSON failure message.
                throw ex;

            }


        }
        #endregion

        #region Assign size to Categories
        /// <summary>
        /// Renders the size assignment page after the session check, with the dropdown filled from
        /// GetSizeList.
        /// </summary>
        public ActionResult AssignSize()
        {
            try
            {
                int Flag = CheckSessionValue();     // For Checking Session
                if (Flag == 0)
                {
                    ReturnConformation objRC = new ReturnConformation();
                    objRC.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                ViewBag.Size = new SelectList(GetSizeList(), "Value", "Text");
                return View();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "AssignSize", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                // The exception is logged and rethrown, so the ViewBag message never reaches a
                // view.
                throw;
            }
        }
        /// <summary>
        /// Builds the size dropdown: a selected "--Select Size--" item with value "0", then one
        /// item per size row ordered by SizeName.
        /// </summary>
        public List<SelectListItem> GetSize()
        {
            Int64 i = 0;
            List<SelectListItem> lstCategory = new List<SelectListItem>();
            string sql = "";
            try
            {
                lstCategory.Add(new SelectListItem { Value = "0", Text = "--Select Size--", Selected = true });
                sql = "select * from tbl_size_master order by SizeName";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(sql);
                // Assumes the DAL returns at least one table; the row-count check guards only
                // against an empty table.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow objDR in _ds.Tables[0].Rows)
                    {
                        // i stays 0, so only a row whose ID is 0 is skipped. An ID that does not
                        // parse as an int throws and is logged, then rethrown.
                        if (!(i == Convert.ToInt32(objDR["ID"].ToString())))
                        {
                            // Both value and text are the size name, so the posted value is a
                            // name, not a row ID.
                            lstCategory.Add(new SelectListItem()
                            {
                                Value = objDR["SizeName"].ToString(),
                                Text = objDR["SizeName"].ToString(),

                            });
                        }


                    }
                }
                return lstCategory;
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string _StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "GetCatList(long)", ex.Message, _userID, _StoreId, "Panel Side");
                throw;
            }
        }
        #endregion

        #region Add item
        /// <summary>
        /// Shows the add-item page with category, brand and size dropdowns after the session check;
        /// any failure is logged and rethrown.
        /// </summary>
        public ActionResult AddNewItems()
        {
            try
            {
                int Flag = CheckSessionValue();     // For Checking Session
                if (Flag == 0)
                {
                    ReturnConformation objRC = new ReturnConformation();
                    objRC.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                // Uses GetSize, so the size dropdown posts size names, with "0" for the
                // placeholder.
                ViewBag.Size = new SelectList(GetSize(), "Value", "Text");
                return View();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store ", "AddNewItems", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        #endregion

        #region Get Newly Added Items
        /// <summary>
        /// Lists newly added items for the session's store as a partial view.
        /// </summary>
        [HttpPost]
        public PartialViewResult NewAddItemDetailTableStore()
        {
            DbActionProduct DbProduct = new DbActionProduct();
            _StoreGetNewAddedItems model = new _StoreGetNewAddedItems();
            List<_StoreGetNewAddedItems> _Model = new List<_StoreGetNewAddedItems>();
            try
            {
                // Convert.ToInt32 on a missing StoreID session value gives 0, so without a session
                // the lookup runs for store 0 instead of failing.
                model.StoreID = Convert.ToInt32(Session["StoreID"]);
                _Model = DbProduct.GetNewAddedItem(model);

                return PartialView("_PartialAddNew", _Model);
            }
            catch (Exception ex)
            {
                // The exception is logged with placeholder ids "0" and rethrown, so no partial
                // view is rendered on failure.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "NewAddItemDetailTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        #endregion
    }
}
