/*
 * Manages the admin area's sale flyer PDF and homepage slider images, and supplies category and
 * brand dropdown data. SaveSaleFlyer stores an uploaded PDF under a fixed name in
 * Images/Sale_Flyer. When recipient groups are ticked, it loads active customers, subscribers and
 * stores from the database and mails each one the flyer as an attachment and a link. The slider
 * actions Create, Edit, DeleteItem and ActiveDeactiveItem are JSON endpoints that first check the
 * UserName session value through CheckSessionValue and answer TimeOut when it is missing, while
 * the page actions check AdminUserId and redirect to login. GetCatList and GetBrandList1 build
 * select lists through the class members objDAL and _ds, which every lookup call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;
using System.IO;
using Nexmo.Api;
using System.Configuration;
using Newtonsoft.Json;
using System.Data;
using Allarel.Filters;
using AdminModel = Allarel.Models.AdminModel;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        /// <summary>
        /// Handles the sale flyer form post and reports one of four outcomes through updateType: 0
        /// when nothing was saved or sent, 1 after a PDF upload, 2 when emails went out without an
        /// upload, and 3 when both happened. The switch near the end maps these values to the
        /// message shown. A caught exception also re-renders the SaleFlyer view with the model.
        /// Only a missing AdminUserId session leads to the login redirect instead.
        /// </summary>
        [HttpPost]
        public ActionResult SaveSaleFlyer(AdminModel.SaleFlyerModel model)
        {
            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {
                try
                {
                    bool testMode = false;
                    int updateType = 0;

                    // The same physical folder is used to save the upload, to list existing PDFs
                    // when nothing is uploaded, and to build the attachment path when sending.
                    string saveFilePath = Server.MapPath("~/Images/Sale_Flyer/");

                    // Check if a file is being uploaded
                    if (Request.Files.Count > 0)
                    {
                        for (int i = 0; i < Request.Files.Count; i++)
                        {
                            HttpPostedFileBase file = Request.Files[i];

                            // A file input left blank posts an entry with an empty name, which is
                            // skipped here rather than rejected.
                            if (!string.IsNullOrEmpty(file.FileName))
                            {
                                var fileExtension = Path.GetExtension(file.FileName);

                                // Path.GetExtension keeps the original case, so "flyer.PDF" yields
                                // ".PDF" and is rejected by this exact comparison. The view still
                                // needs a filename to display, so the folder's PDFs are listed and
                                // the last name returned by GetFiles becomes PdfFilename.
                                if (fileExtension != ".pdf")
                                {
                                    model.status = "Failed";
                                    model.errorMessage = "Only PDF file is accepted!";

                                    string[] filesName = Directory.GetFiles(saveFilePath, "*.pdf");
                                    foreach (var filePath in filesName)
                                    {
                                        var fileName = Path.GetFileName(filePath);
                                        model.PdfFilename = fileName;
                                    }

                                    return View("SaleFlyer", model);
                                }

                                // Every accepted upload is written as SaleFlyer.pdf, replacing any
                                // earlier file of that name, so later lookups by *.pdf find it.
                                var saveFileName = "SaleFlyer" + fileExtension;

                                model.PdfFilename = saveFileName;

                                string tempFileSavePath = Path.Combine(saveFilePath, saveFileName);

                                file.SaveAs(tempFileSavePath);

                                // If several PDFs arrive in one post, they all share the same
                                // target name, so the last one written is the one kept.
                                updateType = 1;
                            }
                        }
                    }

                    // Without an upload, the current flyer is found by listing the folder.
                    // PdfFilename is cleared first so that an empty folder leaves it null, and the
                    // email step below is then skipped.
                    if (updateType == 0)
                    {
                        model.PdfFilename = null;
                        string[] filesName = Directory.GetFiles(saveFilePath, "*.pdf");
                        foreach (var filePath in filesName)
                        {
                            var fileName = Path.GetFileName(filePath);
                            model.PdfFilename = fileName;
                        }
                    }

                    // Mail is sent only when a flyer file name is known and at least one recipient
                    // group is ticked. For example, no upload (0) with subscribers ticked becomes
                    // 2, and an upload (1) with customers ticked becomes 3.
                    if (!string.IsNullOrEmpty(model.PdfFilename) && (model.SendtoCustomers || model.SendtoSubscribers || model.SendtoStoreUsers))
                    {
                        if (updateType == 0)
                            updateType = 2;
                        else
                            updateType = 3;

                        string sql = string.Empty;
                        // One MySqlHelper instance serves all three recipient queries below.
                        MySqlHelper myDAL = new MySqlHelper();

                        // Rows from every selected group are appended to this one list without
                        // merging, so an address found in two groups is added, and mailed, twice.
                        List<AdminModel.SaleFlyerEmailModel> emailLists = new List<AdminModel.SaleFlyerEmailModel>();

                        if (model.SendtoCustomers)
                        {
                            // Only customers with Status = 1 are read. Name is built as first
                            // name, a space, then last name.
                            sql = "SELECT First_Name, Last_Name, Email FROM tbl_customer_master WHERE Status = 1;";

                            DataSet _ds = myDAL.DataSet_return(sql);

                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dtr in _ds.Tables[0].Rows)
                                {
                                    var email = Convert.ToString(dtr["Email"]);
                                    var fName = Convert.ToString(dtr["First_Name"]);
                                    var lName = Convert.ToString(dtr["Last_Name"]);

                                    AdminModel.SaleFlyerEmailModel td = new AdminModel.SaleFlyerEmailModel()
                                    {
                                        Email = email,
                                        Name = fName + " " + lName,
                                        Type = "customer"
                                    };

                                    emailLists.Add(td);
                                }
                            }
                        }

                        if (model.SendtoSubscribers)
                        {
                            // The subscriber query has no name column, so Name stays unset on
                            // these entries.
                            sql = "SELECT Email FROM tbl_subscriber WHERE Status = 1;";

                            DataSet _ds = myDAL.DataSet_return(sql);

                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dtr in _ds.Tables[0].Rows)
                                {
                                    var email = Convert.ToString(dtr["Email"]);

                                    AdminModel.SaleFlyerEmailModel td = new AdminModel.SaleFlyerEmailModel()
                                    {
                                        Email = email,
                                        Type = "subscriber"
                                    };

                                    emailLists.Add(td);
                                }
                            }
                        }

                        if (model.SendtoStoreUsers)
                        {
                            // Store rows take their address from the EmailId column and use the
                            // store name as Name.
                            sql = "SELECT Storename, EmailId FROM tbl_storemaster WHERE Status = 1;";

                            DataSet _ds = myDAL.DataSet_return(sql);

                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dtr in _ds.Tables[0].Rows)
                                {
                                    var email = Convert.ToString(dtr["EmailId"]);
                                    var name = Convert.ToString(dtr["Storename"]);

                                    AdminModel.SaleFlyerEmailModel td = new AdminModel.SaleFlyerEmailModel()
                                    {
                                        Email = email,
                                        Name = name,
                                        Type = "store"
                                    };

                                    emailLists.Add(td);
                                }
                            }
                        }

                        // When every selected query returned no rows, no mail is attempted, even
                        // though updateType has already been raised to 2 or 3 above.
                        if (emailLists.Any())
                        {
                            var serverUrl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"];
                            // The HTML body is built once and shared by all recipients. ServerUrl
                            // from appSettings is joined directly with "/Images/...", which forms
                            // both the flyer download link and the logo URL. It is therefore
                            // expected to be the site root without a trailing slash.
                            var body = "<!DOCTYPE html><html><body bgcolor=\"#f5f5f5\" leftmargin=\"0\" topmargin=\"0\" marginwidth=\"0\" marginheight=\"0\" offset=\"0\" style=\"padding:70px 0 70px 0;\"><table width=\"800\" height=\"auto\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\" style=\"background-color:#fdfdfd; border:1px solid #dcdcdc; border-radius:3px !important;\"><tr><td width=\"600\" height=\"auto\" bgcolor=\"#990934\" border=\"0\" style=\"padding:36px 48px; margin: 0px auto;\" colspan=\"2\"><h1 style=\"color:#ffffff; font-family:&quot; Helvetica Neue&quot;,Helvetica,Roboto,Arial,sans-serif; font-size:30px; line-height:150%; font-weight:300; margin:0; text-align:left;\">SALE FLYER</h1></td></tr><tr><td width=\"80%\" bgcolor=\"#fdfdfd\" border=\"0\" style=\"color:#737373; font-family:&quot;Helvetica Neue&quot;,Helvetica,Roboto,Arial,sans-serif; font-size:14px; line-height:150%; text-align:left; padding:48px;\"><p style=\"margin:0 0 16px;\">We're excited to share our brand-new sale flyer with you! <br>You can find the flyer attached to this email.<br> <br><a href='" + serverUrl + "/Images/Sale_Flyer/" + model.PdfFilename + "'>Download Sale Flyer</a><br><br>Enjoy great deals and special offers on your favorite items. Don't miss out!</p></td><td width=\"20%\" border=\"0\" style=\"padding:36px 48px; margin: 0px auto;\" colspan=\"2\"><h1><img alt=\"\" src=\"" + serverUrl + "/Images/email_template_logo.png\" /></h1></td></tr><tr><td width=\"600\" border=\"0\" style=\"padding:0 48px 48px 48px; color:#707070; font-family:Arial; font-size:12px; line-height:125%; text-align:center;\" colspan=\"2\"><p style=\"border-top: 1px solid #000; padding: 10px;\">E-Commerce - NEVER ENDING SHOPING</p></td></tr></table></body></html>";

                            foreach (AdminModel.SaleFlyerEmailModel td in emailLists)
                            {
                                if (testMode)
                                    td.Email = "dev_e1@devmail.example";

                                string subject = "Check Out Our Latest Sale Flyer!";
                                string toEmail = td.Email;
                                // The attachment is read from the same folder the flyer was saved
                                // to, using the file name resolved above.
                                string filePath = Path.Combine(saveFilePath, model.PdfFilename);
                                // Each recipient gets a separate message with the same subject,
                                // body and attachment. The loop moves on to the next address
                                // whatever value comes back into ind.
                                var ind = CommonMethods.SendMailTo(body: body, subject: subject, toEmail: toEmail, displayName: "Sale Flyer", attachmentFilePath: filePath);

                                if (testMode)
                                    break;
                            }
                        }
                    }

                    // Success is set whenever execution reaches this point, including the case
                    // where nothing changed.
                    model.status = "Success";

                    switch (updateType)
                    {
                        case 0:
                            model.errorMessage = "Nothing any changes!";
                            break;
                        case 1:
                            model.errorMessage = "Sale flyer file uploaded!";
                            break;
                        case 2:
                            model.errorMessage = "Emails send to selected options!";
                            break;
                        case 3:
                            model.errorMessage = "Sale flyer file uploaded and emails send to selected options!";
                            break;
                    }

                    return View("SaleFlyer", model);
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The form is then re-rendered with
                    // Error status and the submitted values.
                    CommonMethods.ErrorLogEntryPanel("SaveSaleFlyer", "SaveSaleFlyer", ex.Message.ToString(), "", "0", "Admin Panel Side");
                    model.status = "Error";
                    model.errorMessage = "Something went wrong, Please try again !!";
                }
                return View("SaleFlyer", model);
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }

        /// <summary>
        /// Renders the slider management page. Its category and brand dropdowns start with a
        /// placeholder item of value 0, and an empty SliderImage serves as the form model.
        /// </summary>
        [HttpGet]
        public ActionResult Slider()
        {
            if (HttpContext.Session["AdminUserId"] != null)
            {
                ViewBag.Category = new SelectList(GetCatList(0L), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                SliderImage obj = new SliderImage();
                return View(obj);
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }

        /// <summary>
        /// Returns the slider grid as a partial view for the page to load. On failure it logs the
        /// error, sets ViewBag.errorMessage and still returns the partial with an empty list. No
        /// session check is made in this action.
        /// </summary>
        [HttpPost]
        public PartialViewResult SliderTable()
        {
            SliderDetails objSliderDetails = new SliderDetails();
            ViewBag.errorMessage = string.Empty;
            List<SliderImage> sliderList = new List<SliderImage>();
            string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
            try
            {
                sliderList = objSliderDetails.GetSliderList();
                return PartialView("_SliderPartial", sliderList);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), _userID, "0", "Admin Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                return PartialView("_SliderPartial", sliderList);
            }
        }

        /// <summary>
        /// Changes the status of the slider image with this id to sts through
        /// DBActionCategory.AdminSliderData. Unlike the other slider endpoints, an exception here
        /// is logged and then rethrown, so the caller receives an HTTP error instead of a JSON
        /// Error response.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveItem(int id, int sts)
        {
            Response<SliderImage> res = new Response<SliderImage>();
            DBActionCategory _DBActionCategory = new DBActionCategory();
            SliderImage _Category = new SliderImage();

            string _message = "";

            try
            {
                // The slider JSON endpoints test the UserName session key, while the page actions
                // test AdminUserId.
                bool sessionParam = CheckSessionValue();

                if (!sessionParam)
                {
                    // A separate TimeOut status lets the calling script distinguish an expired
                    // session from a failed save.
                    res.status = "TimeOut";
                    res.errorMessage = Constant._sessionExpiredMessage;
                    return Json(res);
                }

                _Category.Status = sts.ToString();
                _Category.ImageID = id.ToString();
                _DBActionCategory.AdminSliderData(_Category, catid: "5");

                int z = 1;

                if (z == 1)
                {
                    res.status = "Success";
                    res.errorMessage = "Data Successfully Saved";
                }
                else
                {
                    res.status = "Failed";
                    res.errorMessage = "Data Is Not Successfully Saved";
                }
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                int tid = CommonMethods.ErrorLogEntry("AdminAreaController", "ActiveDeactiveItem", ex.Message, _userID, "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
            // With DenyGet, MVC refuses to serve this JSON to a GET request. The earlier Json(res)
            // calls use the same default.
            return Json(res, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Reports whether a UserName session value exists. The slider JSON actions use it as their
        /// timeout gate.
        /// </summary>
        public bool CheckSessionValue()
        {
            if (System.Web.HttpContext.Current.Session["UserName"] != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts a file name by its extension alone, lower-cased first. For example, "Banner.PNG"
        /// gives ".png" and passes, while "a.svg" fails. The ?? covers a null result from
        /// GetExtension, and a name without an extension gives an empty string, which is rejected.
        /// </summary>
        private static bool IsAllowedSliderImage(string fileName)
        {
            var ext = (Path.GetExtension(fileName) ?? string.Empty).ToLowerInvariant();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".webp";
        }

        /// <summary>
        /// Applies the same UserName test as CheckSessionValue but returns the result as JSON, and
        /// allows GET so that a page script can poll it.
        /// </summary>
        public JsonResult checkSession()
        {
            sessionClass _session = new sessionClass();
            if (System.Web.HttpContext.Current.Session["UserName"] != null)
            {
                _session.sessionValue = true;
            }
            else
            {
                _session.sessionValue = false;
            }
            return Json(_session, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletes the slider image with the given id through SliderDetails.DeleteSlider and
        /// returns that Response unchanged. An expired session or an exception produces a TimeOut
        /// or Error response instead.
        /// </summary>
        [HttpPost] 
        public JsonResult DeleteItem(int id)
        {
            Response<SliderImage> res = new Response<SliderImage>();
            DBActionCategory _DBActionCategory = new DBActionCategory();
            SliderImage _Category = new SliderImage();

            SliderDetails objSliderDetails = new SliderDetails();

            try
            {
                bool sessionParam = CheckSessionValue();

                if (!sessionParam)
                {
                    res.status = "TimeOut";
                    res.errorMessage = Constant._sessionExpiredMessage;
                    return Json(res);
                }
                _Category.ImageID = id.ToString();

                res = objSliderDetails.DeleteSlider(_Category);
                return Json(res, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), _userID, "0", "Admin Panel Side");
                res.status = "Error";
                res.errorMessage = "Something went wrong, Please try again !!";
                return Json(res);
            }
        }

        /// <summary>
        /// Adds a new slider image, capped by CheckCount: with 4 existing sliders the upload
        /// proceeds, and with 5 it is refused with a message. Files are saved in Images/Slider
        /// under their original names, replacing any file with the same name. The record is then
        /// created from the form fields with ImageID "0" and Status "1".
        /// </summary>
        [HttpPost]
        public JsonResult Create()
        {
            Response<SliderImage> res = new Response<SliderImage>();
            SliderDetails objSliderDetails = new SliderDetails();
            try
            {
                bool sessionParam = CheckSessionValue();

                if (!sessionParam)
                {
                    res.status = "TimeOut";
                    res.errorMessage = Constant._sessionExpiredMessage;
                    return Json(res);
                }

                string fileName = "";
                int slidercount = objSliderDetails.CheckCount();

                if (slidercount < 5)
                {
                    // Each file's extension is checked just before it is written. A rejected file
                    // ends the request, but files handled earlier in the loop are already on disk.
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        HttpPostedFileBase file = Request.Files[i];

                        fileName = Path.GetFileName(file.FileName);
                        if (!IsAllowedSliderImage(fileName))
                        {
                            res.status = "Failed";
                            res.errorMessage = "Only image files are accepted!";
                            return Json(res);
                        }
                        var path = Path.Combine(Server.MapPath("~/Images/Slider/"), fileName);
                        file.SaveAs(path);
                    }

                    // ImagePath takes the name of the last file processed and stays empty when no
                    // file was posted. The form values are passed on as strings without parsing.
                    SliderImage _cat = new SliderImage();
                    _cat.BrandID = Request.Form["brandid"];
                    _cat.CategoryID = Request.Form["catid"];
                    _cat.DisplayOrder = Request.Form["displayOrder"];
                    _cat.ImageID = "0";
                    _cat.ImagePath = fileName;
                    _cat.ItemCode = Request.Form["itemcode"];
                    _cat.Link = Request.Form["link"];
                    _cat.Status = "1";

                    res = objSliderDetails.CreateSlider(_cat);
                }
                else
                {
                    res.status = "Failed";
                    res.errorMessage = "You can add only 5 slider";
                }
                return Json(res);

            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), _userID, "0", "Admin Panel Side");
                res.status = "Error";
                res.errorMessage = "Something went wrong, Please try again !!";
                return Json(res);
            }
        }

        /// <summary>
        /// Updates the slider record named by the imgID form field, optionally replacing its image.
        /// New files go to Images/Slider under their original names after the same extension check
        /// used by Create.
        /// </summary>
        [HttpPost]
        public JsonResult Edit()
        {
            string file1 = "";
            string fileName = "";
            int imgID = 0;

            imgID = Convert.ToInt32(Request.Form["imgID"]);
            Response<SliderImage> res = new Response<SliderImage>();
            SliderImage currImage = new SliderImage();
            SliderDetails objSliderDetails = new SliderDetails();
            try
            {
                bool sessionParam = CheckSessionValue();

                if (!sessionParam)
                {
                    res.status = "TimeOut";
                    res.errorMessage = Constant._sessionExpiredMessage;
                    return Json(res);
                }

                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];

                    file1 = Path.GetFileName(file.FileName);
                    if (!IsAllowedSliderImage(file1))
                    {
                        res.status = "Failed";
                        res.errorMessage = "Only image files are accepted!";
                        return Json(res);
                    }
                    var path = Path.Combine(Server.MapPath("~/Images/Slider/"), file1);
                    file.SaveAs(path);
                }
                if (file1 != "")
                    fileName = file1;

                currImage.BrandID = Request.Form["brandid"];
                currImage.CategoryID = Request.Form["catid"];
                currImage.DisplayOrder = Request.Form["displayOrder"];
                currImage.ImageID = Request.Form["imgID"];
                // ImagePath comes from file1, so when no new file is posted, UpdateSlider receives
                // an empty string for it.
                currImage.ImagePath = file1;
                currImage.ItemCode = Request.Form["itemcode"];
                currImage.Link = Request.Form["link"];
                currImage.Status = "1";

                res = objSliderDetails.UpdateSlider(currImage);

                return Json(res);
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), _userID, "0", "Admin Panel Side");
                res.status = "Error";
                res.errorMessage = "Something went wrong, Please try again !!";
                return Json(res);
            }
        }

        /// <summary>
        /// Builds the category dropdown from active categories ordered by name. For id 0, a
        /// selected "--Select Category--" placeholder with value 0 comes first. Otherwise the
        /// matching category is placed first as selected, and catid makes the loop skip it so it is
        /// not listed twice. For example, id 7 gives category 7 first, then every other active
        /// category. If id matches no active category, Rows[0] throws, and the error is logged and
        /// rethrown.
        /// </summary>
        public List<SelectListItem> GetCatList(long id)
        {
            long catid = 0;
            List<SelectListItem> catlist = new List<SelectListItem>();

            string sql = "";
            int otd;

            try
            {
                if (id != 0)
                {
                    sql = "select * from tbl_category_master where Status=1 and CategoryID=" + id.ToString() + " order by  Category_Name";
                    // _ds is a class-level field, so each lookup replaces whatever it held before.
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(sql);
                    catlist.Add(new SelectListItem { Text = _ds.Tables[0].Rows[0]["Category_Name"].ToString(), Value = _ds.Tables[0].Rows[0]["CategoryID"].ToString(), Selected = true });
                    catid = Convert.ToInt32(_ds.Tables[0].Rows[0]["CategoryID"].ToString());
                }
                else
                {
                    catlist.Add(new SelectListItem { Text = "--Select Category--", Value = "0", Selected = true });
                }
                sql = "select * from tbl_category_master where Status=1  order by  Category_Name";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(sql);

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dtr in _ds.Tables[0].Rows)
                    {
                        if (catid != Convert.ToInt32(dtr["CategoryID"].ToString()))
                        {
                            catlist.Add(new SelectListItem { Text = dtr["Category_Name"].ToString(), Value = dtr["CategoryID"].ToString() });
                        }
                    }
                }
                return catlist;
            }
            catch (Exception ex)
            {
                // This catch logs the UserId and StoreID session values, whereas the other
                // handlers in this class use AdminUserId.
                string _userID = Convert.ToString(Session["UserId"]);
                string _StoreID = Convert.ToString(Session["StoreID"]);
                otd = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetCatList(long)", ex.Message, _userID, _StoreID, "Panel Side");

                throw;
            }
        }

        /// <summary>
        /// Returns brands as a JSON string of DropDownBrand objects rather than select items. For
        /// _id 0, every brand is listed in the query's name order. For a category id, only that
        /// category's brands with a non-empty name are kept, and they are then sorted by name in
        /// memory.
        /// </summary>
        public string GetBrandList(long _id)
        {
            string sql = "";
            string JSONString = string.Empty;
            int otd;
            DropDownBrand Brand = new DropDownBrand();
            List<DropDownBrand> _MainBrandlist = new List<DropDownBrand>();
            System.Web.Script.Serialization.JavaScriptSerializer serial = new System.Web.Script.Serialization.JavaScriptSerializer();

            List<SelectListItem> _brandlist = new List<SelectListItem>();

            try
            {
                if (_id == 0)
                {
                    sql = "select * from tbl_brand_masterr order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(sql);

                    _brandlist.Add(new SelectListItem { Text = "--Select Brand--", Value = "0" });
                    foreach (DataRow dtr in _ds.Tables[0].Rows)
                    {
                        _MainBrandlist.Add(new DropDownBrand { brandName = dtr["BrandName"].ToString(), brandID = dtr["BrandID"].ToString() });
                    }
                }
                else
                {
                    sql = "select * from tbl_brand_masterr where CategoryID=" + _id.ToString() + " order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(sql);
                    foreach (DataRow dtr in _ds.Tables[0].Rows)
                    {
                        if (!String.IsNullOrEmpty(Convert.ToString(dtr["BrandName"])))
                            _MainBrandlist.Add(new DropDownBrand { brandName = dtr["BrandName"].ToString(), brandID = dtr["BrandID"].ToString() });
                    }

                    _MainBrandlist = _MainBrandlist.OrderBy(x => x.brandName).ToList();
                }
                // JavaScriptSerializer turns the list into an array of objects carrying brandName
                // and brandID, and gives "[]" when no rows matched.
                JSONString = serial.Serialize(_MainBrandlist);
                return JSONString;
            }

            catch (Exception ex)
            {
                string _userID = Convert.ToString(Session["AdminUserId"]);
                otd = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList(long)", ex.Message, _userID, "0", "Panel Side");
                throw;
            }
        }

        /// <summary>
        /// Builds the brand dropdown as select items. With _id 0 it lists every brand after a
        /// "--Select Brand--" placeholder and ignores _brandID. With a category id and a non-zero
        /// _brandID, that brand comes first as selected and bindex keeps it out of the rest. With a
        /// category id and no brand, the placeholder comes first.
        /// </summary>
        public List<SelectListItem> GetBrandList1(long _id, long _brandID)
        {
            string sql = "";

            int otd;

            List<SelectListItem> _brandlist = new List<SelectListItem>();

            try
            {
                if (_id == 0)
                {
                    sql = "select * from tbl_brand_masterr order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(sql);

                    _brandlist.Add(new SelectListItem { Text = "--Select Brand--", Value = "0" });
                    foreach (DataRow dtr in _ds.Tables[0].Rows)
                    {
                        _brandlist.Add(new SelectListItem { Text = dtr["BrandName"].ToString(), Value = dtr["BrandID"].ToString() });
                    }
                }
                else
                {
                    long bindex = 0;
                    if (_brandID != 0)
                    {
                        sql = "select * from tbl_brand_masterr where CategoryID=" + _id.ToString() + " and  BrandID=" + _brandID.ToString();
                        _ds = new DataSet();
                        _ds = objDAL.DataSet_return(sql);

                        // Rows[0] needs the brand to belong to the given category. If it does not,
                        // this line throws, and the catch logs the error and rethrows it.
                        _brandlist.Add(new SelectListItem { Text = _ds.Tables[0].Rows[0]["BrandName"].ToString(), Value = _ds.Tables[0].Rows[0]["BrandID"].ToString(), Selected = true });
                        bindex = Convert.ToInt32(_ds.Tables[0].Rows[0]["BrandID"].ToString());
                    }
                    else
                    {
                        _brandlist.Add(new SelectListItem { Text = "--Select Brand--", Value = "0" });
                    }

                    // This per-category query has no ORDER BY, so the remaining brands appear in
                    // whatever order the database returns them.
                    sql = "select * from tbl_brand_masterr  where CategoryID=" + _id.ToString();
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(sql);

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dtr in _ds.Tables[0].Rows)
                        {
                            if (bindex != Convert.ToInt32(dtr["BrandID"].ToString()))
                            {
                                _brandlist.Add(new SelectListItem { Text = dtr["BrandName"].ToString(), Value = dtr["BrandID"].ToString() });
                            }
                        }
                    }
                }
                return _brandlist;
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                otd = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList1", ex.Message, _userID, "0", "Panel Side");
                throw;
            }
        }
        /// <summary>
        /// Shows the category page with an empty _AdminCategory model when an AdminUserId session
        /// exists, and otherwise redirects to the home controller's Login action.
        /// </summary>
        [HttpGet]
        public ActionResult Category()
        {
            if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
            {
                _AdminCategory _category = new _AdminCategory();
                return View(_category);
            }
            else
            {
                return RedirectToAction("Login", "home");
            }
        }
    }
}
