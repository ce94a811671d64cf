using Allarel.Filters;
using Allarel.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        #region Order History
        /// <summary>
        /// Returns today's delivered orders in mode "1" when both ids are "0" or both are null. Any
        /// other input is parsed as a date range in mode "2". Because &amp;&amp; binds tighter than
        /// ||, a mix such as "0" with a real date goes to the else branch. There Convert.ToDateTime
        /// throws on "0", and the view gets an empty list plus the error message.
        /// </summary>
        [HttpPost]
        public PartialViewResult OrderHistoryData(string FromDateId, string ToDateId)
        {
            // Starts as an empty list so the partial view always gets a model, even when the
            // lookup throws.
            List<_AdminOrder> OHData = new List<_AdminOrder>();
            try
            {
                DateTime Today = System.DateTime.Today;
                DbOrderDetails objDNS = new DbOrderDetails();
                if (FromDateId == "0" && ToDateId == "0" || FromDateId == null && ToDateId == null)
                {
                    OHData = objDNS.getCustomerDeliveredOrderDetails(System.DateTime.Now.Date, System.DateTime.Now.Date, "1");
                }
                else
                {
                    // Convert.ToDateTime turns a null id into DateTime.MinValue rather than
                    // throwing, so only one null id yields a range that starts or ends at
                    // MinValue.
                    OHData = objDNS.getCustomerDeliveredOrderDetails(Convert.ToDateTime(FromDateId), Convert.ToDateTime(ToDateId), "2");
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString turns a missing session key into an empty string, so logging
                // does not throw on an expired session.
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "OrderHistoryData", ex.Message, AdminUserId, AdminStoreId,"Store Admin Side");
                // The partial view reads this message. The model is still the empty list created
                // above.
                ViewBag.errorMessage = "Something went wrong, Please try again !!";

            }

            return PartialView("_OrderHistoryData", OHData);
        }
        /// <summary>
        /// Always shows today's delivered orders in mode "1" and takes no range from the client.
        /// </summary>
        [HttpPost]
        public PartialViewResult OrderHistorytable1()
        {
            List<_AdminOrder> OHData = new List<_AdminOrder>();
            try
            {
                DateTime Today = System.DateTime.Today;
                DbOrderDetails objDNS = new DbOrderDetails();

               
                    OHData = objDNS.getCustomerDeliveredOrderDetails(System.DateTime.Now.Date, System.DateTime.Now.Date, "1");
                
                
            }
            catch (Exception ex)
            {
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "OrderHistorytable1", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_OrderHistoryPartial1", OHData);
        }
        /// <summary>
        /// Has no verb attribute, so it answers any request method. On failure the view gets the
        /// empty detail object created above.
        /// </summary>
        public PartialViewResult getStoreOrders(string ordid)
        {
            ReturnCustomerOrderHistoryDetail objop = new ReturnCustomerOrderHistoryDetail();
            DbOrderDetails objDNS = new DbOrderDetails();
            try
            {
                objop = objDNS.ReturnCustomerOrderHostoryDetails(ordid);
            }
            catch (Exception ex)
            {
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "OrderHistorytable1", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_GetStoreOrders", objop);
        }
        #endregion

        #region OrderReceivedScreen
        /// <summary>
        /// Returns the notification text exactly as ReadNotification gives it, without
        /// re-serializing it. On failure it returns null, which MVC sends as an empty response
        /// body.
        /// </summary>
        public string ReadOrder()
        {
            string opString = null;
            try
            {
                DbStoreOrderDetail objStoreorders = new DbStoreOrderDetail();
                string opStoreorders = objStoreorders.ReadNotification();
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                opString = opStoreorders;
            }
            catch (Exception ex)
            {
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "ReadOrder", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return opString;
        }

        /// <summary>
        /// Always answers with serialized ReturnConformation JSON. On failure Status is "Failed"
        /// and ErrorMsg holds the generic message. Both branches assign opString, so the ToString
        /// call below never sees null.
        /// </summary>
        public string RejectOrder(MsgDetail _objin)
        {
            string opString = null;
            DbRejectOrder objPSC = new DbRejectOrder();
            ReturnConformation objRC = new ReturnConformation();
            try
            {
                objRC = objPSC.RejectOrder(_objin);
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                opString = serializer.Serialize(objRC);
            }
            catch (Exception ex)
            {
                objRC.Status = "Failed";
                objRC.ErrorMsg = "Something went wrong, Please try again !!";
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "RejectOrder", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                opString = new JavaScriptSerializer().Serialize(objRC);
            }
            return opString.ToString();
        }

        /// <summary>
        /// On failure this returns "[]" instead of null, so the caller always receives a JSON
        /// array.
        /// </summary>
        public string GetDelivaryBoyList()
        {
            string opString = null;
            try
            {
                DbDeliveryBoy objdb = new DbDeliveryBoy();
                List<StoreDeliveryBoyDetails> opLfS = objdb.getDeliveryBoyDDList();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                opString = serializer.Serialize(opLfS);
            }
            catch (Exception ex)
            {
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetDelivaryBoyList", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                opString = "[]";
            }

            return opString;
        }

        /// <summary>
        /// Same contract as RejectOrder: serialized ReturnConformation JSON. Status is "Failed"
        /// when saveAssignedOrder throws.
        /// </summary>
        public string savedata(_AssignOrder _objin)
        {
            string opString = null;
            ReturnConformation objRC = new ReturnConformation();
            DbAssigned objda = new DbAssigned();
            try
            {
                objRC = objda.saveAssignedOrder(_objin);
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                opString = serializer.Serialize(objRC);
            }
            catch (Exception ex)
            {
                objRC.Status = "Failed";
                objRC.ErrorMsg = "Something went wrong, Please try again !!";
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "savedata", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                opString = new JavaScriptSerializer().Serialize(objRC);
            }
            return opString.ToString();
        }
        #endregion

        #region Discount Coupons/ Inventory Management
        public ActionResult InventoryUpdateInfo()
        {

            // CheckSessionValue returns 0 when the session has expired, and the user is sent to
            // the login page.
            var sts = CheckSessionValue();
            if (sts == 0)
            {
                ReturnConformation retC = new ReturnConformation();
                retC.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }
        }
        /// <summary>
        /// FromDateId only decides whether defaults apply. Only the end date reaches Get.
        /// </summary>
        [HttpPost]
        public PartialViewResult InventoryUpdateInfoData(string FromDateId, string ToDateId)
        {
            Response<Models.Reports.PosDataUpload> Result = new Response<Models.Reports.PosDataUpload>();
            Models.Reports.DBPosDataUpload _objDPI = new Models.Reports.DBPosDataUpload();
            try
            {
                DateTime Today = System.DateTime.Today;

                var sts = CheckSessionValue();
                if (sts != 0)
                {
                    // Both ids "0", or both null, mean today. Otherwise ToDateId is re-parsed and
                    // reformatted to yyyy-MM-dd, so Get always receives one fixed date format
                    // whatever format the client posted.
                    if (FromDateId == "0" && ToDateId == "0" || FromDateId == null && ToDateId == null)
                        ToDateId = string.Format("{0:yyyy-MM-dd}", Today);
                    else
                        ToDateId = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(ToDateId));

                    Result = _objDPI.Get(ToDateId);
                }
                else
                {
                    // An expired session still renders the partial. The view must check status and
                    // errorMessage instead of expecting data.
                    Result.status = Constant.sessionExpired;
                    Result.errorMessage = Constant._sessionExpiredMessage;
                }
            }
            catch (Exception ex)
            {
                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "InventoryUpdateInfoData", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }

            return PartialView("_InventoryUpdateInfoData", Result);
        }
        #endregion
        /// <summary>
        /// Always returns serialized JSON, because serialization happens after the try/catch for
        /// both outcomes.
        /// </summary>
        public string GetDeliveryBoyLocationDetails(string ID)
        {
            string opString = null;
            DeliveryBoyLocationList objDis = new DeliveryBoyLocationList();
            DbActionCreateUsers objdba = new DbActionCreateUsers();
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // Read outside the try, so the catch can log them. A missing StoreID becomes an empty
            // string here. Convert.ToInt64 then throws a FormatException inside the try, and that
            // is reported as "Failed".
            var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
            var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
            try
            {
               
                objDis = objdba.GetDeliveryBoyLocationDetails(Convert.ToInt64(AdminStoreId), ID);


            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetDeliveryBoyLocationDetails", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                objDis.status = "Failed";
                objDis.errorMessage = "Something went wrong, Please try again !!";
            }
            opString = serializer.Serialize(objDis);
            return opString.ToString();
          
        }
        #region User  
        [HttpGet]
        public ActionResult StoreUser()
        {

            var sts = CheckSessionValue();
            if (sts == 0)
            {
                ReturnConformation retC = new ReturnConformation();
                retC.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {

                // The User view builds its state dropdown from this list.
                ViewBag.State = new SelectList(_Objcommonmethod.StateList(), "Value", "Text");
                return View("User");
            }
        }
        [HttpPost]
        public PartialViewResult UserTable()
        {
            DbStoreUser DbSTR = new DbStoreUser();
            List<StoreUserDetails> Result = new List<StoreUserDetails>();
            try
            {
                // The partial view also needs the state list, so it is rebuilt on every table
                // refresh.
                ViewBag.State = new SelectList(_Objcommonmethod.StateList(), "Value", "Text");
                Result = DbSTR.getUserDetails();
            }
            catch (Exception ex)
            {

                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreControll ", "UserTable", ex.Message, AdminUserId, AdminStoreId, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
            }
            return PartialView("_UserTable", Result);
        }
        /// <summary>
        /// Returns ResponseConform as JSON. If the call throws, status is "Failed" with the generic
        /// message.
        /// </summary>
        [HttpPost]
        public JsonResult ActiveDeactiveUser(int strID, int strstsID, int strFID)
        {
            DbStoreUser DbSUR = new DbStoreUser();
            ResponseConform RS = new ResponseConform();
            try
            {
                RS = DbSUR.ActiveDeactiveUser(strID, strstsID, strFID);

            }
            catch (Exception ex)
            {

                var AdminUserId = Convert.ToString(HttpContext.Session["UserId"]);
                var AdminStoreId = Convert.ToString(HttpContext.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "ActiveDeactiveUser", ex.Message, AdminUserId, AdminStoreId, "store admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                RS.status = "Failed";
                RS.errorMessage = "Something went wrong, Please try again !!";

            }
            return Json(RS, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
