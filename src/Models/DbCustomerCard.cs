/*
 * Handles a customer app's saved cards and page-view logs, and records order payments, all against
 * MySQL. The card and log methods first check the app and auth keys through Customer. They then
 * run one statement and report the outcome in a Response wrapper holding a status, a message and a
 * list. The payment methods write payment, completion, notification and history records through
 * stored procedures. They then read the store's device token and notification flag and push an
 * Android or iOS alert. PaymentCard and CashPayment do their writes inside one transaction on a
 * connection they open themselves, while the other methods go through shared helper calls.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SMS = Allarel.SMSHelper.SMS;


namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
        /// <summary>
        /// Holds the DataSet for GetCustomerCard, SaveTransctionDetail and GetPamentTranID; each of
        /// them replaces it, so its contents belong to whichever of those calls ran last on this
        /// instance.
        /// </summary>
        DataSet _ds;

        /// <summary>
        /// Builds a new Customer on every call and returns its result as is; every caller here
        /// treats a value above zero as accepted keys and zero or less as rejected.
        /// </summary>
        public int CheckAuthontication(string AppKey, string AuthKey)
        {
            int IsAuthenticated = new Customer().CheckAuthontication(AppKey, AuthKey);
            return IsAuthenticated;
        }


        /// <summary>
        /// Records one page view for a store, customer, category, brand and product when the keys
        /// are accepted; the response lists stay empty in every branch, so only status and message
        /// carry the outcome.
        /// </summary>
        public Response<AppLogDetail> SaveAppLogdetail(AppLogDetail _objin)
        {
            Response<AppLogDetail> _objResult = new Response<AppLogDetail>();
            int _appID = this.CheckAuthontication(_objin.AppKey, _objin.AuthKey);
            string _query = string.Empty;
            if (_appID > 0)
            {
                // Each ID passes through Convert.ToInt32 before it is joined into the SQL text, so
                // only numbers end up in the statement, while Page goes in as the @page parameter.
                // ReviewDate is today's local date written as yyyy-MM-dd with no time part.
                _query = "insert into tbl_app_log_details (StoreID,CustomerID,Page,CategoryID,BrandID,ProductID,ReviewDate) values (" + Convert.ToInt32(_objin.StoreID) + "," + Convert.ToInt32(_objin.CustomerID) + ",@page," + Convert.ToInt32(_objin.CategoryID) + "," + Convert.ToInt32(_objin.BrandID) + "," + Convert.ToInt32(_objin.ProductID) + ",'" + String.Format("{0:yyyy-MM-dd}", DateTime.Now.Date) + "')";

                int _id = MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(CommonMethods._ConStr, _query,
                    new MySqlParameter("@page", _objin.Page ?? string.Empty));
                // Success requires exactly one affected row; any other count leaves the response
                // as freshly constructed, with no status, message or list set.
                if (_id == 1)
                {
                    _objResult.status = "Success";
                    _objResult.errorMessage = "App Log Detail Saved Successfully";
                    _objResult._objReturn = new List<AppLogDetail>();
                }
            }
            else
            {
                // Rejected keys produce the same message as missing input, so a caller cannot tell
                // the two cases apart from the response.
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass The Required Parametrs";
                _objResult._objReturn = new List<AppLogDetail>();
            }
            return _objResult;
        }


        /// <summary>
        /// Inserts one card row for a customer; a null card number, expiry or type is replaced by
        /// an empty string, so it is stored as empty text rather than as NULL.
        /// </summary>
        public Response<CardType> SaveCustomerCard(CardType _objin)
        {
            Response<CardType> _objResult = new Response<CardType>();
            int _appID = this.CheckAuthontication(_objin.AppKey, _objin.AuthKey);
            string _query = string.Empty;
            if (_appID > 0)
            {
                _query = "insert into tbl_customer_card_detail (CustomerID,CardNo,Expiry_Date,Card_Type) values (" + Convert.ToInt32(_objin.CustomerID) + ",@cardNo,@expiryDate,@cardType)";

                int _id = MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(CommonMethods._ConStr, _query,
                    new MySqlParameter("@cardNo", _objin.CardNo ?? string.Empty),
                    new MySqlParameter("@expiryDate", _objin.ExpiryDate ?? string.Empty),
                    new MySqlParameter("@cardType", _objin.Cardtype ?? string.Empty));
                if (_id == 1)
                {
                    _objResult.status = "Success";
                    _objResult.errorMessage = "Card Detailed Saved Successfully";
                    _objResult._objReturn = new List<CardType>();
                }
            }
            else
            {
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass The Required Parametrs";
                _objResult._objReturn = new List<CardType>();
            }
            return _objResult;
        }
        /// <summary>
        /// Overwrites the number, expiry and type of the row whose CardID matches; CardID is
        /// converted to an integer before it is joined into the SQL.
        /// </summary>
        public Response<CardType> UpdateCustomerCard(CardType _objin)
        {
            Response<CardType> _objResult = new Response<CardType>();
            int _appID = this.CheckAuthontication(_objin.AppKey, _objin.AuthKey);
            string _query = string.Empty;
            if (_appID > 0)
            {

                _query = "update tbl_customer_card_detail set CardNo=@cardNo,Expiry_Date=@expiryDate,Card_Type=@cardType  where CardID=" + Convert.ToInt32(_objin.CardID) + "";

                int _id = MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(CommonMethods._ConStr, _query,
                    new MySqlParameter("@cardNo", _objin.CardNo ?? string.Empty),
                    new MySqlParameter("@expiryDate", _objin.ExpiryDate ?? string.Empty),
                    new MySqlParameter("@cardType", _objin.Cardtype ?? string.Empty));
                // Unlike SaveCustomerCard, a count other than one, such as zero rows for an
                // unknown CardID, yields an explicit Failed response with the generic message.
                if (_id == 1)
                {
                    _objResult.status = "Success";
                    _objResult.errorMessage = "Card Detailed Updated Successfully";
                    _objResult._objReturn = new List<CardType>();
                }
                else
                {
                    _objResult.status = "Failed";
                    _objResult.errorMessage = "Please Pass The Required Parametrs";
                    _objResult._objReturn = new List<CardType>();
                }

            }
            else
            {
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass The Required Parametrs";
                _objResult._objReturn = new List<CardType>();
            }
            return _objResult;
        }

        /// <summary>
        /// Deletes a card by CardID through the shared helper; an empty CardID skips the delete and
        /// returns the default response, as does a delete that affects no rows.
        /// </summary>
        public Response<CardType> RemoveCustomerCard(CardType _objin)
        {
            Response<CardType> _objResult = new Response<CardType>();
            int _appID = this.CheckAuthontication(_objin.AppKey, _objin.AuthKey);
            string _query = string.Empty;
            if (_appID > 0)
            {

                // A null CardID passes this check, and Convert.ToInt32 then turns it into 0, so
                // the delete targets CardID 0.
                if (_objin.CardID != string.Empty)
                {
                    _query = "delete from tbl_customer_card_detail where CardID=" + Convert.ToInt32(_objin.CardID) + "";
                    int _id = _objMysqlhelper.ExecuteNonQuery_IUD(_query);
                    if (_id == 1)
                    {
                        _objResult.status = "Success";
                        _objResult.errorMessage = "Card detailed is Remove Successfully";
                        _objResult._objReturn = new List<CardType>();
                    }
                }
            }
            else
            {
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass The Required Parametrs";
                _objResult._objReturn = new List<CardType>();
            }
            return _objResult;
        }



        /// <summary>
        /// Returns all of a customer's cards, mapping CardID, CardNo, Card_Type and Expiry_Date
        /// from each row into a CardType with string values.
        /// </summary>
        public Response<CardType> GetCustomerCard(CardType _objin)
        {
            Response<CardType> _objResult = new Response<CardType>();
            CardType _objReturn = new CardType();
            List<CardType> lst = new List<CardType>();
            int _appID = this.CheckAuthontication(_objin.AppKey, _objin.AuthKey);
            string _query = string.Empty;
            if (_appID > 0)
            {
                // Uses select *, but only the four named columns are read; a NULL column becomes
                // an empty string through Convert.ToString.
                _query = "select * from tbl_customer_card_detail where CustomerID=" + Convert.ToInt32(_objin.CustomerID) + "";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_query);
                // This reads Tables[0] without a check, so the helper must return a DataSet with
                // at least one table, even when no rows match.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objReturn.CardID = Convert.ToString(_dr["CardID"]);
                        _objReturn.CardNo = Convert.ToString(_dr["CardNo"]);
                        _objReturn.Cardtype = Convert.ToString(_dr["Card_Type"]);
                        _objReturn.ExpiryDate = Convert.ToString(_dr["Expiry_Date"]);
                        lst.Add(_objReturn);
                        // A new CardType after each Add keeps the list entries separate; reusing
                        // one object would leave every entry showing the last row's values.
                        _objReturn = new CardType();
                    }
                    _objResult.status = "Success";
                    _objResult.errorMessage = "OK";
                    _objResult._objReturn = lst;
                }
                else
                {
                    // No cards is still a Success with an empty list, so callers tell it apart
                    // from found cards only by the message.
                    _objResult.status = "Success";
                    _objResult.errorMessage = "There is no Card Detail available";
                    _objResult._objReturn = lst;
                }
            }
            else
            {
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass The Required Parametrs";
                _objResult._objReturn = new List<CardType>();
            }
            return _objResult;
        }

        /// <summary>
        /// Sends one order's delivery charge and tip to a stored procedure with action 1, and
        /// returns nothing, so callers get no sign of whether the save worked.
        /// </summary>
        public void SaveDleChargeandTipAmountDetail(paymentcard _objInput)
        {
            try
            {
                // A fresh list is made here so that parameters from earlier calls on this instance
                // are not passed along.
                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("_action", 1));
                // This overload sets only the parameter's type, so _dlboyID and, below, _isPaid go
                // to the procedure with no assigned value.
                _objListParam.Add(new MySqlParameter("_dlboyID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("_orderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("_del_Charge_Amount", _objInput.delchargeAmount));
                _objListParam.Add(new MySqlParameter("_tip_Amount", _objInput.tipAmount));
                // The total is the sum of both amounts as doubles; for example, a charge of 2.50
                // and a tip of 1.25 give 3.75.
                _objListParam.Add(new MySqlParameter("_total_Amount", Convert.ToDouble(_objInput.delchargeAmount) + Convert.ToDouble(_objInput.tipAmount)));
                _objListParam.Add(new MySqlParameter("_isPaid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_entrydate", DateTime.Now));

                // The integer result is kept in a local only; nothing is returned or checked.
                int _result = _objMysqlhelper.SP_Responce_return("SP_App_SaveDeliveryChargeTipAmountDetails", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                // The error path reads user and store IDs from the current web session; only the
                // user ID reaches the log, and the store slot gets "0".
                string user_id = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

                CommonMethods.ErrorLogEntryPanel("GetAdminProductData ", "GetAdminProductData", ex.Message.ToString(), user_id, "0", "Admin Panel Side");

            }
            finally
            {

            }
        }

        /// <summary>
        /// Completes a card-paid order in a fixed order: transaction record, payment row,
        /// completion flag, order notification, device alert to the store admin, then a history
        /// entry. It returns 1 when every step finishes and 0 on any exception. Each step is a
        /// separate helper call with no transaction, so a failure partway through leaves the
        /// earlier rows in place.
        /// </summary>
        public int SaveTransctionDetail(paymentcard _objInput)
        {
            SaveOrder _objsaveOrder = new SaveOrder();
            try
            {
                // Each procedure gets its own new list because the parameter names differ from one
                // procedure to the next.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_OrderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("_ResponseID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_ResponseText", _objInput.responsetext));
                _objListParam.Add(new MySqlParameter("_AuthCode", _objInput.authcode));
                _objListParam.Add(new MySqlParameter("_TransactonID", _objInput.transactionid));
                // The type is fixed at CARD and, below, Transaction_type at SALES, whatever the
                // input says.
                _objListParam.Add(new MySqlParameter("_Type", "CARD"));
                _objListParam.Add(new MySqlParameter("_ResponseCode", _objInput.response_code));
                _objListParam.Add(new MySqlParameter("_CvvResponse", _objInput.cvvresponse));
                _objListParam.Add(new MySqlParameter("_AvsResponse", _objInput.avsresponse));
                _objListParam.Add(new MySqlParameter("Transaction_type", "SALES"));
                _objMysqlhelper.SP_Responce_return("SP_App_SaveTransctionDetails", _objListParam.ToArray());

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_Payment_Type", "CARD"));
                _objListParam.Add(new MySqlParameter("_OrderNumber", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("_Amount", _objInput.Amount));
                _objMysqlhelper.SP_Responce_return("SP_App_SavePayment_Details", _objListParam.ToArray());

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_ORDERNO", _objInput.OrderNo));
                // The card path passes _IsComplete as 1, while both cash paths pass 0; the process
                // status is Pending in both.
                _objListParam.Add(new MySqlParameter("_IsComplete", 1));
                _objListParam.Add(new MySqlParameter("_tipAmount", _objInput.tipAmount));
                _objListParam.Add(new MySqlParameter("_amount", _objInput.Amount));
                _objListParam.Add(new MySqlParameter("_PaymentType", "CARD"));
                _objListParam.Add(new MySqlParameter("_processStatus", "Pending"));
                _objMysqlhelper.SP_Responce_return("SP_App_IsPaymentCompleted", _objListParam.ToArray());

                // Queues the order notification with flag "1" for the store before the device
                // lookup and push.
                int IsSave = _objsaveOrder.SaveOrderNotification(_objInput.OrderNo, "1", _objInput.storeID);

                string _DeviceKey = string.Empty;
                string TokenID = string.Empty;
                string IsNotificationAllowed = string.Empty;
                // Starts from the store's STOREADMIN user and left-joins the login and settings
                // rows. A store with no login or settings row still returns a row, with DBNull
                // there, which Convert.ToString turns into empty strings.
                string _que = "Select um.DeviceType,ml.DeivceTokenID,ss.IsNotificationAllowed from tbl_user_master as um " +
                    " left Join tbl_mrch_login_details as ml on um.StoreID=ml.StoreID" +
                    " left join tbl_store_setting_details as ss on um.StoreID=ss.StoreID" +
                    " where um.StoreID=@storeID and um.UserType='STOREADMIN';";
                _ds = new DataSet();
                _ds = MySql.Data.MySqlClient.MySqlHelper.ExecuteDataset(CommonMethods._ConStr, _que,
                    new MySqlParameter("@storeID", _objInput.storeID));
                // Only the first returned row is used, so when several login rows match, whichever
                // comes first decides the token and device type.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    TokenID = Convert.ToString(_ds.Tables[0].Rows[0]["DeivceTokenID"]);
                    _DeviceKey = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                    IsNotificationAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsNotificationAllowed"]);
                }

                // A push goes out only when the flag reads exactly "1"; a missing settings row
                // gives an empty string, so no alert is sent.
                if (IsNotificationAllowed == "1")
                {
                    MsgDetail _objMsgDetail = new MsgDetail();
                    // Any device type other than ANDROID, including an empty one, takes the iOS
                    // path. The Android message sets IsNewOrder to "1", and the iOS one sets Type
                    // to NEWORDER instead.
                    if (_DeviceKey == "ANDROID")
                    {
                        _objMsgDetail.Title = "New Order Has Arrived !!";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        _objMsgDetail.IsNewOrder = "1";

                        string jsonResult = CommonMethods.SendNotification(_objMsgDetail);

                    }
                    else
                    {

                        _objMsgDetail.Title = "You Have Received New Order.";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        _objMsgDetail.Type = "NEWORDER";

                        CommonMethods.IosSendNotificationMerchantApp(_objMsgDetail);
                    }
                }
               // The history entry is written last, with delivery person "0", an empty reason, and
               // Pending status.
               _objsaveOrder.SaveOrderDetailsForHistory(_objInput.OrderNo, _objInput.storeID, "0", string.Empty, "Pending", "New Order Arrived And Payment Done By card.");
                return 1;
            }
            catch (Exception ex)
            {
                // Every exception, including one from the notification calls, maps to 0 without
                // being logged, and the steps already done stay done.
                return 0;
            }

        }



        /// <summary>
        /// Returns the TransactonID from the first row of the procedure result, or an empty string
        /// when no row comes back.
        /// </summary>
        public string GetPamentTranID(string _ordrNo)
        {
            string tranID = string.Empty;
            // This adds to the existing _objListParam rather than making a new list, so whatever
            // that list already holds is passed along with _OrderNo.
            _objListParam.Add(new MySqlParameter("_OrderNo", _ordrNo));
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Payment_GetTransID", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                tranID = Convert.ToString(_ds.Tables[0].Rows[0]["TransactonID"]);
            }
            return tranID;
        }


        /// <summary>
        /// Records a cash-type payment for an order inside one transaction: payment row, incomplete
        /// payment flag, Pending notification, device lookup and push, then a history entry. After
        /// the commit it calls SendmailtoStoreOrderDetail and returns Success. Any exception rolls
        /// back and returns Failed with a generic message.
        /// </summary>
        public paymentcard PaymentCard(paymentcard _objInput)
        {
            string _cs = CommonMethods._ConStr;

            MySqlConnection myConnection;
            MySqlDataAdapter sda;
            MySqlCommand cmd;
            DataSet ds;
            paymentcard _objReturn = new paymentcard();

            SaveOrder _objSaveOrder_Notification = new SaveOrder();


            // The connection is opened and the transaction begun before the try, so a failure at
            // either point throws to the caller instead of producing a Failed result.
            myConnection = new MySql.Data.MySqlClient.MySqlConnection(_cs);
            myConnection.Open();
            MySqlTransaction objTrans = null;
            objTrans = myConnection.BeginTransaction();

            try
            {


                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_SavePayment_Details", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                // Although the method is named for cards, it records the payment type as CASH,
                // both here and in the completion call below.
                cmd.Parameters.AddWithValue("_Payment_Type", "CASH");
                cmd.Parameters.AddWithValue("_OrderNumber", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("_Amount", _objInput.Amount);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_IsPaymentCompleted", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_ORDERNO", _objInput.OrderNo);
                // _IsComplete is 0, so this path marks the payment as not yet collected.
                cmd.Parameters.AddWithValue("_IsComplete", 0);
                cmd.Parameters.AddWithValue("_tipAmount", _objInput.tipAmount);
                cmd.Parameters.AddWithValue("_amount", _objInput.Amount);
                cmd.Parameters.AddWithValue("_PaymentType", "CASH");
                cmd.Parameters.AddWithValue("_processStatus", "Pending");
                cmd.ExecuteNonQuery();
                cmd.Dispose();


                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_SaveOrder_Notification", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_ACTION", 1);
                cmd.Parameters.AddWithValue("_ORDERNO", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");
                cmd.Parameters.AddWithValue("_STOREID", _objInput.storeID);

                cmd.ExecuteNonQuery();


                string TokenID = string.Empty;
                string _DeviceKey = string.Empty;
                string IsNotificationAllowed = string.Empty;


                DataSet _ds1 = new DataSet();
                // StrQuery._query13 builds the lookup text from the store ID; the code then reads
                // the DeivceTokenID, DeviceType and IsNotificationAllowed columns from its first
                // table.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(StrQuery._query13(_objInput.storeID), myConnection);
                sda = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                sda.Fill(_ds1);
                if (_ds1.Tables[0].Rows.Count > 0)
                {
                    TokenID = Convert.ToString(_ds1.Tables[0].Rows[0]["DeivceTokenID"]);
                    _DeviceKey = Convert.ToString(_ds1.Tables[0].Rows[0]["DeviceType"]);
                    IsNotificationAllowed = Convert.ToString(_ds1.Tables[0].Rows[0]["IsNotificationAllowed"]);
                }

                // The alert is pushed while the transaction is still open, so a later failure
                // rolls back the rows but cannot recall a notification already sent.
                if (IsNotificationAllowed == "1")
                {
                    MsgDetail _objMsgDetail = new MsgDetail();
                    // The Android message here sets no IsNewOrder, unlike the one in
                    // SaveTransctionDetail; a non-Android device gets Type NEWORDER.
                    if (_DeviceKey == "ANDROID")
                    {
                        _objMsgDetail.Title = "New Order Has Been Arrived !!";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        string jsonResult = CommonMethods.SendNotification(_objMsgDetail);
                    }
                    else
                    {

                        _objMsgDetail.Title = "You Have Received New Order.";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        _objMsgDetail.Type = "NEWORDER";

                        CommonMethods.IosSendNotificationMerchantApp(_objMsgDetail);

                    }

                }


                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_Add_Order_History_Details", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@_action", "1");
                cmd.Parameters.AddWithValue("@_orderNo", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("@_dlboyID", 0);
                cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                cmd.Parameters.AddWithValue("@_processStatus", "Pending");
                cmd.Parameters.AddWithValue("@_storeID", _objInput.storeID);
                cmd.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Will Be Done In Cash.");

                cmd.ExecuteNonQuery();

                // Commit comes before the mail call, so the mail only follows persisted writes.
                // The connection is closed here and again in finally, which MySqlConnection
                // allows.
                objTrans.Commit();
                myConnection.Close();
                _objReturn.Status = "Success";
                _objReturn.errorMessage = "OK";
               SendmailtoStoreOrderDetail(_objInput.OrderNo, _objInput.storeID);

                return _objReturn;

            }

            catch (Exception ex)
            {

                // Rollback undoes only the uncommitted procedure writes made on this connection.
                objTrans.Rollback();
                _objReturn.Status = "Failed";
                _objReturn.errorMessage = "Something went wrong !!";
                return _objReturn;


            }
            finally
            {

                myConnection.Close();

            }
        }


        /// <summary>
        /// Records a cash payment like PaymentCard, adding a pass over the order's lines and an SMS
        /// alert. Lines not flagged as virtual each go through SP_App_CustomerCancelledOrder with
        /// action 4. After the commit, an SMS is sent only in the LIVE environment, and its errors
        /// are logged without changing the Success result. The store mail is sent after the
        /// finally, so only on the success path.
        /// </summary>
        public paymentcard CashPayment(paymentcard _objInput)
        {
            string _cs = CommonMethods._ConStr;

            MySqlConnection myConnection;
            MySqlDataAdapter sda;
            MySqlCommand cmd;
            DataSet ds;
            paymentcard _objReturn = new paymentcard();

            SaveOrder _objSaveOrder_Notification = new SaveOrder();


            myConnection = new MySql.Data.MySqlClient.MySqlConnection(_cs);
            myConnection.Open();
            MySqlTransaction objTrans = null;
            objTrans = myConnection.BeginTransaction();

            try
            {


                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_SavePayment_Details", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_Payment_Type", "CASH");
                cmd.Parameters.AddWithValue("_OrderNumber", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("_Amount", _objInput.Amount);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_IsPaymentCompleted", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_ORDERNO", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("_IsComplete", 0);
                cmd.Parameters.AddWithValue("_tipAmount", _objInput.tipAmount);
                cmd.Parameters.AddWithValue("_amount", _objInput.Amount);
                cmd.Parameters.AddWithValue("_PaymentType", "CASH");
                cmd.Parameters.AddWithValue("_processStatus", "Pending");
                cmd.ExecuteNonQuery();
                cmd.Dispose();


                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_SaveOrder_Notification", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_ACTION", 1);
                cmd.Parameters.AddWithValue("_ORDERNO", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");
                cmd.Parameters.AddWithValue("_STOREID", _objInput.storeID);

                cmd.ExecuteNonQuery();


                DataSet _dskey = new DataSet();
                 // StrQuery._query16 builds the line query from the order number; each row
                 // supplies IsVirtual, Qty and UpcCode.
                 cmd =  new MySql.Data.MySqlClient.MySqlCommand(StrQuery._query16(_objInput.OrderNo), myConnection);
                sda = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                sda.Fill(_dskey);
                // _ioscm lives outside the loop and is only overwritten by non-empty values, so a
                // line with an empty IsVirtual inherits the previous line's value. For example,
                // rows with "1" and then "" are both treated as virtual and skipped.
                string _ioscm = "0";
                if (_dskey.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dskey.Tables[0].Rows)
                    {
                        // Convert.ToString turns DBNull into an empty string rather than null, so
                        // the empty-string test decides whether the value is taken.
                        if (Convert.ToString(_dr["IsVirtual"]) != null && Convert.ToString(_dr["IsVirtual"]) != string.Empty)
                        {
                            _ioscm = Convert.ToString(_dr["IsVirtual"]);
                        }

                        if (_ioscm != "1")
                        {
                            // Each non-virtual line gets its own call with status Cancelled, its
                            // quantity and UPC code, and delivery person 0, all inside the open
                            // transaction.
                            cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_CustomerCancelledOrder", myConnection);
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("_action", 4);
                            cmd.Parameters.AddWithValue("processstatus", "Cancelled");
                            cmd.Parameters.AddWithValue("orderno", _objInput.OrderNo);
                            cmd.Parameters.AddWithValue("storeid", _objInput.storeID);
                            cmd.Parameters.AddWithValue("itemqty", Convert.ToString(_dr["Qty"]));
                            cmd.Parameters.AddWithValue("upccode", Convert.ToString(_dr["UpcCode"]));
                            cmd.Parameters.AddWithValue("delboyid", 0);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }

                    }
                }

                string _DeviceKey = string.Empty;
                string TokenID = string.Empty;
                string IsNotificationAllowed = string.Empty;
                // The two statements fill two tables: Tables[0] holds the login token and device
                // type, and Tables[1] holds the notification flag.
                string _varSTQry = "SELECT DeivceTokenID, DeviceType  from tbl_mrch_login_details " +
                    "where storeid = @storeID;";
                _varSTQry = _varSTQry + "select IsNotificationAllowed  from tbl_store_setting_details " +
                    " where storeid = @storeID;";

                DataSet _ds1 = new DataSet();
                cmd = new MySql.Data.MySqlClient.MySqlCommand(_varSTQry, myConnection);
                cmd.Parameters.AddWithValue("@storeID", _objInput.storeID);
                sda = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                sda.Fill(_ds1);
                if (_ds1.Tables[0].Rows.Count > 0)
                {

                    TokenID = Convert.ToString(_ds1.Tables[0].Rows[0]["DeivceTokenID"]);
                    _DeviceKey = Convert.ToString(_ds1.Tables[0].Rows[0]["DeviceType"]);
                    // The flag is read only when a login row exists, so a store with settings but
                    // no login row gets no push.
                    if (_ds1.Tables[1].Rows.Count > 0)
                    {
                        IsNotificationAllowed = Convert.ToString(_ds1.Tables[1].Rows[0]["IsNotificationAllowed"]);
                    }
                }

                // Same rule as the other paths: only a flag of exactly "1" sends an alert, and
                // anything other than ANDROID goes to iOS.
                if (IsNotificationAllowed == "1")
                {
                    MsgDetail _objMsgDetail = new MsgDetail();
                    if (_DeviceKey == "ANDROID")
                    {
                        _objMsgDetail.Title = "New Order Has Been Arrived !!";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        string jsonResult = CommonMethods.SendNotification(_objMsgDetail);
                    }
                    else
                    {

                        _objMsgDetail.Title = "You Have Received New Order.";
                        _objMsgDetail.TokenID = TokenID;
                        _objMsgDetail.OrderNo = _objInput.OrderNo;
                        _objMsgDetail.Message = "You Have Received New Order.";
                        _objMsgDetail.AcceptOrderMessage = "You Have Received New Order.";
                        _objMsgDetail.Type = "NEWORDER";

                        CommonMethods.IosSendNotificationMerchantApp(_objMsgDetail);

                    }

                }


                // The history entry is the last write before the commit; its description text says
                // the payment will be made in cash.
                cmd = new MySql.Data.MySqlClient.MySqlCommand("SP_App_Add_Order_History_Details", myConnection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@_action", "1");
                cmd.Parameters.AddWithValue("@_orderNo", _objInput.OrderNo);
                cmd.Parameters.AddWithValue("@_dlboyID", 0);
                cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                cmd.Parameters.AddWithValue("@_processStatus", "Pending");
                cmd.Parameters.AddWithValue("@_storeID", _objInput.storeID);
                cmd.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Will Be Done In Cash.");

                cmd.ExecuteNonQuery();


                // After this commit, the order rows stay even if the SMS step below fails.
                objTrans.Commit();
                myConnection.Close();
                _objReturn.Status = "Success";
                _objReturn.errorMessage = "OK";
                try
                {
                    string _envoirment = string.Empty;
                    string _varSetting = "SELECT * FROM tbl_app_master_setting;";
                    DataTable _dssetting = new DataTable();
                     // The connection is already closed by this point; DbDataAdapter.Fill opens a
                     // closed connection for the query and closes it again, and the command
                     // carries no transaction.
                     cmd =  new MySql.Data.MySqlClient.MySqlCommand(_varSetting, myConnection);
                    sda = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                    sda.Fill(_dssetting);
                    if (_dssetting.Rows.Count > 0)
                    {
                        _envoirment = Convert.ToString(_dssetting.Rows[0]["EnvoirmentKeyValue"]);
                    }
                    // An SMS goes to the store admin only when the first settings row's
                    // EnvoirmentKeyValue is exactly LIVE; no row, or any other value, skips it.
                    if (_envoirment == "LIVE")
                    {
                        SMS.SendOrderAlertToStoreAdmin(_objInput.OrderNo, _objInput.Amount, _objInput.storeID);
                    }
                }
                catch (Exception ex)
                {
                    // SMS and settings errors are logged as a Service entry with the store ID, and
                    // they do not reach the caller.
                    CommonMethods.ErrorLogEntry("DbCustomerCard", "CashPayment", ex.Message, "0", _objInput.storeID, "Service");
                }
                finally
                {
                    // Sets Success again whatever happened in the SMS block, so the caller always
                    // sees OK once the commit has succeeded.
                    _objReturn.Status = "Success";
                    _objReturn.errorMessage = "OK";
                }
            }
            catch (Exception ex)
            {

                // On failure the caller receives the exception's own message and the error is
                // logged as Server Side. The return here also skips the mail call after the
                // finally.
                objTrans.Rollback();
                _objReturn.Status = "Failed";
                _objReturn.errorMessage = ex.Message;
                CommonMethods.ErrorLogEntryPanel("PaymentCard", "CashPayment", ex.Message, "0", "0", "Server Side");
                return _objReturn;


            }
            finally
            {

                myConnection.Close();

            }
            // Reached only when the outer try completes; the finally has already closed the
            // connection by this point.
            SendmailtoStoreOrderDetail(_objInput.OrderNo, _objInput.storeID);
            return _objReturn;

        }
    }
}
