/*
 * Admin panel actions for moving products between categories and brands, renaming products,
 * bulk-updating items from an uploaded Excel sheet, and moving newly added store items into the
 * product master. The JSON actions check the session with CheckSessionValue first, then hand the
 * work to DbActionProduct and return its ResponseConform or responseMoveProduct as JSON; on an
 * exception they return a "Failed" status instead of throwing. The partial-view actions load a
 * list and render a named partial, and rethrow after logging. The page actions render only when
 * Session["AdminUserId"] is set and otherwise redirect to the home Login action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using System.Net.Mail;
using System.IO;
using Newtonsoft.Json;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Web.UI;
using PagedList;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
       
        ///Product Move
        [HttpPost]
        public PartialViewResult ProductMoveTable(long id, long id2, int id3, string searchText)
        {
            try
            {
                DbActionProduct _objdb = new DbActionProduct();
                int TotalRecord = 0;
                // The list starts empty, so any mix of id, id2 and id3 not matched below (for
                // example id of 0, or id3 of 1 with a nonzero id2) renders the partial with no
                // rows instead of failing.
                List<_AdminProduct> _lstuser = new List<_AdminProduct>();
                // all cat items
                if (id != 0 && id2 == 0 && id3 == 0)
                {
                    // Only id is set, so every product returned for category id is listed.
                    _lstuser = _objdb.GetProductList(id);
                }
                // item details 
                else if (id != 0 && id2 != 0 && id3 == 0)
                {
                    // With both id and id2 set, the item query receives id, id2, a fixed 0 and the
                    // search text; searchText is used only in this branch.
                    _lstuser = _objdb.GetItemListForMovePRoduct(id, id2, 0, searchText);
                }
                else if (id != 0 && id2 == 0 && id3 == 1)
                {
                    // When id3 is 1, the category list is narrowed in memory to products whose
                    // BrandID is the text "0"; BrandID is compared as a string, hence
                    // Convert.ToString(0).
                    _lstuser = _objdb.GetProductList(id).Where(x => x.BrandID == Convert.ToString(0)).ToList();

                    
                }

                var model = _lstuser;

                return PartialView("_PartialProductMove", model);
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session entry into an empty string, so the log
                // call below gets no null user or store id.
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductMoveTable", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                // After logging, the original exception propagates to the caller with its stack
                // intact.
                throw;
            }
        }


        [HttpPost]
        public JsonResult MoveProductMove(int id, int cat, int brand)
        {
            ResponseConform _objresult = new ResponseConform();
            DbActionProduct _actionproduct = new DbActionProduct();
            try
            {
                // A false result means the admin session has expired; the client gets "TimeOut"
                // rather than "Failed" and can tell the two apart.
                bool resultSetSesVal = CheckSessionValue();
                if (!resultSetSesVal)
                {
                    _objresult.status = "TimeOut";
                    _objresult.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The whole response object is replaced by the one MoveProduct returns, so
                    // status and message come from the data layer.
                    _objresult = _actionproduct.MoveProduct(id, cat, brand);
                }
            }

            catch (Exception ex)
            {
                // No session is read here, so the log entry uses "0" for both user and store.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "MoveProductMove", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _objresult.status = "Failed";
                _objresult.errorMessage = "Oppss Something Is Going Wrong.";
            }

            // Json without JsonRequestBehavior.AllowGet answers only POST requests, which matches
            // the HttpPost attribute.
            return Json(_objresult);
        }

        // Update Product Name

        [HttpPost]
        public JsonResult UpdateProductName(int id, string Proname, string size)
        {
            ResponseConform _objresult = new ResponseConform();
            DbActionProduct _actionproduct = new DbActionProduct();
            int TotalRecords = 0;
            try
            {
                bool resultSetSesVal = CheckSessionValue();
                if (!resultSetSesVal)
                {
                    _objresult.status = "TimeOut";
                    _objresult.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The name and size are passed through unchanged; this action only checks the
                    // session.
                    _objresult = _actionproduct.UpdateProductName(id, Proname, size);
                }
            }

            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "UpdateProductName", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _objresult.status = "Failed";
                _objresult.errorMessage = "Oppss Something Is Going Wrong.";
            }

            return Json(_objresult);
        }

        [HttpPost]
        public ActionResult SaveBulkItemDetail()
        {

            String cdate = DateTime.Now.ToString("ddmmyyhhmmss");
            int total = 0;
            int result = 0;
            int ret = 0;
            string Caregory = string.Empty;
            string ProductName = string.Empty;
            string upccode = string.Empty;
            string weight = string.Empty;
            string brand = string.Empty;
            try
            {
                // This action checks Session["AdminUserId"] directly instead of calling
                // CheckSessionValue; without it the caller is redirected to the login page.
                if (Session["AdminUserId"] != null)
                {

                    DbStoreProductDetails _obStoreProductDetails = new DbStoreProductDetails();

                    string message = "";
                    var ds = new DataSet();
                    if (Request.Files.Count > 0)
                    {
                        HttpPostedFileBase file = Request.Files[0]; //Uploaded file
                        //Use the following properties to get file's name, size and MIMEType
                        string extension = System.IO.Path.GetExtension(file.FileName);
                        // The extension comparison is case-sensitive, so a file ending in ".XLSX"
                        // skips this block and leaves ds with no tables, which the check further
                        // down reports.
                        if (extension == ".xls" || extension == ".xlsx")
                        {
                            // The upload is stored under Content/Excel with its own file name; an
                            // existing file of the same name is deleted first so the sheet read
                            // below is the one just uploaded.
                            string path = Server.MapPath("~/Content/Excel/") + System.IO.Path.GetFileName(file.FileName);
                            if (System.IO.File.Exists(path))
                            {
                                System.IO.File.Delete(path);
                            }
                            file.SaveAs(path);
                            var connectionString = string.Empty;
                            // HDR=Yes makes the provider treat the first sheet row as column
                            // headers, so the row loop below starts at the first data row.
                            connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";

                            if (extension == ".xls")
                            {
                                // .xls files are opened with the Jet 4.0 provider and Excel 8.0
                                // format; .xlsx files use the ACE 12.0 provider set on the next
                                // branch.
                                connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=2\"";
                            }
                            else if (extension == ".xlsx")
                            {
                                connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";
                            }
                            OleDbConnection conn = new OleDbConnection(connectionString);

                            conn.Open();
                            System.Data.DataTable dtExcelSchema;

                            // The schema table lists the workbook's sheets as tables; a null
                            // schema closes the connection and ends the action with a null result.
                            dtExcelSchema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            if (dtExcelSchema == null)
                            {
                                conn.Close();
                                return null;
                            }

                            // The array holds one name per schema row; an empty schema makes
                            // excelsheets[0] below throw, and the catch at the end rethrows it.
                            string[] excelsheets = new string[dtExcelSchema.Rows.Count];
                            int i = 0;

                            //Loop through the excel spreadsheet and add the sheet name to the array
                            foreach (DataRow row in dtExcelSchema.Rows)
                            {
                                excelsheets[i] = row["TABLE_NAME"].ToString();
                                i++;
                            }

                            //Select the sheet from the spreadsheet
                            string query = string.Format("Select * from [{0}]", excelsheets[0]);
                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(query, conn))
                            {
                                // Fill adds the first sheet's rows to ds as its only table, which
                                // the loop reads as ds.Tables[0].
                                adapter.Fill(ds);
                            }
                            conn.Close();
                        }
                        
                        // ds has no tables when the upload was neither .xls nor .xlsx, so this is
                        // the only rejection for a wrong file type.
                        if (ds.Tables.Count == 0)
                            return Json(new { status = false, message = "Please upload an xls or xlsx file." }, JsonRequestBehavior.AllowGet);
                         total = ds.Tables[0].Rows.Count;
                        for (int row = 0; row < ds.Tables[0].Rows.Count; row++)

                        {
                             // Columns are read by position, not header name: column 0 is the
                             // category, 1 the product name and 2 the UPC code; any further
                             // columns are ignored.
                             Caregory = ds.Tables[0].Rows[row][0].ToString();
                             ProductName = ds.Tables[0].Rows[row][1].ToString();
                             upccode = ds.Tables[0].Rows[row][2].ToString();
                            // The remaining three arguments are always empty strings. A return of
                            // 1 is counted in result and 2 in ret; any other value is counted in
                            // neither, so a five-row sheet returning 1, 1, 2, 0, 1 gives result 3
                            // and ret 1.
                            int UpDate = _obStoreProductDetails.ItemBulckUpdate(Caregory, upccode, ProductName, "", "", "");
                            if(UpDate == 1)
                            {
                                result = result + 1;
                            }
                            if (UpDate == 2)
                            {
                                ret = ret + 1;
                            }
                            
                        }

                    }
                    // message is never changed in this method, so for a logged-in admin this
                    // branch runs whether or not a file was uploaded; the counts are not part of
                    // the response.
                    if (message == "")
                    return Json(new { status = true, message = "Congratulations! Your Employee Codes have been added successfully !<br/> Now it is time to actually create your 1 <sup> st </sup> Glocodes.<br/><br/><p style = 'text-align:left'> Step 1: Click on the option Glocodes Management on the left.</p><p style = 'text-align:left'> Step 2: Click on the Manage Glocodes link.</p><p style = 'text-align:left'> Step 3: Click on the Add New Glocodes button, then follow instructions.</p><p style = 'text-align:left'> Done!</p>" }, JsonRequestBehavior.AllowGet);
                    else
                    {
                        return Json(new { status = false, message = "Employee Code " + message + " are already exist." }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged and is not logged here.
                throw;
            }
        }


        [HttpPost]
        public JsonResult MoveProductNew(responseMoveProduct _objinput)
        {
            // The input is model-bound from the posted fields and passed whole to MoveProductNew,
            // which returns the same type.
            responseMoveProduct _objresult = new responseMoveProduct();
            DbActionProduct _actionproduct = new DbActionProduct();
            try
            {
                bool resultSetSesVal = CheckSessionValue();
                if (!resultSetSesVal)
                {
                    _objresult.status = "TimeOut";
                    _objresult.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objresult = _actionproduct.MoveProductNew(_objinput);
                }
            }

            catch (Exception)
            {
                // Unlike the other JSON actions, this one writes no error log entry before
                // returning "Failed".
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _objresult.status = "Failed";
                _objresult.errorMessage = "Oppss Something Is Going Wrong.";
            }

            return Json(_objresult);

        }



        ////Add New Items

        [HttpGet]
        public ActionResult StoreListofNewAddItem()
        {
            try
            {
                // The page shell renders only for a logged-in admin; its table is loaded
                // separately through StoreListofNewAddItemTable.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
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
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "StoreListofNewAddItem", ex.Message, "0", "0", "Panel Side");

                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";

                throw;
            }
        }

        [HttpPost]
        public PartialViewResult StoreListofNewAddItemTable()
        {
            try
            {
                AdminProductDetails _objAdminProductDetails = new AdminProductDetails();
                List<_AdminGetStoreListofNewAddedItems> _lstUser = new List<_AdminGetStoreListofNewAddedItems>();
                
                // The full store list is loaded with no filtering or paging.
                _lstUser = _objAdminProductDetails.GetStoreListofNewAddItemList();
             var model = _lstUser;

                return PartialView("_StoreListofNewAddItemTable", model);
            }

            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "NewAddItemDetailTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }


        [HttpGet]
        public ActionResult NewAddItemDetail(long? StoreID)
        {
            int TotalRecords = 0;
            try
            {

                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // Both dropdowns are built from "Value"/"Text" items: categories from
                    // GetCatList(0) and brands from GetBrandList1(0, 0).
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    ViewBag.Brand = new SelectList(GetBrandList1(0,0), "Value", "Text");
                    // A missing StoreID becomes 0, which NewAddItemDetailTable treats as "all
                    // stores".
                    if (StoreID != null)
                    {
                        ViewBag.StoreID = (long)StoreID;
                    }
                    else
                    {
                        ViewBag.StoreID = 0;
                    }

                    return View();
                }
                else
                {

                    return RedirectToAction("Login", "home");
                }


            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "NewAddItemDetail", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;

            }
        }

        [HttpPost]
        public PartialViewResult NewAddItemDetailTable(long id)
        {
            DbActionProduct _objAdminProductDetails = new DbActionProduct();
            int TotalRecord = 0;

            List<_AdminGetNewAddedItems> _lstUser = new List<_AdminGetNewAddedItems>();
            try
            {
                if (id != 0)
                {
                    // The full new-item list is loaded and then filtered in memory by StoreID; for
                    // example id 12 keeps only rows whose StoreID is 12.
                    _lstUser = _objAdminProductDetails.GetNewAddItemDetailList().Where(x => x.StoreID == id).ToList();
                }
                else
                {

                    // An id of 0 shows the new items of every store.
                    _lstUser = _objAdminProductDetails.GetNewAddItemDetailList();
                }

                var model = _lstUser;

                return PartialView("_NewItemsAddeddPartial", model);

            }

            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "NewAddItemDetailTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        //Move new Product 
        [HttpPost]
        public JsonResult MoveProducttoProductMaster(string ids, int cat, int brand, string size,string upc="")
        {
            ResponseConform _objresult = new ResponseConform();
            DbActionProduct _actionproduct = new DbActionProduct();
            int TotalRecords = 0;
            try
            {
                bool resultSetSesVal = CheckSessionValue();
                if (!resultSetSesVal)
                {
                    _objresult.status = "TimeOut";
                    _objresult.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // A category must be chosen (cat greater than 0) before anything is moved;
                    // brand, size, ids and upc are passed on without checks here, and upc defaults
                    // to an empty string.
                    if (cat > 0)
                    {
                        // ids is handed to the data layer as a single string.
                        _objresult = _actionproduct.MoveProducttoProductMaster(ids, cat, brand, size, upc);
                    }
                    else
                    {
                        _objresult.status = "Failed";
                        _objresult.errorMessage = "Please Selet The Category !!";
                    }
                }
            }

            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "MoveProducttoProductMaster", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _objresult.status = "Failed";
                _objresult.errorMessage = "Oppss Something Is Going Wrong.";
            }

            return Json(_objresult);
        }

    }
}
