/*
 * Builds store reports. Each method turns request filters into stored-procedure parameters, runs
 * one procedure per report through a helper object, and converts each row of the first result
 * table into a typed report object whose values are mostly strings. Most methods read the store id
 * from the web session, format the date range as text, and pick an action code or status literal
 * from string or integer selectors before the call. The parameter list and DataSet are instance
 * fields, but every method replaces both before use, so they act as per-call scratch and carry no
 * data from one call to the next. Two methods wrap their list in a result object with status text;
 * the rest return a bare list that is empty, not null, when no rows come back.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// Holds one helper instance plus scratch fields. No report method depends on another having
    /// run first, so callers can create an instance and call the methods in any order.
    /// </summary>
    public class ReportDetail
    {
        /// <summary>
        /// Helper used by every report method: each call passes a procedure name and a parameter
        /// array to SP_DataSet_return and reads the first table of the returned DataSet.
        /// </summary>
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Rebuilt as a new list at the start of each report's parameter setup, so parameters from
        /// an earlier report never reach the next procedure call.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Overwritten with the result of each procedure call; every method reads Tables[0]
        /// directly, so the helper's result must hold at least one table.
        /// </summary>
        private DataSet _ds = new DataSet();

        /// <summary>
        /// Order history for the session's store over a date range. _processstatusid chooses the
        /// orders: "1" gives delivered home deliveries, "2" cancelled orders, "4" delivered
        /// self-pickups, and any other value (including "3", empty or null) the "Not Accept" set.
        /// Rows become ReportOrderHostory objects with currency-formatted totals.
        /// </summary>
        public List<ReportOrderHostory> GetOrderHGistoryData(DateTime _frmdate, DateTime _todate, string _processstatusid)
        {
            List<ReportOrderHostory> ListObjs = new List<ReportOrderHostory>();
            ReportOrderHostory _objreportHistory = new ReportOrderHostory();
            long _storeid = 0;
            // A missing StoreID session entry leaves the id at 0 rather than failing; a session
            // value that Convert.ToInt64 cannot parse throws FormatException here.
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_storeID", _storeid));
            // Each branch adds the same three parameters (action code, status literal, delivery
            // type), so the procedure always gets a full set. For example, "4" sends action 3,
            // "Delivered" and "SELF PICKUP", while "2" sends action 1, "Cancelled" and an empty
            // delivery type.
            if (_processstatusid == "1")
            {
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_processstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@DeliveryType", "HOME DELIVERY"));
            }
            else if (_processstatusid == "2")
            {
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_processstatus", "Cancelled"));
                _objListParam.Add(new MySqlParameter("@DeliveryType", string.Empty));
            }
            else if (_processstatusid == "4")
            {
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_processstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@DeliveryType", "SELF PICKUP"));
            }
            else
            {
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_processstatus", "Not Accept"));
                _objListParam.Add(new MySqlParameter("@DeliveryType", string.Empty));
            }
            // This constructor overload takes a MySqlDbType, so the parameter is declared as
            // decimal with no value assigned; no delivery person id is sent here, unlike in
            // GetOrderHGistoryDataDelBoyWise.
            _objListParam.Add(new MySqlParameter("@_delboyid", MySqlDbType.Decimal));
            // In a .NET custom format string, "/" stands for the current culture's date separator,
            // so the text sent is year, month and day joined by that separator, not necessarily by
            // slashes.
            _objListParam.Add(new MySqlParameter("@_frmdate", string.Format("{0:yyyy/MM/dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy/MM/dd}", _todate)));

            _ds = new DataSet();
            // ToArray copies the list into a new array, so the call receives a fixed snapshot of
            // the parameters built above.
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_Report_Order_History", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreportHistory = new ReportOrderHostory();
                    // Read once per row because two later fields depend on it: the status text and
                    // which name columns are used.
                    var delverythroughtype = Convert.ToString(dr["Delivery_Through_Type"]);
                    _objreportHistory.OrderDate = Convert.ToString(dr["order_Date"]);
                    _objreportHistory.OrderNo = Convert.ToString(dr["OrderNo"]);

                    // A row whose Delivery_Through_Type equals this exact literal gets " - Dasher"
                    // appended to its status. The comparison is ordinal and case-sensitive, so any
                    // other spelling falls through to the plain status.
                    if (delverythroughtype == "DOOR DASH DELIVERY")
                    {
                        _objreportHistory.OrderStatus = Convert.ToString(dr["ProcessStatus"]) + " - Dasher";
                    }
                    else
                    {
                        _objreportHistory.OrderStatus = Convert.ToString(dr["ProcessStatus"]);
                    }

                    _objreportHistory.DeliveryMethod = Convert.ToString(dr["Order_Delivary_Type"]);

                    // The same literal also switches the name source: matching rows join
                    // first_name and last_name with a space, and other rows use FirstName alone.
                    // Each branch reads only its own columns, so an absent column fails only on
                    // rows that take that branch.
                    if (delverythroughtype == "DOOR DASH DELIVERY")
                    {
                        _objreportHistory.DelivaryBoyname = Convert.ToString(dr["first_name"]) + " " + Convert.ToString(dr["last_name"]);
                    }
                    else
                    {
                        _objreportHistory.DelivaryBoyname = Convert.ToString(dr["FirstName"]);
                    }
                    
                    // The "C" format applies current-culture currency formatting to numeric column
                    // values, so 12.5 becomes "$12.50" under en-US; a DBNull value is not
                    // formattable and yields an empty string.
                    _objreportHistory.TotalAmout = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                    _objreportHistory.TotalGiftCardRedeem = string.Format("{0:C}", dr["Total_GiftCard_Reddem_value"]);
                    ListObjs.Add(_objreportHistory);
                }
            }
            else
            {
                // Resets the result to an empty list, so callers get an empty list, never null,
                // when the procedure returns no rows.
                ListObjs = new List<ReportOrderHostory>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Delivered orders for one delivery person (_delboyid) in the session's store, using
        /// action 2 of the same procedure as GetOrderHGistoryData. Fewer fields are filled here:
        /// there is no delivery method or gift-card amount, and the name always joins FirstName and
        /// LastName.
        /// </summary>
        public List<ReportOrderHostory> GetOrderHGistoryDataDelBoyWise(DateTime _frmdate, DateTime _todate, string _delboyid)
        {
            List<ReportOrderHostory> ListObjs = new List<ReportOrderHostory>();
            ReportOrderHostory _objreportHistory = new ReportOrderHostory();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 2));
            _objListParam.Add(new MySqlParameter("@_storeID", _storeid));
            _objListParam.Add(new MySqlParameter("@_processstatus", "Delivered"));
            _objListParam.Add(new MySqlParameter("@_delboyid", _delboyid));
            // In a .NET custom format string, ":" stands for the current culture's time separator,
            // so under en-US or the invariant culture the procedure receives year, month and day
            // joined by colons.
            _objListParam.Add(new MySqlParameter("@_frmdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));
            // Sends the same seven parameter names as GetOrderHGistoryData, with an empty delivery
            // type and a real delivery person id in place of the untyped null one.
            _objListParam.Add(new MySqlParameter("@DeliveryType", string.Empty));


            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_Report_Order_History", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreportHistory = new ReportOrderHostory();
                    _objreportHistory.OrderDate = Convert.ToString(dr["order_Date"]);
                    _objreportHistory.OrderNo = Convert.ToString(dr["OrderNo"]);
                    _objreportHistory.OrderStatus = Convert.ToString(dr["ProcessStatus"]);
                    // The two names are joined with a single space, so a row where both name
                    // columns are null gives " " rather than an empty string.
                    _objreportHistory.DelivaryBoyname = Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"]);
                    _objreportHistory.TotalAmout = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                    ListObjs.Add(_objreportHistory);
                }
            }
            else
            {
                ListObjs = new List<ReportOrderHostory>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Sales rows filtered by category and brand ids, where "0" means no filter on that id. The
        /// action code is chosen from which ids are set, and the date range and both ids are sent
        /// in every case.
        /// </summary>
        public List<ReportCategoryBrandSizeWise> ReportSalesCategoryWise(DateTime _frmdate, DateTime _todate, string _catid, string _brandid)
        {
            List<ReportCategoryBrandSizeWise> ListObjs = new List<ReportCategoryBrandSizeWise>();
            ReportCategoryBrandSizeWise _objreportHistory = new ReportCategoryBrandSizeWise();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            // Traced: category "0" with brand "0" gives action 1; category "5" with brand "0"
            // gives action 2; category "0" with brand "7", or both ids set, gives action 3. A null
            // id is not "0", so it counts as set.
            if (_catid == "0" && _brandid == "0")
            {
                _objListParam.Add(new MySqlParameter("@_action", 1));
            }
            else if (_catid != "0" && _brandid == "0")
            {
                _objListParam.Add(new MySqlParameter("@_action", 2));
            }
            else
            {
                _objListParam.Add(new MySqlParameter("@_action", 3));
            }           
            _objListParam.Add(new MySqlParameter("@_storeid", _storeid));          
            _objListParam.Add(new MySqlParameter("@_catid", _catid));
            _objListParam.Add(new MySqlParameter("@_brandid", _brandid));
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));


            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Category_Wise", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreportHistory = new ReportCategoryBrandSizeWise();
                    _objreportHistory.OrderDate = Convert.ToString(dr["Order_Date"]);
                    _objreportHistory.CategoryName = Convert.ToString(dr["Category_Name"]);
                    _objreportHistory.BrandName = Convert.ToString(dr["BrandName"]);
                    // Quantity and sales price are copied as raw text, while the money columns
                    // below are currency-formatted, so SalesPrice shows no currency symbol.
                    _objreportHistory.TotalQty = Convert.ToString(dr["totalqty"]);
                    _objreportHistory.SalesPrice = Convert.ToString(dr["SalesPrice"]);
                    _objreportHistory.Discount = string.Format("{0:C}", dr["Discount"]);
                    _objreportHistory.Deposite = string.Format("{0:C}", dr["Deposite"]);
                    _objreportHistory.TotalTax = string.Format("{0:C}", dr["tax"]);
                    _objreportHistory.TotalAmount = string.Format("{0:C}", dr["TotalAmount"]);
                    ListObjs.Add(_objreportHistory);
                }
            }
            else
            {
                ListObjs = new List<ReportCategoryBrandSizeWise>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Same row shape as ReportSalesCategoryWise, but read from the brand procedure. Brand "0"
        /// selects action 1; any other value, null included, selects action 2.
        /// </summary>
        public List<ReportCategoryBrandSizeWise> ReportSalesBrandWise(DateTime _frmdate, DateTime _todate, string _brandid)
        {
            List<ReportCategoryBrandSizeWise> ListObjs = new List<ReportCategoryBrandSizeWise>();
            ReportCategoryBrandSizeWise _objreportHistory = new ReportCategoryBrandSizeWise();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            if (_brandid == "0")
            {
                _objListParam.Add(new MySqlParameter("@_action", 1));
            }
            else
            {
                _objListParam.Add(new MySqlParameter("@_action", 2));
            }           
            _objListParam.Add(new MySqlParameter("@_storeid", _storeid));
            _objListParam.Add(new MySqlParameter("@_brandid", _brandid));
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));


            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Brand_Wise", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreportHistory = new ReportCategoryBrandSizeWise();
                    _objreportHistory.OrderDate = Convert.ToString(dr["Order_Date"]);
                    _objreportHistory.CategoryName = Convert.ToString(dr["Category_Name"]);
                    _objreportHistory.BrandName = Convert.ToString(dr["BrandName"]);
                    _objreportHistory.TotalQty = Convert.ToString(dr["totalqty"]);
                    _objreportHistory.SalesPrice = Convert.ToString(dr["SalesPrice"]);
                    _objreportHistory.Discount = string.Format("{0:C}", dr["Discount"]);
                    _objreportHistory.Deposite = string.Format("{0:C}", dr["Deposite"]);
                    _objreportHistory.TotalTax = string.Format("{0:C}", dr["tax"]);
                    _objreportHistory.TotalAmount = string.Format("{0:C}", dr["TotalAmount"]);
                    ListObjs.Add(_objreportHistory);
                }
            }
            else
            {
                ListObjs = new List<ReportCategoryBrandSizeWise>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Size-wise sales for the session's store. There is no selector: only the store id and
        /// date range are sent, and each row also fills Size from the "size" column.
        /// </summary>
        public List<ReportCategoryBrandSizeWise> ReportSalesSizeWise(DateTime _frmdate, DateTime _todate)
        {
            List<ReportCategoryBrandSizeWise> ListObjs = new List<ReportCategoryBrandSizeWise>();
            ReportCategoryBrandSizeWise _objreportHistory = new ReportCategoryBrandSizeWise();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_storeid", _storeid));
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));


            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Size_Wise", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreportHistory = new ReportCategoryBrandSizeWise();
                    _objreportHistory.OrderDate = Convert.ToString(dr["Order_Date"]);
                    _objreportHistory.CategoryName = Convert.ToString(dr["Category_Name"]);
                    _objreportHistory.BrandName = Convert.ToString(dr["BrandName"]);
                    _objreportHistory.TotalQty = Convert.ToString(dr["totalqty"]);
                    _objreportHistory.SalesPrice = Convert.ToString(dr["SalesPrice"]);
                    _objreportHistory.Discount = string.Format("{0:C}", dr["Discount"]);
                    _objreportHistory.Deposite = string.Format("{0:C}", dr["Deposite"]);
                    _objreportHistory.TotalTax = string.Format("{0:C}", dr["tax"]);
                    _objreportHistory.TotalAmount = string.Format("{0:C}", dr["TotalAmount"]);
                    _objreportHistory.Size = Convert.ToString(dr["size"]);
                    ListObjs.Add(_objreportHistory);
                }
            }
            else
            {
                ListObjs = new List<ReportCategoryBrandSizeWise>();
            }
            return ListObjs;
        }
        /// <summary>
        /// id picks the source: 1 reads coupon redemptions, 2 reads offer redemptions from a
        /// different procedure, and any other id skips the database and returns an empty list. Both
        /// sources fill the same ReturnCouponReddemDetails fields.
        /// </summary>
        public List<ReturnCouponReddemDetails> ReportGetCouponRedeemDetails(DateTime _frmdate, DateTime _todate, int id)
        {
            List<ReturnCouponReddemDetails> ListObjs = new List<ReturnCouponReddemDetails>();
            ReturnCouponReddemDetails _objreport = new ReturnCouponReddemDetails();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            if (id == 1)
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeid", _storeid));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));


                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Coupon_Redeem_Details", _objListParam.ToArray());
                // There is no else branch here: with zero rows, the list created at the top is
                // returned unchanged, so the result is still an empty list.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreport = new ReturnCouponReddemDetails();
                        _objreport.OrderDate = Convert.ToString(dr["order_Date"]);
                        _objreport.OrderNo = Convert.ToString(dr["OrderNo"]);
                        _objreport.TotalUnitprice = string.Format("{0:C}", dr["Total_Unit_Price"]);
                        // The redeemed amount is copied as raw text, unlike the currency-formatted
                        // totals around it.
                        _objreport.CouponReddemValue = Convert.ToString(dr["Total_Coupon_Discount"]);
                        _objreport.TotalAmount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                        _objreport.TotalTaxAmout = string.Format("{0:C}", dr["Total_Tax_Amount"]);
                        ListObjs.Add(_objreport);
                    }
                }
            }
            else if (id == 2)
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeid", _storeid));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Offer_Redeem_Details", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreport = new ReturnCouponReddemDetails();
                        _objreport.OrderDate = Convert.ToString(dr["order_Date"]);
                        _objreport.OrderNo = Convert.ToString(dr["OrderNo"]);
                        _objreport.TotalUnitprice = string.Format("{0:C}", dr["Total_Unit_Price"]);
                        // The offer procedure names its redeemed amount OfferAmountTotal; it goes
                        // into the same CouponReddemValue field, so callers read both sources the
                        // same way.
                        _objreport.CouponReddemValue = Convert.ToString(dr["OfferAmountTotal"]);
                        _objreport.TotalAmount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                        _objreport.TotalTaxAmout = string.Format("{0:C}", dr["Total_Tax_Amount"]);
                        ListObjs.Add(_objreport);
                    }
                }
            }
            else
            {
                ListObjs = new List<ReturnCouponReddemDetails>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Lists stock rows for the store id the caller passes in; this method does not read the
        /// session. Product name, code, size and quantity are all copied as text.
        /// </summary>
        public List<ReportLowStockItems> ReportLowStockItems(long _StoreID)
        {
            ReportLowStockItems _objrpt = new ReportLowStockItems();
            List<ReportLowStockItems> ListObjs = new List<ReportLowStockItems>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeid", _StoreID));
            _ds = new DataSet();

            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_LowStockItems_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objrpt = new ReportLowStockItems();
                    _objrpt.ProductName = Convert.ToString(dr["Product_Name"]);
                    _objrpt.UpcCode = Convert.ToString(dr["Upc_Code"]);
                    _objrpt.Size = Convert.ToString(dr["Size"]);
                    _objrpt.ItemQty = Convert.ToString(dr["Item_Qty"]);
                    ListObjs.Add(_objrpt);
                }
            }
            else
            {
                ListObjs = new List<ReportLowStockItems>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Rejected orders for the session's store in a date range, returned inside a wrapper. The
        /// status is "Success" when rows exist and "Failed" when none do, and _objreturn holds a
        /// list in both cases, empty on failure.
        /// </summary>
        public ReturnReportOrderRejectDoordsh Repororderrejectdoordash(DateTime _frmdate, DateTime _todate)
        {
            ReturnReportOrderRejectDoordsh ret = new ReturnReportOrderRejectDoordsh();
            ReportOrderRejectDoorDsh _objrpt = new ReportOrderRejectDoorDsh();
            List<ReportOrderRejectDoorDsh> ListObjs = new List<ReportOrderRejectDoorDsh>();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_Storeid", _storeid));
            _objListParam.Add(new MySqlParameter("@_FromDate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_ToDate", string.Format("{0:yyyy:MM:dd}", _todate)));
            _ds = new DataSet();

            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Order_Reject_DoorDash", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objrpt = new ReportOrderRejectDoorDsh();
                    _objrpt.OrderDate = Convert.ToString(dr["Order_Date"]);
                    _objrpt.OrderNo = Convert.ToString(dr["OrderNo"]);
                    _objrpt.OrderStatus = Convert.ToString(dr["ProcessStatus"]);
                    _objrpt.DeliveryMethod = Convert.ToString(dr["Order_Delivary_Type"]);
                    // The total is copied as raw text, not currency-formatted as in the history
                    // reports.
                    _objrpt.TotalAmount = Convert.ToString(dr["Total_Payment_Amount"]);
                    ListObjs.Add(_objrpt);
                }
                ret.status = "Success";
                ret.errorMessage = "Record Get Successfully !!";
                ret._objreturn = ListObjs;
            }
            else
            {
                // "Failed" here means only that no rows matched; exceptions thrown by the
                // procedure call are not caught in this method and reach the caller.
                ret.status = "Failed";
                ret.errorMessage = "Record Not Get Successfully !!";
                ret._objreturn = ListObjs;
            }
            return ret;
        }
        /// <summary>
        /// Per-product sales for the session's store over the date range. Only the unit price is
        /// currency-formatted; the names, size and sold quantity are copied as text.
        /// </summary>
        public List<ReportProductSalesDetails> ReportProductSaleDetail(DateTime _frmdate, DateTime _todate)
        {
            List<ReportProductSalesDetails> ListObjs = new List<ReportProductSalesDetails>();
            ReportProductSalesDetails _objreport = new ReportProductSalesDetails();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }             
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_storeid", _storeid));
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));


            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Product_Sales_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreport = new ReportProductSalesDetails();
                    _objreport.BrandName = Convert.ToString(dr["BrandName"]);
                    _objreport.Category = Convert.ToString(dr["category_name"]);
                    _objreport.ItemName = Convert.ToString(dr["Product_Name"]);
                    _objreport.Price = string.Format("{0:C}", dr["UnitPrice"]);
                    _objreport.Size = Convert.ToString(dr["size"]);
                    _objreport.SoldQty = Convert.ToString(dr["qty"]);
                    ListObjs.Add(_objreport);
                }
            }
            else
            {
                ListObjs = new List<ReportProductSalesDetails>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Orders rejected by a given delivery person in the session's store. Each row carries the
        /// date, order number, currency total, joined name and total quantity.
        /// </summary>
        public List<ReportDeliveryBoyReject> ReportDeliveryBoyRejectDetails(DateTime _frmdate, DateTime _todate, string _delboyid)
        {
            List<ReportDeliveryBoyReject> ListObjs = new List<ReportDeliveryBoyReject>();
            ReportDeliveryBoyReject _objreport = new ReportDeliveryBoyReject();

            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            // The store id is narrowed to int before sending; Convert.ToInt32 throws
            // OverflowException for an id above Int32.MaxValue.
            _objListParam.Add(new MySqlParameter("@_storeid", Convert.ToInt32(_storeid)));
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));
            _objListParam.Add(new MySqlParameter("@_delboyid", _delboyid));

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Delivery_Boy_Rejected_Order_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreport = new ReportDeliveryBoyReject();
                    // Converted to DateTime and back to text in the current culture's general
                    // format. A DBNull or unparsable Date value throws here, instead of giving an
                    // empty string as the Convert.ToString columns do.
                    _objreport.OrderDate = Convert.ToDateTime(dr["Date"]).ToString();
                    _objreport.OrderNo = Convert.ToString(dr["OrderNo"]);
                    _objreport.TotalAmount = string.Format("{0:C}", dr["totalamount"]);
                    _objreport.DeliveryBoy = Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"]);
                    _objreport.TotalQty = Convert.ToString(dr["totalqty"]);
                    ListObjs.Add(_objreport);
                }
            }
            else
            {
                ListObjs = new List<ReportDeliveryBoyReject>();
            }
            return ListObjs;
        }
        /// <summary>
        /// Per-order payment breakdown for the session's store, filtered to cash or card. Returns a
        /// wrapper with "Success" and the list when rows exist, otherwise "Failed" with an empty
        /// list.
        /// </summary>
        public ReturnReportPaymentDetails ReportPaymentDetails(DateTime _frmdate, DateTime _todate, string _paymenttype)
        {
            List<ReportPaymentDetails> _listobjs = new List<ReportPaymentDetails>();
            ReportPaymentDetails _objreport = new ReportPaymentDetails();
            ReturnReportPaymentDetails _return = new ReturnReportPaymentDetails();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_storeID", _storeid));
            // Only "1" selects CASH; every other value, including null or empty, sends CARD.
            if (_paymenttype == "1")
            {
                _objListParam.Add(new MySqlParameter("@_paymentCard", "CASH"));
            }
            else
            {
                _objListParam.Add(new MySqlParameter("@_paymentCard", "CARD"));
            }
            _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Report_Payment_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objreport = new ReportPaymentDetails();
                    // The date is parsed and then reformatted as month, day and year, with "/"
                    // taken as the current culture's date separator; a DBNull order_date throws
                    // InvalidCastException.
                    _objreport.OrderDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["order_date"]));
                    _objreport.OrderNo = Convert.ToString(dr["orderno"]);
                    _objreport.TotalCouponDiscount = string.Format("{0:C}", dr["Total_Coupon_Discount"]);
                    _objreport.TotalDeliveryCharge = string.Format("{0:C}", dr["Total_Delivery_Charge"]);
                    _objreport.TotalDepositAmount = string.Format("{0:C}", dr["Deposite"]);
                    _objreport.TotalDiscountAmount = string.Format("{0:C}", dr["Total_Discount_Amount"]);
                    _objreport.TotalPaymentAmount = string.Format("{0:C}", dr["totalpayment"]);
                    _objreport.TotalTaxAmount = string.Format("{0:C}", dr["tax"]);
                    _objreport.TotalUnitPrice = string.Format("{0:C}", dr["Total_Unit_Price"]);
                    _objreport.tipamount = string.Format("{0:C}", dr["tipamount"]);
                    _objreport.TotalGiftCardAmt = string.Format("{0:C}", dr["totalgiftcard"]);
                    _objreport.TotalOfferAmt = string.Format("{0:C}", dr["totalofferaamount"]);
                    // ExtraCharge is filled from the Self_Pickup_Charge column, so both names
                    // refer to the same currency-formatted value.
                    _objreport.ExtraCharge = string.Format("{0:C}", dr["Self_Pickup_Charge"]);
                    _listobjs.Add(_objreport);
                }
                _return.status = "Success";
                _return.errorMessage = "Record Get SuccessFully !!";
                _return._objReturn = _listobjs;
            }
            else
            {
                _listobjs = new List<ReportPaymentDetails>();
                _return.status = "Failed";
                _return.errorMessage = "Record Not Get Successfully !!";
                _return._objReturn = _listobjs;
            }
            return _return;
        }
    }
}
