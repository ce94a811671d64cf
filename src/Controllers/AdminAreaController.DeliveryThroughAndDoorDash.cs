/*
 * Serves admin-area JSON endpoints and views for four things: store delivery routing, delivery
 * charge settings, delivery-charge reports, and importing an uploaded delivery summary
 * spreadsheet, plus a POS data upload report. Most JSON actions follow one path. They build an
 * empty response and check the admin session with CheckSessionValue. Then they either delegate to
 * a data or business class created for that request, or fill the response with the session-expired
 * status and message from Constant. Dates posted by the page are rewritten as yyyy-MM-dd before
 * reaching the data classes. The import action holds the real logic: it saves the upload to disk,
 * reads it through OLE DB, refuses a period already imported, and saves each row that matches an
 * order.
 */
using Allarel.BL.AdminPanel;
using Allarel.Models;
using Allarel.Models.AdminModel;
using Allarel.Models.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Web.Mvc;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Passes both raw strings straight to the config data class; when the session check fails,
        /// the freshly constructed UploadDataConfig is returned unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteConfig(string Id, string isdelete)
        {
            UploadDataConfig objret = new UploadDataConfig();

            DBUploadDataConfig objdef = new DBUploadDataConfig();

            if (CheckSessionValue())
            {
                objret = objdef.DeleteConfig(Id, isdelete);
            }

            return Json(objret);

        }
        // CATEGORY 

        [HttpPost]
        public JsonResult GetUploadCategories()
        {

            // The list is assigned in both the found and not-found branches, so the client
            // receives an array even with status Failed; only the exception path leaves _objReturn
            // at the Response default.
            Response<GetUploadCategories> objReturn = new Response<GetUploadCategories>();

            try
            {

                DataTable dt = new DataTable();

                DBUploadDataConfig objDef = new DBUploadDataConfig();

                List<GetUploadCategories> _listobj = new List<GetUploadCategories>();

                dt = objDef.GetUploadCategories();

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        GetUploadCategories _objGetUploadCategories = new GetUploadCategories();

                        // The column names CategoryID and Category_Name must match what
                        // GetUploadCategories selects; Convert.ToString turns a DBNull cell into
                        // an empty string rather than throwing.
                        _objGetUploadCategories.CategoryId = Convert.ToString(dr["CategoryID"]);
                        _objGetUploadCategories.CategoryName = Convert.ToString(dr["Category_Name"]);
                        _listobj.Add(_objGetUploadCategories);

                    }

                    objReturn._objReturn = _listobj;
                    objReturn.status = "Success";
                }
                else
                {
                    objReturn._objReturn = _listobj;
                    // An empty table is reported as Failed with a message, kept distinct from
                    // Error, which the catch below uses for exceptions.
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "Category Not Found";
                }


            }
            catch (Exception)
            {

                objReturn.errorMessage = "Something Went Wrong";
                objReturn.status = "Error";
            }

            return Json(objReturn);
        }


        #region Delivery Through Store

        /// <summary>
        /// With update true the posted entry is written directly; otherwise Get is asked for an
        /// existing entry matching obj, and the insert is refused when that returns any rows.
        /// </summary>
        [HttpPost]
        public JsonResult AddDeliveryThroughStore(StoreDeliveryThroughMaster obj, bool update = false)
        {
            ResponseConform objret = new ResponseConform();

            DbDeliveryThrough objdef = new DbDeliveryThrough();

            if (CheckSessionValue())
            {

                if (update)
                    objret=objdef.Add(obj, update);
                else
                {

                    // Any row returned by Get(obj, false), even one, blocks the insert with status
                    // Failed and leaves the store's current entry untouched.
                    if (objdef.Get(obj, false)._objReturn.Count > 0)
                    {
                        objret.errorMessage = "Delivery Through already exists for this store";
                        objret.status = "Failed";
                    }
                    else
                        objret = objdef.Add(obj, false);
                    
                    
                }
                   
            }
            else
            {
                // The session-expired status and message come from Constant, so the page can tell
                // an expired login apart from a failed save.
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }


            return Json(objret);

        }


        [HttpPost]
        public JsonResult DeleteDeliveryThroughStore(StoreDeliveryThroughMaster obj)
        {
            ResponseConform objret = new ResponseConform();

            DbDeliveryThrough objdef = new DbDeliveryThrough();

            if (CheckSessionValue())
            {
                
               objret= objdef.Delete(obj);

            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }


            return Json(objret);
        }


        [HttpPost]
        public JsonResult GetDeliveryThroughStore()
        {
            Response<StoreDeliveryThroughMaster> objret = new Response<StoreDeliveryThroughMaster>();

            DbDeliveryThrough objdef = new DbDeliveryThrough();
            if(CheckSessionValue())
            {
                // Uses the same Get as the duplicate check, but with no filter object and the flag
                // set to true, to return the full listing.
                objret = objdef.Get(null,true);
            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }
               

            return Json(objret);
        }


        [HttpPost]
        public JsonResult GetDeliveryThroughList()
        {
            DbDeliveryThrough objdef = new DbDeliveryThrough();
            Response<DeliveryThroughMaster> objret = new Response<DeliveryThroughMaster>();
            if(CheckSessionValue())
            {
                // Returns DeliveryThroughMaster options, a different type from the per-store
                // StoreDeliveryThroughMaster entries handled above.
                objret = objdef.GetDeliveryThroughList();
            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }
               
            return Json(objret);
        }
        public ActionResult SetDeliveryThrough()
        {
            return View();
        }
        #endregion

        #region Delivery Through Charge
        public ActionResult DeliveryThroughChargeMaster()
        {
            return View();
        }

        [HttpPost]
        public JsonResult SaveDeliveryThroughChargeMaster(DeliveryThroughCharge obj)
        {
            ResponseConform objret = new ResponseConform();

            DbDeliveryThroughCharge objdef = new DbDeliveryThroughCharge();
            if(CheckSessionValue())
            {
                // The creator id is read from the session rather than the posted form, so it is
                // only meaningful after CheckSessionValue has passed.
                obj.CreateID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);

                // Charges arrive formatted as currency, so the dollar sign is removed for
                // Convert.ToDecimal to parse them; for example "$2.50" becomes "2.50". The mile
                // fields are compared without this stripping.
                obj.FirstMileCharge = obj.FirstMileCharge.Replace("$", "");
                obj.AfterFirstMileCharge = obj.AfterFirstMileCharge.Replace("$", "");
                obj.AdminFirstMileCharge = obj.AdminFirstMileCharge.Replace("$", "");
                obj.AdminAfterFirstMileCharge = obj.AdminAfterFirstMileCharge.Replace("$", "");
                // The admin charge may equal the provider's charge but not undercut it: admin 2.00
                // against provider 2.50 fails here, while 2.50 against 2.50 passes. The checks run
                // in order, and the first failure returns without saving.
                if (Convert.ToDecimal(obj.AdminFirstMileCharge) < Convert.ToDecimal(obj.FirstMileCharge))
                {
                    objret.status = "Failed";
                    objret.errorMessage = "Admin First Mile Charge Must Be Greater Than Or Equal To DashDoor First Mile Charge";
                    return Json(objret);
                }

                if (Convert.ToDecimal(obj.AdminAfterFirstMileCharge) < Convert.ToDecimal(obj.AfterFirstMileCharge))
                {
                    objret.status = "Failed";
                    objret.errorMessage = "Admin After First Mile Charge Must Be Greater Than Or Equal To DashDoor After First Mile Charge";
                    return Json(objret);
                }

                // The same not-below rule is applied to the first-mile distance itself.
                if (Convert.ToDecimal(obj.AdminFirstMile) < Convert.ToDecimal(obj.FirstMile))
                {
                    objret.status = "Failed";
                    objret.errorMessage = "Admin First Mile Must Be Greater Than Or Equal To DashDoor First Mile";
                    return Json(objret);
                }

                // Only reached when all three comparisons pass.
                objret = objdef.Add(obj);
            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }
               

            return Json(objret);
        }

        [HttpPost]
        public JsonResult GetDeliveryThroughChargeMaster()
        {
            Response<DeliveryThroughCharge> objret = new Response<DeliveryThroughCharge>();
            DbDeliveryThroughCharge objdef = new DbDeliveryThroughCharge();
            if(CheckSessionValue())
            {
                objret = objdef.Get();
            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }
               

            return Json(objret);
        }

        #endregion

        #region Doordash Charge Reports

        public ActionResult DoorDashChargeReport()
        {
            return View();
        }

        [HttpPost]
        public JsonResult GetDoorDashChargeSummary(string startDate,string endDate)
        {
            DBDoorDashChargeReport objdef = new DBDoorDashChargeReport();
            Response<ChargeSummary> objret = new Response<ChargeSummary>();
            if(CheckSessionValue())
            {
                // Any date string Convert.ToDateTime accepts under the server culture is rewritten
                // as yyyy-MM-dd, so the report query always receives one fixed format.
                startDate = Convert.ToString(string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(startDate)));
                endDate = Convert.ToString(string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(endDate)));
                objret = objdef.GetSummary(startDate, endDate);
            }
            else
            {
                objret.errorMessage = Constant._sessionExpiredMessage;
                objret.status = Constant.sessionExpired;
            }
               
            return Json(objret);
        }

        [HttpPost]
        public JsonResult GetDoorDashChargeDetails(string startDate, string endDate,string storeid)
        {
            DBDoorDashChargeReport objdef = new DBDoorDashChargeReport();
            Response<ChargeDetails> objret = new Response<ChargeDetails>();
            if(CheckSessionValue())
            {
                startDate = Convert.ToString(string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(startDate)));
                endDate = Convert.ToString(string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(endDate)));
                // storeid is passed through unparsed to narrow the detail rows to one store.
                objret = objdef.GetDetails(startDate, endDate,storeid);
            }
            else
            {
                objret.errorMessage = Constant._sessionExpiredMessage;
                objret.status = Constant.sessionExpired;
            }
               
            return Json(objret);
        }

        #endregion

        #region Import DoorDash Summaries

        public ActionResult ImportDoorDashSummary()
        {
           
            return View();
        }

        /// <summary>
        /// Reads the first sheet of an uploaded .xls, .xlsx or .csv file and refuses a period
        /// already imported. For each row with a usable id it looks up the matching order and saves
        /// the row with that store and order number. The response says whether every candidate row
        /// was saved. An exception anywhere turns into status Error, and rows saved before it stay
        /// stored.
        /// </summary>
        [HttpPost]
        public JsonResult ImportSummary()
        {
            ResponseConform objResponse = new ResponseConform();
            BL_DoorDashSummary objBL = new BL_DoorDashSummary();
            DoorDash_Summary _objsummary = new DoorDash_Summary();
            // _totalrows bounds the row loop; it is taken from the first table the adapter filled.
            int _totalrows = 0;

            if(CheckSessionValue())
            {
                try
                {

                    DataSet _excelData = new DataSet();

                    // With no file in the request nothing is read, and the initial ResponseConform
                    // is returned with no status set.
                    if (Request.Files.Count > 0)
                    {
                        var file = Request.Files[0];
                        string ext = Path.GetExtension(file.FileName);
                        // The extension comparison is case-sensitive. A file with any other
                        // extension skips the reading block and leaves the DataSet empty, so the
                        // Tables[0] access below throws and the catch reports Error.
                        if (ext == ".xls" || ext == ".xlsx" || ext == ".csv")
                        {
                            // The upload is saved under Content/Excel by its own file name,
                            // replacing any earlier file of that name, because the OLE DB provider
                            // reads from disk rather than from the request.
                            string filePath = Server.MapPath("~/Content/Excel/") + Path.GetFileName(file.FileName);

                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.File.Delete(filePath);
                            }
                            file.SaveAs(filePath);
                            string conString = string.Empty;

                            // HDR=Yes makes the first row supply the column names used by the
                            // lookups below. The .xls branch switches to Excel 8.0; for .csv the
                            // text driver takes the folder as its data source and treats each file
                            // in it as a table.
                            conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";

                            if (ext == ".xls")
                            {
                                conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=2\"";
                            }
                            else if (ext == ".xlsx")
                            {
                                conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";
                            }
                            else
                            {
                                conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.GetDirectoryName(filePath) + ";Extended Properties=\"Text;HDR=Yes;IMEX=2\"";

                            }

                            using (OleDbConnection excel_con = new OleDbConnection(conString))
                            {
                            excel_con.Open();
                            DataTable dt = new DataTable();
                            // The schema table lists the sheets, or files, that the provider
                            // exposes; only the first row's TABLE_NAME is used as the sheet to
                            // read.
                            dt = excel_con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            if (dt == null)
                            {
                                // Returning null gives MVC an empty result, so the client receives
                                // no status object in this case.
                                return null;
                            }

                            String[] excelSheets = new String[dt.Rows.Count];
                            int t = 0;

                            foreach (DataRow row in dt.Rows)
                            {
                                excelSheets[t] = row["TABLE_NAME"].ToString();
                                t++;
                            }

                            string sheet1 = string.Format("Select * from [{0}]", excelSheets[0]);
                            if (ext ==".csv")
                            {
                                // For CSV the table name is the file name itself, since the
                                // connection points at the folder.
                                sheet1 = string.Format("Select * from [{0}]", Path.GetFileName(filePath));
                            }

                            using (OleDbDataAdapter oda = new OleDbDataAdapter(sheet1, excel_con))
                            {
                                // Fill adds the selected sheet as the DataSet's first table, which
                                // everything after this block reads as Tables[0].
                                oda.Fill(_excelData);
                            }
                            }

                        }

                        _totalrows = _excelData.Tables[0].Rows.Count;

                        DataTable _dtStore = new DataTable();
                        int _successcount = 0;
                        int _totalsuccessrows = 0;

                        // The duplicate-import check looks only at the first data row's start_date
                        // and end_date. A file with no data rows throws on Rows[0] and ends in the
                        // catch.
                        if (objBL.IsDataImported(Convert.ToString(_excelData.Tables[0].Rows[0]["start_date"]), Convert.ToString(_excelData.Tables[0].Rows[0]["end_date"])))
                        {
                            objResponse.status = "Failed";
                            objResponse.errorMessage = "Data Already Imported For This Month !!";
                            return Json(objResponse);
                        }

                        // One summary object is reused for every row; each field is overwritten
                        // per row, and StoreId and OrderNo are set just before AddSummary, so a
                        // saved row never carries the previous row's store.
                        for (int i = 0; i < _totalrows; i++)
                        {
                            _objsummary.Start_Date = Convert.ToString(_excelData.Tables[0].Rows[i]["start_date"]);
                            _objsummary.End_Date = Convert.ToString(_excelData.Tables[0].Rows[i]["end_date"]);
                            _objsummary.Delivery_Date = Convert.ToString(_excelData.Tables[0].Rows[i]["delivery_date"]);
                            _objsummary.Cancellation_Date = Convert.ToString(_excelData.Tables[0].Rows[i]["cancellation_date"]);
                            _objsummary.Doordash_Id = Convert.ToString(_excelData.Tables[0].Rows[i]["doordash_id"]).Trim();
                            _objsummary.Delivery_Id = Convert.ToString(_excelData.Tables[0].Rows[i]["delivery_id"]);
                            _objsummary.Drive_Order_Id = Convert.ToString(_excelData.Tables[0].Rows[i]["drive_order_id"]);
                            _objsummary.Is_Return_Delivery = Convert.ToString(_excelData.Tables[0].Rows[i]["is_return_delivery_flag"]);
                            // Only the exact text TRUE after trimming maps to "1"; any other
                            // non-empty value, including lower-case true, becomes "0", and an
                            // empty cell stays empty.
                            if(!string.IsNullOrEmpty(_objsummary.Is_Return_Delivery))
                            {
                                _objsummary.Is_Return_Delivery = ((_objsummary.Is_Return_Delivery.Trim() == "TRUE")) ? "1" : "0";
                            }
                            _objsummary.Order_Total = Convert.ToString(_excelData.Tables[0].Rows[i]["subtotal"]);
                            _objsummary.Commision_Total = Convert.ToString(_excelData.Tables[0].Rows[i]["commission_subtotal"]);
                            // Blank optional money columns default to "0", while subtotal,
                            // commission_subtotal and total_charge pass a blank through as blank.
                            _objsummary.Commision_Tax = (Convert.ToString(_excelData.Tables[0].Rows[i]["commission_tax"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["commission_tax"]);
                            _objsummary.Adjustment = (Convert.ToString(_excelData.Tables[0].Rows[i]["adjustment"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["adjustment"]);
                            _objsummary.Cash_Adjustment = (Convert.ToString(_excelData.Tables[0].Rows[i]["cash_adjustment"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["cash_adjustment"]);
                            _objsummary.Dasher_Tip = (Convert.ToString(_excelData.Tables[0].Rows[i]["dasher_tip"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["dasher_tip"]);
                            _objsummary.Aggregator_Fee = (Convert.ToString(_excelData.Tables[0].Rows[i]["aggregator_fee"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["aggregator_fee"]);
                            _objsummary.Acceptance_Rate_Fee = (Convert.ToString(_excelData.Tables[0].Rows[i]["acceptance_rate_fee"]) == "") ? "0" : Convert.ToString(_excelData.Tables[0].Rows[i]["acceptance_rate_fee"]);
                            _objsummary.Total_Charge = Convert.ToString(_excelData.Tables[0].Rows[i]["total_charge"]);
                            _objsummary.Notes = Convert.ToString(_excelData.Tables[0].Rows[i]["notes"]);

                            // Rows with no id, or an id of "0", are skipped entirely and count
                            // toward neither total.
                            if (!string.IsNullOrEmpty(_objsummary.Doordash_Id) &&_objsummary.Doordash_Id!="0")
                            {

                                // _successcount counts candidate rows before the order lookup, not
                                // rows actually saved.
                                _successcount = _successcount + 1;
                                _dtStore = new DataTable();
                                // The trimmed id is looked up to find the matching order; store
                                // and order number come from its first row, and a row with no
                                // match is not saved.
                                _dtStore = objBL.GetOrderInfo(_objsummary.Doordash_Id);

                                if (_dtStore != null && _dtStore.Rows.Count > 0)
                                {
                                _objsummary.StoreId = Convert.ToString(_dtStore.Rows[0]["StoreID"]);
                                _objsummary.OrderNo = Convert.ToString(_dtStore.Rows[0]["OrderNo"]);

                                int _excelid = objBL.AddSummary(_objsummary);
                                // Only a return value of 1 from AddSummary counts as saved.
                                if (_excelid == 1)
                                    _totalsuccessrows++;
                                }

                            }
                        }

                        // Example: 10 rows, 8 with a usable id, of which 7 are matched and saved,
                        // gives 8 against 7, so the message becomes "Some records were not
                        // imported". Both outcomes carry status Success; only the message differs.
                        if (_totalsuccessrows == _successcount)
                        {
                            objResponse.status = "Success";
                            objResponse.errorMessage = "Data Imported Successfully";
                        }
                        else
                        {
                            objResponse.status = "Success";
                            objResponse.errorMessage = "Some records were not imported";
                        }
                    }

                }
                catch (Exception)
                {
                    objResponse.errorMessage = "Something Went Wrong !!";
                    objResponse.status = "Error";
                }
            }
            else
            {
                objResponse.errorMessage = Constant._sessionExpiredMessage;
                objResponse.status = Constant.sessionExpired;
            }
            

            return Json(objResponse);
        }

        /// <summary>
        /// Here the session check sits inside the try, so exceptions from the business layer become
        /// status Error. storeid and both dates are passed through without reformatting.
        /// </summary>
        [HttpPost]
        public JsonResult GetDoorDashSummaryImportedByStore(string storeid,string startDate,string endDate)
        {
            Response<DoorDash_Summary> objReturn = new Response<DoorDash_Summary>();
            BL_DoorDashSummary objBL = new BL_DoorDashSummary();

            try
            {
                if(CheckSessionValue())
                    objReturn = objBL.GetDoorDashSummaryByStore(storeid,startDate,endDate);
                else
                {
                    objReturn.errorMessage = Constant._sessionExpiredMessage;
                    objReturn.status = Constant.sessionExpired;
                }
                   
            }
            catch (Exception)
            {
                objReturn.status = "Error";
                objReturn.errorMessage = "Something Went Wrong !!";
            }
            return Json(objReturn);
        }


        public ActionResult DoordashAllaRelCharge()
        {
            return View();
        }

        #endregion

        #region POS Data Upload Report

        public ActionResult POSDataUploadReport()
        {
            // This view redirects to the Home login when the session is missing; the other views
            // here render regardless and rely on their JSON calls to report the expired session.
            if (CheckSessionValue() == false)
            {
                return RedirectToAction("Login", "Home");
            }
            return View();
        }

        [HttpPost]
        public JsonResult GetPOSDataUploadReport(string stDate)
        {
            Response<PosDataUpload> objret = new Response<PosDataUpload>();
            DBPosDataUpload objdef = new DBPosDataUpload();

            if(CheckSessionValue())
            {
                // Only a start date is taken; it is normalised to yyyy-MM-dd before the lookup, as
                // in the charge reports.
                stDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(stDate));
                objret = objdef.Get(stDate);
            }
            else
            {
                objret.status = Constant.sessionExpired;
                objret.errorMessage = Constant._sessionExpiredMessage;
            }
               
            return Json(objret);
        }

        #endregion
    }
}
