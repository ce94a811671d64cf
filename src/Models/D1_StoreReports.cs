/*
 * Builds store sales reports by calling the SP_StoreGetReport stored procedure with an action code
 * from 1 to 5 and turning the returned rows into _StoreProductSelesReport objects. Each public
 * method reads the store id from the web session, formats any date bounds, fills the same seven
 * procedure parameters, gets a DataSet through the data helper, and copies the columns of one
 * result table into report objects as strings. Failures are written to the error log under an
 * admin-panel label and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    /// <summary>
    /// Keeps the procedure call and its result in instance fields. Each report method overwrites
    /// _ds and _objListParam, adds the rows it maps to _objReturnList, and returns that list.
    /// </summary>
    public class DbStoreReportsDetails
    {
        /// <summary>
        /// Result tables from the latest procedure call. Table 0 holds the rows mapped by most
        /// calls; getcencelrejectDetails reads table 1 when its id is not 1.
        /// </summary>
        private DataSet _ds;
        private String _query;
        /// <summary>
        /// Rebuilt by each method. All five send the same seven parameter names, and an unused one
        /// is still added with an empty or unset value so the procedure always gets its full
        /// argument list.
        /// </summary>
        private List<MySqlParameter> _objListParam;
        private List<_StoreProductSelesReport> _objReturnList = new List<_StoreProductSelesReport>();
        private _StoreProductSelesReport _objReturn = new _StoreProductSelesReport();
        /// <summary>
        /// Data helper whose SP_DataSet_return result is the DataSet the report rows are read from.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();

        // Store Order Details By Date Filter
        public List<_StoreProductSelesReport> getProductSelesDetails(String frmdate,String todate)
        {
            // Action 1 maps rows that carry category, brand and product names, along with totals
            // for quantity, sales price, discount, deposit, amount and tax.
            try
            {
                // Needs a current HTTP request, because the session is read through
                // HttpContext.Current. With no StoreID in the session, the id stays 0 and store 0
                // is sent to the procedure.
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                // Parses the caller's date text with the server's current culture and rewrites it
                // as zero-padded text on a 24-hour clock. For example, an input time of 2:30 PM
                // becomes 14:30:00. A null string parses to DateTime.MinValue, and unparseable
                // text throws a FormatException, which is logged and rethrown.
                frmdate = Convert.ToDateTime(frmdate).ToString("yyyy-MM-dd HH:mm:ss");
                todate = Convert.ToDateTime(todate).ToString("yyyy-MM-dd HH:mm:ss");

                int storeid = Convert.ToInt32(StoreID);
                // Create Object For Stored Procedure parameter List
                _objListParam = new List<MySqlParameter>();
                // The action code is the value that tells these otherwise alike calls apart.
                // Action 1 goes with the product, category and brand columns read below.
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_frmdate", frmdate));
                _objListParam.Add(new MySqlParameter("@_todate", todate));
                // Category and brand are given a type but no value here. Only
                // getProductSelescatbraDetails sends numbers for them.
                _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                // The order number is sent empty; only getCancelRejectItemDetails passes a real
                // one.
                _objListParam.Add(new MySqlParameter("@_orderno", String.Empty));

                _ds = new DataSet();
                //// ExecuteMultiple Stored Procedure With Return Type DataSet
                _ds = objDAL.SP_DataSet_return("SP_StoreGetReport", _objListParam.ToArray());

                // A missing column throws an ArgumentException. A NULL cell becomes an empty
                // string through Convert.ToString, so callers can get blank fields but never null
                // ones. Numbers are turned into text with the current culture.
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _StoreProductSelesReport obj = new _StoreProductSelesReport();
                    obj.CategoryName = Convert.ToString(dr["Category_Name"]);
                    obj.BrandName = Convert.ToString(dr["BrandName"]);
                    obj.ProductName = Convert.ToString(dr["Product_Name"]);
                    obj.QTY = Convert.ToString(dr["totalqty"]);
                    obj.Price = Convert.ToString(dr["SalesPrice"]);
                    obj.Discount = Convert.ToString(dr["Discount"]);
                    obj.Deposite = Convert.ToString(dr["Deposite"]);
                    // Coupon redemption is left blank in this report. Only the date-wise and
                    // cancel/reject mappings read a CouponRedeem column.
                    obj.CouponRedeem = String.Empty;
                    obj.TotalAmount = Convert.ToString(dr["TotalAmount"]);
                    obj.tax= Convert.ToString(dr["tax"]);

                    _objReturnList.Add(obj);
                }
            }
            catch (Exception ex)
            {
                // Logs only the message text, then uses a bare throw so the caller still sees the
                // original exception and its stack trace.
                CommonMethods.ErrorLogEntryPanel("Store->getProductSelesDetails", "getProductSelesDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objReturnList;
        }

        // Store Order Details By Date Filter
        public List<_StoreProductSelesReport> getProductSelescatbraDetails(String frmdate, String todate,String cid,String bid)
        {
            // Action 2 maps the same columns as action 1, but narrows the report to one category
            // id and one brand id given as text.
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                frmdate = Convert.ToDateTime(frmdate).ToString("yyyy-MM-dd HH:mm:ss");
                todate = Convert.ToDateTime(todate).ToString("yyyy-MM-dd HH:mm:ss");

                int storeid = Convert.ToInt32(StoreID);
                // Create Object For Stored Procedure parameter List
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_frmdate", frmdate));
                _objListParam.Add(new MySqlParameter("@_todate", todate));
                // cid and bid must be integer text. A null string becomes 0 through
                // Convert.ToInt32, while non-numeric or out-of-range text throws and is logged and
                // rethrown. For example, cid "12" and bid "3" are sent as 12 and 3.
                _objListParam.Add(new MySqlParameter("@_cid", Convert.ToInt32(cid)));
                _objListParam.Add(new MySqlParameter("@_bid", Convert.ToInt32(bid)));
                _objListParam.Add(new MySqlParameter("@_orderno", String.Empty));

                _ds = new DataSet();
                //// ExecuteMultiple Stored Procedure With Return Type DataSet
                _ds = objDAL.SP_DataSet_return("SP_StoreGetReport", _objListParam.ToArray());

                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _StoreProductSelesReport obj = new _StoreProductSelesReport();
                    obj.CategoryName = Convert.ToString(dr["Category_Name"]);
                    obj.BrandName = Convert.ToString(dr["BrandName"]);
                    obj.ProductName = Convert.ToString(dr["Product_Name"]);
                    obj.QTY = Convert.ToString(dr["totalqty"]);
                    obj.Price = Convert.ToString(dr["SalesPrice"]);
                    obj.Discount = Convert.ToString(dr["Discount"]);
                    obj.Deposite = Convert.ToString(dr["Deposite"]);
                    obj.CouponRedeem = String.Empty;
                    obj.TotalAmount = Convert.ToString(dr["TotalAmount"]);
                    obj.tax = Convert.ToString(dr["tax"]);

                    _objReturnList.Add(obj);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getProductSelescatbraDetails", "getProductSelescatbraDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objReturnList;
        }

        // Store Order Details By Date Wise
        public List<_StoreProductSelesReport> getProductSelesDetailsDateWise(String frmdate, String todate)
        {
            // Action 3 maps rows keyed by Order_Date that also carry coupon redemption, delivery
            // charge and tip amount, none of which the product-level reports read.
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                frmdate = Convert.ToDateTime(frmdate).ToString("yyyy-MM-dd HH:mm:ss");
                todate = Convert.ToDateTime(todate).ToString("yyyy-MM-dd HH:mm:ss");

                int storeid = Convert.ToInt32(StoreID);
                // Create Object For Stored Procedure parameter List
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_frmdate", frmdate));
                _objListParam.Add(new MySqlParameter("@_todate", todate));
                _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_orderno", String.Empty));

                _ds = new DataSet();
                //// ExecuteMultiple Stored Procedure With Return Type DataSet
                _ds = objDAL.SP_DataSet_return("SP_StoreGetReport", _objListParam.ToArray());

                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _StoreProductSelesReport obj = new _StoreProductSelesReport();
                    obj.Date = Convert.ToString(dr["Order_Date"]);
                    obj.QTY = Convert.ToString(dr["totalqty"]);
                    obj.Price = Convert.ToString(dr["SalesPrice"]);
                    obj.Discount = Convert.ToString(dr["Discount"]);
                    obj.Deposite = Convert.ToString(dr["Deposite"]);
                    // Unlike actions 1 and 2, this action's rows include a CouponRedeem column, so
                    // it is read rather than left blank.
                    obj.CouponRedeem = Convert.ToString(dr["CouponRedeem"]);
                    obj.TotalAmount = Convert.ToString(dr["TotalAmount"]);
                    obj.tax= Convert.ToString(dr["tax"]);
                    obj.Deliverycharge = Convert.ToString(dr["Deliverycharge"]);
                    obj.Tip_Amount = Convert.ToString(dr["Tip_Amount"]);
                    _objReturnList.Add(obj);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getProductSelesDetailsDateWise", "getProductSelesDetailsDateWise()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objReturnList;
        }
        /// <summary>
        /// Action 4 returns order-level rows with the customer's name, email and phone. The id
        /// picks which result table is mapped, so the procedure has to return both tables for this
        /// action.
        /// </summary>
        public List<_StoreProductSelesReport> getcencelrejectDetails(String frmdate, String todate, int id)
        {
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                frmdate = Convert.ToDateTime(frmdate).ToString("yyyy-MM-dd HH:mm:ss");
                todate = Convert.ToDateTime(todate).ToString("yyyy-MM-dd HH:mm:ss");

                int storeid = Convert.ToInt32(StoreID);
                // Create Object For Stored Procedure parameter List
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_frmdate", frmdate));
                _objListParam.Add(new MySqlParameter("@_todate", todate));
                _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_orderno", String.Empty));

                _ds = new DataSet();
                //// ExecuteMultiple Stored Procedure With Return Type DataSet
                _ds = objDAL.SP_DataSet_return("SP_StoreGetReport", _objListParam.ToArray());

                // An id of 1 maps the first table and sets every row's reject reason to "-". Any
                // other id, such as 0, 2 or -1, maps the second table and reads RejectReason from
                // it.
                if (id == 1)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _StoreProductSelesReport obj = new _StoreProductSelesReport();
                        obj.CustName = Convert.ToString(dr["First_Name"]);
                        obj.EmailID = Convert.ToString(dr["Email"]);
                        obj.MobileNumber = Convert.ToString(dr["Phone"]);
                        obj.RejectReason = "-";
                        obj.Date = Convert.ToString(dr["Order_Date"]);
                        obj.QTY = Convert.ToString(dr["totalqty"]);
                        obj.Price = Convert.ToString(dr["SalesPrice"]);
                        obj.Discount = Convert.ToString(dr["Discount"]);
                        obj.Deposite = Convert.ToString(dr["Deposite"]);
                        obj.CouponRedeem = Convert.ToString(dr["CouponRedeem"]);
                        obj.TotalAmount = Convert.ToString(dr["TotalAmount"]);
                        obj.OrderNo = Convert.ToString(dr["OrderNo"]);
                        obj.tax = Convert.ToString(dr["tax"]);

                        _objReturnList.Add(obj);
                    }
                }
                else
                {
                    // If the procedure returns fewer than two tables, Tables[1] throws, and the
                    // error is logged and rethrown like any other failure.
                    foreach (DataRow dr in _ds.Tables[1].Rows)
                    {
                        _StoreProductSelesReport obj = new _StoreProductSelesReport();
                        obj.CustName = Convert.ToString(dr["First_Name"]);
                        obj.EmailID = Convert.ToString(dr["Email"]);
                        obj.MobileNumber = Convert.ToString(dr["Phone"]);
                        obj.RejectReason = Convert.ToString(dr["RejectReason"]);
                        obj.Date = Convert.ToString(dr["Order_Date"]);
                        obj.QTY = Convert.ToString(dr["totalqty"]);
                        obj.Price = Convert.ToString(dr["SalesPrice"]);
                        obj.Discount = Convert.ToString(dr["Discount"]);
                        obj.Deposite = Convert.ToString(dr["Deposite"]);
                        obj.CouponRedeem = Convert.ToString(dr["CouponRedeem"]);
                        obj.TotalAmount = Convert.ToString(dr["TotalAmount"]);
                        obj.OrderNo = Convert.ToString(dr["OrderNo"]);
                        obj.tax = Convert.ToString(dr["tax"]);

                        _objReturnList.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getcencelrejectDetails", "getcencelrejectDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objReturnList;
        }
        /// <summary>
        /// Action 5 lists the items of one order. The order number is passed through as given, the
        /// date parameters are sent as empty strings, and no date parsing runs.
        /// </summary>
        public List<_StoreProductSelesReport> getCancelRejectItemDetails(String orderno)
        {
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                // Create Object For Stored Procedure parameter List
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 5));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_frmdate",String.Empty));
                _objListParam.Add(new MySqlParameter("@_todate", String.Empty));
                _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_orderno", orderno));

                _ds = new DataSet();
                //// ExecuteMultiple Stored Procedure With Return Type DataSet
                _ds = objDAL.SP_DataSet_return("SP_StoreGetReport", _objListParam.ToArray());

                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _StoreProductSelesReport obj = new _StoreProductSelesReport();
                    // The item rows use different column names (Qty, UnitPrice, Deposit_Amount,
                    // ItemTotalAmount). Fields not set here, such as tax, date and coupon, keep
                    // whatever defaults _StoreProductSelesReport gives them.
                    obj.ProductName = Convert.ToString(dr["Product_Name"]);
                    obj.QTY = Convert.ToString(dr["Qty"]);
                    obj.Price = Convert.ToString(dr["UnitPrice"]);
                    obj.Discount = Convert.ToString(dr["Discount"]);
                    obj.Deposite = Convert.ToString(dr["Deposit_Amount"]);
                    obj.TotalAmount = Convert.ToString(dr["ItemTotalAmount"]);

                    _objReturnList.Add(obj);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getcencelrejectDetails", "getcencelrejectDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            // The list holds one entry per item row, or no new entries if the procedure finds no
            // items for that order number.
            return _objReturnList;
        }
    }
}
