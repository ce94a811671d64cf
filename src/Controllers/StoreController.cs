/*
 * Serves a store admin panel: helper methods turn query results into dropdown lists of brands,
 * categories, tax codes and sizes, and actions serve the dashboard, new-order notifications, order
 * confirmation and completion, and order history. Each helper builds SQL text, passes it to
 * objDAL.DataSet_return, and reads the first table of the returned DataSet through the shared _ds
 * field, which every query overwrites. Lists usually start with a "0" placeholder or a preselected
 * entry, and database rows follow. Helpers log failures with the session's UserId and StoreID,
 * then rethrow. Actions log failures and return a failure object or a view instead. Index and
 * OrderHistory first check the session through CheckSessionValue.
 */
namespace Allarel.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Script.Serialization;
    using System.Data;
    using System.Web.Security.AntiXss;
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using Allarel.Filters;
    using System.Web.Configuration;

    [SessionExpireFilter]
    [NoCacheFilter]
    [OpenDirectURLFilter]
    public partial class StoreController : Controller
    {
        #region Variable

        private MySqlConnection _sqlConn;
        private MySqlDataAdapter _sqlAdp;
        private MySqlDataReader _sqlRdr;
        private MySqlCommand _sqlCmd;
        /// <summary>
        /// Holds the result of the most recent query. Every helper assigns a fresh result here, so
        /// a later call replaces what an earlier call left.
        /// </summary>
        private DataSet _ds = new DataSet();
        #endregion

        #region Category 
        /// <summary>
        /// Builds the brand dropdown for one category. The first entry is always the "0"
        /// placeholder, and a brand row follows for each match. If the category has no brands, the
        /// list holds only the placeholder.
        /// </summary>
        public List<SelectListItem> BrandDropdown(int cid)
        {
            List<SelectListItem> _item = new List<SelectListItem>();
            try
            {
                // The category ID is concatenated directly into the query text as a number.
                string strQuery = "select * from  tbl_brand_masterr where CategoryID=" + cid + "";
                 _ds = new DataSet();
                 _ds = objDAL.DataSet_return(strQuery);
                 _item.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                // Rows are read only from table index 0. A DataSet without tables would throw here
                // and fall into the catch block.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _item.Add(new SelectListItem { Value = _dr["BrandID"].ToString(), Text = _dr["BrandName"].ToString() });
                    }
                }
                return _item;
            }
            catch (Exception ex)
            {
                // Session values are read with Convert.ToString, so a missing key becomes an empty
                // string rather than null when it is logged.
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "BrandDropdown", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                // The exception is rethrown after logging, so callers still see the failure. The
                // ViewBag message is only set on this controller instance.
                throw;
            }
        }

        /// <summary>
        /// Returns active categories in name order. When id is non-zero, that category comes first,
        /// marked Selected, and is then skipped in the full list so it does not appear twice. For
        /// example, id 5 gives [5 (selected), then every other active category except 5]. When id
        /// is 0, a selected "--Select Category--" placeholder with value "0" comes first.
        /// </summary>
        public List<SelectListItem> GetCatList(long id)
        {
            long generateIDU = 0;
            List<SelectListItem> _item = new List<SelectListItem>();
            string strQuery = "";
            int Count = 0;
            try
            {

                if (id != 0)
                {
                    strQuery = "select * from tbl_category_master where Status=1 and CategoryID=" + id + " order by Category_Name";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strQuery);
                    // Assumes the lookup found a row. If no active category has this ID, Rows[0]
                    // throws, and the catch block logs and rethrows.
                    _item.Add(new SelectListItem { Value = _ds.Tables[0].Rows[0]["CategoryID"].ToString(), Text = _ds.Tables[0].Rows[0]["Category_Name"].ToString(), Selected = true });
                    // Remembers the preselected ID. The loop below compares each row's ID against
                    // it. It stays 0 when no category was preselected, so every row is then kept.
                    generateIDU = Convert.ToInt32(_ds.Tables[0].Rows[0]["CategoryID"].ToString());
                }
                else
                {
                    _item.Add(new SelectListItem { Value = "0", Text = "--Select Category--", Selected = true });
                }
                strQuery = "select * from tbl_category_master where Status=1 order by Category_Name";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(strQuery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        // The preselected row is filtered out here because it was already added at
                        // the top with Selected = true.
                        if (generateIDU != Convert.ToInt32(_dr["CategoryID"].ToString()))
                        {
                            _item.Add(new SelectListItem { Value = _dr["CategoryID"].ToString(), Text = _dr["Category_Name"].ToString() });
                        }
                    }
                }
                return _item;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "GetCatList(long)", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }

        }

        /// <summary>
        /// Builds a tax-code dropdown in the same way GetCatList does. A non-zero id puts that code
        /// first as selected, and 0 puts a selected "--Select TaxCode--" placeholder first. The
        /// rest of the list holds the current store's codes, leaving out the preselected one.
        /// </summary>
        public List<SelectListItem> GetTaxCodeList(long id)
        {
            long generateIDU = 0;
            List<SelectListItem> _item = new List<SelectListItem>();
            string strQuery = "";
            int Count = 0;
            try
            {
                long _storeid = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    // The store ID comes from the session. It stays 0 when the session has no
                    // StoreID, and the list query below then matches rows whose StoreID is 0.
                    _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                if (id != 0)
                {
                    // The preselected code is looked up by ID alone, without a store filter. Only
                    // the full list below is limited to the session store.
                    strQuery = "select * from tbl_taxcode_master where  ID=" + id + "";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strQuery);
                    _item.Add(new SelectListItem { Value = _ds.Tables[0].Rows[0]["ID"].ToString(), Text = _ds.Tables[0].Rows[0]["TaxCode"].ToString(), Selected = true });
                    generateIDU = Convert.ToInt32(_ds.Tables[0].Rows[0]["ID"].ToString());
                }
                else
                {
                    _item.Add(new SelectListItem { Value = "0", Text = "--Select TaxCode--", Selected = true });
                }
                // Lists only the tax codes that belong to the session's store.
                strQuery = "select * from tbl_taxcode_master where StoreID = "+_storeid +" ";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(strQuery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        // The preselected code is compared by ID here, so it is not added a second
                        // time.
                        if (generateIDU != Convert.ToInt32(_dr["ID"].ToString()))
                        {
                            _item.Add(new SelectListItem { Value = _dr["ID"].ToString(), Text = _dr["TaxCode"].ToString() });
                        }
                    }
                }
                return _item;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetTaxCodeList(long)", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }

        }


        #endregion

        /// <summary>
        /// Builds a brand dropdown for add and edit screens. When _id is 0, it returns the
        /// placeholder followed by every brand in name order, and _brandID is ignored. Otherwise
        /// _id is treated as a category ID. The list then starts with the brand given by _brandID,
        /// marked selected, or with the placeholder when _brandID is 0, and that category's brands
        /// follow.
        /// </summary>
        public List<SelectListItem> GetBrandList1(long _id, long _brandID)
        {
            string strBrand = "";
            List<SelectListItem> objBrand = new List<SelectListItem>();
            try
            {
                if (_id == 0)//new
                {
                    strBrand = "select * from tbl_brand_masterr order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strBrand);
                    objBrand.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        objBrand.Add(new SelectListItem { Value = _dr["BrandID"].ToString(), Text = _dr["BrandName"].ToString() });
                    }
                }
                else//edit
                {
                    long generateID = 0;
                    if (_brandID != 0)
                    {
                        strBrand = "select * from tbl_brand_masterr where CategoryID=" + _id + " and  BrandID=" + _brandID + " order by BrandName";
                        _ds = new DataSet();
                        _ds = objDAL.DataSet_return(strBrand);
                        // Requires a brand row matching both the category and _brandID. If none
                        // matches, Rows[0] throws and the failure is logged and rethrown.
                        objBrand.Add(new SelectListItem { Value = _ds.Tables[0].Rows[0]["BrandID"].ToString(), Text = _ds.Tables[0].Rows[0]["BrandName"].ToString(), Selected = true });
                        generateID = Convert.ToInt32(_ds.Tables[0].Rows[0]["BrandID"].ToString());
                    }
                    else
                    {
                        objBrand.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    }
                    strBrand = "select * from tbl_brand_masterr where CategoryID=" + _id + " order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strBrand);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow _dr in _ds.Tables[0].Rows)
                        {
                            // Every brand of the category is appended here. No row is compared
                            // against generateID in this loop.
                            objBrand.Add(new SelectListItem { Value = _dr["BrandID"].ToString(), Text = _dr["BrandName"].ToString() });
                        }
                    }
                }

                return objBrand;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetBrandList1", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }
        }
        /// <summary>
        /// Builds a size dropdown from the size master table, sorted by name. It starts with the
        /// "0" placeholder, and each size uses its name as both value and text.
        /// </summary>
        public List<SelectListItem> GetSizeListForVirtualItems()
        {
            int count = 0;
            List<SelectListItem> objSize = new List<SelectListItem>();
            try
            {

                string _strStoreID = string.Empty;
                // The session store ID is read into _strStoreID, but the query below does not
                // include it.
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    _strStoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _ds = new DataSet();
                _ds = objDAL.DataSet_return("select SizeName from tbl_size_master order by SizeName");
                objSize.Add(new SelectListItem { Value = "0", Text = "--Select Size--" });
                 foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    // The empty-string check runs first. A database NULL arrives as DBNull, whose
                    // ToString() returns "", so NULL sizes are dropped by that first test.
                    if (_dr["SizeName"].ToString() != "" && _dr["SizeName"] != null)
                    {
                        objSize.Add(new SelectListItem { Value = _dr["SizeName"].ToString(), Text = _dr["SizeName"].ToString() });
                    }
                }
                return objSize;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetBrandList1", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }
        }
        /// <summary>
        /// Builds a size dropdown for the session's store. The store ID string, or an empty string
        /// when the session has none, is passed to StrQuery._query6 to produce the query. Sizes are
        /// read from the "Size" column of the result.
        /// </summary>
        public List<SelectListItem> GetSizeList()
        {
            int count = 0;
            List<SelectListItem> objSize = new List<SelectListItem>();
            try
            {

                string _strStoreID = string.Empty;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    _strStoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(StrQuery._query6(_strStoreID));
                objSize.Add(new SelectListItem { Value = "0", Text = "--Select Size--" });
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    // Skips blank and NULL sizes in the same way GetSizeListForVirtualItems does.
                    // Because the value is the size text itself, duplicate rows would produce
                    // duplicate entries.
                    if (_dr["Size"].ToString() != "" && _dr["Size"] != null)
                    {
                        objSize.Add(new SelectListItem { Value = _dr["Size"].ToString(), Text = _dr["Size"].ToString() });
                    }
                }
                return objSize;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetBrandList1", ex.Message, UserId, StoreID, "Panel Side");
                throw;
            }
        }

        #region GetBrand

        /// <summary>
        /// Returns the brand list as a JSON string rather than a List, so it can be handed back as
        /// text. When _id is 0, it returns the "0" placeholder plus all brands. Otherwise it
        /// returns only the brands of category _id, with no placeholder and nothing preselected.
        /// </summary>
        public string GetBrandList(long _id)
        {
            string strBrand = "";
            string output = string.Empty;
            int count = 0;
            JavaScriptSerializer js = new JavaScriptSerializer();
            List<SelectListItem> objBrand = new List<SelectListItem>();
            try
            {
                if (_id == 0)//new
                {
                    strBrand = "select * from tbl_brand_masterr order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strBrand);
                    objBrand.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        objBrand.Add(new SelectListItem { Value = _dr["BrandID"].ToString(), Text = _dr["BrandName"].ToString() });
                    }
                }
                else//edit
                {
                    strBrand = "select * from tbl_brand_masterr where CategoryID=" + _id + " order by BrandName";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strBrand);
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        objBrand.Add(new SelectListItem { Value = _dr["BrandID"].ToString(), Text = _dr["BrandName"].ToString() });
                    }
                }
                // JavaScriptSerializer writes each SelectListItem's public properties, including
                // Value and Text, as a JSON array of objects.
                output = js.Serialize(objBrand);
                return output;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "GetBrandList(long)", ex.Message, UserId, StoreID, "Panel Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";
                throw;
            }
        }
        #endregion

        #region E. Dashboard
        /// <summary>
        /// Shows the dashboard. A missing session user redirects to Home/Login. Otherwise the
        /// counts from DbActionStoreDashboard.CountCustomer are copied into ViewBag for the view.
        /// </summary>
        public ActionResult Index()
        {
            ViewBag.errorMessage = string.Empty;
            DbActionStoreDashboard objdash = new DbActionStoreDashboard();
            StoreDashboardCount objDVM = new StoreDashboardCount();
            List<_AdminOrder> storeOrd = new List<_AdminOrder>();
            try
            {
                // The session must be checked before anything is queried. If it is 0, the action
                // returns the redirect immediately, and the view and the counts are skipped.
                int check = CheckSessionValue();
                if (check == 0)
                {
                    ReturnConformation obj = new ReturnConformation();
                    obj.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                objDVM = objdash.CountCustomer();
                ViewBag.CountCustomer = objDVM.CountCustomer;
                ViewBag.CountCat = objDVM.CountCategory;
                // The brand count is stored under the ViewBag key CountSubcat, so the view reads
                // brands from that name.
                ViewBag.CountSubcat = objDVM.CountBrand;
                ViewBag.CountItem = objDVM.CountItems;
            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "Index", ex.Message, UserId, StoreID, "Store Admin Panel");
                // If objDVM carries an ErrorMsg, that message is shown. An empty string falls back
                // to the generic message. Either way the view is still rendered below, without the
                // counts.
                ViewBag.errorMessage = objDVM.ErrorMsg == "" ? "Something went wrong, Please try again !!" : objDVM.ErrorMsg;
            }
            return View();
        }

        /// <summary>
        /// Returns 1 when the session holds any non-null UserId and 0 otherwise. Callers treat 0 as
        /// an expired session.
        /// </summary>
        public int CheckSessionValue()
        {
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the selling-chart data as JSON. AllowGet is required because MVC otherwise
        /// refuses JSON responses to GET requests.
        /// </summary>
        [HttpGet]
        public JsonResult GetSellingChart()
        {
            _responsechartmodel _resObj = new _responsechartmodel();
            DbStoreOrderDetail objdash = new DbStoreOrderDetail();
            try
            {
                _resObj = objdash._SellingChartDetail();
                return Json(_resObj, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // On failure the client receives a ReturnConformation, with Status "Failed" and a
                // message, in place of the chart model, so the response shape differs between
                // success and failure.
                ReturnConformation resObj = new ReturnConformation();
                resObj.Status = "Failed";
                resObj.ErrorMsg = "Something went wrong, Please try again !!";
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "GetSellingChart()", ex.Message, UserId, StoreID, "Store Admin Panel");
                return Json(resObj, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

        #region Get new order Notification
        /// <summary>
        /// Returns the new-order notifications for the store as JSON on GET. The response is always
        /// the same _ListOrdermodel shape, and on failure Status and ErrorMsg are set on it.
        /// </summary>
        [HttpGet]
        public JsonResult GetNotifications()
        {
            _ListOrdermodel List = new _ListOrdermodel();
            try
            {
                // This local variable has the same name as the objDAL used by the helpers, but
                // inside this method it refers to the DbOrderDetails instance.
                DbOrderDetails objDAL = new DbOrderDetails();
                List = objDAL.getStoreNewOrderNotification();
            }
            catch (Exception ex)
            {
                ReturnConformation resObj = new ReturnConformation();
                // If the call above threw, List is still the instance created at the start of the
                // method, so the failure fields are set on that empty model.
                List.Status = "Failed";
                List.ErrorMsg = "Something went wrong, Please try again !!";
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "GetNotifications", ex.Message, UserId, StoreID, "Store Admin Side");
            }
            return Json(List, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Confirm Order

        /// <summary>
        /// Confirms order id through DbStoreOrderDetail._OrderConfimation and returns its
        /// ReturnConformation as JSON. This action accepts POST requests only.
        /// </summary>
        [HttpPost]
        public JsonResult ConfirmOrder(long id)
        {
            DbStoreOrderDetail objdash = new DbStoreOrderDetail();
            ReturnConformation resObj = new ReturnConformation();
            try
            {
                resObj = objdash._OrderConfimation(id);

            }
            catch (Exception ex)
            {
                ReturnConformation resObj1 = new ReturnConformation();
                // An exception stops the assignment above, so resObj is still the fresh instance.
                // Marking it "Failed" gives the client a consistent result object.
                resObj.Status = "Failed";
                resObj.ErrorMsg = "Something went wrong, Please try again !!";
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "GetNotifications", ex.Message, UserId, StoreID, "Store Admin Side");

            }
            return Json(resObj);
        }

        #endregion

        #region Complete  Order

        /// <summary>
        /// Completes order id through DbStoreOrderDetail._OrderCompletion. It follows the same
        /// POST, JSON and failure pattern as ConfirmOrder.
        /// </summary>
        [HttpPost]
        public JsonResult CompleteOrder(long id)
        {
            DbStoreOrderDetail objdash = new DbStoreOrderDetail();
            ReturnConformation resObj = new ReturnConformation();
            try
            {
                resObj = objdash._OrderCompletion(id);
            }
            catch (Exception ex)
            {
                resObj.Status = "Failed";
                resObj.ErrorMsg = "Something went wrong, Please try again !!";
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController ", "CompleteOrder", ex.Message, UserId, StoreID, "Store Admin Side");
            }
            return Json(resObj);
        }
        #endregion

        #region Customer table data
        /// <summary>
        /// Renders the _OrderHistoryPartial partial view with the customer order list. If loading
        /// fails, the partial still renders, with an empty list and ViewBag.errorMessage set, so
        /// the caller receives markup either way.
        /// </summary>
        [HttpPost]
        public PartialViewResult OrderHistorytable()
        {
            List<_AdminOrder> StoreOrd = new List<_AdminOrder>();
            try
            {
                DbOrderDetails objDAL = new DbOrderDetails();
                StoreOrd = objDAL.getCustomerOrderDetails();

            }
            catch (Exception ex)
            {
                string UserId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("StoreController", "OrderHistorytable", ex.Message, UserId, StoreID, "Store Admin Side");
                ViewBag.errorMessage = "Something went wrong, Please try again !!";

            }
            return PartialView("_OrderHistoryPartial", StoreOrd);
        }
        #endregion

        #region Order History View
        /// <summary>
        /// Returns the order history page after the same session check that Index uses. No model is
        /// passed, so the view gets no order data from this action.
        /// </summary>
        [HttpGet]
        public ActionResult OrderHistory()
        {
            int check = CheckSessionValue();
            if (check == 0)
            {
                ReturnConformation obj = new ReturnConformation();
                obj.Status = Constant._sessionExpiredMessage;
                return RedirectToAction("Login", "Home");
            }
            else
            {
                return View();
            }
        }
        #endregion
    }
}
