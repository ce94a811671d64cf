/*
 * Serves the store panel's virtual item screens and the delivery boy volet listings. Every action
 * first calls CheckSessionValue, and a result of 0 counts as an expired session. For an expired
 * session, page actions redirect to Home/Login and the others report a "TimeOut" status or render
 * an empty grid. Otherwise the action passes form fields or parameters to DbVirtualItem or
 * DbDeliveryboyVolet and returns their result as JSON or a partial view. Exceptions are logged
 * with the session's UserId and StoreID and become a "Failed" status with a generic message, so
 * the client still gets a response of the expected shape.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        #region Virtual Item
        /// <summary>
        /// Returns the virtual item grid as a partial view. Items starts as an empty list, so an
        /// expired session or an exception still renders "_AddVirtualItemTable", just with no rows.
        /// </summary>
        [HttpPost]
        public PartialViewResult AddVirtualItemTable()
        {
            List<VirtualItemDetails> Items = new List<VirtualItemDetails>();
            DbVirtualItem objDbItems = new DbVirtualItem();
            try
            {
                int CheckSession = CheckSessionValue();
                // When the session check returns 0, the ReturnConformation built here is not
                // returned. Control falls through to the final return, which renders the empty
                // list with no message.
                if (CheckSession == 0)
                {
                    ReturnConformation _objreturn = new ReturnConformation();
                    _objreturn.Status = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The success path returns here directly, so the trailing return only runs for
                    // the timeout and exception cases.
                    Items = objDbItems.getVirtualItemDetails();
                    return PartialView("_AddVirtualItemTable", Items);
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session entry into an empty string instead of
                // throwing, so logging still works after the session has lapsed.
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "AddVirtualItemTable", ex.Message, UserID, StoreID, "Panel Side");
                // ViewBag travels with the partial view, so the grid can show this message above
                // its empty rows.
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_AddVirtualItemTable", Items);
        }
        /// <summary>
        /// Switches a virtual item's active state. strID, strstsID and strFID go unchanged to
        /// DbVirtualItem.ActiveDeactiveVirtualItem, which builds the response. The "TimeOut" status
        /// lets the client tell an expired session apart from a "Failed" call.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveVirtualItem(string strID, int strstsID, int strFID)
        {
            ResponseConform _objresponce = new ResponseConform();
            DbVirtualItem objItemList = new DbVirtualItem();

            Int32 ErrorID = 0;
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objresponce.status = "TimeOut";
                    _objresponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The data layer's ResponseConform replaces the local one entirely, so its
                    // status and message are what the client receives.
                    _objresponce = objItemList.ActiveDeactiveVirtualItem(strID, strstsID, strFID);
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "ActiveDeactiveVirtualItem", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objresponce.status = "Failed";
                _objresponce.errorMessage = "Something went wrong, Please try again !!";
            }
            // AllowGet only affects JSON returned to GET requests; with [HttpPost] on this action
            // it does not change which requests are served.
            return Json(_objresponce, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves a virtual item from raw posted form fields rather than bound parameters. All eight
        /// values are copied as strings, and a field absent from the form arrives as null. Any
        /// parsing or checking of Qty, ProductValue or the ids happens in SaveVirtualItemDetails,
        /// not here.
        /// </summary>
        [HttpPost]
        public JsonResult SaveVirtualItem()
        {
            VirtualItemDetails _Item = new VirtualItemDetails();
            ResponseConform _objreturn = new ResponseConform();
            DbVirtualItem objDbItems = new DbVirtualItem();
            Int32 ErrorID = 0;
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objreturn.status = "TimeOut";
                    _objreturn.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _Item.ID = Request.Form["ID"];
                    _Item.Size = Request.Form["Size"];
                    _Item.Item_Code = Request.Form["Item_Code"];
                    _Item.Qty = Request.Form["Qty"];
                    _Item.CategoryID = Request.Form["CategoryID"];
                    _Item.BrandID = Request.Form["BrandID"];
                    _Item.ProductName = Request.Form["ProductName"];
                    _Item.ProductValue = Request.Form["ProductValue"];
                    ViewBag.msg = string.Empty;
                    // Whatever status and message SaveVirtualItemDetails returns go to the client
                    // as they are.
                    _objreturn = objDbItems.SaveVirtualItemDetails(_Item);
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                // This path logs through ErrorLogEntry, which returns an id kept in ErrorID, while
                // most other actions here use ErrorLogEntryPanel.
                ErrorID = CommonMethods.ErrorLogEntry("StoreController ", "CreateUser", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objreturn, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Page for assigning virtual items to sizes. An expired session redirects to Home/Login
        /// before any lookup runs.
        /// </summary>
        [HttpGet]
        public ActionResult AsignVirtualItem()
        {
            int CheckSession = CheckSessionValue();
            if (CheckSession == 0)
            {
                ReturnConformation _objreturn = new ReturnConformation();
                _objreturn.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                try
                {
                    // Both dropdowns go to the view as SelectLists, with "Value" as the submitted
                    // member and "Text" as the displayed one. If either lookup throws, the view
                    // still renders with errorMessage set, so it must cope with missing ViewBag
                    // lists.
                    ViewBag.Size = new SelectList(GetSizeListForVirtualItems(), "Value", "Text");
                    ViewBag.VirtualItems = new SelectList(_Objcommonmethod.VirtualItemList(), "Value", "Text");
                }
                catch (Exception ex)
                {
                    String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                    String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                    CommonMethods.ErrorLogEntryPanel("Store ", "AsignVirtualItem", ex.Message, UserID, StoreID, "Panel Side");
                    ViewBag.errorMessage = "Something went wrong, Please try again !!";
                }
                return View();
            }
        }
        /// <summary>
        /// Returns the assignment grid. Only a non-zero session result does any work; a result of 0
        /// renders the partial with an empty list and no timeout message.
        /// </summary>
        [HttpPost]
        public PartialViewResult AsignVirtualItemtable()
        {
            List<VirtualItemDetails> Items = new List<VirtualItemDetails>();
            DbVirtualItem objDbItems = new DbVirtualItem();
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession != 0)
                {
                    // The grid gets the same two ViewBag dropdowns as the page, but its sizes come
                    // from GetSizeList rather than GetSizeListForVirtualItems.
                    ViewBag.Size = new SelectList(GetSizeList(), "Value", "Text");
                    ViewBag.VirtualItems = new SelectList(_Objcommonmethod.VirtualItemList(), "Value", "Text");
                    // If the dropdown lookups above throw, this call is skipped and the grid
                    // renders empty with errorMessage set.
                    Items = objDbItems.getAsignVirtualItemDetails();
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "AsignVirtualItemtable", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_AsignVirtualItemtable", Items);
        }
        /// <summary>
        /// Saves a size assignment using only ID, Size and Item_Code from the form. The other
        /// VirtualItemDetails properties keep their defaults when passed to
        /// SaveAsignVirtualItemDetails.
        /// </summary>
        [HttpPost]
        public JsonResult SaveAsignVirtualItem()
        {
            VirtualItemDetails _Item = new VirtualItemDetails();
            ResponseConform _objreturn = new ResponseConform();
            DbVirtualItem objDbItems = new DbVirtualItem();
            Int32 ErrorID = 0;
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objreturn.status = "TimeOut";
                    _objreturn.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _Item.ID = Request.Form["ID"];
                    _Item.Size = Request.Form["Size"];
                    _Item.Item_Code = Request.Form["Item_Code"];
                    ViewBag.msg = string.Empty;
                    _objreturn = objDbItems.SaveAsignVirtualItemDetails(_Item);
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                // As in SaveVirtualItem, the error goes through ErrorLogEntry and its returned id
                // is stored in ErrorID.
                ErrorID = CommonMethods.ErrorLogEntry("StoreController ", "CreateUser", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objreturn, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Removes an assignment row through DbVirtualItem.DeleteVirtualItem. strRowID is passed as
        /// given, and the data layer decides what happens for an unknown or empty id.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteAsignvirtual(string strRowID)
        {
            ResponseConform _objresponce = new ResponseConform();
            DbVirtualItem objDbuser = new DbVirtualItem();

            Int32 ErrorID = 0;
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objresponce.status = "TimeOut";
                    _objresponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // The data layer's response, including its own failure status if any, replaces
                    // the local object.
                    _objresponce = objDbuser.DeleteVirtualItem(strRowID);
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "DeleteAsignvirtual", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objresponce.status = "Failed";
                _objresponce.errorMessage = "Something went wrong, Please try again !!";
            }
            return Json(_objresponce, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Deliveryboy and Volet Transfection list
        /// <summary>
        /// Page shell for the delivery boy volet list. It returns the view with no model, and rows
        /// arrive later through the DeliveryboyVoletList post.
        /// </summary>
        [HttpGet]
        public ActionResult DeliveryboyVolet()
        {
            int CheckSession = CheckSessionValue();
            if (CheckSession == 0)
            {
                ReturnConformation _objreturn = new ReturnConformation();
                _objreturn.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
			else
			{
		        return View();
			}
		}
        /// <summary>
        /// DeliveryboyVoletListsDetails carries status and errorMessage alongside the data. Unlike
        /// the virtual item grids, the partial therefore always gets a model and can show a timeout
        /// or failure itself.
        /// </summary>
        [HttpPost]
        public PartialViewResult DeliveryboyVoletList()
        {
            DeliveryboyVoletListsDetails _objresponce = new DeliveryboyVoletListsDetails();
            DbDeliveryboyVolet objDbLogin = new DbDeliveryboyVolet();
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objresponce.status = "TimeOut";
                    _objresponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    // On success the returned object replaces the local one, so its status
                    // reflects whatever GetDeliveryBoyVoletList set.
                    _objresponce = objDbLogin.GetDeliveryBoyVoletList();
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "DeliveryboyVoletList", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objresponce.status = "Failed";
                _objresponce.errorMessage = "Something went wrong, Please try again !!";
            }
            // The same partial serves success, timeout and failure; it has to check status before
            // trusting the list data.
            return PartialView("_DeliveryboyVoletList", _objresponce);
        }
        /// <summary>
        /// Lists the volet transactions for one delivery boy. The id string goes straight to
        /// GetDeliveryBoyVoletTransectionList without parsing, and the same "TimeOut" or "Failed"
        /// status convention applies.
        /// </summary>
        [HttpPost]
        public PartialViewResult DeliveryboyVoletTransectionList(string id)
        {
            DeliveryboyVoletListsDetails _objresponce = new DeliveryboyVoletListsDetails();
            DbDeliveryboyVolet objDbLogin = new DbDeliveryboyVolet();
            try
            {
                int CheckSession = CheckSessionValue();
                if (CheckSession == 0)
                {
                    _objresponce.status = "TimeOut";
                    _objresponce.errorMessage = Constant._sessionExpiredMessage;
                }
                else
                {
                    _objresponce = objDbLogin.GetDeliveryBoyVoletTransectionList(id);
                }
            }
            catch (Exception ex)
            {
                String UserID = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                String StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "DeliveryboyVoletTransectionList", ex.Message, UserID, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                _objresponce.status = "Failed";
                _objresponce.errorMessage = "Something went wrong, Please try again !!";
            }
            // The transaction partial receives the same model type as the list view, so both views
            // read status and errorMessage the same way.
            return PartialView("_DeliveryboyVoletTransectionList", _objresponce);
        }
        #endregion
    }
}
