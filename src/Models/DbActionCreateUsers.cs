/*
 * Reads and updates store-panel user and store records through MySQL stored procedures, and signs
 * users in. Login runs a direct query on tbl_user_master and, on a match, stores the user's ID,
 * store ID and profile fields in the ASP.NET session. UpdateStoreDetailProfile and ChangePassWord
 * later read StoreID and UserId back from that session, so they depend on Login having run earlier
 * in the same session. Every call to SP_Store_User here sends the same fourteen named parameters
 * and differs only in the _action number and which slots carry real values. GetUserDetailData is
 * the shared read path for ChangePassWord and GetUserDetails, and the write methods report results
 * through a status and message object instead of throwing.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace Allarel.Models
{
    public class DbActionCreateUsers
    {
        /// <summary>
        /// Used by every method. _ds and _objListParam are instance fields that each call
        /// overwrites, so after any call they hold that call's parameters and result.
        /// </summary>
        MySqlHelper _objMySqlhelper = new MySqlHelper();
        DataSet _ds;
        List<MySqlParameter> _objListParam;

        /// <summary>
        /// Sends action 7 to SP_Store_User with the profile fields from the input. The user is
        /// chosen by the UserID carried on the input, not by the session.
        /// </summary>
        public ResponseConform UpdateUserDetail(UpateStoreUserProfile _objInput)
        {
            // Runs before the try block, so a UserID that is not a number throws FormatException
            // to the caller instead of producing an Error response. A null string converts to 0.
            long UserID = Convert.ToInt64(_objInput.UserID);
            ResponseConform obj = new ResponseConform();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 7));
                // The MySqlParameter(name, MySqlDbType) overload gives the parameter a type but
                // sets no value. The same pattern fills other slots throughout this class.
                _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
                // Slots that this action does not use, including _Password and _ProfileImagePath
                // below, are filled with empty strings.
                _objListParam.Add(new MySqlParameter("_UserType", string.Empty));
                _objListParam.Add(new MySqlParameter("_FirstName", _objInput.FirstName));
                _objListParam.Add(new MySqlParameter("_LastName", _objInput.LastName));
                _objListParam.Add(new MySqlParameter("_PhoneNo", _objInput.PhoneNo));
                _objListParam.Add(new MySqlParameter("_Address", _objInput.Address));
                _objListParam.Add(new MySqlParameter("_City", _objInput.City));
                _objListParam.Add(new MySqlParameter("_State", _objInput.State));
                _objListParam.Add(new MySqlParameter("_EmailID", _objInput.EmailID));
                _objListParam.Add(new MySqlParameter("_Password", string.Empty));
                _objListParam.Add(new MySqlParameter("_ProfileImagePath", string.Empty));
                _objListParam.Add(new MySqlParameter("_CreateDate", DateTime.Now));
                _objListParam.Add(new MySqlParameter("_UserID", UserID));
                // A helper result of 2 is the only value treated as failure. Any other number,
                // including 0, is reported as Success.
                int IsExists = _objMySqlhelper.SP_Responce_return("SP_Store_User", _objListParam.ToArray());
                if (IsExists == 2)
                {
                    obj.status = "Failed";
                    obj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                else
                {
                    obj.status = "Success";
                    obj.errorMessage = "Record Updated Successfully !!";
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller gets the generic Error status,
                // not the exception.
                CommonMethods.ErrorLogEntryPanel("Store->UpdateUserDetail", "UpdateUserDetail()", ex.Message, "0", "", "Store Admin Panel");
                obj.status = "Error";
                obj.errorMessage = "Something went wrong, Please try again !!";
            }
            return obj;
        }

        /// <summary>
        /// Updates the store row through SP_Store_UpdateStore with action 2, using its own
        /// parameter set rather than the SP_Store_User layout. When the session has no StoreID, the
        /// call goes out with store ID 0.
        /// </summary>
        public ResponseConform UpdateStoreDetailProfile(UpateStoreDetailProfile _objInput)
        {
            long _storeID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            ResponseConform obj = new ResponseConform();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("_storeID", _storeID));
                _objListParam.Add(new MySqlParameter("_StoreName", _objInput.StoreName));
                _objListParam.Add(new MySqlParameter("_Address1", _objInput.Address1));
                _objListParam.Add(new MySqlParameter("_Address2", _objInput.Address2));
                _objListParam.Add(new MySqlParameter("_ZipCode", _objInput.ZipCode));
                _objListParam.Add(new MySqlParameter("_City", _objInput.City));
                _objListParam.Add(new MySqlParameter("_StateID", _objInput.StateID));
                _objListParam.Add(new MySqlParameter("_EmailID", _objInput.EmailID));
                _objListParam.Add(new MySqlParameter("_Latitude", _objInput.Latitude));
                _objListParam.Add(new MySqlParameter("_Longititude", _objInput.Longititude));
                _objListParam.Add(new MySqlParameter("_MobileNumber", _objInput.MobileNumber));

                // Same rule as the user update: 2 means Failed, anything else means Success.
                int IsExists = _objMySqlhelper.SP_Responce_return("SP_Store_UpdateStore", _objListParam.ToArray());
                if (IsExists == 2)
                {
                    obj.status = "Failed";
                    obj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                else
                {
                    obj.status = "Success";
                    obj.errorMessage = "Record Updated Successfully !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UpdateUserDetail", "UpdateUserDetail()", ex.Message, "0", "", "Store Admin Panel");
                obj.status = "Error";
                obj.errorMessage = "Something went wrong, Please try again !!";
            }
            return obj;
        }

        /// <summary>
        /// Checks the submitted old password against the one stored for the session user, then
        /// writes the new one with SP_Store_User action 8. Convert.ToInt32 on a missing session
        /// value yields 0, so without a login the lookup runs for user 0.
        /// </summary>
        public ReturnConformation ChangePassWord(AdminChangePassword _objin)
        {
            ReturnConformation obj = new ReturnConformation();
            _AdminCreateUser objdata = new _AdminCreateUser();
            try
            {
                int _UserId =Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                int _storeID = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
                string _oldpassword = string.Empty;
                _ds = new DataSet();
                // Action 6 reads the user's row. The Password column of the first row is compared
                // with a plain, case-sensitive string equality.
                _ds = GetUserDetailData(Convert.ToInt64(_UserId), 6);
                // If GetUserDetailData hit an error, it returns a DataSet with no tables, so
                // Tables[0] throws here and the catch returns Error. When the query returns no
                // rows, the comparison below is made against an empty string.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _oldpassword = Convert.ToString(_ds.Tables[0].Rows[0]["Password"]);
                    }
                }
                if (_oldpassword == _objin.oldpassword)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 8));
                    _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_UserType", string.Empty));
                    _objListParam.Add(new MySqlParameter("_UserID", _UserId));
                    _objListParam.Add(new MySqlParameter("_FirstName", string.Empty));
                    _objListParam.Add(new MySqlParameter("_LastName", string.Empty));
                    _objListParam.Add(new MySqlParameter("_PhoneNo", string.Empty));
                    _objListParam.Add(new MySqlParameter("_Address", string.Empty));
                    _objListParam.Add(new MySqlParameter("_City", string.Empty));
                    _objListParam.Add(new MySqlParameter("_State", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_EmailID", string.Empty));
                    // For action 8 only _UserID and _Password carry values, and the new password
                    // is sent as it came in.
                    _objListParam.Add(new MySqlParameter("_Password", _objin.newpassword));
                    _objListParam.Add(new MySqlParameter("_ProfileImagePath", string.Empty));
                    _objListParam.Add(new MySqlParameter("_CreateDate", DateTime.Now));
                    int IsExists = _objMySqlhelper.SP_Responce_return("SP_Store_User", _objListParam.ToArray());
                    if (IsExists == 2)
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
                    // No update is attempted when the old password differs.
                    obj.Status = "Failed";
                    obj.ErrorMsg = "Your Old Password Is Not Matched !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->ChangePassWord", "ChangePassWord()", ex.Message, "0", "", "Store Admin Panel");
                obj.Status = "Error";
                obj.ErrorMsg = "Something went wrong, Please try again !!";
            }
            return obj;
        }

        /// <summary>
        /// Maps the action-6 result for _UserID into a profile object. Every row overwrites the
        /// same object, so with several rows the last one wins. On any exception the error is
        /// logged, and the object comes back with nothing filled in from the database.
        /// </summary>
        public UpateStoreUserProfile GetUserDetails(long _UserID)
        {
            UpateStoreUserProfile objList = new UpateStoreUserProfile();
            try
            {
                _ds = new DataSet();
                _ds = GetUserDetailData(_UserID, 6);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objList.UserID = Convert.ToString(dr["UserID"]);
                        objList.FirstName = Convert.ToString(dr["FirstName"]);
                        objList.LastName = Convert.ToString(dr["LastName"]);
                        // An empty Address is replaced by the LastName value, so that field then
                        // repeats the last name. Convert.ToString turns a database NULL into an
                        // empty string, so a NULL address takes the same fallback.
                        objList.Address = Convert.ToString(dr["Address"]) == "" ? Convert.ToString(dr["LastName"]) : Convert.ToString(dr["Address"]);
                        objList.City = Convert.ToString(dr["City"]);
                        objList.EmailID = Convert.ToString(dr["EmailID"]);
                       
                        objList.PhoneNo = Convert.ToString(dr["PhoneNo"]);
                        // The State property is filled from the StateID column.
                        objList.State = Convert.ToString(dr["StateID"]);
                       
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetUserDetails", "GetUserDetails()", ex.Message, "0", "", "Store Admin Panel");
            }
            return objList;
        }

        /// <summary>
        /// Reads store fields with SP_Store_User action 9. The store ID comes from the caller
        /// rather than the session, unlike UpdateStoreDetailProfile. As in GetUserDetails, the last
        /// row wins, and a failure is logged and leaves the object unfilled.
        /// </summary>
        public UpateStoreDetailProfile GetStoreDetailsProfile(long _storeID)
        {
            UpateStoreDetailProfile objList = new UpateStoreDetailProfile();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 9));
                _objListParam.Add(new MySqlParameter("_storeID", _storeID));
                _objListParam.Add(new MySqlParameter("_UserType", string.Empty));
                _objListParam.Add(new MySqlParameter("_UserID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_FirstName", string.Empty));
                _objListParam.Add(new MySqlParameter("_LastName", string.Empty));
                _objListParam.Add(new MySqlParameter("_PhoneNo", string.Empty));
                _objListParam.Add(new MySqlParameter("_Address", string.Empty));
                _objListParam.Add(new MySqlParameter("_City", string.Empty));
                _objListParam.Add(new MySqlParameter("_State", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_EmailID", string.Empty));
                _objListParam.Add(new MySqlParameter("_Password", string.Empty));
                _objListParam.Add(new MySqlParameter("_ProfileImagePath", string.Empty));
                _objListParam.Add(new MySqlParameter("_CreateDate", DateTime.Now));

                _ds = new DataSet();
                // Only _action and _storeID carry meaningful values here. _UserID and _State are
                // sent typed but without a value.
                _ds = _objMySqlhelper.SP_DataSet_return("SP_Store_User", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objList.StoreName = Convert.ToString(dr["StoreName"]);
                        objList.Address1 = Convert.ToString(dr["Address1"]);
                        objList.Address2 = Convert.ToString(dr["Address2"]);
                        objList.City = Convert.ToString(dr["City"]);
                        objList.StateID = Convert.ToString(dr["StateID"]);
                        objList.ZipCode = Convert.ToString(dr["ZipCode"]);
                        objList.Latitude = Convert.ToString(dr["Latitude"]);
                        objList.Longititude = Convert.ToString(dr["Longititude"]);
                        objList.EmailID = Convert.ToString(dr["EmailID"]);
                        objList.MobileNumber = Convert.ToString(dr["MobileNumber"]);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreDetailsProfile", "GetStoreDetailsProfile()", ex.Message, "0", "", "Store Admin Panel");
            }
            return objList;
        }

        /// <summary>
        /// Shared read used by ChangePassWord and GetUserDetails, which both pass action 6. Only
        /// _action and _UserID carry real values. The result is also kept in the _ds field.
        /// </summary>
        public DataSet GetUserDetailData(long _UserID, int _action)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", _action));
                _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_UserType", string.Empty));
                _objListParam.Add(new MySqlParameter("_UserID", _UserID));
                _objListParam.Add(new MySqlParameter("_FirstName", string.Empty));
                _objListParam.Add(new MySqlParameter("_LastName", string.Empty));
                _objListParam.Add(new MySqlParameter("_PhoneNo", string.Empty));
                _objListParam.Add(new MySqlParameter("_Address", string.Empty));
                _objListParam.Add(new MySqlParameter("_City", string.Empty));
                _objListParam.Add(new MySqlParameter("_State", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_EmailID", string.Empty));
                _objListParam.Add(new MySqlParameter("_Password", string.Empty));
                _objListParam.Add(new MySqlParameter("_ProfileImagePath", string.Empty));
                _objListParam.Add(new MySqlParameter("_CreateDate", DateTime.Now));
                _ds = new DataSet();
                _ds = _objMySqlhelper.SP_DataSet_return("SP_Store_User", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetUserDetails", "GetUserDetails()", ex.Message, "0", "", "Store Admin Panel");
                // On failure the returned DataSet has no tables at all. A caller that indexes
                // Tables[0] then throws and falls into its own catch.
                _ds = new DataSet();
            }
            return _ds;
        }

        /// <summary>
        /// Builds map markers for the order number passed in id, using SP_Store_GetDelstocustLoc.
        /// The first result table takes precedence, and the second is read only when the first is
        /// empty.
        /// </summary>
        public DeliveryBoyLocationList GetDeliveryBoyLocationDetails(long _storeID, string id)
        {
            DeliveryBoyLocationList objlist_ = new DeliveryBoyLocationList();
            List<DeliveryBoyLocationbound> lstLat = new List<DeliveryBoyLocationbound>();
            List<DeliveryBoyLocation> objlist = new List<DeliveryBoyLocation>();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_ordernumber", id));
                _ds = new DataSet();
                _ds = _objMySqlhelper.SP_DataSet_return("SP_Store_GetDelstocustLoc", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        DeliveryBoyLocation obj = new DeliveryBoyLocation();
                        // title and description both hold the same full name, made of first and
                        // last name joined by a space.
                        obj.title = Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"]);
                        obj.lat = Convert.ToString(dr["Latitude"]);
                        obj.lng = Convert.ToString(dr["Longititude"]);
                        obj.description = Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"]);
                        obj.delid = Convert.ToString(dr["DeliveryBoyID"]);
                        // When table 0 has rows, the marker's destination is taken from the
                        // custlat and custlong columns.
                        obj.DestiLat = Convert.ToString(dr["custlat"]);
                        obj.DestiLong = Convert.ToString(dr["custlong"]);
                        objlist.Add(obj);
                    }
                    objlist_.DelBoyLocList = objlist;
                }
                else if(_ds.Tables[1].Rows.Count > 0)
                {
                    DeliveryBoyLocation obj = new DeliveryBoyLocation();
                    obj.title = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]) + " " + Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                    obj.lat = Convert.ToString(_ds.Tables[1].Rows[0]["Latitude"]);
                    obj.lng = Convert.ToString(_ds.Tables[1].Rows[0]["Longititude"]);
                    obj.description = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]) + " " + Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                    obj.delid = Convert.ToString(_ds.Tables[1].Rows[0]["DeliveryBoyID"]);
                    obj.DestiLat = Convert.ToString(_ds.Tables[1].Rows[0]["stolat"]);
                    obj.DestiLong = Convert.ToString(_ds.Tables[1].Rows[0]["stolong"]);
                    objlist.Add(obj);
                    objlist_.DelBoyLocList = objlist;
                }
                // Success is set even when neither table had rows; in that case DelBoyLocList is
                // never assigned here.
                objlist_.status = "Success";
                objlist_.errorMessage = "get detail successfully!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreDetailsProfile", "GetStoreDetailsProfile()", ex.Message, "0", "", "Store Admin Panel");
                objlist_.status = "Failed";
                objlist_.errorMessage = "Something went wrong, Please try again !!";
            }
            return objlist_;
        }

        /// <summary>
        /// Returns 1 and fills the session when tbl_user_master has a row matching both EmailID and
        /// Password, otherwise 0. Both values pass through EscapeString before being spliced into
        /// the SQL text, and a null value becomes an empty string. There is no try/catch, so
        /// database errors reach the caller.
        /// </summary>
        public int Login(_AdminCreateUser _objInput)
        {
            DataSet ds = new DataSet();
            string SQLSelectQuery = "select * from tbl_user_master where EmailID='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.EmailID ?? string.Empty) + "' and Password='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.Password ?? string.Empty) + "'";
            ds = new DataSet();
            ds = _objMySqlhelper.DataSet_return(SQLSelectQuery);
            int isLogin = 0;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used, and every value is stored as a string.
                // UserId and StoreID set here are the values the other methods read back.
                HttpContext.Current.Session["UserId"] = ds.Tables[0].Rows[0]["UserID"].ToString();
                HttpContext.Current.Session["Username"] = ds.Tables[0].Rows[0]["FirstName"].ToString();
                HttpContext.Current.Session["StoreLastName"] = ds.Tables[0].Rows[0]["LastName"].ToString();
                HttpContext.Current.Session["StoreAddress"] = ds.Tables[0].Rows[0]["Address"].ToString();
                HttpContext.Current.Session["StoreEmailID"] = ds.Tables[0].Rows[0]["EmailID"].ToString();
                HttpContext.Current.Session["StorePhoneNO"] = ds.Tables[0].Rows[0]["PhoneNo"].ToString();
                HttpContext.Current.Session["StoreISAdmin"] = ds.Tables[0].Rows[0]["IsAdmin"].ToString();
                HttpContext.Current.Session["StoreIsSupreAdmin"] = ds.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                HttpContext.Current.Session["StoreID"] = ds.Tables[0].Rows[0]["StoreID"].ToString();
                HttpContext.Current.Session["StoreUserType"] = ds.Tables[0].Rows[0]["UserType"].ToString();
                isLogin = 1;
            }
            return isLogin;
        }
    }
}
