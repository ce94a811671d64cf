/*
 * Produces gift card order reports for the store held in the web session. It runs one stored
 * procedure in two modes and flattens each returned row into display-ready text. Both report
 * methods read the StoreID session value, build a fresh parameter list with an action code, call
 * SP_Get_GiftCardReport_Datewise through the MySqlHelper, and copy every row of the first result
 * table into a RequestGiftCardDetails. Amounts come back currency-formatted and dates as
 * month/day/year strings. An empty result yields a "Failed" status with an empty list rather than
 * null, so callers can always iterate the payload.
 */
namespace Allarel.BL.AppWebApi
{
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using MySqlHelper = Allarel.Models.MySqlHelper;

    /// <summary>
    /// Store-wise history request; every field, including the page number, is kept as a string.
    /// </summary>
    public class RequestGiftCardOrderistoryStoreWise
    {
        public string storeid { get; set; }
        public string appKey { get; set; }
        public string authKey { get; set; }
        public string pageNo { get; set; }
    }

    /// <summary>
    /// Response wrapper in which totalRecords and subTotalRecords are counts carried as strings,
    /// and each history entry nests its own list of receiver gift cards.
    /// </summary>
    public class ResponseGiftCardOrderHistoryStoreWise
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string totalRecords { get; set; }
        public string subTotalRecords { get; set; }
        public List<ResponseGiftCardOrderHistory> objGiftCardOrderHistory { get; set; }
    }

    public class ResponseGiftCardOrderHistory
    {
        public string orderno { get; set; }
        public string orderdetailtype { get; set; }
        public string processstatus { get; set; }
        public string totalamount { get; set; }
        public string ReceiverName { get; set; }
        public string sendername { get; set; }
        public string mobileno { get; set; }
        public string orderdate { get; set; }

        public List<Model_GiftCard_Receiver> objGiftCardOrderList { get; set; }
    }

    public class BL_GiftCardReport
    {
        /// <summary>
        /// Rebuilt at the start of each query so that no parameter from an earlier call reaches the
        /// procedure; it and _ds only ever hold the latest call's data.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        private DataSet _ds = new DataSet();

        private DataTable dt = new DataTable();
        MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Lists delivered gift card orders between the two dates for the session's store. Action 1
        /// has the procedure filter by FromDate and EndDate. Each date is passed as text with year,
        /// month and day joined by the format's ':' (the culture's time separator), and the time of
        /// day is dropped.
        /// </summary>
        public ReturnGiftCardDetails getCustomerGiftCardORderDetailsDatewise(DateTime _frmdate, DateTime _todate)
        {
            ReturnGiftCardDetails objreturn = new ReturnGiftCardDetails();
            RequestGiftCardDetails objres = new RequestGiftCardDetails();
            List<RequestGiftCardDetails> objres1 = new List<RequestGiftCardDetails>();



            // With no StoreID in the session the query runs for store 0; a non-numeric session
            // value makes Convert.ToInt64 throw.
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 1));
            _objListParam.Add(new MySqlParameter("@_storeID", _storeid));
            // Only orders whose process status is "Delivered" are requested.
            _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
            _objListParam.Add(new MySqlParameter("@FromDate", string.Format("{0:yyyy:MM:dd}", _frmdate)));
            _objListParam.Add(new MySqlParameter("@EndDate", string.Format("{0:yyyy:MM:dd}", _todate)));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Get_GiftCardReport_Datewise", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    objres.orderno = Convert.ToString(dr["OrderNo"]);
                    objres.processstatus = Convert.ToString(dr["ProcessStatus"]);
                    objres.orderdetailtype = Convert.ToString(dr["Order_Detail_Type"]);
                    objres.ReceiverName = Convert.ToString(dr["receiverfirstname"]) + " " + Convert.ToString(dr["receiverlastname"]);
                    // The "C" format follows the current culture, so a stored 25 becomes "$25.00"
                    // under en-US.
                    objres.totalamount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                    objres.mobileno = Convert.ToString(dr["receiverphone"]);
                    objres.sendername = Convert.ToString(dr["senderfirstname"]) + " " + Convert.ToString(dr["senderlastname"]);
                    objres.sendermobileno = Convert.ToString(dr["senderphone"]);
                    // Only the date part is kept, rendered as MM/dd/yyyy.
                    objres.orderdate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Gift_Order_Date"]));
                    objres.totlgiftcardredeem = string.Format("{0:C}", dr["Total_GiftCard_Redeem_value"]);
                    objres1.Add(objres);
                    // A fresh instance is needed for each row because the list stores references;
                    // reusing one object would leave every entry showing the last row.
                    objres = new RequestGiftCardDetails();
                }

                objreturn._objreturn = objres1;
                objreturn.status = "Success";
                objreturn.errorMessage = "OK";
            }
            else
            {
                objreturn.status = "Failed";
                objreturn.errorMessage = "Record Not Found";
                objreturn._objreturn = new List<RequestGiftCardDetails>();
            }



            return objreturn;
        }

        /// <summary>
        /// Same report without a date range. It uses action 2, and the two date parameters are
        /// created with only a type (MySqlDbType.Decimal) and no value, so the procedure receives
        /// them unset. The row mapping matches the dated version field for field.
        /// </summary>
        public ReturnGiftCardDetails getCustomeGiftCrdORderDetailsReport()
        {
            ReturnGiftCardDetails objreturn = new ReturnGiftCardDetails();
            RequestGiftCardDetails objres = new RequestGiftCardDetails();
            List<RequestGiftCardDetails> objres1 = new List<RequestGiftCardDetails>();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 2));
            _objListParam.Add(new MySqlParameter("@_storeID", _storeid));
            _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
            _objListParam.Add(new MySqlParameter("@FromDate", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@EndDate", MySqlDbType.Decimal));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Get_GiftCardReport_Datewise", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    objres.orderno = Convert.ToString(dr["OrderNo"]);
                    objres.processstatus = Convert.ToString(dr["ProcessStatus"]);
                    objres.orderdetailtype = Convert.ToString(dr["Order_Detail_Type"]);
                    objres.ReceiverName = Convert.ToString(dr["receiverfirstname"]) + " " + Convert.ToString(dr["receiverlastname"]);
                    objres.totalamount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                    objres.mobileno = Convert.ToString(dr["receiverphone"]);
                    objres.sendermobileno = Convert.ToString(dr["senderphone"]);
                    objres.sendername = Convert.ToString(dr["senderfirstname"]) + " " + Convert.ToString(dr["senderlastname"]);
                    objres.orderdate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Gift_Order_Date"]));
                    objres.totlgiftcardredeem = string.Format("{0:C}", dr["Total_GiftCard_Redeem_value"]);
                    objres1.Add(objres);
                    objres = new RequestGiftCardDetails();
                }

                objreturn._objreturn = objres1;
                objreturn.status = "Success";
                objreturn.errorMessage = "OK";
            }
            else
            {
                objreturn.status = "Failed";
                objreturn.errorMessage = "Record Not Found";
                objreturn._objreturn = new List<RequestGiftCardDetails>();
            }

            return objreturn;
        }
    }
}
