/*
 * Queries the stored procedure Write_Us_Sp_Details through MySqlHelper for the admin panel. The
 * _action parameter picks the query, and the store ID read from the input filters it. GetWriteUse
 * turns each row of the first result table into a per-store total. GetAllEriteDetails turns each
 * row into a subject, content, and first and last name. Each method fills a different list
 * property of ResponseTotalwriteDetails, and both replace the shared parameter list and dataset
 * fields at the start of each call.
 */
using Allarel.BL.AppWebApi;
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.BL.AdminPanel
{
    public class Bl_WriteUs_Details
    {
        /// <summary>
        /// Reassigned at the start of each method, so parameters from an earlier call are never
        /// resent.
        /// </summary>
        List<MySql.Data.MySqlClient.MySqlParameter> _objListParam = new List<MySql.Data.MySqlClient.MySqlParameter>();
        MySqlHelper _objMysqlhelper = new MySqlHelper();
        DataSet _ds = new DataSet();

        public ResponseTotalwriteDetails GetWriteUse(TotlWriteDetils _objInput)
        {
            TotlWriteDetils _objArry = new TotlWriteDetils();
            List<TotlWriteDetils> _objLstArray = new List<TotlWriteDetils>();
            ResponseTotalwriteDetails _objresponse = new ResponseTotalwriteDetails();
            _objListParam = new List<MySql.Data.MySqlClient.MySqlParameter>();
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_action", (int)ENUM_DBACTION.UPDATE));
            // This constructor overload sets only the Decimal type, so _Subject, _Content and
            // _CustID carry no value, yet all five parameters are still sent.
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_Subject", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_Content", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_CustID", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_StoreID", _objInput.storeID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Write_Us_Sp_Details", _objListParam.ToArray());
            // Tables[0] requires the procedure to return at least one result set. With zero rows,
            // status, errormsg and both lists stay null.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in _ds.Tables[0].Rows)
                {
                    _objArry = new TotlWriteDetils();
                    // Convert.ToString turns a DBNull column into an empty string, so null
                    // database values arrive as empty strings.
                    _objArry.total = Convert.ToString(item["total"]);
                    _objArry.storename = Convert.ToString(item["storename"]);
                    _objArry.storeID = Convert.ToString(item["StoreID"]);
                    _objLstArray.Add(_objArry);
                }
                _objresponse.status = "Success";
                _objresponse.errormsg = "OK";
                _objresponse._objreturn = _objLstArray;
            }
            return _objresponse;
        }


        public ResponseTotalwriteDetails GetAllEriteDetails(WrtieTouseDetaails _objInput)
        {
            WrtieTouseDetaails _objArry = new WrtieTouseDetaails ();
            List<WrtieTouseDetaails > _objLstArray = new List<WrtieTouseDetaails >();
            ResponseTotalwriteDetails _objresponse = new ResponseTotalwriteDetails();
            _objListParam = new List<MySql.Data.MySqlClient.MySqlParameter>();
            // Literal 3, numerically equal to ENUM_DBACTION.DELETE, is the only parameter value
            // that differs from GetWriteUse apart from where the store ID is read.
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_action", 3));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_Subject", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_Content", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_CustID", MySql.Data.MySqlClient.MySqlDbType.Decimal));
            _objListParam.Add(new MySql.Data.MySqlClient.MySqlParameter("_StoreID", _objInput.StoreID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Write_Us_Sp_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in _ds.Tables[0].Rows)
                {
                    _objArry = new WrtieTouseDetaails ();
                    _objArry.Subject = Convert.ToString(item["Subject"]);
                    _objArry.Content = Convert.ToString(item["Content"]);
                    _objArry.FirstName = Convert.ToString(item["First_Name"]);
                    _objArry.LastName = Convert.ToString(item["Last_Name"]);
                    _objLstArray.Add(_objArry);
                }
                _objresponse.status = "Success";
                _objresponse.errormsg = "OK";
                // Results go to _objresponse and _objreturn stays null, so callers must read the
                // property that matches the method they called.
                _objresponse._objresponse = _objLstArray;
            }
            return _objresponse;
        }
    }

    /// <summary>
    /// Holds one row of GetWriteUse's result. It is also that method's input type, of which only
    /// storeID is read.
    /// </summary>
    public class TotlWriteDetils
    {
        public string total { get; set; }
        public string storename { get; set; }
        public string storeID { get; set; }
    }

    /// <summary>
    /// Shared reply type for both methods. status is "Success" and errormsg is "OK" only when rows
    /// were found.
    /// </summary>
    public class ResponseTotalwriteDetails
    {
        public string status { get; set; }
        public string errormsg { get; set; }
        public List<TotlWriteDetils> _objreturn { get; set; }
        public List<WrtieTouseDetaails> _objresponse { get; set; }
    }
}
