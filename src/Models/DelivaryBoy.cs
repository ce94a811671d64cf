/*
 * Manages delivery-person accounts and their orders against MySQL: sign-in and credential checks,
 * profile and image updates, position updates, order dashboards and history, order status changes
 * with push notifications, ratings, wallet listings and an HTML invoice email. Most reads and
 * writes go through stored procedures called via MySqlHelper. Their parameters are built in the
 * shared _objListParam field, and their results land in the shared _ds DataSet before being mapped
 * column by column into response objects that carry numbers and dates as strings. A few methods
 * send inline SQL through the private ExecuteQuery and QueryDataSet helpers, each of which opens
 * its own connection. The two order-status methods open one connection with a transaction and run
 * all their commands on it. The dashboard and history builders fetch a list of orders first, then
 * make several more procedure calls per order to attach items, coupons, payments, delivery-person
 * details and store data.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Data;


namespace Allarel.Models
{
    /// <summary>
    /// Most methods rebuild _objListParam and overwrite _ds before using them. After a call, those
    /// fields hold that call's parameters and results until the next call on the same instance
    /// replaces them.
    /// </summary>
    public class DelivaryBoy
    {
        /// <summary>
        /// Connection string shared with CommonMethods. Only the private ExecuteQuery and
        /// QueryDataSet helpers open connections with this field; the two transactional order
        /// methods read CommonMethods._ConStr again into a local of their own.
        /// </summary>
        private string _ConStr = CommonMethods._ConStr;
        private string _serverurl = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ServerUrl"]);
        /// <summary>
        /// Prefix placed in front of the stored ProfileImagePath file name by the two sign-in
        /// methods. GetDelivaryBoyDetails builds its image links from the ServerUrl setting
        /// instead.
        /// </summary>
        string _pathProfile = CommonMethods._dlboyProfileImage;

        /// <summary>
        /// Parameter list reused across calls. Most methods replace it with a new list before
        /// adding parameters, then hand it to MySqlHelper as an array.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// One helper instance serves every stored-procedure and plain-query call in the class,
        /// except the inline helpers, the explicit transactions and GetDelivaryBoyDetails, which
        /// creates its own.
        /// </summary>
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Holds the latest DataSet a method read. The sign-in, update and password methods read
        /// AppDelevaryBoyDetail's result from here, and SendDeliveredOrderEmail leaves the invoice
        /// data here.
        /// </summary>
        private DataSet _ds;

        /// <summary>
        /// Returns 1 only when exactly one tbl_appmaster row matches both the given App_Key and
        /// Auth_Key; otherwise it returns 0. No match and a duplicated key pair are treated alike:
        /// with two matching rows cnt is 2 and the result is 0. Null keys are sent as empty
        /// strings, because QueryDataSet replaces null parameter values.
        /// </summary>
        public int CheckAuthontication(string AppKey, string AuthKey)
        {
            int Record = 0;
            string Querystr = "Select * from tbl_appmaster where App_Key = @appKey and Auth_Key = @authKey";
            // Both keys travel as parameters, so they are compared as data. Only the row count of
            // table 0 is used; the columns fetched by Select * are not read.
            int cnt = QueryDataSet(Querystr, new MySqlParameter("@appKey", AppKey), new MySqlParameter("@authKey", AuthKey)).Tables[0].Rows.Count;

            if (cnt == 1)
            {
                Record = 1;
            }
            return Record;
        }
        // Add/ Update Delevary Boy Data
        public void AppDelevaryBoyAddUpdate(DelivaryBoyclass _objInput, string _action)
        {

            // A fresh list is needed because the field still holds the previous call's parameters,
            // and adding to it would append these after the old ones. Nineteen parameters are
            // sent, and _action tells SP_App_DeliveryBoy which work to do.
            _objListParam = new List<MySqlParameter>();

            // Every profile field from the input is passed exactly as held, empty strings
            // included. A null property gives a parameter whose value is null, because this path
            // goes to MySqlHelper rather than through the null-to-empty helpers at the bottom of
            // the class.
            _objListParam.Add(new MySqlParameter("address", _objInput.Address));
            _objListParam.Add(new MySqlParameter("city", _objInput.City));
            _objListParam.Add(new MySqlParameter("deliveryboyid", _objInput.DeliveryBoyID));
            _objListParam.Add(new MySqlParameter("tokenid", _objInput.DeviceTokenID));
            _objListParam.Add(new MySqlParameter("email", _objInput.Email));
            _objListParam.Add(new MySqlParameter("firstname", _objInput.FirstName));
            _objListParam.Add(new MySqlParameter("lastname", _objInput.LastName));
            _objListParam.Add(new MySqlParameter("newpassword", _objInput.newpassword));
            _objListParam.Add(new MySqlParameter("orderno", _objInput.OrderNo));
            _objListParam.Add(new MySqlParameter("password", _objInput.password));
            _objListParam.Add(new MySqlParameter("phoneno", _objInput.PhoneNo));
            _objListParam.Add(new MySqlParameter("imagepath", _objInput.ProfileImage));
            _objListParam.Add(new MySqlParameter("state", _objInput.State));
            _objListParam.Add(new MySqlParameter("_action", _action));
            // These three use the name-and-type constructor, so each carries the Decimal type and
            // no value. No customer or order status data is sent from this method.
            _objListParam.Add(new MySqlParameter("customerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("orderstatus", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("processstatus", MySqlDbType.Decimal));
            // StoreID goes through as the raw string from the input, with no parsing here.
            _objListParam.Add(new MySqlParameter("storeid", _objInput.StoreID));
            // The rejection reason is an empty string on this path. updateDeleveryboyorder is the
            // method that forwards a reason supplied by the caller.
            _objListParam.Add(new MySqlParameter("reasonforreject", ""));
            // Callers get nothing back from this method. Those that need the resulting state read
            // the row again through AppDelevaryBoyDetail afterwards, as AppDelivaryBoyUpdate does.
            int cnt = _objMysqlhelper.SP_Responce_return("SP_App_DeliveryBoy", _objListParam.ToArray());
        }

        // Get Dilevary Boy Details
        public DataSet AppDelevaryBoyDetail(DelivaryBoyclass _objInput, string _action)
        {

            // Builds the same nineteen parameters and calls the same procedure as
            // AppDelevaryBoyAddUpdate, but returns the DataSet the procedure produces. Every
            // caller reads table 0 and treats an empty table as a failed lookup or bad
            // credentials.
            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("address", _objInput.Address));
            _objListParam.Add(new MySqlParameter("city", _objInput.City));
            _objListParam.Add(new MySqlParameter("deliveryboyid", _objInput.DeliveryBoyID));
            _objListParam.Add(new MySqlParameter("tokenid", _objInput.DeviceTokenID));
            _objListParam.Add(new MySqlParameter("email", _objInput.Email));
            _objListParam.Add(new MySqlParameter("firstname", _objInput.FirstName));
            _objListParam.Add(new MySqlParameter("lastname", _objInput.LastName));
            _objListParam.Add(new MySqlParameter("newpassword", _objInput.newpassword));
            _objListParam.Add(new MySqlParameter("orderno", _objInput.OrderNo));
            _objListParam.Add(new MySqlParameter("password", _objInput.password));
            _objListParam.Add(new MySqlParameter("phoneno", _objInput.PhoneNo));
            _objListParam.Add(new MySqlParameter("imagepath", _objInput.ProfileImage));
            _objListParam.Add(new MySqlParameter("state", _objInput.status));
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("customerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("orderstatus", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("processstatus", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("storeid", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("reasonforreject", ""));

            _ds = new DataSet();
            // The helper's result is both stored in the shared _ds field and returned. A caller
            // that later assigns a new DataSet to _ds does not change the reference it already
            // holds.
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_DeliveryBoy", _objListParam.ToArray());

            return _ds;
        }

        // Update Profile image withding Add/Update
        public int UpdateDeliveryBoyProfileImage(string Delid, string Imagepath)
        {
            // Any failure inside, including a non-numeric Delid or an error from the procedure
            // call, becomes a 0 return. Callers learn success or failure but not the reason.
            try
            {
                _objListParam = new List<MySqlParameter>();
                // Convert.ToInt32 throws FormatException for text such as "12a" and
                // OverflowException above 2147483647; null becomes 0. Either exception lands in
                // the catch and gives 0.
                _objListParam.Add(new MySqlParameter("deliveryboyid", Convert.ToInt32(Delid)));
                _objListParam.Add(new MySqlParameter("Imagepath", Imagepath));

                // The procedure's own return value is not examined. Reaching the next statement
                // without an exception is what counts as success and yields 1.
                _objMysqlhelper.SP_Responce_return("SP_App_DeliveryBoyUpdateProfile", _objListParam.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }

        }

        // Update KycImage withding Add/Update
        public int UpdateDeliveryBoyKYCImage(string Delid, string Imagepath)
        {
            // Same pattern as the profile image update, but against SP_App_DeliveryBoyUpdateKYC:
            // it returns 1 when the call returns and 0 on any exception.
            try
            {
                _objListParam = new List<MySqlParameter>();
                // Parsed as in UpdateDeliveryBoyProfileImage: "7" becomes 7, while an empty string
                // throws FormatException and ends in the catch with result 0.
                _objListParam.Add(new MySqlParameter("deliveryboyid", Convert.ToInt32(Delid)));
                _objListParam.Add(new MySqlParameter("Imagepath", Imagepath));

                _objMysqlhelper.SP_Responce_return("SP_App_DeliveryBoyUpdateKYC", _objListParam.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        // Delivery Boy Login Response
        public Response<DelivaryBoyclass> AppDelivaryBoyLogIN(DelivaryBoyclass _objInput)
        {
            // Sign-in through the stored procedure. A lookup with action "1" must return at least
            // one row; only then is the same input sent again with action "2". The response is
            // filled from the rows of the first call.
            Response<DelivaryBoyclass> _objResponse = new Response<DelivaryBoyclass>();
            List<DelivaryBoyclass> _objList = new List<DelivaryBoyclass>();
            // One object is created outside the loop and refilled for each row. If several rows
            // come back, the list holds that one object several times, all showing the last row's
            // values.
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();

            // The whole input, credentials included, is forwarded unchanged. Action "1" is the
            // lookup whose row count decides success or failure below.
            _ds = AppDelevaryBoyDetail(_objInput, "1");

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _objRow in _ds.Tables[0].Rows)
                {
                    _objDelivery.AppKey = "";
                    _objDelivery.AuthKey = "";

                    _objDelivery.status = "Success";

                    _objDelivery.DeliveryBoyID = Convert.ToString(_objRow["DeliveryBoyID"]);
                    // The stored file name is appended to the configured profile-image prefix. A
                    // NULL column still yields the bare prefix, because Convert.ToString turns
                    // DBNull into an empty string.
                    _objDelivery.ProfileImage = _pathProfile + Convert.ToString(_objRow["ProfileImagePath"]);
                    _objDelivery.FirstName = Convert.ToString(_objRow["FirstName"]);
                    _objDelivery.LastName = Convert.ToString(_objRow["LastName"]);
                    _objDelivery.StoreID = Convert.ToString(_objRow["StoreID"]);
                    _objDelivery.Address = Convert.ToString(_objRow["Address"]);
                    _objDelivery.State = Convert.ToString(_objRow["State"]);
                    _objDelivery.City = Convert.ToString(_objRow["City"]);
                    _objDelivery.PhoneNo = Convert.ToString(_objRow["PhoneNo"]);
                    _objDelivery.Email = Convert.ToString(_objRow["Email_address"]);
                    // The password is returned empty, whatever the row holds.
                    _objDelivery.password = string.Empty;
                    _objDelivery.IsActive = Convert.ToString(_objRow["IsActive"]);
                    // IsApproved is read from the column spelled IsAproved. If the column name and
                    // this string stop matching, the DataRow indexer throws ArgumentException.
                    _objDelivery.IsApproved = Convert.ToString(_objRow["IsAproved"]);

                    _objList.Add(_objDelivery);
                    _objResponse.status = "Success";
                }


                _objResponse._objReturn = _objList;

                // Runs only after a successful lookup, with action "2" and the same input, so the
                // request's device token and other fields reach SP_App_DeliveryBoy on every
                // successful sign-in. The response was filled before this call and is not
                // refreshed.
                AppDelevaryBoyAddUpdate(_objInput, "2");


            }
            else
            {
                // A failed lookup gives status "Invalid Request" with an empty list rather than
                // null, and no second procedure call is made.
                _objResponse.status = "Invalid Request";
                _objResponse.errorMessage = "Please Enter Valid Credentials";
                _objResponse._objReturn = new List<DelivaryBoyclass>();

                return _objResponse;
            }

            return _objResponse;
        }
        /// <summary>
        /// Looks up one delivery person by id through SP_APP_DeliveryboyDetails and returns each
        /// row of table 0 as its own object, with image names turned into links built from the
        /// ServerUrl setting. Uses its own MySqlHelper and parameter list, leaving _objListParam
        /// alone, but still stores the result in _ds.
        /// </summary>
        public Response<DelivaryBoyclass> GetDelivaryBoyDetails(DelivaryBoyclass _objInput)
        {
            // Read from configuration on every call. A missing key gives null, which string
            // concatenation treats as empty, so the links then begin with /Images/.
            string _ServerURl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"];

            string _PathProfileImage = "/Images/DeliveryBoyProfile/";
            Response<DelivaryBoyclass> _Output = new Response<DelivaryBoyclass>();
            List<DelivaryBoyclass> _objOutput = new List<DelivaryBoyclass>();
            DelivaryBoyclass _objTemp = new DelivaryBoyclass();


            MySqlHelper _objMysqlHelper = new MySqlHelper();
            List<MySqlParameter> _objParameterList = new List<MySqlParameter>();
            // The id goes in as the raw input string; matching is left to the procedure.
            _objParameterList.Add(new MySqlParameter("@_dlboyid", _objInput.DeliveryBoyID));
            _ds = new DataSet();
            _ds = _objMysqlHelper.SP_DataSet_return("SP_APP_DeliveryboyDetails", _objParameterList.ToArray());




            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow toRow in _ds.Tables[0].Rows)
                {

                    // A new object per row, unlike the sign-in methods, so each row keeps its own
                    // values.
                    _objTemp = new DelivaryBoyclass();
                    _objTemp.DeliveryBoyID = Convert.ToString(toRow["DeliveryBoyID"]);
                    _objTemp.StoreID = Convert.ToString(toRow["StoreID"]);
                    _objTemp.FirstName = Convert.ToString(toRow["FirstName"]);
                    _objTemp.LastName = Convert.ToString(toRow["LastName"]);
                    _objTemp.Address = Convert.ToString(toRow["Address"]);
                    _objTemp.State = Convert.ToString(toRow["State"]);
                    _objTemp.City = Convert.ToString(toRow["City"]);
                    _objTemp.PhoneNo = Convert.ToString(toRow["PhoneNo"]);
                    _objTemp.Email = Convert.ToString(toRow["Email_address"]);
                    // With ServerUrl S and ProfileImagePath p.png, the link is
                    // S/Images/DeliveryBoyProfile/p.png. An empty column leaves the link ending at
                    // the folder's slash.
                    _objTemp.ProfileImage = _ServerURl + _PathProfileImage + Convert.ToString(toRow["ProfileImagePath"]);
                    // KYC links follow the same pattern, with the DeliveryBoyKYC folder written
                    // inline instead of held in a local.
                    _objTemp.KycImage = _ServerURl + "/Images/DeliveryBoyKYC/" + Convert.ToString(toRow["KYCImagePath"]);
                    _objTemp.Latitude = Convert.ToString(toRow["Latitude"]);
                    // Longititude is spelled this way in both the property and the column name,
                    // and both must match the procedure's output.
                    _objTemp.Longititude = Convert.ToString(toRow["Longititude"]);
                    // The rating total and rating count are copied as text; no average is computed
                    // here.
                    _objTemp.TotalRating = Convert.ToString(toRow["Total_Rating"]);
                    _objTemp.NumberOfRating = Convert.ToString(toRow["No_Of_Rating"]);

                    _objOutput.Add(_objTemp);
                }
                // Success carries errorMessage "OK". The failure branch below also returns the
                // empty list object rather than null.
                _Output.status = "Success";
                _Output.errorMessage = "OK";
                _Output._objReturn = _objOutput;
            }
            else
            {
                _Output.status = "Failed";
                _Output.errorMessage = "Record Not Found !!";
                _Output._objReturn = _objOutput;
            }

            return _Output;
        }

        // Update Delivery Boy Profile
        public Response<DelivaryBoyclass> AppDelivaryBoyUpdate(DelivaryBoyclass _objInput)
        {
            // A reusable output object, refilled per row as in the sign-in methods, so duplicate
            // rows repeat the last row's values.
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();
            List<DelivaryBoyclass> _objList = new List<DelivaryBoyclass>();
            Response<DelivaryBoyclass> _objResponse = new Response<DelivaryBoyclass>();


            //Validation For DelivaryBoyId
            long _DeliverBoyId = Convert.ToInt32(_objInput.DeliveryBoyID);


            _ds = new DataSet();
            // Action "3" serves as the existence check. The update is sent only if this returns
            // rows, and the same action is used again afterwards to read the stored values back.
            _ds = AppDelevaryBoyDetail(_objInput, "3");

            if (_ds.Tables[0].Rows.Count > 0)
            {

                // A null ProfileImage is not equal to string.Empty, so null takes the action "4"
                // branch just like a real image path. Only an exactly empty string selects action
                // "5".
                if (_objInput.ProfileImage != string.Empty)
                    AppDelevaryBoyAddUpdate(_objInput, "4");
                else
                    AppDelevaryBoyAddUpdate(_objInput, "5");

                _ds = new DataSet();
                // This second action "3" read returns the row as the procedure left it, so the
                // reply shows stored values rather than the request's.
                _ds = AppDelevaryBoyDetail(_objInput, "3");


                foreach (DataRow _objDatarow in _ds.Tables[0].Rows)
                {
                    _objDelivery.AppKey = "";
                    _objDelivery.AuthKey = "";
                    _objDelivery.status = "Success";
                    _objDelivery.DeliveryBoyID = Convert.ToString(_objDatarow["DeliveryBoyID"]);
                    _objDelivery.FirstName = Convert.ToString(_objDatarow["FirstName"]);
                    _objDelivery.LastName = Convert.ToString(_objDatarow["LastName"]);
                    _objDelivery.StoreID = Convert.ToString(_objDatarow["StoreID"]);
                    _objDelivery.Address = Convert.ToString(_objDatarow["Address"]);
                    _objDelivery.State = Convert.ToString(_objDatarow["State"]);
                    _objDelivery.City = Convert.ToString(_objDatarow["City"]);
                    _objDelivery.PhoneNo = Convert.ToString(_objDatarow["PhoneNo"]);
                    _objDelivery.Email = Convert.ToString(_objDatarow["Email_address"]);
                    _objDelivery.password = Convert.ToString(_objDatarow["password"]);
                    _objDelivery.IsActive = Convert.ToString(_objDatarow["IsActive"]);
                    _objDelivery.IsApproved = Convert.ToString(_objDatarow["IsAproved"]);
                    // CreateDate is filled only by this method and Update; the sign-in replies
                    // leave it unset.
                    _objDelivery.CreateDate = Convert.ToString(_objDatarow["CreateDate"]);
                    _objList.Add(_objDelivery);
                }
                _objResponse._objReturn = _objList;

                return _objResponse;
            }
            else
            {
                // If action "3" does not find the id, the reply is "Invalid Request" with an empty
                // list, and no update is attempted.
                _objResponse.status = "Invalid Request";
                _objResponse.errorMessage = "Delivery Boy is not Available..";
                _objResponse._objReturn = new List<DelivaryBoyclass>();
                return _objResponse;

            }

        }

        //Delivery Boy Change Password
        public DelivaryBoyclass AppDelivaryBoyChangePassword(DelivaryBoyclass _objInput)
        {
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();
            // Convert.ToInt32 throws FormatException for a non-numeric DeliveryBoyID before the
            // credential lookup runs; null becomes 0.
            long _DeliverBoyId = Convert.ToInt32(_objInput.DeliveryBoyID);

            DelivaryBoyclass _Output = new DelivaryBoyclass();

            // Action "1" with the current credentials is the check. The new password travels in
            // the newpassword parameter of the same input object.
            _ds = AppDelevaryBoyDetail(_objInput, "1");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Action "6" is sent with the full input only after the check found a row. The
                // reply confirms no more than that the call returned without an exception.
                AppDelevaryBoyAddUpdate(_objInput, "6");

                _objDelivery.AppKey = "";
                _objDelivery.AuthKey = "";
                _objDelivery.status = "Success";
                _objDelivery.errorMessage = "Password Change Successfully";

                return _objDelivery;
            }
            else
            {
                // With no matching row the status is "Failed" and nothing is written.
                _objDelivery.status = "Failed";
                _objDelivery.errorMessage = "Please Insert Valid Credential";

                return _objDelivery;
            }
        }

        // Dilevary Boy New Dashboard
        public ReturnDeliveryBoyDashBoard _GetDevlivaryBoaydashBoardDetails(ReturnDeliveryBoyDashBoard _objInput)
        {
            // Builds the active-order dashboard for one delivery person. One procedure call lists
            // the orders, then five more calls per order attach item lines, coupons, payments,
            // delivery-person details and store data, so N orders cost 1 + 5N round trips. Orders
            // are sorted into new and assigned lists by ProcessStatus. Any exception is logged and
            // ends in an "Error" status.
            ReturnDeliveryBoyDashBoard _objReturn = new ReturnDeliveryBoyDashBoard();
            List<OrderHostoryMaster> _objListNewOrder = new List<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objListAssign = new List<OrderHostoryMaster>();
            OrderHostoryMaster _objOrderHost = new OrderHostoryMaster();
            List<OrderHostoryMaster> _oldRecordList = new List<OrderHostoryMaster>();
            List<OrderHistoryItemDetails> _objItemDetailList = new List<OrderHistoryItemDetails>();
            OrderHistoryItemDetails _objItemDetails = new OrderHistoryItemDetails();
            CouponRedeemValue _objCoupanRedeem = new CouponRedeemValue();
            List<CouponRedeemValue> _objCoupanRedeemList = new List<CouponRedeemValue>();
            ReturnPaymentDetails _objPayment = new ReturnPaymentDetails();
            List<ReturnPaymentDetails> _objPaymentList = new List<ReturnPaymentDetails>();

            DelivaryBoyclass _objDelBoyDetails = new DelivaryBoyclass();
            List<OrderHostoryMaster> _objDelBoyList = new List<OrderHostoryMaster>();
            // The offset stays 0 throughout this method, so every dashboard call sends _ofsetValue
            // 0 and no paging happens here.
            int OfSetValue = 0;
            try
            {

                _objListParam = new List<MySqlParameter>();
                // With an order number, the lookup uses action 6 and that number. Without one, it
                // uses action 1 and an order-number parameter that has only a Decimal type and no
                // value. Null and empty both count as no order number.
                if (_objInput.orderNumber != null && _objInput.orderNumber != string.Empty)
                {
                    _objListParam.Add(new MySqlParameter("_action", 6));
                    _objListParam.Add(new MySqlParameter("_orderno", _objInput.orderNumber));
                }
                else
                {
                    _objListParam.Add(new MySqlParameter("_action", 1));
                    _objListParam.Add(new MySqlParameter("_orderno", MySqlDbType.Decimal));
                }

                // The store and delivery-person ids are passed as the raw input strings.
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                // With no rows, both lists stay empty and the method reaches the "Failed" reply
                // further down without throwing.
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    // foreach evaluates its collection once. Reassigning the _ds field during the
                    // delivery-person lookup inside the loop therefore does not change which order
                    // rows are visited.
                    foreach (DataRow toRow in _ds.Tables[0].Rows)
                    {
                        _objOrderHost = new OrderHostoryMaster();

                        _objOrderHost.OrderID = Convert.ToString(toRow["OrderID"]);
                        _objOrderHost.OrderNumber = Convert.ToString(toRow["OrderNo"]);
                        // Convert.ToDateTime throws InvalidCastException on a NULL Order_Date, and
                        // the outer catch turns that into an "Error" reply for the whole
                        // dashboard. Otherwise a time of 14:05:09 renders as 02:05:09 followed by
                        // the current culture's PM designator.
                        _objOrderHost.OrderDate = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(toRow["Order_Date"]));
                        _objOrderHost.CustomerID = Convert.ToString(toRow["CustomerID"]);
                        _objOrderHost.StoreID = Convert.ToString(toRow["StoreID"]);
                        _objOrderHost.ProcessStatus = Convert.ToString(toRow["ProcessStatus"]);
                        // OrderCurrentStatus mirrors ProcessStatus; the same value decides below
                        // which list the order joins.
                        _objOrderHost.OrderCurrentStatus = _objOrderHost.ProcessStatus;
                        _objOrderHost.Total_Unit_Price = Convert.ToString(toRow["Total_Unit_Price"]);
                        _objOrderHost.Total_Tax_Amount = Convert.ToString(toRow["Total_Tax_Amount"]);
                        _objOrderHost.Total_Deposit_Amount = Convert.ToString(toRow["Total_Deposit_Amount"]);
                        _objOrderHost.Total_Delivery_Charge = Convert.ToString(toRow["Total_Delivery_Charge"]);
                        _objOrderHost.Total_Discount_Amount = Convert.ToString(toRow["Total_Discount_Amount"]);
                        _objOrderHost.Total_Payment_Amount = Convert.ToString(toRow["Total_Payment_Amount"]);
                        _objOrderHost.Total_Coupon_Discount = Convert.ToString(toRow["Total_Coupon_Discount"]);
                        _objOrderHost.Total_Discount = Convert.ToString(toRow["Total_Discount"]);
                        _objOrderHost.Shipping_First_name = Convert.ToString(toRow["Shipping_First_name"]);
                        _objOrderHost.Shipping_Last_name = Convert.ToString(toRow["Shipping_Last_name"]);
                        _objOrderHost.Shipping_Address1 = Convert.ToString(toRow["Shipping_Address1"]);
                        _objOrderHost.Shipping_Address2 = Convert.ToString(toRow["Shipping_Address2"]);
                        _objOrderHost.Shipping_City = Convert.ToString(toRow["Shipping_City"]);
                        _objOrderHost.Shipping_State = Convert.ToString(toRow["Shipping_State"]);
                        _objOrderHost.Shipping_Zip = Convert.ToString(toRow["Shipping_Zip"]);
                        _objOrderHost.email_address = Convert.ToString(toRow["email_address"]);
                        _objOrderHost.phone_number = Convert.ToString(toRow["phone_number"]);
                        _objOrderHost.TotalAmount = Convert.ToString(toRow["TotalAmount"]);
                        _objOrderHost.Latitude = Convert.ToString(toRow["Latitude"]);
                        _objOrderHost.Longitude = Convert.ToString(toRow["Longitude"]);
                        _objOrderHost.ShippingAddID = Convert.ToString(toRow["ShippingAddID"]);
                        _objOrderHost.DelivaryboyID = Convert.ToString(toRow["DelivaryboyID"]);
                        _objOrderHost.OrderDeliveredDateTime = Convert.ToString(toRow["OrderDeliveredDateTime"]);
                        _objOrderHost.DeliveryTime = Convert.ToString(toRow["Self_Pickup_Time"]);
                        _objOrderHost.Order_Delivary_Type = Convert.ToString(toRow["Order_Delivary_Type"]);
                        _objOrderHost.IsPayment_Completed = Convert.ToString(toRow["IsPayment_Completed"]);
                        _objOrderHost.PaymentType = Convert.ToString(toRow["Payment_Type"]);
                        _objOrderHost.TipAmount = Convert.ToString(toRow["Order_Tip_Amount"]);
                        _objOrderHost.TotalMiles = Convert.ToString(toRow["Total_Miles"]);
                        _objOrderHost.Total_GiftCard_Reddem_value = Convert.ToString(toRow["Total_GiftCard_Reddem_value"]);

                        // Convert.ToString already turned a NULL delivery time into an empty
                        // string. This check keeps Convert.ToDateTime from throwing on undelivered
                        // orders, and reformats a stored value into the same pattern as OrderDate.
                        if (_objOrderHost.OrderDeliveredDateTime != null && _objOrderHost.OrderDeliveredDateTime != string.Empty)
                        {
                            _objOrderHost.OrderDeliveredDateTime = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objOrderHost.OrderDeliveredDateTime));
                        }

                        // The status date is whatever the delivered time became: the formatted
                        // value or an empty string.
                        _objOrderHost.OrderStatusDate = _objOrderHost.OrderDeliveredDateTime;

                        _objOrderHost.Dropoff_Instructions = Convert.ToString(toRow["Dropoff_Instructions"]);
                        _objOrderHost.Pickup_Instructions = Convert.ToString(toRow["Pickup_Instructions"]);
                        _objOrderHost.offerTotalAmount = Convert.ToString(toRow["OfferAmountTotal"]);
                        _objOrderHost.Order_Detail_Type = Convert.ToString(toRow["Order_Detail_Type"]);
                        // Item lookup for this order, using action 2 and the order's number. The
                        // shared list is replaced; the order list is unaffected because its rows
                        // were already read into the DataSet.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 2));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsOrderItems = new DataSet();
                        _tempDsOrderItems = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        // When the item query returns no rows, _objItemDetail keeps whatever the
                        // new order object started with; a list is attached only when there are
                        // rows.
                        if (_tempDsOrderItems.Tables[0].Rows.Count > 0)
                        {
                            _objItemDetailList = new List<OrderHistoryItemDetails>();
                            foreach (DataRow _objItemDetailsRow in _tempDsOrderItems.Tables[0].Rows)
                            {
                                _objItemDetails = new OrderHistoryItemDetails();
                                _objItemDetails.CategoryID = Convert.ToString(_objItemDetailsRow["CategoryID"]);
                                _objItemDetails.BrandID = Convert.ToString(_objItemDetailsRow["BrandID"]);
                                _objItemDetails.ProductID = Convert.ToString(_objItemDetailsRow["ProductID"]);
                                _objItemDetails.UpcNumber = Convert.ToString(_objItemDetailsRow["Upc_Code"]);
                                _objItemDetails.TaxAmount = Convert.ToString(_objItemDetailsRow["Tax_Amount"]);
                                _objItemDetails.Discount = Convert.ToString(_objItemDetailsRow["Discount"]);
                                _objItemDetails.Deposit = Convert.ToString(_objItemDetailsRow["Deposit_Amount"]);
                                _objItemDetails.SalesPrice = Convert.ToString(_objItemDetailsRow["UnitPrice"]);
                                _objItemDetails.Qty = Convert.ToString(_objItemDetailsRow["Qty"]);
                                _objItemDetails.ProductName = Convert.ToString(_objItemDetailsRow["Product_Name"]);

                                _objItemDetailList.Add(_objItemDetails);
                            }
                            if (_objItemDetailList.Count > 0)
                            {
                                _objOrderHost._objItemDetail = _objItemDetailList;
                                // Nulling the local after handing the list to the order means the
                                // next order gets a newly created list instead of adding to this
                                // one.
                                _objItemDetailList = null;
                            }
                            else
                            {
                                _objOrderHost._objItemDetail = new List<OrderHistoryItemDetails>();
                            }
                        }
                        // Coupon lookup with action 3. Each row becomes a CouponRedeemValue whose
                        // key fields are blanked.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsCoupanList = new DataSet();
                        _tempDsCoupanList = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        if (_tempDsCoupanList.Tables[0].Rows.Count > 0)
                        {
                            _objCoupanRedeemList = new List<CouponRedeemValue>();
                            foreach (DataRow _objRowCoupan in _tempDsCoupanList.Tables[0].Rows)
                            {
                                _objCoupanRedeem = new CouponRedeemValue();

                                _objCoupanRedeem.StoreID = Convert.ToString(_objRowCoupan["StoreID"]);
                                _objCoupanRedeem.OrderNo = Convert.ToString(_objRowCoupan["OrderNo"]);
                                _objCoupanRedeem.CustomerId = Convert.ToString(_objRowCoupan["CustomerID"]);
                                _objCoupanRedeem.CouponID = Convert.ToString(_objRowCoupan["CouponID"]);
                                _objCoupanRedeem.CouponValue = Convert.ToString(_objRowCoupan["CouponValue"]);
                                _objCoupanRedeem.CouponRedeemvalue = Convert.ToString(_objRowCoupan["CouponRedeemValue"]);
                                _objCoupanRedeem.Redeemdate = Convert.ToString(_objRowCoupan["RedeemDate"]);
                                _objCoupanRedeem.ValueFlag = Convert.ToString(_objRowCoupan["ValueFlag"]);

                                _objCoupanRedeem.AppKey = string.Empty;
                                _objCoupanRedeem.AuthKey = string.Empty;
                                _objCoupanRedeemList.Add(_objCoupanRedeem);
                            }
                            if (_objCoupanRedeemList.Count > 0)
                            {
                                _objOrderHost._objCoupanList = _objCoupanRedeemList;
                                _objCoupanRedeemList = null;
                            }
                            else
                            {
                                _objCoupanRedeemList = new List<CouponRedeemValue>();
                            }
                        }

                        // Payment lookup with action 4. Amounts and dates stay as the text the
                        // procedure returns.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsPayment = new DataSet();
                        _tempDsPayment = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        if (_tempDsPayment.Tables[0].Rows.Count > 0)
                        {
                            _objPaymentList = new List<ReturnPaymentDetails>();
                            foreach (DataRow _objRowPayment in _tempDsPayment.Tables[0].Rows)
                            {
                                _objPayment = new ReturnPaymentDetails();
                                _objPayment.PaymentDetailID = Convert.ToString(_objRowPayment["PaymentDetailID"]);
                                _objPayment.OrderNumber = Convert.ToString(_objRowPayment["OrderNumber"]);
                                _objPayment.Payment_Type = Convert.ToString(_objRowPayment["Payment_Type"]);
                                _objPayment.Amount = Convert.ToString(_objRowPayment["Amount"]);
                                _objPayment.Date = Convert.ToString(_objRowPayment["Date"]);
                                _objPaymentList.Add(_objPayment);
                            }
                            if (_objPaymentList.Count > 0)
                            {
                                _objOrderHost._objPaymentList = _objPaymentList;
                                _objPaymentList = null;
                            }
                            else
                            {
                                _objPaymentList = new List<ReturnPaymentDetails>();
                            }
                        }


                        // Details are fetched for the order's own DelivaryboyID column, not for
                        // the requesting id, so each order shows whoever its row names.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_deliveryBoyID", _objOrderHost.DelivaryboyID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        // If several rows come back, each pass replaces _objDelBoyDetails and only
                        // the last one is attached. With no rows, this step attaches nothing to
                        // the order.
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _objDelivery in _ds.Tables[0].Rows)
                            {
                                _objDelBoyDetails = new DelivaryBoyclass();
                                _objDelBoyDetails.FirstName = Convert.ToString(_objDelivery["FirstName"]);
                                _objDelBoyDetails.LastName = Convert.ToString(_objDelivery["LastName"]);
                                _objDelBoyDetails.Address = Convert.ToString(_objDelivery["Address"]);
                                _objDelBoyDetails.State = Convert.ToString(_objDelivery["State"]);
                                _objDelBoyDetails.City = Convert.ToString(_objDelivery["City"]);
                                _objDelBoyDetails.Email = Convert.ToString(_objDelivery["Email_address"]);
                                _objDelBoyDetails.PhoneNo = Convert.ToString(_objDelivery["PhoneNo"]);
                                _objDelBoyDetails.Longititude = Convert.ToString(_objDelivery["Longititude"]);
                                _objDelBoyDetails.Latitude = Convert.ToString(_objDelivery["Latitude"]);

                                // The id is copied from the order, because the procedure's columns
                                // are not read for it.
                                _objDelBoyDetails.DeliveryBoyID = _objOrderHost.DelivaryboyID;

                            }
                            _objOrderHost._objDelivaryBoyDetails = _objDelBoyDetails;
                        }
                        // Store lookup with action 5. The loop below overwrites the order's store
                        // fields, StoreID included, so the last row wins.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 5));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsStore = new DataSet();
                        _tempDsStore = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());

                        if (_tempDsStore.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _objRowStore in _tempDsStore.Tables[0].Rows)
                            {
                                _objOrderHost.StoreID = Convert.ToString(_objRowStore["StoreID"]);
                                _objOrderHost.StoreName = Convert.ToString(_objRowStore["StoreName"]);
                                _objOrderHost.StoreAddress1 = Convert.ToString(_objRowStore["Address1"]);
                                _objOrderHost.StoreAddress2 = Convert.ToString(_objRowStore["Address2"]);
                                _objOrderHost.StoreCity = Convert.ToString(_objRowStore["City"]);
                                _objOrderHost.StorePhoneNumber = Convert.ToString(_objRowStore["MobileNumber"]);
                                // StoreState comes from the ShortName column, and StoreLongitude
                                // from the Longititude column two fields below.
                                _objOrderHost.StoreState = Convert.ToString(_objRowStore["ShortName"]);
                                _objOrderHost.StoreZipCode = Convert.ToString(_objRowStore["ZipCode"]);
                                _objOrderHost.StoreLatitude = Convert.ToString(_objRowStore["Latitude"]);
                                _objOrderHost.StoreLongitude = Convert.ToString(_objRowStore["Longititude"]);
                            }
                        }


                        // Only an exact, case-sensitive "Assigned" counts as a new order.
                        if (_objOrderHost.ProcessStatus == "Assigned")
                        {
                            _objListNewOrder.Add(_objOrderHost);
                        }

                        // "Accepted" and "Dispatched" go to the assigned list. Orders with any
                        // other status were fully loaded above but appear in neither list.
                        if (_objOrderHost.ProcessStatus == "Accepted" || _objOrderHost.ProcessStatus == "Dispatched")
                        {
                            _objListAssign.Add(_objOrderHost);
                        }

                    }
                }

                // Fields that echo the request are cleared in the reply.
                _objReturn.AppKey = string.Empty;
                _objReturn.AuthKey = string.Empty;
                _objReturn.delivaryBoyID = string.Empty;
                _objReturn.storeID = string.Empty;
                _objReturn.orderNumber = string.Empty;

                // If no order qualifies, the status is "Failed" but errorMessage is "OK", and both
                // lists are empty rather than null.
                if (_objListNewOrder.Count == 0 && _objListAssign.Count == 0)
                {
                    _objReturn.Status = "Failed";
                    _objReturn.errorMessage = "OK";
                    _objReturn._objNewOrder = new List<OrderHostoryMaster>();
                    _objReturn._objAssigned = new List<OrderHostoryMaster>();
                }
                else
                {
                    // OrderID is a string, so the sort is textual: the ids "9" and "10" come out
                    // as "10", "9".
                    _objListNewOrder = _objListNewOrder.OrderBy(x => x.OrderID).ToList();
                    _objListAssign = _objListAssign.OrderBy(x => x.OrderID).ToList();
                    _objReturn._objNewOrder = _objListNewOrder;
                    _objReturn._objAssigned = _objListAssign;
                    _objReturn.Status = "Success";
                    _objReturn.errorMessage = "OK";
                }
                return _objReturn;

            }
            catch (Exception ex)
            {

                // The log entry carries a GetCustomerOrderHistory label, the delivery-person id
                // and the AppKey from the input.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.delivaryBoyID, _objInput.AppKey, "Mobile Side");
                _objReturn.Status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }


        }

        /// <summary>
        /// Pages through finished orders for one delivery person, using action 7 when IsDelivered
        /// is "1" and action 8 otherwise. Each order gets the same per-order lookups as the
        /// dashboard plus a rating taken from the item query's second table. Orders then go into a
        /// cancelled list or the history list.
        /// </summary>
        public ReturnDeliveryBoyDashBoardOrerHistory _GetDevlivaryBoayOrderHostory(ReturnDeliveryBoyDashBoardOrerHistory _objInput)
        {
            ReturnDeliveryBoyDashBoardOrerHistory _objReturn = new ReturnDeliveryBoyDashBoardOrerHistory();
            List<OrderHostoryMaster> _objListNewOrder = new List<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objListAssign = new List<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objListCancel = new List<OrderHostoryMaster>();
            OrderHostoryMaster _objOrderHost = new OrderHostoryMaster();
            List<OrderHostoryMaster> _oldRecordList = new List<OrderHostoryMaster>();
            List<OrderHistoryItemDetails> _objItemDetailList = new List<OrderHistoryItemDetails>();
            OrderHistoryItemDetails _objItemDetails = new OrderHistoryItemDetails();
            CouponRedeemValue _objCoupanRedeem = new CouponRedeemValue();
            List<CouponRedeemValue> _objCoupanRedeemList = new List<CouponRedeemValue>();
            ReturnPaymentDetails _objPayment = new ReturnPaymentDetails();
            List<ReturnPaymentDetails> _objPaymentList = new List<ReturnPaymentDetails>();

            DelivaryBoyclass _objDelBoyDetails = new DelivaryBoyclass();
            List<OrderHostoryMaster> _objDelBoyList = new List<OrderHostoryMaster>();
            // The offset steps by 5: pageNo "0" gives 0 and "3" gives 15. The conversion runs
            // before the try, so a non-numeric pageNo throws to the caller instead of producing an
            // "Error" reply.
            int OfSetValue = Convert.ToInt32(_objInput.pageNo) * 5;

            string _totalRecords = string.Empty;
            try
            {

                _objListParam = new List<MySqlParameter>();
                // Any value other than exactly "1", null included, selects action 8.
                if (_objInput.IsDelivered == "1")
                {
                    _objListParam.Add(new MySqlParameter("_action", 7));
                }
                else
                {
                    _objListParam.Add(new MySqlParameter("_action", 8));
                }
                // The order-number parameter has only a Decimal type and no value, because the
                // history is not filtered by order.
                _objListParam.Add(new MySqlParameter("_orderno", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());

                // The procedure must return a second table with _totalRec. With only one table,
                // indexing Tables[1] throws and the catch produces an "Error" reply; an empty
                // second table leaves totalCount empty.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _totalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalRec"]);
                }
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    // As in the dashboard, foreach keeps the original row collection, so
                    // reassigning _ds inside the loop does not change which orders are visited.
                    foreach (DataRow toRow in _ds.Tables[0].Rows)
                    {
                        _objOrderHost = new OrderHostoryMaster();
                        _objOrderHost.OrderID = Convert.ToString(toRow["OrderID"]);
                        _objOrderHost.OrderNumber = Convert.ToString(toRow["OrderNo"]);
                        _objOrderHost.OrderDate = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(toRow["Order_Date"]));
                        _objOrderHost.CustomerID = Convert.ToString(toRow["CustomerID"]);
                        _objOrderHost.StoreID = Convert.ToString(toRow["StoreID"]);
                        _objOrderHost.ProcessStatus = Convert.ToString(toRow["ProcessStatus"]);
                        _objOrderHost.OrderCurrentStatus = _objOrderHost.ProcessStatus;
                        _objOrderHost.Total_Unit_Price = Convert.ToString(toRow["Total_Unit_Price"]);
                        _objOrderHost.Total_Tax_Amount = Convert.ToString(toRow["Total_Tax_Amount"]);
                        _objOrderHost.Total_Deposit_Amount = Convert.ToString(toRow["Total_Deposit_Amount"]);
                        _objOrderHost.Total_Delivery_Charge = Convert.ToString(toRow["Total_Delivery_Charge"]);
                        _objOrderHost.Total_Discount_Amount = Convert.ToString(toRow["Total_Discount_Amount"]);
                        _objOrderHost.Total_Payment_Amount = Convert.ToString(toRow["Total_Payment_Amount"]);
                        _objOrderHost.Total_Coupon_Discount = Convert.ToString(toRow["Total_Coupon_Discount"]);
                        _objOrderHost.Total_Discount = Convert.ToString(toRow["Total_Discount"]);
                        _objOrderHost.Shipping_First_name = Convert.ToString(toRow["Shipping_First_name"]);
                        _objOrderHost.Shipping_Last_name = Convert.ToString(toRow["Shipping_Last_name"]);
                        _objOrderHost.Shipping_Address1 = Convert.ToString(toRow["Shipping_Address1"]);
                        _objOrderHost.Shipping_Address2 = Convert.ToString(toRow["Shipping_Address2"]);
                        _objOrderHost.Shipping_City = Convert.ToString(toRow["Shipping_City"]);
                        _objOrderHost.Shipping_State = Convert.ToString(toRow["Shipping_State"]);
                        _objOrderHost.Shipping_Zip = Convert.ToString(toRow["Shipping_Zip"]);
                        _objOrderHost.email_address = Convert.ToString(toRow["email_address"]);
                        _objOrderHost.phone_number = Convert.ToString(toRow["phone_number"]);
                        _objOrderHost.TotalAmount = Convert.ToString(toRow["TotalAmount"]);
                        _objOrderHost.Latitude = Convert.ToString(toRow["Latitude"]);
                        _objOrderHost.Longitude = Convert.ToString(toRow["Longitude"]);
                        _objOrderHost.ShippingAddID = Convert.ToString(toRow["ShippingAddID"]);
                        _objOrderHost.DelivaryboyID = Convert.ToString(toRow["DelivaryboyID"]);
                        _objOrderHost.OrderDeliveredDateTime = Convert.ToString(toRow["OrderDeliveredDateTime"]);
                        _objOrderHost.Order_Delivary_Type = Convert.ToString(toRow["Order_Delivary_Type"]);

                        _objOrderHost.IsPayment_Completed = Convert.ToString(toRow["IsPayment_Completed"]);
                        _objOrderHost.PaymentType = Convert.ToString(toRow["Payment_Type"]);
                        _objOrderHost.TipAmount = Convert.ToString(toRow["Order_Tip_Amount"]);
                        _objOrderHost.TotalMiles = Convert.ToString(toRow["Total_Miles"]);
                        _objOrderHost.Dropoff_Instructions = Convert.ToString(toRow["Dropoff_Instructions"]);
                        _objOrderHost.Pickup_Instructions = Convert.ToString(toRow["Pickup_Instructions"]);
                        _objOrderHost.offerTotalAmount = Convert.ToString(toRow["OfferAmountTotal"]);

                        // NULL delivery times arrive as empty strings and skip the reformatting,
                        // so orders not yet delivered keep an empty date.
                        if (_objOrderHost.OrderDeliveredDateTime != null && _objOrderHost.OrderDeliveredDateTime != string.Empty)
                        {
                            _objOrderHost.OrderDeliveredDateTime = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objOrderHost.OrderDeliveredDateTime));

                        }

                        _objOrderHost.OrderStatusDate = _objOrderHost.OrderDeliveredDateTime;
                        _objOrderHost.DeliveryTime = Convert.ToString(toRow["Self_Pickup_Time"]);
                        // DeliveryDate, OrderStatusDate and OrderDeliveredDateTime all end up
                        // holding the same text.
                        _objOrderHost.DeliveryDate = _objOrderHost.OrderDeliveredDateTime;

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 2));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        // Besides the order number, the page offset is sent along with the item
                        // lookup.
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        // The rating defaults to "0" and is replaced only when the item query's
                        // second table has a row.
                        _objOrderHost.TotalRating = "0";
                        DataSet _dss = new DataSet();
                        _dss = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        // This call's result must hold two tables: item lines in table 0 and
                        // DelivaryBoyRatingPoint in table 1. If the second table is missing, the
                        // whole reply becomes "Error".
                        if (_dss.Tables[1].Rows.Count > 0)
                        {
                            _objOrderHost.TotalRating = Convert.ToString(_dss.Tables[1].Rows[0]["DelivaryBoyRatingPoint"]);
                        }
                        if (_dss.Tables[0].Rows.Count > 0)
                        {
                            _objItemDetailList = new List<OrderHistoryItemDetails>();
                            foreach (DataRow _objItemDetailsRow in _dss.Tables[0].Rows)
                            {
                                _objItemDetails = new OrderHistoryItemDetails();
                                _objItemDetails.CategoryID = Convert.ToString(_objItemDetailsRow["CategoryID"]);
                                _objItemDetails.BrandID = Convert.ToString(_objItemDetailsRow["BrandID"]);
                                _objItemDetails.ProductID = Convert.ToString(_objItemDetailsRow["ProductID"]);
                                _objItemDetails.UpcNumber = Convert.ToString(_objItemDetailsRow["Upc_Code"]);
                                _objItemDetails.TaxAmount = Convert.ToString(_objItemDetailsRow["Tax_Amount"]);
                                _objItemDetails.Discount = Convert.ToString(_objItemDetailsRow["Discount"]);
                                _objItemDetails.Deposit = Convert.ToString(_objItemDetailsRow["Deposit_Amount"]);
                                _objItemDetails.SalesPrice = Convert.ToString(_objItemDetailsRow["UnitPrice"]);
                                _objItemDetails.Qty = Convert.ToString(_objItemDetailsRow["Qty"]);
                                _objItemDetails.ProductName = Convert.ToString(_objItemDetailsRow["Product_Name"]);

                                _objItemDetailList.Add(_objItemDetails);
                            }
                            if (_objItemDetailList.Count > 0)
                            {
                                _objOrderHost._objItemDetail = _objItemDetailList;
                                _objItemDetailList = null;
                            }
                            else
                            {
                                _objOrderHost._objItemDetail = new List<OrderHistoryItemDetails>();
                            }
                        }

                        // Coupon lookup with action 3. No empty-list fallback is set in this
                        // method, so an order without coupons keeps whatever _objCoupanList the
                        // new object started with.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsCoupanList = new DataSet();
                        _tempDsCoupanList = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        if (_tempDsCoupanList.Tables[0].Rows.Count > 0)
                        {
                            _objCoupanRedeemList = new List<CouponRedeemValue>();
                            foreach (DataRow _objRowCoupan in _tempDsCoupanList.Tables[0].Rows)
                            {
                                _objCoupanRedeem = new CouponRedeemValue();

                                _objCoupanRedeem.StoreID = Convert.ToString(_objRowCoupan["StoreID"]);
                                _objCoupanRedeem.OrderNo = Convert.ToString(_objRowCoupan["OrderNo"]);
                                _objCoupanRedeem.CustomerId = Convert.ToString(_objRowCoupan["CustomerID"]);
                                _objCoupanRedeem.CouponID = Convert.ToString(_objRowCoupan["CouponID"]);
                                _objCoupanRedeem.CouponValue = Convert.ToString(_objRowCoupan["CouponValue"]);
                                _objCoupanRedeem.CouponRedeemvalue = Convert.ToString(_objRowCoupan["CouponRedeemValue"]);
                                _objCoupanRedeem.Redeemdate = Convert.ToString(_objRowCoupan["RedeemDate"]);
                                _objCoupanRedeem.ValueFlag = Convert.ToString(_objRowCoupan["ValueFlag"]);

                                _objCoupanRedeem.AppKey = string.Empty;
                                _objCoupanRedeem.AuthKey = string.Empty;
                                _objCoupanRedeemList.Add(_objCoupanRedeem);
                            }
                            if (_objCoupanRedeemList.Count > 0)
                            {
                                _objOrderHost._objCoupanList = _objCoupanRedeemList;
                                _objCoupanRedeemList = null;
                            }
                        }



                        // Payment lookup with action 4, mapped the same way as in the dashboard.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsPayment = new DataSet();
                        _tempDsPayment = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());
                        if (_tempDsPayment.Tables[0].Rows.Count > 0)
                        {
                            _objPaymentList = new List<ReturnPaymentDetails>();
                            foreach (DataRow _objRowPayment in _tempDsPayment.Tables[0].Rows)
                            {
                                _objPayment = new ReturnPaymentDetails();
                                _objPayment.PaymentDetailID = Convert.ToString(_objRowPayment["PaymentDetailID"]);
                                _objPayment.OrderNumber = Convert.ToString(_objRowPayment["OrderNumber"]);
                                _objPayment.Payment_Type = Convert.ToString(_objRowPayment["Payment_Type"]);
                                _objPayment.Amount = Convert.ToString(_objRowPayment["Amount"]);
                                _objPayment.Date = Convert.ToString(_objRowPayment["Date"]);
                                _objPaymentList.Add(_objPayment);
                            }
                            if (_objPaymentList.Count > 0)
                            {
                                _objOrderHost._objPaymentList = _objPaymentList;
                                _objPaymentList = null;
                            }
                            else
                            {
                                _objPaymentList = new List<ReturnPaymentDetails>();
                            }
                        }



                        // Delivery-person details for the order's own DelivaryboyID; when several
                        // rows come back, the last one wins.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_deliveryBoyID", _objOrderHost.DelivaryboyID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _objDelivery in _ds.Tables[0].Rows)
                            {
                                _objDelBoyDetails = new DelivaryBoyclass();
                                _objDelBoyDetails.FirstName = Convert.ToString(_objDelivery["FirstName"]);
                                _objDelBoyDetails.LastName = Convert.ToString(_objDelivery["LastName"]);
                                _objDelBoyDetails.Address = Convert.ToString(_objDelivery["Address"]);
                                _objDelBoyDetails.State = Convert.ToString(_objDelivery["State"]);
                                _objDelBoyDetails.City = Convert.ToString(_objDelivery["City"]);
                                _objDelBoyDetails.Email = Convert.ToString(_objDelivery["Email_address"]);
                                _objDelBoyDetails.PhoneNo = Convert.ToString(_objDelivery["PhoneNo"]);
                                _objDelBoyDetails.Longititude = Convert.ToString(_objDelivery["Longititude"]);
                                _objDelBoyDetails.Latitude = Convert.ToString(_objDelivery["Latitude"]);
                                _objDelBoyDetails.DeliveryBoyID = _objOrderHost.DelivaryboyID;
                            }
                            _objOrderHost._objDelivaryBoyDetails = _objDelBoyDetails;
                        }


                        // Store lookup with action 5; each row overwrites the order's store
                        // fields.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 5));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                        _objListParam.Add(new MySqlParameter("_dboyID", _objInput.delivaryBoyID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_ofsetValue", OfSetValue));
                        DataSet _tempDsStore = new DataSet();
                        _tempDsStore = _objMysqlhelper.SP_DataSet_return("SP_App_GetDelivaryBoyDashBoard", _objListParam.ToArray());

                        if (_tempDsStore.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _objRowStore in _tempDsStore.Tables[0].Rows)
                            {
                                _objOrderHost.StoreID = Convert.ToString(_objRowStore["StoreID"]);
                                _objOrderHost.StoreName = Convert.ToString(_objRowStore["StoreName"]);
                                _objOrderHost.StoreAddress1 = Convert.ToString(_objRowStore["Address1"]);
                                _objOrderHost.StoreAddress2 = Convert.ToString(_objRowStore["Address2"]);
                                _objOrderHost.StoreCity = Convert.ToString(_objRowStore["City"]);
                                _objOrderHost.StorePhoneNumber = Convert.ToString(_objRowStore["MobileNumber"]);
                                _objOrderHost.StoreState = Convert.ToString(_objRowStore["ShortName"]);
                                _objOrderHost.StoreZipCode = Convert.ToString(_objRowStore["ZipCode"]);
                                _objOrderHost.StoreLatitude = Convert.ToString(_objRowStore["Latitude"]);
                                _objOrderHost.StoreLongitude = Convert.ToString(_objRowStore["Longititude"]);
                            }
                        }

                        // Only an exact "Cancelled" goes to the cancelled list. Every other status
                        // goes to the history list, whichever action selected the orders.
                        if (_objOrderHost.ProcessStatus == "Cancelled")
                        {
                            _objListCancel.Add(_objOrderHost);
                        }
                        else
                        {
                            _objListAssign.Add(_objOrderHost);
                        }

                        _objOrderHost = new OrderHostoryMaster();
                    }
                }

                _objReturn.AppKey = string.Empty;
                _objReturn.AuthKey = string.Empty;
                _objReturn.delivaryBoyID = string.Empty;
                _objReturn.storeID = string.Empty;
                _objReturn.orderNumber = string.Empty;
                // totalCount is the procedure's overall figure from table 1, while subTotalCount
                // below counts only the orders on this page.
                _objReturn.totalCount = _totalRecords;


                if (_objListAssign.Count > 0 || _objListCancel.Count > 0)
                {
                    if (_objListAssign.Count > 0)
                    {
                        _objReturn.subTotalCount = Convert.ToString(_objListAssign.Count);
                    }

                    // When both lists have entries, this second assignment wins: 3 history orders
                    // and 2 cancelled ones give subTotalCount "2".
                    if (_objListCancel.Count > 0)
                    {
                        _objReturn.subTotalCount = Convert.ToString(_objListCancel.Count);
                    }

                    // Both lists are returned even when one of them is empty.
                    _objReturn._objOrderHistory = _objListAssign;
                    _objReturn._objCancelOrderList = _objListCancel;
                    _objReturn.Status = "Success";
                    _objReturn.errorMessage = "OK";
                }
                else
                {
                    // With no orders on this page, the reply is "Failed" with errorMessage "OK",
                    // and this branch leaves the list fields unassigned.
                    _objReturn.Status = "Failed";
                    _objReturn.errorMessage = "OK";

                }
                return _objReturn;

            }
            catch (Exception ex)
            {

                // Logged under the same label as the dashboard, with the delivery-person id and
                // the AppKey.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.delivaryBoyID, _objInput.AppKey, "Mobile Side");
                _objReturn.Status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }


        }

        // Delivery Boy Login Response
        public Response<DelivaryBoyclass> Login(DelivaryBoyclass _objInput)
        {
            // Sign-in using an inline query instead of the stored procedure. Email, password and
            // IsActive = 1 must all match; on success, the request's device token is written for
            // that email.
            Response<DelivaryBoyclass> _objResponse = new Response<DelivaryBoyclass>();
            List<DelivaryBoyclass> _objList = new List<DelivaryBoyclass>();
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();

            // Only active rows count, so an inactive account gets the same "Please Enter Valid
            // Credentials" reply as a wrong password.
            string _Query = "select * from tbl_deliveryboy_detail where Email_address=@email and password=@password and IsActive=1";

            _ds = new DataSet();
            // A null email or password becomes an empty string inside QueryDataSet before the
            // query runs.
            _ds = QueryDataSet(_Query, new MySqlParameter("@email", _objInput.Email), new MySqlParameter("@password", _objInput.password));

            if (_ds.Tables[0].Rows.Count == 0)
            {
                _objResponse.status = "Invalid Request";
                _objResponse.errorMessage = "Please Enter Valid Credentials";
                _objResponse._objReturn = new List<DelivaryBoyclass>();

                return _objResponse;
            }
            else
            {

                // One object is reused for every row, so several matching rows come back as the
                // last row repeated.
                foreach (DataRow _objRow in _ds.Tables[0].Rows)
                {
                    _objDelivery.AppKey = "";
                    _objDelivery.AuthKey = "";
                    _objDelivery.status = "Success";

                    _objDelivery.DeliveryBoyID = Convert.ToString(_objRow["DeliveryBoyID"]);
                    // The profile image is the configured prefix plus the stored name, the same as
                    // in AppDelivaryBoyLogIN.
                    _objDelivery.ProfileImage = _pathProfile + Convert.ToString(_objRow["ProfileImagePath"]);
                    _objDelivery.FirstName = Convert.ToString(_objRow["FirstName"]);
                    _objDelivery.LastName = Convert.ToString(_objRow["LastName"]);
                    _objDelivery.StoreID = Convert.ToString(_objRow["StoreID"]);
                    _objDelivery.Address = Convert.ToString(_objRow["Address"]);
                    _objDelivery.State = Convert.ToString(_objRow["State"]);
                    _objDelivery.City = Convert.ToString(_objRow["City"]);
                    _objDelivery.PhoneNo = Convert.ToString(_objRow["PhoneNo"]);
                    _objDelivery.Email = Convert.ToString(_objRow["Email_address"]);
                    _objDelivery.password = string.Empty;
                    _objDelivery.IsActive = Convert.ToString(_objRow["IsActive"]);
                    _objDelivery.IsApproved = Convert.ToString(_objRow["IsAproved"]);

                    _objList.Add(_objDelivery);
                }
                // The overall status is set after the loop; each item also carries its own
                // "Success" status.
                _objResponse.status = "Success";
                _objResponse._objReturn = _objList;

                // Device ID Update
                string _updateQuery = "Update tbl_deliveryboy_detail set TokenID= @tokenId   where Email_address=@email ";
                // The token update runs after the response is built and matches on email alone, so
                // every row with that email gets the new TokenID, active or not. A null
                // DeviceTokenID is stored as an empty string.
                ExecuteQuery(_updateQuery, new MySqlParameter("@tokenId", _objInput.DeviceTokenID), new MySqlParameter("@email", _objInput.Email));

                return _objResponse;


            }
        }

        // Delivery Boy Update Profile
        public Response<DelivaryBoyclass> Update(DelivaryBoyclass _objInput)
        {
            // Profile update through inline SQL: it checks for the active row by id, writes the
            // fields, then reads the row again for the reply.
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();
            List<DelivaryBoyclass> _objList = new List<DelivaryBoyclass>();
            Response<DelivaryBoyclass> _objResponse = new Response<DelivaryBoyclass>();


            //Validation For DelivaryBoyId
            long _DeliverBoyId = Convert.ToInt32(_objInput.DeliveryBoyID);



            // The id was parsed with Convert.ToInt32 before this point, so the text appended here
            // is a plain integer. Non-numeric input has already thrown FormatException to the
            // caller.
            string _Query = "select * from tbl_deliveryboy_detail where DeliveryBoyID=" + _DeliverBoyId.ToString() + " and IsActive = 1";

            _ds = new DataSet();
            // DataSet_return runs the finished SQL text with no parameters.
            _ds = _objMysqlhelper.DataSet_return(_Query);

            // An unknown id and an inactive account both give the "not Available" reply, and
            // nothing is updated.
            if (_ds.Tables[0].Rows.Count > 0)
            {

                // A null ProfileImage is not equal to string.Empty, so it takes the first query,
                // and ExecuteQuery then stores it as an empty string. Only an exactly empty string
                // keeps the existing image path.
                if (_objInput.ProfileImage != string.Empty)
                    _Query = "update tbl_deliveryboy_detail set ProfileImagePath=@profileImage,FirstName=@firstName,LastName=@lastName,Address=@address,State=@state,City=@city,PhoneNo=@phoneNo,Email_address=@email where DeliveryBoyID=" + _DeliverBoyId.ToString();
                else
                    _Query = "update tbl_deliveryboy_detail set FirstName=@firstName,LastName=@lastName,Address=@address,State=@state,City=@city,PhoneNo=@phoneNo,Email_address=@email where DeliveryBoyID=" + _DeliverBoyId.ToString();

                // The same eight parameters are sent with both query texts; the second text has no
                // @profileImage placeholder.
                ExecuteQuery(_Query,
                    new MySqlParameter("@profileImage", _objInput.ProfileImage),
                    new MySqlParameter("@firstName", _objInput.FirstName),
                    new MySqlParameter("@lastName", _objInput.LastName),
                    new MySqlParameter("@address", _objInput.Address),
                    new MySqlParameter("@state", _objInput.State),
                    new MySqlParameter("@city", _objInput.City),
                    new MySqlParameter("@phoneNo", _objInput.PhoneNo),
                    new MySqlParameter("@email", _objInput.Email));

                _objResponse.status = "Success";

                // The re-read uses the same active-row filter, so the reply shows the values as
                // stored.
                _Query = "select * from tbl_deliveryboy_detail where DeliveryBoyID=" + _DeliverBoyId.ToString() + " and IsActive = 1";

                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_Query);


                // One reused object again, so duplicate ids would show the last row repeated.
                foreach (DataRow _objDatarow in _ds.Tables[0].Rows)
                {
                    _objDelivery.AppKey = "";
                    _objDelivery.AuthKey = "";
                    _objDelivery.status = "Success";
                    _objDelivery.DeliveryBoyID = Convert.ToString(_objDatarow["DeliveryBoyID"]);
                    _objDelivery.FirstName = Convert.ToString(_objDatarow["FirstName"]);
                    _objDelivery.LastName = Convert.ToString(_objDatarow["LastName"]);
                    _objDelivery.StoreID = Convert.ToString(_objDatarow["StoreID"]);
                    _objDelivery.Address = Convert.ToString(_objDatarow["Address"]);
                    _objDelivery.State = Convert.ToString(_objDatarow["State"]);
                    _objDelivery.City = Convert.ToString(_objDatarow["City"]);
                    _objDelivery.PhoneNo = Convert.ToString(_objDatarow["PhoneNo"]);
                    _objDelivery.Email = Convert.ToString(_objDatarow["Email_address"]);
                    _objDelivery.password = Convert.ToString(_objDatarow["password"]);
                    _objDelivery.IsActive = Convert.ToString(_objDatarow["IsActive"]);
                    _objDelivery.IsApproved = Convert.ToString(_objDatarow["IsAproved"]);
                    _objDelivery.CreateDate = Convert.ToString(_objDatarow["CreateDate"]);
                    _objList.Add(_objDelivery);


                }
                _objResponse._objReturn = _objList;

                return _objResponse;
            }
            else
            {
                _objResponse.status = "Invalid Request";
                _objResponse.errorMessage = "Delivery Boy is not Available..";
                _objResponse._objReturn = new List<DelivaryBoyclass>();
                return _objResponse;

            }

        }

        // Delivery Boy Final Delivery Of Order
        public _StoreOrderDetails AppFinalDeliveryOfOrder(DelivaryBoyclass _objInput)
        {
            // Marks an order delivered and then, in order: records the notification, notifies the
            // customer and merchant devices, writes a history entry, updates the wallet row and
            // emails the invoice. Everything except the email runs on this one connection, with a
            // transaction begun up front and committed at the end.
            string _conStr = CommonMethods._ConStr;
            MySqlConnection con;
            MySqlDataAdapter sda;
            MySqlCommand cmd;
            DataSet _dsOrderHistory;
            _StoreOrderDetails _objResponce = new _StoreOrderDetails();
            SaveOrder _objSaveorder = new SaveOrder();
            MsgDetail _objMsg = new MsgDetail();


            con = new MySqlConnection(_conStr);

            con.Open();

            MySqlTransaction tran = null;
            // The transaction starts before any command runs, and every command below is created
            // on this same connection.
            tran = con.BeginTransaction();


            string _IsPaymentcompletestate = string.Empty;

            int _record = 0;


            if (_objInput.PaymentType == "CASH")
            {
                _IsPaymentcompletestate = "IsPayment_Completed  = 1,";
            }


            // Sets payment as completed, OrderStatus 3 and ProcessStatus 'Delivered', stamping the
            // server's local time as yyyy-MM-dd HH:mm:ss. Convert.ToInt64 turns OrderNo into a
            // whole number before concatenation: "1042" stays 1042, "A1" throws FormatException,
            // and null becomes 0.
            string _query = @"update tbl_order_master set  IsPayment_Completed  = 1,  OrderStatus=3, ProcessStatus = 'Delivered', OrderDeliveredDateTime = '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now) + "' where OrderNo=" + Convert.ToInt64(_objInput.OrderNo).ToString();
            cmd = new MySqlCommand(_query, con);
            _record = cmd.ExecuteNonQuery();

            // The reply is filled right after the update and never changed, so it reports Success
            // whenever the method returns at all; any later exception escapes to the caller
            // instead.
            _objResponce.errorMessage = "OK";
            _objResponce.status = "Success";
            _objResponce.OrderNo = _objInput.OrderNo;


            // Action 2 of SP_App_SaveOrder_Notification, with status 'Delivered' for this order
            // and store.
            cmd = new MySqlCommand("SP_App_SaveOrder_Notification", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("_ACTION", 2);
            cmd.Parameters.AddWithValue("_ORDERNO", _objInput.OrderNo);
            cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Delivered");
            cmd.Parameters.AddWithValue("_STOREID", _objInput.StoreID);
            cmd.ExecuteNonQuery();

            // Customer Notification
            string _CurDevToken = string.Empty;
            string DeliveryBoyFirstName = string.Empty;
            string DeliveryBoyLastName = string.Empty;
            string _CurDevType = string.Empty;

            // Action 1 of SP_App_Change_OrderStatus is read as two tables: table 0 with the
            // customer's Device_Token and DeviceType, and table 1 with the delivery person's
            // names. Both are indexed below, so both tables must be returned.
            cmd = new MySqlCommand("SP_App_Change_OrderStatus", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("_action", 1);
            cmd.Parameters.AddWithValue("_CustID", _objInput.CustomerId);
            cmd.Parameters.AddWithValue("_storeID", _objInput.StoreID);
            cmd.Parameters.AddWithValue("_delboyID", _objInput.DeliveryBoyID);
            cmd.Parameters.AddWithValue("_OrderNo", _objInput.OrderNo);
            // This local _ds hides the class field for the rest of the method, so these reads
            // leave the field alone. SendDeliveredOrderEmail fills the field itself later.
            DataSet _ds = new DataSet();
            sda = new MySqlDataAdapter(cmd);
            _dsOrderHistory = new DataSet();
            sda.Fill(_ds);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
            }

            // The names feed the message texts. With no row they stay empty, and the customer text
            // then begins with a space.
            if (_ds.Tables[1].Rows.Count > 0)
            {
                DeliveryBoyFirstName = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]);
                DeliveryBoyLastName = Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                _objMsg.DeliveryBoyFirstName = DeliveryBoyFirstName;
                _objMsg.DeliveryBoyLastName = DeliveryBoyLastName;
            }

            // Exactly "ANDROID" uses SendNotification. Any other value, including the empty string
            // left when table 0 had no row, goes to the iOS sender with whatever token was read.
            if (_CurDevType == "ANDROID")
            {
                _objMsg.Title = "About Order Delivery";
                _objMsg.Message = _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " Has Delivered Your Order #" + _objInput.OrderNo + " At Your Place. Give Review To Us For Improvements.";
                _objMsg.TokenID = _CurDevToken;
                _objMsg.OrderNo = _objInput.OrderNo;
                string _Status = CommonMethods.SendNotification(_objMsg);
            }
            else
            {
                // The iOS payload sets Type and uses the full sentence as both title and body.
                _objMsg.Type = "ORDER DETAILS";
                _objMsg.Title = _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " Has Delivered Your Order #" + _objInput.OrderNo + " At Your Place. Give Review To Us For Improvements.";
                _objMsg.Message = _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " Has Delivered Your Order #" + _objInput.OrderNo + " At Your Place. Give Review To Us For Improvements.";
                _objMsg.TokenID = _CurDevToken;
                _objMsg.OrderNo = _objInput.OrderNo;
                CommonMethods.IosSendNotification(_objMsg);
            }

            // Merchant Notification
            string _IsAllowed = string.Empty;
            _ds = new DataSet();
            // The merchant's device row comes from the query text StrQuery._query13 builds for
            // this store.
            cmd = new MySqlCommand(StrQuery._query13(_objInput.StoreID), con);
            sda = new MySqlDataAdapter(cmd);
            sda.Fill(_ds);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["DeivceTokenID"]);
                _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                _IsAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
            }
            // Merchant messages go out only when IsNotificationAllowed reads exactly "1"; with no
            // row it stays empty and nothing is sent.
            if (_IsAllowed == "1")
            {
                // The same _objMsg is reused, so the names and OrderNo set for the customer
                // message carry over. Only the title, body, token and type are replaced.
                if (_CurDevType == "ANDROID")
                {
                    _objMsg.Title = "Order Delivered";
                    _objMsg.Message = _objInput.OrderNo + " Has Been Delivered Successfully By " + _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " To Customer.";
                    _objMsg.TokenID = _CurDevToken;
                    _objMsg.OrderNo = _objInput.OrderNo;
                    string _Status = CommonMethods.SendNotification(_objMsg);
                }
                else
                {
                    _objMsg.Title = _objInput.OrderNo + " Has Been Delivered Successfully By " + _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " To Customer.";
                    _objMsg.Message = "#" + _objInput.OrderNo + " Has Been Delivered Successfully By " + _objMsg.DeliveryBoyFirstName + " " + _objMsg.DeliveryBoyLastName + " To Customer.";
                    _objMsg.TokenID = _CurDevToken;
                    _objMsg.OrderNo = _objInput.OrderNo;
                    _objMsg.Type = "NEWORDER";

                    CommonMethods.IosSendNotificationMerchantApp(_objMsg);
                }
            }


            // History entry with action "1", delivery-person id 0, no rejection reason and status
            // 'Delivered'.
            cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@_action", "1");
            cmd.Parameters.AddWithValue("@_orderNo", _objInput.OrderNo);
            cmd.Parameters.AddWithValue("@_dlboyID", 0);
            cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
            cmd.Parameters.AddWithValue("@_processStatus", "Delivered");
            cmd.Parameters.AddWithValue("@_storeID", _objInput.StoreID);
            cmd.Parameters.AddWithValue("@_Descripation", "Order Delivered Successfully !!");
            cmd.ExecuteNonQuery();

            // _objMsg.OrderNo was set in whichever customer branch ran above, so it equals the
            // input's OrderNo here. The wallet row is flagged complete and unpaid.
            string _UpdateQurty = "update tbl_delivaryboy_volet_detail set IsComplete = 1, IsPaid = 0 where OrderNo = " + _objMsg.OrderNo;
            cmd = new MySqlCommand(_UpdateQurty, con);
            _record = cmd.ExecuteNonQuery();




            // The email is built and sent before Commit. SendDeliveredOrderEmail reads its data
            // through MySqlHelper and is handed neither this connection nor the transaction.
            SendDeliveredOrderEmail(_objInput, "Order Complete From Deliver App");

            // Commit is reached only if every step above, the email included, returned without an
            // exception.
            tran.Commit();
            con.Close();



            return _objResponce;
        }

        /// <summary>
        /// Builds an HTML invoice from SP_GetStoreOrderdetail with action 1 and mails it to the
        /// customer through CommonMethods.SendMailTo. The result must contain tables 0, 1, 3 and 4:
        /// the store header, customer block, item rows and order summary with totals, appended to
        /// the HTML in that order.
        /// </summary>
        public void SendDeliveredOrderEmail(DelivaryBoyclass _objInput, string _deliverSource)
        {
            string _htmlStr = "";
            string _email = "";
            string _subject = "";

            // Replaces the shared list. The customer id goes in as a Decimal-typed parameter with
            // no value.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNo));
            // The store id must parse as Int32: "12" works, while an empty string throws
            // FormatException to the caller. When the caller is AppFinalDeliveryOfOrder, that
            // happens before its Commit.
            _objListParam.Add(new MySqlParameter("_storeID", Convert.ToInt32(_objInput.StoreID)));
            _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));

            // The result goes into the shared _ds field, replacing whatever an earlier call left
            // there.
            _ds = _objMysqlhelper.SP_DataSet_return("SP_GetStoreOrderdetail", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow _RH in _ds.Tables[0].Rows)
                {

                    // This is an assignment, not an append: with several store rows, only the last
                    // row's header survives. The string opens the html, body and page wrapper that
                    // the footer later closes.
                    _htmlStr = " <!DOCTYPE html><html><body><div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>INVOICE</div>" +
                    "<div id='address' style='height: 150px;float: left;'><p style='padding: 0;margin: 0;'>" + Convert.ToString(_RH["StoreName"]) +
                     "</p><p style='padding: 0;margin: 0;'>" + Convert.ToString(_RH["Address1"]) +
                      "</p><p style='padding: 0;margin: 0;'>" + Convert.ToString(_RH["Address2"]) +
                       "</p><p style='padding: 0;margin: 0;'>" + Convert.ToString(_RH["City"]) + " - " + Convert.ToString(_RH["ZipCode"]) +
                        "</p><br><p style='padding: 0;margin: 0;'>Phone: " + Convert.ToString(_RH["MobileNumber"]) +
                       "</p><p style='padding: 0;margin: 0;'>Email: " + Convert.ToString(_RH["EmailID"]) +
                        "</p></div>";
                }
            }

            if (_ds.Tables[1].Rows.Count > 0)
            {
                foreach (DataRow _objCustomer in _ds.Tables[1].Rows)
                {
                    // The recipient is the Email of the last customer row; with no customer row it
                    // stays an empty string.
                    _email = Convert.ToString(_objCustomer["Email"]);

                    // The logo and background image links are built from the ServerUrl setting at
                    // the time the email is sent.
                    _htmlStr = _htmlStr +
                        "<div id='logo' style='text-align: right;padding: 10px;float: right;position: relative;margin-right: 40px;border: 1px solid #fff;background-image: url(" + System.Configuration.ConfigurationManager.AppSettings["ServerUrl"] + "/Images/splash_bg.jpg);background-repeat: no-repeat;background-position: center;border-radius: 25px;max-height: 100px;overflow: hidden;'>" +
                        "<img id='image' src='" + System.Configuration.ConfigurationManager.AppSettings["ServerUrl"] + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>" +
                        "<div style='clear:both'></div><div id='customer' style='margin-top: 10px;overflow:hidden;'><div id='customer-title' style='font-size: 20px;font-weight: bold;float: left;'>" + Convert.ToString(_objCustomer["First_Name"]).ToUpper() + " " + Convert.ToString(_objCustomer["Last_Name"]).ToUpper() +
                        "<br/> (" + Convert.ToString(_objCustomer["Email"]) + ")</div>";
                }
            }

            // Summary box taken from the first row of table 4: order number, date as MM-dd-yyyy,
            // delivery method and payment split.
            if (_ds.Tables[4].Rows.Count > 0)
            {
                // An empty Payment_Type is shown as "CARD". The amount beside it and the gift-card
                // value use the current culture's currency format.
                _htmlStr = _htmlStr +
                    "<table id='meta' style='margin-top: 1px;width: 300px;float: right;display: table;border-collapse: separate;border-spacing: 2px;border-color: grey;border-collapse: collapse;'>" +
                    "<tbody style='border: 1px solid #990934;'>" +
                    "<tr><td class='meta-head' style='color: white;text-align: left;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>Order No</td>" +
                    "<td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label>" + Convert.ToString(_ds.Tables[4].Rows[0]["OrderNo"]) + "</label></td></tr>" +
                    "<tr><td class='meta-head' style='text-align: left;color: white;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>Order Date</td>" +
                    "<td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label id='date'>" + string.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_ds.Tables[4].Rows[0]["Order_Date"])) + "</label></td></tr>" +
                    "<tr><td class='meta-head' style='text-align: left;background: #990934;color: white;border-bottom: 1px solid #fff;padding: 5px;'>Delivery Method</td>" +
                    "<td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><div class='due'>" + Convert.ToString(_ds.Tables[4].Rows[0]["Order_Delivary_Type"]) + "</div></td></tr>" +
                    "<tr><td class='meta-head' style='color: white;background: #990934;padding: 5px;' colspan='2' text-align: center;>Payment Type</td></tr>" +
                    "<tr><td style='padding: 5px;text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934;'><div class='due'>" + (Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"]) == "" ? "CARD" : Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"])) + " (" + string.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_Payment_Amount"]) + ")</div></td>" +
                    "<td style='padding: 5px;text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934;'><div class='due'>GIFTCARD (" + string.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_GiftCard_Reddem_value"]) + ")</div></td>" +
                    "</tr></tbody></table>";
            }

            // The item table header is written whether or not table 3 has any rows.
            _htmlStr = _htmlStr +
                "<table id='items' style='clear: both;width: 100%;margin: 30px 0 0 0;border: 1px solid #990934;border-collapse: collapse;'><tbody style='border: 1px solid #990934;'><tr style='color: white;'>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Item Name</th>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Item Quantity</th>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Unit Price</th>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Tax Amount</th>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Deposit Amount</th>" +
                "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Discount</th>" +
                "<th style='background: #990934;padding: 5px;'>Total Amount</th></tr>";

            if (_ds.Tables[3].Rows.Count > 0)
            {
                foreach (DataRow _objItem in _ds.Tables[3].Rows)
                {
                    // Each row's Total Amount is unit price plus tax plus deposit minus discount:
                    // 10.00 + 0.80 + 0.10 − 1.00 gives 9.90, which is then formatted as currency.
                    _htmlStr = _htmlStr + "<tr class='item-row' style='border-bottom: 1px solid #990934;'>" +
                  "<td class='item-name' style='width: 175px;border: 0;vertical-align: top;padding: 5px;'><div class='delete-wpr'><span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + Convert.ToString(_objItem["Product_Name"]) + "</span></div></td>" +
                  "<td class='description' style='text-align: right;'><span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + Convert.ToString(_objItem["Qty"]) + "</span></td>" +
                  "<td style='text-align: right;'><span class='cost' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", _objItem["UnitPrice"]) + "</span></td>" +
                  "<td style='text-align: right;'><span class='qty' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", _objItem["Tax_Amount"]) + "</span></td>" +
                  "<td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", _objItem["Deposit_Amount"]) + "</span></td>" +
                  "<td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", _objItem["Discount"]) + "</span></td>" +
                  "<td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", Convert.ToDouble(_objItem["UnitPrice"]) + Convert.ToDouble(_objItem["Tax_Amount"]) + Convert.ToDouble(_objItem["Deposit_Amount"]) - Convert.ToDouble(_objItem["Discount"])) + "</span></td></tr>";
                }
            }

            // The footer lines and the grand total come from table 4.
            if (_ds.Tables[4].Rows.Count > 0)
            {
                // The running total starts before the loop, so with several summary rows it keeps
                // adding across all of them.
                double _totalAmount = 0;
                foreach (DataRow _objFooter in _ds.Tables[4].Rows)
                {
                    _htmlStr = _htmlStr +

                    "<tr><td colspan='4' class='blank'> </td>" +
                    "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Unit Price</td>" +
                    "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'><div id='subtotal'>" + string.Format("{0:C}", (_objFooter["Total_Unit_Price"])) + "</div></td></tr>";
                    // Total Unit Price is always shown and added. Each later charge or discount
                    // appears only when its column is non-empty and non-zero.
                    _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Total_Unit_Price"]);

                    // Convert.ToString turns NULL into "", so NULL columns fail the first test and
                    // are neither shown nor added.
                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Total_Tax_Amount"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Total_Tax_Amount"])) != 0)
                    {
                        _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Total_Tax_Amount"]);

                        _htmlStr = _htmlStr +
                           "<tr><td colspan='4' class='blank'> </td>" +
                           "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Tax Amount</td>" +
                           "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", _objFooter["Total_Tax_Amount"]) + "</div></td></tr>";

                    }

                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Total_Delivery_Charge"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Total_Delivery_Charge"])) != 0)
                    {
                        _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Total_Delivery_Charge"]);

                        _htmlStr = _htmlStr +
                           "<tr><td colspan='4' class='blank'> </td>" +
                           "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Delivery Charge</td>" +
                           "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", _objFooter["Total_Delivery_Charge"]) + "</div></td></tr>";
                    }

                    // Self_Pickup_Charge is labelled Extra Charge and added like the other
                    // charges.
                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Self_Pickup_Charge"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Self_Pickup_Charge"])) != 0)
                    {
                        _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Self_Pickup_Charge"]);

                        _htmlStr = _htmlStr +
                           "<tr><td colspan='4' class='blank'> </td>" +
                           "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Extra Charge</td>" +
                           "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", Convert.ToDecimal(_objFooter["Self_Pickup_Charge"])) + "</div></td></tr>";
                    }

                    // Discount is subtracted. Example: unit 40.00, tax 3.20, delivery 5.00,
                    // discount 4.00, tip 2.00 and deposit 0.50 give 40 + 3.2 + 5 − 4 + 2 + 0.5 =
                    // 46.70.
                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Total_Discount"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Total_Discount"])) != 0)
                    {
                        _totalAmount = _totalAmount - Convert.ToDouble(_objFooter["Total_Discount"]);

                        _htmlStr = _htmlStr +
                           "<tr><td colspan='4' class='blank'> </td>" +
                           "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Discount</td>" +
                           "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", _objFooter["Total_Discount"]) + "</div></td></tr>";
                    }

                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Order_Tip_Amount"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Order_Tip_Amount"])) != 0)
                    {
                        _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Order_Tip_Amount"]);

                        _htmlStr = _htmlStr +
                           "<tr><td colspan='4' class='blank'> </td>" +
                           "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Tip Amount</td>" +
                           "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(_objFooter["Order_Tip_Amount"]))) + "</div></td></tr>";
                    }

                    if (!string.IsNullOrEmpty(Convert.ToString(_objFooter["Total_Deposit_Amount"])) && Convert.ToDecimal(Convert.ToString(_objFooter["Total_Deposit_Amount"])) != 0)
                    {
                        _totalAmount = _totalAmount + Convert.ToDouble(_objFooter["Total_Deposit_Amount"]);
                        _htmlStr = _htmlStr +
                            "<tr><td colspan='4' class='blank'> </td>" +
                            "<td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Deposit Amount</td>" +
                            "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'>" + string.Format("{0:C}", _objFooter["Total_Deposit_Amount"]) + "</td></tr>";
                    }

                    // The grand total row shows the sum built above, not a stored total column.
                    _htmlStr = _htmlStr +
                        "<tr><td colspan='4' class='blank'> </td>" +
                            "<td colspan='2' class='total-line balance' style='text-align: right;color: white;border-right: 1px solid white;padding: 5px;background: #990934;text-align: right;padding: 5px;'>Total Amount</td>" +
                            "<td class='total-value balance' style='background: #990934;color: white;text-align: right;'><div class='due'>" + string.Format("{0:C}", _totalAmount) + "</div></td></tr>";

                    // Closes the table, adds the fixed footer text and closes every element the
                    // header opened.
                    _htmlStr = _htmlStr +

                        "</tbody></table><div id='terms' style='text-align: center;margin: 20px 0 0 0;'>" +
                        "<h5 style='text-transform: uppercase;font: 13px Helvetica, Sans-Serif;letter-spacing: 10px;border-bottom: 1px solid #990934;padding: 0 0 8px 0;margin: 0 0 8px 0;'></h5>" +
                        "<span style='width: 100%;text-align: center;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>NORTHWIND SPIRITS - NEVER ENDING SPIRITS</span>" +
                        "</div></div></div></body></html>";
                }
            }

            // Fixed subject line. The source label the caller passed in goes to SendMailTo along
            // with it.
            _subject = " Northwind Spirits - Customer Order Invoice.";
            int _statusMail = CommonMethods.SendMailTo(_htmlStr, _subject, _email, _deliverSource, "");
        }

        /// <summary>
        /// Flags the wallet row for one order as complete and unpaid with a parameterized query. It
        /// returns 1 whenever ExecuteQuery returns, even if no row matched; database errors
        /// propagate.
        /// </summary>
        public int UpdateDeliverBoyWalletStatus(string _orderNo)
        {
            string _UpdateQurty = "update tbl_delivaryboy_volet_detail set IsComplete = 1, IsPaid = 0 where OrderNo = @orderNo";
            int _record = ExecuteQuery(_UpdateQurty, new MySqlParameter("@orderNo", _orderNo));


            return 1;
        }

        // Update Delivery Boy Latitude and Longitude
        public Response<DeliveryBoyLatLong> updateDeliverylatlong(DeliveryBoyLatLong _objInput)
        {
            // Sends the position to SP_Dboy_UpdateDeliverboyLatLong and replies "Success" with an
            // empty list once the call returns.
            Response<DeliveryBoyLatLong> _objResponse = new Response<DeliveryBoyLatLong>();
            DeliveryBoyLatLong _objRes = new DeliveryBoyLatLong();

            _objListParam.Add(new MySqlParameter("_lat", _objInput.Latitude));
            _objListParam.Add(new MySqlParameter("_long", _objInput.Longitude));
            _objListParam.Add(new MySqlParameter("_dboyID", _objInput.DeliveryBoyID));
            _objMysqlhelper.SP_Responce_return("SP_Dboy_UpdateDeliverboyLatLong", _objListParam.ToArray());

            _objResponse.status = "Success";
            _objResponse.errorMessage = "Lat Long Updated";
            _objResponse._objReturn = new List<DeliveryBoyLatLong>();
            return _objResponse;
        }

        /// <summary>
        /// Reads the stored position of one delivery person. The reply is "Success" even when no
        /// row is found, in which case the list is empty.
        /// </summary>
        public Response<DeliveryBoyLatLong> Getlatlong(DeliveryBoyLatLong _objInput)
        {
            Response<DeliveryBoyLatLong> _objResponse = new Response<DeliveryBoyLatLong>();
            DeliveryBoyLatLong _objRes = new DeliveryBoyLatLong();
            List<DeliveryBoyLatLong> _objlist = new List<DeliveryBoyLatLong>();

            _objListParam.Add(new MySqlParameter("_dboyID", _objInput.DeliveryBoyID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetLatLong", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow _objRow in _ds.Tables[0].Rows)
                {
                    // A new object per row. Only latitude and longitude are filled, Longitude from
                    // the Longititude column, and the other fields are blanked.
                    _objRes = new DeliveryBoyLatLong();

                    _objRes.Latitude = Convert.ToString(_objRow["Latitude"]);
                    _objRes.Longitude = Convert.ToString(_objRow["Longititude"]);
                    _objRes.errorMessage = string.Empty;
                    _objRes.AppKey = string.Empty;
                    _objRes.AuthKey = string.Empty;
                    _objRes.OrderNo = string.Empty;
                    _objRes.DeliveryBoyID = string.Empty;
                    _objlist.Add(_objRes);
                }
            }
            _objResponse.status = "Success";
            _objResponse.errorMessage = "ok";
            _objResponse._objReturn = (_objlist);
            return _objResponse;
        }


        // Delivery Boy Change Password
        public DelivaryBoyclass ChangePassword(DelivaryBoyclass _objInput)
        {
            DelivaryBoyclass _objDelivery = new DelivaryBoyclass();
            // Convert.ToInt32 throws FormatException for a non-numeric DeliveryBoyID before the
            // credentials are checked; null becomes 0.
            long _DeliverBoyId = Convert.ToInt32(_objInput.DeliveryBoyID);

            DelivaryBoyclass _Output = new DelivaryBoyclass();

            // The old credentials are checked by email and current password against active rows
            // only.
            string _Query = "select * from tbl_deliveryboy_detail where Email_address=@email and password=@password and IsActive = 1";

            _ds = new DataSet();
            _ds = QueryDataSet(_Query, new MySqlParameter("@email", _objInput.Email), new MySqlParameter("@password", _objInput.password));

            if (_ds.Tables[0].Rows.Count > 0)
            {
                // The id comes from the first matched row, not from the request, so the password
                // changes on the account whose credentials matched. Converting through Int32 keeps
                // the concatenated text numeric.
                _Query = "update tbl_deliveryboy_detail set password=@newPassword where DeliveryBoyID=" + Convert.ToInt32(_ds.Tables[0].Rows[0]["DeliveryBoyID"]).ToString();

                // A null newpassword is stored as an empty string by ExecuteQuery.
                ExecuteQuery(_Query, new MySqlParameter("@newPassword", _objInput.newpassword));

                _objDelivery.AppKey = "";
                _objDelivery.AuthKey = "";
                _objDelivery.status = "Success";
                _objDelivery.errorMessage = "Password Change Successfully";

                return _objDelivery;
            }
            else
            {
                // A wrong email, a wrong password and an inactive account all give this same
                // reply, and nothing is written.
                _objDelivery.status = "Failed";
                _objDelivery.errorMessage = "Please Insert Valid Credential";

                return _objDelivery;
            }
        }


        // Change Delivery Boy  Order status 
        public ResponseConform ChangeOrderStatusByDeliveryBoy(MsgDetail _objinput)
        {
            // Applies a delivery person's response to an order on one connection inside a
            // transaction. AcceptStatus "1" leads to an 'Accepted' history entry, "2" to
            // 'Dispatched', and anything else to 'Rejected'. Each path calls
            // SP_App_Change_OrderStatus, notifies devices and writes history. Any exception rolls
            // back and returns "Failed", and finally closes the connection.
            string _conStr = CommonMethods._ConStr;
            MySqlConnection con;
            MySqlDataAdapter sda;
            MySqlCommand cmd;
            ResponseConform _objResponce = new ResponseConform();
            SaveOrder _objSaveorder = new SaveOrder();


            // Open and BeginTransaction run before the try, so a connection failure reaches the
            // caller as an exception rather than as a "Failed" reply.
            con = new MySqlConnection(_conStr);

            con.Open();

            MySqlTransaction tran = null;
            tran = con.BeginTransaction();

            try
            {
                string _CurDevToken = string.Empty;
                string _CurDevType = string.Empty;



                // Action 1 is a read. Table 0 holds the customer's device token and type, and
                // table 1 the delivery person's name and phone; a missing table throws and leads
                // to rollback.
                cmd = new MySqlCommand("SP_App_Change_OrderStatus", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_action", 1);
                cmd.Parameters.AddWithValue("_CustID", _objinput.CustomerId);
                cmd.Parameters.AddWithValue("_storeID", _objinput.StoreID);
                cmd.Parameters.AddWithValue("_delboyID", _objinput.DeliveryBoyId);
                cmd.Parameters.AddWithValue("_OrderNo", _objinput.OrderNo);
                // A local DataSet that hides the class field for the rest of the method.
                DataSet _ds = new DataSet();
                sda = new MySqlDataAdapter(cmd);
                sda.Fill(_ds);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                    _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                }

                // The name and phone are written back into the caller's MsgDetail, which every
                // branch then reuses as the notification payload.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objinput.DeliveryBoyFirstName = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]);
                    _objinput.DeliveryBoyLastName = Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                    _objinput.DeliveryBoyPhone = Convert.ToString(_ds.Tables[1].Rows[0]["PhoneNo"]);
                }

                // An exact string match. Null, or any value other than "1" or "2", falls through
                // to the reject branch.
                if (_objinput.AcceptStatus == "1")
                {
                    // Action 3 is the write for this branch, sent before any notification goes
                    // out.
                    cmd = new MySqlCommand("SP_App_Change_OrderStatus", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("_action", 3);
                    cmd.Parameters.AddWithValue("_CustID", _objinput.CustomerId);
                    cmd.Parameters.AddWithValue("_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("_delboyID", _objinput.DeliveryBoyId);
                    cmd.Parameters.AddWithValue("_OrderNo", _objinput.OrderNo);
                    cmd.ExecuteNonQuery();



                    // Customer notification: exactly "ANDROID" uses SendNotification, and anything
                    // else uses the iOS sender.
                    if (_CurDevType == "ANDROID")
                    {
                        _objinput.Title = "About Order Delivery.";
                        _objinput.Message = "Your Order #" + _objinput.OrderNo + " Has Been Assigned & Is Taken By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                        _objinput.TokenID = _CurDevToken;
                        string Status = CommonMethods.SendNotification(_objinput);
                    }
                    else
                    {
                        _objinput.Title = "Your Order #" + _objinput.OrderNo + " Has Been Assigned & Is Taken By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                        _objinput.Type = "ORDER DETAILS";
                        _objinput.Message = "Order #" + _objinput.OrderNo + " Has Been Assigned & Is Taken By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                        _objinput.TokenID = _CurDevToken;
                        CommonMethods.IosSendNotification(_objinput);
                    }



                    // SaveOrderNotification from SaveOrder is called with status "3". It receives
                    // only the order number, status and store, with no connection or transaction
                    // from this method.
                    int _statusChk = _objSaveorder.SaveOrderNotification(_objinput.OrderNo, "3", _objinput.StoreID);

                    // The customer's device values are cleared so that a missing merchant row
                    // cannot reuse them.
                    _CurDevToken = string.Empty;
                    _CurDevType = string.Empty;
                    string _IsAllowed = string.Empty;
                    _ds = new DataSet();
                    // The merchant's device row comes from the query text StrQuery._query13 builds
                    // for this store.
                    cmd = new MySqlCommand(StrQuery._query13(_objinput.StoreID), con);
                    sda = new MySqlDataAdapter(cmd);
                    sda.Fill(_ds);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["DeivceTokenID"]);
                        _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        _IsAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    }

                    // Merchant messages go out only when IsNotificationAllowed is exactly "1".
                    if (_IsAllowed == "1")
                    {
                        if (_CurDevType == "ANDROID")
                        {
                            _objinput.Title = "About Order Delivery.";
                            _objinput.Message = "Order #" + _objinput.OrderNo + " Has Been Accpeted By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            string Status = CommonMethods.SendNotification(_objinput);
                        }
                        else
                        {
                            _objinput.Title = "Order #" + _objinput.OrderNo + " Has Been Accpeted By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                            _objinput.Message = "Order #" + _objinput.OrderNo + " Has Been Accpeted By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName;
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            _objinput.Type = "NEWORDER";
                            CommonMethods.IosSendNotificationMerchantApp(_objinput);
                        }

                    }

                    // Success is set before the history insert. If that insert throws, the catch
                    // overwrites the reply with "Failed" and rolls back.
                    _objResponce.status = "Success";
                    _objResponce.errorMessage = "Notification Send Successfully.";


                    // History entry with delivery-person id 0 and status 'Accepted'.
                    cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@_action", "1");
                    cmd.Parameters.AddWithValue("@_orderNo", _objinput.OrderNo);
                    cmd.Parameters.AddWithValue("@_dlboyID", 0);
                    cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    cmd.Parameters.AddWithValue("@_processStatus", "Accepted");
                    cmd.Parameters.AddWithValue("@_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("@_Descripation", "Delivery Boy " + _objinput.DeliveryBoyFirstName + " Accepts Order");
                    cmd.ExecuteNonQuery();
                }
                else if (_objinput.AcceptStatus == "2")
                {
                    // Disposes the read command from action 1 before replacing it.
                    cmd.Dispose();
                    cmd = new MySqlCommand("SP_App_Change_OrderStatus", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Action 4 is the write for this branch. The customer and then the merchant
                    // each get a picked-up message.
                    cmd.Parameters.AddWithValue("_action", 4);
                    cmd.Parameters.AddWithValue("_CustID", _objinput.CustomerId);
                    cmd.Parameters.AddWithValue("_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("_delboyID", _objinput.DeliveryBoyId);
                    cmd.Parameters.AddWithValue("_OrderNo", _objinput.OrderNo);
                    cmd.ExecuteNonQuery();



                    if (_CurDevType == "ANDROID")
                    {
                        _objinput.Title = "About Order Delivery.";
                        _objinput.Message = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                        _objinput.TokenID = _CurDevToken;
                        string Status = CommonMethods.SendNotification(_objinput);
                    }
                    else
                    {
                        _objinput.Title = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                        _objinput.Message = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                        _objinput.TokenID = _CurDevToken;
                        _objinput.Type = "ORDER DETAILS";
                        CommonMethods.IosSendNotification(_objinput);
                    }



                    // The customer's device values are not cleared here. If the merchant query
                    // returns no row, _IsAllowed stays empty and no merchant message is sent, so
                    // the old values are never used.
                    string _IsAllowed = string.Empty;
                    _ds = new DataSet();
                    cmd = new MySqlCommand(StrQuery._query13(_objinput.StoreID), con);
                    sda = new MySqlDataAdapter(cmd);
                    sda.Fill(_ds);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["DeivceTokenID"]);
                        _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        _IsAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    }

                    if (_IsAllowed == "1")
                    {
                        if (_CurDevType == "ANDROID")
                        {
                            _objinput.Title = "About Order Delivery.";
                            _objinput.Message = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            string Status = CommonMethods.SendNotification(_objinput);
                        }
                        else
                        {
                            _objinput.Title = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                            _objinput.Message = _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + " Has Picked Up Order #" + _objinput.OrderNo + ".";
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            _objinput.Type = "NEWORDER";
                            CommonMethods.IosSendNotificationMerchantApp(_objinput);
                        }

                    }


                    // Action 5 of SP_App_SaveOrder_Notification with status 'Dispatched'.
                    cmd = new MySqlCommand("SP_App_SaveOrder_Notification", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("_ACTION", 5);
                    cmd.Parameters.AddWithValue("_ORDERNO", _objinput.OrderNo);
                    cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Dispatched");
                    cmd.Parameters.AddWithValue("_STOREID", _objinput.StoreID);
                    cmd.ExecuteNonQuery();

                    // History entry with delivery-person id 0 and status 'Dispatched'.
                    cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@_action", "1");
                    cmd.Parameters.AddWithValue("@_orderNo", _objinput.OrderNo);
                    cmd.Parameters.AddWithValue("@_dlboyID", 0);
                    cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    cmd.Parameters.AddWithValue("@_processStatus", "Dispatched");
                    cmd.Parameters.AddWithValue("@_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("@_Descripation", "Delivery Boy " + _objinput.DeliveryBoyFirstName + " Picked Order");
                    cmd.ExecuteNonQuery();
                    _objResponce.status = "Success";
                    _objResponce.errorMessage = "Notification Send Successfully.";




                }
                else
                {
                    cmd.Dispose();
                    cmd = new MySqlCommand("SP_App_Change_OrderStatus", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Action 5 of SP_App_Change_OrderStatus, followed by a reject entry for this
                    // store, delivery person and order.
                    cmd.Parameters.AddWithValue("_action", 5);
                    cmd.Parameters.AddWithValue("_CustID", _objinput.CustomerId);
                    cmd.Parameters.AddWithValue("_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("_delboyID", _objinput.DeliveryBoyId);
                    cmd.Parameters.AddWithValue("_OrderNo", _objinput.OrderNo);
                    cmd.ExecuteNonQuery();

                    cmd.Dispose();
                    cmd = new MySqlCommand("Sp_App_DeliveryBoy_Reject_Roder_Entry", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("_delboyid", _objinput.DeliveryBoyId);
                    cmd.Parameters.AddWithValue("_orderno", _objinput.OrderNo);
                    cmd.ExecuteNonQuery();

                    // Action 4 of SP_App_SaveOrder_Notification, still with status 'Dispatched'.
                    cmd = new MySqlCommand("SP_App_SaveOrder_Notification", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("_ACTION", 4);
                    cmd.Parameters.AddWithValue("_ORDERNO", _objinput.OrderNo);
                    cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Dispatched");
                    cmd.Parameters.AddWithValue("_STOREID", _objinput.StoreID);
                    cmd.ExecuteNonQuery();



                    // Only the merchant is notified on this path; the customer's device values
                    // read earlier are replaced only if the merchant row exists.
                    string _IsAllowed = string.Empty;
                    string _orderno = string.Empty;
                    _ds = new DataSet();
                    cmd = new MySqlCommand(StrQuery._query13(_objinput.StoreID), con);
                    sda = new MySqlDataAdapter(cmd);
                    sda.Fill(_ds);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _CurDevToken = Convert.ToString(_ds.Tables[0].Rows[0]["DeivceTokenID"]);
                        _CurDevType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        _IsAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    }

                    if (_IsAllowed == "1")
                    {
                        if (_CurDevType == "ANDROID")
                        {
                            _objinput.Title = "About Order Rejected.";
                            _objinput.Message = " Order #" + _objinput.OrderNo + "  Has Been Rejected By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + ". Click Here To Know More.";
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            string Status = CommonMethods.SendNotification(_objinput);
                        }
                        else
                        {
                            _objinput.Title = "Order #" + _objinput.OrderNo + "  Has Been Rejected By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + ". Click Here To Know More.";
                            _objinput.Message = "Order #" + _objinput.OrderNo + "  Has Been Rejected By " + _objinput.DeliveryBoyFirstName + " " + _objinput.DeliveryBoyLastName + ". Click Here To Know More.";
                            _objinput.TokenID = _CurDevToken;
                            _objinput.OrderNo = _objinput.OrderNo;
                            _objinput.Type = "NEWORDER";
                            CommonMethods.IosSendNotificationMerchantApp(_objinput);
                        }

                    }

                    // Unlike the other history entries, this one records the delivery person's id
                    // and the ReasonForReject from the request.
                    cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@_action", "1");
                    cmd.Parameters.AddWithValue("@_orderNo", _objinput.OrderNo);
                    cmd.Parameters.AddWithValue("@_dlboyID", _objinput.DeliveryBoyId);
                    cmd.Parameters.AddWithValue("@_rejectedReason", _objinput.ReasonForReject);
                    cmd.Parameters.AddWithValue("@_processStatus", "Rejected");
                    cmd.Parameters.AddWithValue("@_storeID", _objinput.StoreID);
                    cmd.Parameters.AddWithValue("@_Descripation", "Delivery Boy " + _objinput.DeliveryBoyFirstName + " Reject Order");
                    cmd.ExecuteNonQuery();

                    _objResponce.status = "Success";
                    _objResponce.errorMessage = "Reject By DeliveryBoy.";
                }

                // Notifications go out inside the try before this Commit. If a step after them
                // fails, the writes are rolled back but the messages have already been delivered.
                tran.Commit();
            }
            catch (System.Exception ex)
            {

                // Any exception in the try rolls back the commands run on this connection and
                // returns a fixed failure message.
                tran.Rollback();
                _objResponce.status = "Failed";
                _objResponce.errorMessage = "Dear Customer Your Order Did't Placed, Please Try Again, Sorry For Intruupation. Thank You.";
            }
            finally
            {
                // Close runs on every path once the try or catch finishes, including after a
                // rollback.
                con.Close();
            }

            return _objResponce;
        }


        // Update Order Status 
        public void updateDeleveryboyorder(string _action, string deliveryboyid, string orderno, string customerid, string orderstatus, string processstatus, string reasonforreject)
        {
            // Sends only seven parameters to SP_App_DeliveryBoy, all of them strings from the
            // caller, including order fields and a rejection reason.
            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("deliveryboyid", deliveryboyid));
            _objListParam.Add(new MySqlParameter("orderno", orderno));
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("customerid", customerid));
            _objListParam.Add(new MySqlParameter("orderstatus", orderstatus));
            _objListParam.Add(new MySqlParameter("processstatus", processstatus));
            _objListParam.Add(new MySqlParameter("reasonforreject", reasonforreject));
            int cnt = _objMysqlhelper.SP_Responce_return("SP_App_DeliveryBoy", _objListParam.ToArray());




        }
        /// <summary>
        /// Sends the same seven parameters as updateDeleveryboyorder, but returns the procedure's
        /// DataSet, which is also left in _ds.
        /// </summary>
        public DataSet getDeliveryBoyOrder(string _action, string deliveryboyid, string orderno, string customerid, string orderstatus, string processstatus, string reasonforreject)
        {
            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("deliveryboyid", deliveryboyid));
            _objListParam.Add(new MySqlParameter("orderno", orderno));
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("customerid", customerid));
            _objListParam.Add(new MySqlParameter("orderstatus", orderstatus));
            _objListParam.Add(new MySqlParameter("processstatus", processstatus));
            _objListParam.Add(new MySqlParameter("reasonforreject", reasonforreject));

            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_DeliveryBoy", _objListParam.ToArray());

            return _ds;
        }



        // Rating Details 
        public RatingDetail RatingDetails(RatingDetail objInput)
        {
            // Stores one rating, then recomputes the store's and the delivery person's weighted
            // averages from Sp_App_GetRatignList and writes them back with action 3. Returns a new
            // RatingDetail that this method does not fill.
            RatingDetail _First = new RatingDetail();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("posid", objInput.POSID));
            _objListParam.Add(new MySqlParameter("orderno", objInput.OrderNo));
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("customerid", objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("storeratingpoint", objInput.StoreRatingPoint));
            _objListParam.Add(new MySqlParameter("delivaryboyratingpoint", objInput.DelivaryBoyRatingPoint));
            _objListParam.Add(new MySqlParameter("fedbackmessage", objInput.FedBackMesage));
            _objListParam.Add(new MySqlParameter("deliveryboyid", objInput.DelivaryBoID));
            // The rating time is the server's local clock, not a value from the request.
            _objListParam.Add(new MySqlParameter("ratingdate", DateTime.Now));
            _objListParam.Add(new MySqlParameter("storeid", objInput.StoreID));
            int cnt = _objMysqlhelper.SP_Responce_return("SP_App_RatingDetail", _objListParam.ToArray());

            // Zero starting values are sent with actions 1 and 2; they are replaced only when
            // those lookups return rows.
            double _storeRa = 0;
            double _storeRaNo = 0;

            double _delBoyRa = 0;
            double _delBoyRaNo = 0;


            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeID", objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_dlboyID", objInput.DelivaryBoID));
            _objListParam.Add(new MySqlParameter("_stRatePoint", _storeRa));
            _objListParam.Add(new MySqlParameter("_stRateNo", _storeRaNo));
            _objListParam.Add(new MySqlParameter("_lbRatePoint", _delBoyRa));
            _objListParam.Add(new MySqlParameter("_dlbRateNo", _delBoyRaNo));
            DataSet _ds = new DataSet();
            // Action 1 returns pairs of _ratevalue and _cntvalue for the store.
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_App_GetRatignList", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                double _tmpValue = 0;
                double _totValue = 0;
                double _cnt = 0;

                foreach (DataRow dtrow in _ds.Tables[0].Rows)
                {
                    // Weighted average: the rows (5, 3) and (4, 1) give a total of 19 and a count
                    // of 4, so _storeRa ends as 4.75 and _storeRaNo as 4.
                    _tmpValue = (Convert.ToDouble(dtrow["_ratevalue"]) * Convert.ToDouble(dtrow["_cntvalue"]));

                    _totValue = _totValue + _tmpValue;

                    _cnt = _cnt + Convert.ToDouble(dtrow["_cntvalue"]);

                    // The average is reassigned on every row, so the last assignment holds the
                    // full result. If the first row has a count of 0, this divides 0 by 0, which
                    // for doubles gives NaN rather than an exception.
                    _storeRa = _totValue / _cnt;
                    _storeRaNo = _cnt;
                }
            }


            //Delivery Boy 


            _objListParam = new List<MySqlParameter>();
            // Action 2 repeats the computation for the delivery person. The store result just
            // computed is passed along, but the loop below changes only the delivery-person
            // values.
            _objListParam.Add(new MySqlParameter("_action", 2));
            _objListParam.Add(new MySqlParameter("_storeID", objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_dlboyID", objInput.DelivaryBoID));
            _objListParam.Add(new MySqlParameter("_stRatePoint", _storeRa));
            _objListParam.Add(new MySqlParameter("_stRateNo", _storeRaNo));
            _objListParam.Add(new MySqlParameter("_lbRatePoint", _delBoyRa));
            _objListParam.Add(new MySqlParameter("_dlbRateNo", _delBoyRaNo));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_App_GetRatignList", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                double _tmpValue = 0;
                double _totValue = 0;
                double _cnt = 0;

                foreach (DataRow dtrow in _ds.Tables[0].Rows)
                {
                    _tmpValue = (Convert.ToDouble(dtrow["_ratevalue"]) * Convert.ToDouble(dtrow["_cntvalue"]));

                    _totValue = _totValue + _tmpValue;

                    _cnt = _cnt + Convert.ToDouble(dtrow["_cntvalue"]);
                    // Same weighted formula as for the store, applied to the delivery person's
                    // rows.
                    _delBoyRa = _totValue / _cnt;
                    _delBoyRaNo = _cnt;
                }
            }

            // Action 3 sends all four results. When a lookup returned no rows, its pair stays 0.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 3));
            _objListParam.Add(new MySqlParameter("_storeID", objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_dlboyID", objInput.DelivaryBoID));
            _objListParam.Add(new MySqlParameter("_stRatePoint", _storeRa));
            _objListParam.Add(new MySqlParameter("_stRateNo", _storeRaNo));
            _objListParam.Add(new MySqlParameter("_lbRatePoint", _delBoyRa));
            _objListParam.Add(new MySqlParameter("_dlbRateNo", _delBoyRaNo));
            _objMysqlhelper.SP_Responce_return("Sp_App_GetRatignList", _objListParam.ToArray());
            // The returned object is the one created at the start; the rating figures are not
            // placed in it.
            return _First;
        }

        public void DeleteRecord()
        {
            try
            {
                // Lists the upc_code values that appear on more than one tbl_product_master row,
                // together with their counts.
                string querystr = "SELECT ProductID,upc_code, COUNT(upc_code) FROM tbl_product_master GROUP BY upc_code HAVING COUNT(upc_code) > 1;";
                _ds = new DataSet();
                _ds = this._objMysqlhelper.DataSet_return(querystr);
                if (_ds.Tables[0].Rows.Count > 0)
                {



                    foreach (DataRow _t in _ds.Tables[0].Rows)
                    {
                        string querystrgetrecord = "Select * from tbl_product_master where upc_coe = '" + Convert.ToString(_t["upc_code"]) + "' order by ProductID limit 1 ";
                        DataSet _tempDS = new DataSet();
                        _tempDS = this._objMysqlhelper.DataSet_return(querystr);
                        if (_tempDS.Tables[0].Rows.Count > 0)
                        {
                            string _nproductID = Convert.ToString(_tempDS.Tables[0].Rows[0]["ProductID"]);
                            string querystrdelete = "delete from tbl_product_master where ProductID = " + _nproductID + " ";
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        // Cutomer Order History 
        public Response<OrderHostoryMaster> _CutomerOrderHistory(OrderHostoryMaster _objInput)
        {
            // Builds a customer's order history. SP_App_GetCustomerOrderDetail action 1 lists the
            // orders for the store, customer and order number given; actions 2, 3 and 4 then fetch
            // items, coupons and payments per order, and one more call adds delivery-person
            // details.
            Response<OrderHostoryMaster> _objRes = new Response<OrderHostoryMaster>();
            OrderHostoryMaster _objOrderHost = new OrderHostoryMaster();
            List<OrderHostoryMaster> _oldRecordList = new List<OrderHostoryMaster>();
            List<OrderHistoryItemDetails> _objItemDetailList = new List<OrderHistoryItemDetails>();
            OrderHistoryItemDetails _objItemDetails = new OrderHistoryItemDetails();
            CouponRedeemValue _objCoupanRedeem = new CouponRedeemValue();
            List<CouponRedeemValue> _objCoupanRedeemList = new List<CouponRedeemValue>();
            ReturnPaymentDetails _objPayment = new ReturnPaymentDetails();
            List<ReturnPaymentDetails> _objPaymentList = new List<ReturnPaymentDetails>();

            DelivaryBoyclass _objDelBoyDetails = new DelivaryBoyclass();
            List<OrderHostoryMaster> _objDelBoyList = new List<OrderHostoryMaster>();

            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("_CustID", _objInput.CustomerID));
                _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow toRow in _ds.Tables[0].Rows)
                    {
                        _objOrderHost = new OrderHostoryMaster();

                        _objOrderHost.OrderID = Convert.ToString(toRow["OrderID"]);
                        _objOrderHost.OrderNumber = Convert.ToString(toRow["OrderNo"]);
                        // Order_Date is passed through as the procedure's text, unlike the two
                        // dashboards, which reformat it.
                        _objOrderHost.OrderDate = Convert.ToString(toRow["Order_Date"]);
                        _objOrderHost.CustomerID = Convert.ToString(toRow["CustomerID"]);
                        _objOrderHost.StoreID = Convert.ToString(toRow["StoreID"]);
                        _objOrderHost.ProcessStatus = Convert.ToString(toRow["ProcessStatus"]);
                        _objOrderHost.Total_Unit_Price = Convert.ToString(toRow["Total_Unit_Price"]);
                        _objOrderHost.Total_Tax_Amount = Convert.ToString(toRow["Total_Tax_Amount"]);
                        _objOrderHost.Total_Deposit_Amount = Convert.ToString(toRow["Total_Deposit_Amount"]);
                        _objOrderHost.Total_Delivery_Charge = Convert.ToString(toRow["Total_Delivery_Charge"]);
                        _objOrderHost.Total_Discount_Amount = Convert.ToString(toRow["Total_Discount_Amount"]);
                        _objOrderHost.Total_Payment_Amount = Convert.ToString(toRow["Total_Payment_Amount"]);
                        _objOrderHost.Total_Coupon_Discount = Convert.ToString(toRow["Total_Coupon_Discount"]);
                        _objOrderHost.Total_Discount = Convert.ToString(toRow["Total_Discount"]);
                        _objOrderHost.Shipping_First_name = Convert.ToString(toRow["Shipping_First_name"]);
                        _objOrderHost.Shipping_Last_name = Convert.ToString(toRow["Shipping_Last_name"]);
                        _objOrderHost.Shipping_Address1 = Convert.ToString(toRow["Shipping_Address1"]);
                        _objOrderHost.Shipping_Address2 = Convert.ToString(toRow["Shipping_Address2"]);
                        _objOrderHost.Shipping_City = Convert.ToString(toRow["Shipping_City"]);
                        _objOrderHost.Shipping_State = Convert.ToString(toRow["Shipping_State"]);
                        _objOrderHost.Shipping_Zip = Convert.ToString(toRow["Shipping_Zip"]);
                        _objOrderHost.email_address = Convert.ToString(toRow["email_address"]);
                        _objOrderHost.phone_number = Convert.ToString(toRow["phone_number"]);
                        _objOrderHost.TotalAmount = Convert.ToString(toRow["TotalAmount"]);
                        _objOrderHost.Latitude = Convert.ToString(toRow["Latitude"]);
                        _objOrderHost.Longitude = Convert.ToString(toRow["Longitude"]);
                        _objOrderHost.ShippingAddID = Convert.ToString(toRow["ShippingAddID"]);
                        _objOrderHost.DelivaryboyID = Convert.ToString(toRow["DelivaryboyID"]);
                        _objOrderHost.OrderDeliveredDateTime = Convert.ToString(toRow["OrderDeliveredDateTime"]);
                        _objOrderHost.Order_Delivary_Type = Convert.ToString(toRow["Order_Delivary_Type"]);

                        _objOrderHost.IsPayment_Completed = Convert.ToString(toRow["IsPayment_Completed"]);
                        _objOrderHost.PaymentType = Convert.ToString(toRow["Payment_Type"]);

                        // Item lookup with action 2 for this order's number.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 2));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_CustID", _objInput.CustomerID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        DataSet _tempDsOrderItems = new DataSet();
                        _tempDsOrderItems = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_tempDsOrderItems.Tables[0].Rows.Count > 0)
                        {
                            _objItemDetailList = new List<OrderHistoryItemDetails>();
                            foreach (DataRow _objItemDetailsRow in _tempDsOrderItems.Tables[0].Rows)
                            {
                                _objItemDetails = new OrderHistoryItemDetails();
                                _objItemDetails.CategoryID = Convert.ToString(_objItemDetailsRow["CategoryID"]);
                                _objItemDetails.BrandID = Convert.ToString(_objItemDetailsRow["BrandID"]);
                                _objItemDetails.ProductID = Convert.ToString(_objItemDetailsRow["ProductID"]);
                                _objItemDetails.UpcNumber = Convert.ToString(_objItemDetailsRow["Upc_Code"]);
                                _objItemDetails.TaxAmount = Convert.ToString(_objItemDetailsRow["Tax_Amount"]);
                                _objItemDetails.Discount = Convert.ToString(_objItemDetailsRow["Discount"]);
                                _objItemDetails.Deposit = Convert.ToString(_objItemDetailsRow["Deposit_Amount"]);
                                _objItemDetails.SalesPrice = Convert.ToString(_objItemDetailsRow["UnitPrice"]);
                                _objItemDetails.Qty = Convert.ToString(_objItemDetailsRow["Qty"]);
                                _objItemDetails.ProductName = Convert.ToString(_objItemDetailsRow["Product_Name"]);

                                _objItemDetailList.Add(_objItemDetails);
                            }
                            // The list is attached only when rows came back; otherwise the order
                            // keeps whatever the new object started with.
                            _objOrderHost._objItemDetail = _objItemDetailList;
                            _objItemDetailList = null;
                        }


                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_CustID", _objInput.CustomerID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        DataSet _tempDsCoupanList = new DataSet();
                        _tempDsCoupanList = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_tempDsCoupanList.Tables[0].Rows.Count > 0)
                        {
                            _objCoupanRedeemList = new List<CouponRedeemValue>();
                            foreach (DataRow _objRowCoupan in _tempDsCoupanList.Tables[0].Rows)
                            {
                                _objCoupanRedeem = new CouponRedeemValue();

                                _objCoupanRedeem.StoreID = Convert.ToString(_objRowCoupan["StoreID"]);
                                _objCoupanRedeem.OrderNo = Convert.ToString(_objRowCoupan["OrderNo"]);
                                _objCoupanRedeem.CustomerId = Convert.ToString(_objRowCoupan["CustomerID"]);
                                _objCoupanRedeem.CouponID = Convert.ToString(_objRowCoupan["CouponID"]);
                                _objCoupanRedeem.CouponValue = Convert.ToString(_objRowCoupan["CouponValue"]);
                                _objCoupanRedeem.CouponRedeemvalue = Convert.ToString(_objRowCoupan["CouponRedeemValue"]);
                                _objCoupanRedeem.Redeemdate = Convert.ToString(_objRowCoupan["RedeemDate"]);
                                _objCoupanRedeem.ValueFlag = Convert.ToString(_objRowCoupan["ValueFlag"]);

                                _objCoupanRedeem.AppKey = string.Empty;
                                _objCoupanRedeem.AuthKey = string.Empty;
                                _objCoupanRedeemList.Add(_objCoupanRedeem);
                            }
                            _objOrderHost._objCoupanList = _objCoupanRedeemList;
                            _objCoupanRedeemList = null;
                        }

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_CustID", _objInput.CustomerID));
                        _objListParam.Add(new MySqlParameter("_orderno", _objOrderHost.OrderNumber));
                        DataSet _tempDsPayment = new DataSet();
                        _tempDsPayment = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_tempDsPayment.Tables[0].Rows.Count > 0)
                        {
                            _objPaymentList = new List<ReturnPaymentDetails>();
                            foreach (DataRow _objRowPayment in _tempDsPayment.Tables[0].Rows)
                            {
                                _objPayment = new ReturnPaymentDetails();
                                _objPayment.PaymentDetailID = Convert.ToString(_objRowPayment["PaymentDetailID"]);
                                _objPayment.OrderNumber = Convert.ToString(_objRowPayment["OrderNumber"]);
                                _objPayment.Payment_Type = Convert.ToString(_objRowPayment["Payment_Type"]);
                                _objPayment.Amount = Convert.ToString(_objRowPayment["Amount"]);
                                _objPayment.Date = Convert.ToString(_objRowPayment["Date"]);
                                _objPaymentList.Add(_objPayment);
                            }
                            _objOrderHost._objPaymentList = _objPaymentList;
                            _objPaymentList = null;
                        }

                        // Delivery-person lookup by the order's DelivaryboyID; when several rows
                        // come back, the last one wins.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_deliveryBoyID", _objOrderHost.DelivaryboyID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _objDelivery in _ds.Tables[0].Rows)
                            {
                                _objDelBoyDetails = new DelivaryBoyclass();
                                _objDelBoyDetails.FirstName = Convert.ToString(_objDelivery["FirstName"]);
                                _objDelBoyDetails.LastName = Convert.ToString(_objDelivery["LastName"]);
                                _objDelBoyDetails.Address = Convert.ToString(_objDelivery["Address"]);
                                _objDelBoyDetails.State = Convert.ToString(_objDelivery["State"]);
                                _objDelBoyDetails.City = Convert.ToString(_objDelivery["City"]);
                                _objDelBoyDetails.Email = Convert.ToString(_objDelivery["Email_address"]);
                                _objDelBoyDetails.PhoneNo = Convert.ToString(_objDelivery["PhoneNo"]);
                                _objDelBoyDetails.Longititude = Convert.ToString(_objDelivery["Longititude"]);
                                _objDelBoyDetails.Latitude = Convert.ToString(_objDelivery["Latitude"]);
                                _objDelBoyDetails.DeliveryBoyID = _objOrderHost.DelivaryboyID;

                            }
                            _objOrderHost._objDelivaryBoyDetails = _objDelBoyDetails;
                        }


                        // Every order that action 1 returns is kept, whatever its status.
                        _oldRecordList.Add(_objOrderHost);
                    }
                }
                if (_oldRecordList.Count > 0)
                {
                    // Descending text sort on OrderID: "10", "9" and "11" come out as "9", "11",
                    // "10".
                    _oldRecordList = _oldRecordList.OrderByDescending(x => x.OrderID).ToList();
                    _objRes._objReturn = _oldRecordList;
                    _objRes.status = "Success";
                    _objRes.errorMessage = "OK";
                }
                else
                {
                    // With no orders, the status is "Failed" and _objReturn is left unassigned.
                    _objRes.status = "Failed";
                    _objRes.errorMessage = "Records Not Found !!.";
                }


                return _objRes;

            }
            catch (Exception ex)
            {
                // Logged with the customer id and AppKey; the reply carries a fixed message.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                _objRes.status = "Error";
                _objRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objRes;
            }

        }

        // devliverBoy volet Value
        public ReturnDelivaryBoyVoletAmount GetDelevaryBoyVoletDetail(ReturnDelivaryBoyVoletAmount _objInput)
        {
            // Lists a delivery person's wallet entries page by page. Option "PAID" reads paid rows
            // with action 3, first fetching the total through action 2 when the supplied
            // voletAmount is 0 or less. Any other option reads unpaid rows with action 1. Rows
            // with a zero tip are dropped from the list at the end.
            ReturnDelivaryBoyVoletAmount _objResponce = new ReturnDelivaryBoyVoletAmount();
            int _action = 1;
            int _isPaid = 0;
            string _totalAmount = "0";
            try
            {
                // The offset steps by 10: pageNO "0" gives 0 and "2" gives 20. Non-numeric text
                // throws inside the try and ends as an "Error" reply.
                int _pageNo = Convert.ToInt32(_objInput.pageNO) * 10;
                if (_objInput.option == "PAID")
                {
                    _isPaid = 1;
                    _action = 3;
                }

                // The && means voletAmount is parsed only when option is "PAID". A null amount
                // converts to 0 and so triggers the total lookup.
                if (_objInput.option == "PAID" && Convert.ToDecimal(_objInput.voletAmount) <= 0)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 2));
                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                    _objListParam.Add(new MySqlParameter("_delboyid", _objInput.delBoyID));
                    _objListParam.Add(new MySqlParameter("_isPaid", _isPaid));
                    _objListParam.Add(new MySqlParameter("_ofsetValue", _pageNo));
                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("SP_App_DeliveryBoy_Volet_Detail", _objListParam.ToArray());
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // The total is taken as text from the first row's totalamount column.
                        _totalAmount = Convert.ToString(_ds.Tables[0].Rows[0]["totalamount"]);
                    }
                    _ds.Dispose();
                }

                // Main listing with action 1 or 3 and the matching _isPaid flag.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", _action));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("_delboyid", _objInput.delBoyID));
                _objListParam.Add(new MySqlParameter("_isPaid", _isPaid));
                _objListParam.Add(new MySqlParameter("_ofsetValue", _pageNo));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_DeliveryBoy_Volet_Detail", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    DevliveryBoyVoletDetail _objDataList = new DevliveryBoyVoletDetail();
                    List<DevliveryBoyVoletDetail> _objTempList = new List<DevliveryBoyVoletDetail>();
                    double _lastTotalAmount = 0;
                    // Only an exact "UNPAID" sums the rows. Any other option, "PAID" and unknown
                    // values alike, goes to the else branch, whose amount is _totalAmount: either
                    // the fetched total or "0".
                    if (_objInput.option == "UNPAID")
                    {
                        foreach (DataRow _objRow in _ds.Tables[0].Rows)
                        {
                            _objDataList = new DevliveryBoyVoletDetail();
                            _objDataList.orderNo = Convert.ToString(_objRow["OrderNo"]);
                            _objDataList.del_Charge_Amount = Convert.ToString(_objRow["Del_Charge_Amount"]);
                            _objDataList.Tip_Amount = Convert.ToString(_objRow["Tip_Amount"]);
                            _objDataList.Total_Amount = Convert.ToString(_objRow["Total_Amount"]);
                            // Running sum over every row on this page, taken before the zero-tip
                            // filter: totals of 5 (tip 0) and 8 (tip 2) give voletAmount "13",
                            // while only the second row is listed.
                            _lastTotalAmount = _lastTotalAmount + Convert.ToDouble(_objDataList.Total_Amount);
                            _objDataList.EntryDate = Convert.ToString(_objRow["EntryDate"]);
                            _objDataList.isPaid = Convert.ToString(_objRow["IsPaid"]);
                            _objDataList.paidDate = Convert.ToString(_objRow["PaidDate"]);
                            _objDataList.customerID = Convert.ToString(_objRow["CustomerID"]);
                            // NULL dates arrive as empty strings; only non-empty ones are
                            // reformatted as MM/dd/yyyy.
                            if (_objDataList.EntryDate != string.Empty && _objDataList.EntryDate != null)
                            {
                                _objDataList.EntryDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objDataList.EntryDate));
                            }
                            else
                            {
                                _objDataList.EntryDate = string.Empty;
                            }
                            if (_objDataList.paidDate != string.Empty && _objDataList.paidDate != null)
                            {
                                _objDataList.paidDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objDataList.paidDate));
                            }
                            else
                            {
                                _objDataList.paidDate = string.Empty;
                            }
                            _objTempList.Add(_objDataList);
                        }
                        if (_objTempList.Count > 0)
                        {
                            _objResponce.status = "Success";
                            _objResponce.errorMessage = "OK";
                            // Convert.ToString of a double prints a sum of 13.5 as "13.5", not
                            // with two decimals.
                            _objResponce.voletAmount = Convert.ToString(_lastTotalAmount);
                            _objResponce.storeID = string.Empty;
                            _objResponce.delBoyID = string.Empty;
                            _objResponce.AppKey = string.Empty;
                            _objResponce.AuthKey = string.Empty;
                            _objResponce.option = string.Empty;
                            _objResponce._objDataList = _objTempList;
                        }
                        else
                        {
                            _objResponce.status = "Failed";
                            _objResponce.errorMessage = "OK";
                            _objResponce.voletAmount = Convert.ToString(_lastTotalAmount);
                            _objResponce.storeID = string.Empty;
                            _objResponce.delBoyID = string.Empty;
                            _objResponce.AppKey = string.Empty;
                            _objResponce.AuthKey = string.Empty;
                            _objResponce.option = string.Empty;
                            _objResponce._objDataList = new List<DevliveryBoyVoletDetail>();
                        }
                    }
                    else
                    {
                        foreach (DataRow _objRow in _ds.Tables[0].Rows)
                        {
                            _objDataList = new DevliveryBoyVoletDetail();
                            _objDataList.orderNo = Convert.ToString(_objRow["OrderNo"]);
                            _objDataList.del_Charge_Amount = Convert.ToString(_objRow["Del_Charge_Amount"]);
                            _objDataList.Tip_Amount = Convert.ToString(_objRow["Tip_Amount"]);
                            _objDataList.Total_Amount = Convert.ToString(_objRow["Total_Amount"]);
                            _objDataList.EntryDate = Convert.ToString(_objRow["EntryDate"]);
                            _objDataList.isPaid = Convert.ToString(_objRow["IsPaid"]);
                            _objDataList.paidDate = Convert.ToString(_objRow["PaidDate"]);
                            _objDataList.customerID = Convert.ToString(_objRow["CustomerID"]);
                            if (_objDataList.EntryDate != string.Empty && _objDataList.EntryDate != null)
                            {
                                _objDataList.EntryDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objDataList.EntryDate));
                            }
                            else
                            {
                                _objDataList.EntryDate = string.Empty;
                            }
                            if (_objDataList.paidDate != string.Empty && _objDataList.paidDate != null)
                            {
                                _objDataList.paidDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objDataList.paidDate));
                            }
                            else
                            {
                                _objDataList.paidDate = string.Empty;
                            }
                            _objTempList.Add(_objDataList);
                        }
                        if (_objTempList.Count > 0)
                        {
                            _objResponce.status = "Success";
                            _objResponce.errorMessage = "OK";
                            // For paid listings, the amount is the fetched total or "0", not a sum
                            // of this page's rows.
                            _objResponce.voletAmount = _totalAmount;
                            _objResponce.storeID = string.Empty;
                            _objResponce.delBoyID = string.Empty;
                            _objResponce.AppKey = string.Empty;
                            _objResponce.AuthKey = string.Empty;
                            _objResponce.option = string.Empty;
                            _objResponce._objDataList = _objTempList;
                        }
                        else
                        {
                            _objResponce.status = "Failed";
                            _objResponce.errorMessage = "OK";
                            _objResponce.voletAmount = _totalAmount;
                            _objResponce.storeID = string.Empty;
                            _objResponce.delBoyID = string.Empty;
                            _objResponce.AppKey = string.Empty;
                            _objResponce.AuthKey = string.Empty;
                            _objResponce.option = string.Empty;
                            _objResponce._objDataList = new List<DevliveryBoyVoletDetail>();
                        }
                    }
                }
                else
                {
                    // With no rows, voletAmount is the fixed text "0.00" and the status is
                    // "Failed".
                    _objResponce.voletAmount = "0.00";
                    _objResponce.storeID = string.Empty;
                    _objResponce.delBoyID = string.Empty;
                    _objResponce.storeID = string.Empty;
                    _objResponce.delBoyID = string.Empty;
                    _objResponce.AppKey = string.Empty;
                    _objResponce.AuthKey = string.Empty;
                    _objResponce.option = string.Empty;
                    _objResponce.status = "Failed";
                    _objResponce.errorMessage = "OK";
                }
                // Drops entries whose Tip_Amount is numerically 0, so both "0.00" and "0" are
                // removed. A tip that does not parse as a number throws and ends in the catch.
                _objResponce._objDataList = _objResponce._objDataList.Where(x => (Convert.ToDecimal(x.Tip_Amount) != 0)).ToList();

                return _objResponce;


            }

            catch (Exception ex)
            {

                // The error log uses the session's UserId, together with a fixed label and source.
                string _createby = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string _storeID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("CountAdminDashboarData ", "CountAdminDashboarData", ex.Message.ToString(), _createby, "0", "Admin Panel Side");

                _objResponce.status = "Error";
                _objResponce.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objResponce;
            }
        }

        /// <summary>
        /// Runs one non-query statement on its own connection, which the using blocks close, and
        /// returns the affected row count.
        /// </summary>
        private int ExecuteQuery(string query, params MySqlParameter[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(_ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (MySqlParameter parameter in parameters)
                {
                    // A parameter whose value is null is sent as an empty string; the change is
                    // made on the caller's parameter object itself.
                    if (parameter.Value == null)
                        parameter.Value = string.Empty;
                    cmd.Parameters.Add(parameter);
                }
                // The connection opens only after all parameters are attached.
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Fills a new DataSet from one query on its own connection, using the same null-to-empty
        /// rule for parameter values. The connection is never opened here; DbDataAdapter.Fill opens
        /// it and closes it again around the read.
        /// </summary>
        private DataSet QueryDataSet(string query, params MySqlParameter[] parameters)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(_ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (MySqlParameter parameter in parameters)
                {
                    if (parameter.Value == null)
                        parameter.Value = string.Empty;
                    cmd.Parameters.Add(parameter);
                }
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
            }
            // Returned after the using blocks have disposed the command and connection; the
            // DataSet keeps its rows in memory.
            return ds;
        }

    }
}
