using Allarel.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Nexmo.Api;
using Allarel.Filters;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {

        #region -------------------------Newsletter/Sale Flyer-------------------------
        [HttpGet]
        public ActionResult Newsletter()
        {
            try
            {                
                // Either an admin session or a UserId session opens this page.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null || System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    MySqlHelper obj = new MySqlHelper();
                    NewsletterModel model = new NewsletterModel();
                    
                    //Custmers
                    #region Custmers                    
                    string strsql = "SELECT First_Name, Last_Name, Email, Phone FROM tbl_customer_master WHERE Status = 1;";
                    DataSet ds = obj.DataSet_return(strsql);
                    // With no active rows, the list stays empty and the view still renders.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string email = Convert.ToString(row["Email"]);
                            string fname = Convert.ToString(row["First_Name"]);
                            string lname = Convert.ToString(row["Last_Name"]);
                            string phone = Convert.ToString(row["Phone"]);

                            NewsletterCustomerModel customer = new NewsletterCustomerModel
                            {
                                Email = email,
                                Name = fname+" "+lname,
                                Phone = phone
                            };
                            model.Customers.Add(customer);
                        }
                    }
                    #endregion

                    //Storeowners
                    #region Storeowners                    
                    strsql = "SELECT POSID, Storename, EmailId, MobileNumber, city FROM tbl_storemaster WHERE Status = 1;";
                    ds = obj.DataSet_return(strsql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string email = Convert.ToString(row["EmailId"]);
                            string storename = Convert.ToString(row["Storename"]);
                            string posid = Convert.ToString(row["POSID"]);
                            string mobile = Convert.ToString(row["MobileNumber"]);
                            // DataRow column lookup falls back to a case-insensitive match, so
                            // "City" finds the lowercase city column selected above.
                            string city = Convert.ToString(row["City"]);

                            NewsletterStoreOwnerModel obj1 = new NewsletterStoreOwnerModel
                            {
                                Email = email,
                                Storename = storename,
                                POSID = posid,
                                Mobile = mobile,
                                City = city
                            };
                            model.Storeowners.Add(obj1);
                        }
                    }
                    #endregion                    

                    //Susblribers
                    #region Susblribers                    
                    strsql = "SELECT Email, Create_Date FROM tbl_subscriber WHERE Status = 1;";
                    ds = obj.DataSet_return(strsql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string email = Convert.ToString(row["Email"]);
                            // The "/" in the format is the current culture's date separator, so
                            // the text follows the server culture. A DBNull Create_Date formats as
                            // an empty string.
                            string date = string.Format("{0:MM/dd/yyyy}", row["Create_Date"]);                            

                            NewsletterSubscriberModel obj2 = new NewsletterSubscriberModel
                            {
                                Email = email,
                                SubcribedDate = date
                            };
                            model.Subscribers.Add(obj2);
                        }
                    }
                    #endregion
                    
                    return View(model);                    
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging, so this action returns no view and the
                // ViewBag message is not rendered by it.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Newsletter", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        /// <summary>
        /// Turning off request validation lets the HTML in Contents post through; without it
        /// ASP.NET rejects the form as potentially dangerous input.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult SendNewsletter(NewsletterModel model)
        {
            // Sending needs the admin session. The Newsletter page also opens for a UserId
            // session, but such a user is sent to Login here.
            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {
                try
                {
                    bool test = false;

                    List<string> Receipts = new List<string>();
                    
                    foreach (var item in model.Customers)
                    {
                        if(item.Selected)
                            Receipts.Add(item.Email);
                    }
                    foreach (var item in model.Storeowners)
                    {
                        if (item.Selected) 
                            Receipts.Add(item.Email);
                    }
                    foreach (var item in model.Subscribers)
                    {
                        if (item.Selected)
                            Receipts.Add(item.Email);
                    }

                    // An address picked in more than one list is added once per list, so it is
                    // mailed once per list and counted that many times in the message below.
                    if (Receipts.Any())
                    {
                        foreach (string userId in Receipts)
                        {
                            string ReceiverEmail = userId;
                            if (test)
                                ReceiverEmail = "dev@mail.example";

                            //-------Sending Mail-------//
                            string str_MailSubject = model.Subject;
                            string str_MailBody = model.Contents;
                            int success = CommonMethods.SendMailTo(str_MailBody, str_MailSubject, ReceiverEmail, "Newsletter", "");

                            if (test)
                                break;
                        }
                        model.status = "Success";
                        // The count is of selected entries: 3 customers plus 2 subscribers gives
                        // "Newsletter sent to 5 receipts!".
                        model.errorMessage = string.Format("Newsletter sent to {0} receipts!", Receipts.Count);
                    }
                    else
                    {
                        model.status = "Error";
                        model.errorMessage = "Please select any receipts!";
                    }
                    return View("Newsletter", model);
                }
                catch (Exception ex)
                {
                    CommonMethods.ErrorLogEntryPanel("Newsletter", "SendNewsletter", ex.Message.ToString(), "", "0", "Admin Panel Side");
                    model.status = "Error";
                    model.errorMessage = "Something went wrong, Please try again !!";
                }
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
            // Only the catch path reaches this line; success returns the Newsletter view and a
            // missing admin session redirects.
            return View("SaleFlyer", model);
        }
        #endregion

        /*--------------------------------Banner---------------------------------*/
        #region --Banner--
        /*---------------------------Banner ------------------------------*/
        [HttpGet]
        public ActionResult Banner()
        {
            try
            {
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null || System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    BannerMaster data = new BannerMaster();
                    return View(data);
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Banner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        [HttpPost]
        public PartialViewResult BannerTable()
        {
            List<BannerMaster> banners = new List<BannerMaster>();
            BannerMaster row = new BannerMaster();
            DbBanner objData = new DbBanner();
            int cnt = 0;
            try
            {
                // With no StoreID in session, the banners for store "0" are listed.
                string storId = "0";
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                    storId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                banners = objData.GetBanner(storId);
                return PartialView("_BannerPartial", banners);
            }
            catch (Exception ex)
            {
                // The log entry is written under the name "DeleteStore" even though the failure
                // comes from the banner table.
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "DeleteStore", ex.Message, "0", "0", "Panel Side");
                throw;
            }

        }
        [HttpPost]
        public JsonResult CreateBanner()
        {
            Response<BannerMaster> response = new Response<BannerMaster>();
            BannerMaster data = new BannerMaster();
            DbBanner obj = new DbBanner();
            string filename = "";
            try
            {
                #region image upload  
                // Every file in the request is saved, but filename keeps only the last one, and
                // that single name is what gets stored on the banner.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    //Save file content goes here  
                    string[] imageExtensions = { ".jpg", ".jpeg", ".png" };
                    // The extension check is case-sensitive, so a name ending in ".JPG" is
                    // rejected. A rejected file returns before the record is written, but files
                    // earlier in the loop are already on disk.
                    string extension = Path.GetExtension(file.FileName);
                    // Check if the file extension is allowed
                    if (!imageExtensions.Contains(extension))
                    {
                        response.status = "Error";
                        response.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                        return Json(response);
                    }
                    // The stored name is fourteen digits of local time plus the original
                    // extension, for example "<14 digits>.png". It is distinct only to the second.
                    var datetime = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    filename = datetime + extension;
                    var fname = Path.Combine(Server.MapPath("~/Images/Banner/"), filename);
                    file.SaveAs(fname);
                }
                #endregion image upload 
                #region Create Map
                // Without a StoreID in session, the banner is recorded under store "0".
                string storeId = "0";
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                    storeId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                data.ImagePath = filename;
                data.BannerURL = Request.Form["txtBannerURL"];
                data.StoreId = storeId;

                response = obj.Create(data);
                #endregion Create Map
                return Json(response);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "CreateBanner", ex.Message, "0", "0", "Panel Side");
                throw;
            }
        }
        [HttpPost]
        public JsonResult EditBanner()
        {
            string _ID = "";
            // imgID carries the banner id being edited. It is read before the session check, and
            // an absent field converts to null.
            _ID = Convert.ToString(Request.Form["imgID"]);

            BannerMaster data = new BannerMaster();
            DbBanner obj = new DbBanner();
            Response<BannerMaster> response = new Response<BannerMaster>();
            try
            {
                bool CheckSession = CheckSessionValue();
                if (!CheckSession)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                    return Json(response, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    #region image upload  
                    string filename = "";
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i];
                        //Save file content goes here  
                        string[] imageExtensions = { ".jpg", ".jpeg", ".png" };
                        string extension = Path.GetExtension(file.FileName);
                        if (!imageExtensions.Contains(extension))
                        {
                            response.status = "Error";
                            response.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                            return Json(response);
                        }
                        var datetime = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                        filename = datetime + extension;
                        var fname = Path.Combine(Server.MapPath("~/Images/Banner/"), filename);
                        file.SaveAs(fname);
                    }
                    // ImagePath is set only when a file was uploaded; otherwise it stays as the
                    // new BannerMaster left it.
                    if (filename != "")
                        data.ImagePath = filename;
                    #endregion image upload  

                    data.BannerId = _ID;
                    data.BannerURL = Request.Form["txtBannerURL"];
                    response = obj.UpdateBanner(data);
                    return Json(response);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminAreaController ", "EditBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        [HttpPost]
        public JsonResult ActiveDeactiveItemBanner(int id, int sts)
        {
            int id1 = 0;
            BannerMaster data = new BannerMaster();
            DbBanner objMap = new DbBanner();
            Response<BannerMaster> response = new Response<BannerMaster>();
            try
            {
                bool CheckSession = CheckSessionValue();
                if (!CheckSession)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                    return Json(response, JsonRequestBehavior.AllowGet);
                }
                data.BannerId = Convert.ToString(id);
                // sts is passed on as given; no range is checked here.
                data.Status = Convert.ToString(sts);
                response = objMap.ActiveDeactiveBanner(data);
                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ActiveDeactiveItemBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        /// <summary>
        /// This action has no verb attribute, so it also answers GET. Its JSON results use AllowGet
        /// because MVC throws on a GET returning JSON without it.
        /// </summary>
        public JsonResult DeleteBanner(int id)
        {
            int id1 = 0;
            BannerMaster data = new BannerMaster();
            DbBanner obj = new DbBanner();
            Response<BannerMaster> response = new Response<BannerMaster>();
            try
            {
                bool CheckSession = CheckSessionValue();
                if (!CheckSession)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                    return Json(response, JsonRequestBehavior.AllowGet);
                }
                data.BannerId = Convert.ToString(id);
                response = obj.deleteBanner(data);
                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteBanner", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }
        #endregion --Banner--

        /*--------------------Brand------------------------------*/
        #region --Brand--
        [HttpGet]
        public ActionResult Brand()
        {
            _AdminBrand data = new _AdminBrand();
            try
            {

                // Unlike Newsletter and Banner, this page needs the admin session; a UserId
                // session alone is redirected.
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                {

                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    return View(data);
                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Brand", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }
        [HttpPost]
        public PartialViewResult Brand(string categoryForm)
        {
            // categoryForm is not read; the partial always gets an empty _AdminBrand.
            try
            {
                _AdminBrand data = new _AdminBrand();
                return PartialView("_BrandPartial", data);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Brand(string)", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }
        [HttpPost]
        public PartialViewResult BrandTable()
        {
            List<_AdminBrand> brand = new List<_AdminBrand>();
            AdminBrandDetails data = new AdminBrandDetails();
            try
            {
                brand = data.GetAllBrand();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, so the partial renders with an empty list
                // instead of failing the request.
                CommonMethods.ErrorLogEntryPanel("BrandTable ", "BrandTable", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_BrandPartial", brand);
        }
        [HttpPost]
        public JsonResult CreateBrand()
        {
            ResponseConform response = new ResponseConform();
            _AdminBrand obj = new _AdminBrand();
            AdminBrandDetails data = new AdminBrandDetails();
            string filename = "";
            try
            {
                // A timed-out session does not return early. It falls through to the Json call at
                // the end with status "TimeOut" and nothing created.
                bool CheckSession = CheckSessionValue();
                if (!CheckSession)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    #region image upload  
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i];
                        //Save file content goes here  
                        filename = Path.GetFileName(file.FileName);
                        // This is the same case-sensitive check as for banners. Files earlier in
                        // the loop stay saved when a later one is rejected.
                        if (!new[] { ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(filename)))
                        {
                            response.status = "Error";
                            response.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                            return Json(response);
                        }
                        var fname = Path.Combine(Server.MapPath("~/Images/Brand/"), filename);
                        file.SaveAs(fname);

                    }
                    #endregion image upload 
                    obj.BrandName = Request.Form["txtBrandName"];
                    obj.Title = Request.Form["txtTitle"];
                    obj.Descripation = Request.Form["txtDiscripation"];
                    obj.DisplayOrder = Request.Form["txtDisplayOrder"];
                    obj.CategoryID = Request.Form["_CatID"];
                    // Empty when no file was sent; otherwise the last uploaded file's name.
                    obj.ImagePath = filename;
                    string catID = Request.Form["catid"];
                    response = data.CreateBrandDetails(obj);
                }
            }
            catch (Exception ex)
            {
                // Failures come back as JSON with status "Failed" rather than an exception, so the
                // client always gets a response object.
                CommonMethods.ErrorLogEntryPanel("BrandTable ", "BrandTable", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                response.status = "Failed";
                response.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(response);

        }

        [HttpPost]
        public JsonResult EditBrandDetail()
        {
            ResponseConform response = new ResponseConform();
            _AdminBrand obj = new _AdminBrand();
           AdminBrandDetails data = new AdminBrandDetails();
           String filename = string.Empty;
           int UploadCount = 0;
            try
            {
                bool CheckSession = CheckSessionValue();
                if (!CheckSession)
                {
                    response.status = "TimeOut";
                    response.errorMessage = Constant._sessionExpiredMessage;
                    return Json(response);
                }
                else
                {

                    #region image upload  
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i];
                        //Save file content goes here  
                        filename = Path.GetFileName(file.FileName);
                        if (!new[] { ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(filename)))
                        {
                            response.status = "Error";
                            response.errorMessage = "Only image files (jpg, jpeg, png) are allowed.";
                            return Json(response);
                        }
                        var fname = Path.Combine(Server.MapPath("~/Images/Brand/"), filename);
                        file.SaveAs(fname);
                    }
                    // With no upload, ImagePath is sent to UpdateBrandDetails as an empty string
                    // rather than left unset.
                    if (filename != string.Empty)
                        obj.ImagePath = filename;
                    else
                        obj.ImagePath = string.Empty;
                    #endregion image upload 
                    obj.BrandName = Request.Form["txtBrandName"];
                    obj.Title = Request.Form["txtTitle"];
                    obj.Descripation = Request.Form["txtDiscripation"];
                    obj.DisplayOrder = Request.Form["txtDisplayOrder"];
                    obj.CategoryID = Request.Form["_CatID"];
                    // hdnBRandID identifies the brand row to update; the other fields come from
                    // the same form names CreateBrand reads.
                    obj.BrandID = Request.Form["hdnBRandID"];
                    string catID = Request.Form["catid"];
                    response = data.UpdateBrandDetails(obj);
                }
            }
            catch (Exception ex)
            {
                // As in CreateBrand, a failure returns status "Failed" as JSON instead of
                // rethrowing.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "EditBrandDetail", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                response.status = "Failed";
                response.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(response);
        }



        #endregion --Brand--

        
    }
}
