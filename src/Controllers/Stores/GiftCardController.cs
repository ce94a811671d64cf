/*
 * Serves admin-panel gift card management as one view plus JSON endpoints. The endpoints create a
 * card with an optional uploaded image, list cards, update card fields, replace a card's image and
 * switch a card active or inactive. Each JSON action first calls CheckSessionValue, then passes a
 * Model_GiftCard to the shared BL_GiftCard instance and returns its Response_GiftCardList. A
 * missing session gives status Constant.sessionExpired, and an exception is logged through
 * CommonMethods.ErrorLogEntryPanel and returned as status "Error". Uploaded images are written
 * under ImgPath with a timestamp name, and only that bare file name is stored on the model.
 */
using Allarel.BL.AppWebApi;
using Allarel.Filters;
using Allarel.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace Allarel.Controllers.Stores
{
    public class GiftCardController : Controller
    {
        /// <summary>
        /// Virtual folder for gift card images; Server.MapPath turns it into the physical folder
        /// used for both saving and deleting, and models hold only the file name relative to it.
        /// </summary>
        string ImgPath = "/Images/GiftCardImages/";
        public ActionResult GiftCard()
        {

            return View();
        }
        /// <summary>
        /// A new business-layer object is created with each controller instance, so the actions of
        /// a request share it.
        /// </summary>
        private BL_GiftCard objBLGiftCard = new BL_GiftCard();
        /// <summary>
        /// Reads a multipart form: the first uploaded file, plus the Title, Description, Amount,
        /// ExpireDay, IsExpire and IsLifeTime fields, all kept as strings. These go to AddGiftCard,
        /// whose response is returned as is.
        /// </summary>
        [HttpPost]
        public JsonResult SaveGiftCard()
        {
            Response_GiftCardList _Res = new Response_GiftCardList();
            Model_GiftCard _Model = new Model_GiftCard();
            try
            {
                if (CheckSessionValue())
                {
                    HttpPostedFileBase file = Request.Files[0];
                    String myFileName = "";
                    string filepath = string.Empty;
                    if (file != null)
                    {
                        string extension = System.IO.Path.GetExtension(file.FileName);
                        // The extension test is case-sensitive over exactly these six spellings,
                        // so ".Jpg" fails it; a failed test does not stop the save, and the card
                        // is stored with an empty Image.
                        if (extension == ".jpg" || extension == ".JPG" || extension == ".jpeg" || extension == ".JPEG" || extension == ".png" || extension == ".PNG")
                        {
                            // The name comes from the current local time to the second; an upload
                            // at 14:05:09 gives yyyyMMdd140509.jpg. If a file of that name already
                            // exists, nothing is written and Image stays unset.
                            string d = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            myFileName = d + extension;
                            filepath = Server.MapPath(ImgPath) + myFileName;
                            if (!System.IO.File.Exists(filepath))
                            {
                                file.SaveAs(filepath);
                                string fileName = System.IO.Path.GetFileName(filepath);
                                _Model.Image = fileName;
                            }
                        }
                        else
                        {
                            _Model.Image = string.Empty;
                        }
                    }
                    _Model.Title = Convert.ToString(Request.Form["Title"]);
                    _Model.Description = Convert.ToString(Request.Form["Description"]);
                    _Model.Amount = Convert.ToString(Request.Form["Amount"]);
                    _Model.ExpireDay = Convert.ToString(Request.Form["ExpireDay"]);
                    _Model.IsExpire = Convert.ToString(Request.Form["IsExpire"]);
                    _Model.IsLifeTime = Convert.ToString(Request.Form["IsLifeTime"]);
                    _Res = objBLGiftCard.AddGiftCard(_Model);
                }
                else
                {
                    _Res.Status = Constant.sessionExpired;
                    _Res.ErrorMessage = "Session Expired";
                }

            }
            catch (Exception ex)
            {

                // Only ex.Message is logged, and the client gets a generic message in place of the
                // exception text.
                CommonMethods.ErrorLogEntryPanel("GiftCardController", "SaveGiftCard", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                _Res.Status = "Error";
                _Res.ErrorMessage = "Something Went Wrong !!";
            }
            return Json(_Res);
        }
        /// <summary>
        /// Takes no filter input and returns the whole list from GetGiftCardList.
        /// </summary>
        [HttpPost]
        public JsonResult GetGiftCard()
        {
            Response_GiftCardList _Res = new Response_GiftCardList();

            try
            {
                if (CheckSessionValue())
                {
                    _Res = objBLGiftCard.GetGiftCardList();
                }
                else
                {
                    _Res.Status = Constant.sessionExpired;
                    _Res.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GiftCardController", "GetGiftCard", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                _Res.Status = "Error";
                _Res.ErrorMessage = "Something Went Wrong !!";
            }
            return Json(_Res);
        }
        /// <summary>
        /// MVC binds the model from the posted data, and the whole object goes to UpdateGiftCard
        /// unchanged; image changes go through UpdateImage.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList _Res = new Response_GiftCardList();
            try
            {
                if (CheckSessionValue())
                {
                    _Res = objBLGiftCard.UpdateGiftCard(objGiftCard);
                }
                else
                {
                    _Res.Status = Constant.sessionExpired;
                    _Res.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GiftCardController", "UpdateGiftCard", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                _Res.Status = "Error";
                _Res.ErrorMessage = "Something Went Wrong !!";
            }
            return Json(_Res);
        }

        /// <summary>
        /// Replaces a card's image in three steps: save the new file, store its name through
        /// UpdateGiftCardImage under the GiftCardId form field, then delete the file named by
        /// OldImage. The delete waits for a "Success" status, so the old file stays in place if the
        /// database update fails.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateImage()
        {
            Response_GiftCardList _Res = new Response_GiftCardList();
            Model_GiftCard _Model = new Model_GiftCard();
            try
            {
                if (CheckSessionValue())
                {
                    HttpPostedFileBase file = Request.Files[0];
                    String myFileName = "";
                    String imgName = "";
                    string filepath = string.Empty;
                    if (file != null)
                    {
                        string extension = System.IO.Path.GetExtension(file.FileName);
                        if (extension == ".jpg" || extension == ".JPG" || extension == ".jpeg" || extension == ".JPEG" || extension == ".png" || extension == ".PNG")
                        {
                            string d = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            myFileName = d + extension;
                            filepath = Server.MapPath(ImgPath) + myFileName;
                            if (!System.IO.File.Exists(filepath))
                            {
                                file.SaveAs(filepath);
                                string fileName = System.IO.Path.GetFileName(filepath);
                                _Model.Image = fileName;
                            }
                        }
                        else
                        {
                            // Unlike SaveGiftCard, a wrong extension rejects the whole request
                            // before the business layer is called.
                            _Res.Status = "Error";
                            _Res.ErrorMessage = "Please upload a jpg, jpeg or png image.";
                            return Json(_Res);
                        }
                    }
                    _Model.GiftCardID = Convert.ToString(Request.Form["GiftCardId"]);
                    _Res = objBLGiftCard.UpdateGiftCardImage(_Model);
                    if (_Res.Status == "Success")
                    {
                        string oldImage = Convert.ToString(Request.Form["OldImage"]);
                        if (!string.IsNullOrEmpty(oldImage))
                        {
                            // GetFullPath resolves segments such as ".." in OldImage. The
                            // StartsWith comparison then deletes only files whose resolved path
                            // lies inside the image folder, so "../x.png" is left alone.
                            string imageFolder = System.IO.Path.GetFullPath(Server.MapPath(ImgPath));
                            string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(imageFolder, oldImage));
                            if (filePath.StartsWith(imageFolder, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(filePath))
                                System.IO.File.Delete(filePath);
                        }
                    }

                }
                else
                {
                    _Res.Status = Constant.sessionExpired;
                    _Res.ErrorMessage = "Session Expired";
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GiftCardController", "UpdateImage", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                _Res.Status = "Error";
                _Res.ErrorMessage = "Something Went Wrong !!";
            }
            return Json(_Res);
        }
        
        /// <summary>
        /// IsActive picks the call: exactly "active", case-sensitive, activates, and any other
        /// value, null included, deactivates.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList _Res = new Response_GiftCardList();
            try
            {
                if (CheckSessionValue())
                {
                    if (objGiftCard.IsActive == "active")
                        _Res = objBLGiftCard.ActiveGiftCard(objGiftCard);
                    else
                        _Res = objBLGiftCard.InActiveGiftCard(objGiftCard);
                }
                else
                {
                    _Res.Status = Constant.sessionExpired;
                    _Res.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {

                CommonMethods.ErrorLogEntryPanel("GiftCardController", "ActiveGiftCard", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                _Res.Status = "Error";
                _Res.ErrorMessage = "Something Went Wrong !!";
            }
            return Json(_Res);
        }
        /// <summary>
        /// Any non-null UserName in session counts as logged in. This controller has no filter
        /// attributes, so this check is what gates each JSON action.
        /// </summary>
        public bool CheckSessionValue()
        {
            if (HttpContext.Session["UserName"] != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
