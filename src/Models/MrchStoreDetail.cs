using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allarel.Models
{
    // Merchant (store owner) app: login, store profile and settings, delivery boys and their wallet.
    // Works on the same tables and procedures as the store panel (DbActionCreateUsers, DbActionStoreSetting,
    // DbDeliveryBoy, DbDeliveryboyVolet) so that the app and the panel see the same data.
    public class MrchStoreDetail
    {
        /// <summary>
        /// This is the project's own helper, used only for the stored procedures. The query helpers
        /// below name the connector's static MySqlHelper with global:: because this unqualified
        /// name is taken.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// _ds and _objListParam are shared by all methods, so one instance must not serve two
        /// calls at once.
        /// </summary>
        DataSet _ds;
        List<MySqlParameter> _objListParam;

        #region Login / Logout

        public MrchProfileDetail MrchLogin(MrchStoreDetails _objInput)
        {
            MrchProfileDetail _objReturn = new MrchProfileDetail();
            try
            {
                string _query = "SELECT um.UserID, um.StoreID, um.FirstName, um.LastName, um.Address, um.City, um.StateID, um.EmailID, um.PhoneNo, um.UserType, " +
                    "st.Name AS StateName, ss.IsNotificationAllowed FROM tbl_user_master um " +
                    "LEFT JOIN tbl_state_master st ON st.ID = um.StateID " +
                    "LEFT JOIN tbl_store_setting_details ss ON ss.StoreID = um.StoreID " +
                    "WHERE um.EmailID = @emailID AND um.Password = @password AND um.UserType IN ('STOREADMIN', 'STOREUSER');";
                _ds = GetDataSet(_query,
                    new MySqlParameter("@emailID", DbValue(_objInput.EmailID)),
                    new MySqlParameter("@password", DbValue(_objInput.Password)));

                // A wrong e-mail, a wrong password, and a UserType other than STOREADMIN or
                // STOREUSER all get this same reply. When several rows match, the first one is
                // used.
                if (!HasRows(_ds))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Invalid Email ID Or Password !!";
                    return _objReturn;
                }

                DataRow dr = _ds.Tables[0].Rows[0];
                // A new token is made on every login: 32 hex digits without dashes ("N" format).
                string _authToken = Guid.NewGuid().ToString("N");

                // One device per store receives the merchant push notifications.
                string _login = "DELETE FROM tbl_mrch_login_details WHERE StoreID = @storeID; " +
                    "INSERT INTO tbl_mrch_login_details (StoreID, DeivceTokenID, DeviceType, AuthToken, LoginDate) VALUES (@storeID, @deviceToken, @deviceType, @authToken, NOW()); " +
                    "UPDATE tbl_user_master SET DeviceType = COALESCE(@deviceType, DeviceType) WHERE UserID = @userID;";
                // Deleting by StoreID before the insert drops the login row of any other device of
                // the same store, so that device's AuthToken no longer matches a row. The user's
                // DeviceType keeps its old value when the app sends none.
                ExecuteQuery(_login,
                    new MySqlParameter("@storeID", dr["StoreID"]),
                    new MySqlParameter("@deviceToken", DbValue(_objInput.DeviceToken)),
                    new MySqlParameter("@deviceType", DbValue(_objInput.DeviceType)),
                    new MySqlParameter("@authToken", _authToken),
                    new MySqlParameter("@userID", dr["UserID"]));

                _objReturn.UserID = Convert.ToString(dr["UserID"]);
                _objReturn.StoreID = Convert.ToString(dr["StoreID"]);
                _objReturn.FirstName = Convert.ToString(dr["FirstName"]);
                _objReturn.LastName = Convert.ToString(dr["LastName"]);
                _objReturn.Address = Convert.ToString(dr["Address"]);
                _objReturn.City = Convert.ToString(dr["City"]);
                _objReturn.StateID = Convert.ToString(dr["StateID"]);
                _objReturn.State = Convert.ToString(dr["StateName"]);
                _objReturn.EmailID = Convert.ToString(dr["EmailID"]);
                _objReturn.Mobile = Convert.ToString(dr["PhoneNo"]);
                _objReturn.UserType = Convert.ToString(dr["UserType"]);
                // This is empty when the store has no settings row, because the LEFT JOIN gives
                // NULL and Convert.ToString turns DBNull into "".
                _objReturn.isNotificationallowed = Convert.ToString(dr["IsNotificationAllowed"]);
                _objReturn.AuthToken = _authToken;
                _objReturn.DeviceToken = _objInput.DeviceToken;
                _objReturn.DeviceType = _objInput.DeviceType;
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Login Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchLogin", ex.Message, "0", "0", "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchProfileDetail MrchLogout(MrchStoreDetails _objInput)
        {
            MrchProfileDetail _objReturn = new MrchProfileDetail();
            try
            {
                // A row is removed only when both store and token match, so a token already
                // replaced by a newer login deletes nothing. Success is returned even then.
                ExecuteQuery("DELETE FROM tbl_mrch_login_details WHERE StoreID = @storeID AND AuthToken = @authToken;",
                    new MySqlParameter("@storeID", DbValue(_objInput.StoreID)),
                    new MySqlParameter("@authToken", DbValue(_objInput.AuthToken)));
                _objReturn.StoreID = _objInput.StoreID;
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Logout Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchLogout", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region Store Detail / Profile

        public MrchStoreDetails MrchGetStoreDetail(MrchStoreDetails _objInput)
        {
            MrchStoreDetails _objReturn = new MrchStoreDetails();
            try
            {
                // A null StoreID is sent as NULL, which matches no store and gives "Record Not
                // Found".
                _ds = GetStoreData(_objInput.StoreID);
                if (!HasRows(_ds))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Record Not Found !!";
                    return _objReturn;
                }
                DataRow dr = _ds.Tables[0].Rows[0];
                // These four values are echoed from the request, not read from the database.
                _objReturn.AppKey = _objInput.AppKey;
                _objReturn.AuthKey = _objInput.AuthKey;
                _objReturn.AuthToken = _objInput.AuthToken;
                _objReturn.UserID = _objInput.UserID;
                _objReturn.StoreID = Convert.ToString(dr["StoreID"]);
                _objReturn.StoreName = Convert.ToString(dr["StoreName"]);
                _objReturn.POSID = Convert.ToString(dr["POSID"]);
                _objReturn.Address1 = Convert.ToString(dr["Address1"]);
                _objReturn.Address2 = Convert.ToString(dr["Address2"]);
                _objReturn.City = Convert.ToString(dr["City"]);
                _objReturn.ZipCode = Convert.ToString(dr["ZipCode"]);
                _objReturn.StateID = Convert.ToString(dr["StateID"]);
                _objReturn.StateName = Convert.ToString(dr["StateName"]);
                _objReturn.EmailID = Convert.ToString(dr["EmailID"]);
                _objReturn.PhoneNo = Convert.ToString(dr["MobileNumber"]);
                _objReturn.Latitude = Convert.ToString(dr["Latitude"]);
                _objReturn.Longititude = Convert.ToString(dr["Longititude"]);
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Get Store Details Successfully";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetStoreDetail", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchStoreProfileDetail MrchGetStoreProfile(MrchStoreDetails _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            try
            {
                // The user part: the given user, else the store's admin.
                string _userQuery = "SELECT UserID, StoreID, FirstName, LastName, Address, City, StateID, EmailID, PhoneNo FROM tbl_user_master ";
                DataSet _dsUser;
                // With a UserID the user is read by ID alone, without checking it against StoreID.
                // Without one, the store admin with the lowest UserID is taken.
                if (!string.IsNullOrEmpty(_objInput.UserID))
                    _dsUser = GetDataSet(_userQuery + "WHERE UserID = @userID;", new MySqlParameter("@userID", _objInput.UserID));
                else
                    _dsUser = GetDataSet(_userQuery + "WHERE StoreID = @storeID AND UserType = 'STOREADMIN' ORDER BY UserID LIMIT 1;", new MySqlParameter("@storeID", DbValue(_objInput.StoreID)));

                string _storeID = _objInput.StoreID;
                // If no user is found, StoreUserDetail stays null but the store part can still
                // succeed. If StoreID is empty, the store of the user found decides which store is
                // loaded.
                if (HasRows(_dsUser))
                {
                    DataRow du = _dsUser.Tables[0].Rows[0];
                    if (string.IsNullOrEmpty(_storeID))
                        _storeID = Convert.ToString(du["StoreID"]);
                    _objReturn.StoreUserDetail = new MrchUpateStoreUserProfile
                    {
                        UserID = Convert.ToString(du["UserID"]),
                        FirstName = Convert.ToString(du["FirstName"]),
                        LastName = Convert.ToString(du["LastName"]),
                        Address = Convert.ToString(du["Address"]),
                        City = Convert.ToString(du["City"]),
                        State = Convert.ToString(du["StateID"]),
                        EmailID = Convert.ToString(du["EmailID"]),
                        PhoneNo = Convert.ToString(du["PhoneNo"])
                    };
                }

                _ds = GetStoreData(_storeID);
                if (!HasRows(_ds))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Record Not Found !!";
                    return _objReturn;
                }
                DataRow dr = _ds.Tables[0].Rows[0];
                _objReturn.StoreDetail = new MrchUpateStoreDetailProfile
                {
                    StoreID = Convert.ToString(dr["StoreID"]),
                    StoreName = Convert.ToString(dr["StoreName"]),
                    Address1 = Convert.ToString(dr["Address1"]),
                    Address2 = Convert.ToString(dr["Address2"]),
                    City = Convert.ToString(dr["City"]),
                    StateID = Convert.ToString(dr["StateID"]),
                    ZipCode = Convert.ToString(dr["ZipCode"]),
                    Latitude = Convert.ToString(dr["Latitude"]),
                    Longititude = Convert.ToString(dr["Longititude"]),
                    EmailID = Convert.ToString(dr["EmailID"]),
                    MobileNumber = Convert.ToString(dr["MobileNumber"])
                };
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Get Profile Details Successfully";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetStoreProfile", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchStoreProfileDetail MrchSaveStoreProfile(MrchStoreDetails _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            try
            {
                _objListParam = new List<MySqlParameter>();
                // Action 2 of SP_Store_UpdateStore is the update. A result of 2 is treated as
                // failure, and any other value as saved.
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("_storeID", Convert.ToInt64(_objInput.StoreID)));
                _objListParam.Add(new MySqlParameter("_StoreName", _objInput.StoreName));
                _objListParam.Add(new MySqlParameter("_Address1", _objInput.Address1));
                _objListParam.Add(new MySqlParameter("_Address2", _objInput.Address2));
                _objListParam.Add(new MySqlParameter("_ZipCode", _objInput.ZipCode));
                _objListParam.Add(new MySqlParameter("_City", _objInput.City));
                _objListParam.Add(new MySqlParameter("_StateID", _objInput.StateID));
                _objListParam.Add(new MySqlParameter("_EmailID", _objInput.EmailID));
                _objListParam.Add(new MySqlParameter("_Latitude", _objInput.Latitude));
                _objListParam.Add(new MySqlParameter("_Longititude", _objInput.Longititude));
                _objListParam.Add(new MySqlParameter("_MobileNumber", _objInput.PhoneNo));
                int _result = objDAL.SP_Responce_return("SP_Store_UpdateStore", _objListParam.ToArray());
                if (_result == 2)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = Constant._oppsMovment;
                    return _objReturn;
                }
                // The reply is the profile read back after the save, with the request's UserID
                // choosing the user part. If that read fails, its fail or error status is returned
                // instead of the success message.
                _objReturn = MrchGetStoreProfile(_objInput);
                if (_objReturn.status == Constant._success)
                    _objReturn.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchSaveStoreProfile", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchStoreProfileDetail MrchSaveStoreUserProfile(MrchUserProfileDetail _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            try
            {
                int _stateID;
                // COALESCE keeps a column when its parameter is NULL. DbValue maps only null to
                // NULL, so an empty string clears the field. State holds an ID, and text that is
                // not an integer becomes NULL, which keeps the stored StateID.
                string _query = "UPDATE tbl_user_master SET FirstName = COALESCE(@firstName, FirstName), LastName = COALESCE(@lastName, LastName), " +
                    "PhoneNo = COALESCE(@phoneNo, PhoneNo), Address = COALESCE(@address, Address), City = COALESCE(@city, City), " +
                    "StateID = COALESCE(@stateID, StateID), EmailID = COALESCE(@emailID, EmailID) WHERE UserID = @userID;";
                int _result = ExecuteQuery(_query,
                    new MySqlParameter("@firstName", DbValue(_objInput.FirstName)),
                    new MySqlParameter("@lastName", DbValue(_objInput.LastName)),
                    new MySqlParameter("@phoneNo", DbValue(_objInput.PhoneNo)),
                    new MySqlParameter("@address", DbValue(_objInput.Address)),
                    new MySqlParameter("@city", DbValue(_objInput.City)),
                    new MySqlParameter("@stateID", int.TryParse(_objInput.State, out _stateID) ? (object)_stateID : DBNull.Value),
                    new MySqlParameter("@emailID", DbValue(_objInput.EmailID)),
                    new MySqlParameter("@userID", Convert.ToInt64(_objInput.UserID)));
                // Zero affected rows is answered as not found. A null UserID has already converted
                // to 0 here.
                if (_result == 0)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Record Not Found !!";
                    return _objReturn;
                }
                // The reload uses the request's StoreID and UserID, so the reply shows this user
                // rather than the store admin.
                _objReturn = MrchGetStoreProfile(new MrchStoreDetails { StoreID = _objInput.StoreID, UserID = _objInput.UserID });
                if (_objReturn.status == Constant._success)
                    _objReturn.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchSaveStoreUserProfile", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchResponceCommonCls MrchChangePassWord(MrchChangePassword _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            try
            {
                // With a UserID the row is found by ID alone. Otherwise it is found by e-mail
                // within the given store.
                if (!string.IsNullOrEmpty(_objInput.UserID))
                    _ds = GetDataSet("SELECT UserID, Password FROM tbl_user_master WHERE UserID = @userID;", new MySqlParameter("@userID", _objInput.UserID));
                else
                    _ds = GetDataSet("SELECT UserID, Password FROM tbl_user_master WHERE EmailID = @emailID AND StoreID = @storeID;",
                        new MySqlParameter("@emailID", DbValue(_objInput.EmailID)),
                        new MySqlParameter("@storeID", DbValue(_objInput.StoreID)));

                // This is an exact, case-sensitive comparison. An unknown user and a wrong old
                // password get the same reply.
                if (HasRows(_ds) && Convert.ToString(_ds.Tables[0].Rows[0]["Password"]) == _objInput.oldpassword)
                {
                    // The row is updated by the UserID read above, so the e-mail path changes the
                    // same row it checked.
                    ExecuteQuery("UPDATE tbl_user_master SET Password = @password WHERE UserID = @userID;",
                        new MySqlParameter("@password", _objInput.newpassword),
                        new MySqlParameter("@userID", _ds.Tables[0].Rows[0]["UserID"]));
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Password Changed Successfully !!";
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Your Old Password Is Not Matched !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchChangePassWord", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public List<MrchStateMaster> MrchGetStateList()
        {
            List<MrchStateMaster> _objReturn = new List<MrchStateMaster>();
            try
            {
                _ds = GetDataSet("SELECT ID, Name FROM tbl_state_master ORDER BY Name;");
                if (HasRows(_ds))
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                        _objReturn.Add(new MrchStateMaster { StateID = Convert.ToString(dr["ID"]), StateName = Convert.ToString(dr["Name"]) });
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetStateList", ex.Message, "0", "0", "Mrch App");
                // On error this returns null, while the payment term list returns an empty list.
                // Callers must handle both.
                return null;
            }
            return _objReturn;
        }

        public List<MrchPaymentTermMaster> MrchGetPaymentTermList()
        {
            List<MrchPaymentTermMaster> _objReturn = new List<MrchPaymentTermMaster>();
            try
            {
                _ds = GetDataSet("SELECT PaymentTermID, PaymentTermText FROM tbl_payment_term_master ORDER BY PaymentTermID;");
                if (HasRows(_ds))
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                        _objReturn.Add(new MrchPaymentTermMaster { PaymentTermID = Convert.ToString(dr["PaymentTermID"]), PaymentTermText = Convert.ToString(dr["PaymentTermText"]) });
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetPaymentTermList", ex.Message, "0", "0", "Mrch App");
            }
            return _objReturn;
        }

        #endregion

        #region Store Setting / Notification Setting

        public MrchStoreSetting MrchGetStoreSettingDetail(MrchStoreDetails _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            try
            {
                _objReturn.AppKey = _objInput.AppKey;
                _objReturn.AuthKey = _objInput.AuthKey;
                _ds = GetDataSet("SELECT * FROM tbl_store_setting_details WHERE StoreID = @storeID;", new MySqlParameter("@storeID", DbValue(_objInput.StoreID)));
                // A store without a settings row is still a success, with only StoreID, AppKey and
                // AuthKey set.
                if (!HasRows(_ds))
                {
                    _objReturn.StoreID = _objInput.StoreID;
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Record Not Found !!";
                    return _objReturn;
                }
                // Columns are read by name from SELECT *. Renaming or dropping any of them makes
                // this throw and reply with an error.
                DataRow dr = _ds.Tables[0].Rows[0];
                _objReturn.StoreDetailsID = Convert.ToString(dr["StoreDetailsID"]);
                _objReturn.StoreID = Convert.ToString(dr["StoreID"]);
                _objReturn.delivery_charge_constant = Convert.ToString(dr["delivery_charge_constant"]);
                _objReturn.delivery_charge_percent = Convert.ToString(dr["delivery_charge_percent"]);
                _objReturn.delivery_miles_allowed = Convert.ToString(dr["delivery_miles_allowed"]);
                _objReturn.ncust_discount_percent = Convert.ToString(dr["ncust_discount_percent"]);
                _objReturn.ncust_discount_constant = Convert.ToString(dr["ncust_discount_constant"]);
                _objReturn.ncust_min_order_amount = Convert.ToString(dr["ncust_min_order_amount"]);
                _objReturn.cs_phone_number = Convert.ToString(dr["cs_phone_number"]);
                _objReturn.cs_email_address = Convert.ToString(dr["cs_email_address"]);
                _objReturn.cs_contact_name = Convert.ToString(dr["cs_contact_name"]);
                _objReturn.Store_Order_Terms = Convert.ToString(dr["Store_Order_Terms"]);
                _objReturn.smtp_user_name = Convert.ToString(dr["smtp_user_name"]);
                _objReturn.smtp_password = Convert.ToString(dr["smtp_password"]);
                _objReturn.smtp_server_name = Convert.ToString(dr["smtp_server_name"]);
                _objReturn.smtp_server_port = Convert.ToString(dr["smtp_server_port"]);
                _objReturn.smtp_email_address = Convert.ToString(dr["smtp_email_address"]);
                // The time is sent as 12-hour text, e.g. a stored 14:30 gives "02:30:00 PM", and
                // NULL gives "". The AM/PM marker follows the server culture, and TimeValue parses
                // this text back on save.
                _objReturn.delivey_allowed_time_from = dr["delivey_allowed_time_from"] == DBNull.Value ? string.Empty : String.Format("{0:hh:mm:ss tt}", Convert.ToDateTime(dr["delivey_allowed_time_from"]));
                _objReturn.delivey_allowed_time_to = dr["delivey_allowed_time_to"] == DBNull.Value ? string.Empty : String.Format("{0:hh:mm:ss tt}", Convert.ToDateTime(dr["delivey_allowed_time_to"]));
                _objReturn.delivery_setup_minutes = Convert.ToString(dr["delivery_setup_minutes"]);
                _objReturn.IsCodAllowed = Convert.ToString(dr["IsCodAllowed"]);
                _objReturn.IsSelfPickupAllowed = Convert.ToString(dr["IsSelfpickupAllowed"]);
                _objReturn.isCoupenallowed = Convert.ToString(dr["IsCoupenAllowed"]);
                _objReturn.isVertualllowed = Convert.ToString(dr["IsVertualshow"]);
                _objReturn.isNotificationallowed = Convert.ToString(dr["IsNotificationAllowed"]);
                _objReturn.purchase_limit = Convert.ToString(dr["purchase_limit"]);
                _objReturn.single_item_quantity_limit = Convert.ToString(dr["single_item_quantity_limit"]);
                _objReturn.total_item_quantity_limit = Convert.ToString(dr["total_item_quantity_limit"]);
                // NULL reads as false.
                _objReturn.Is_For_Next_Day = dr["Is_For_Next_Day"] != DBNull.Value && Convert.ToBoolean(dr["Is_For_Next_Day"]);
                _objReturn.PaymentGatewayUsername = Convert.ToString(dr["PaymentGatewayUsername"]);
                _objReturn.PaymentGatewayPassword = Convert.ToString(dr["PaymentGatewayPassword"]);
                _objReturn.TimeForItemUpdate = Convert.ToString(dr["MinutesForItemUpdate"]);
                _objReturn.SelfPickup_ServiceCharge = Convert.ToString(dr["selfpicup_service_charge"]);
                _objReturn.Is_Recipe_Allowed = Convert.ToString(dr["Is_Recipe_Allowed"]);
                _objReturn.IsGiftCardAllowed = Convert.ToString(dr["IsGiftCardAllowed"]);
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Get Store Setting Details Successfully";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetStoreSettingDetail", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchStoreSetting MrchSaveStoreSettingDetails(MrchStoreSettingDetail _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            try
            {
                // A null StoreID converts to 0, and non-numeric text throws here. All values,
                // times included, are built before the first query, so a bad value writes nothing.
                long _storeID = Convert.ToInt64(_objInput.StoreID);

                // Value null = not sent by the app: the stored value is kept (the panel's defaults apply to empty values).
                var _columns = new List<KeyValuePair<string, object>>
                {
                    Column("delivery_charge_constant", Amount(_objInput.delivery_charge_constant, "0.00")),
                    Column("delivery_charge_percent", Amount(_objInput.delivery_charge_percent, "0.00")),
                    Column("delivery_miles_allowed", Amount(_objInput.delivery_miles_allowed, "0")),
                    Column("ncust_discount_percent", Amount(_objInput.ncust_discount_percent, "0.00")),
                    Column("ncust_discount_constant", Amount(_objInput.ncust_discount_constant, "0.00")),
                    Column("ncust_min_order_amount", Amount(_objInput.ncust_min_order_amount, "0.00")),
                    Column("cs_phone_number", DbValue(_objInput.cs_phone_number)),
                    Column("cs_email_address", DbValue(_objInput.cs_email_address)),
                    Column("cs_contact_name", DbValue(_objInput.cs_contact_name)),
                    Column("Store_Order_Terms", DbValue(_objInput.Store_Order_Terms)),
                    Column("smtp_user_name", DbValue(_objInput.smtp_user_name)),
                    Column("smtp_password", DbValue(_objInput.smtp_password)),
                    Column("smtp_server_name", DbValue(_objInput.smtp_server_name)),
                    Column("smtp_server_port", DbValue(_objInput.smtp_server_port)),
                    Column("smtp_email_address", DbValue(_objInput.smtp_email_address)),
                    Column("delivey_allowed_time_from", TimeValue(_objInput.delivey_allowed_time_from)),
                    Column("delivey_allowed_time_to", TimeValue(_objInput.delivey_allowed_time_to)),
                    Column("delivery_setup_minutes", Amount(_objInput.delivery_setup_minutes, "0")),
                    Column("IsCodAllowed", Amount(_objInput.iscodallowed, "0")),
                    Column("IsSelfpickupAllowed", Amount(_objInput.isselfpickupallowed, "0")),
                    Column("IsCoupenAllowed", Amount(_objInput.isCoupenallowed, "0")),
                    Column("IsVertualshow", Amount(_objInput.isVertualllowed, "0")),
                    Column("IsNotificationAllowed", Amount(_objInput.isNotificationallowed, "1")),
                    Column("PaymentGetwayKey", DbValue(_objInput.StorePaymentKey)),
                    Column("purchase_limit", Amount(_objInput.purchase_limit, "0.00")),
                    Column("single_item_quantity_limit", Amount(_objInput.single_item_quantity_limit, "0")),
                    Column("total_item_quantity_limit", Amount(_objInput.total_item_quantity_limit, "0")),
                    Column("Is_For_Next_Day", _objInput.Is_For_Next_Day ? 1 : 0),
                    Column("PaymentGatewayUsername", DbValue(_objInput.PaymentGatewayUsername)),
                    Column("PaymentGatewayPassword", DbValue(_objInput.PaymentGatewayPassword)),
                    Column("MinutesForItemUpdate", DbValue(_objInput.TimeForItemUpdate)),
                    Column("selfpicup_service_charge", Amount(_objInput.SelfPickup_ServiceCharge, "0.00")),
                    Column("Is_Recipe_Allowed", Amount(_objInput.Is_Recipe_Allowed, "0")),
                    Column("IsGiftCardAllowed", DbValue(_objInput.IsGiftCardAllowed))
                };

                // Parameter @p{i} belongs to _columns[i], and both query branches take their names
                // from the same list. Is_For_Next_Day is a plain bool, so it is never NULL and is
                // always written: a request without it stores 0 over an existing 1.
                List<MySqlParameter> _params = new List<MySqlParameter> { new MySqlParameter("@storeID", _storeID) };
                for (int i = 0; i < _columns.Count; i++)
                    _params.Add(new MySqlParameter("@p" + i, _columns[i].Value));

                // The UPDATE touches every settings row of the store. The INSERT runs only when
                // the store has none.
                _ds = GetDataSet("SELECT COUNT(*) AS cnt FROM tbl_store_setting_details WHERE StoreID = @storeID;", new MySqlParameter("@storeID", _storeID));
                string _query;
                if (HasRows(_ds) && Convert.ToInt32(_ds.Tables[0].Rows[0]["cnt"]) > 0)
                {
                    _query = "UPDATE tbl_store_setting_details SET " +
                        string.Join(", ", _columns.Select((c, i) => c.Key + " = COALESCE(@p" + i + ", " + c.Key + ")")) +
                        " WHERE StoreID = @storeID;";
                }
                else
                {
                    // A new row names only the columns the app sent, so the table defaults fill
                    // the rest. All @p parameters are still bound, but the INSERT only names the
                    // ones it uses.
                    var _sent = _columns.Select((c, i) => new { c.Key, c.Value, i }).Where(c => c.Value != DBNull.Value).ToList();
                    _query = "INSERT INTO tbl_store_setting_details (StoreID" + string.Concat(_sent.Select(c => ", " + c.Key)) +
                        ") VALUES (@storeID" + string.Concat(_sent.Select(c => ", @p" + c.i)) + ");";
                }
                ExecuteQuery(_query, _params.ToArray());

                _objReturn.StoreID = _objInput.StoreID;
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Store Setting Saved Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchSaveStoreSettingDetails", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchNotificationresponce MrchNotificationSettingDetails(MrchNotification _objInput)
        {
            MrchNotificationresponce _objReturn = new MrchNotificationresponce();
            try
            {
                // Null or empty is rejected. "1" or "true" in any case means on, and every other
                // value, such as "0" or "yes", means off.
                if (string.IsNullOrEmpty(_objInput.isNotificationallowed))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                string _allowed = (_objInput.isNotificationallowed == "1" || _objInput.isNotificationallowed.Equals("true", StringComparison.OrdinalIgnoreCase)) ? "1" : "0";
                // This only updates an existing settings row and never creates one, so a store
                // without settings gets "Record Not Found".
                int _result = ExecuteQuery("UPDATE tbl_store_setting_details SET IsNotificationAllowed = @allowed WHERE StoreID = @storeID;",
                    new MySqlParameter("@allowed", Convert.ToInt32(_allowed)),
                    new MySqlParameter("@storeID", DbValue(_objInput.StoreID)));
                if (_result > 0)
                {
                    _objReturn.isNotificationallowed = _allowed;
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Notification Setting Updated Successfully !!";
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Record Not Found !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchNotificationSettingDetails", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchNotificationresponce MrchGetNotificationSettingDetails(MrchNotification _objInput)
        {
            MrchNotificationresponce _objReturn = new MrchNotificationresponce();
            try
            {
                _ds = GetDataSet("SELECT IsNotificationAllowed FROM tbl_store_setting_details WHERE StoreID = @storeID;", new MySqlParameter("@storeID", DbValue(_objInput.StoreID)));
                // A missing settings row is still a success, with an empty flag.
                if (HasRows(_ds))
                {
                    _objReturn.isNotificationallowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Get Notification Setting Successfully";
                }
                else
                {
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Record Not Found !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetNotificationSettingDetails", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region Delivery Boy

        public MrchMainReturnDeliveryBoyDetail MrchGetDeliveryBoyDetailsByStoreID(MrchDeliveryBoyDetail _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            try
            {
                _objReturn.deliveryboylist = GetDeliveryBoyList(_objInput.StoreID);
                _objReturn.status = Constant._success;
                // An empty list is still a success.
                _objReturn.errorMessage = _objReturn.deliveryboylist.Count > 0 ? "Get Delivery Boy List Successfully" : "Record Not Found !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetDeliveryBoyDetailsByStoreID", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchMainReturnDeliveryBoyDetail MrchSaveUpdateDeliveryBoyDetails(MrchStoreDeliveryBoyDetails _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            try
            {
                // A delivery boy is new when DeliveryBoyID is empty or "0". Any other value must
                // be numeric, or Convert.ToInt64 throws.
                bool _isNew = string.IsNullOrEmpty(_objInput.DeliveryBoyID) || _objInput.DeliveryBoyID == "0";
                long _deliveryBoyID = _isNew ? 0 : Convert.ToInt64(_objInput.DeliveryBoyID);
                int _paymentTermID;
                // Text that is not an integer becomes NULL. That stores NULL on insert and keeps
                // the old term on update.
                object _paymentTerm = int.TryParse(_objInput.PaymentTermID, out _paymentTermID) ? (object)_paymentTermID : DBNull.Value;

                // Same duplicate rule as the store panel: phone number and e-mail are unique among delivery boys.
                _ds = GetDataSet("SELECT COUNT(*) AS Records FROM tbl_deliveryboy_detail WHERE PhoneNo = @phoneNo AND DeliveryBoyID <> @deliveryBoyID;",
                    new MySqlParameter("@phoneNo", DbValue(_objInput.PhoneNo)), new MySqlParameter("@deliveryBoyID", _deliveryBoyID));
                // The check is not limited to the store, so phone numbers are unique across all
                // stores. A NULL phone matches nothing in SQL, so an update without one passes,
                // while "" matches other empty values. The phone is checked first, so when both
                // values are taken the phone message is returned.
                if (HasRows(_ds) && Convert.ToInt32(_ds.Tables[0].Rows[0]["Records"]) > 0)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Delivery boy phone number already exists";
                    return _objReturn;
                }
                // Same rule for the e-mail: it is checked across all stores, and NULL never
                // matches.
                _ds = GetDataSet("SELECT COUNT(*) AS Records FROM tbl_deliveryboy_detail WHERE Email_address = @email AND DeliveryBoyID <> @deliveryBoyID;",
                    new MySqlParameter("@email", DbValue(_objInput.Email)), new MySqlParameter("@deliveryBoyID", _deliveryBoyID));
                if (HasRows(_ds) && Convert.ToInt32(_ds.Tables[0].Rows[0]["Records"]) > 0)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Delivery boy email address already exists";
                    return _objReturn;
                }

                if (_isNew)
                {
                    // New delivery boys start active and approved, with today's date.
                    ExecuteQuery("INSERT INTO tbl_deliveryboy_detail (StoreID, FirstName, LastName, Address, City, State, Email_address, PhoneNo, IsActive, IsAproved, CreateDate, password, ProfileImagePath, KYCImagePath, PaymentTermID) " +
                        "VALUES (@storeID, @firstName, @lastName, @address, @city, @state, @email, @phoneNo, 1, 1, CURDATE(), @password, @profileImage, @kycImage, @paymentTermID);",
                        new MySqlParameter("@storeID", Convert.ToInt64(_objInput.StoreID)),
                        new MySqlParameter("@firstName", DbValue(_objInput.FirstName)),
                        new MySqlParameter("@lastName", DbValue(_objInput.LastName)),
                        new MySqlParameter("@address", DbValue(_objInput.Address)),
                        new MySqlParameter("@city", DbValue(_objInput.City)),
                        new MySqlParameter("@state", DbValue(_objInput.State)),
                        new MySqlParameter("@email", DbValue(_objInput.Email)),
                        new MySqlParameter("@phoneNo", DbValue(_objInput.PhoneNo)),
                        new MySqlParameter("@password", string.IsNullOrEmpty(_objInput.Password) ? "123456" : _objInput.Password),

                        new MySqlParameter("@profileImage", _objInput.ProfileImagePath ?? string.Empty),
                        new MySqlParameter("@kycImage", _objInput.KYCImagePath ?? string.Empty),
                        new MySqlParameter("@paymentTermID", _paymentTerm));
                    _objReturn.errorMessage = "Record Saved Successfully !!";
                }
                else
                {
                    // NULLIF turns "" into NULL, so neither an empty nor a missing image path
                    // replaces a stored one, and an image cannot be cleared here. The other fields
                    // follow COALESCE: null keeps the stored value, and "" clears it. Password,
                    // IsActive and IsAproved are not touched.
                    ExecuteQuery("UPDATE tbl_deliveryboy_detail SET FirstName = COALESCE(@firstName, FirstName), LastName = COALESCE(@lastName, LastName), " +
                        "PhoneNo = COALESCE(@phoneNo, PhoneNo), Address = COALESCE(@address, Address), City = COALESCE(@city, City), State = COALESCE(@state, State), " +
                        "Email_address = COALESCE(@email, Email_address), " +
                        "PaymentTermID = COALESCE(@paymentTermID, PaymentTermID), ProfileImagePath = COALESCE(NULLIF(@profileImage, ''), ProfileImagePath), " +
                        "KYCImagePath = COALESCE(NULLIF(@kycImage, ''), KYCImagePath) WHERE DeliveryBoyID = @deliveryBoyID;",
                        new MySqlParameter("@firstName", DbValue(_objInput.FirstName)),
                        new MySqlParameter("@lastName", DbValue(_objInput.LastName)),
                        new MySqlParameter("@phoneNo", DbValue(_objInput.PhoneNo)),
                        new MySqlParameter("@address", DbValue(_objInput.Address)),
                        new MySqlParameter("@city", DbValue(_objInput.City)),
                        new MySqlParameter("@state", DbValue(_objInput.State)),
                        new MySqlParameter("@paymentTermID", _paymentTerm),
                        new MySqlParameter("@email", DbValue(_objInput.Email)),
                        new MySqlParameter("@profileImage", DbValue(_objInput.ProfileImagePath)),
                        new MySqlParameter("@kycImage", DbValue(_objInput.KYCImagePath)),
                        new MySqlParameter("@deliveryBoyID", _deliveryBoyID));
                    _objReturn.errorMessage = "Record Updated Successfully !!";
                }
                // The reply lists the delivery boys of the request's store, whether the row was
                // inserted or updated.
                _objReturn.deliveryboylist = GetDeliveryBoyList(_objInput.StoreID);
                _objReturn.status = Constant._success;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchSaveUpdateDeliveryBoyDetails", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public MrchMainReturnDeliveryBoyDetail ActiveDeactiveDeliveryBoy(MrchIsActiveIsApproveDeliveryBoy _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            try
            {
                // As the panel: one field picks the column (1 = IsActive, 2 = IsAproved), the other holds the new 0/1 value.
                string _field = _objInput.IsFlag;
                string _value = _objInput.Flag;
                // The app may send the two fields in either order. IsFlag is taken as the column
                // selector whenever it is "1" or "2". Otherwise, if Flag is "1" or "2", the two
                // are swapped. Example: IsFlag "0" with Flag "2" sets IsAproved to 0.
                if (_field != "1" && _field != "2" && (_value == "1" || _value == "2"))
                {
                    _field = _objInput.Flag;
                    _value = _objInput.IsFlag;
                }
                // Only these two fixed names ever reach the SQL text, so the column part of the
                // UPDATE never comes from the request.
                string _column = _field == "1" ? "IsActive" : _field == "2" ? "IsAproved" : null;
                if (_column == null)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // A null value converts to 0, and non-numeric text throws into the catch. The
                // StoreID filter leaves a delivery boy of another store unchanged. Success is
                // reported either way, because the affected row count is not checked.
                ExecuteQuery("UPDATE tbl_deliveryboy_detail SET " + _column + " = @value WHERE DeliveryBoyID = @deliveryBoyID AND StoreID = @storeID;",
                    new MySqlParameter("@storeID", DbValue(_objInput.StoreID)),
                    new MySqlParameter("@value", Convert.ToInt32(_value)),
                    new MySqlParameter("@deliveryBoyID", Convert.ToInt64(_objInput.DeliveryBoyID)));
                _objReturn.deliveryboylist = GetDeliveryBoyList(_objInput.StoreID);
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = "Record Saved Successfully.";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "ActiveDeactiveDeliveryBoy", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region Delivery Boy Wallet

        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletList(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            List<MrchDeliveryboyVoletDetalis> _objList = new List<MrchDeliveryboyVoletDetalis>();
            try
            {
                // Action 2 gives one summary row per delivery boy. From the request only StoreID
                // and UserID (sent as PaidBy) are used.
                _ds = objDAL.SP_DataSet_return("SP_Store_DeliveryboyVolet", VoletParams(2, _objInput.StoreID, DBNull.Value, DBNull.Value, _objInput.UserID));
                if (HasRows(_ds))
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // Sums are formatted as currency in the server culture, e.g. 12.5 gives
                        // "$12.50" under en-US, and a NULL sum gives "". The transaction lists
                        // return amounts unformatted.
                        _objList.Add(new MrchDeliveryboyVoletDetalis
                        {
                            StoreID = _objInput.StoreID,
                            DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"]),
                            DeliveryBoyName = (Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"])).Trim(),
                            Del_Charge_Amount = String.Format("{0:C}", dr["delamount"]),
                            Tip_Amount = String.Format("{0:C}", dr["tipamount"]),
                            Total_PaidAmount = String.Format("{0:C}", dr["totalpaidamount"]),
                            Total_UnpaidAmount = String.Format("{0:C}", dr["totalunpaidamount"]),
                            Total_Amount = String.Format("{0:C}", dr["totalamount"])
                        });
                    }
                }
                // Paging runs on the full fetched list, so totalrecords counts every delivery boy.
                _objReturn.DeliveryboyVoletList = Page(_objReturn, _objList, _objInput.pageNO);
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = _objList.Count > 0 ? "Get Details Successfully" : "Record Not Found !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchGetDeliveryBoyVoletList", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        // Unpaid wallet entries (of one delivery boy, or of the whole store when no delivery boy is given).
        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletTransectionList(MrchDeliveryBoyWalletDetail _objInput)
        {
            return GetVoletTransections(_objInput, 1, "MrchGetDeliveryBoyVoletTransectionList");
        }

        // Paid wallet entries.
        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletTransectionhisList(MrchDeliveryBoyWalletDetail _objInput)
        {
            return GetVoletTransections(_objInput, 4, "MrchGetDeliveryBoyVoletTransectionhisList");
        }

        public MrchDeliveryboyVoletListsDetails MrchSavePaidVolet(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            try
            {
                // "1" or "true" in any case pays through action 5 for DeliveryBoyID, where a null
                // id converts to 0. Any other value pays only the listed VoletIds.
                if (_objInput.IsPayAll == "1" || string.Equals(_objInput.IsPayAll, "true", StringComparison.OrdinalIgnoreCase))
                {
                    // returns the number of entries paid (as the store panel's pay-all, no check)
                    objDAL.SP_Responce_return("SP_Store_DeliveryboyVolet", VoletParams(5, _objInput.StoreID, Convert.ToInt64(_objInput.DeliveryBoyID), DBNull.Value, _objInput.UserID));
                }
                else
                {
                    // Example: "12, 15,,18" gives three calls, for 12, 15 and 18. An empty or null
                    // list pays nothing and only returns the unpaid list.
                    foreach (string _id in (_objInput.VoletIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Each id is paid by its own call. When one returns 2, or an id is not
                        // numeric, the ids before it stay paid, the rest are not tried, and the
                        // reply is an error.
                        if (objDAL.SP_Responce_return("SP_Store_DeliveryboyVolet", VoletParams(3, _objInput.StoreID, DBNull.Value, Convert.ToInt64(_id.Trim()), _objInput.UserID)) == 2)
                            throw new Exception("SP_Store_DeliveryboyVolet action 3 failed");
                    }
                }
                // The reply is the unpaid list (action 1) for the same delivery boy or store, so
                // paid entries drop out. A failure of this reload is logged under
                // MrchSavePaidVolet and returned as is.
                _objReturn = GetVoletTransections(_objInput, 1, "MrchSavePaidVolet");
                if (_objReturn.status == Constant._success)
                    _objReturn.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", "MrchSavePaidVolet", ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        private MrchDeliveryboyVoletListsDetails GetVoletTransections(MrchDeliveryBoyWalletDetail _objInput, int _action, string _method)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            List<MrchDeliveryboyVoletDetalis> _objList = new List<MrchDeliveryboyVoletDetalis>();
            try
            {
                // Empty or "0" sends NULL, which is the store-wide case.
                object _deliveryBoyID = string.IsNullOrEmpty(_objInput.DeliveryBoyID) || _objInput.DeliveryBoyID == "0" ? (object)DBNull.Value : Convert.ToInt64(_objInput.DeliveryBoyID);
                _ds = objDAL.SP_DataSet_return("SP_Store_DeliveryboyVolet", VoletParams(_action, _objInput.StoreID, _deliveryBoyID, DBNull.Value, _objInput.UserID));
                if (HasRows(_ds))
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // IsPaid comes from the action, not from the row: action 4 lists paid
                        // entries and the others list unpaid ones. PaidDate is read only for
                        // action 4, so other results need not have that column. Dates are 12-hour
                        // text with AM/PM, and NULL gives "".
                        _objList.Add(new MrchDeliveryboyVoletDetalis
                        {
                            VoletID = Convert.ToString(dr["VoletID"]),
                            StoreID = _objInput.StoreID,
                            DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"]),
                            DeliveryBoyName = (Convert.ToString(dr["FirstName"]) + " " + Convert.ToString(dr["LastName"])).Trim(),
                            OrderNo = Convert.ToString(dr["OrderNo"]),
                            Del_Charge_Amount = Convert.ToString(dr["Del_Charge_Amount"]),
                            Tip_Amount = Convert.ToString(dr["Tip_Amount"]),
                            Total_Amount = Convert.ToString(dr["Total_Amount"]),
                            EntryDate = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", dr["EntryDate"]),
                            IsPaid = _action == 4 ? "1" : "0",
                            PaidDate = _action == 4 ? String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", dr["PaidDate"]) : string.Empty
                        });
                    }
                }
                _objReturn.TrnsectionList = Page(_objReturn, _objList, _objInput.pageNO);
                _objReturn.status = Constant._success;
                _objReturn.errorMessage = _objList.Count > 0 ? "Get Transection Details Successfully" : "Record Not Found !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("MrchStoreDetail", _method, ex.Message, "0", _objInput.StoreID, "Mrch App");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        private MySqlParameter[] VoletParams(int _action, string _storeID, object _deliveryBoyID, object _voletID, string _userID)
        {
            int _paidBy;
            // This overwrites the shared _objListParam field.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", _action));
            // A null StoreID converts to 0, and non-numeric text throws into the caller's catch.
            _objListParam.Add(new MySqlParameter("@_StoreID", Convert.ToInt64(_storeID)));
            _objListParam.Add(new MySqlParameter("@_deliveryBoyID", _deliveryBoyID));
            _objListParam.Add(new MySqlParameter("@_voletIDs", _voletID));
            // The paid date is sent on every action, reads included, and is the server's local
            // time.
            _objListParam.Add(new MySqlParameter("@_paidDate", DateTime.Now));
            // A UserID that is not an integer is sent as NULL.
            _objListParam.Add(new MySqlParameter("@PaidBy", int.TryParse(_userID, out _paidBy) ? (object)_paidBy : DBNull.Value));
            return _objListParam.ToArray();
        }

        // Pages of 10 (pageNO 0 = first page), as the merchant order lists; no pageNO = the whole list.
        private static List<MrchDeliveryboyVoletDetalis> Page(MrchDeliveryboyVoletListsDetails _objReturn, List<MrchDeliveryboyVoletDetalis> _objList, string _pageNO)
        {
            int _page;
            // Example: with 23 entries, pageNO "2" skips 20 and returns entries 21 to 23, so
            // subrecords is "3" and totalrecords "23". A negative or non-numeric pageNO returns
            // the whole list. A page past the end returns no entries, with totalrecords still the
            // full count.
            List<MrchDeliveryboyVoletDetalis> _objPage = int.TryParse(_pageNO, out _page) && _page >= 0
                ? _objList.Skip(_page * 10).Take(10).ToList()
                : _objList;
            // Both counts are set on the reply passed in, which is why the caller hands it over.
            _objReturn.totalrecords = Convert.ToString(_objList.Count);
            _objReturn.subrecords = Convert.ToString(_objPage.Count);
            return _objPage;
        }

        #endregion

        #region Helpers

        private List<MrchDeliveryBoyDetail> GetDeliveryBoyList(string _storeID)
        {
            List<MrchDeliveryBoyDetail> _objList = new List<MrchDeliveryBoyDetail>();
            // The list includes inactive and unapproved delivery boys, ordered by first name. The
            // LEFT JOIN keeps those without a payment term.
            DataSet _dsBoy = GetDataSet("SELECT db.DeliveryBoyID, db.StoreID, db.FirstName, db.LastName, db.Address, db.State, db.City, db.PhoneNo, db.Email_address, " +
                "db.IsActive, db.IsAproved, db.CreateDate, db.ProfileImagePath, db.KYCImagePath, db.PaymentTermID, pt.PaymentTermText " +
                "FROM tbl_deliveryboy_detail db LEFT JOIN tbl_payment_term_master pt ON pt.PaymentTermID = db.PaymentTermID " +
                "WHERE db.StoreID = @storeID ORDER BY db.FirstName;", new MySqlParameter("@storeID", DbValue(_storeID)));
            if (HasRows(_dsBoy))
            {
                foreach (DataRow dr in _dsBoy.Tables[0].Rows)
                {
                    // A NULL PaymentTermID is returned as "0", and CreateDate as MM/dd/yyyy.
                    _objList.Add(new MrchDeliveryBoyDetail
                    {
                        DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"]),
                        StoreID = Convert.ToString(dr["StoreID"]),
                        FirstName = Convert.ToString(dr["FirstName"]),
                        LastName = Convert.ToString(dr["LastName"]),
                        Address = Convert.ToString(dr["Address"]),
                        State = Convert.ToString(dr["State"]),
                        City = Convert.ToString(dr["City"]),
                        PhoneNo = Convert.ToString(dr["PhoneNo"]),
                        Email_address = Convert.ToString(dr["Email_address"]),
                        IsActive = Convert.ToString(dr["IsActive"]),
                        IsAproved = Convert.ToString(dr["IsAproved"]),
                        CreateDate = String.Format("{0:MM/dd/yyyy}", dr["CreateDate"]),
                        ProfileImagePath = Convert.ToString(dr["ProfileImagePath"]),
                        KYCImagePath = Convert.ToString(dr["KYCImagePath"]),
                        PaymentTermID = dr["PaymentTermID"] == DBNull.Value ? "0" : Convert.ToString(dr["PaymentTermID"]),
                        PaymentTermText = Convert.ToString(dr["PaymentTermText"])
                    });
                }
            }
            return _objList;
        }

        private DataSet GetStoreData(string _storeID)
        {
            // The aliases give callers fixed column names (StateID, EmailID) whatever the spelling
            // of the table's own columns.
            return GetDataSet("SELECT sm.StoreID, sm.StoreName, sm.POSID, sm.Address1, sm.Address2, sm.City, sm.ZipCode, sm.stateid AS StateID, st.Name AS StateName, " +
                "sm.EmailId AS EmailID, sm.MobileNumber, sm.Latitude, sm.Longititude FROM tbl_storemaster sm " +
                "LEFT JOIN tbl_state_master st ON st.ID = sm.stateid WHERE sm.StoreID = @storeID;", new MySqlParameter("@storeID", DbValue(_storeID)));
        }

        private static DataSet GetDataSet(string _query, params MySqlParameter[] _params)
        {
            // Each call opens its own connection, so statements in separate calls share no
            // transaction.
            return global::MySql.Data.MySqlClient.MySqlHelper.ExecuteDataset(CommonMethods._ConStr, _query, _params);
        }

        private static int ExecuteQuery(string _query, params MySqlParameter[] _params)
        {
            // Returns the affected row count that the update methods check.
            return global::MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(CommonMethods._ConStr, _query, _params);
        }

        private static bool HasRows(DataSet _data)
        {
            // Returns false for null, no table or no rows, so callers can index Rows[0] after a
            // true result.
            return _data != null && _data.Tables.Count > 0 && _data.Tables[0].Rows.Count > 0;
        }

        private static object DbValue(string _value)
        {
            // Only null becomes NULL. An empty string is passed on as "", which the COALESCE
            // updates write.
            return _value == null ? (object)DBNull.Value : _value;
        }

        // Money / number / flag text as the panel saves it: "$", "%" and "," stripped, empty = default.
        private static object Amount(string _value, string _default)
        {
            // Null means not sent. Examples: "$1,250.50" gives "1250.50", "15%" gives "15", and "
            // " gives the given default. The result stays text, for the database to convert.
            if (_value == null)
                return DBNull.Value;
            string _clean = _value.Replace("$", string.Empty).Replace("%", string.Empty).Replace(",", string.Empty).Trim();
            return _clean == string.Empty ? _default : _clean;
        }

        private static object TimeValue(string _value)
        {
            // Empty as well as null means not sent. DateTime.Parse follows the server culture and
            // throws on bad text. A time alone gets today's date, e.g. "2:30 PM" becomes today at
            // 14:30:00.
            if (string.IsNullOrEmpty(_value))
                return DBNull.Value;
            return String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Parse(_value));
        }

        private static KeyValuePair<string, object> Column(string _name, object _value)
        {
            return new KeyValuePair<string, object>(_name, _value);
        }

        #endregion
    }
}
