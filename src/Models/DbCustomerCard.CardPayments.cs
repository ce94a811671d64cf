/*
 * Charges a customer's card for an existing order through a payment gateway, then records the
 * outcome and moves the order forward. CustPaymentCardTransNodeJs posts a JSON sale request to the
 * service configured as PaymentServiceUrl. It then runs every follow-up step on one MySQL
 * connection inside one transaction: transaction rows, payment rows, stock updates, completion
 * flags, notifications, gift-card updates and order history. Store and gift-card emails go out
 * only after that connection is closed. CustPaymentCard is a form-encoded variant that posts to a
 * URL the caller supplies, maps the query-string reply onto a paymentcard by property name and
 * saves it through SaveTransctionDetail.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Collections.Specialized;
using System.Net.Security;
using System.Reflection;
using System;
using System.IO;
using Nexmo.Api;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using SMS = Allarel.SMSHelper.SMS;
namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
        /// <summary>
        /// Returns a new paymentcard whose Status is "Success" or "Failed", plus a user-facing
        /// errorMessage and OrderNo; the input object is also changed in place, since blank address
        /// fields and missing gateway credentials are written back into _objin.
        /// </summary>
        public paymentcard CustPaymentCardTransNodeJs(paymentcard _objin)
        {
            // Request body for the payment service; JavaScriptSerializer turns its field names
            // (cardInfo, billingInfo, shippingInfo) into the JSON keys.
            Paymentapi objpay = new Paymentapi();
            string connection = CommonMethods._ConStr;


            MySqlConnection con;
            //Create object for SqlDataAdapter(da) and DataSet(ds)
            //This is used for return Value
            MySqlDataAdapter adapter;
            MySqlCommand cmd;
            DataSet ds, ds1, ds2;

            string strResult = string.Empty;

            paymentcard objPayment = new paymentcard();
            paymentcard objResult = new paymentcard();
            SaveOrder objSaveOrder = new SaveOrder();
            string responseJson = "";
            string postData = string.Empty;

            con = new MySqlConnection(connection);
            // The connection opens before the try, so a failure to open throws straight to the
            // caller without logging or a Failed result.
            con.Open();
            MySqlTransaction transaction = null;
            string strFlag = "0";
            string strId = "0";
            string strMsg = "";
            _paymentResDetails paymentRes = new _paymentResDetails();
            // Each branch below decides for itself whether to commit: an approval commits after
            // all follow-up steps, a decline commits after its failure row, a false status never
            // calls Commit, and the catch commits or rolls back depending on the gateway code.
            transaction = con.BeginTransaction();
            try
            {
                #region checkdetails
                // Empty or null billing fields get fixed defaults, so the gateway request always
                // carries a value for address, city, state and zip.
                if (_objin.adress1 == string.Empty || _objin.adress1 == null)
                {
                    _objin.adress1 = "IL";
                }
                if (_objin.city == string.Empty || _objin.city == null)
                {
                    _objin.city = "IL";
                }
                if (_objin.state == string.Empty || _objin.state == null)
                {
                    _objin.state = "IL";
                }
                if (_objin.zip == string.Empty || _objin.zip == null)
                {
                    _objin.zip = "60585";
                }
                #endregion
                string requestJson;
                // Only the exact text "TEST" takes the first branch; any other value, including
                // null, is handled as the live path.
                if (_objin.envoirmentType == "TEST")
                {
                    postData = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&type=sale&amount=" + _objin.Amount + "&encrypted_payment=" + _objin.PaymentToken + "&address1=" + _objin.adress1 + "&city=" + _objin.city + "&state=" + _objin.state + "&zip=" + _objin.zip + "&email=" + _objin.email + "&first_name=" + _objin.firstname + "&last_name=" + _objin.firstname + "&company=" + _objin.firstname + "&phone=" + _objin.phone;
                }
                else
                {
                    // In the live path, stored credentials are used only when either the username
                    // or the password is empty or null. Both are then replaced together from the
                    // first row of the store query; with no row, both keep their empty or null
                    // values and are sent that way.
                    if (_objin.paymentgetwayusername == string.Empty || _objin.paymentgetwayusername == null || _objin.paymentgetwaypassword == string.Empty || _objin.paymentgetwaypassword == null)
                    {
                        DataSet dsCredentials = new DataSet();
                        cmd = new MySqlCommand(StrQuery._query11(_objin.storeID), con);
                        adapter = new MySqlDataAdapter(cmd);
                        adapter.Fill(dsCredentials);
                        if (dsCredentials.Tables[0].Rows.Count > 0)
                        {
                            _objin.paymentgetwayusername = Convert.ToString(dsCredentials.Tables[0].Rows[0]["PaymentGatewayUsername"]);
                            _objin.paymentgetwaypassword = Convert.ToString(dsCredentials.Tables[0].Rows[0]["PaymentGatewayPassword"]);
                        }
                    }
                    postData = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&encrypted_payment=" + _objin.PaymentToken + "&address1=" + _objin.adress1 + "&city=" + _objin.city + "&state=" + _objin.state + "&zip=" + _objin.zip + "&email=" + _objin.email + "&first_name=" + _objin.firstname + "&last_name=" + _objin.lastname + "&company=" + _objin.companyname;
                }

                // The credentials here are the caller's values or, in the live path, the ones just
                // read from the store; the transaction type is always "sale" and the amount is
                // passed through unchanged.
                objpay.username = _objin.paymentgetwayusername;
                objpay.password = _objin.paymentgetwaypassword;
                objpay.cardInfo = new CardInfo();
                objpay.cardInfo.type = "sale";
                objpay.cardInfo.amount = _objin.Amount;
                objpay.cardInfo.encrypted_payment = _objin.PaymentToken;
                objpay.billingInfo = new BillingInfo();
                objpay.billingInfo.first_name = _objin.firstname;
                objpay.billingInfo.last_name = _objin.lastname;
                objpay.billingInfo.company = _objin.companyname;
                objpay.billingInfo.address1 = _objin.adress1;
                objpay.billingInfo.address2 = _objin.adress1;
                objpay.billingInfo.city = _objin.city;
                objpay.billingInfo.state = _objin.state;
                objpay.billingInfo.zip = _objin.zip;
                objpay.billingInfo.country = "USA";
                objpay.billingInfo.phone = _objin.phone;
                objpay.billingInfo.fax = "";
                objpay.billingInfo.email = _objin.email;
                objpay.shippingInfo = new ShippingInfo();
                // The serialized JSON is the only body this method sends; the same string is used
                // below both to size and to write the request.
                requestJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objpay);

                // The endpoint is the configured base URL with the fixed path appended, so the
                // base setting must not end with a slash that would double up.
                WebRequest httpWebRequest = WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["PaymentServiceUrl"] + "/api/transaction/create-transaction");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                // ContentLength counts UTF-8 bytes, not characters. The StreamWriter below also
                // writes UTF-8, so a name such as "José" (4 characters, 5 bytes) still matches the
                // declared length.
                httpWebRequest.ContentLength = System.Text.Encoding.UTF8.GetByteCount(requestJson);

                var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                streamWriter.Write(requestJson);
                streamWriter.Close();

                // GetResponse throws a WebException for error HTTP statuses and network failures.
                // That jumps to the catch while paymentRes is still the empty object created
                // above, so the catch rolls back.
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                var streamReader = new StreamReader(httpResponse.GetResponseStream());
                responseJson = streamReader.ReadToEnd();
                streamReader.Close();

                paymentRes = new _paymentResDetails();
                // The reply is read in two layers: status says whether the payment service handled
                // the call, and _paymentResponse carries the gateway's own result fields.
                paymentRes = Newtonsoft.Json.JsonConvert.DeserializeObject<_paymentResDetails>(responseJson);
                if (paymentRes.status == true)
                {
                    // Only a response_code of exactly "100" counts as an approved charge; every
                    // other code takes the decline branch further down.
                    if (paymentRes._paymentResponse.response_code == "100")
                    {
                        //Save Tran_ID In Order Table And create Proc For Use                      
                        cmd = new MySqlCommand("SP_App_SaveTransctionDetails", con);
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Action 1 stores the approved gateway reply (text, auth code, transaction
                        // id, CVV and AVS results) against the order; the decline branch calls the
                        // same procedure with action 2.
                        cmd.Parameters.AddWithValue("_action", 1);
                        cmd.Parameters.AddWithValue("_OrderNo", _objin.OrderNo);
                        cmd.Parameters.AddWithValue("_ResponseID", 0);
                        cmd.Parameters.AddWithValue("_ResponseText", paymentRes._paymentResponse.responsetext);
                        cmd.Parameters.AddWithValue("_AuthCode", paymentRes._paymentResponse.authcode);
                        cmd.Parameters.AddWithValue("_TransactonID", paymentRes._paymentResponse.transactionid);
                        cmd.Parameters.AddWithValue("_Type", "CARD");
                        cmd.Parameters.AddWithValue("_ResponseCode", paymentRes._paymentResponse.response_code);
                        cmd.Parameters.AddWithValue("_CvvResponse", paymentRes._paymentResponse.cvvresponse);
                        cmd.Parameters.AddWithValue("_AvsResponse", paymentRes._paymentResponse.avsresponse);
                        cmd.Parameters.AddWithValue("Transaction_type", "SALES");
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        //Save Paymnet Details

                        cmd = new MySqlCommand("SP_App_SavePayment_Details", con);
                        cmd.CommandType = CommandType.StoredProcedure;


                        // Records a CARD payment for the full request amount, as sent to the
                        // gateway, against the order number.
                        cmd.Parameters.AddWithValue("_Payment_Type", "CARD");
                        cmd.Parameters.AddWithValue("_OrderNumber", _objin.OrderNo);
                        cmd.Parameters.AddWithValue("_Amount", _objin.Amount);
                        cmd.ExecuteNonQuery();
                        //Check Is Virtual Product Exist In This Order  Then update Stock Not
                        DataSet dsItems = new DataSet();
                        // Loads the order's line items; each row must supply IsVirtual, Qty and
                        // UpcCode for the stock loop below.
                        cmd = new MySqlCommand(StrQuery._query16(_objin.OrderNo), con);
                        adapter = new MySqlDataAdapter(cmd);
                        adapter.Fill(dsItems);

                        // isVirtual is declared outside the loop, so a row with an empty IsVirtual
                        // keeps the value from the row before it. Example: rows with "1" then ""
                        // are both treated as virtual.
                        string isVirtual = "0";
                        if (dsItems.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dsItems.Tables[0].Rows)
                            {
                                if (Convert.ToString(row["IsVirtual"]) != null && Convert.ToString(row["IsVirtual"]) != string.Empty)
                                {
                                    isVirtual = Convert.ToString(row["IsVirtual"]);
                                }
                                // For each non-virtual line, the procedure is called with action 4
                                // and that line's Qty and UpcCode. An order with three physical
                                // items therefore makes three calls.
                                if (isVirtual != "1")
                                {
                                    cmd = new MySqlCommand("SP_App_CustomerCancelledOrder", con);
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("_action", 4);
                                    cmd.Parameters.AddWithValue("processstatus", "Cancelled");
                                    cmd.Parameters.AddWithValue("orderno", _objin.OrderNo);
                                    cmd.Parameters.AddWithValue("storeid", _objin.storeID);
                                    cmd.Parameters.AddWithValue("itemqty", Convert.ToString(row["Qty"]));
                                    cmd.Parameters.AddWithValue("upccode", Convert.ToString(row["UpcCode"]));
                                    cmd.Parameters.AddWithValue("delboyid", 0);
                                    cmd.ExecuteNonQuery();
                                    cmd.Dispose();
                                }
                            }
                        }

                        //Update Order Stats For Is Paymnet Done Equal to One
                        cmd.Dispose();
                        // Marks the order paid. It also stores the tip and amount and sets the
                        // process status that the notification row below repeats.
                        cmd = new MySqlCommand("SP_App_IsPaymentCompleted", con);
                        cmd.CommandType = CommandType.StoredProcedure;
                        //Add Action                
                        cmd.Parameters.AddWithValue("_ORDERNO", _objin.OrderNo);
                        cmd.Parameters.AddWithValue("_IsComplete", 1);
                        cmd.Parameters.AddWithValue("_tipAmount", _objin.tipAmount);
                        cmd.Parameters.AddWithValue("_amount", _objin.Amount);
                        cmd.Parameters.AddWithValue("_PaymentType", "CARD");
                        // Gift-card orders have nothing to deliver physically, so they are set to
                        // "Delivered" at once; every other order starts as "Pending".
                        if (_objin.Order_Detail_Type == "GIFTCARD")
                        {
                            cmd.Parameters.AddWithValue("_processStatus", "Delivered");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("_processStatus", "Pending");

                        }
                        cmd.ExecuteNonQuery();

                        //Add In Order Notification
                        cmd = new MySqlCommand("SP_App_SaveOrder_Notification", con);
                        cmd.CommandType = CommandType.StoredProcedure;
                        //Add Action                
                        cmd.Parameters.AddWithValue("_ACTION", 1);
                        cmd.Parameters.AddWithValue("_ORDERNO", _objin.OrderNo);
                        if (_objin.Order_Detail_Type == "GIFTCARD")
                        {
                            cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Delivered");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");

                        }
                        cmd.Parameters.AddWithValue("_STOREID", _objin.storeID);
                        cmd.ExecuteNonQuery();

                        //Send Notification To Store
                        string deviceType = string.Empty;
                        string deviceToken = string.Empty;
                        string isNotificationAllowed = string.Empty;
                        ds = new DataSet();
                        // One command returns two result sets: the merchant device from the first
                        // login row for the store, then the store's notification setting.
                        string query = "SELECT DeivceTokenID, DeviceType  from tbl_mrch_login_details where storeid = @storeid;";
                        query = query + "select IsNotificationAllowed  from tbl_store_setting_details  where storeid = @storeid;";
                        cmd = new MySqlCommand(query, con);
                        cmd.Parameters.AddWithValue("@storeid", _objin.storeID);
                        adapter = new MySqlDataAdapter(cmd);
                        adapter.Fill(ds);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            deviceToken = Convert.ToString(ds.Tables[0].Rows[0]["DeivceTokenID"]);
                            deviceType = Convert.ToString(ds.Tables[0].Rows[0]["DeviceType"]);
                            // The setting is read only when a merchant device row exists;
                            // otherwise isNotificationAllowed stays empty and no push is sent.
                            isNotificationAllowed = ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 ? Convert.ToString(ds.Tables[1].Rows[0]["IsNotificationAllowed"]) : string.Empty;
                        }

                        // A push is sent only when the setting is exactly "1".
                        if (isNotificationAllowed == "1")
                        {
                            MsgDetail objSend = new MsgDetail();
                            // Only "ANDROID" uses the Android sender. Any other device type,
                            // including an empty one, goes to the iOS merchant sender, which flags
                            // new orders with Type "NEWORDER" instead of IsNewOrder.
                            if (deviceType == "ANDROID")
                            {
                                objSend.Title = "New Order Has Arrived !!";
                                objSend.TokenID = deviceToken;
                                objSend.OrderNo = _objin.OrderNo;
                                objSend.Message = "You Have Received New Order.";
                                objSend.AcceptOrderMessage = "You Have Received New Order.";
                                if (_objin.Order_Detail_Type == "GIFTCARD")
                                {
                                    objSend.Type = "GIFTCARDADMIN";
                                }
                                else
                                {
                                    objSend.IsNewOrder = "1";
                                }
                                string msg1 = CommonMethods.SendNotification(objSend);
                            }
                            else
                            {
                                objSend.Title = "You Have Received New Order.";
                                objSend.TokenID = deviceToken;
                                objSend.OrderNo = _objin.OrderNo;
                                objSend.Message = "You Have Received New Order.";
                                objSend.AcceptOrderMessage = "You Have Received New Order.";
                                if (_objin.Order_Detail_Type == "GIFTCARD")
                                {
                                    objSend.Type = "GIFTCARDADMIN";
                                }
                                else
                                {
                                    objSend.Type = "NEWORDER";
                                }
                                CommonMethods.IosSendNotificationMerchantApp(objSend);
                            }
                        }
                        // When the order used a gift card, its redeem rows for this order are set
                        // to Status 1. The affected row count is not checked, so zero matching
                        // rows is not an error.
                        if (_objin.Is_GiftCard_Redeemed == "1")
                        {
                            string redeemQuery = "Update gift_card_redeem_details set Status=1 where OrderNo=@orderno ";
                            cmd = new MySqlCommand(redeemQuery, con);
                            cmd.Parameters.AddWithValue("@orderno", _objin.OrderNo);
                            int redeemResult = cmd.ExecuteNonQuery();

                        }
                        //Update Order Payment Statud            
                        if (_objin.Order_Detail_Type == "GIFTCARD")
                        {
                            // Flags the purchased gift card as paid before the recipient is told
                            // about it.
                            string giftOrderQuery = "Update gift_card_order_details set Is_Payment_Done=1 where OrderNo=@orderno ";
                            string receiverEmail = string.Empty;
                            cmd = new MySqlCommand(giftOrderQuery, con);
                            cmd.Parameters.AddWithValue("@orderno", _objin.OrderNo);
                            int giftOrderResult = cmd.ExecuteNonQuery();
                            // A recipient customer id that is non-empty and not "0" means the card
                            // goes to a registered customer. That customer is looked up for an
                            // email and a device to notify; otherwise the order's own email
                            // address is used.
                            if (_objin.CustomerRecvID != string.Empty && _objin.CustomerRecvID != null && _objin.CustomerRecvID != "0")
                            {
                                string storeName = string.Empty;
                                string customerQuery = "select Device_Token,DeviceType,Email from tbl_customer_master where  customerid = @customerid;";
                                customerQuery = customerQuery + " select StoreName  from tbl_storemaster where storeid = @storeid;";

                                ds = new DataSet();
                                cmd = new MySqlCommand(customerQuery, con);
                                cmd.Parameters.AddWithValue("@customerid", _objin.CustomerRecvID);
                                cmd.Parameters.AddWithValue("@storeid", _objin.storeID);
                                adapter = new MySqlDataAdapter(cmd);
                                adapter.Fill(ds);

                                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {
                                    receiverEmail = Convert.ToString(ds.Tables[0].Rows[0]["Email"]);
                                    deviceToken = Convert.ToString(ds.Tables[0].Rows[0]["Device_Token"]);
                                    deviceType = Convert.ToString(ds.Tables[0].Rows[0]["DeviceType"]);
                                    MsgDetail objGiftMsg = new MsgDetail();
                                    // If the store lookup returns no row, storeName stays empty
                                    // and the message reads "For  Store." with a double space.
                                    if (ds.Tables[1].Rows.Count > 0)
                                    {
                                        storeName = Convert.ToString(ds.Tables[1].Rows[0]["StoreName"]);
                                    }
                                    if (deviceType == "ANDROID")
                                    {
                                        objGiftMsg.Title = "You Have Received A Gift Card For " + storeName + " Store.";
                                        objGiftMsg.TokenID = deviceToken;
                                        objGiftMsg.OrderNo = "";
                                        objGiftMsg.Message = "You Have Received A Gift Card For " + storeName + " Store.";
                                        objGiftMsg.AcceptOrderMessage = "";
                                        objGiftMsg.IsNewOrder = "";
                                        objGiftMsg.Type = "GIFTCARD";
                                        string msg1 = CommonMethods.SendNotification(objGiftMsg);
                                    }
                                    else
                                    {
                                        objGiftMsg.Title = "You Have Received A Gift Card For " + storeName + " Store.";
                                        objGiftMsg.TokenID = deviceToken;
                                        objGiftMsg.OrderNo = "";
                                        objGiftMsg.Message = "You Have Received A Gift Card For " + storeName + " Store.";
                                        objGiftMsg.AcceptOrderMessage = "";
                                        objGiftMsg.Type = "GIFTCARD";
                                        // The recipient gets the customer-app iOS sender, not the
                                        // merchant one used above. Here too, any device type other
                                        // than "ANDROID" lands in this branch.
                                        CommonMethods.IosSendNotification(objGiftMsg);
                                    }
                                }
                            }
                            else
                            {
                                // When there is no registered recipient, the email address stored
                                // on the order is used.
                                string emailQuery = "select email_address from tbl_order_master where  OrderNo = @orderno";
                                ds = new DataSet();
                                cmd = new MySqlCommand(emailQuery, con);
                                cmd.Parameters.AddWithValue("@orderno", _objin.OrderNo);
                                adapter = new MySqlDataAdapter(cmd);
                                adapter.Fill(ds);

                                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {
                                    receiverEmail = Convert.ToString(ds.Tables[0].Rows[0]["email_address"]);
                                }
                            }
                            // The receiver email is sent inside the transaction, before it
                            // commits; the sender confirmation waits until after the connection
                            // closes.
                            if (!string.IsNullOrEmpty(receiverEmail))
                                GiftCardEmailConfirmationToReceiver(receiverEmail, _objin.OrderNo);
                        }
                        // Add Order History List
                        cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con);
                        // Every paid order gets a history entry with status "Pending", gift-card
                        // orders included, even though their order status was set to "Delivered"
                        // above.
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@_action", "1");
                        cmd.Parameters.AddWithValue("@_orderNo", _objin.OrderNo);
                        cmd.Parameters.AddWithValue("@_dlboyID", 0);
                        cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                        cmd.Parameters.AddWithValue("@_processStatus", "Pending");
                        cmd.Parameters.AddWithValue("@_storeID", _objin.storeID);//New Order Arrived.
                        cmd.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Done By card.");
                        cmd.ExecuteNonQuery();

                        // The success result is set before the SMS step, so a failing SMS cannot
                        // turn an approved and recorded payment into a failure.
                        objResult.Status = "Success";
                        objResult.errorMessage = "Your Order Has Been Placed Successfully !!";
                        objResult.OrderNo = _objin.OrderNo;

                        #region MessageSendVonage
                        // The SMS alert has its own try, so its errors are logged under "SMS" and
                        // never reach the outer catch or the transaction decision.
                        try
                        {
                            string environment = string.Empty;
                            string settingQuery = "SELECT * FROM tbl_app_master_setting;";
                            DataTable dtSetting = new DataTable();
                            cmd = new MySqlCommand(settingQuery, con);
                            adapter = new MySqlDataAdapter(cmd);
                            adapter.Fill(dtSetting);

                            if (dtSetting.Rows.Count > 0)
                            {
                                environment = Convert.ToString(dtSetting.Rows[0]["EnvoirmentKeyValue"]);
                            }

                            // The alert goes to the store admin only when the first settings row
                            // has EnvoirmentKeyValue exactly "LIVE".
                            if (environment == "LIVE")
                            {
                                SMS.SendOrderAlertToStoreAdmin(_objin.OrderNo, _objin.Amount, _objin.storeID);
                            }
                        }
                        catch (System.Exception smsEx)
                        {
                            CommonMethods.ErrorLogEntryPanel("SMS", "PaymentCard", smsEx.Message, "0", "0", "Servise Side");
                        }
                        finally
                        {
                            // The finally sets the same success values again, so they hold whether
                            // or not the SMS attempt threw.
                            objResult.Status = "Success";
                            objResult.errorMessage = "Your Order Has Been Placed Successfully !!";
                            objResult.OrderNo = _objin.OrderNo;
                        }
                        #endregion

                    }
                    else
                    {
                        // A declined or failed gateway code is stored with action 2 and then
                        // committed, so the attempt stays on record even though the order is not
                        // marked paid.
                        cmd = new MySqlCommand("SP_App_SaveTransctionDetails", con);
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.AddWithValue("_action", 2);
                        cmd.Parameters.AddWithValue("_OrderNo", _objin.OrderNo);
                        cmd.Parameters.AddWithValue("_ResponseID", 0);
                        cmd.Parameters.AddWithValue("_ResponseText", paymentRes._paymentResponse.responsetext);
                        cmd.Parameters.AddWithValue("_AuthCode", paymentRes._paymentResponse.authcode);
                        cmd.Parameters.AddWithValue("_TransactonID", paymentRes._paymentResponse.transactionid);
                        cmd.Parameters.AddWithValue("_Type", "CARD");
                        cmd.Parameters.AddWithValue("_ResponseCode", paymentRes._paymentResponse.response_code);
                        cmd.Parameters.AddWithValue("_CvvResponse", paymentRes._paymentResponse.cvvresponse);
                        cmd.Parameters.AddWithValue("_AvsResponse", paymentRes._paymentResponse.avsresponse);
                        cmd.Parameters.AddWithValue("Transaction_type", "SALES");
                        cmd.ExecuteNonQuery();
                        objResult.Status = "Failed";
                        objResult.errorMessage = "Payment Did Not Get Done Sucessfully, Pleasse Try Again !!";
                        objResult.OrderNo = _objin.OrderNo;
                        // responsetext is returned only on this decline path, so the caller can
                        // show the gateway's own reason.
                        objResult.responsetext = paymentRes._paymentResponse.responsetext;
                        CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", paymentRes._paymentResponse.responsetext, "0", "0", "Servise Side");
                        transaction.Commit();
                        // Returning here skips the post-close block, so a declined order sends no
                        // store or gift-card emails; the finally still closes the connection.
                        return objResult;
                    }
                    // The approval commit comes only after every step above has succeeded; any
                    // exception before this point goes to the catch instead.
                    transaction.Commit();
                }
                else
                {
                    // The payment service reported a failure (status false). Its message is
                    // logged, nothing is written, and no Commit or Rollback is called before the
                    // connection closes.
                    objResult.Status = "Failed";
                    objResult.errorMessage = "Paymnet Did't Not Get Done Sucessfully, Pleasse Try Again !!";
                    objResult.OrderNo = _objin.OrderNo;
                    CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", paymentRes.message, "0", "0", "Servise Side");
                }


            }
            catch (System.Exception ex)
            {
                // This check reads the gateway result that was already parsed. A failure before
                // the reply arrived, or any non-"100" code, takes the rollback path.
                if (paymentRes != null && paymentRes._paymentResponse != null && paymentRes._paymentResponse.response_code == "100")
                    transaction.Commit(); // the card is charged: its payment record stays, so the order can still be refunded
                else
                    transaction.Rollback();
                CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", ex.Message, "0", "0", "Servise Side");
                objResult.Status = "Failed";
                objResult.errorMessage = "Something went wrong !!";
            }
            finally
            {
                // The connection closes on every path, including the early return after a decline.
                con.Close();
            }

            // Emails run only when the gateway said "100". This includes the case where a later
            // database step threw and the catch committed, so the returned Status can be "Failed"
            // while the emails still go out.
            if (paymentRes._paymentResponse.response_code == "100")

            {
                SendmailtoStoreOrderDetail(_objin.OrderNo, _objin.storeID);
                if (_objin.Order_Detail_Type == "GIFTCARD")
                {
                    // The sender confirmation is sent only for gift-card orders and only after the
                    // transaction is finished.
                    GiftCardEmailConfirmationToSender(_objin.OrderNo);
                }
            }
            return objResult;

        }


        public void PaymentFailedStockyQtyRollBack(string _orderNo)
        {
        }

        /// <summary>
        /// Form-encoded variant: posts to the URL in _objin.url and maps the query-string reply
        /// onto paymentcard properties by name. On approval it saves through SaveTransctionDetail
        /// and emails the store; on decline it logs action 2 and returns Failed.
        /// </summary>
        public paymentcard CustPaymentCard(paymentcard _objin)
        {
            string loginid = string.Empty;
            paymentcard objPaymentCard = new paymentcard();
            StreamWriter writer = null;
            paymentcard objResult = new paymentcard();
            string responseText = "";
            string postData = string.Empty;
            // Only the billing fields are URL-encoded. The credentials, amount and token are
            // appended exactly as given, and only the TEST body adds the phone number.
            if (_objin.envoirmentType == "TEST")
            {
                postData = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&type=sale&amount=" + _objin.Amount + "&encrypted_payment=" + _objin.PaymentToken + "&address1=" + HttpUtility.UrlEncode(_objin.adress1) + "&city=" + HttpUtility.UrlEncode(_objin.city) + "&state=" + HttpUtility.UrlEncode(_objin.state) + "&zip=" + HttpUtility.UrlEncode(_objin.zip) + "&email=" + HttpUtility.UrlEncode(_objin.email) + "&first_name=" + HttpUtility.UrlEncode(_objin.firstname) + "&last_name=" + HttpUtility.UrlEncode(_objin.lastname) + "&company=" + HttpUtility.UrlEncode(_objin.companyname) + "&phone=" + HttpUtility.UrlEncode(_objin.phone);
            }
            else
            {
                postData = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&type=sale&amount=" + _objin.Amount + "&encrypted_payment=" + _objin.PaymentToken + "&address1=" + HttpUtility.UrlEncode(_objin.adress1) + "&city=" + HttpUtility.UrlEncode(_objin.city) + "&state=" + HttpUtility.UrlEncode(_objin.state) + "&zip=" + HttpUtility.UrlEncode(_objin.zip) + "&email=" + HttpUtility.UrlEncode(_objin.email) + "&first_name=" + HttpUtility.UrlEncode(_objin.firstname) + "&last_name=" + HttpUtility.UrlEncode(_objin.lastname) + "&company=" + HttpUtility.UrlEncode(_objin.companyname);

            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_objin.url);
            request.Method = "POST";
            // this is important - make sure you specify type this way
            request.ContentLength = postData.Length;
            // The form content type matches the key=value&key=value body built above.
            request.ContentType = "application/x-www-form-urlencoded";
            request.KeepAlive = false;
            System.Net.ServicePointManager.Expect100Continue = true;
            // Both ServicePointManager settings are process-wide, so they also apply to every
            // later request made in this application, not just this one.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // write request data
            try
            {
                // GetRequestStream opens the connection; if it or the write throws, the catch
                // returns a generic Failed result and no charge is attempted.
                writer = new StreamWriter(request.GetRequestStream());
                writer.Write(postData);
            }
            catch (System.Exception)
            {
                if (writer != null)
                    writer.Close();
                objResult.Status = "Failed";
                objResult.errorMessage = "Something Went Wrong In Payment Processing  !! ";
                objResult.OrderNo = _objin.OrderNo;
                return objResult;
            }
            finally
            {
                // This runs on both the success and the failure path. Closing a StreamWriter twice
                // is harmless, and closing it here flushes the body before the response is
                // requested.
                if (writer != null)
                    writer.Close();
            }
            //Get the response string
            HttpWebResponse response1 = (HttpWebResponse)request.GetResponse();
            // GetResponse is outside any try, so HTTP errors and network failures surface to the
            // caller as exceptions, with no Failed result and no database write.
            using (StreamReader sr = new StreamReader(response1.GetResponseStream()))
            {
                responseText = sr.ReadToEnd();
                // The raw gateway reply is kept on the result as ResponseToken, whatever the
                // outcome.
                objResult.ResponseToken = responseText;
                sr.Close();
            }

            // Every public property of paymentcard is a candidate target, and reply keys are
            // matched to property names.
            PropertyInfo[] properties = typeof(paymentcard).GetProperties();
            paymentcard objResponse = new paymentcard();
            // Example: the reply "responsetext=OK&response_code=100" yields two keys, so only
            // responsetext and response_code are set on objResponse and every other property keeps
            // its default.
            NameValueCollection queryValues = HttpUtility.ParseQueryString(responseText);
            //Match 
            if (queryValues.Count > 0)
            {
                foreach (PropertyInfo property in properties)
                {
                    // Properties with no matching key get null here and are left to Parse, which
                    // decides whether to produce a value.
                    string rawValue = queryValues[property.Name];
                    // convert and set; may need some more intelligent parsing, depending
                    object parsedValue = Parse(property.PropertyType, rawValue);
                    // A null from Parse leaves the property at its default instead of overwriting
                    // it.
                    if (parsedValue == null) continue;
                    property.SetValue(objResponse, parsedValue, null);
                }

                #region SaveinDb 

                if (objResponse != null)
                {
                    // As in the JSON method, only "100" counts as approved. A reply without a
                    // response_code key leaves it null and is treated as a decline.
                    if (objResponse.response_code == "100")
                    {
                        // The gateway reply does not carry the order context, so the order, store
                        // and amounts are copied from the request before saving.
                        objResponse.OrderNo = _objin.OrderNo;
                        objResponse.storeID = _objin.storeID;
                        objResponse.Amount = _objin.Amount;
                        objResponse.delchargeAmount = _objin.delchargeAmount;
                        objResponse.tipAmount = _objin.tipAmount;
                        // The save result is not checked, so the method reports success even if
                        // that write did not apply.
                        int saveResult = SaveTransctionDetail(objResponse);

                    }
                    else
                    {
                        // The declined reply is logged through the shared helper with action 2,
                        // the same action the JSON method uses for declines.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 2));
                        _objListParam.Add(new MySqlParameter("_OrderNo", _objin.OrderNo));
                        _objListParam.Add(new MySqlParameter("_ResponseID", (object)0));
                        _objListParam.Add(new MySqlParameter("_ResponseText", objResponse.responsetext));
                        _objListParam.Add(new MySqlParameter("_AuthCode", objResponse.authcode));
                        _objListParam.Add(new MySqlParameter("_TransactonID", objResponse.transactionid));
                        _objListParam.Add(new MySqlParameter("_Type", "CARD"));
                        _objListParam.Add(new MySqlParameter("_ResponseCode", objResponse.response_code));
                        _objListParam.Add(new MySqlParameter("_CvvResponse", objResponse.cvvresponse));
                        _objListParam.Add(new MySqlParameter("_AvsResponse", objResponse.avsresponse));
                        _objListParam.Add(new MySqlParameter("Transaction_type", "SALES"));
                        _objMysqlhelper.SP_Responce_return("SP_App_SaveTransctionDetails", _objListParam.ToArray());
                        objResult.Status = "Failed";
                        objResult.errorMessage = "Paymnet Did't Not Completed Sucessfully !!";
                        objResult.OrderNo = _objin.OrderNo;
                        return objResult;
                    }
                }
                #endregion

            }
            else
            {
                // An empty reply parses to no keys at all, so the order is reported as failed and
                // nothing is written.
                objResult.Status = "Failed";
                objResult.errorMessage = "Paymnet Did't Not Completed Sucessfully !!";
                objResult.OrderNo = _objin.OrderNo;
                return objResult;
            }
            // Reached only after an approved code has been saved; the store is then emailed the
            // order details.
            objResult.Status = "Success";
            objResult.errorMessage = "You Have Received New Order !!";
            objResult.OrderNo = _objin.OrderNo;
            SendmailtoStoreOrderDetail(_objin.OrderNo, _objin.storeID);
            return objResult;
        }
    }
}
