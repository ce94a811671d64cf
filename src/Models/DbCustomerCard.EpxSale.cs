/*
 * Records a card-sale response from the EPX gateway and, when the response code is "00", turns the
 * matching order into a paid order. EPX_Sale_Transaction first calls EPX_Save_Sale_Transaction,
 * which stores the raw gateway fields on its own connection and commits them separately. It then
 * runs the payment, completion, stock, notification, gift card and history steps on a second
 * connection inside one transaction. Store and sender emails are sent only after that connection
 * closes. EPX_Save_Cancel_Transaction stores a cancel response through the same stored procedure.
 * GetEPXTransactionDetail reads a stored row back by TRAN_NBR.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Web;
using System.Security.Cryptography;
using SMS = Allarel.SMSHelper.SMS;

namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
        /// <summary>
        /// Returns a result object rather than throwing, and every path sets status to "Success" or
        /// "Failed". The gateway row is saved before anything else. If that save fails, the method
        /// returns "Failed" at once, so none of the order updates or emails run. Only AUTH_RESP
        /// "00" moves the order forward. Any other code commits an empty transaction and reports
        /// "Failed" while the gateway row stays stored. _objin is changed in place: ORDER_NO,
        /// Order_Detail_Type, STORE_ID, Is_GiftCard_Redeemed and CustomerRecvID may be filled in
        /// here and read again after the connection closes.
        /// </summary>
        public EPX_Sale_Transaction EPX_Sale_Transaction(EPX_Sale_Transaction _objin)
        {
            Paymentapi rtn = new Paymentapi();

            string _ConStr = CommonMethods._ConStr;
            MySqlConnection Con;
            MySqlCommand Cmd;
            MySqlDataAdapter MyAdp ;

            DataSet MainDs;

            paymentcard _rtn1 = new paymentcard();
            EPX_Sale_Transaction _rtnEPX = new EPX_Sale_Transaction();
            SaveOrder Ods = new SaveOrder();

            // This connection and its transaction cover the order updates below. The gateway row
            // written by EPX_Save_Sale_Transaction uses a separate connection, so a rollback here
            // does not remove it.
            Con = new MySqlConnection(_ConStr);
          
            Con.Open();
            MySqlTransaction myTrans = null;
            myTrans = Con.BeginTransaction();
            try
            {
                // This call can also fill _objin.ORDER_NO from tbl_order_master by TRAN_NBR when
                // the caller left it empty, so it has to run before any step below reads ORDER_NO.
                int Status = EPX_Save_Sale_Transaction(_objin);
                if (Status == 0)
                {
                    _rtnEPX.status = "Failed";
                    _rtnEPX.errorMessage = "Something went wrong !!";
                    // An early return still goes through the finally block, which closes the
                    // connection. It skips the commit and the email block at the end of the
                    // method.
                    return _rtnEPX;
                }


                if (_objin.AUTH_RESP == "00")
                {
                    // The order details are loaded from the database only when the caller supplied
                    // none of the four fields. If even one field is set, the others are left as
                    // given, and an empty STORE_ID or Order_Detail_Type then flows into the
                    // procedures below.
                    if (string.IsNullOrEmpty(_objin.Order_Detail_Type) && string.IsNullOrEmpty(_objin.STORE_ID) && string.IsNullOrEmpty(_objin.Is_GiftCard_Redeemed) && string.IsNullOrEmpty(_objin.CustomerRecvID))
                    {
                        MainDs = new DataSet();
                        string Sqlstr2 = "select * from tbl_order_master where OrderNo=@OrderNo ;";
                        Sqlstr2 = Sqlstr2 + "select * from  gift_card_order_details where OrderNo=@OrderNo ;";
                        // The three statements fill MainDs.Tables[0], [1] and [2] in that order,
                        // and the code below reads them by those indexes. The count query always
                        // returns one row, even when no redeem rows exist.
                        Sqlstr2 = Sqlstr2 + "select count(*) from gift_card_redeem_details where OrderNo=@OrderNo";
                        Cmd = new MySqlCommand(Sqlstr2, Con);
                        Cmd.Parameters.AddWithValue("@OrderNo", _objin.ORDER_NO);
                        MyAdp = new MySqlDataAdapter(Cmd);
                        MyAdp.Fill(MainDs);
                        MyAdp.Dispose();
                        if (MainDs.Tables.Count > 0 && MainDs.Tables[0].Rows.Count > 0)
                        {
                            _objin.Order_Detail_Type = Convert.ToString(MainDs.Tables[0].Rows[0]["Order_Detail_Type"]);
                            _objin.STORE_ID = Convert.ToString(MainDs.Tables[0].Rows[0]["StoreID"]);
                            string IsRedeemed = Convert.ToString(MainDs.Tables[2].Rows[0][0]);
                            if (!string.IsNullOrEmpty(IsRedeemed))
                            {
                                // Any nonzero count marks the order as redeemed. For example, a
                                // count of 2 gives Is_GiftCard_Redeemed "1", and only "1" triggers
                                // the redeem-status update further down.
                                if (IsRedeemed == "0")
                                    _objin.Is_GiftCard_Redeemed = "0";
                                else
                                    _objin.Is_GiftCard_Redeemed = "1";
                            }
                            else
                            {
                                _objin.Is_GiftCard_Redeemed = "0";
                            }
                            // Only the first gift card detail row is read. An empty receiver ID
                            // becomes "0", which the receiver step below treats as "no customer"
                            // and so falls back to the order's email address.
                            if (MainDs.Tables[1].Rows.Count > 0)
                            {
                                string RecvrID = Convert.ToString(MainDs.Tables[1].Rows[0]["Reciever_CustomerID"]);
                                if (!string.IsNullOrEmpty(RecvrID))
                                    _objin.CustomerRecvID = RecvrID;
                                else
                                    _objin.CustomerRecvID = "0";

                            }
                        }
                    }


                    // Records a CARD payment of the full AMOUNT against the order. The tip goes
                    // only to the completion procedure that follows.
                    Cmd = new MySqlCommand("SP_App_SavePayment_Details", Con);
                    Cmd.CommandType = CommandType.StoredProcedure;
                    Cmd.Parameters.AddWithValue("_Payment_Type", "CARD");
                    Cmd.Parameters.AddWithValue("_OrderNumber", _objin.ORDER_NO);
                    Cmd.Parameters.AddWithValue("_Amount", _objin.AMOUNT);

                    Cmd.ExecuteNonQuery();
                    Cmd.Dispose();

                    Cmd = new MySqlCommand("SP_App_IsPaymentCompleted", Con);
                    Cmd.CommandType = CommandType.StoredProcedure;
                    Cmd.Parameters.AddWithValue("_ORDERNO", _objin.ORDER_NO);
                    Cmd.Parameters.AddWithValue("_IsComplete", 1);
                    Cmd.Parameters.AddWithValue("_tipAmount", _objin.Tip_Amount);
                    Cmd.Parameters.AddWithValue("_amount", _objin.AMOUNT);
                    Cmd.Parameters.AddWithValue("_PaymentType", "CARD");
                    // Gift card orders are passed as "Delivered" straight away, while every other
                    // order starts as "Pending".
                    if (_objin.Order_Detail_Type == "GIFTCARD")
                    {
                        Cmd.Parameters.AddWithValue("_processStatus", "Delivered");
                    }
                    else
                    {
                        Cmd.Parameters.AddWithValue("_processStatus", "Pending");
                    }
                    Cmd.ExecuteNonQuery();

                    //send notification to merchant
                    Cmd = new MySqlCommand("SP_App_SaveOrder_Notification", Con);
                    Cmd.CommandType = CommandType.StoredProcedure;
                    Cmd.Parameters.AddWithValue("_ACTION", 1);
                    Cmd.Parameters.AddWithValue("_ORDERNO", _objin.ORDER_NO);
                    // The merchant notification row is always written as "Pending", even for a
                    // gift card order that was just marked "Delivered".
                    Cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");
                    Cmd.Parameters.AddWithValue("_STOREID", _objin.STORE_ID);
                    Cmd.ExecuteNonQuery();


                    DataSet _MainDsx = new DataSet();
                    // The rows from this query must carry IsVirtual, Qty and UpcCode columns,
                    // because each row is read by those names below.
                    Cmd = new MySqlCommand(StrQuery._query16(_objin.ORDER_NO), Con);
                    MyAdp = new MySqlDataAdapter(Cmd);
                    MyAdp.Fill(_MainDsx);

                    string IsVirtual = "0";
                    if (_MainDsx.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _MainDsx.Tables[0].Rows)
                        {
                            // IsVirtual keeps the last non-empty value it saw across rows. A row
                            // whose IsVirtual is empty therefore takes the flag of the row before
                            // it, and the flag starts as "0" for the first row.
                            if (Convert.ToString(dr["IsVirtual"]) != null && Convert.ToString(dr["IsVirtual"]) != string.Empty)
                            {
                                IsVirtual = Convert.ToString(dr["IsVirtual"]);
                            }
                            // Each row not flagged "1" gets its own procedure call with action 4,
                            // carrying that row's quantity and UPC code. Virtual rows are skipped.
                            if (IsVirtual != "1")
                            {
                                Cmd = new MySqlCommand("SP_App_CustomerCancelledOrder", Con);
                                Cmd.CommandType = CommandType.StoredProcedure;
                                Cmd.Parameters.AddWithValue("_action", 4);
                                Cmd.Parameters.AddWithValue("processstatus", "Cancelled");
                                Cmd.Parameters.AddWithValue("orderno", _objin.ORDER_NO);
                                Cmd.Parameters.AddWithValue("storeid", _objin.STORE_ID);
                                Cmd.Parameters.AddWithValue("itemqty", Convert.ToString(dr["Qty"]));
                                Cmd.Parameters.AddWithValue("upccode", Convert.ToString(dr["UpcCode"]));
                                Cmd.Parameters.AddWithValue("delboyid", 0);
                                Cmd.ExecuteNonQuery();
                                Cmd.Dispose();
                            }
                        }
                    }



                    //send notification push to store admin  
                    string DeviceType, TokenId=string.Empty, IsNotificationAllowed;
                    DeviceType = string.Empty;
                    TokenId = string.Empty;
                    IsNotificationAllowed = string.Empty;

                    MainDs = new DataSet();
                    // Only the first store row is used. The token column name is read with the
                    // spelling the query returns, DeivceTokenID.
                    Cmd = new MySqlCommand(StrQuery._query13(_objin.STORE_ID), Con);
                    MyAdp = new MySqlDataAdapter(Cmd);
                    MyAdp.Fill(MainDs);
                    if (MainDs.Tables[0].Rows.Count > 0)
                    {
                        TokenId = Convert.ToString(MainDs.Tables[0].Rows[0]["DeivceTokenID"]);
                        DeviceType = Convert.ToString(MainDs.Tables[0].Rows[0]["DeviceType"]);
                        IsNotificationAllowed = Convert.ToString(MainDs.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    }
                    // A push is sent only when the store row exists and IsNotificationAllowed is
                    // exactly "1". A missing row leaves the flag empty, so no push is sent.
                    if (IsNotificationAllowed == "1")
                    {
                        MsgDetail Details = new MsgDetail();
                        // Any DeviceType other than "ANDROID", including an empty one, goes down
                        // the merchant-app iOS path.
                        if (DeviceType == "ANDROID")
                        {
                            Details.Title = "New Order Has Arrived !!";
                            Details.TokenID = TokenId;
                            Details.OrderNo = _objin.ORDER_NO;
                            Details.Message = "You Have Received New Order.";
                            Details.AcceptOrderMessage = "You Have Received New Order.";
                            // On Android, a gift card order sets Type and leaves IsNewOrder unset,
                            // while any other order sets IsNewOrder "1" and leaves Type unset.
                            if (_objin.Order_Detail_Type == "GIFTCARD")
                            {
                                Details.Type = "GIFTCARDADMIN";
                            }
                            else
                            {
                                Details.IsNewOrder = "1";
                            }
                            if (_objin.Order_Detail_Type == "GIFTCARD")
                                Details.Type = "GIFTCARDADMIN";
                            // The send result is not checked, so a failed push does not change the
                            // order outcome.
                            string response = CommonMethods.SendNotification(Details);
                        }
                        else
                        {
                            Details.Title = "You Have Received New Order.";
                            Details.TokenID = TokenId;
                            Details.OrderNo = _objin.ORDER_NO;
                            Details.Message = "You Have Received New Order.";
                            Details.AcceptOrderMessage = "You Have Received New Order.";
                            // The iOS payload marks an ordinary order with Type "NEWORDER", where
                            // the Android payload uses IsNewOrder for the same case.
                            if (_objin.Order_Detail_Type == "GIFTCARD")
                            {
                                Details.Type = "GIFTCARDADMIN";
                            }
                            else
                            {
                                Details.Type = "NEWORDER";
                            }
                            CommonMethods.IosSendNotificationMerchantApp(Details);
                        }
                    }


                    // Runs only when the redeem count found earlier was nonzero, or when the
                    // caller passed "1" directly.
                    if (_objin.Is_GiftCard_Redeemed == "1")
                    {
                        string Sqlstr3 = "Update gift_card_redeem_details set Status=1 where OrderNo=@OrderNo ";
                        Cmd = new MySqlCommand(Sqlstr3, Con);
                        Cmd.Parameters.AddWithValue("@OrderNo", _objin.ORDER_NO);
                        int result = Cmd.ExecuteNonQuery();
                    }

                    //notify gift card receiver if order type is giftcard 
                    if (_objin.Order_Detail_Type == "GIFTCARD")
                    {
                        string Sqlstr3 = "Update gift_card_order_details set Is_Payment_Done=1 where OrderNo=@OrderNo ";
                        string ReceiverEmail = string.Empty; 
                        Cmd = new MySqlCommand(Sqlstr3, Con);
                        Cmd.Parameters.AddWithValue("@OrderNo", _objin.ORDER_NO);
                        int result = Cmd.ExecuteNonQuery();

                        // A receiver ID of "0" is the value set earlier when the gift card row had
                        // no receiver, so it is routed to the email-only branch.
                        if (_objin.CustomerRecvID != string.Empty && _objin.CustomerRecvID != null && _objin.CustomerRecvID != "0")
                        {
                            string Sqlstr4 = "select Device_Token,DeviceType,Email from tbl_customer_master where  customerid = @CustomerID";

                            MainDs = new DataSet();
                            Cmd = new MySqlCommand(Sqlstr4, Con);
                            Cmd.Parameters.AddWithValue("@CustomerID", _objin.CustomerRecvID);
                            MyAdp = new MySqlDataAdapter(Cmd);
                            MyAdp.Fill(MainDs);
                            if (MainDs.Tables.Count > 0 && MainDs.Tables[0].Rows.Count > 0)
                            {
                                ReceiverEmail = Convert.ToString(MainDs.Tables[0].Rows[0]["Email"]);
                                TokenId = Convert.ToString(MainDs.Tables[0].Rows[0]["Device_Token"]);
                                DeviceType = Convert.ToString(MainDs.Tables[0].Rows[0]["DeviceType"]);

                                MsgDetail Details2 = new MsgDetail();
                                // This is the customer-facing push: a non-Android device goes to
                                // IosSendNotification, not the merchant-app sender used above.
                                // OrderNo is sent empty.
                                if (DeviceType == "ANDROID")
                                {
                                    Details2.Title = "You Have Received A Gift Card.";
                                    Details2.TokenID = TokenId;
                                    Details2.OrderNo = "";
                                    Details2.Message = "You Have Received A Gift Card.";
                                    Details2.AcceptOrderMessage = "";
                                    Details2.IsNewOrder = "";
                                    Details2.Type = "GIFTCARD";
                                    string response = CommonMethods.SendNotification(Details2);
                                }
                                else
                                {
                                    Details2.Title = "You Have Received A Gift Card.";
                                    Details2.TokenID = TokenId;
                                    Details2.OrderNo = "";
                                    Details2.Message = "You Have Received A Gift Card.";
                                    Details2.AcceptOrderMessage = "";
                                    Details2.Type = "GIFTCARD";
                                    CommonMethods.IosSendNotification(Details2);
                                }
                            }
                        }
                        else
                        {
                            string Sqlstr4 = "select email_address from tbl_order_master where  OrderNo = @OrderNo";

                            MainDs = new DataSet();
                            Cmd = new MySqlCommand(Sqlstr4, Con);
                            Cmd.Parameters.AddWithValue("@OrderNo", _objin.ORDER_NO);
                            MyAdp = new MySqlDataAdapter(Cmd);
                            MyAdp.Fill(MainDs);
                            if (MainDs.Tables.Count > 0 && MainDs.Tables[0].Rows.Count > 0)
                            {
                                ReceiverEmail = Convert.ToString(MainDs.Tables[0].Rows[0]["email_address"]);

                            }
                        }
                        // The receiver email is sent while the transaction is still open. If a
                        // later step throws and rolls back, that email has already gone out.
                        if (!string.IsNullOrEmpty(ReceiverEmail))
                            GiftCardEmailConfirmationToReceiver(ReceiverEmail, _objin.ORDER_NO);
                    }


                    //Order history
                    Cmd = new MySqlCommand("SP_App_Add_Order_History_Details", Con);
                    Cmd.CommandType = CommandType.StoredProcedure;
                    Cmd.Parameters.AddWithValue("@_action", "1");
                    Cmd.Parameters.AddWithValue("@_orderNo", _objin.ORDER_NO);
                    Cmd.Parameters.AddWithValue("@_dlboyID", 0);
                    Cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    Cmd.Parameters.AddWithValue("@_processStatus", "Pending");
                    Cmd.Parameters.AddWithValue("@_storeID", _objin.STORE_ID);
                    Cmd.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Done By card.");
                    Cmd.ExecuteNonQuery();


                    _rtnEPX.status = "Success";
                    _rtnEPX.errorMessage = "Your Order Has Been Placed Successfully !!";
                    _rtnEPX.ORDER_NO = _objin.ORDER_NO;

                    //send sms

                    try
                    {
                        string Envoirment = string.Empty;
                        string Sqlstr3 = "SELECT * FROM tbl_app_master_setting;";
                        DataTable _MainDt3 = new DataTable();

                        Cmd = new MySqlCommand(Sqlstr3, Con);
                        MyAdp = new MySqlDataAdapter(Cmd);
                        MyAdp.Fill(_MainDt3);
                        if (_MainDt3.Rows.Count > 0)
                        {
                            Envoirment = Convert.ToString(_MainDt3.Rows[0]["EnvoirmentKeyValue"]);
                        }
                        // The store-admin SMS is sent only when the first row of
                        // tbl_app_master_setting holds "LIVE" in EnvoirmentKeyValue. A missing row
                        // or any other value skips it.
                        if (Envoirment == "LIVE")
                        {
                            SMS.SendOrderAlertToStoreAdmin(_objin.ORDER_NO, _objin.AMOUNT, _objin.STORE_ID);
                        }
                    }
                    catch (Exception e)
                    {
                        CommonMethods.ErrorLogEntryPanel("SMS", "PaymentCard", e.Message, "0", "0", "Service Side");
                    }
                    finally
                    {
                        _rtnEPX.status = "Success";
                        _rtnEPX.errorMessage = "Your Order Has Been Placed Successfully !!";
                        _rtnEPX.ORDER_NO = _objin.ORDER_NO;
                    }

                }
                // All order steps above commit together here. The status is then set from
                // AUTH_RESP alone, so on "00" the earlier placement message is replaced by "ok".
                myTrans.Commit();
                if (_objin.AUTH_RESP == "00")
                {
                    _rtnEPX.status = "Success";
                    _rtnEPX.errorMessage = "ok";
                }
                else
                {
                    _rtnEPX.status = "Failed";
                    _rtnEPX.errorMessage = "Something went wrong !!";
                }
            }
            catch (Exception ex)
            {
                // Any exception in the order steps, including a failed push or email call, undoes
                // every database change made on this connection. The caller gets "Failed", while
                // the gateway row saved at the start stays.
                myTrans.Rollback();
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "EPX_Sale_Transaction", ex.Message, "0", "0", "Service Side");
                _rtnEPX.status = "Failed";
                _rtnEPX.errorMessage = "Something went wrong !!";
            }
            finally
            {
                Con.Close();
            }

            // These emails are sent after the connection is closed and are controlled by AUTH_RESP
            // alone. They also run when the try block ended in the catch, but not after the early
            // return at the top.
            if (_objin.AUTH_RESP == "00")
            {
                SendmailtoStoreOrderDetail(_objin.ORDER_NO, _objin.STORE_ID);
                if (_objin.Order_Detail_Type == "GIFTCARD")
                {
                    GiftCardEmailConfirmationToSender(_objin.ORDER_NO);
                }
            }
            return _rtnEPX;
        }


        /// <summary>
        /// Writes one gateway response row through sp_epx_transactiondetail with action 1, using
        /// its own connection and transaction. It returns 1 after a successful commit and 0 after
        /// any exception, which is logged and rolled back. A null Auth throws inside the try and so
        /// gives 0. The caller's object is changed in place: ORDER_NO and the two authorised-amount
        /// fields may be filled in before the insert.
        /// </summary>
        public int EPX_Save_Sale_Transaction(EPX_Sale_Transaction _objin)
        {

            string _ConStr = CommonMethods._ConStr;
            MySqlCommand Cmd;
            MySqlConnection Con = new MySqlConnection(_ConStr);
            Con.Open();
            MySqlTransaction myTrans = null;
            MySqlDataAdapter MyAdp = null;
            myTrans = Con.BeginTransaction();
            int Result = 0;
            try
            {

                // When the gateway response carries no order number, the first order whose
                // TransactionNumber matches TRAN_NBR supplies it. If no order matches, ORDER_NO
                // stays empty and is stored that way.
                if(string.IsNullOrEmpty(_objin.ORDER_NO))
                {
                    DataTable _MainDs = new DataTable();
                    Cmd = new MySqlCommand("select * from tbl_order_master where TransactionNumber=@TranNbr", Con);
                    Cmd.Parameters.AddWithValue("@TranNbr", _objin.TRAN_NBR);
                    MyAdp = new MySqlDataAdapter(Cmd);
                    MyAdp.Fill(_MainDs);
                    if(_MainDs.Rows.Count>0)
                    {
                        _objin.ORDER_NO = Convert.ToString(_MainDs.Rows[0]["OrderNo"]);
                    }
                }
                // Empty authorised amounts default to the sale amount, but only when AMOUNT itself
                // is present. For example, AMOUNT "25.00" with AUTH_AMOUNT empty stores "25.00" in
                // both authorised fields.
                if(!string.IsNullOrEmpty(_objin.AMOUNT))
                {
                    if(string.IsNullOrEmpty(_objin.AUTH_AMOUNT))
                        _objin.AUTH_AMOUNT = _objin.AMOUNT;
                    if (string.IsNullOrEmpty(_objin.AUTH_AMOUNT_REQUESTED))
                        _objin.AUTH_AMOUNT_REQUESTED = _objin.AMOUNT;
                }

                Cmd = new MySqlCommand("sp_epx_transactiondetail", Con);
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.AddWithValue("_action", 1);
                Cmd.Parameters.AddWithValue("_ACI", _objin.ACI);
                Cmd.Parameters.AddWithValue("_AMOUNT", _objin.AMOUNT);
                Cmd.Parameters.AddWithValue("_AUTH_AMOUNT", _objin.AUTH_AMOUNT);
                Cmd.Parameters.AddWithValue("_AUTH_AMOUNT_REQUESTED", _objin.AUTH_AMOUNT_REQUESTED);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_F", _objin.AUTH_CARD_F);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_I", _objin.AUTH_CARD_I);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_TYPE", _objin.AUTH_CARD_TYPE);
                Cmd.Parameters.AddWithValue("_AUTH_CODE", _objin.AUTH_CODE);
                Cmd.Parameters.AddWithValue("_AUTH_CURRENCY_CODE", _objin.AUTH_CURRENCY_CODE);
                Cmd.Parameters.AddWithValue("_AUTH_GUID", _objin.AUTH_GUID);
                Cmd.Parameters.AddWithValue("_AUTH_MASKED_ACCOUNT_NBR", _objin.AUTH_MASKED_ACCOUNT_NBR);
                Cmd.Parameters.AddWithValue("_AUTH_RESP", _objin.AUTH_RESP);
                Cmd.Parameters.AddWithValue("_AUTH_RESP_TEXT", _objin.AUTH_RESP_TEXT);
                Cmd.Parameters.AddWithValue("_AUTH_TRAN_DATE_GMT", _objin.AUTH_TRAN_DATE_GMT);
                // CUST_NBR, DBA_NBR, MERCH_NBR and TERMINAL_NBR come from the nested Auth object,
                // not from the response fields themselves.
                Cmd.Parameters.AddWithValue("_CUST_NBR", _objin.Auth.CUST_NBR);
                Cmd.Parameters.AddWithValue("_DBA_NBR", _objin.Auth.DBA_NBR);
                Cmd.Parameters.AddWithValue("_MERCH_NBR", _objin.Auth.MERCH_NBR);
                Cmd.Parameters.AddWithValue("_TERMINAL_NBR", _objin.Auth.TERMINAL_NBR);
                Cmd.Parameters.AddWithValue("_BATCH_ID", _objin.BATCH_ID);
                Cmd.Parameters.AddWithValue("_CARD_ENT_METH", _objin.CARD_ENT_METH);
                Cmd.Parameters.AddWithValue("_CARD_ID", _objin.CARD_ID);
                Cmd.Parameters.AddWithValue("_CURRENCY_CODE", _objin.CURRENCY_CODE);
                Cmd.Parameters.AddWithValue("_EXP_DATE", _objin.EXP_DATE);
                Cmd.Parameters.AddWithValue("_LOCAL_DATE", _objin.LOCAL_DATE);
                Cmd.Parameters.AddWithValue("_LOCAL_TIME", _objin.LOCAL_TIME);
                Cmd.Parameters.AddWithValue("_MAC", _objin.MAC);
                Cmd.Parameters.AddWithValue("_MSG_VERSION", _objin.MSG_VERSION);
                Cmd.Parameters.AddWithValue("_NETWORK_RESPONSE", _objin.NETWORK_RESPONSE);
                Cmd.Parameters.AddWithValue("_ORIG_TRAN_TYPE", _objin.ORIG_TRAN_TYPE);
                Cmd.Parameters.AddWithValue("_STD_ENTRY_CLASS", _objin.STD_ENTRY_CLASS);
                Cmd.Parameters.AddWithValue("_SYSPERF", _objin.SYSPERF);
                Cmd.Parameters.AddWithValue("_TRAN_NBR", _objin.TRAN_NBR);
                Cmd.Parameters.AddWithValue("_TRAN_TYPE", _objin.TRAN_TYPE);
                Cmd.Parameters.AddWithValue("_VERBOSE_RESPONSE", _objin.VERBOSE_RESPONSE);
                Cmd.Parameters.AddWithValue("_BP_RESP_CODE", _objin.BP_RESP_CODE);
                Cmd.Parameters.AddWithValue("_BP_RESP_TEXT", _objin.BP_RESP_TEXT);
                Cmd.Parameters.AddWithValue("_BP_FIELD_ERRORS", _objin.BP_FIELD_ERROR);
                Cmd.Parameters.AddWithValue("_ORDER_NO", _objin.ORDER_NO);
                Cmd.ExecuteNonQuery();

                myTrans.Commit();
                Result = 1;

            }
            catch(Exception ex)
            {
                myTrans.Rollback();
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "EPX_Save_Sale_Transaction", ex.Message, "0", "0", "Service Side");
            }
            finally
            {
                Con.Close();
            }
            return Result;
        }

        /// <summary>
        /// Stores a cancel response in the same table procedure and with the same action as a sale.
        /// It passes AMOUNT 0 and empty strings for the fields this object does not fill in. It
        /// returns 1 after a commit and 0 after a logged rollback, the same contract as
        /// EPX_Save_Sale_Transaction.
        /// </summary>
        public int EPX_Save_Cancel_Transaction(EPX_Cancel_Transaction _objin)
        {
            string _ConStr = CommonMethods._ConStr;
            MySqlCommand Cmd;
            MySqlConnection Con = new MySqlConnection(_ConStr);
            Con.Open();
            MySqlTransaction myTrans = null;
            myTrans = Con.BeginTransaction();
            int Result = 0;
            try
            {

                Cmd = new MySqlCommand("sp_epx_transactiondetail", Con);
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.AddWithValue("_action", 1);
                Cmd.Parameters.AddWithValue("_ACI", "");
                // A zero AMOUNT is written while the authorised amounts are copied from the cancel
                // object, so the stored row still shows what was authorised.
                Cmd.Parameters.AddWithValue("_AMOUNT", 0);
                Cmd.Parameters.AddWithValue("_AUTH_AMOUNT", _objin.AUTH_AMOUNT);
                Cmd.Parameters.AddWithValue("_AUTH_AMOUNT_REQUESTED", _objin.AUTH_AMOUNT_REQUESTED);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_F", _objin.AUTH_CARD_F);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_I", _objin.AUTH_CARD_I);
                Cmd.Parameters.AddWithValue("_AUTH_CARD_TYPE", _objin.AUTH_CARD_TYPE);
                Cmd.Parameters.AddWithValue("_AUTH_CODE", _objin.AUTH_CODE);
                Cmd.Parameters.AddWithValue("_AUTH_CURRENCY_CODE", _objin.AUTH_CURRENCY_CODE);
                Cmd.Parameters.AddWithValue("_AUTH_GUID", _objin.AUTH_GUID);
                Cmd.Parameters.AddWithValue("_AUTH_MASKED_ACCOUNT_NBR", _objin.AUTH_MASKED_ACCOUNT_NBR);
                Cmd.Parameters.AddWithValue("_AUTH_RESP", _objin.AUTH_RESP);
                Cmd.Parameters.AddWithValue("_AUTH_RESP_TEXT", _objin.AUTH_RESP_TEXT);
                Cmd.Parameters.AddWithValue("_AUTH_TRAN_DATE_GMT", _objin.AUTH_TRAN_DATE_GMT);
                Cmd.Parameters.AddWithValue("_CUST_NBR", _objin.Auth.CUST_NBR);
                Cmd.Parameters.AddWithValue("_DBA_NBR", _objin.Auth.DBA_NBR);
                Cmd.Parameters.AddWithValue("_MERCH_NBR", _objin.Auth.MERCH_NBR);
                Cmd.Parameters.AddWithValue("_TERMINAL_NBR", _objin.Auth.TERMINAL_NBR);
                Cmd.Parameters.AddWithValue("_BATCH_ID", _objin.BATCH_ID);
                Cmd.Parameters.AddWithValue("_CARD_ENT_METH", "");
                Cmd.Parameters.AddWithValue("_CARD_ID", "");
                Cmd.Parameters.AddWithValue("_CURRENCY_CODE", "");
                Cmd.Parameters.AddWithValue("_EXP_DATE", "");
                Cmd.Parameters.AddWithValue("_LOCAL_DATE", _objin.LOCAL_DATE);
                Cmd.Parameters.AddWithValue("_LOCAL_TIME", _objin.LOCAL_TIME);
                Cmd.Parameters.AddWithValue("_MAC", "");
                Cmd.Parameters.AddWithValue("_MSG_VERSION", _objin.MSG_VERSION);
                Cmd.Parameters.AddWithValue("_NETWORK_RESPONSE", _objin.NETWORK_RESPONSE);
                Cmd.Parameters.AddWithValue("_ORIG_TRAN_TYPE", _objin.ORIG_TRAN_TYPE);
                Cmd.Parameters.AddWithValue("_STD_ENTRY_CLASS", "");
                Cmd.Parameters.AddWithValue("_SYSPERF", "");
                Cmd.Parameters.AddWithValue("_TRAN_NBR", _objin.TRAN_NBR);
                Cmd.Parameters.AddWithValue("_TRAN_TYPE", _objin.TRAN_TYPE);
                Cmd.Parameters.AddWithValue("_VERBOSE_RESPONSE", "");
                Cmd.Parameters.AddWithValue("_BP_RESP_CODE", "");
                Cmd.Parameters.AddWithValue("_BP_RESP_TEXT", "");
                Cmd.Parameters.AddWithValue("_BP_FIELD_ERRORS", "");
                Cmd.Parameters.AddWithValue("_ORDER_NO", _objin.ORDER_NO);
                Cmd.ExecuteNonQuery();

                myTrans.Commit();
                Result = 1;

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "EPX_Save_Cancel_Transaction", ex.Message, "0", "0", "Service Side");
            }
            finally
            {
                Con.Close();
            }
            return Result;
        }

        /// <summary>
        /// Returns the stored gateway rows whose TRAN_NBR equals the given value and whose
        /// TRAN_TYPE is "CCE1". On any error it logs the exception and returns an empty table, so
        /// callers must check the row count rather than catch anything.
        /// </summary>
        public DataTable GetEPXTransactionDetail(string orderno)
        {
            DataTable _MainDs = new DataTable();
            MySqlHelper Oclass = new MySqlHelper();
            string Sqlstr = string.Empty;

            try
            {
                // The value is inserted into the SQL text after MySqlHelper.EscapeString. A null
                // argument becomes an empty string, which matches only rows with an empty
                // TRAN_NBR.
                Sqlstr = "Select * from tbl_epx_transaction_detail where TRAN_NBR='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(orderno ?? string.Empty) + "' and TRAN_TYPE='CCE1'";
                _MainDs = new DataTable();
                _MainDs = Oclass.DataTable_return(Sqlstr);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("DbCustomerCard", "GetEPXTransactionDetail", ex.Message, "0", "0", "WebService");
            }

            return _MainDs;
        }

    }
}
