/*
 * Admin-user maintenance built mostly on the Sp_Admin_Update_Admin_User stored procedure. Each
 * call there sends the same eleven named user fields, alongside an @_action code that selects the
 * operation. SaveAdminUserDetail vets a new user through ValidationUser (action 8) before
 * inserting with action 2, and updates with 3 or 4. ActiveDeactiveAdminUser uses 6 or 5, and
 * GetAdminUserList uses 7. Unused slots are filled with MySqlParameter(name, MySqlDbType.Decimal),
 * which sets only the parameter type and leaves its value unset. DeleteUser bypasses the procedure
 * and deletes from tbl_user_master with a direct query.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;


namespace Allarel.Models
{
    public class AdminUserDetails
    {
        /// <summary>
        /// Scratch fields for the latest result set and parameter list, reassigned by each method
        /// before use.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        private DataSet _ds;
        private List<MySqlParameter> _objListParam;
        /// <summary>
        /// Runs action 8 with the candidate's fields and reads returnval from the first result row.
        /// SaveAdminUserDetail treats 1 as a duplicate email, 2 as a duplicate phone, 0 as failure,
        /// and any other value as clear to create. No rows, or any exception, yield 0.
        /// </summary>
        public int ValidationUser(StoreUserDetails _objInput)
        {
            int _return = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 8));
                _objListParam.Add(new MySqlParameter("@_firstName", _objInput.FirstName));
                _objListParam.Add(new MySqlParameter("@_lastName", _objInput.LastName));
                _objListParam.Add(new MySqlParameter("@_address", _objInput.Address));
                _objListParam.Add(new MySqlParameter("@_city", _objInput.City));
                _objListParam.Add(new MySqlParameter("@_stateID", _objInput.State));
                _objListParam.Add(new MySqlParameter("@_emailid", _objInput.EmailID));
                _objListParam.Add(new MySqlParameter("@_mobile", _objInput.PhoneNo));
                _objListParam.Add(new MySqlParameter("@_userID", _objInput.UserID));
                _objListParam.Add(new MySqlParameter("@_password", _objInput.Password));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", _objInput.ProfileImagePath));
                _objListParam.Add(new MySqlParameter("@_UserType", "ADMINUSER"));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("Sp_Admin_Update_Admin_User", _objListParam.ToArray());
                // With no rows the initial 0 is returned, which the caller handles the same as an
                // error.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _return = Convert.ToInt32(_ds.Tables[0].Rows[0]["returnval"]);

                }
                return _return;
            }
            catch (Exception ex)
            {
                // Errors are logged with the session user id and reported as 0, which
                // SaveAdminUserDetail turns into status Error.
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                return 0;
            }
        }
        /// <summary>
        /// A UserID that is non-null, not empty and not "0" means an update, and no duplicate check
        /// runs. Without a profile image the update uses action 4, with one it uses action 3. Any
        /// other UserID means a new user, which must pass ValidationUser first. For example, a
        /// returnval of 5 falls through to action 2.
        /// </summary>
        public ResponseConform SaveAdminUserDetail(StoreUserDetails _objInput)
        {
            ResponseConform _objResponceuser = new ResponseConform();
            int _return = 0;
            try
            {
                if (_objInput.UserID != null && _objInput.UserID != "0" && _objInput.UserID != "")
                {
                    // The message is set now, but status becomes Success only after the write
                    // below completes.
                    _objResponceuser.errorMessage = "User Detail Updated Successfully !!";
                    if (_objInput.ProfileImagePath == string.Empty || _objInput.ProfileImagePath == null)
                    {
                        _return = 4;
                    }
                    else
                    {
                        _return = 3;
                    }

                }
                else
                {
                    // The outcomes are tested in order 1, 2, then 0; each one returns early
                    // without writing.
                    int Return_Count = ValidationUser(_objInput);
                    if (Return_Count == 1)
                    {
                        _objResponceuser.status = "Failed";
                        _objResponceuser.errorMessage = "Email Allready Exsit !!";
                        return _objResponceuser;
                    }
                    else if (Return_Count == 2)
                    {
                        _objResponceuser.status = "Failed";
                        _objResponceuser.errorMessage = "Phone Number  Allready Exsit !!";
                        return _objResponceuser;
                    }
                    // 0 covers both an exception inside ValidationUser and a check that returned
                    // no rows; either one stops creation.
                    if (Return_Count == 0)
                    {
                        _objResponceuser.status = "Error";
                        _objResponceuser.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                        return _objResponceuser;
                    }
                    _return = 2;
                    _objResponceuser.errorMessage = "User Created Successfully !!";
                }
                // The chosen action (2, 3 or 4) goes in @_action with all of the caller's fields.
                // The write's result is not read, so status becomes Success unless the call
                // throws, and the catch turns a throw into Error.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", _return));
                _objListParam.Add(new MySqlParameter("@_firstName", _objInput.FirstName));
                _objListParam.Add(new MySqlParameter("@_lastName", _objInput.LastName));
                _objListParam.Add(new MySqlParameter("@_address", _objInput.Address));
                _objListParam.Add(new MySqlParameter("@_city", _objInput.City));
                _objListParam.Add(new MySqlParameter("@_stateID", _objInput.State));
                _objListParam.Add(new MySqlParameter("@_emailid", _objInput.EmailID));
                _objListParam.Add(new MySqlParameter("@_mobile", _objInput.PhoneNo));
                _objListParam.Add(new MySqlParameter("@_userID", _objInput.UserID));
                _objListParam.Add(new MySqlParameter("@_password", _objInput.Password));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", _objInput.ProfileImagePath));
                _objListParam.Add(new MySqlParameter("@_UserType", "ADMINUSER"));
                objDAL.SP_Responce_return("Sp_Admin_Update_Admin_User", _objListParam.ToArray());
                _objResponceuser.status = "Success";
                return _objResponceuser;
            }
            catch (Exception ex)
            {
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                _objResponceuser.status = "Error";
                _objResponceuser.errorMessage = "Something went wrong, Please try again !!";
                return _objResponceuser;
            }
        }

        /// <summary>
        /// strFID selects the operation: 1 sends action 6 and reports activation, 2 sends action 5
        /// and reports deactivation. strID is the only value passed to the procedure.
        /// </summary>
        public ResponseConform ActiveDeactiveAdminUser(int strID, int strstsID, int strFID)
        {
            ResponseConform _objUpdateResultuser = new ResponseConform();
            try
            {
                _objListParam = new List<MySqlParameter>();
                if (strFID == 1)
                {
                    _objListParam.Add(new MySqlParameter("@_action", 6));
                }
                if (strFID == 2)
                {
                    _objListParam.Add(new MySqlParameter("@_action", 5));
                }
                // These slots declare only a type and carry no value, so the call sends the same
                // parameter names as the other procedure calls here with just @_userID filled in.
                _objListParam.Add(new MySqlParameter("@_firstName", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_lastName", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_address", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_city", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_stateID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_emailid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_mobile", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_userID",strID));
                _objListParam.Add(new MySqlParameter("@_password", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_UserType", MySqlDbType.Decimal));
                objDAL.SP_Responce_return("Sp_Admin_Update_Admin_User", _objListParam.ToArray());
                _objUpdateResultuser.status = "Success";
                if (strFID == 1)
                {
                    _objUpdateResultuser.errorMessage = "User Activated Successfully !! ";
                }
                else
                {
                    _objUpdateResultuser.errorMessage = "User DeActivated Successfully !! ";
                }
                return _objUpdateResultuser;
            }
            catch (Exception ex)
            {
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                _objUpdateResultuser.status = "Error";
                _objUpdateResultuser.errorMessage = "Something went wrong, Please try again !!";
                return _objUpdateResultuser;
            }
        }
        /// <summary>
        /// Lists admin users via action 7, sending only the action and the ADMINUSER user type as
        /// values. Each row becomes a new StoreUserDetails, with StateName taken from the Name
        /// column and IsActive from Status.
        /// </summary>
        public List<StoreUserDetails> GetAdminUserList()
        {
            StoreUserDetails _objstoreuserdetail = new StoreUserDetails();
            List<StoreUserDetails> _AlluserList = new List<StoreUserDetails>();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 7));
                _objListParam.Add(new MySqlParameter("@_firstName", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_lastName", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_address", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_city", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_stateID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_emailid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_mobile", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_userID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_password", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_ProfileImagePath", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_UserType", "ADMINUSER"));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("Sp_Admin_Update_Admin_User", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objstoreuserdetail = new StoreUserDetails();
                        _objstoreuserdetail.UserID = Convert.ToString(item["UserID"].ToString());
                        _objstoreuserdetail.StoreID = Convert.ToString(item["StoreID"]);
                        _objstoreuserdetail.FirstName = item["FirstName"].ToString();
                        _objstoreuserdetail.LastName = item["LastName"].ToString();
                        _objstoreuserdetail.Address = item["Address"].ToString();
                        _objstoreuserdetail.City = item["City"].ToString();
                        _objstoreuserdetail.State = item["StateID"].ToString();
                        _objstoreuserdetail.StateName = item["Name"].ToString();
                        _objstoreuserdetail.EmailID = item["EmailID"].ToString();
                        _objstoreuserdetail.Password = item["Password"].ToString();
                        // CreateDate is reformatted as day/month/four-digit year. A DBNull here
                        // makes Convert.ToDateTime throw, which ends the loop early.
                        _objstoreuserdetail.CreateDate = string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(item["CreateDate"]));
                        _objstoreuserdetail.PhoneNo = item["PhoneNo"].ToString();
                        _objstoreuserdetail.IsActive = Convert.ToString(item["Status"]);
                        _objstoreuserdetail.ProfileImagePath = Convert.ToString(item["ProfileImagePath"]);
                        _AlluserList.Add(_objstoreuserdetail);
                    }
                }
                return _AlluserList;
            }
            catch (Exception ex)
            {
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                // Returns whatever rows were mapped before the exception, so a failure partway
                // through the loop yields a partial list rather than an error.
                return _AlluserList;
            }
        }

        /// <summary>
        /// Deletes the user row directly, building the query from the numeric id. There is no
        /// try/catch, so a database exception reaches the caller. Success is reported whatever
        /// number of rows the delete affected.
        /// </summary>
        public ResponseConform DeleteUser(long id)
        {
            ResponseConform _objresponse = new ResponseConform();
            string strQuery = " Delete From tbl_user_master where UserID=" + id.ToString();
            objDAL.ExecuteNonQuery_IUD(strQuery);
            _objresponse.status = "Success";
            _objresponse.errorMessage = "Record Deleted Successfully !!";
            return _objresponse;
        }
    }
}
