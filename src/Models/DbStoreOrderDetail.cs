/*
 * Builds store-dashboard chart data and changes the status of a store's orders. It reads the store
 * ID from the web session, or gets it as an argument. The chart methods run inline SQL or the
 * SP_Store_ChartDetails procedure and turn each row into a chart-detail object. LINQ then groups
 * those objects by day and category, so each day gets parallel lists of category names and
 * quantities. The order methods call status-change procedures, record order history, look up the
 * customer's device and send an Android or iOS push notification; confirmation does its database
 * work inside a transaction on its own connection. The DataSet, query text and parameter list are
 * instance fields that each method overwrites, so one instance handles one call at a time.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// Each public method is independent; none of them needs another to be called first, apart from
    /// getStoreOrderDetails, which calls GetOrderDetailsData itself.
    /// </summary>
    public class DbStoreOrderDetail
    {
        /// <summary>
        /// Shared result holder: every query assigns a new DataSet here, replacing the one from the
        /// previous query, even within the same method.
        /// </summary>
        DataSet _ds;
        /// <summary>
        /// Created once per instance. getStoreOrderDetails fills and returns this same object, so
        /// repeated calls on one instance return one reference whose fields are overwritten each
        /// time a row is found.
        /// </summary>
        private _StoreOrderDetails _objTemp = new _StoreOrderDetails();
        /// <summary>
        /// Data helper used by most methods; _OrderConfimation declares a local of the same name
        /// that hides it.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Query text; each method rebuilds it before running it.
        /// </summary>
        string _query;
        /// <summary>
        /// Procedure parameters; each method makes a new list before adding to it, so values from
        /// an earlier call never carry over.
        /// </summary>
        List<MySqlParameter> _objListParam;
        /// <summary>
        /// Counts stores created on each calendar day, from 15 months before today up to today;
        /// BETWEEN includes both ends. It returns an empty list when there are no rows.
        /// </summary>
        public List<_responseChartAdmin> _TotalStoreChartDetail()
        {
            _responseChartAdmin _objChartDetail = new _responseChartAdmin();
            List<_responseChartAdmin> _lstObjChartDetail = new List<_responseChartAdmin>();
            // Rows are grouped by date(CreateDate), so stores created at different times on the
            // same day form one row, and HAVING keeps only the groups inside the date range.
            _query = "SELECT CreateDate,count(StoreID) as Totalstore FROM tbl_storemaster group by date(CreateDate) having date(CreateDate) between '" + string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddMonths(-15)) + "' and '" + string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date) + "'";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // The database date is reformatted as dd/MM/yyyy for display, and the count is
                    // turned into a string.
                    _objChartDetail.StoreDate = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(dr["CreateDate"]));
                    _objChartDetail.TotalStore = Convert.ToString(dr["Totalstore"]);
                    _lstObjChartDetail.Add(_objChartDetail);
                    // A new object after each Add keeps every list entry distinct; without it all
                    // entries would point to the last row's values.
                    _objChartDetail = new _responseChartAdmin();
                }
            }
            return _lstObjChartDetail;
        }
        /// <summary>
        /// Gives, for the given store, one chart entry per day over the last five days (today minus
        /// 4 through today). Each entry holds the quantity sold per category, summed over all
        /// orders that day.
        /// </summary>
        public List<_responseChart> _StoreSellingChartDetail(long StoreID)
        {
            _StoreChartDetail _objChartDetail = new _StoreChartDetail();
            List<_StoreChartDetail> _lstobjChartDetail = new List<_StoreChartDetail>();
            List<_StoreChartDetail> _lstobjChartDetail1 = new List<_StoreChartDetail>();
            List<string> _lstqty = new List<string>();
            List<string> _lstcat = new List<string>();
            _responseChart _objresponsechart = new _responseChart();
            List<_responseChart> _objStoreChartDetail = new List<_responseChart>();
            // The ORDER BY Order_Date matters: the grouping below keeps days in the order it first
            // sees them, so the output days come out in time order.
            _query = "select mast.Order_Date, deta.CategoryID,Category_Name ,mast.StoreID,Qty  from  tbl_order_detail as deta inner join tbl_order_master as mast on deta.OrderNo=mast.OrderNo inner join tbl_category_master as cat on cat.CategoryID=deta.CategoryID where date(mast.Order_Date)  between '" + string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddDays(-4)) + "' and '" + string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date) + "' and mast.StoreID=" + StoreID + " order by mast.Order_Date";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objChartDetail.OrderDate = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(dr["Order_Date"]));
                    _objChartDetail.Qty = Convert.ToString(dr["Qty"]);
                    _objChartDetail.CategoryName = Convert.ToString(dr["Category_Name"]);
                    _objChartDetail.categoryID = Convert.ToString(dr["CategoryID"]);
                    _lstobjChartDetail.Add(_objChartDetail);
                    // Each row becomes its own _StoreChartDetail, with the date already reduced to
                    // a dd/MM/yyyy string.
                    _objChartDetail = new _StoreChartDetail();
                }
            }
            // Distinct day strings, in first-seen order; because the key is the formatted date,
            // orders at different times on one day fall into one group.
            var pso = _lstobjChartDetail.GroupBy(t => t.OrderDate).Select(g => new { day = g.Key }).ToList();
            // Distinct category names sorted alphabetically; data1 is that full sorted list, and
            // every day's Category gets the same list instance.
            var psoc = _lstobjChartDetail.GroupBy(t => t.CategoryName).OrderBy(g => g.Key).Select(g => new { catname = g.Key }).ToList();
            List<string> data1 = new List<string>();
            foreach (var pso1 in psoc) { data1.Add(pso1.catname); }
            if (pso.Count() > 0)
            {
                foreach (var data in pso)
                {
                    foreach (var catID in psoc)
                    {
                        // For one day and one category, the filter followed by GroupBy on the date
                        // leaves at most one group, whose Qty strings are parsed as Int32 and
                        // summed. Example: two rows for category A on one day with Qty 2 and 3
                        // give sumqty 5.
                        var list = _lstobjChartDetail.Where(T => T.OrderDate == data.day && T.CategoryName == catID.catname).GroupBy(T => T.OrderDate).Select(G => new { Odate = G.First().OrderDate, sumqty = G.Sum(x => Convert.ToInt32(x.Qty)), catnm = G.First().CategoryName }).ToList();
                        // Categories with no sales that day are skipped, so CategoryName and Qty
                        // line up with each other but can be shorter than Category. Example: with
                        // categories A, B and C and sales only in A and C, Category is [A,B,C]
                        // while CategoryName is [A,C].
                        if (list.Count > 0)
                        {
                            // Each day in pso comes from at least one row, so at least one
                            // category matches and Category and OrderDate are always set before
                            // the entry is added.
                            _objresponsechart.Category = data1;

                            _objresponsechart.OrderDate = Convert.ToString(list[0].Odate);
                            string str_qty = Convert.ToString(list[0].sumqty);
                            _lstqty.Add(str_qty);
                            string str_cat = Convert.ToString(list[0].catnm);
                            _lstcat.Add(str_cat);
                        }
                    }
                    // The day's lists are attached after every category has been checked. The
                    // fresh object and lists created after the Add stop the next day from
                    // appending to this day's data.
                    _objresponsechart.Qty = _lstqty;
                    _objresponsechart.CategoryName = _lstcat;
                    _objStoreChartDetail.Add(_objresponsechart);
                    _objresponsechart = new _responseChart();
                    _lstqty = new List<string>();
                    _lstcat = new List<string>();
                }
            }
            return _objStoreChartDetail;
        }
        /// <summary>
        /// Builds, for the session's store, a per-day line chart and a per-category pie chart of
        /// "Delivered" orders. Both come from SP_Store_ChartDetails, action 1 for the line chart
        /// and action 2 for the pie chart, with the same store and date parameters. On any
        /// exception it logs the error and returns the model with Status "Failed" and a generic
        /// message.
        /// </summary>
        public _responsechartmodel _SellingChartDetail()
        {
            _StoreChartDetail _objChartDetail = new _StoreChartDetail();
            List<_StoreChartDetail> _lstobjChartDetail = new List<_StoreChartDetail>();
            List<_StoreChartDetail> _lstobjChartDetail1 = new List<_StoreChartDetail>();
            List<string> _lstqty = new List<string>();
            List<string> _lstcat = new List<string>();
            _responseChart _objresponsechart = new _responseChart();
            List<_responseChart> _objStoreChartDetail = new List<_responseChart>();
            List<_responseChart> _objpieStoreChartDetail = new List<_responseChart>();
            _responsechartmodel _objchartdetail = new _responsechartmodel();
            try
            {
                // With no StoreID in the session the value stays 0, and 0 is what the procedure
                // receives.
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"].ToString());
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddDays(-10))));
                // The range runs from ten days before today up to tomorrow's date, both passed as
                // yyyy/MM/dd strings rather than date values.
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddDays(1))));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());
                // The action 1 rows must carry Order_Date, Qty, Category_Name and CategoryID; a
                // missing column throws and ends in the catch block.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objChartDetail.OrderDate = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(dr["Order_Date"]));
                        _objChartDetail.Qty = Convert.ToString(dr["Qty"]);
                        _objChartDetail.CategoryName = Convert.ToString(dr["Category_Name"]);
                        _objChartDetail.categoryID = Convert.ToString(dr["CategoryID"]);
                        _lstobjChartDetail.Add(_objChartDetail);
                        _objChartDetail = new _StoreChartDetail();
                    }
                }
                // Same day-by-category pivot as in _StoreSellingChartDetail, so the same alignment
                // rule holds: CategoryName and Qty list only the categories sold that day.
                var pso = _lstobjChartDetail.GroupBy(t => t.OrderDate).Select(g => new { day = g.Key }).ToList();
                var psoc = _lstobjChartDetail.GroupBy(t => t.CategoryName).OrderBy(g => g.Key).Select(g => new { catname = g.Key }).ToList();
                List<string> data1 = new List<string>();
                foreach (var pso1 in psoc) { data1.Add(pso1.catname); }
                if (pso.Count() > 0)
                {
                    foreach (var data in pso)
                    {
                        foreach (var catID in psoc)
                        {
                            var list = _lstobjChartDetail.Where(T => T.OrderDate == data.day && T.CategoryName == catID.catname).GroupBy(T => T.OrderDate).Select(G => new { Odate = G.First().OrderDate, sumqty = G.Sum(x => Convert.ToInt32(x.Qty)), catnm = G.First().CategoryName }).ToList();
                            if (list.Count > 0)
                            {
                                _objresponsechart.Category = data1;
                                _objresponsechart.OrderDate = Convert.ToString(list[0].Odate);
                                string str_qty = Convert.ToString(list[0].sumqty);
                                _lstqty.Add(str_qty);
                                string str_cat = Convert.ToString(list[0].catnm);
                                _lstcat.Add(str_cat);
                            }
                        }
                        _objresponsechart.Qty = _lstqty;
                        _objresponsechart.CategoryName = _lstcat;
                        _objStoreChartDetail.Add(_objresponsechart);
                        _objresponsechart = new _responseChart();
                        _lstqty = new List<string>();
                        _lstcat = new List<string>();
                    }
                }
                _objListParam = new List<MySqlParameter>();
                // Action 2 with otherwise identical parameters returns a totalqty column per
                // category, used for the pie chart.
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddDays(-10))));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy/MM/dd}", DateTime.Now.Date.AddDays(1))));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());
                // The list is reset for the action 2 rows. _objChartDetail can be reused because
                // the last loop left it as a fresh instance.
                _lstobjChartDetail = new List<_StoreChartDetail>();
                int totalqtyofall = 0;
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // Sum of all quantities; it becomes the denominator when each category's
                        // share is turned into a percentage below.
                        totalqtyofall += Convert.ToInt32(dr["totalqty"]);
                        _objChartDetail.Qty = Convert.ToString(dr["totalqty"]);
                        _objChartDetail.CategoryName = Convert.ToString(dr["Category_Name"]);
                        _lstobjChartDetail.Add(_objChartDetail);
                        _objChartDetail = new _StoreChartDetail();
                    }
                }
                // Distinct category names sorted alphabetically; data2 holds them for the pie
                // entry's Category.
                var psoc1 = _lstobjChartDetail.GroupBy(t => t.CategoryName).OrderBy(g => g.Key).Select(g => new { catname1 = g.Key }).ToList();
                List<string> data2 = new List<string>();
                foreach (var pso1 in psoc1) { data2.Add(pso1.catname1); }
                if (psoc1.Count() > 0)
                {
                    foreach (var catID in psoc1)
                    {
                        // Each row's share is worked out in integer arithmetic, qty*100/total,
                        // truncated, then summed per category, so shares can add up to less than
                        // 100. Example: three categories of 1 unit each give 33 apiece, 99 in all.
                        var list = _lstobjChartDetail.Where(T => T.CategoryName == catID.catname1).GroupBy(T => T.CategoryName).Select(G => new { sumqty = G.Sum(x => Convert.ToInt32(x.Qty) * 100 / totalqtyofall), catnm = G.First().CategoryName }).ToList();
                        if (list.Count > 0)
                        {
                            _objresponsechart.Category = data2;
                            string str_qty = Convert.ToString(list[0].sumqty);
                            _lstqty.Add(str_qty);
                            string str_cat = Convert.ToString(list[0].catnm);
                            _lstcat.Add(str_cat);
                        }
                    }
                    // All categories go into a single _responseChart, so _objpieChartDetail holds
                    // one entry when action 2 returned rows and none otherwise.
                    _objresponsechart.Qty = _lstqty;
                    _objresponsechart.CategoryName = _lstcat;
                    _objpieStoreChartDetail.Add(_objresponsechart);
                    _objresponsechart = new _responseChart();
                    _lstqty = new List<string>();
                    _lstcat = new List<string>();
                }
                // Both chart lists are attached only when every step succeeded; after an exception
                // these assignments are skipped.
                _objchartdetail._objChartDetail = _objStoreChartDetail;
                _objchartdetail._objpieChartDetail = _objpieStoreChartDetail;
            }
            catch (Exception exc)
            {
                // Logs the method name and exception message under the store panel label; the
                // caller sees only the generic message below.
                CommonMethods.ErrorLogEntryPanel("Store->_SellingChartDetail", "_SellingChartDetail()", exc.Message, "0", "", "Store Admin Panel");
                _objchartdetail.Status = "Failed";
                _objchartdetail.ErrorMsg = "Something went wrong, Please try again !!";
            }
            return _objchartdetail;
        }
        /// <summary>
        /// Confirms order id for the session's store in two stages. First it reads the order's
        /// delivery types; for a home delivery handled by the delivery service it creates the
        /// external delivery and returns Failed, with no status change, if that call fails. Then,
        /// inside a transaction on a new connection, it sets the status to "In Process", notifies
        /// the customer, writes an "Accepted" history entry and, for self pickup, saves a store
        /// notification. It commits at the end, or rolls back if an exception is thrown.
        /// </summary>
        public ReturnConformation _OrderConfimation(long id)
        {
            // This local helper hides the field of the same name within this method.
            MySqlHelper objDAL = new MySqlHelper();
            Allarel.BL.Doordash.ResponseDoordashCreateDelivery _objdata = new Allarel.BL.Doordash.ResponseDoordashCreateDelivery();
            Allarel.BL.Doordash.BL_DoorDashDetails ObjBL_DDash = new Allarel.BL.Doordash.BL_DoorDashDetails();
            string _ConStr = CommonMethods._ConStr;
            ReturnConformation result = new ReturnConformation();
            string amt = string.Empty;
            _objListParam = new List<MySqlParameter>();
            // Parameter names here have no @ prefix. The store and customer parameters use the
            // MySqlDbType constructor, so they carry only a type and no value.
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_orderno", id));
            _objListParam.Add(new MySqlParameter("_customerID", MySqlDbType.Decimal));
            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("DoorDash_Create_Delivery_Request", _objListParam.ToArray());
            // With no rows the delivery-type check is skipped and confirmation goes ahead.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                string orderdeliverytype = string.Empty;
                string deliverythroughtype = string.Empty;
                orderdeliverytype = Convert.ToString(_ds.Tables[0].Rows[0]["Order_Delivary_Type"]);
                deliverythroughtype = Convert.ToString(_ds.Tables[0].Rows[0]["Delivery_Through_Type"]);
                // Both strings must match exactly, including case; any other combination skips the
                // external delivery.
                if (orderdeliverytype == "HOME DELIVERY" && deliverythroughtype == "DOOR DASH DELIVERY")
                {
                    _objdata = ObjBL_DDash.CreateDorrDashDelivery(id.ToString());
                    // Returning here happens before any connection is opened, so nothing in the
                    // database has been changed yet.
                    if (_objdata.ourstatus == "Failed")
                    {
                        result.Status = "Failed";
                        result.ErrorMsg = _objdata.errorMessage;
                        return result;
                    }
                }
            }

            // The connection is opened before the try block, so an exception from Open reaches the
            // caller rather than the catch below.
            MySqlConnection con = new MySqlConnection(_ConStr);
            con.Open();
            MySqlTransaction mytransaction = null;
            mytransaction = con.BeginTransaction();
            try
            {
                // With no session StoreID the procedure receives 0.
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"].ToString());
                }
                MsgDetail _msgObj = new MsgDetail();
                string token = string.Empty;
                MySqlCommand con2 = new MySqlCommand("SP_Store_Change_OrderStatus", con);
                con2.CommandType = CommandType.StoredProcedure;
                con2.Parameters.AddWithValue("@_action", 1);
                con2.Parameters.AddWithValue("@_storeID", StoreID);
                con2.Parameters.AddWithValue("@_proccessstatus", "In Process");
                con2.Parameters.AddWithValue("@_OrderNo", id);
                con2.Parameters.AddWithValue("@_currentdate", string.Empty);
                MySqlDataAdapter da1 = new MySqlDataAdapter(con2);
                _ds = new DataSet();
                da1.Fill(_ds);
                // The status column of the first row decides the outcome; "0" means the procedure
                // did not change the order, and then only the failure message is set.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // Device_Token and DeviceType come from the status-change procedure's own
                        // result row.
                        token = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                        string deviceType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        result.Status = "Success";
                        result.ErrorMsg = "Order Confirmed Successfully !!";
                        _ds = new DataSet();
                        // The _query14 result replaces _ds. Total_Payment_Amount from it goes into
                        // the notification text, and Order_Delivary_Type is read from this same
                        // DataSet further down.
                        con2 = new MySqlCommand(StrQuery._query14(id.ToString()), con);
                        da1 = new MySqlDataAdapter(con2);
                        da1.Fill(_ds);
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            amt = Convert.ToString(_ds.Tables[0].Rows[0]["Total_Payment_Amount"]);
                        }
                        // Only an exact "ANDROID" uses SendNotification. Any other device type
                        // goes to the iOS sender, whose title carries the order number and amount
                        // while the message is a short fixed text, with Type set to "ORDER
                        // DETAILS".
                        if (deviceType == "ANDROID")
                        {
                            _msgObj.TokenID = token;
                            _msgObj.OrderNo = id.ToString();
                            _msgObj.Message = "Your Order #" + _msgObj.OrderNo + " Of Amount $" + amt + " Has Been Confirmed By Store.";
                            _msgObj.Title = "Order Get  Confirmed !!";
                            string _result = CommonMethods.SendNotification(_msgObj);
                        }
                        else
                        {
                            _msgObj.TokenID = token;
                            _msgObj.OrderNo = id.ToString();
                            _msgObj.Message = "Your Order Get Confirmed By Store !!";
                            _msgObj.Title = "Your Order #" + _msgObj.OrderNo + " Of Amount $" + amt + " Has Been Confirmed By Store.";
                            _msgObj.Type = "ORDER DETAILS";
                            CommonMethods.IosSendNotification(_msgObj);
                        }
                    }
                    else
                    {
                        result.Status = "Failed";
                        result.ErrorMsg = "Order Not Confrim...";
                    }

                    ///************ For History Details
                    con2 = new MySqlCommand("SP_App_Add_Order_History_Details", con);
                    // The history entry is written whenever the status was not "0". It records
                    // "Accepted" with delivery-boy ID 0 and an empty rejection reason.
                    con2.CommandType = CommandType.StoredProcedure;
                    con2.Parameters.AddWithValue("@_action", "1");
                    con2.Parameters.AddWithValue("@_orderNo", id.ToString());
                    con2.Parameters.AddWithValue("@_dlboyID", 0);
                    con2.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    con2.Parameters.AddWithValue("@_processStatus", "Accepted");
                    con2.Parameters.AddWithValue("@_storeID", StoreID);
                    con2.Parameters.AddWithValue("@_Descripation", "Order Has Been Confirmed");
                    con2.ExecuteNonQuery();
                    // At this point _ds holds the _query14 result, so the delivery type is taken
                    // from that query rather than from the status-change result.
                    string orderdeliverytype = Convert.ToString(_ds.Tables[0].Rows[0]["Order_Delivary_Type"]);
                    if (orderdeliverytype == "SELF PICKUP")
                    {
                        // Only self-pickup orders get this store notification (action 2,
                        // "Accepted").
                        con2 = new MySqlCommand("SP_App_SaveOrder_Notification", con);
                        con2.CommandType = CommandType.StoredProcedure;
                        con2.Parameters.AddWithValue("_ACTION", 2);
                        con2.Parameters.AddWithValue("_ORDERNO", id);
                        con2.Parameters.AddWithValue("_PROCESSSTATUS", "Accepted");
                        con2.Parameters.AddWithValue("_STOREID", StoreID);
                        con2.ExecuteNonQuery();
                    }
                }
                else
                {
                    result.Status = "Failed";
                    result.ErrorMsg = "This Order Could't Get Confirm, Please Try Again.";
                }
                // Command and DataSet are released before the commit. The connection is closed
                // here and again in finally; closing an already closed MySqlConnection has no
                // effect.
                con2.Dispose();
                _ds.Dispose();
                mytransaction.Commit();
                con.Close();
                return result;
            }
            catch (Exception)
            {
                // Any exception after the transaction began undoes its changes. The exception
                // detail is discarded and the caller gets a generic failure message.
                mytransaction.Rollback();
                result.Status = "Failed";
                result.ErrorMsg = "This Order Could't Get Confirm, Please Try Again.";
                return result;
            }
            finally
            {
                con.Close();
            }
        }
        
        /// <summary>
        /// Marks order id as "Delivered" for the session's store, stamping the current local time.
        /// When the procedure returns a row it saves history, looks up the customer's device,
        /// emails a delivered-order notice, sends a push notification and, for self pickup, saves a
        /// store notification. No row is reported as the order having been cancelled by the
        /// customer. Exceptions are logged and returned as a generic failure.
        /// </summary>
        public ReturnConformation _OrderCompletion(long id)
        {
            ReturnConformation result = new ReturnConformation();
            MsgDetail _msgObj = new MsgDetail();
            string _ConStr = CommonMethods._ConStr;
            // This connection is used only for the _query14 lookup and the self-pickup
            // notification; the other queries go through objDAL.
            MySqlConnection con = new MySqlConnection(_ConStr);
            con.Open();
            try
            {
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"].ToString());
                }
                string token = string.Empty;
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", id));
                // Local server time, formatted yyyy-MM-dd HH:mm:ss.
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now)));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                string _amt = string.Empty;
                // An empty result from the status change is the only case reported as "Cancelled
                // by Customer".
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    string CustomerID = Convert.ToString(_ds.Tables[0].Rows[0]["CustomerID"]);
                    SaveOrder _objcommondata = new SaveOrder();
                    // History is written through SaveOrder before the customer lookup, so it is
                    // recorded even when no device row is found.
                    _objcommondata.SaveOrderDetailsForHistory(id.ToString(), Convert.ToString(StoreID), "0", string.Empty, "Delivered", "Order Has Been Delivered");
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrQuery._query8(CustomerID));
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        token = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                        // _amt holds the DeviceType value here, and only this value is compared
                        // with "ANDROID" below.
                        _amt = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        result.Status = "Success";
                        result.ErrorMsg = "Order Completed Successfully.";
                        DelivaryBoy _obj = new DelivaryBoy();
                        DelivaryBoyclass _pqr = new DelivaryBoyclass();
                        _pqr.OrderNo = Convert.ToString(id);
                        _pqr.StoreID = Convert.ToString(StoreID);
                        // The delivered-order email is sent only when the customer row was found.
                        _obj.SendDeliveredOrderEmail(_pqr, "Order Complete From Store Dashboard");
                    }
                    else
                    {
                        result.Status = "Failed";
                        result.ErrorMsg = "Order Not Completed.";
                    }
                    // This runs whether or not the customer row was found. With no row, token and
                    // _amt are both empty, so the iOS sender is called with an empty token.
                    if (_amt == "ANDROID")
                    {
                        _msgObj.Title = "Order Complete";
                        _msgObj.Message = "You Have Picked Up Your Order #" + id.ToString() + " From Store & Is Completed Successfully";
                        _msgObj.TokenID = token;
                        _msgObj.OrderNo = id.ToString();
                        string _result = CommonMethods.SendNotification(_msgObj);
                    }
                    else
                    {
                        _msgObj.Title = "Order Complete";
                        _msgObj.Message = "You Have Picked Up Your Order #" + id.ToString() + " From Store & Is Completed Successfully";
                        _msgObj.TokenID = token;
                        _msgObj.OrderNo = id.ToString();
                        CommonMethods.IosSendNotification(_msgObj);
                    }
                    _ds = new DataSet();

                    MySqlCommand com = new MySqlCommand(StrQuery._query14(id.ToString()), con);
                    MySqlDataAdapter da = new MySqlDataAdapter(com);
                    da.Fill(_ds);
                    // The first row of _query14 must exist here; an empty result throws and ends
                    // in the catch block.
                    string Odeltype = Convert.ToString(_ds.Tables[0].Rows[0]["Order_Delivary_Type"]);
                    if (Odeltype == "SELF PICKUP")
                    {
                        // Self-pickup orders get a store notification with action 2 and status
                        // "Delivered".
                        com = new MySqlCommand("SP_App_SaveOrder_Notification", con);
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.AddWithValue("_ACTION", 2);
                        com.Parameters.AddWithValue("_ORDERNO", id);
                        com.Parameters.AddWithValue("_PROCESSSTATUS", "Delivered");
                        com.Parameters.AddWithValue("_STOREID", StoreID);
                        com.ExecuteNonQuery();
                    }
                    con.Close();
                }
                else
                {
                    result.Status = "Failed";
                    result.ErrorMsg = "This Order Is Cancelled by Customer !!";
                }
                return result;
            }
            catch (Exception exc)
            {
                CommonMethods.ErrorLogEntryPanel("Store->_OrderCompletion", "_OrderCompletion()", exc.Message, "0", "", "Store Admin Panel");
                result.Status = "Failed";
                result.ErrorMsg = "Something went wrong, Please try again !!";
                return result;
            }
            finally
            {
                con.Close();
            }
        }
        
        /// <summary>
        /// Completes order id with a direct UPDATE that sets IsPayment_Completed to 1, OrderStatus
        /// to 3, ProcessStatus to "Delivered" and the delivered time. It then looks up the order
        /// joined with its customer for the session's store, saves history and sends a push
        /// notification for each row. The result depends only on the UPDATE's affected-row count,
        /// not on the lookup.
        /// </summary>
        public ReturnConformation _OrderCompletionOLD(long id)
        {
            ReturnConformation result = new ReturnConformation();
            MsgDetail _msgObj = new MsgDetail();
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"].ToString());
            }
            // The UPDATE filters on OrderNo alone, while the follow-up lookup also filters on
            // StoreID.
            string updatequery = "update tbl_order_master set  IsPayment_Completed  = 1,  OrderStatus=3, ProcessStatus = 'Delivered', OrderDeliveredDateTime = '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now) + "' where OrderNo=" + Convert.ToInt64(id).ToString();
            // Number of rows the UPDATE affected; it decides Success or Failed at the end.
            int data = objDAL.ExecuteNonQuery_IUD(updatequery);
            // Convert.ToInt32 on the session StoreID throws OverflowException if the value falls
            // outside the Int32 range.
            string deviceToken = "select *,cust.CustomerID,cust.Device_Token from  tbl_order_master as order1 inner join tbl_customer_master as cust on order1.CustomerID=cust.CustomerID  where order1.OrderNo=" + Convert.ToInt64(id) + " and order1.StoreID=" + Convert.ToInt32(StoreID);
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(deviceToken);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // One history entry and one notification are produced for each row returned.
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    string token = string.Empty;
                    SaveOrder _saveorder = new SaveOrder();
                    _saveorder.SaveOrderDetailsForHistory(id.ToString(), StoreID.ToString(), "0", string.Empty, "Delivered", "Order Has Been Delivered");
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 1));
                    _objListParam.Add(new MySqlParameter("@_CustID", Convert.ToString(dr["CustomerID"])));
                    _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                    // The delivery-boy and order-number parameters carry only a type, no value;
                    // only the customer and store are passed.
                    _objListParam.Add(new MySqlParameter("@_delboyID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                    DataSet _ds1 = new DataSet();
                    _ds1 = objDAL.SP_DataSet_return("SP_App_Change_OrderStatus", _objListParam.ToArray());
                    if (_ds1.Tables[0].Rows.Count > 0)
                    {
                        token = Convert.ToString(_ds1.Tables[0].Rows[0]["Device_Token"]);
                    }
                    _msgObj.Title = "About Order Delivery";
                    _msgObj.Message = "Your Order Is Delivered Successfully ";
                    _msgObj.TokenID = token;
                    _msgObj.OrderNo = id.ToString();
                    // Every device type goes through SendNotification here; there is no iOS
                    // branch.
                    string _result = CommonMethods.SendNotification(_msgObj);
                }
            }
            // At least one updated row means Success, even if the lookup found no rows and no
            // notification was sent.
            if (data > 0)
            {
                result.Status = "Success";
                result.ErrorMsg = "Oder Confirm Successfully...";
            }
            else
            {
                result.Status = "Failed";
                result.ErrorMsg = "Order Not Confirm...";
            }
            return result;
        }
        /// <summary>
        /// Loads one order's customer, totals and shipping details by joining the customer, order
        /// master and order detail tables. Each detail row repeats the master columns, so only the
        /// first row is read, and Quantity comes from that first detail line alone. It returns the
        /// shared _objTemp, unchanged when no row matches.
        /// </summary>
        public _StoreOrderDetails getStoreOrderDetails(long id)
        {
            _query = "select _tblcustomer.CustomerID CustomerId," +
                           "_tblcustomer.First_Name CustomerName," +
                           "_tblcustomer.Phone CustomerPhone," +
                           "_tblcustomer.Email CustomerEmail," +
                           "_tblOrderdetail.Qty Quantity," +
                           "_tblOrdermaster.Total_Unit_Price UnitPrice," +
                           "_tblOrdermaster.Total_Tax_Amount TaxAmt," +
                           "_tblOrdermaster.Total_Deposit_Amount DepositAmt," +
                           "_tblOrdermaster.Total_Delivery_Charge DeliveryChrg," +
                           "_tblOrdermaster.Total_Discount_Amount Discount," +
                           "_tblOrdermaster.Total_Payment_Amount TotalAmount," +
                           "_tblOrdermaster.Shipping_Address1 ShippingAddress1," +
                           "_tblOrdermaster.Shipping_Address2 ShippingAddress2," +
                           "_tblOrdermaster.Shipping_State ShippingState," +
                           "_tblOrdermaster.Shipping_City ShippingCity," +
                           "_tblOrdermaster.Shipping_Zip ShippingZip," +
                           "_tblOrdermaster.OrderNo OrderNo " +
                           "from tbl_customer_master as _tblcustomer," +
                           "tbl_order_master as _tblOrdermaster,tbl_order_detail as _tblOrderdetail " +
                           "where  _tblcustomer.CustomerID = _tblOrdermaster.CustomerID " +
                           "and  _tblOrdermaster.OrderNo = _tblOrderdetail.OrderNo " +
                           "and   _tblOrdermaster.OrderNo =" + id.ToString(); 
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = _ds.Tables[0].Rows[0];
                if (dr != null)
                {
                    // The customer fields are gathered in their own object and attached to the
                    // order as _objCustomerdetails.
                    StoreCustomerDetails _objcusomterdetail = new StoreCustomerDetails();
                    _objTemp.OrderNo = Convert.ToString(dr["OrderNo"]);
                    _objTemp.ShippingAddress1 = Convert.ToString(dr["ShippingAddress1"]);
                    _objTemp.ShippingAddress2 = Convert.ToString(dr["ShippingAddress2"]);
                    _objTemp.ShippingCity = Convert.ToString(dr["ShippingCity"]);
                    _objTemp.ShippingState = Convert.ToString(dr["ShippingState"]);
                    _objTemp.Shippingzip = Convert.ToString(dr["ShippingZip"]);
                    _objTemp.Quantity = Convert.ToString(dr["Quantity"]);
                    _objTemp.UnitPrice = Convert.ToString(dr["UnitPrice"]);
                    _objTemp.TaxAmount = Convert.ToString(dr["TaxAmt"]);
                    _objTemp.DepositAmount = Convert.ToString(dr["DepositAmt"]);
                    _objTemp.DeliveryChrg = Convert.ToString(dr["DeliveryChrg"]);
                    _objTemp.Discount = Convert.ToString(dr["Discount"]);
                    _objTemp.ItemTotalAmount = Convert.ToString(dr["TotalAmount"]);
                    _objcusomterdetail.CustomerID = Convert.ToString(dr["CustomerId"]);
                    _objcusomterdetail.FirstName = Convert.ToString(dr["CustomerName"]);
                    _objcusomterdetail.PhoneNo = Convert.ToString(dr["CustomerPhone"]);
                    _objcusomterdetail.Email = Convert.ToString(dr["CustomerEmail"]);
                    _objTemp._objCustomerdetails = _objcusomterdetail;
                    // GetOrderDetailsData overwrites _query and _ds, which is fine because every
                    // field of dr has already been read.
                    _objTemp._objItemdetails = GetOrderDetailsData(Convert.ToInt64(dr["OrderNo"]));
                }
            }
            return _objTemp;
        }
        /// <summary>
        /// Calls SP_Store_Change_OrderStatus with action 6 for the session's store. It returns "1"
        /// when SP_Responce_return gives a positive count and "0" otherwise, or on any exception,
        /// which is logged.
        /// </summary>
        public string ReadNotification()
        {
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"].ToString());
            }
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 6));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                // The order number carries only a type and no value; the empty strings fill the
                // status and date parameters.
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));
                int result = objDAL.SP_Responce_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                if (result > 0) { return "1"; } else { return "0"; }
            }
            catch (Exception exc)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", exc.Message, "0", "", "Store Admin Panel");
                return "0";
            }
            finally
            {
            }
        }
        /// <summary>
        /// Lists the products in order _orderNumber by matching order-detail UPC codes to products.
        /// Category uses an inner join, so products without a matching category are left out. Brand
        /// uses a left join, so a missing brand gives an empty BrandName through Convert.ToString
        /// of DBNull.
        /// </summary>
        public List<ItemDetails> GetOrderDetailsData(Int64? _orderNumber)
        {
            List<ItemDetails> ItemsData = new List<ItemDetails>();
            ItemDetails _Items = new ItemDetails();
            _query = "select PDM.ProductID ItemNo, PDM.Product_Name ItemName," +
                        "OD.UpcCode UPC_No, bm.BrandName BrandName,cm.Category_Name CatagoryName  from tbl_order_detail as OD " +
                        " inner join tbl_product_master as PDM  " +
                        " on PDM.Upc_Code = OD.UpcCode " +
                        " inner join tbl_category_master as cm on cm.CategoryID=PDM.CategoryID left join tbl_brand_masterr as bm on bm.BrandID=PDM.BrandID where OD.OrderNo =" + _orderNumber;
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // A new ItemDetails for each row keeps list entries distinct; an order with no
                    // matching lines returns an empty list.
                    _Items = new ItemDetails();
                    _Items.ItemID = Convert.ToString(dr["ItemNo"]);
                    _Items.Item_Name = Convert.ToString(dr["ItemName"]);
                    _Items.UPC = Convert.ToString(dr["UPC_No"]);
                    _Items.Category_Name = Convert.ToString(dr["CatagoryName"]);
                    _Items.Brand_Name = Convert.ToString(dr["BrandName"]);
                    ItemsData.Add(_Items);
                }
            }
            return ItemsData;
        }
    }
}
