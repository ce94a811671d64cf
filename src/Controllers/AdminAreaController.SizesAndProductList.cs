/*
 * Admin-panel endpoints for brands, sizes and products, with the data work handed to
 * AdminBrandDetails, DBActionBrand and AdminProductDetails. Full-page GET actions check
 * Session["AdminUserId"] directly and redirect to home/Login when it is missing. JSON actions that
 * change data call CheckSessionValue and return status "TimeOut" instead. The partial-view list
 * actions do no session check. JSON actions catch exceptions, log them and return status "Failed",
 * while view actions log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MySql.Data.MySqlClient;
using Allarel.Models;
using System.Data.SqlClient;
using DotNetClient;
using Allarel.ViewModels;
using Allarel.Filters;
using Newtonsoft.Json;
using Nexmo.Api;
using Nexmo.Api.Request;
using Newtonsoft.Json.Linq;
using System.Data.Sql;

namespace Allarel.Controllers
{
    public partial class AdminAreaController : Controller
    {
        /// <summary>
        /// Sends id and sts unchanged to AdminBrandDetails.ActiveDeative and returns that call's
        /// ResponseConform as JSON, so the client sees whatever status and message the data layer
        /// sets.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveBrand(int id, int sts)
        {
            ResponseConform objResponce = new ResponseConform();
            AdminBrandDetails _AdminBrandDetails = new AdminBrandDetails();
            int Result = 0;
            try
            {
                bool _check = CheckSessionValue();
                if (!_check)
                {
                    objResponce.status = "TimeOut";
                    objResponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The returned object replaces the local one entirely, so any field the data
                    // layer leaves unset reaches the client at its default.
                    objResponce = _AdminBrandDetails.ActiveDeative(id, sts);
                }
            }
            catch (Exception ex)
            {
                // The exception text goes only to the log; the client gets the fixed generic
                // message with status "Failed".
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ActiveDeactiveBrand", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objResponce.status = "Failed";
                objResponce.errorMessage = "Oppss Something Is Going Wrong.";
            }
            // Default Json behaviour refuses GET, which is fine here because [HttpPost] only lets
            // POST reach this action.
            return Json(objResponce);
        }

        /// <summary>
        /// Same session-then-delegate pattern as ActiveDeactiveBrand, but the delete is done by
        /// DBActionBrand.DeleteBrandPhy and its ResponseConform is returned as-is.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteBrandPhy(int id)
        {
            int Result = 0;
            ResponseConform objResponce = new ResponseConform();
            DBActionBrand _DBActionBrand = new DBActionBrand();
            try
            {
                bool _check = CheckSessionValue();
                if (!_check)
                {
                    objResponce.status = "TimeOut";
                    objResponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objResponce = _DBActionBrand.DeleteBrandPhy(id);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteBrandPhy", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objResponce.status = "Failed";
                objResponce.errorMessage = "Oppss Something Is Going Wrong.";

            }
            return Json(objResponce);
        }

        #region Size
        /// <summary>
        /// Page shell for size management; it tests the session key itself instead of calling
        /// CheckSessionValue, so an expired session causes a redirect rather than a JSON "TimeOut".
        /// </summary>
        [HttpGet]
        public ActionResult Size()
        {

            int Result = 0;
            try
            {
                #region Session checking
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                #endregion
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
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Size", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                // A bare throw rethrows the same exception with its stack trace, so MVC's own
                // error handling decides the response after the log entry is written.
                throw;
            }
        }

        /// <summary>
        /// Renders every size from AdminProductDetails.SizeList into _SizePartial, with no session
        /// check and no filtering.
        /// </summary>
        [HttpPost]
        public PartialViewResult SizeTabletemp()
        {
            List<_AdminSize> SizeModelData = new List<_AdminSize>();
            AdminProductDetails _AdminProductDetails = new AdminProductDetails();
            DbActionProduct DBActionProductData = new DbActionProduct();
            try
            {
                SizeModelData = _AdminProductDetails.SizeList();
                return PartialView("_SizePartial", SizeModelData);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "Size", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }
        /// <summary>
        /// Renders only the sizes returned by SizeListByID for the given id into the same
        /// _SizePartial used by SizeTabletemp.
        /// </summary>
        [HttpPost]
        public PartialViewResult SizeTable(long id)
        {
            List<_AdminSize> SizeModelData = new List<_AdminSize>();
            mStoreMaster objmStoreMaster = new mStoreMaster();
            AdminProductDetails _AdminProductDetails = new AdminProductDetails();
            try
            {
                // For id 0 the data layer is never called, and the partial renders the empty list
                // created above.
                if (id != 0)
                {
                    SizeModelData = _AdminProductDetails.SizeListByID(id);
                }

                return PartialView("_SizePartial", SizeModelData);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "SizeTable(id)", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }

        /// <summary>
        /// One endpoint for both insert and update, chosen by the posted "ID" field. For example,
        /// ID "12" updates size 12, while an ID of "0" or a form with no ID inserts a new size. An
        /// empty string is neither "0" nor null, so it also takes the update path.
        /// </summary>
        [HttpPost]
        public JsonResult CreateSize()
        {
            ResponseConform objResponce = new ResponseConform();
            AdminProductDetails _AdminProductDetails = new AdminProductDetails();
            _AdminSize objAdminSize = new _AdminSize();
            try
            {

                bool _check = CheckSessionValue();
                if (!_check)
                {
                    objResponce.status = "TimeOut";
                    objResponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else if (Request.Form["ID"] != "0" && Request.Form["ID"] != null)
                {
                    // ID is copied from the form as a raw string with no parsing, so the data
                    // layer receives exactly what was posted.
                    objAdminSize.ID = Request.Form["ID"];
                    objAdminSize.SizeName = Request.Form["sizename"];
                    objAdminSize.Description = Request.Form["description"];
                    objResponce = _AdminProductDetails.UpdateSize(objAdminSize);
                }
                else
                {
                    // The insert path leaves ID unset on the model, so the data layer receives an
                    // object without an ID.
                    objAdminSize.SizeName = Request.Form["sizename"];
                    objAdminSize.Description = Request.Form["description"];
                    objResponce = _AdminProductDetails.InsertSize(objAdminSize);
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "CreateSize", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objResponce.status = "Failed";
                objResponce.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(objResponce);
        }
        /// <summary>
        /// Deletes through AdminProductDetails.DeleteSize after the session check and returns its
        /// ResponseConform as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteSize(long id)
        {
            ResponseConform objResponce = new ResponseConform();
            AdminProductDetails _AdminProductDetails = new AdminProductDetails();
            mStoreMaster objmStoreMaster = new mStoreMaster();
            try
            {
                bool _check = CheckSessionValue();
                if (!_check)
                {
                    objResponce.status = "TimeOut";
                    objResponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    objResponce = _AdminProductDetails.DeleteSize(id);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "DeleteSize", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                objResponce.status = "Failed";
                objResponce.errorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(objResponce);

        }
        #endregion
        #region Product

        /// <summary>
        /// Page shell for product management. When the session is present, it fills
        /// ViewBag.Category, ViewBag.Brand and ViewBag.drpProductSizeList, which the view reads for
        /// its dropdowns, before the view is returned.
        /// </summary>
        [HttpGet]
        public ActionResult Product()
        {
            AdminProductDetails _AdminProductDetails = new AdminProductDetails();

            try
            {
                #region Session checking
                if (System.Web.HttpContext.Current.Session["AdminUserId"] != null)
                #endregion
                {
                    // SelectList binds the "Value" and "Text" properties of each item returned by
                    // GetCatList(0).
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");

                    ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                    ViewBag.drpProductSizeList = _AdminProductDetails.GetSizeList();

                    return View();

                }
                else
                {
                    return RedirectToAction("Login", "home");
                }
            }
            catch (Exception ex)
            {
                // This action logs under the labels "Product" and "GetAdminProductData" with the
                // "Admin Panel Side" source.
                CommonMethods.ErrorLogEntryPanel("Product ", "GetAdminProductData", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }


        /// <summary>
        /// POST overload of Product, told apart from the GET page by the verb attributes. It
        /// renders GetProductList(0) into _PartialProduct without a session check.
        /// </summary>
        [HttpPost]
        public PartialViewResult Product(string startform)
        {
            AdminProductDetails adminproductobj = new AdminProductDetails();
            List<_AdminProduct> ProductModelData = new List<_AdminProduct>();
            int Result = 0;
            try
            {

                ProductModelData = adminproductobj.GetProductList(0);

                return PartialView("_PartialProduct", ProductModelData);
            }
            catch (Exception ex)
            {
                // This action logs with ErrorLogEntry, not ErrorLogEntryPanel, and keeps its
                // return value in Result.
                Result = CommonMethods.ErrorLogEntry("AdminArea ", "Product", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }

        /// <summary>
        /// Chooses the query by which ids are non-zero. With both set it calls
        /// GetItemListForMovePRoduct, and with only a category it calls GetNonBrandProduct. With a
        /// category of 0 it queries nothing and renders an empty list.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductTable(long _catID, long _brandID)
        {
            AdminProductDetails adminproductobj = new AdminProductDetails();
            int Result = 0;
            List<_AdminProduct> ProductModelData = new List<_AdminProduct>();
            try
            {

                if (_catID != 0 && _brandID != 0)
                {
                    ProductModelData = adminproductobj.GetItemListForMovePRoduct(_catID, _brandID, 0);

                    foreach (var item in ProductModelData)
                    {
                        var getSmallDescs = item.SmallDesc;
                        // LastIndexOf(" ", 50) searches backward from index 50, so it gives 50 or
                        // less, or -1, and the check below raises anything under 50 to 50. The cut
                        // therefore always lands at 50 characters: an 80-character text becomes
                        // its first 50 characters plus nine dots. Text of exactly 50 characters is
                        // left as it is, and a null SmallDesc throws, which is logged and
                        // rethrown.
                        if (getSmallDescs.Length > 50)
                        {
                            int getindex = getSmallDescs.LastIndexOf(" ", 50);
                            if (getindex < 50)
                            {
                                getindex = 50;
                            }
                            getSmallDescs = getSmallDescs.Substring(0, getindex) + ".........";
                        }
                        // The shortened text goes into SmallDescs, while SmallDesc keeps the full
                        // value for any other use of the model.
                        item.SmallDescs = getSmallDescs;
                        // DetailDesc is shortened by the same 50-character rule into DetailDescs.
                        var getDetailDescs = item.DetailDesc;
                        if (getDetailDescs.Length > 50)
                        {
                            int getindex = getDetailDescs.LastIndexOf(" ", 50);
                            if (getindex < 50)
                            {
                                getindex = 50;
                            }
                            getDetailDescs = getDetailDescs.Substring(0, getindex) + ".........";


                        }
                        item.DetailDescs = getDetailDescs;
                    }


                }
                else if (_catID != 0 && _brandID == 0)
                {
                    // Here _brandID is always 0, because this branch runs only when no brand was
                    // chosen.
                    ProductModelData = adminproductobj.GetNonBrandProduct(_catID, _brandID, 0);
                    // The same truncation as in the both-ids branch is applied to each product in
                    // this result.
                    foreach (var item in ProductModelData)
                    {
                        var getSmallDescs = item.SmallDesc;
                        if (getSmallDescs.Length > 50)
                        {
                            int getindex = getSmallDescs.LastIndexOf(" ", 50);
                            if (getindex < 50)
                            {
                                getindex = 50;
                            }
                            getSmallDescs = getSmallDescs.Substring(0, getindex) + ".........";
                        }
                        item.SmallDescs = getSmallDescs;
                        var getDetailDescs = item.DetailDesc;
                        if (getDetailDescs.Length > 50)
                        {
                            int getindex = getDetailDescs.LastIndexOf(" ", 50);
                            if (getindex < 50)
                            {
                                getindex = 50;
                            }
                            getDetailDescs = getDetailDescs.Substring(0, getindex) + ".........";

                        }
                        item.DetailDescs = getDetailDescs;
                    }
                }

                // Both branches and the no-category case render through the same _PartialProduct
                // partial.
                return PartialView("_PartialProduct", ProductModelData);
            }
            catch (Exception ex)
            {
                Result = CommonMethods.ErrorLogEntry("AdminArea ", "ProductTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }


        /// <summary>
        /// Passes both ids to GetProductSize as decimal strings, so 0 becomes "0". Unlike
        /// ProductTable, it makes no zero checks and does not shorten descriptions.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductTableSize(long catID, long brandID)
        {
            AdminProductDetails adminproductobj = new AdminProductDetails();
            List<_AdminProduct> ProductModelData = new List<_AdminProduct>();
            try
            {
                ProductModelData = adminproductobj.GetProductSize(Convert.ToString(catID), Convert.ToString(brandID));

                return PartialView("_PartialProduct", ProductModelData);
            }
            catch (Exception ex)
            {
                // Errors here are logged under the name "ProductTable", not under this action's
                // own name.
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }

        }
        /// <summary>
        /// Looks up products by the posted upc string as received, with no trimming or empty check,
        /// and renders them into _PartialProduct.
        /// </summary>
        [HttpPost]
        public PartialViewResult ProductTableupc(string upc)
        {
            AdminProductDetails adminproductobj = new AdminProductDetails();
            List<_AdminProduct> ProductModelData = new List<_AdminProduct>();
            try
            {
                ProductModelData = adminproductobj.GetItemListFromUpc(upc);

                return PartialView("_PartialProduct", ProductModelData);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AdminArea ", "ProductTable", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                throw;
            }
        }

        #endregion
    }
}
