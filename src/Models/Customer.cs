/*
 * Customer records, shipping addresses, login, password reset and outgoing mail for a mobile app,
 * all stored in MySQL. Each public method builds either a raw SQL string or a list of named
 * stored-procedure parameters, sends it through a freshly constructed helper object, and maps the
 * returned DataSet rows into string-typed model objects wrapped in a Response with status and
 * errorMessage text. Customer save, read and duplicate checks all call SP_App_Add_Customer_Details
 * with the caller's action code first. Shipping address save and read both call
 * SP_App_AddShipingAdress. The two mail methods call CheckAuthontication with the caller's app and
 * auth keys before they read any customer or store data.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{

    public class Customer
    {



        /// <summary>
        /// Shared by the stored-procedure methods. Each one assigns a new list before adding
        /// parameters, so parameters from an earlier call on the same instance are never resent.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Holds the result of the latest query and is overwritten by every method that reads data.
        /// Readers index Tables[0], and ValidateCustomerAtUpdateTimeCustomer also reads Tables[1],
        /// so those queries must return at least that many tables or the indexer throws.
        /// </summary>
        private DataSet _ds;
        #region [Property]

        public string CustomerID { get; set; }
        /// <summary>
        /// AppKey and AuthKey are the pair that CheckAuthontication looks up in tbl_appmaster. In
        /// the objects that AppGetCustomerDetails and AppLogin return, both are set to empty
        /// strings.
        /// </summary>
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string PhoneDeviceId { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        /// <summary>
        /// Kept as text. AppSaveCustomerDetails parses it only for actions "1" and "5", and the
        /// read methods fill it with the column value converted by Convert.ToString.
        /// </summary>
        public string DOB { get; set; }
        public string TempPassword { get; set; }
        public string StoreID { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Device token. It is sent to the procedures as _Device_Token or _deviceToke, and AppLogin
        /// also passes it to UpdateDeviceToken after a successful login.
        /// </summary>
        public string UpdateToken { get; set; }
        public string NotificationFlag { get; set; }
        public string UpdateFlag { get; set; }
        public string Create_IP { get; set; }
        public string AppVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceOS { get; set; }
        public string DeviceOSVersion { get; set; }
        public string DeviceIMEI { get; set; }
        public string DeviceType { get; set; }
        public string TokenType { get; set; }
        public string ID { get; set; }
        #endregion

        /// <summary>
        /// Every value placed inside a quoted literal in the raw SQL below goes through this
        /// method. Null becomes an empty string, so the SQL gets '' and never the word null. The
        /// call is fully qualified so that it reaches the connector library's static EscapeString,
        /// not the instance helper type that the other methods construct as MySqlHelper.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? string.Empty : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// The parameters hide the AppKey and AuthKey properties, so the query uses the arguments
        /// and not this instance's fields. The method returns 1 only when the helper's
        /// ExcuteReaderwithQuery returns exactly 1. Any other return value gives 0.
        /// </summary>
        public int CheckAuthontication(string AppKey, string AuthKey)
        {
            MySqlHelper obj = new MySqlHelper();
            int result = 0;
            // Both keys are compared as quoted string literals. A null key is sent as '', so it
            // can only match a row that stores an empty key.
            string qry = "Select * from tbl_appmaster where App_Key = '" + Escape(AppKey) + "' and Auth_Key = '" + Escape(AuthKey) + "'";

            int i = obj.ExcuteReaderwithQuery(qry);
            if (i == 1)
                result = 1;
            return result;
        }
        /// <summary>
        /// USE TO UPDATE CATEGORY WISE BRAND NAME
        /// </summary>
        /// <param name="_objReqJson"></param>
        public void UpdateData(Category _objReqJson)
        {
            // Reads one page of temp_prod_master rows for a single category. For each row it
            // copies the category and brand onto the rows with the same UPC in tbl_product_master
            // and tbl_product_store_master, then writes one log row with the number of rows
            // processed.
            MySqlHelper obj = new MySqlHelper();
            string CategoryId, BrandId, Upc;
            int totalUpdate = 0;
            string categoryValue = Escape(Convert.ToString(_objReqJson.CategoryID));
            // The limit and offset go through Convert.ToInt64, so they enter the SQL as bare
            // numbers. A value that can't be converted throws before any query runs. Example:
            // limit 100 with offset 200 asks for at most 100 rows, skipping the first 200 that
            // match the category.
            string getData = "select * from temp_prod_master where CategoryId = '" + categoryValue + "' limit " + Convert.ToInt64(_objReqJson.limit) + " offset " + Convert.ToInt64(_objReqJson._oofset);

            _ds = new DataSet();
            _ds = obj.DataSet_return(getData);
            // If the page is empty, no update runs and no log row is written.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {

                    // Convert.ToString turns a DBNull column into an empty string. With the NULLIF
                    // below, a NULL source value therefore leaves the target column unchanged.
                    CategoryId = Convert.ToString(dr["CategoryId"]);
                    BrandId = Convert.ToString(dr["BrandId"]);
                    Upc = Convert.ToString(dr["UPC"]);

                    // COALESCE(NULLIF(x,''), column) keeps the current column when x is empty.
                    // Example: CategoryId '7' and BrandId '' set CategoryID to 7 and leave BrandID
                    // as it is.
                    string product_master = "update tbl_product_master set CategoryID = COALESCE(NULLIF('" + Escape(CategoryId) + "',''), CategoryID), BrandID = COALESCE(NULLIF('" + Escape(BrandId) + "',''), BrandID) where Upc_Code = '" + Escape(Upc) + "';";
                    string product_store_master = "update tbl_product_store_master set CategoryID = COALESCE(NULLIF('" + Escape(CategoryId) + "',''), CategoryID), BrandID = COALESCE(NULLIF('" + Escape(BrandId) + "',''), BrandID) where Upc_Code = '" + Escape(Upc) + "';";
                    // Both updates go to the server as one command string separated by semicolons.
                    // The helper's connection must accept multiple statements in one command.
                    string query = product_master + product_store_master;
                    int result = obj.ExecuteNonQuery_IUD(query);
                    // Counts source rows processed, not rows the updates changed. It goes up
                    // whatever ExecuteNonQuery_IUD returns.
                    totalUpdate++;
                }
                // MySQL accepts VALUE as a synonym for VALUES. The category is logged in the
                // escaped form that was used in the select.
                string logInsert = "Insert into temp_update_log (TotalUpdate,CatID) value(" + totalUpdate.ToString() + ",'" + categoryValue + "');";
                int logResult = obj.ExecuteNonQuery_IUD(logInsert);
            }
        }

        public Response<ReturnCustomerDetails> AppSaveCustomerDetails(Customer _objInput, string _Action)
        {
            // Sends the input customer's fields to SP_App_Add_Customer_Details with the given
            // action. It reports Success whatever the procedure returns, and it never sets
            // _objReturn. Exceptions from parsing or the database reach the caller, because the
            // method has no try block.
            MySqlHelper obj = new MySqlHelper();
            Response<ReturnCustomerDetails> result = new Response<ReturnCustomerDetails>();
            // Defaults to today's date. Only actions "1" and "5" replace it with the input DOB.
            // Convert.ToDateTime throws FormatException on text it can't parse and returns
            // DateTime.MinValue for null. Example: DOB "1990-07-04" with action "1" sends _DOB
            // "1990-07-04". Any other action sends today's date.
            DateTime dob = DateTime.Now.Date;
            if (_Action == "1")
            {
                dob = Convert.ToDateTime(_objInput.DOB);
            }
            if (_Action == "5")
            {
                dob = Convert.ToDateTime(_objInput.DOB);
            }


            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_Action", _Action));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_Last_Name", _objInput.Lastname));
            _objListParam.Add(new MySqlParameter("_First_Name", _objInput.Firstname));
            _objListParam.Add(new MySqlParameter("_Phone", _objInput.Phone));
            _objListParam.Add(new MySqlParameter("_Email", _objInput.Email));
            _objListParam.Add(new MySqlParameter("_Password", _objInput.Password));
            _objListParam.Add(new MySqlParameter("_DOB", string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(dob))));
            _objListParam.Add(new MySqlParameter("_Country", _objInput.Country));
            // _Status is always "1" on this path.
            _objListParam.Add(new MySqlParameter("_Status", "1"));
            _objListParam.Add(new MySqlParameter("_Device_Token", _objInput.UpdateToken));
            _objListParam.Add(new MySqlParameter("_Notification_status", _objInput.NotificationFlag));
            _objListParam.Add(new MySqlParameter("_DeviceType", _objInput.DeviceType));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _ds = new DataSet();

            // The integer result of the procedure is not checked. The success message below is set
            // regardless.
            int i = obj.SP_Responce_return("SP_App_Add_Customer_Details", _objListParam.ToArray());



            result.errorMessage = "Record Saved Successfully !!";
            result.status = "Success";

            return result;

        }

        public int ValidateCustomerAtUpdateTimeCustomer(Customer _objInput, string _Action)
        {

            int valid = 0;
            MySqlHelper obj = new MySqlHelper();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_Action", _Action));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_Last_Name", _objInput.Lastname));
            _objListParam.Add(new MySqlParameter("_First_Name", _objInput.Firstname));
            _objListParam.Add(new MySqlParameter("_Phone", _objInput.Phone));
            _objListParam.Add(new MySqlParameter("_Email", _objInput.Email));
            _objListParam.Add(new MySqlParameter("_Password", _objInput.Password));
            // On this path the procedure always receives today's date as _DOB, whatever the input
            // DOB is.
            _objListParam.Add(new MySqlParameter("_DOB", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date)));
            _objListParam.Add(new MySqlParameter("_Country", _objInput.Country));
            _objListParam.Add(new MySqlParameter("_Status", "1"));
            _objListParam.Add(new MySqlParameter("_Device_Token", _objInput.UpdateToken));
            _objListParam.Add(new MySqlParameter("_Notification_status", _objInput.NotificationFlag));
            _objListParam.Add(new MySqlParameter("_DeviceType", _objInput.DeviceType));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _ds = new DataSet();

            _ds = obj.SP_DataSet_return("SP_App_Add_Customer_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // This is an ordinal string comparison, so "012" and "12" count as different
                    // customers.
                    if (Convert.ToString(dr["CustomerID"]) != _objInput.CustomerID)
                    {
                        valid = 1;
                    }
                }
            }
            if (valid == 0)
            {
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[1].Rows)
                    {
                        if (Convert.ToString(dr["CustomerID"]) != _objInput.CustomerID)
                        {
                            valid = 2;
                        }
                    }
                }
            }

            return valid;

        }


        public Response<Customer> AppGetCustomerDetails(Customer _objInput, string _Action)
        {
            // Reads customers through SP_App_Add_Customer_Details and maps each row of table 0 to
            // a new Customer. The status is Success even when no rows come back; in that case
            // _objReturn is left unset, so callers must check the list and not the status.
            MySqlHelper obj = new MySqlHelper();
            Response<Customer> result = new Response<Customer>();
            Customer c_details = new Customer();
            List<Customer> ListData = new List<Customer>();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_Action", _Action));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_Last_Name", _objInput.Lastname));
            _objListParam.Add(new MySqlParameter("_First_Name", _objInput.Firstname));
            _objListParam.Add(new MySqlParameter("_Phone", _objInput.Phone));
            _objListParam.Add(new MySqlParameter("_Email", _objInput.Email));
            _objListParam.Add(new MySqlParameter("_Password", _objInput.Password));
            _objListParam.Add(new MySqlParameter("_DOB", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date)));
            _objListParam.Add(new MySqlParameter("_Country", _objInput.Country));
            _objListParam.Add(new MySqlParameter("_Status", "1"));
            _objListParam.Add(new MySqlParameter("_Device_Token", _objInput.UpdateToken));
            _objListParam.Add(new MySqlParameter("_Notification_status", _objInput.NotificationFlag));
            _objListParam.Add(new MySqlParameter("_DeviceType", _objInput.DeviceType));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _ds = new DataSet();

            _ds = obj.SP_DataSet_return("SP_App_Add_Customer_Details", _objListParam.ToArray());


            if (_ds.Tables[0].Rows.Count > 0)
            {



                foreach (DataRow dr in _ds.Tables[0].Rows)
                {

                    // A new instance is created for every row, so each list entry is a separate
                    // object rather than the same reference repeated.
                    c_details = new Customer();

                    c_details.CustomerID = Convert.ToString(dr["CustomerID"]);
                    c_details.Firstname = Convert.ToString(dr["First_Name"]);
                    c_details.Lastname = Convert.ToString(dr["Last_Name"]);
                    c_details.Phone = Convert.ToString(dr["Phone"]);
                    c_details.Email = Convert.ToString(dr["Email"]);
                    c_details.StoreID = Convert.ToString(dr["StoreID"]);
                    // The password column is copied into the result as it is. AppLogin blanks its
                    // password field instead.
                    c_details.Password = Convert.ToString(dr["Password"]);
                    c_details.DOB = Convert.ToString(dr["DOB"]);
                    c_details.AppKey = string.Empty;
                    c_details.AuthKey = string.Empty;
                    c_details.UpdateToken = Convert.ToString(dr["Device_Token"]);
                    c_details.NotificationFlag = Convert.ToString(dr["Notification_status"]);
                    c_details.PhoneDeviceId = string.Empty;

                    ListData.Add(c_details);
                }

                result._objReturn = ListData;



            }

            result.errorMessage = "Record Saved Succesfully !!";
            result.status = "Success";

            return result;

        }


        public Response<ReturnCustomerDetails> AppLogin(Customer _objInput)
        {
            // Calls SP_App_Customer_Login with email, password and device token. Any row returned
            // counts as a successful login. Each row becomes a ReturnCustomerDetails with
            // password, keys, store number and POS id blanked. Any exception is logged and turned
            // into an Error response with an empty list.
            Response<ReturnCustomerDetails> _objReturnRes = new Response<ReturnCustomerDetails>();
            ReturnCustomerDetails _objJsonReq = new ReturnCustomerDetails();
            List<ReturnCustomerDetails> _objList = new List<ReturnCustomerDetails>();
            CommonMethods obj1 = new CommonMethods();
            MySqlHelper obj = new MySqlHelper();

            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_emailid", _objInput.Email));
                _objListParam.Add(new MySqlParameter("_password", _objInput.Password));
                _objListParam.Add(new MySqlParameter("_deviceToke", _objInput.UpdateToken));
                _ds = new DataSet();

                _ds = obj.SP_DataSet_return("SP_App_Customer_Login", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {


                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {

                        _objJsonReq = new ReturnCustomerDetails();

                        _objJsonReq.CustomerID = Convert.ToString(dr["CustomerID"]);
                        _objJsonReq.Firstname = Convert.ToString(dr["First_Name"]);
                        _objJsonReq.Lastname = Convert.ToString(dr["Last_Name"]);
                        _objJsonReq.Phone = Convert.ToString(dr["Phone"]);
                        _objJsonReq.Email = Convert.ToString(dr["Email"]);
                        _objJsonReq.StoreID = Convert.ToString(dr["StoreID"]);
                        _objJsonReq.Password = string.Empty;
                        _objJsonReq.DOB = Convert.ToString(dr["DOB"]);

                        _objJsonReq.NotificationFlag = Convert.ToString(dr["Notification_status"]);
                        _objJsonReq.DeviceType = Convert.ToString(dr["DeviceType"]);
                        _objJsonReq.AppKey = string.Empty;
                        _objJsonReq.AuthKey = string.Empty;
                        _objJsonReq.StoreNumber = string.Empty;
                        _objJsonReq.POSID = string.Empty;
                        _objJsonReq.PhoneDeviceId = string.Empty;
                        _objList.Add(_objJsonReq);



                    }
                    _objReturnRes.status = "Success";
                    _objReturnRes.errorMessage = "OK";
                    // After the loop, _objJsonReq holds the last row mapped, so only that row's
                    // CustomerID has its device token updated, with action "1". The returned int
                    // is not checked.
                    int up_token = obj1.UpdateDeviceToken("1", _objJsonReq.CustomerID, _objInput.UpdateToken, _objInput.DeviceType);
                    _objReturnRes._objReturn = _objList;
                }
                else
                {
                    // A login with no matching rows is reported as Failed with an empty list, not
                    // a null one.
                    _objReturnRes.status = "Failed";
                    _objReturnRes.errorMessage = "Please Pass The Valid Credentails !!";
                    _objReturnRes._objReturn = new List<ReturnCustomerDetails>();

                }





                return _objReturnRes;
            }
            catch (Exception ex)
            {

                // Only ex.Message is logged, together with the caller's AppKey, before the generic
                // Error response is built.
                CommonMethods.ErrorLogEntryPanel("CustomerLogin ", "CustomerLogin", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnRes.status = "Error";
                _objReturnRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnRes._objReturn = new List<ReturnCustomerDetails>();

                return _objReturnRes;
            }



        }

        public Response<ShhippingAddress> AppSaveShippingAddressDetails(ShhippingAddress _objInput, string _Action)
        {
            // Saves or deletes a shipping address through SP_App_AddShipingAdress. The response is
            // always Success; action "4" picks the delete message and any other action the save
            // message. The procedure's return value is not inspected.
            Response<ShhippingAddress> _objReturnRes = new Response<ShhippingAddress>();
            MySqlHelper obj = new MySqlHelper();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_Action", _Action));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_name", _objInput.Name));
            _objListParam.Add(new MySqlParameter("_adress1", _objInput.Address1));
            _objListParam.Add(new MySqlParameter("_adress2", _objInput.Address2));
            _objListParam.Add(new MySqlParameter("_state", _objInput.State));
            _objListParam.Add(new MySqlParameter("_zip", _objInput.ZipCode));
            _objListParam.Add(new MySqlParameter("_country", _objInput.Country));
            _objListParam.Add(new MySqlParameter("_phone", _objInput.PhoneNo));
            // _date is always today's date, formatted as yyyy-MM-dd.
            _objListParam.Add(new MySqlParameter("_date", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date)));
            _objListParam.Add(new MySqlParameter("_latitue", _objInput.Latitude));
            _objListParam.Add(new MySqlParameter("_longititude", _objInput.Longititude));
            _objListParam.Add(new MySqlParameter("_city", _objInput.City));

            // Null and empty ShippingID are both sent as "0". The input object itself is changed,
            // so the caller sees "0" afterwards.
            if (_objInput.ShippingID == string.Empty || _objInput.ShippingID == null)
            {
                _objInput.ShippingID = "0";
            }
            _objListParam.Add(new MySqlParameter("_shhipingID", _objInput.ShippingID));
            _objListParam.Add(new MySqlParameter("_addressType", _objInput.AddressType));

            int result = obj.SP_Responce_return("SP_App_AddShipingAdress", _objListParam.ToArray());
            if (_Action == "4")
            {
                _objReturnRes.status = "Success";
                _objReturnRes.errorMessage = "Address Deleted Successully";
            }
            else
            {
                _objReturnRes.status = "Success";
                _objReturnRes.errorMessage = "Address Saved Successully";
            }






            return _objReturnRes;

        }

        public Response<ShhippingAddress> AppGetShippingAddressDetails(ShhippingAddress _objInput, string _Action)
        {
            // Lists shipping addresses from the same procedure that the save path uses. Here it is
            // called with the read action and mostly the customer id as filler values. Unlike
            // AppGetCustomerDetails, this method reports Failed with an empty list when table 0
            // has no rows.
            Response<ShhippingAddress> _objReturnRes = new Response<ShhippingAddress>();
            ShhippingAddress _ShippingAdd = new ShhippingAddress();
            List<ShhippingAddress> _list = new List<ShhippingAddress>();
            MySqlHelper obj = new MySqlHelper();
            _objListParam = new List<MySqlParameter>();

            
            _objListParam.Add(new MySqlParameter("_Action", _Action));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_name", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_adress1", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_adress2", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_state", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_zip", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_country", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_phone", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_date", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_latitue", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_longititude", _objInput.Customer_id));
            _objListParam.Add(new MySqlParameter("_city", _objInput.City));


            // The same null-or-empty to "0" rule as the save path, and it also changes the
            // caller's object.
            if (_objInput.ShippingID == string.Empty || _objInput.ShippingID == null)
            {
                _objInput.ShippingID = "0";
            }

            _objListParam.Add(new MySqlParameter("_shhipingID", _objInput.ShippingID));
            _objListParam.Add(new MySqlParameter("_addressType", _objInput.AddressType));

            _ds = new DataSet();
            _ds = obj.SP_DataSet_return("SP_App_AddShipingAdress", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _ShippingAdd = new ShhippingAddress();

                    _ShippingAdd.ShippingID = Convert.ToString(dr["ShippingID"]);
                    _ShippingAdd.Address1 = Convert.ToString(dr["Address1"]);
                    _ShippingAdd.Address2 = Convert.ToString(dr["Address2"]);
                    _ShippingAdd.Shipping_No = Convert.ToString(dr["Shipping_No"]);
                    _ShippingAdd.Customer_id = Convert.ToString(dr["Customer_id"]);
                    _ShippingAdd.Name = Convert.ToString(dr["Name"]);
                    _ShippingAdd.City = Convert.ToString(dr["City"]);
                    _ShippingAdd.State = Convert.ToString(dr["State"]);
                    _ShippingAdd.ZipCode = Convert.ToString(dr["ZipCode"]);
                    _ShippingAdd.Country = Convert.ToString(dr["Country"]);
                    _ShippingAdd.PhoneNo = Convert.ToString(dr["PhoneNo"]);
                    _ShippingAdd.Latitude = Convert.ToString(dr["Latitude"]);
                    _ShippingAdd.Longititude = Convert.ToString(dr["Longititude"]);
                    // The result column is spelled AdressType. Renaming the column in the
                    // procedure would make this indexer throw.
                    _ShippingAdd.AddressType = Convert.ToString(dr["AdressType"]);
                    _ShippingAdd.AppKey = string.Empty;
                    _ShippingAdd.AuthKey = string.Empty;
                    _ShippingAdd.Create_Date = string.Empty;

                    _list.Add(_ShippingAdd);
                }

                _objReturnRes.status = "Success";
                _objReturnRes.errorMessage = "OK";
                _objReturnRes._objReturn = _list;

            }
            else
            {
                _objReturnRes.status = "Failed";
                _objReturnRes.errorMessage = "Record Not Found !!";
                _objReturnRes._objReturn = new List<ShhippingAddress>();

            }


            return _objReturnRes;


        }


        public Response<ReturnCustomerDetails> SendPasswordToMail(Customer _objInput)
        {
            // Resets a forgotten password. The caller's app keys must pass CheckAuthontication,
            // and the email must belong to an active customer. It then builds a new password,
            // stores it for every active row with that email, and mails it. It returns from inside
            // the first loop iteration, so only the first matching row supplies the name, phone
            // and CustomerID.
            Response<ReturnCustomerDetails> _objReturnRes = new Response<ReturnCustomerDetails>();
            ReturnCustomerDetails _objJsonReq = new ReturnCustomerDetails();
            List<ReturnCustomerDetails> _objList = new List<ReturnCustomerDetails>();
            MySqlHelper obj = new MySqlHelper();
            MobileAppForgetoPassword _objReqJson = new MobileAppForgetoPassword();
            MobileAppForgetoPassword _objResJason = new MobileAppForgetoPassword();
            // CustomerID must be null (giving 0) or numeric text. Anything else throws
            // FormatException before authentication is checked.
            long id = Convert.ToInt64(_objInput.CustomerID);
            // Replaced inside the loop before any use.
            string g_pwd = "AWRDX";
            string htmltab = "";
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            // Four random bytes are read as an unsigned int, reduced modulo 1,000,000 and
            // zero-padded to six digits. Example: 4,294,000,123 leaves 123, which becomes
            // "000123".
            string randomSuffix = (BitConverter.ToUInt32(randomBytes, 0) % 1000000).ToString("D6");


            int CheckAuth = CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);

            if (CheckAuth == 1)
            {
                // Only customers with status 1 are considered, so a registered but inactive email
                // gets the "Registered Email" failure.
                string CheckCustomer = "Select * from tbl_customer_master where status = 1 and  Email = '" + Escape(_objInput.Email) + "'";
                _ds = obj.DataSet_return(CheckCustomer);

                string fname = string.Empty;
                string lname = string.Empty;
                string _phone = string.Empty;
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    string name = string.Empty;
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        fname = Convert.ToString(dr["First_Name"]);
                        lname = Convert.ToString(dr["Last_Name"]);
                        name = fname + " " + lname;
                        // The full name is built before the names are cut to their initials. An
                        // empty first or last name adds no letter.
                        fname = fname.Length > 0 ? fname.Substring(0, 1) : string.Empty;
                        lname = lname.Length > 0 ? lname.Substring(0, 1) : string.Empty;
                        _phone = Convert.ToString(dr["Phone"]);
                        // Example: "Ana", "Lee", CustomerID 42 and suffix "000123" give
                        // "BZAL42000123".
                        g_pwd = "BZ" + fname + lname + Convert.ToString(dr["CustomerID"]) + randomSuffix;


                        // The update matches by email, not CustomerID, so every active row with
                        // this email gets the same new password.
                        string updatepwd = "Update  tbl_customer_master set password = '" + Escape(g_pwd) + "' where status = 1 and  Email = '" + Escape(_objInput.Email) + "'";
                        // The password is stored before the mail is sent. A mail failure therefore
                        // still leaves the new password in the table.
                        int res = obj.ExecuteNonQuery_IUD(updatepwd);

                        // Prefixed to the image paths in the message. If the setting is missing,
                        // the lookup returns null, which concatenates as empty text and leaves
                        // relative paths.
                        string img = ConfigurationManager.AppSettings["ServerUrl"];


                        htmltab = " <!DOCTYPE html>"
                           + "<html>"
                           + "<body>"
                           + "<div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'>"
                           + "<div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>FORGET PASSWORD</div>"
                          + "<div id='address' style='height: 150px;float: left;'><p style='padding: 0;margin: 0;'>Name: " + Convert.ToString(name) + "</p><p style='padding: 0;margin: 0;'>Email: " + Convert.ToString(_objInput.Email) + "</p><p style='padding: 0;margin: 0;'>Password: " + Convert.ToString(g_pwd) + "</p><p style='padding: 0;margin: 0;'>PhoneNo: " + Convert.ToString(_phone) + "</p></div>";
                        htmltab = htmltab + "<div id='logo' style='text-align: right;padding: 10px;float: right;position: relative;margin-right: 40px;border: 1px solid #fff;background-image: url(" + img + "/Images/splash_bg.jpg);background-repeat: no-repeat;background-position: center;border-radius: 25px;max-height: 100px;overflow: hidden;'><img id='image' src='" + img + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
                        htmltab += "<div id='terms' style='text-align: center;margin: 165px 0 0 0;'><h5 style='text-transform: uppercase;font: 13px Helvetica, Sans-Serif;letter-spacing: 10px;border-bottom: 1px solid #990934;padding: 0 0 8px 0;margin: 0 0 8px 0;'></h5><span style='width: 100%;text-align: center;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>DRINKDASH - ALWAYS ON TAP</span></div></body></html>";
                        string _subject = " Drink Dash - Forget Password.";

                        // A return value of 1 is treated as a sent mail, and any other value as a
                        // mail server error. In both cases _objReturn is the empty list.
                        int result = CommonMethods.SendMailTo(htmltab, _subject, _objInput.Email, "", "");
                        if (result == 1)
                        {
                            _objReturnRes.status = "Success";
                            _objReturnRes.errorMessage = "OK";
                            _objReturnRes._objReturn = _objList;

                            return _objReturnRes;
                        }
                        else
                        {
                            _objReturnRes.status = "Error";
                            _objReturnRes.errorMessage = "Mail Server Error !! Please Try Again !!";
                            _objReturnRes._objReturn = _objList;

                            return _objReturnRes;
                        }
                    }


                }
                else
                {
                    _objReturnRes.status = "Failed";
                    _objReturnRes.errorMessage = "Please, Enter Your Registered Email !!";
                    _objReturnRes._objReturn = new List<ReturnCustomerDetails>();

                    return _objReturnRes;

                }
            }
            else
            {
                _objReturnRes.status = "Failed";
                _objReturnRes.errorMessage = "Invalid Request";
                _objReturnRes._objReturn = new List<ReturnCustomerDetails>();

                return _objReturnRes;
            }




            return _objReturnRes;
        }
        /// <summary>
        /// For sending Email
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseSendEmail SendEMail(SendEmail _objInput)
        {
            // Sends a contact message. The caller's app keys must pass CheckAuthontication. The
            // method then looks up active stores whose EmailID equals the To address and whose
            // storeid matches. For each matching row it builds an HTML message from the sender's
            // name, email, message and phone and mails it to To.
            ResponseSendEmail _objReturnRes = new ResponseSendEmail();
            MySqlHelper obj = new MySqlHelper();
            List<SendEmail> _objList = new List<SendEmail>();
            string htmltab = "";
            string _date;
            DateTime a = System.DateTime.Now;
            a = a.Date;
            _date = a.ToString("dd");
            int CheckAuth = CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);
            if (CheckAuth == 1)
            {
                // Both the recipient address and the store id must match the same active store
                // row; otherwise the loop below has no rows to process.
                string Qry = "Select * from tbl_storemaster where Status=1 and  EmailID = '" + Escape(_objInput.To) + "' and storeid='" + Escape(Convert.ToString(_objInput.StoreID)) + "';";
                _ds = obj.DataSet_return(Qry);
                // With no matching store, the loop body never runs and the response comes back
                // without status or errorMessage set. After mails are sent, those fields are also
                // left unset.
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // The name comes from the request, not from the store row.
                        string name = _objInput.First_Name + " " + _objInput.Last_Name;
                        string Str = ConfigurationManager.AppSettings["ServerUrl"];
                        htmltab = " <!DOCTYPE html>"

                           + "<html>"
                           + "<body>"
                           + "<div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'>"
                           + "<div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>MESSAGE</div>"

                                 + "<div id='address' style='height: 150px;float: left;'><p style='padding: 0;margin: 0;'>Name: " + Convert.ToString(name) + "</p><p style='padding: 0;margin: 0;'>Email: " + Convert.ToString(_objInput.Email) + "</p><p style='padding: 0;margin: 0;'>Message: " + Convert.ToString(_objInput.Message) + "</p><p style='padding: 0;margin: 0;'>PhoneNo: " + Convert.ToString(_objInput.Phone) + "</p></div>";
                        htmltab = htmltab + "<div id='logo' style='text-align: right;padding: 10px;float: right;position: relative;margin-right: 40px;border: 1px solid #fff;background-image: url(" + Str + "/Images/splash_bg.jpg);background-repeat: no-repeat;background-position: center;border-radius: 25px;max-height: 100px;overflow: hidden;'><img id='image' src='" + Str + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
                        htmltab += "<div id='terms' style='text-align: center;margin: 20px 0 0 0;'><h5 style='text-transform: uppercase;font: 13px Helvetica, Sans-Serif;letter-spacing: 10px;border-bottom: 1px solid #990934;padding: 0 0 8px 0;margin: 0 0 8px 0;'></h5><span style='width: 100%;text-align: center;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>DRINKDASH - ALWAYS ON TAP</span></div></body></html>";

                    }
                    else
                    {
                        _objReturnRes.status = "Failed";
                        _objReturnRes.errorMessage = "Please, Enter Your Registered Email !!";
                        _objReturnRes._objReturn = new List<SendEmail>();

                        return _objReturnRes;

                    }
                    string _subject = " Drink Dash - Send Message.";

                    // One mail is sent per matching store row. The SendMailTo result is not
                    // checked.
                    int result = CommonMethods.SendMailTo(htmltab, _subject, _objInput.To, "", "");
                }



            }
            else
            {
                _objReturnRes.status = "Failed";
                _objReturnRes.errorMessage = "Invalid Request";
                _objReturnRes._objReturn = new List<SendEmail>();

                return _objReturnRes;
            }




            return _objReturnRes;



        }

        public int CustomerValidation(string _action, string _email, string _phoneno)
        {
            // Calls SP_App_Validation with an action, email and phone number. It returns 1 when
            // table 0 has at least one row and 0 otherwise.
            MySqlHelper obj = new MySqlHelper();
            int Status = 0;
            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_email", _email));
            _objListParam.Add(new MySqlParameter("_phoneNumber", _phoneno));
            _ds = new DataSet();

            _ds = obj.SP_DataSet_return("SP_App_Validation", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                Status = 1;
            }
            return Status;

        }

    }
}
