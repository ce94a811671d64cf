/*
 * Reads and edits menu-access rows in the user_rights table and reports how far a store's setup
 * has progressed. Each user_rights row keeps comma-separated id lists in its UserId and StoreAdmin
 * columns, and CheckUserExists is the membership test shared by every method that reads them.
 * GetMenu filters rows for one caller using the user type and the session's IsSuperAdmin flag. The
 * two update methods call GetAllMenu once per input item to get the stored list, then write a new
 * list with one id added or removed. Each method catches its exceptions, returns a response with
 * status "Success" or "Error", and logs the error with the session's UserId, so all of them need
 * an HttpContext with a session.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    public class DBUserRights
    {
        /// <summary>
        /// Splits the list on commas and compares each piece exactly with userid, so partial
        /// matches do not count: "3,17," holds "17" but not "7". Split always returns at least one
        /// element, and a trailing comma adds an empty last piece. A null users list throws.
        /// </summary>
        public bool CheckUserExists(string users, string userid)
        {
            bool flag = false;
            string[] userArrary = users.Split(',');
            if (userArrary.Length > 0)
            {
                foreach (string user in userArrary)
                {
                    if (user.Equals(userid))
                        flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// Returns the active menu rows for type, sorted by Rank, and keeps only those the caller
        /// may see. When no rows come back, the list is not created and status and message are not
        /// assigned here.
        /// </summary>
        public GetUserRightsResponse GetMenu(string user, string type, string usertype = "")
        {
            GetUserRightsResponse _response = new GetUserRightsResponse();
            MySqlHelper _sql = new MySqlHelper();
            string strcommand=string.Empty;
            string userrole = string.Empty;
            try
            {
                // Only type is escaped. The other parts of the query are fixed text.
                strcommand = "select * from user_rights where  Type='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(type) + "' and IsActive=1";
                // Store admins also get the active rows of type 'Store'. UNION drops rows that
                // appear in both results, and the trailing ORDER BY sorts the combined set.
                if (usertype == (ConstantUserType._StoreAdmin))
                    strcommand += " union select * from  user_rights where type='Store' and IsActive=1";
                strcommand += " order by Rank asc";
                DataTable resultset = new DataTable();
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    _response.ListUserRights = new List<UserRights>();
                    foreach (DataRow row in resultset.Rows)
                    {
                        UserRights UserRights_ = new UserRights();
                        UserRights_.Id = Convert.ToString(row["Id"]);
                        UserRights_.MenuId = Convert.ToString(row["MenuId"]);
                        UserRights_.MenuName = Convert.ToString(row["MenuName"]);
                        UserRights_.User = Convert.ToString(row["UserId"]);
                        UserRights_.StoreAdmin = Convert.ToString(row["StoreAdmin"]);
                        UserRights_.Type = Convert.ToString(row["Type"]);
                        UserRights_.ParentId = Convert.ToString(row["ParentId"]);
                        UserRights_.Rank = Convert.ToString(row["Rank"]);
                        UserRights_.URL = Convert.ToString(row["URL"]);
                        UserRights_.Icon = Convert.ToString(row["Icon"]);

                        // For store admins, rows of Type "StoreAdmin" need the user in the
                        // StoreAdmin list. Every other row, including the unioned Store rows, is
                        // added without a check.
                        if (usertype == (ConstantUserType._StoreAdmin))
                        {
                            if (UserRights_.Type == ("StoreAdmin"))
                            {
                                if (CheckUserExists(UserRights_.StoreAdmin, user))
                                    _response.ListUserRights.Add(UserRights_);

                            }
                            else
                            {
                                    _response.ListUserRights.Add(UserRights_);
                            }
                        }
                        else
                        {
                            // The session is read again for each row. A value of "1" shows all
                            // rows, and any other value, null included, limits the result to rows
                            // whose UserId list contains the user.
                            string UserRole = Convert.ToString(HttpContext.Current.Session["IsSuperAdmin"]);
                            if (UserRole != "1")
                            {
                                if (CheckUserExists(UserRights_.User, user))
                                {
                                    _response.ListUserRights.Add(UserRights_);
                                }
                            }
                            else
                            {
                                _response.ListUserRights.Add(UserRights_);
                            }
                        }


                    }
                    _response.status = "Success";
                    _response.message = "";
                }
            }
            catch (Exception ex)
            {
                _response.message = ex.Message;
                _response.status = "Error";
                // Convert.ToInt32 turns a missing session value into 0. A non-numeric value throws
                // here, inside the catch block.
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("GetMenu ", "GetMenu", ex.Message.ToString(), Convert.ToString(UserId), "0", "Admin Panel Side");
            }
            return _response;
        }
        /// <summary>
        /// Loads every active row of the given type without filtering by user. Type, Rank, URL and
        /// Icon are left unset on the results. The update methods below use it to read the current
        /// id lists.
        /// </summary>
        public GetUserRightsResponse GetAllMenu(string type)
        {
            GetUserRightsResponse _response = new GetUserRightsResponse();
            MySqlHelper _sql = new MySqlHelper();
            string strcommand = string.Empty;
            try
            {
                strcommand = "select * from user_rights where  Type='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(type) + "' and IsActive=1 order by Rank ";
                DataTable resultset = new DataTable();
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    _response.ListUserRights = new List<UserRights>();
                    foreach (DataRow row in resultset.Rows)
                    {
                        UserRights UserRights_ = new UserRights();
                        UserRights_.Id = Convert.ToString(row["Id"]);
                        UserRights_.MenuId = Convert.ToString(row["MenuId"]);
                        UserRights_.MenuName = Convert.ToString(row["MenuName"]);
                        UserRights_.User = Convert.ToString(row["UserId"]);
                        UserRights_.StoreAdmin = Convert.ToString(row["StoreAdmin"]);
                        UserRights_.ParentId = Convert.ToString(row["ParentId"]);
                        _response.ListUserRights.Add(UserRights_);
                    }
                    _response.status = "Success";
                    _response.message = "";
                }
            }
            catch (Exception ex)
            {
                _response.message = ex.Message;
                _response.status = "Error";
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("GetMenu ", "GetMenu", ex.Message.ToString(), Convert.ToString(UserId), "0", "Admin Panel Side");
            }
            return _response;
        }
        /// <summary>
        /// Adds a user to, or removes one from, the UserId list of each listed menu row. Items with
        /// an empty User or Id are skipped. Updates run one at a time with no transaction, so a
        /// failure partway through leaves earlier rows already changed and still returns "Error".
        /// </summary>
        public GetUserRightsResponse UpdateRights(List<UserRights> objUserRights, string type="")
        {
            GetUserRightsResponse _response = new GetUserRightsResponse();
            GetUserRightsResponse _rightResponse = new GetUserRightsResponse();
            MySqlHelper _sql = new MySqlHelper();
            string _rid = string.Empty;
            string _users = string.Empty;
            string strcommand = "";

            try
            {
                foreach(UserRights _User in objUserRights)
                {
                    if (!string.IsNullOrEmpty(_User.User) && !string.IsNullOrEmpty(_User.Id))
                    {
                        _rid = _User.Id;
                        // Runs the full query again for each item, so later items see lists
                        // written by earlier ones. If no row has this Id, rights is null and the
                        // next dereference throws into the catch.
                        UserRights rights = GetAllMenu(type).ListUserRights.Where(x => x.Id == _User.Id).FirstOrDefault();
                        // A User value ending in ":remove" asks for removal. Any other value is a
                        // single id to add.
                        if (_User.User.Contains(":remove"))
                        {
                            string _newAccess = "";
                            string _toremove = "";
                            
                            _toremove = (_User.User).Replace(":remove", "");
                            if (CheckUserExists(rights.User, _toremove))
                            {
                                   // A comma is put in front so the first id can match ",id," as
                                   // well. Example: stored "3,7,9," and removal of "7" give
                                   // ",3,7,9,", then ",3,9,", and after Substring(1) the result is
                                   // "3,9,". The last id matches only when the stored list ends
                                   // with a comma, as lists built by the add branch do.
                                   _newAccess = "," + rights.User;
                                _newAccess = _newAccess.Replace("," + _toremove + ",", ",").Substring(1);
                                _users = _newAccess;
                                // Convert.ToInt32 throws FormatException for a non-numeric Id,
                                // which ends the loop in the catch.
                                strcommand = "update user_rights set UserId='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_users) + "' where Id=" + (Convert.ToInt32(_rid)).ToString();
                                int res = _sql.ExecuteNonQuery_IUD(strcommand);
                            }

                        }
                        else
                        {
                            // Adds the id only when it is not already present, so repeated
                            // requests do not duplicate it. The new list is the stored text plus
                            // the id and a comma: "3,9," and "5" give "3,9,5,", and an empty list
                            // gives "5,".
                            if (!CheckUserExists(rights.User, _User.User))
                            {
                                _users = rights.User + _User.User + ",";
                                strcommand = "update user_rights set UserId='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_users) + "' where Id=" + (Convert.ToInt32(_rid)).ToString();
                                int res = _sql.ExecuteNonQuery_IUD(strcommand);
                            }
                           
                        }

                       
                    }
                }
               
                // Reports success even when every item was skipped or nothing changed.
                _response.message = "User Rights updated successfully";
                _response.status = "Success";
            }
            catch (Exception ex)
            {
                _response.message = ex.Message;
                _response.status = "Error";
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("UpdateRights ", "UpdateRights", ex.Message.ToString(), Convert.ToString(UserId), "0", "Admin Panel Side");
            }
            return _response;
        }
        /// <summary>
        /// Same add/remove steps as UpdateRights, but it reads and writes the StoreAdmin column.
        /// GetMenu checks that column for StoreAdmin-type rows.
        /// </summary>
        public GetUserRightsResponse UpdateStoreAdminRights(List<UserRights> objUserRights, string type = "")
        {
            GetUserRightsResponse _response = new GetUserRightsResponse();
            GetUserRightsResponse _rightResponse = new GetUserRightsResponse();
            MySqlHelper _sql = new MySqlHelper();
            string _rid = string.Empty;
            string _users = string.Empty;
            string strcommand = "";

            try
            {
                foreach (UserRights _User in objUserRights)
                {
                    if (!string.IsNullOrEmpty(_User.User) && !string.IsNullOrEmpty(_User.Id))
                    {
                        _rid = _User.Id;
                        UserRights rights = GetAllMenu(type).ListUserRights.Where(x => x.Id == _User.Id).FirstOrDefault();
                        if (_User.User.Contains(":remove"))
                        {
                            string _newAccess = "";
                            string _toremove = "";

                            _toremove = (_User.User).Replace(":remove", "");
                            // Removal uses the same leading-comma replace as in UpdateRights. A
                            // list such as "4,8," with "4" removed gives "8,".
                            if (CheckUserExists(rights.StoreAdmin, _toremove))
                            {
                                _newAccess = "," + rights.StoreAdmin;
                                _newAccess = _newAccess.Replace("," + _toremove + ",", ",").Substring(1);
                                _users = _newAccess;
                                strcommand = "update user_rights set StoreAdmin='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_users) + "' where Id=" + (Convert.ToInt32(_rid)).ToString();
                                int res = _sql.ExecuteNonQuery_IUD(strcommand);
                            }

                        }
                        else
                        {
                            if (!CheckUserExists(rights.StoreAdmin, _User.User))
                            {
                                // Appends the id and a trailing comma to StoreAdmin, which keeps
                                // later removals of the last id working.
                                _users = rights.StoreAdmin + _User.User + ",";
                                strcommand = "update user_rights set StoreAdmin='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_users) + "' where Id=" + (Convert.ToInt32(_rid)).ToString();
                                int res = _sql.ExecuteNonQuery_IUD(strcommand);
                            }
                        }


                    }
                }

                _response.message = "Store Admin Rights updated successfully";
                _response.status = "Success";
            }
            catch (Exception ex)
            {
                _response.message = ex.Message;
                _response.status = "Error";
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("UpdateRights ", "UpdateRights", ex.Message.ToString(), Convert.ToString(UserId), "0", "Admin Panel Side");
            }
            return _response;
        }
        #region Check Store Registeration Details
        /// <summary>
        /// Builds one record of YES/NO flags for a store, checking the related tables in order. On
        /// success the response list always holds exactly that one record. Because id is an int,
        /// its text in the queries can only be digits and a sign.
        /// </summary>
        public GetRegDetails GetREgisterationdetil(int id)
        {
            DataTable resultset = new DataTable();
            GetRegDetails _response = new GetRegDetails();
            MySqlHelper _sql = new MySqlHelper();
            RegisterationDEtails obj = new RegisterationDEtails();
            List<RegisterationDEtails> lstregistration = new List<RegisterationDEtails>();
            string strcommand = "";
            try
            {
                //********Start Check Store Master*********
                strcommand = "select * from tbl_storemaster where storeid=" + id.ToString() + "";
                // Any row in the store master table marks the store as registered.
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    obj.StoreReg = "YES";                
                 
                }
                else
                {
                    obj.StoreReg = "NO";

                
                }


                // Any tax code row for the store sets TaxCode to YES.
                strcommand = "select * from tbl_taxcode_master where storeid=" + id.ToString() + "";
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    obj.TaxCode = "YES";
                }
                else
                {
                    obj.TaxCode = "NO";
                }


                //********Start Check Store Setting*********
                strcommand = "select * from tbl_store_setting_details where storeid=" + id.ToString() + "";
                // The settings query reuses resultset, and the check below depends on this result.
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    // If there are several settings rows, the values from the last row win.
                    foreach (DataRow row in resultset.Rows)
                    {
                        // Convert.ToString gives "" for DBNull, so a NULL column counts as missing
                        // in the check below.
                        obj.delivery_charge_constant = Convert.ToString(row["delivery_charge_constant"]);
                        obj.selfpicup_service_charge = Convert.ToString(row["selfpicup_service_charge"]);
                        obj.delivery_charge_percent = Convert.ToString(row["delivery_charge_percent"]);
                        obj.delivery_miles_allowed = Convert.ToString(row["delivery_miles_allowed"]);
                        obj.Store_Order_Terms = Convert.ToString(row["Store_Order_Terms"]);
                        obj.purchase_limit = Convert.ToString(row["purchase_limit"]);
                        obj.delivery_setup_minutes = Convert.ToString(row["delivery_setup_minutes"]);
                        obj.StorePaymentKey = Convert.ToString(row["PaymentGetwayKey"]);
                        obj.PaymentGatewayUsername = Convert.ToString(row["PaymentGatewayUsername"]);
                        obj.PaymentGatewayPassword = Convert.ToString(row["PaymentGatewayPassword"]);
                        obj.TimeForItemUpdate = Convert.ToString(row["MinutesForItemUpdate"]);
                    }
                }
                // StoreSetting is YES only when a settings row exists and all eleven copied fields
                // are non-empty. Even one blank field, such as the payment password, gives NO.
                if (resultset.Rows.Count > 0 && obj.delivery_charge_constant != "" && obj.selfpicup_service_charge != "" && obj.delivery_charge_percent != "" && obj.delivery_miles_allowed != "" &&
                    obj.Store_Order_Terms != "" && obj.purchase_limit != "" && obj.delivery_setup_minutes != "" && obj.StorePaymentKey != "" && obj.PaymentGatewayUsername != "" 
                    && obj.PaymentGatewayPassword != "" && obj.TimeForItemUpdate != "")
                {
                    obj.StoreSetting = "YES";
                }
                else
                {
                    obj.StoreSetting = "NO";
                }
                //********End Check Store Setting*********

                //********Start Check Store Data Upload Category*********
                strcommand = "select * from tbl_store_category_ids_for_data_upload where storeid=" + id.ToString() + "";
                // Any row listing upload category ids for the store sets DataUploadCategory to
                // YES.
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    obj.DataUploadCategory = "YES";
                }
                else
                {
                    obj.DataUploadCategory = "NO";
                }
                //********End Check Store Data Upload Category*********

                //********Start Check Delivery Through*********

                strcommand = "select * from tbl_store_delivery_through_master where storeid=" + id.ToString() + "";
                // When a delivery-through master row exists, the store gets the first delivery
                // type label. Its charge flag then depends only on whether charge detail rows
                // exist.
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    strcommand = "select * from tbl_store_delivery_through_charge_details where storeid=" + id.ToString() + "";
                    resultset = _sql.DataTable_return(strcommand);
                    obj.DeliveryThroughType = "DOOR DASH DELIVERY";
                    obj.DeliveryThroughChrge = resultset.Rows.Count > 0 ? "YES" : "NO";
                }
                else
                {
                    // With no master row the store is treated as self delivery, and the charge
                    // flag is NO without querying the charge table.
                    obj.DeliveryThroughType = "SELF DELIVERY";
                    obj.DeliveryThroughChrge = "NO";
                }
                strcommand = "select * from tbl_deliveryboy_detail where storeid=" + id.ToString() + "";
                // Checked in every case, whatever delivery type was chosen above.
                resultset = _sql.DataTable_return(strcommand);
                if (resultset.Rows.Count > 0)
                {
                    obj.DeliveryBoy = "YES";
                }
                else
                {
                    obj.DeliveryBoy = "NO";
                }
                //********End Check Delivery Through*********

                lstregistration.Add(obj);
                // The success text goes in errormessage, the same field the catch block fills.
                _response.ListRegDetails = lstregistration;
                _response.errormessage = "Record Get Successfully !!";
                _response.status = "Success";
            }
            catch (Exception ex)
            {
                _response.errormessage = ex.Message;
                _response.status = "Error";
                // As in the other methods, a missing session UserId is logged as 0.
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("UpdateRights ", "UpdateRights", ex.Message.ToString(), Convert.ToString(UserId), "0", "Admin Panel Side");
            }
            return _response;
        }
        #endregion
    }
}
