/*
 * Serves the admin product edit screen. Edit loads one product by UPC into the "Edit" partial
 * view, along with category, brand and size dropdowns. EditProduct reads the posted form fields,
 * saves an uploaded image under the product's UPC, passes the product to UpdateProduct and returns
 * a JSON status. The dropdown builders query the master tables through objDAL and share the _ds
 * field, so each query replaces the previous result. Both actions need a "UserName" session value,
 * and the builders log any failure and rethrow it to their caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Allarel.Filters;
using Allarel.Models;
using MySql.Data.MySqlClient;

namespace Allarel.Controllers.Common
{
        [SessionExpireFilter, NoCacheFilter, OpenDirectURLFilter]
        public class ProductEditController : Controller
        {       
            #region Edit/Update product
                List<MySqlParameter> _objListParam;
                /// <summary>
                /// Holds only the result of the most recent query: each builder gives it a new
                /// DataSet, then overwrites it with the helper's result.
                /// </summary>
                DataSet _ds;
                MySqlCommand _sqlCmd;
                /// <summary>
                /// Runs every query in the dropdown builders. The full namespace keeps it apart
                /// from the MySqlHelper class in the imported MySql.Data.MySqlClient.
                /// </summary>
                Allarel.Models.MySqlHelper objDAL = new Allarel.Models.MySqlHelper();
                /// <summary>
                /// Returns the Edit partial filled with the product for the UPC. The stored image
                /// file name gets the relative Images/Product prefix so the view can use it as a
                /// path. Categories are built with id 0, so the list starts with the placeholder
                /// marked selected.
                /// </summary>
                [HttpPost]
                public ActionResult Edit(string upc)
                {
                    AdminProductDetails cp = new AdminProductDetails();
                    DbActionProduct pm = new DbActionProduct();
                    _AdminProduct objP = new _AdminProduct();
                    try
                    {
                        if (System.Web.HttpContext.Current.Session["UserName"] != null)
                        {
                            objP = pm.GetProductListbyupc(upc);
                            objP.ImagePath = "../Images/Product/" + objP.ImagePath;
                            // A null CategoryID converts to 0, which makes GetBrandList1 return
                            // every brand instead of only that category's brands. Text that is not
                            // a number throws and ends up in the catch below.
                            long catid = Convert.ToInt32(objP.CategoryID);
                            ViewBag.ddlCategory = new SelectList(GetCatList(0), "Value", "Text");
                            ViewBag.Brand = new SelectList(GetBrandList1(catid, 0), "Value", "Text");
                            ViewBag.drpProductSizeList = new SelectList(cp.GetSizeList(), "Value", "Text");
                            return PartialView("Edit", objP);

                        }
                        else
                        {
                            // With no "UserName" in the session, the user is redirected to the
                            // Login action of the home controller instead of seeing the partial.
                            return RedirectToAction("Login", "home");
                        }

                    }
                    catch (Exception ex)
                    {
                        // Records the failure with zero user and store ids and sets an error
                        // message for the view. Execution then falls through to the return below.
                        CommonMethods.ErrorLogEntryPanel("ProductEdit ", "Edit", ex.Message.ToString(), "0","0", "Common Controller");
                        ViewBag.errorMessage = "Oppss Something Is Going Wrong.";

                    }
                    // Reached only after an exception. objP is whatever was filled before the
                    // failure, possibly an empty product, and some ViewBag dropdowns may be unset.
                    return PartialView("Edit", objP);
                }

                /// <summary>
                /// Reads each field straight from Request.Form and the image from Request.Files,
                /// then returns a ResponseConform serialized as JSON. On success, the status comes
                /// from UpdateProduct and the message is set afterwards.
                /// </summary>
                [HttpPost]
                public JsonResult EditProduct()
                {

                    AdminProductDetails cp = new AdminProductDetails();
                    ResponseConform rs = new ResponseConform();
                    HttpPostedFileBase image = null;
                    string filePath = string.Empty;
                    string imagedbName = string.Empty;
                    bool UpdateStoreProduct = false;
                    try
                    {
                        if (System.Web.HttpContext.Current.Session["UserName"] != null)
                        {
                            _AdminProduct objP = new _AdminProduct();
                            objP.ProductID = Request.Form["ProductID"];
                            objP.CategoryID =Request.Form["cat"];
                            objP.BrandID = Request.Form["brand"];
                            objP.ProductName = Request.Form["prodName"];
                            objP.Upc_Code = Request.Form["upcCode"];
                            objP.SmallDesc = Request.Form["smalldesc"];
                            objP.DetailDesc = Request.Form["detaildesc"];
                            objP.Size = Request.Form["size"];

                            // Stays empty unless an image with an accepted extension is saved
                            // below. The empty value is what UpdateProduct receives when there is
                            // no new image.
                            objP.ImagePath = string.Empty;                      
                            // Parsed only when the key is posted, so it is false otherwise.
                            // Convert.ToBoolean accepts "true" or "false" in any case; other text
                            // such as "on" throws and is reported as "Error".
                            if (Request.Form.AllKeys.Contains("UpdateStoreProduct"))
                            UpdateStoreProduct= Convert.ToBoolean(Request.Form["UpdateStoreProduct"]);                           
                            // A missing or empty brand is sent to the update as "0".
                            if (string.IsNullOrEmpty(objP.BrandID))
                                objP.BrandID = "0";  

                            // Only the first uploaded file is looked at, and any further files are
                            // ignored.
                            if (Request.Files.Count > 0)
                            {
                                HttpFileCollectionBase files = Request.Files;
                                image = Request.Files[0];

                                string extension = System.IO.Path.GetExtension(image.FileName);
                                // Only the exact spellings listed pass. For example, "pic.Jpg"
                                // gives ".Jpg", which matches none of them, so the file is skipped
                                // and the product is still updated without a new image.
                                if (extension == ".jpg" || extension == ".JPG" || extension == ".jpeg" || extension == ".JPEG" || extension == ".png" || extension == ".PNG")
                                {
                                    filePath = Server.MapPath("~/Images/Product/");

                                    if (!Directory.Exists(filePath))
                                    {
                                        Directory.CreateDirectory(filePath);
                                    }
                                    // The saved name is the UPC plus the upload's extension: UPC
                                    // "012345" with "pic.PNG" becomes "012345.PNG". Only a file
                                    // with that exact name is replaced, so "012345.jpg" stays if
                                    // it already exists.
                                    imagedbName = objP.Upc_Code + extension;

                                    // Replacing the whole upload name gives imagedbName, and
                                    // GetFileName keeps only its last path segment, so the
                                    // client's folder path never reaches the server path.
                                    filePath += Path.GetFileName(image.FileName.Replace(image.FileName, imagedbName));
                                    // An existing file with the same name is deleted before
                                    // SaveAs, so only the new upload sits under that name.
                                    if (System.IO.File.Exists(filePath))
                                        System.IO.File.Delete(filePath);
                                    image.SaveAs(filePath);
                                    objP.ImagePath = imagedbName;
                                }

                            }
                            // The UpdateStoreProduct flag is passed through unchanged; what it
                            // changes is decided inside UpdateProduct.
                            rs = cp.UpdateProduct(objP, UpdateStoreProduct);
                            // This message replaces whatever UpdateProduct put in errorMessage, so
                            // callers must check status to tell the outcomes apart.
                            rs.errorMessage = "Product Updated Successsfuly";
                        }
                        else
                        {
                            // Unlike Edit, an expired session is reported in the JSON body, not by
                            // a redirect.
                            rs.status = Constant.sessionExpired;
                            rs.errorMessage = Constant._sessionExpiredMessage;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message goes to the client as-is; this action does not
                        // write an error log entry.
                        rs.status = "Error";
                        rs.errorMessage = ex.Message;
                    }
                    return Json(rs);
                }

                #endregion

                #region GetCategoryList
                            /// <summary>
                            /// Builds the category dropdown from active rows. For id 0, the
                            /// placeholder "0" comes first and is selected, then all active
                            /// categories sorted by name. For a non-zero id, that category comes
                            /// first and is selected, then the others. For example, id 5 "Shoes"
                            /// gives Shoes, Bags, Hats.
                            /// </summary>
                            public List<SelectListItem> GetCatList(long id)
                            {
                                long catempid = 0;
                                List<SelectListItem> li = new List<SelectListItem>();
                                string sql = "";
                                int logid = 0;
                                try
                                {
                                    if (id != 0)
                                    {
                                        sql = "select * from tbl_category_master where Status=1 and CategoryID=" + id + " order by  Category_Name";
                                        _ds = new DataSet();
                                        _ds = objDAL.DataSet_return(sql);
                                        // If the id matches no active category, Rows[0] throws
                                        // IndexOutOfRangeException, which is logged and rethrown
                                        // below.
                                        li.Add(new SelectListItem { Value = _ds.Tables[0].Rows[0]["CategoryID"].ToString(), Text = _ds.Tables[0].Rows[0]["Category_Name"].ToString(), Selected = true });
                                        // Remembered so the loop below skips this category and it
                                        // is not listed twice. It stays 0 in the placeholder case,
                                        // so no row is skipped then.
                                        catempid = Convert.ToInt32(_ds.Tables[0].Rows[0]["CategoryID"].ToString());
                                    }
                                    else
                                    {
                                        li.Add(new SelectListItem { Value = "0", Text = "--Select Category--", Selected = true });
                                    }
                                    sql = "select * from tbl_category_master where Status=1  order by  Category_Name";
                                    _ds = new DataSet();
                                    _ds = objDAL.DataSet_return(sql);
                                    // With no active categories, only the leading entry is
                                    // returned.
                                    if (_ds.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in _ds.Tables[0].Rows)
                                        {
                                            if (catempid != Convert.ToInt32(dr["CategoryID"].ToString()))
                                            {
                                                li.Add(new SelectListItem { Value = dr["CategoryID"].ToString(), Text = dr["Category_Name"].ToString() });
                                            }
                                        }
                                    }

                                    return li;
                                }
                                catch (Exception ex)
                                {

                                    // Convert.ToString turns a missing session value into an empty
                                    // string, so logging works even without a session. The bare
                                    // throw keeps the original stack trace for the caller.
                                    string adminId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                                    string storeId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                                    logid = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetCatList(long)", ex.Message, adminId, storeId, "Panel Side");
                                    throw;
                                }

                            }
                #endregion

                #region GetBrandList
                            /// <summary>
                            /// Returns brands as a JSON array of objects with brandID and
                            /// brandName, for example [{"brandID":"3","brandName":"Acme"}], or "[]"
                            /// when none are found. For id 0, all brands come in the database's
                            /// name order. Otherwise only that category's brands come, without
                            /// empty names, sorted again in memory by name.
                            /// </summary>
                            public string GetBrandList(long _id)
                            {
                                string sSql = "";
                                string sJson = string.Empty;
                                int logid = 0;
                                DropDownBrand objBrnad = new DropDownBrand();
                                List<DropDownBrand> objBlist = new List<DropDownBrand>();
                                JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                                List<SelectListItem> li = new List<SelectListItem>();
                                try
                                {
                                    if (_id == 0)
                                    {
                                        sSql = "select * from tbl_brand_masterr order by BrandName";
                                        _ds = new DataSet();
                                        _ds = objDAL.DataSet_return(sSql);
                                        li.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                                        foreach (DataRow dr in _ds.Tables[0].Rows)
                                        {
                                            objBlist.Add(new DropDownBrand { brandID = dr["BrandID"].ToString(), brandName = dr["BrandName"].ToString() });
                                        }
                                    }
                                    else
                                    {
                                        sSql = "select * from tbl_brand_masterr where CategoryID=" + _id + " order by BrandName";
                                        _ds = new DataSet();
                                        _ds = objDAL.DataSet_return(sSql);
                                        foreach (DataRow dr in _ds.Tables[0].Rows)
                                        {
                                            if (!string.IsNullOrEmpty(Convert.ToString(dr["BrandName"])))
                                                objBlist.Add(new DropDownBrand { brandID = dr["BrandID"].ToString(), brandName = dr["BrandName"].ToString() });
                                        }
                                        // OrderBy uses the default string comparer, so this order
                                        // can differ from the database's ORDER BY in the branch
                                        // above.
                                        objBlist = objBlist.OrderBy(x => x.brandName).ToList();
                                    }
                                    sJson = objSerializer.Serialize(objBlist);
                                    return sJson;
                                }
                                catch (Exception ex)
                                {

                                    // Logs under the "AdminUserId" session key, not the "UserId"
                                    // key used by GetCatList, with store id "0".
                                    string adminId = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                                    logid = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList(long)", ex.Message, adminId, "0", "Panel Side");
                                    throw;
                                }

                            }

                            /// <summary>
                            /// Builds the brand dropdown. For category 0, it gives the placeholder
                            /// and then every brand, and _brandID is not used. For a non-zero
                            /// category, the chosen brand comes first and is selected, then the
                            /// category's other brands by name. When _brandID is 0, the placeholder
                            /// comes first but is not marked selected.
                            /// </summary>
                            public List<SelectListItem> GetBrandList1(long _id, long _brandID)
                            {
                                string sSql = "";
                                int logid = 0;
                                List<SelectListItem> li = new List<SelectListItem>();
                                try
                                {
                                    if (_id == 0)
                                    {
                                        sSql = "select * from tbl_brand_masterr order by BrandName";
                                        _ds = new DataSet();
                                        _ds = objDAL.DataSet_return(sSql);
                                        li.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                                        foreach (DataRow dr in _ds.Tables[0].Rows)
                                        {
                                            li.Add(new SelectListItem { Value = dr["BrandID"].ToString(), Text = dr["BrandName"].ToString() });
                                        }
                                    }
                                    else
                                    {
                                        long brandtempid = 0;
                                        if (_brandID != 0)
                                        {
                                            sSql = "select * from tbl_brand_masterr where CategoryID=" + _id + " and  BrandID=" + _brandID;
                                            _ds = new DataSet();
                                            _ds = objDAL.DataSet_return(sSql);
                                            // If the brand is not in that category, Rows[0]
                                            // throws, and the exception is logged and rethrown
                                            // below.
                                            li.Add(new SelectListItem { Value = _ds.Tables[0].Rows[0]["BrandID"].ToString(), Text = _ds.Tables[0].Rows[0]["BrandName"].ToString(), Selected = true });
                                            // Stored so the loop below leaves out the brand
                                            // already listed first.
                                            brandtempid = Convert.ToInt32(_ds.Tables[0].Rows[0]["BrandID"].ToString());
                                        }
                                        else
                                        {
                                            li.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                                        }
                                        sSql = "select * from tbl_brand_masterr  where CategoryID=" + _id + " order by BrandName";
                                        _ds = new DataSet();
                                        _ds = objDAL.DataSet_return(sSql);
                                        // If the category has no brands, only the leading entry is
                                        // returned.
                                        if (_ds.Tables[0].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in _ds.Tables[0].Rows)
                                            {
                                                if (brandtempid != Convert.ToInt32(dr["BrandID"].ToString()))
                                                li.Add(new SelectListItem { Value = dr["BrandID"].ToString(), Text = dr["BrandName"].ToString() });
                                            }
                                        }
                                    }
                                    return li;
                                }
                                catch (Exception ex)
                                {
                                    // Failures are logged under this method's name and the
                                    // "AdminUserId" session value, then rethrown. Edit catches
                                    // them through its own handler.
                                    string adminId = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                                    logid = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList1", ex.Message, adminId, "0", "Panel Side");
                                    throw;

                                }
                            }
                #endregion

        }
}
