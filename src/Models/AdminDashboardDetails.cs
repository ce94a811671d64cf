/*
 * Serves the admin panel's data against MySQL: user lookups by email and password, a
 * forgot-password mail, dashboard counts, store list and chart wrappers, and reading or updating
 * the admin's own user row and password. Queries are built as strings. Text values go through the
 * MySQL library's escaping and numeric values are inserted as numbers, then the query runs through
 * the shared _objMySqlhelper. The two methods that change the user row take the user ID from the
 * AdminUserId session value, not from input, and report outcomes as status and message strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class AdminDashboardDetails
    {
        /// <summary>
        /// The unqualified MySqlHelper here is the application's query helper, not the MySQL
        /// library class. That is why the escaping below names the library type in full.
        /// </summary>
        MySqlHelper _objMySqlhelper = new MySqlHelper();
        /// <summary>
        /// Several methods reassign _ds before using it, so no result carries over between calls.
        /// </summary>
        DataSet _ds;

        public DataSet Login(_AdminCreateUser _objInput)
        {
            // Returns all columns of rows whose EmailID and Password both match the inputs, and
            // the caller decides from the row count. Null inputs become empty strings before
            // escaping.
            string _query = "select * from tbl_user_master where EmailID='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.EmailID ?? string.Empty) + "' and Password='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.Password ?? string.Empty) + "'";
            return _objMySqlhelper.DataSet_return(_query);
        }

        public DataSet GetEmailForSendPassword(string emailID)
        {
            // Returns every user row for the email; an empty table means the email is not
            // registered.
            string _query = "select * from tbl_user_master where EmailID='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(emailID ?? string.Empty) + "'";
            return _objMySqlhelper.DataSet_return(_query);
        }

        public int SenForgotPassword(string emailID, string firstName, string password, string address, string lastName)
        {
            string strBodyMsg = "<!DOCTYPE html><html><body>";
            strBodyMsg += "Hello " + firstName + " " + lastName + ",<br/><br/>";
            strBodyMsg += "Your login details are:<br/>";
            strBodyMsg += "Email : " + emailID + "<br/>";
            strBodyMsg += "Password : " + password + "<br/>";
            strBodyMsg += "</body></html>";
            // Sent with no attachment. Returns SendMailTo's 1 on success, or 0 when sending failed
            // and the failure was logged.
            return CommonMethods.SendMailTo(strBodyMsg, "Forgot Password", emailID, "Allarel", "");
        }

        public AdminDashboardCount CountAdminDashboarData()
        {
            AdminDashboardCount obj = new AdminDashboardCount();
            // One statement made of four scalar subqueries returns exactly one row, so Rows[0]
            // exists even when every count is zero. Only rows with Status=1 are counted.
            string _query = "select (select count(*) from tbl_storemaster where Status=1) as countStore," +
                            " (select count(*) from tbl_category_master where Status=1) as countCategory," +
                            " (select count(*) from tbl_product_master where Status=1) as countItems," +
                            " (select count(*) from tbl_brand_masterr where Status=1) as countBrand";
            _ds = new DataSet();
            _ds = _objMySqlhelper.DataSet_return(_query);
            // Counts come back as numbers and are stored as text, e.g. 12 becomes "12".
            obj.CountStore = Convert.ToString(_ds.Tables[0].Rows[0]["countStore"]);
            obj.CountCategory = Convert.ToString(_ds.Tables[0].Rows[0]["countCategory"]);
            obj.CountItems = Convert.ToString(_ds.Tables[0].Rows[0]["countItems"]);
            obj.CountBrand = Convert.ToString(_ds.Tables[0].Rows[0]["countBrand"]);
            return obj;
        }

        public Response<_responseChartAdmin> _TotalStoreChartDetail()
        {
            Response<_responseChartAdmin> _objReturn = new Response<_responseChartAdmin>();
            DbStoreOrderDetail _objStoreOrder = new DbStoreOrderDetail();
            // The chart data comes from DbStoreOrderDetail, and the status is set to Success
            // whatever it returns.
            _objReturn._objReturn = _objStoreOrder._TotalStoreChartDetail();
            _objReturn.status = "Success";
            _objReturn.errorMessage = "OK";
            return _objReturn;
        }

        public ReturnStoreAdminDashboard GetStoreList()
        {
            ReturnStoreAdminDashboard _objReturn = new ReturnStoreAdminDashboard();
            AdminStoreDetails _objStore = new AdminStoreDetails();
            _objReturn._objStoreList = _objStore.GetStoreList();
            // An empty store list is reported as Failed with a message, even though the query
            // itself ran.
            if (_objReturn._objStoreList.Count > 0)
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
            }
            else
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "No Record Found !!";
            }
            return _objReturn;
        }

        public _AdminCreateUser GetAdminUserDetails(int _userID)
        {
            _AdminCreateUser _objUser = new _AdminCreateUser();
            // The ID is an int, so concatenating it cannot change the query's structure.
            string _query = "select * from tbl_user_master where UserID=" + _userID.ToString();
            _ds = new DataSet();
            _ds = _objMySqlhelper.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = _ds.Tables[0].Rows[0];
                _objUser.UserID = Convert.ToString(dr["UserID"]);
                _objUser.FirstName = Convert.ToString(dr["FirstName"]);
                _objUser.LastName = Convert.ToString(dr["LastName"]);
                _objUser.EmailID = Convert.ToString(dr["EmailID"]);
                _objUser.PhoneNo = Convert.ToString(dr["PhoneNo"]);
                _objUser.Address = Convert.ToString(dr["Address"]);
                _objUser.City = Convert.ToString(dr["City"]);
                // State receives the numeric StateID, not a state name.
                _objUser.State = Convert.ToString(dr["StateID"]);
                _objUser.ProfileImagePath = Convert.ToString(dr["ProfileImagePath"]);
                _objUser.status = "Success";
                _objUser.errorMessage = "OK";
            }
            else
            {
                // With no matching row the profile fields stay unset and only status and message
                // are filled.
                _objUser.status = "Failed";
                _objUser.errorMessage = "No Record Found !!";
            }
            return _objUser;
        }

        public ResponseConform UpdateAdminUserDetail(AdminUpdateAdminProfile _objInput)
        {
            ResponseConform obj = new ResponseConform();
            // Without an AdminUserId in session the update is refused with status TimeOut before
            // any query runs.
            if (HttpContext.Current.Session["AdminUserId"] == null)
            {
                obj.status = "TimeOut";
                obj.errorMessage = Constant._sessionExpiredMessage;
                return obj;
            }
            long _userID = Convert.ToInt64(HttpContext.Current.Session["AdminUserId"]);
            int _stateID;
            // A state that parses as an integer is written as a number, e.g. "5" gives StateID=5.
            // Blank or non-numeric text writes SQL NULL, which is why this value is not quoted in
            // the query.
            string _state = int.TryParse(_objInput.State, out _stateID) ? _stateID.ToString() : "NULL";
            // The WHERE clause uses the session user ID, so only the signed-in admin's own row is
            // changed.
            string _query = "update tbl_user_master set FirstName='" + EscapeSql(_objInput.FirstName) + "', LastName='" + EscapeSql(_objInput.LastName) +
                            "', PhoneNo='" + EscapeSql(_objInput.PhoneNo) + "', Address='" + EscapeSql(_objInput.Address) + "', City='" + EscapeSql(_objInput.City) +
                            "', StateID=" + _state + ", EmailID='" + EscapeSql(_objInput.EmailID) + "' where UserID=" + _userID.ToString();
            int _result = _objMySqlhelper.ExecuteNonQuery_IUD(_query);
            // A helper result of 2 is treated as failure. Any other value, including 0, is
            // reported as success.
            if (_result == 2)
            {
                obj.status = "Failed";
                obj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            else
            {
                obj.status = "Success";
                obj.errorMessage = "Record Updated Successfully !!";
            }
            return obj;
        }

        public ReturnConformation ChangeAdminPassWord(AdminChangePassword _objin)
        {
            ReturnConformation obj = new ReturnConformation();
            // There is no session check here. A missing AdminUserId converts to 0, so the lookup
            // targets UserID 0.
            long _userID = Convert.ToInt64(HttpContext.Current.Session["AdminUserId"]);
            string _oldpassword = string.Empty;
            _ds = new DataSet();
            _ds = _objMySqlhelper.DataSet_return("select Password from tbl_user_master where UserID=" + _userID.ToString());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _oldpassword = Convert.ToString(_ds.Tables[0].Rows[0]["Password"]);
            }
            // The row-count test is repeated so that, when no user row exists, an empty old
            // password cannot match the empty default of _oldpassword. The comparison is an exact,
            // case-sensitive string match.
            if (_ds.Tables[0].Rows.Count > 0 && _oldpassword == _objin.oldpassword)
            {
                string _query = "update tbl_user_master set Password='" + EscapeSql(_objin.newpassword) + "' where UserID=" + _userID.ToString();
                int _result = _objMySqlhelper.ExecuteNonQuery_IUD(_query);
                if (_result == 2)
                {
                    obj.Status = "Failed";
                    obj.ErrorMsg = "Something went wrong, Please try again !!";
                }
                else
                {
                    obj.Status = "Success";
                    obj.ErrorMsg = "Password Changed Successfully !!";
                }
            }
            else
            {
                obj.Status = "Failed";
                obj.ErrorMsg = "Your Old Password Is Not Matched !!";
            }
            return obj;
        }

        /// <summary>
        /// Turns null into an empty string, then escapes quote and backslash characters so the
        /// value can sit inside single quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }
    }
}
