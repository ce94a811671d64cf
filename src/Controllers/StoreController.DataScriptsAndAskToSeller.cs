/*
 * Handles the store panel's product intake, maintenance routines, ask-to-seller screens and the
 * bulk stock page. Most actions first call CheckSessionValue and treat a result of 0 as an expired
 * session: JSON actions answer "TimeOut", page actions redirect to Home/Login, and the void
 * maintenance routines simply return. Product moves go through DbActionProduct and seller replies
 * through AskToSellerService. The maintenance routines query MySQL through objDAL or direct
 * MySqlConnection objects and reuse the shared _ds field as scratch space. Exceptions are logged
 * through CommonMethods and then either turned into a "Failed" JSON response or rethrown.
 */
using Allarel.Filters;
using Allarel.Models;
using System.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO.Compression;
using System.Web.Mvc;
using System.IO;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Allarel.Models.ECommerceAPIs;
using Allarel.Services;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// Receives the selected ids with a category, brand and size and returns a
        /// _ResponseStoreGetNewAddedItems as JSON. Only the session and a positive category are
        /// checked here, so brand, size and the contents of ids reach DbActionProduct unvalidated.
        /// </summary>
        [HttpPost]
        public JsonResult MoveAddNewProduct(string ids, int cat, int brand, string size)
        {
            _ResponseStoreGetNewAddedItems result = new _ResponseStoreGetNewAddedItems();
            DbActionProduct dbActionProduct = new DbActionProduct();

            int CategoryId = 0;
            try
            {
                var res = CheckSessionValue();
                if (res == 0)
                {
                    result.status = "TimeOut";
                    result.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    if (cat > 0)
                    {
                        // The object returned by MoveProducttoProductMasterStore replaces the
                        // pre-built result entirely, so the status and message the client sees
                        // come from DbActionProduct.
                        result = dbActionProduct.MoveProducttoProductMasterStore(ids, cat, brand, size);

                    }
                    else
                    {
                        // A category of 0 or below stops here without touching data, for example
                        // cat=0 yields status "Failed" with the select-category message.
                        result.status = "Failed";
                        result.errorMessage = "Please Selet The Category !!";
                    }
                }
                
                


            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, with "0" passed for both the user and store ids, and
                // the client gets a fixed message rather than the exception text.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "MoveProducttoProductMaster", ex.Message,"0","0","Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                result.status = "Failed";
                result.errorMessage = "Oppss Something Is Going Wrong.";
            }

            return Json(result);
        }
        /// <summary>
        /// Follows the same session and category checks as MoveAddNewProduct but returns a
        /// ResponseConform and calls DbActionProduct.MoveProducttoProductMaster, also passing upc,
        /// which is an empty string when the request omits it.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteNEwItems(string ids, int cat, int brand, string size,string upc="")
        {
            ResponseConform result = new ResponseConform();
            DbActionProduct dbActionProduct = new DbActionProduct();


            int CategoryId = 0;
            try
            {
                var res = CheckSessionValue();
                if (res == 0)
                {
                    result.status = "TimeOut";
                    result.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    if (cat > 0)
                    {
                        result= dbActionProduct.MoveProducttoProductMaster(ids, cat,brand,size,upc);
                    }
                    else
                    {
                        result.status = "Failed";
                        result.errorMessage = "Please Selet The Category !!";
                    }
                }




            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "MoveProducttoProductMaster", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                result.status = "Failed";
                result.errorMessage = "Oppss Something Is Going Wrong.";

            }

            return Json(result);
        }
        /// <summary>
        /// Streams the help PDF from the application's Help folder, opened read-only, with no
        /// session check. MVC's FileStreamResult disposes the stream after writing, and a missing
        /// file makes the FileStream constructor throw FileNotFoundException.
        /// </summary>
        public FileStreamResult GetHelpPdfFile()
        {
            FileStream fs = new FileStream(Server.MapPath("~/Help/HelpPDF2.pdf"), FileMode.Open, FileAccess.Read);
            return File(fs, "application/pdf");
        }
        /// <summary>
        /// Works against two configured databases. For every store-master row on the target whose
        /// UPC belongs to a product-master row with a null category, it inserts a
        /// tbl_product_master_newitems row on the same target connection, looking up the product
        /// name through objDAL.
        /// </summary>
        public void TransferData()
        {
            if (CheckSessionValue() == 0) return;
            int CategoryID, BrandID, StoreID, Product_No;
            string UPCCode, ProductName;
            string stMaster = string.Empty;
            string date = "2019-11-22";
            // Both connection strings come from configuration by name; if either entry is absent,
            // the indexer returns null and reading ConnectionString throws before any query runs.
            string CS = System.Configuration.ConfigurationManager.ConnectionStrings["TransferDataSource"].ConnectionString;
            string CS1 = System.Configuration.ConfigurationManager.ConnectionStrings["TransferDataTarget"].ConnectionString;
            string st1 = "SELECT * from tbl_product_master_newitems;";
            MySqlConnection myConn = new MySqlConnection();
            _ds = new DataSet();
            myConn = new MySqlConnection(CS);
            myConn.Open();
            MySqlCommand myCmd = new MySqlCommand(st1, myConn);
            MySqlDataAdapter da = new MySqlDataAdapter(myCmd);
            da.Fill(_ds);
            myConn.Close();
            ///Insert......
            myConn = new MySqlConnection(CS1);
            myConn.Open();
            // The subquery limits the copy to UPCs whose product-master row still has no category,
            // so rerunning after categories are filled selects fewer rows.
            string st = "SELECT * from tbl_product_store_master where upc_code in (SELECT upc_code from tbl_product_master where categoryid is null)";
            _ds = new DataSet();
            myCmd = new MySqlCommand(st, myConn);
            da = new MySqlDataAdapter(myCmd);
            _ds = new DataSet();
            da.Fill(_ds);
            string strQuery = string.Empty;
            DataSet dscat = new DataSet();
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // Convert.ToInt32 throws on a DBNull categoryid, brandid or storeID, which
                    // ends the loop, while rows already inserted stay in place.
                    CategoryID = Convert.ToInt32(dr["categoryid"]);
                    BrandID = Convert.ToInt32(dr["brandid"]);
                    StoreID = Convert.ToInt32(dr["storeID"]);
                    Product_No = 0;
                    UPCCode = Convert.ToString(dr["upc_code"]);
                    string saleprice = Convert.ToString(dr["SalePrice"]);
                    ProductName = string.Empty;
                    // The UPC is escaped with MySqlHelper.EscapeString before being concatenated.
                    // If no product-master row matches, ProductName stays an empty string and is
                    // inserted as such.
                    strQuery = "SELECT Product_Name from tbl_product_master where upc_code = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(UPCCode) + "' ";
                    dscat = new DataSet();
                    dscat = objDAL.DataSet_return(strQuery);
                    if (dscat.Tables[0].Rows.Count > 0)
                    {
                         ProductName = Convert.ToString(dscat.Tables[0].Rows[0]["Product_Name"]);
                    }

                    
                    // Status and IsNewItem are fixed at 1, Product_No is always sent as "0", and
                    // the sale price is bound as the string read from the row.
                    string sql= "insert into tbl_product_master_newitems(categoryid,brandid,Product_No,upc_code,Product_Name ,Status,IsNewItem,StoreID,saleprice)  values(@categoryid,@brandid,@productno,@upccode,@productname,1,1,@storeid,@saleprice)";

                    myCmd = new MySqlCommand(sql, myConn);
                    myCmd.Parameters.AddWithValue("@categoryid", CategoryID);
                    myCmd.Parameters.AddWithValue("@brandid", BrandID);
                    myCmd.Parameters.AddWithValue("@productno", Product_No.ToString());
                    myCmd.Parameters.AddWithValue("@upccode", UPCCode);
                    myCmd.Parameters.AddWithValue("@productname", ProductName);
                    myCmd.Parameters.AddWithValue("@storeid", StoreID);
                    myCmd.Parameters.AddWithValue("@saleprice", saleprice);

                    myCmd.ExecuteNonQuery();
                }
                myConn.Close();
            }


        }
        /// <summary>
        /// Scans one fixed folder, turns each image file name into a numeric UPC, and sets
        /// ImagePath to the file name on product rows with that UPC whose ImagePath is null or
        /// empty. The running count is stored in Qur, and nothing is returned to the caller.
        /// </summary>
        public void GetImage()
        {
            if (CheckSessionValue() == 0) return;
            string[] arrayOfLocations = Directory.GetFiles(@"C:/testing").ToArray();
            string Id = string.Empty;
            string Qur = "";
            string sql = "";
            int updated = 0;
            try
            {
                if (arrayOfLocations != null)
                {
                    string extension = string.Empty;
                    string rename = string.Empty;
                    foreach (var item in arrayOfLocations)
                    {
                        // Semicolons, quotes, parentheses and spaces are stripped from the whole
                        // path before the extension and id are taken. For example,
                        // "C:/testing\0123 (1).jpg" becomes "C:/testing\01231.jpg", giving Id
                        // "01231".
                        rename = item.Replace(";", "");
                        rename = rename.Replace("'", "");
                        rename = rename.Replace("(", "");
                        rename = rename.Replace(")", "");
                        rename = rename.Replace(" ", "");

                        extension = Path.GetExtension(rename);
                        string imagename = Path.GetFileName(item);

                        // Only all-lowercase or all-uppercase forms of jpg, jpeg and png are
                        // recognised, so a file ending ".Jpg" falls to the else branch.
                        if (extension == ".jpg" || extension == ".JPG")
                        {
                            // Directory.GetFiles joins the folder and file name with a backslash,
                            // so removing "C:/testing\" together with the extension leaves just
                            // the name part.
                            Id = rename.Replace(".jpg", "").Replace(".JPG", "").Replace(@"C:/testing\", "");
                        }
                        else if (extension == ".jpeg" || extension == ".JPEG")
                        {
                            Id = rename.Replace(".jpeg", "").Replace(".JPEG", "").Replace(@"C:/testing\", "");
                        }
                        else if (extension == ".png" || extension == ".PNG")
                        {
                            Id = rename.Replace(".png", "").Replace(".PNG", "").Replace(@"C:/testing\", "");
                        }
                        else
                        {
                            extension = string.Empty;
                        }
                        Id = Id.Trim();
                        // Ids that are not purely digits are skipped, which keeps the unquoted
                        // Upc_Code value in the following query to digits only.
                        if (!Regex.IsMatch(Id, "^[0-9]+$"))
                        {
                            continue;
                        }
                        sql = "Select * from tbl_product_master where (imagepath is null or imagepath = '') and   Upc_Code=" + Id.ToString() + ";";

                        _ds = new DataSet();
                        _ds = objDAL.DataSet_return(sql);
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            // The update runs once per matching row, but each run targets every
                            // row with that Upc_Code. For example, two matching rows cause two
                            // identical updates and add 2 to the count.
                            foreach (DataRow dr in _ds.Tables[0].Rows)
                            {
                                sql = "update tbl_product_master set ImagePath='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(imagename) + "' where Upc_Code='" + Id.ToString() + "';";
                                objDAL.ExecuteNonQuery_IUD(sql);
                                updated++;
                            }
                        }
                    }
                }
                Qur = updated.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed, and Qur keeps the number of updates made before the
                // failure.
                Qur = updated.ToString();
            }
        }
        /// <summary>
        /// Goes through a fixed download folder in batches of 100 files and matches each image to a
        /// product by UPC, retrying with a leading zero when needed. It stores UPC plus extension
        /// as ImagePath and renames the file on disk to that same name.
        /// </summary>
        public void UploadImageWithFieRename()
        {
            if (CheckSessionValue() == 0) return;
            string pa = "C:/Users/Admin/Downloads/New Images-2";
            string[] arrayOfLocations = Directory.GetFiles(pa).ToArray();
            string Id = string.Empty;
            string Qur = "";
            if (arrayOfLocations != null)
            {
                int TotalCount = arrayOfLocations.Length;
                int skipIndex = 100;
                int main = 0;
                int itr = 0;
                // Integer division means the loop runs itr+1 times. For example, 250 files give
                // itr=2 and batches of 100, 100 and 50 starting at 0, 100 and 200, while exactly
                // 200 files give a third, empty batch.
                itr = (TotalCount) / skipIndex;
                string extension = string.Empty;
                string rename = string.Empty;
                for (int i = 0; i <= itr; i++)
                {
                    main = (skipIndex * i);
                    string[] Temp = arrayOfLocations.Skip(main).Take(skipIndex).ToArray();
                    foreach (var item in Temp)
                    {
                        rename = item.Replace(";", "");
                        rename = rename.Replace("'", "");
                        rename = rename.Replace("(", "");
                        rename = rename.Replace(")", "");
                        // Splitting on the backslash keeps the segment after the folder, because
                        // the folder path itself uses forward slashes. For example, "...New
                        // Images-2\012 (3).png" becomes "0123.png".
                        rename = rename.Split('\\')[1].Replace(" ", "");

                        extension = Path.GetExtension(rename);
                        string imagename = rename.Replace(pa + @"\", "");
                        if (extension == ".jpg" || extension == ".JPG")
                        {
                            Id = rename.Replace(".jpg", "").Replace(".JPG", "").Replace(pa + @"\", "");
                        }
                        else if (extension == ".jpeg" || extension == ".JPEG")
                        {
                            Id = rename.Replace(".jpeg", "").Replace(".JPEG", "").Replace(pa + @"\", "");
                        }
                        else if (extension == ".png" || extension == ".PNG")
                        {
                            Id = rename.Replace(".png", "").Replace(".PNG", "").Replace(pa + @"\", "");
                        }
                        else
                        {
                            extension = string.Empty;
                            // Unlike GetImage, a file with an unrecognised extension is skipped
                            // completely, so no stale id is looked up.
                            continue;
                        }
                        Id = Id.Trim();
                        Qur = "Select * from tbl_product_master where  Upc_Code='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(Id) + "';";

                        _ds = new DataSet();
                        _ds = objDAL.DataSet_return(Qur);
                        if (_ds.Tables[0].Rows.Count <= 0)
                        {
                            // When the exact UPC finds nothing, a leading zero is tried, so a file
                            // named "12345.png" can match a stored UPC of "012345".
                            Qur = "Select * from tbl_product_master where  Upc_Code='0" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(Id) + "';";

                            _ds = new DataSet();
                            _ds = objDAL.DataSet_return(Qur);
                        }
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            // Only the first matching row is used. Its stored UPC, not the file's
                            // id, forms the new name.
                            string databaseImage = Convert.ToString(_ds.Tables[0].Rows[0]["ImagePath"]);
                            int ProdId = Convert.ToInt32(Convert.ToString(_ds.Tables[0].Rows[0]["ProductID"]));
                            string UpcCode = Convert.ToString(_ds.Tables[0].Rows[0]["upc_Code"]);
                            // The extension keeps the case it had on the file. For example, stored
                            // UPC "012345" with ".PNG" gives "012345.PNG".
                            string updateImage = UpcCode + extension;
                            // A row whose ImagePath already equals the new name is left alone, and
                            // so is its file, which makes a rerun over the same folder skip
                            // finished items.
                            if (string.IsNullOrEmpty(databaseImage) || !databaseImage.Equals(updateImage))
                            {
                                Qur = "update tbl_product_master set ImagePath='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(updateImage) + "' where ProductId=" + ProdId.ToString() + ";";
                                // The database is updated before the file is moved, so if the copy
                                // fails the row already names the new file.
                                objDAL.ExecuteNonQuery_IUD(Qur);

                                string OldImage = item;
                                string NewImage = pa + "/" + updateImage;
                                string currentimg = Path.GetFileName(item);
                                if (System.IO.File.Exists(OldImage))
                                {
                                    if (!currentimg.Equals(updateImage))
                                    {
                                        // The rename is a copy with overwrite followed by a delete
                                        // of the original, done only when the file's current name
                                        // differs from the target name. The target lives in the
                                        // same folder.
                                        System.IO.File.Copy(OldImage, NewImage, true);
                                        System.IO.File.Delete(OldImage);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills a missing CategoryID on product-master rows that have a brand, taking the category
        /// from the first tbl_brand_masterr row with that BrandID. Products whose brand has no row
        /// there are left unchanged, and result holds only the affected count of the last update.
        /// </summary>
        public void UpdateCatwegoryid()
        {
            if (CheckSessionValue() == 0) return;
            DataSet dscat = new DataSet();
            DataSet ds = new DataSet();
            int result = 0;
            string sql = "SELECT * FROM tbl_product_master where CategoryID is null and brandid is not null";
            dscat = objDAL.DataSet_return(sql);
            if (dscat.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dscat.Tables[0].Rows)
                {
                    // The brand and product ids are concatenated straight from the row values into
                    // the SQL text rather than bound as parameters.
                    sql = "select CategoryID from tbl_brand_masterr where BrandID = " + dr["brandid"]?.ToString();
                    ds = new DataSet();
                    ds = objDAL.DataSet_return(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        sql = "update tbl_product_master set CategoryID = " + ds.Tables[0].Rows[0]["CategoryID"]?.ToString() + " where productid = " + dr["productid"]?.ToString();
                        result = objDAL.ExecuteNonQuery_IUD(sql);
                    }
                }
            }
        }

        #region GetAskToSeller
        /// <summary>
        /// Renders the ask-to-seller page, or redirects to Home/Login when the session check
        /// returns 0.
        /// </summary>
        [HttpGet]
        public ActionResult AskToSeller()
        {
            var result = CheckSessionValue();
            if (result == 0)
            {
                ReturnConformation result1 = new ReturnConformation();
                result1.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }
        }
        /// <summary>
        /// Loads the current store's ask-to-seller requests from AskToSellerService and renders
        /// them into the _AskToSellerPartial partial view. There is no session check, and any
        /// exception is logged and then rethrown to the caller.
        /// </summary>
        [HttpPost]
        public PartialViewResult AskToSellerTable()
        {
            List<AskToSellerViewModel> result = new List<AskToSellerViewModel>();
            AskToSellerService _srvObj = new AskToSellerService();
            try
            {
                string StoreId = "0";
                // Without a StoreID in the session, the store id sent to the service stays "0".
                if (System.Web.HttpContext.Current.Session["StoreID"] != null) StoreId= Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                result = _srvObj.GetAskToSellerRequests(StoreId);
                return PartialView("_AskToSellerPartial", result);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("StoreController ", "AskToSellerTable", ex.Message,"0","0","Panel Side");
                throw;
            }
        }
        #endregion
        #region ReplyAskToSeller
        /// <summary>
        /// Passes the posted request model to AskToSellerService.ReplyAskToSeller and returns the
        /// service's ResponseConform as JSON once the session check passes.
        /// </summary>
        [HttpPost]
        public JsonResult ReplyAskToSeller(AskToSellerViewModel _objInput)
        {
            ResponseConform result = new ResponseConform();
            try
            {
                var res = CheckSessionValue();
                if (res == 0)
                {
                    result.status = "TimeOut";
                    result.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    AskToSellerService _srvObj = new AskToSellerService();
                    result = _srvObj.ReplyAskToSeller(_objInput);
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session value into an empty string, so the
                // error log entry still gets written with blank ids. This path uses ErrorLogEntry,
                // which returns an id, rather than ErrorLogEntryPanel.
                var UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                var StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                var ErrorlLogId = CommonMethods.ErrorLogEntry("StoreController ", "ReplyAskToSeller(_obj)", ex.Message, UserId, StoreId,"Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                result.status = "Failed";
                result.errorMessage = "Something went wrong, Please try again !!";

            }

            return Json(result);
        }
        #endregion
        /// <summary>
        /// Prepares the bulk stock update page. It fills the category, brand and size dropdowns
        /// through GetCatList(0), GetBrandList1(0, 0) and GetSize as SelectLists with Value/Text
        /// fields, then passes an empty BulkStockUpdateModel to the view.
        /// </summary>
        public ActionResult BulkStockUpdate()
        {
            try
            {
                var res = CheckSessionValue();
                if (res == 0)
                {
                    ReturnConformation sessionResult = new ReturnConformation();
                    sessionResult.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }

                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                ViewBag.Size = new SelectList(GetSize(), "Value", "Text");
                BulkStockUpdateModel result = new BulkStockUpdateModel();
                return View(result);
            }
            catch (Exception ex)
            {
                // The exception message is logged and also placed in ViewBag, and the exception is
                // then rethrown instead of rendering the page.
                CommonMethods.ErrorLogEntryPanel("Store ", "BulkStockUpdate", ex.Message,"0","0","Panel Side");
                ViewBag.errorMessage = ex.Message;
                throw;
            }
        }
    }
}
