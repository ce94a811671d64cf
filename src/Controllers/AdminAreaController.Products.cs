/*
 * Serves the admin panel's product actions: lookup by UPC, create, edit, activate or deactivate,
 * delete, thumbnail and gallery image handling, the verification flag and the product-move screen.
 * Most write actions call CheckSessionValue first and answer with a ResponseConform whose status
 * is "TimeOut" when it fails. Otherwise they build an _AdminProduct from posted form fields, write
 * any image files under ~/Images/Product/, and hand the model to AdminProductDetails to persist. A
 * product's thumbnail file is named after its UPC code plus the upload's extension, while gallery
 * images live in a per-product subfolder of ~/Images/Product/Gallery/. Failures are logged through
 * CommonMethods.ErrorLogEntryPanel and then either rethrown or turned into a "Failed" response,
 * depending on the action.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using Nexmo.Api;
using System.IO;
using Allarel.Filters;
using System.Globalization;
using System.Web.SessionState;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        /// <summary>
        /// Returns the list from GetItemListFromUpc as JSON; on an exception it logs and rethrows,
        /// so the caller gets an error response instead of JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ProductDetailByUPC(string upc)
        {
            AdminProductDetails obj = new AdminProductDetails();
            List<_AdminProduct> objmodel = new List<_AdminProduct>();
            try
            {
                objmodel = obj.GetItemListFromUpc(upc);
                return Json(objmodel);
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductDetailByUPC", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Reads the product fields from the form keys cat, brand, prodName, upcCode, smalldesc,
        /// detaildesc and size, and takes the thumbnail from Request.Files.
        /// </summary>
        [HttpPost]
        public JsonResult CreateProduct()
        {
            ResponseConform _responseconform = new ResponseConform();
            AdminProductDetails obj = new AdminProductDetails();
            _AdminProduct objproduct = new _AdminProduct();
            objproduct.CategoryID = Request.Form["cat"];
            objproduct.BrandID = Request.Form["brand"];
            objproduct.ProductName = Request.Form["prodName"];
            objproduct.Upc_Code = Request.Form["upcCode"];
            objproduct.SmallDesc = Request.Form["smalldesc"];
            objproduct.DetailDesc = Request.Form["detaildesc"];
            objproduct.Size = Request.Form["size"];
            string path = "";

            // An empty brand is stored as "0"; a brand key missing from the form yields null,
            // which this check does not replace.
            if (objproduct.BrandID == "")
            {
                objproduct.BrandID = "0";
            }

            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // Each accepted upload is saved as UPC plus extension, so files sharing an
                    // extension map to the same name. For example, with UPC "0123" and uploads
                    // a.jpg, b.png, c.jpg, the code saves 0123.jpg and 0123.png, skips c.jpg
                    // because 0123.jpg now exists, and ImagePath ends as "0123.png".
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i]; //Uploaded file 
                        if (file != null)
                        {
                            string ext = System.IO.Path.GetExtension(file.FileName);
                            // The comparison only accepts these exact spellings, so an extension
                            // such as ".Jpg" is skipped silently.
                            if (ext == ".jpg" || ext == ".JPG" || ext == ".jpeg" || ext == ".JPEG" || ext == ".png" || ext == ".PNG")
                            {
                                string fileNames = DateTime.Now.ToString("yyyyMMddmmss", CultureInfo.InvariantCulture);
                                path = objproduct.Upc_Code + ext;
                                string _actualImgPath = Server.MapPath("~/Images/Product/") + path;
                                // An existing file is never overwritten here, and in that case
                                // ImagePath is not assigned by this loop.
                                if (!System.IO.File.Exists(_actualImgPath))
                                {
                                    file.SaveAs(_actualImgPath);
                                    string _filename = System.IO.Path.GetFileName(_actualImgPath);
                                    objproduct.ImagePath = path;
                                }
                            }
                        }
                    }
                    // The product is added whether or not any image was saved.
                    _responseconform = obj.AddNewProduct(objproduct);
                }
                #endregion
            }
            catch (Exception Ex)
            {
                // Any exception replaces whatever response was built with a generic "Failed"
                // status.
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "CreateProduct(_obj)", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);
        }

        /// <summary>
        /// Returns only the file names, not full paths, of the files in the gallery folder posted
        /// as galleryfolder. GetFiles throws if the directory does not exist, and there is no catch
        /// here.
        /// </summary>
        [HttpPost]
        public JsonResult GetProductGalleryImages()
        {
            string folder = Request.Form["galleryfolder"];
            string folderpath = Server.MapPath(@"~/Images/Product/Gallery/" + folder);
            DirectoryInfo dir = new DirectoryInfo(folderpath);
            FileInfo[] info = dir.GetFiles();
            List<string> files = new List<string>();
            foreach (FileInfo file in info)
            {
                files.Add(file.Name);
            }
            return Json(files);
        }

        /// <summary>
        /// Deletes one gallery image and returns its name, or an empty string if no file was found.
        /// An expired session also returns an empty string, so the client cannot tell these cases
        /// apart.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteProductGalleryImage()
        {
            if (!CheckSessionValue())
                return Json("");
            // GetFileName keeps only the last path segment of each posted value, so the folder and
            // image name are each used as a single name under the Gallery directory.
            string folder = System.IO.Path.GetFileName(Request.Form["galleryfolder"]);
            string imagename = System.IO.Path.GetFileName(Request.Form["imagename"]);
            string folderpath = Server.MapPath(@"~/Images/Product/Gallery/" + folder);
            string filepath = folderpath + "/" + imagename;
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }
            else
            {
                imagename = "";
            }
            return Json(imagename);
        }

        /// <summary>
        /// ThumbnailFile and GalleryFiles are bound from posted files with those field names; the
        /// remaining fields come from Request.Form like in CreateProduct, plus ProductID and
        /// galleryfolder.
        /// </summary>
        [HttpPost]
        public JsonResult EditProduct(HttpPostedFileBase ThumbnailFile, IEnumerable<HttpPostedFileBase> GalleryFiles)
        {
            string path = "";
            AdminProductDetails obj = new AdminProductDetails();
            ResponseConform _responseconform = new ResponseConform();
            DbActionProduct _regrulis = new DbActionProduct();
            _AdminProduct objproduct = new _AdminProduct();
            objproduct.ProductID = Request.Form["ProductID"];
            objproduct.CategoryID = Request.Form["cat"];
            objproduct.BrandID = Request.Form["brand"];
            objproduct.ProductName = Request.Form["prodName"];
            objproduct.Upc_Code = Request.Form["upcCode"];
            objproduct.SmallDesc = Request.Form["smalldesc"];
            objproduct.DetailDesc = Request.Form["detaildesc"];
            objproduct.Size = Request.Form["size"];
            objproduct.GalleryFolder = Request.Form["galleryfolder"];
            // ImagePath starts empty and only gets a value if a new thumbnail is saved below, so
            // UpdateProduct receives an empty string when no thumbnail is uploaded.
            objproduct.ImagePath = string.Empty;

            if (objproduct.BrandID == "")
            {
                objproduct.BrandID = "0";
            }

            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    if (ThumbnailFile != null)
                    {
                        string ext = System.IO.Path.GetExtension(ThumbnailFile.FileName);
                        // Unlike CreateProduct, this extension check ignores case.
                        if (ext.ToLower() == ".jpg" || ext.ToLower() == ".jpeg" || ext.ToLower() == ".png")
                        {
                            path = objproduct.Upc_Code + ext;
                            string _actualImgPath = Server.MapPath("~/Images/Product/") + path;
                            // The old file is deleted only when it has the same name. If 0123.jpg
                            // exists and a .png is uploaded, 0123.png is written and 0123.jpg
                            // stays on disk.
                            if (System.IO.File.Exists(_actualImgPath))
                                System.IO.File.Delete(_actualImgPath);

                            ThumbnailFile.SaveAs(_actualImgPath);
                            string _filename = System.IO.Path.GetFileName(_actualImgPath);
                            objproduct.ImagePath = _filename;
                        }
                    }
                    if (GalleryFiles != null)
                    {
                        // The gallery folder is chosen as follows: the posted folder if there is
                        // one, otherwise the UPC code, otherwise a timestamp. The timestamp is
                        // used when the UPC is empty or a folder with that name already exists.
                        if (String.IsNullOrEmpty(objproduct.GalleryFolder))
                        {
                            objproduct.GalleryFolder = objproduct.Upc_Code;
                            if (String.IsNullOrEmpty(objproduct.GalleryFolder) || Directory.Exists(Server.MapPath(@"~/Images/Product/Gallery/" + objproduct.GalleryFolder)))
                            {
                                // The format uses "hh", the 12-hour clock, so the same clock time
                                // in the morning and the evening gives the same name.
                                objproduct.GalleryFolder = DateTime.Now.ToString("yyyyMMddhhmmss", CultureInfo.InvariantCulture);
                            }
                        }

                        string folderpath = Server.MapPath(@"~/Images/Product/Gallery/" + objproduct.GalleryFolder);
                        // The folder is created before saving so that SaveAs has an existing
                        // directory to write into.
                        if (!Directory.Exists(folderpath))
                            Directory.CreateDirectory(folderpath);
                        // Files saved within the same second share one timestamp, so this counter
                        // gives each one its own suffix. With timestamp T, the gallery files
                        // a.jpg, x.gif and b.png become T_1.jpg and T_2.png, because a rejected
                        // extension does not advance the counter.
                        int index = 0;
                        foreach (var file in GalleryFiles)
                        {
                            if (file != null)
                            {
                                string ext = System.IO.Path.GetExtension(file.FileName);
                                if (ext.ToLower() == ".jpg" || ext.ToLower() == ".jpeg" || ext.ToLower() == ".png")
                                {
                                    string fileNames = DateTime.Now.ToString("yyyyMMddhhmmss", CultureInfo.InvariantCulture);
                                    string filename = string.Format("{0}_{1}{2}", fileNames, ++index, ext);
                                    string _actualImgPath = folderpath + "/" + filename;
                                    file.SaveAs(_actualImgPath);
                                }
                            }
                        }
                    }


                    // The success text overwrites whatever errorMessage UpdateProduct returned,
                    // whatever its status.
                    _responseconform = obj.UpdateProduct(objproduct, false);
                    _responseconform.errorMessage = "Product Updated Successsfuly";
                }
                #endregion
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "EditProduct(_obj)", Ex.Message, "0", "0", "Panel Side");
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);
        }

        /// <summary>
        /// IsActiveProduct applies sts to product id. An sts of 1 or 0 replaces the returned
        /// message with a fixed text; any other value keeps the message as returned.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveProduct(int id, int sts)
        {
            ResponseConform _responseconform = new ResponseConform();
            AdminProductDetails obj = new AdminProductDetails();
            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _responseconform = obj.IsActiveProduct(id, sts);
                    if (sts == 1)
                    {
                        _responseconform.errorMessage = "Product Activated Successfullyy !!";
                    }
                    if (sts == 0)
                    {
                        _responseconform.errorMessage = "Product De-Activated Successfullyy !!";
                    }
                }
                #endregion
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ActiveDeactiveBrand", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);
        }

        /// <summary>
        /// Removes the product through AdminProductDetails.DeleteProduct only; no image or gallery
        /// files are touched here.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteProduct(int id)
        {
            ResponseConform _responseconform = new ResponseConform();
            AdminProductDetails obj = new AdminProductDetails();
            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _responseconform = obj.DeleteProduct(id);
                }
                #endregion
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ActiveDeactiveBrand", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);
        }

        /// <summary>
        /// Deletes the product's thumbnail file, named by the posted oldimage, and then clears the
        /// record through RemoveProductImage.
        /// </summary>
        [HttpPost]
        public JsonResult RemoveProductImage()
        {
            string path = "";
            AdminProductDetails obj = new AdminProductDetails();
            ResponseConform _responseconform = new ResponseConform();
            DbActionProduct _regrulis = new DbActionProduct();
            _AdminProduct objproduct = new _AdminProduct();
            objproduct.Upc_Code = Request.Form["upcCode"];
            objproduct.ProductID = Request.Form["productid"];
            // GetFileName reduces oldimage to a bare file name, so the delete below only targets
            // files directly inside ~/Images/Product/.
            var oldpath = System.IO.Path.GetFileName(Request.Form["oldimage"]);

            // The product id is checked before the session, so a missing id returns "Error" even
            // when the session has expired.
            if (String.IsNullOrEmpty(objproduct.ProductID))
            {
                _responseconform.status = "Error";
                _responseconform.errorMessage = "Please Select Product !!";
                return Json(_responseconform);
            }
            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    string _actualImgPath = Server.MapPath("~/Images/Product/") + oldpath;
                    // The record is updated even when the file is already absent.
                    if (System.IO.File.Exists(_actualImgPath))
                        System.IO.File.Delete(_actualImgPath);
                    _responseconform = obj.RemoveProductImage(objproduct);

                }
                #endregion
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "RemoveProductImage", Ex.Message, "0", "0", "Panel Side");
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);
        }

        /// <summary>
        /// Does the same lookup as ProductDetailByUPC but swallows exceptions, so a failure returns
        /// an empty JSON list instead of an error.
        /// </summary>
        [HttpPost]
        public JsonResult GetUpdatedProductDetails(string upc)
        {
            AdminProductDetails obj = new AdminProductDetails();
            List<_AdminProduct> objmodel = new List<_AdminProduct>();
            try
            {
                objmodel = obj.GetItemListFromUpc(upc);
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "GetUpdatedProductDetails", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
            }
           
            return Json(objmodel);
        }

        /// <summary>
        /// Wraps the UPC and product id in an _AdminProduct and passes it to
        /// UpdateVerifyProductFlag; the returned ResponseConform becomes the JSON reply.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateVerifyProductFlag(string upc, string productid)
        {
            AdminProductDetails objmodel = new AdminProductDetails();
            ResponseConform _responseconform = new ResponseConform();
            DbActionProduct _regrulis = new DbActionProduct();
            _AdminProduct objproduct = new _AdminProduct();
            try
            {
                #region SessionExpire
                bool lb = CheckSessionValue();
                if (lb == false)
                {
                    _responseconform.status = "TimeOut";
                    _responseconform.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objproduct.Upc_Code = upc;
                    objproduct.ProductID = productid;
                    _responseconform = objmodel.UpdateVerifyProductFlag(objproduct);

                }
                #endregion
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "UpdateVerifyProductFlag", Ex.Message, "0", "0", "Panel Side");
                _responseconform.status = "Failed";
                _responseconform.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(_responseconform);

        }

        /// <summary>
        /// ID is passed as the UPC to GetProductListbyupc, and the single product is returned as
        /// JSON; exceptions are logged and rethrown.
        /// </summary>
        [HttpPost]
        public JsonResult getProductyUpc(string ID)
        {
            _AdminProduct _obj = new _AdminProduct();
            AdminProductDetails obj = new AdminProductDetails();
            try
            {
                _obj = obj.GetProductListbyupc(ID);
                return Json(_obj);
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "getProductyUpc", Ex.Message, "0", "0", "Panel Side");
                throw;
            }

        }
        #region  ProductMove

        /// <summary>
        /// Checks the AdminUserId session key directly rather than calling CheckSessionValue, and
        /// sends the user to the home controller's Login action when the key is absent.
        /// </summary>
        public ActionResult StoreSearchProduct()
        {
            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {
                return View();
            }
            else
            {
                // Call View Login .
                return RedirectToAction("Login", "home");
            }
        }

        /// <summary>
        /// Fills the category and brand dropdowns through this controller's GetCatList(0) and
        /// GetBrandList1(0, 0) before rendering the full page.
        /// </summary>
        [HttpGet]
        public ActionResult ProductMove()
        {
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {
                    // Category
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    // Each SelectList uses the Value and Text properties of the list items for the
                    // option value and label.
                    ViewBag.Brand = new SelectList(GetBrandList1(0,0), "Value", "Text");
                    return View();
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductMove", Ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Renders the _PartialProductMove partial with GetProductList(0). The dropdown ViewBag
        /// entries are built again because this request does not share ViewBag with the GET action.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductMove(string startform)
        {
            DbActionProduct objdb = new DbActionProduct();
            List<_AdminProduct> _obj = new List<_AdminProduct>();
            int StateIDint = 0;
            try
            {
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0,0), "Value", "Text");
                _obj = objdb.GetProductList(0);
                return PartialView("_PartialProductMove",_obj);
            }
            catch (Exception Ex)
            {
                // Exceptions are logged and rethrown, so the caller gets an error response rather
                // than a partial view.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductMove", Ex.Message, "0", "0", "Panel Side");
                throw;
            }
        }
        
        #endregion
        
    }
}
