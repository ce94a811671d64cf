/*
 * Reads and writes user records for a store admin panel. Store users go through the SP_Store_User
 * stored procedure, which is steered by an @_action number, and admin users go through SQL text
 * built against tbl_user_master. Store-user methods take the store id from the session's StoreID
 * entry, fall back to 0, and build a fresh named parameter list on each call. Admin-user SQL is
 * assembled by concatenation, with text values passed through Esc. Both list readers map the same
 * columns into StoreUserDetails and append to one list held by the instance. Store-user methods
 * log exceptions through CommonMethods.ErrorLogEntryPanel, while the admin-user and delete methods
 * have no handler, so their exceptions reach the caller.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    public class DbStoreUser
    {
        #region ClassVariable
        /// <summary>
        /// MySqlHelperobject
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Private objDataSet to return records from procedure - data.linq Intellisence.
        /// </summary>
        DataSet _ds;

        /// <summary>
        /// Private objuserList to return records from procedure - data.linq Intellisence.
        /// </summary>
        List<StoreUserDetails> _objuserList = new List<StoreUserDetails>();

        /// <summary>
        /// Private objuser to return records from procedure - data.linq Intellisence.
        /// </summary>
        StoreUserDetails _objuser = new StoreUserDetails();

        /// <summary>
        /// Variable for Query building.
        /// </summary>
        private List<MySqlParameter> _objListParam;


        #endregion

        #region UserData
        
        /// <summary>
        /// getUserDetails
        /// </summary>
        public List<StoreUserDetails> getUserDetails()
        {
           // A failure anywhere in the read is logged and then rethrown, so the caller gets the
           // exception instead of a partial list, unlike the write methods below, which turn
           // exceptions into a Failed response.
           try
            {
                long sid = 0;          
                // If the session has no StoreID entry, sid stays 0. The id is later narrowed with
                // Convert.ToInt32, which throws OverflowException for a stored id above
                // Int32.MaxValue.
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    sid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                // Action 1 selects the read. The other parameters only fill out the procedure's
                // list: empty strings for text, the current time for CreateDate, and type-only
                // entries for UserID and State.
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(sid)));
                _objListParam.Add(new MySqlParameter("@_UserType", "STOREUSER"));
                // The (name, MySqlDbType) constructor sets only the type, so this parameter goes
                // out with no value assigned; the State entry below works the same way.
                _objListParam.Add(new MySqlParameter("@_UserID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_FirstName", string.Empty));
                _objListParam.Add(new MySqlParameter("@_LastName", string.Empty));
                _objListParam.Add(new MySqlParameter("@_PhoneNo", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Address", string.Empty));
                _objListParam.Add(new MySqlParameter("@_City", string.Empty));
                _objListParam.Add(new MySqlParameter("@_State", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_EmailID", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Password", string.Empty));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", string.Empty));
                _objListParam.Add(new MySqlParameter("@_CreateDate", System.DateTime.Now));

                _ds = new DataSet();
                // Only the first table of the returned DataSet is read. If it has zero rows, the
                // loop is skipped and the method returns whatever the shared list already holds.
                _ds = objDAL.SP_DataSet_return("SP_Store_User", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        // A new object is needed for each row because the list stores references;
                        // reusing one instance would leave every entry showing the last row's
                        // values.
                        _objuser = new StoreUserDetails();
                        _objuser.UserID = Convert.ToString(item["UserID"].ToString());
                        _objuser.StoreID = Convert.ToString(item["StoreID"]);
                        _objuser.FirstName = item["FirstName"].ToString();
                        _objuser.LastName = item["LastName"].ToString();
                        _objuser.Address = item["Address"].ToString();
                        _objuser.City = item["City"].ToString();
                        // Column names and property names differ here: the StateID column feeds
                        // State, and further down the Status column feeds IsActive as a string.
                        _objuser.State = item["StateID"].ToString();
                        _objuser.EmailID = item["EmailID"].ToString();
                        _objuser.Password = item["Password"].ToString();
                        _objuser.CreateDate = item["CreateDate"].ToString();
                        _objuser.PhoneNo = item["PhoneNo"].ToString();
                        _objuser.IsActive = Convert.ToString(item["Status"]);
                       _objuser.ProfileImagePath = Convert.ToString(item["ProfileImagePath"]);
                        // Rows are appended to the list held by the instance, so repeat calls
                        // accumulate. For example, with 3 matching rows, two calls on the same
                        // object return 6 entries.
                        _objuserList.Add(_objuser);
                    }
                }
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the caught exception with its original stack trace after
                // the log entry is written.
                CommonMethods.ErrorLogEntryPanel("Store->getUserDetails", "getUserDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objuserList;
          
        }

        /// <summary>
        /// ActiveDeactiveUser
        /// </summary>
        public ResponseConform ActiveDeactiveUser(int UserID, int Status, int StatusID)
        {
            // The response is created before the try block so that the catch block can fill in the
            // Failed status on the same object.
            ResponseConform _oResponseConform = new ResponseConform();
            try
            {
                long sid = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    sid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                // StatusID picks the procedure action: 1 sends @_action 2 and 2 sends @_action 3.
                // For example, a StatusID of 2 produces @_action 3 for the given UserID within the
                // session store.
                if (StatusID == 1)
                {
                    _objListParam.Add(new MySqlParameter("@_action", 2));
                }
                else if (StatusID == 2)
                {
                    _objListParam.Add(new MySqlParameter("@_action", 3));
                }
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(sid)));
                _objListParam.Add(new MySqlParameter("@_UserType", "STOREUSER"));
                _objListParam.Add(new MySqlParameter("@_UserID", UserID));
                _objListParam.Add(new MySqlParameter("@_FirstName", string.Empty));
                _objListParam.Add(new MySqlParameter("@_LastName", string.Empty));
                _objListParam.Add(new MySqlParameter("@_PhoneNo", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Address", string.Empty));
                _objListParam.Add(new MySqlParameter("@_City", string.Empty));
                _objListParam.Add(new MySqlParameter("@_State", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_EmailID", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Password", string.Empty));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", string.Empty));
                _objListParam.Add(new MySqlParameter("@_CreateDate", System.DateTime.Now));

                // The helper's integer result decides the message. Any positive count reports an
                // update; zero or less keeps status "Success" but changes errorMessage, so callers
                // must read the message to tell these two outcomes apart.
                int RowAffacted = objDAL.SP_Responce_return("SP_Store_User", _objListParam.ToArray());
                if (RowAffacted > 0)
                {
                    _oResponseConform.status = "Success";
                    _oResponseConform.errorMessage = "Record Updated Successfully !!";
                }
                else
                {
                    _oResponseConform.status = "Success";
                    _oResponseConform.errorMessage = "Record Not Updated Successfully !!";
                }              
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->StateList", "StateList()", ex.Message, "0", "", "Store Admin Panel");
                // Any exception from the session read, the conversion or the procedure call
                // becomes a Failed response with a generic message, and only ex.Message reaches
                // the log.
                _oResponseConform.status = "Failed";
                _oResponseConform.errorMessage = "Something went wrong, Please try again !!";
            }
            return _oResponseConform;
        }

        /// <summary>
        /// SaveUserDetails 
        /// </summary>
        public ResponseConform SaveUserDetails(StoreUserDetails _objin)
        {
            ResponseConform _oResponseConform = new ResponseConform();
            // This conversion runs before the try block, so a non-numeric UserID such as "abc"
            // throws FormatException straight to the caller instead of producing a Failed
            // response. An empty or null UserID yields 0.
            long UserID = string.IsNullOrEmpty(_objin.UserID) ? 0 : Convert.ToInt32(_objin.UserID);
            try
            {
                long sid = 0;          
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    sid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                // A UserID that is non-null, non-empty and not "0" chooses the update action;
                // everything else chooses the insert action. For example, "12" sends @_action 4
                // with @_UserID 12, while "0" sends @_action 5 with @_UserID 0.
                if (_objin.UserID != null && _objin.UserID != "0" && _objin.UserID != "")
                {
                    _objListParam = new List<MySqlParameter>();
                    // Action 4 carries every field from the input object. The order differs from
                    // the read methods, with @_UserID added last, and each value is attached to
                    // its parameter by name.
                    _objListParam.Add(new MySqlParameter("@_action", 4));
                    _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(sid)));
                    _objListParam.Add(new MySqlParameter("@_UserType", "STOREUSER"));
                    _objListParam.Add(new MySqlParameter("@_FirstName", _objin.FirstName));
                    _objListParam.Add(new MySqlParameter("@_LastName", _objin.LastName));
                    _objListParam.Add(new MySqlParameter("@_PhoneNo", _objin.PhoneNo));
                    _objListParam.Add(new MySqlParameter("@_Address", _objin.Address));
                    _objListParam.Add(new MySqlParameter("@_City", _objin.City));
                    _objListParam.Add(new MySqlParameter("@_State", _objin.State));
                    _objListParam.Add(new MySqlParameter("@_EmailID", _objin.EmailID));
                    _objListParam.Add(new MySqlParameter("@_Password", _objin.Password));
                    _objListParam.Add(new MySqlParameter("@_ProfileImagePath", _objin.ProfileImagePath));
                    // The update passes the full current DateTime. The insert branch instead sends
                    // a date-only string in yyyy-MM-dd form.
                    _objListParam.Add(new MySqlParameter("@_CreateDate", System.DateTime.Now));
                    _objListParam.Add(new MySqlParameter("@_UserID", UserID));

                    int RowAffacted = objDAL.SP_Responce_return("SP_Store_User", _objListParam.ToArray());
                    if (RowAffacted > 0)
                    {
                        _oResponseConform.status = "Success";
                        _oResponseConform.errorMessage = "Record Updated Successfully !!";
                    }
                    else
                    {
                        _oResponseConform.status = "Success";
                        _oResponseConform.errorMessage = "Record Not Updated Successfully !!";
                    }
                }
                else
                {
                    _objListParam = new List<MySqlParameter>();
                    // Action 5 is the insert. Here @_UserID is always 0, because this branch is
                    // only reached when the input id is null, empty or "0".
                    _objListParam.Add(new MySqlParameter("@_action", 5));
                    _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(sid)));
                    _objListParam.Add(new MySqlParameter("@_UserType", "STOREUSER"));
                    _objListParam.Add(new MySqlParameter("@_FirstName", _objin.FirstName));
                    _objListParam.Add(new MySqlParameter("@_LastName", _objin.LastName));
                    _objListParam.Add(new MySqlParameter("@_PhoneNo", _objin.PhoneNo));
                    _objListParam.Add(new MySqlParameter("@_Address", _objin.Address));
                    _objListParam.Add(new MySqlParameter("@_City", _objin.City));
                    _objListParam.Add(new MySqlParameter("@_State", _objin.State));
                    _objListParam.Add(new MySqlParameter("@_EmailID", _objin.EmailID));
                    _objListParam.Add(new MySqlParameter("@_Password", _objin.Password));
                    _objListParam.Add(new MySqlParameter("@_ProfileImagePath", _objin.ProfileImagePath));
                    // string.Format with yyyy-MM-dd on DateTime.Now.Date produces text with no
                    // time part, so the value goes to the procedure as a string rather than as a
                    // DateTime.
                    _objListParam.Add(new MySqlParameter("@_CreateDate", string.Format("{0:yyyy-MM-dd}", System.DateTime.Now.Date)));
                    _objListParam.Add(new MySqlParameter("@_UserID", UserID));

                    int RowAffacted = objDAL.SP_Responce_return("SP_Store_User", _objListParam.ToArray());
                    // As in the update branch, a zero count keeps status "Success" and differs
                    // only in the message.
                    if (RowAffacted > 0)
                    {
                        _oResponseConform.status = "Success";
                        _oResponseConform.errorMessage = "Record Saved Successfully !!";
                    }
                    else
                    {
                        _oResponseConform.status = "Success";
                        _oResponseConform.errorMessage = "Record Not Saved !!";
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->SaveUserDetails", "SaveUserDetails()", ex.Message, "0", "", "Store Admin Panel");
                // Failures from either branch end here, so the caller cannot tell from the
                // response whether the insert or the update path failed.
                _oResponseConform.status = "Failed";
                _oResponseConform.errorMessage = "Something went wrong, Please try again !!";
            }
            return _oResponseConform;


         }

        /// <summary>
        /// getAdminUserDetails
        /// </summary>
        public List<StoreUserDetails> getAdminUserDetails()
        {
            int StoreID = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
            long sid = Convert.ToInt32(StoreID);
            // The query filters only on UserType, so every ADMINUSER row is returned whatever
            // store is in the session. There is no try/catch, so data-access exceptions reach the
            // caller unlogged.
            string _strQuery = "Select * from tbl_user_master where UserType='ADMINUSER'";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in _ds.Tables[0].Rows)
                {
                    _objuser = new StoreUserDetails();
                    _objuser.UserID = Convert.ToString(item["UserID"].ToString());
                    _objuser.StoreID = Convert.ToString(item["StoreID"]);
                    _objuser.FirstName = item["FirstName"].ToString();
                    _objuser.LastName = item["LastName"].ToString();
                    _objuser.Address = item["Address"].ToString();
                    _objuser.City = item["City"].ToString();
                    _objuser.State = item["StateID"].ToString();
                    _objuser.EmailID = item["EmailID"].ToString();
                    _objuser.Password = item["Password"].ToString();
                    _objuser.CreateDate = item["CreateDate"].ToString();
                    _objuser.PhoneNo = item["PhoneNo"].ToString();
                    _objuser.IsActive = Convert.ToString(item["Status"]);
                    _objuser.ProfileImagePath = Convert.ToString(item["ProfileImagePath"]);
                    // Admin users are added to the same list that getUserDetails fills. Calling
                    // both on one instance returns store users and admin users together.
                    _objuserList.Add(_objuser);
                }
            }
            return _objuserList;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal.
        /// </summary>
        private static string Esc(string value)
        {
            // A null value returns null; when that null is concatenated into the SQL text, C#
            // turns it into an empty string, so the column receives ''. The fully qualified name
            // reaches the connector's static helper rather than the MySqlHelper type that objDAL
            // is declared with.
            return value == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// SaveAdminUserDetails
        /// </summary>
        public ResponseConform SaveAdminUserDetails(StoreUserDetails _objin)
        {
            ResponseConform _oResponseConform = new ResponseConform();
            long UserID = string.IsNullOrEmpty(_objin.UserID) ? 0 : Convert.ToInt32(_objin.UserID);
            // UserID is numeric, so it is concatenated without escaping. For example, an input of
            // "7" yields a WHERE clause of UserID=7, and an empty input yields UserID=0.
            string _sQuery = "Select * from tbl_user_master where UserID=" + UserID.ToString() +" and Status=1 and UserType='ADMINUSER'";
            int RowAffacted = objDAL.ExcuteReaderwithQuery(_sQuery);
            // Only a result of exactly 1 takes the update path. Any other result from the helper,
            // including one for a user who matches but is not active, inserts a new row instead.
            if (RowAffacted == 1)
            {
                string _sQuerie = string.Empty;
                // An empty ProfileImagePath leaves the stored image column untouched. A null path
                // fails this test and takes the second branch, where Esc returns null and the
                // column is set to ''.
                if (_objin.ProfileImagePath == string.Empty)
                    _sQuerie = "Update tbl_user_master set FirstName='" + Esc(_objin.FirstName) + "',LastName='" + Esc(_objin.LastName) + "',PhoneNo='"
                            + Esc(_objin.PhoneNo) + "',Address='" + Esc(_objin.Address) + "' ,City='" + Esc(_objin.City) + "',StateID='" + Esc(_objin.State) + "', EmailID='" + Esc(_objin.EmailID) + "'" +
                            ",Password='" + Esc(_objin.Password) + "' where UserID=" + UserID.ToString();
                else if (_objin.ProfileImagePath != string.Empty)
                    _sQuerie = "Update tbl_user_master set ProfileImagePath='" + Esc(_objin.ProfileImagePath) + "', FirstName='" + Esc(_objin.FirstName) + "',LastName='" + Esc(_objin.LastName) + "',PhoneNo='"
                            + Esc(_objin.PhoneNo) + "',Address='" + Esc(_objin.Address) + "' ,City='" + Esc(_objin.City) + "',StateID='" + Esc(_objin.State) + "', EmailID='" + Esc(_objin.EmailID) + "'" +
                            ",Password='" + Esc(_objin.Password) + "' where UserID=" + UserID.ToString();
                // The result of ExecuteNonQuery_IUD is not inspected, so "Success" is reported
                // whenever the call returns without throwing, even if no row changed.
                objDAL.ExecuteNonQuery_IUD(_sQuerie);
                _oResponseConform.status = "Success";
                _oResponseConform.errorMessage = "Record Updated Successfully !!";
            }
            else
            {
                // The insert sets Status to 1, CreateDate to today's date as a yyyy-MM-dd string,
                // and UserType to ADMINUSER. UserID is not among the listed columns, so no id from
                // the input is written.
                string _strQuery = "Insert Into tbl_user_master (FirstName,LastName,Address,City,StateID,EmailID,PhoneNo,Status,CreateDate,password,ProfileImagePath,UserType) " +
                                " Values ('" + Esc(_objin.FirstName) + "','" + Esc(_objin.LastName) + "','" + Esc(_objin.Address) + "'," +
                                "'" + Esc(_objin.City) + "','" + Esc(_objin.State) + "','" + Esc(_objin.EmailID) + "','" + Esc(_objin.PhoneNo) + "',1,'" + string.Format("{0:yyyy-MM-dd}", System.DateTime.Now.Date) + "'," +
                                "'" + Esc(_objin.Password) + "','" + Esc(_objin.ProfileImagePath) + "','ADMINUSER')";
                objDAL.ExecuteNonQuery_IUD(_strQuery);
                _oResponseConform.status = "Success";
                _oResponseConform.errorMessage = "Record Saved Successfully !!";
            }
            return _oResponseConform;
        }


        /// <summary>
        /// DeleteUser
        /// </summary>
        public ResponseConform DeleteUser(long id)
        {
            ResponseConform _oResponseConform = new ResponseConform();
            // The delete matches on UserID alone, with no UserType or store condition, so it
            // removes store users and admin users alike. Because id is a long, its text contains
            // only digits and an optional minus sign.
            string _sQuerie = " Delete From tbl_user_master where UserID=" + id.ToString();
            objDAL.ExecuteNonQuery_IUD(_sQuerie);
            _oResponseConform.status = "Success";
            // "Success" is reported whenever ExecuteNonQuery_IUD returns without throwing, even if
            // no row had that id. Exceptions are not caught here and go to the caller.
            _oResponseConform.errorMessage = "Record Deleted Successfully !!";
            return _oResponseConform;
        }
        #endregion
    }
}
