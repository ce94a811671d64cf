/*
 * Records card payments for orders in MySQL and alerts the store about new orders.
 * CustPaymentCardTrans posts card details to a gateway itself and reads its query-string reply,
 * while PaymentCardWebsite takes a gateway result the caller already holds. Both open one
 * connection and begin a transaction on it. On a response_code of "100" they run the same chain of
 * stored procedures (transaction details with action 1, payment details, payment-completed flag,
 * notification record, order history), push a notification to the store's device and email the
 * store through SendmailtoStoreOrderDetail. Any other code stores the transaction details with
 * action 2 and reports "Failed", and an exception in the main try calls Rollback and returns a
 * generic failure, with the finally blocks closing the connection.
 */
using Allarel.BL.WebSiteApi;
using Allarel.SMSHelper;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Nexmo.Api;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// Summary description for DbCustomerCard
    /// </summary>
    public partial class DbCustomerCard
    {
        /// <summary>
        /// To Implement Card Payment from Mobile App
        /// </summary>
        public paymentcard CustPaymentCardTrans(paymentcard _objin)
        {
            // Paymentapi is filled in only in the TEST branch, where it is serialized as the JSON
            // body of a separate create-transaction request.
            Paymentapi paymentdata = new Paymentapi();
            string Constr = CommonMethods._ConStr;
            MySqlConnection ConObj;
            MySqlDataAdapter DAObj;
            MySqlCommand COmmObj;
            DataSet dsRead;
            string Str = string.Empty;
            paymentcard objOut = new paymentcard();
            // myWriter is declared outside the inner try so that both its catch and its finally
            // can close the writer, whether the write failed or finished.
            System.IO.StreamWriter myWriter = null;


            //--------------------------------------------------------------Payment Send Response In API-------------------------------//
            paymentcard Readcard = new paymentcard();
            SaveOrder objorder = new SaveOrder();
            String document = "";
            string Detail = string.Empty;
            // The connection is opened and the transaction begun before the outer try, so an
            // exception from Open or BeginTransaction is not caught by this method's catch and
            // goes straight to the caller.
            ConObj = new MySqlConnection(Constr);
            ConObj.Open();
            MySqlTransaction mytransaction = null;
            mytransaction = ConObj.BeginTransaction();
            try
            {
               
               
                    // The comparison with "TEST" is exact and case-sensitive; any other value,
                    // including null, takes the else branch, which builds the same form string
                    // without the phone field.
                    if (_objin.envoirmentType == "TEST")
                    {
                        // Form body made of name=value pairs joined by '&'. In both branches this
                        // Str is the body later posted to _objin.url, whose parsed reply decides
                        // success or failure.
                        Str = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&type=sale&amount=" + _objin.Amount + "&encrypted_payment=" +
                    _objin.PaymentToken + "&address1=" + _objin.adress1 + "&city=" + _objin.city + "&state="
                    + _objin.state + "&zip=" + _objin.zip + "&email=" + _objin.email + "&first_name=" + _objin.firstname + "&last_name=" + _objin.lastname + "&company=" + _objin.companyname + "&phone=" + _objin.phone + "";


                        // The same credentials, amount and card token also go into a JSON object
                        // for the create-transaction endpoint, with billing data copied from the
                        // request and country fixed to "USA".
                        paymentdata.username = _objin.paymentgetwayusername;
                        paymentdata.password = _objin.paymentgetwaypassword;

                        paymentdata.cardInfo = new CardInfo();
                        paymentdata.cardInfo.type = "sales";
                        paymentdata.cardInfo.amount = _objin.Amount;
                        paymentdata.cardInfo.encrypted_payment = _objin.PaymentToken;



                        paymentdata.billingInfo = new BillingInfo();
                        paymentdata.billingInfo.first_name = _objin.firstname;
                        paymentdata.billingInfo.last_name = _objin.lastname;
                        paymentdata.billingInfo.company = _objin.companyname;
                        paymentdata.billingInfo.address1 = _objin.adress1;
                        paymentdata.billingInfo.address2 = _objin.adress1;
                        paymentdata.billingInfo.city = _objin.city;
                        paymentdata.billingInfo.state = _objin.state;
                        paymentdata.billingInfo.zip = _objin.zip;
                        paymentdata.billingInfo.country = "USA";
                        paymentdata.billingInfo.phone = _objin.phone;
                        paymentdata.billingInfo.fax = "";
                        paymentdata.billingInfo.email = "";


                        paymentdata.shippingInfo = new ShippingInfo();
                        // JavaScriptSerializer writes public properties by name, so the JSON keys
                        // follow the Paymentapi, CardInfo, BillingInfo and ShippingInfo property
                        // names, with ShippingInfo sent with its default values.
                        string requestJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(paymentdata);
                        System.Net.WebRequest request = System.Net.WebRequest.Create("http://payment-tunnel.example/api/transaction/create-transaction");
                        request.Method = "POST";
                        request.ContentType = "application/json";
                        // StreamWriter(Stream) writes UTF-8 without a byte order mark, so this
                        // byte count matches what the writer below puts on the stream. For
                        // example, "é" counts as 2 bytes, not 1 char.
                        request.ContentLength = System.Text.Encoding.UTF8.GetByteCount(requestJson);
                        using (var writers = new System.IO.StreamWriter(request.GetRequestStream()))
                        {
                            writers.Write(requestJson);
                        }
                        // HttpWebRequest.GetResponse throws WebException for a non-success HTTP
                        // status. That exception reaches the outer catch, which calls Rollback and
                        // returns "Something went wrong !!".
                        var httpResponse = (System.Net.HttpWebResponse)request.GetResponse();
                        var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream());
                        document = streamReader.ReadToEnd();
                        // If the reply body is empty or the JSON literal null, DeserializeObject
                        // returns null, and reading status throws NullReferenceException, which
                        // also ends in the outer catch.
                        var resDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<_paymentResDetails>(document);
                        if (resDetails.status == true)
                        {

                        }
                        else
                        {
                            document = "0";
                        }
                    }
                    else
                    {
                        Str = "username=" + _objin.paymentgetwayusername + "&password=" + _objin.paymentgetwaypassword + "&type=sale&amount=" + _objin.Amount + "&encrypted_payment=" +
                    _objin.PaymentToken + "&address1=" + _objin.adress1 + "&city=" + _objin.city + "&state="
                    + _objin.state + "&zip=" + _objin.zip + "&email=" + _objin.email + "&first_name=" + _objin.firstname + "&last_name=" + _objin.lastname + "&company=" + _objin.companyname + "";
                    }
               

                // The form post goes to the URL the caller supplies in _objin.url, in both the
                // TEST and the other environment.
                System.Net.HttpWebRequest objrequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_objin.url);   //Create web request object
                objrequest.Method = "POST";
                objrequest.ContentLength = System.Text.Encoding.UTF8.GetByteCount(Str);
                objrequest.ContentType = "application/x-www-form-urlencoded";
                // With KeepAlive false the connection is closed after this single request and not
                // reused.
                objrequest.KeepAlive = false;
                // ServicePointManager settings are static, so Expect100Continue, the allowed
                // protocols and the certificate callback set here apply to every later request in
                // the process, not only this one.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                // The callback accepts a server certificate only when validation reported
                // SslPolicyErrors.None, so any name, chain or availability error rejects the
                // connection.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None);
                try
                {
                    // Only opening and writing the request stream are guarded by this inner try.
                    // Failures from GetResponse further down are not caught here.
                    myWriter = new System.IO.StreamWriter(objrequest.GetRequestStream());
                    myWriter.Write(Str);
                }
                catch (Exception e)
                {
                    if (myWriter != null)
                        myWriter.Close();
                    // A failed write returns "Failed" with the order number. The outer finally
                    // still runs and closes the connection, because this return is inside the
                    // outer try.
                    Readcard.Status = "Failed";
                    Readcard.errorMessage = "Something Went Wrong In Payment Processing  !! ";
                    Readcard.OrderNo = _objin.OrderNo;
                    return Readcard;
                }
                finally
                {
                    // Closing the writer flushes Str and closes the request stream. The body must
                    // be complete before GetResponse is called below.
                    if (myWriter != null)
                        myWriter.Close();
                }

                // Exceptions from GetResponse, such as timeouts or error statuses, go to the outer
                // catch.
                System.Net.HttpWebResponse objresponse = (System.Net.HttpWebResponse)objrequest.GetResponse();

                using (System.IO.StreamReader responseStream = new System.IO.StreamReader(objresponse.GetResponseStream()))
                {
                    document = responseStream.ReadToEnd();
                    // Readcard carries the raw gateway reply in ResponseToken on every return from
                    // here on, including the failure and catch paths.
                    Readcard.ResponseToken = document;
                    responseStream.Close();

                }

                // Every public property of paymentcard is a possible target. A reply key equal to
                // a property name fills that property.
                PropertyInfo[] properties = typeof(paymentcard).GetProperties();

                paymentcard card = new paymentcard();


                // ParseQueryString URL-decodes the reply into pairs with case-insensitive keys.
                // For example, "response_code=100&authcode=A1" gives result["response_code"] ==
                // "100" and result["authcode"] == "A1", and any missing key reads as null.
                System.Collections.Specialized.NameValueCollection result = System.Web.HttpUtility.ParseQueryString(document);

                // An empty reply gives Count 0. The whole block below is skipped, and the method
                // falls through to the final return with Status still unset.
                if (result.Count > 0)
                {
                    foreach (PropertyInfo property in properties)
                    {
                        // Properties with no matching key get item null. Whatever Parse returns, a
                        // null result is skipped, so the property keeps its default on card.
                        string item = result[property.Name];
                        object value = Parse(property.PropertyType, item);

                        if (value == null)
                        {
                            continue;
                        }

                        // Values are set on the fresh card object, not on _objin or Readcard. The
                        // request's own fields stay as the caller sent them.
                        property.SetValue(card, value, null);
                    }
                    if (card != null)
                    {
                        // Only the exact string "100" takes the success path. Any other code, or a
                        // missing one, goes to the else branch.
                        if (card.response_code == "100")
                        {
                            // These copies only change card. The procedures below take order
                            // number, store and amounts from _objin, and take only the gateway
                            // fields (responsetext, authcode, transactionid, response_code,
                            // cvvresponse, avsresponse) from card.
                            card.OrderNo = _objin.OrderNo;
                            card.storeID = _objin.storeID;
                            card.Amount = _objin.Amount;
                            card.delchargeAmount = _objin.delchargeAmount;
                            card.tipAmount = _objin.tipAmount;
                            ////Save Transction Deatis
                            COmmObj = new MySqlCommand("SP_App_SaveTransctionDetails", ConObj);
                            // The same procedure and parameter list serve both outcomes. _action
                            // is 1 here on success and 2 in the else branch below.
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            COmmObj.Parameters.AddWithValue("_action", 1);
                            COmmObj.Parameters.AddWithValue("_OrderNo", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("_ResponseID", 0);

                            COmmObj.Parameters.AddWithValue("_ResponseText", card.responsetext);
                            COmmObj.Parameters.AddWithValue("_AuthCode", card.authcode);
                            COmmObj.Parameters.AddWithValue("_TransactonID", card.transactionid);
                            COmmObj.Parameters.AddWithValue("_Type", "CARD");
                            COmmObj.Parameters.AddWithValue("_ResponseCode", card.response_code);
                            COmmObj.Parameters.AddWithValue("_CvvResponse", card.cvvresponse);
                            COmmObj.Parameters.AddWithValue("_AvsResponse", card.avsresponse);
                            COmmObj.Parameters.AddWithValue("Transaction_type", "SALES");
                            COmmObj.ExecuteNonQuery();
                            COmmObj.Dispose();
                            //Save Pyment Deatis
                            COmmObj = new MySqlCommand("SP_App_SavePayment_Details", ConObj);
                            // Stores a CARD payment of _objin.Amount against the order number.
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            COmmObj.Parameters.AddWithValue("_Payment_Type", "CARD");
                            COmmObj.Parameters.AddWithValue("_OrderNumber", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("_Amount", _objin.Amount);
                            COmmObj.ExecuteNonQuery();
                            COmmObj.Dispose();
                            ////Update Ispaymenrt Completed
                            COmmObj = new MySqlCommand("SP_App_IsPaymentCompleted", ConObj);
                            // Flags the order complete (_IsComplete 1) with process status
                            // "Pending" and passes the tip and amount with it.
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            COmmObj.Parameters.AddWithValue("_ORDERNO", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("_IsComplete", 1);
                            COmmObj.Parameters.AddWithValue("_tipAmount", _objin.tipAmount);
                            COmmObj.Parameters.AddWithValue("_amount", _objin.Amount);
                            COmmObj.Parameters.AddWithValue("_PaymentType", "CARD");
                            COmmObj.Parameters.AddWithValue("_processStatus", "Pending");
                            COmmObj.ExecuteNonQuery();


                            //SP_App_SaveOrder_Notification-Save data for notification To Dlboy

                            COmmObj = new MySqlCommand("SP_App_SaveOrder_Notification", ConObj);
                            // Inserts a notification record for the order with _ACTION 1, status
                            // "Pending" and the store ID.
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            COmmObj.Parameters.AddWithValue("_ACTION", 1);
                            COmmObj.Parameters.AddWithValue("_ORDERNO", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");
                            COmmObj.Parameters.AddWithValue("_STOREID", _objin.storeID);
                            COmmObj.ExecuteNonQuery();

                            //********************************for Store********************************//
                            string devicetype = string.Empty;
                            string tokenID = string.Empty;
                            string Isnotificationallowed = string.Empty;
                            dsRead = new DataSet();
                            // StrQuery._query13 builds the query text from storeID, and only the
                            // first row is read. With no rows, the three strings stay empty, so
                            // Isnotificationallowed is not "1" and no push is sent.
                            COmmObj = new MySqlCommand(StrQuery._query13(_objin.storeID), ConObj);
                            DAObj = new MySqlDataAdapter(COmmObj);
                            DAObj.Fill(dsRead);
                            if (dsRead.Tables[0].Rows.Count > 0)
                            {
                                tokenID = Convert.ToString(dsRead.Tables[0].Rows[0]["DeivceTokenID"]);
                                devicetype = Convert.ToString(dsRead.Tables[0].Rows[0]["DeviceType"]);
                                Isnotificationallowed = Convert.ToString(dsRead.Tables[0].Rows[0]["IsNotificationAllowed"]);
                            }
                            // The store gets a push only when its IsNotificationAllowed column
                            // reads exactly "1".
                            if (Isnotificationallowed == "1")
                            {
                                MsgDetail objMsg = new MsgDetail();
                                // Only the exact value "ANDROID" uses SendNotification. Every
                                // other device type, including an empty one, goes to the iOS
                                // merchant-app sender with Type "NEWORDER".
                                if (devicetype == "ANDROID")
                                {
                                    objMsg.Title = "New Order Has Arrived !!";
                                    objMsg.TokenID = tokenID;
                                    objMsg.OrderNo = _objin.OrderNo;
                                    objMsg.Message = "You Have Received New Order.";
                                    objMsg.AcceptOrderMessage = "You Have Received New Order.";
                                    objMsg.IsNewOrder = "1";
                                    string _store = CommonMethods.SendNotification(objMsg);
                                }
                                else
                                {
                                    objMsg.Title = "You Have Received New Order.";
                                    objMsg.TokenID = tokenID;
                                    objMsg.OrderNo = _objin.OrderNo;
                                    objMsg.Message = "You Have Received New Order.";
                                    objMsg.AcceptOrderMessage = "You Have Received New Order.";
                                    objMsg.Type = "NEWORDER";
                                    CommonMethods.IosSendNotificationMerchantApp(objMsg);
                                }

                            }

                            ////SaveLoginType


                            COmmObj = new MySqlCommand("SP_App_Add_Order_History_Details", ConObj);
                            // Adds an order history entry with action "1", no delivery person (0)
                            // and status "Pending".
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            COmmObj.Parameters.AddWithValue("@_action", "1");
                            COmmObj.Parameters.AddWithValue("@_orderNo", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("@_dlboyID", 0);
                            COmmObj.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                            COmmObj.Parameters.AddWithValue("@_processStatus", "Pending");
                            COmmObj.Parameters.AddWithValue("@_storeID", _objin.storeID);
                            COmmObj.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Done By card.");

                            COmmObj.ExecuteNonQuery();

                            //SaveLoginType End
                        }
                        else
                        {
                            //Save Transction Deatis
                            COmmObj = new MySqlCommand("SP_App_SaveTransctionDetails", ConObj);
                            COmmObj.CommandType = CommandType.StoredProcedure;
                            // Unlike the success path, the failure record takes responsetext,
                            // authcode, transactionid and the other response fields from _objin,
                            // not from the parsed card.
                            COmmObj.Parameters.AddWithValue("_action", 2);
                            COmmObj.Parameters.AddWithValue("_OrderNo", _objin.OrderNo);
                            COmmObj.Parameters.AddWithValue("_ResponseID", 0);

                            COmmObj.Parameters.AddWithValue("_ResponseText", _objin.responsetext);
                            COmmObj.Parameters.AddWithValue("_AuthCode", _objin.authcode);
                            COmmObj.Parameters.AddWithValue("_TransactonID", _objin.transactionid);
                            COmmObj.Parameters.AddWithValue("_Type", "CARD");
                            COmmObj.Parameters.AddWithValue("_ResponseCode", _objin.response_code);
                            COmmObj.Parameters.AddWithValue("_CvvResponse", _objin.cvvresponse);
                            COmmObj.Parameters.AddWithValue("_AvsResponse", _objin.avsresponse);
                            COmmObj.Parameters.AddWithValue("Transaction_type", "SALES");
                            COmmObj.ExecuteNonQuery();

                            // The failure result carries the order number and a fixed message. No
                            // notification, history entry or email is produced on this path.
                            Readcard.Status = "Failed";
                            Readcard.errorMessage = "Paymnet Did't Not Completed Sucessfully !!";
                            Readcard.OrderNo = _objin.OrderNo;
                            return Readcard;
                        }
                    }
                    // Commit comes before the store email, so SendmailtoStoreOrderDetail is called
                    // only after Commit has returned.
                    mytransaction.Commit();
                    ConObj.Close();

                    Readcard.Status = "Success";
                    Readcard.errorMessage = "You Have Received New Order !!";
                    Readcard.OrderNo = _objin.OrderNo;

                    // The order number and store ID are passed on, and the mail helper does its
                    // own lookups from them.
                    SendmailtoStoreOrderDetail(_objin.OrderNo, _objin.storeID);

                    return Readcard;
                }

            }
            catch (Exception ex)
            {
                // Every uncaught exception from the steps above, such as an HTTP error, a parse
                // error or a stored procedure failure, ends here. The result gets a generic
                // message and no order number.
                mytransaction.Rollback();
                Readcard.Status = "Failed";
                Readcard.errorMessage = "Something went wrong !!";
                return Readcard;
            }
            finally
            {
                ConObj.Close();
            }
            // Reached only when the reply parsed to no pairs, because every parsed reply returns
            // from either the success or the failure branch above.
            return Readcard;
        }

        /// <summary>
        /// To Implement card payment in Website
        /// </summary>
        public _paymentResponseDataWebsite PaymentCardWebsite(_paymentResponseDataWebsite _objin)
        {

            Paymentapi paymentdata = new Paymentapi();
            string Constr = CommonMethods._ConStr;
            MySqlConnection ConObj;
            MySqlDataAdapter DAObj;
            MySqlCommand COmmObj;
            DataSet dsRead, dsSMSAdminAlertSetting, dsread, ds;
            string Str = string.Empty;
            paymentcard objOut = new paymentcard();
            // Nothing is sent to a gateway here. The caller passes the gateway result fields in
            // _objin, and this method only records them, notifies and emails.
            _paymentResponseDataWebsite Readcard = new _paymentResponseDataWebsite();
            SaveOrder objorder = new SaveOrder();
            String document = "";
            string Detail = string.Empty;
            ConObj = new MySqlConnection(Constr);
            ConObj.Open();
            MySqlTransaction mytransaction = null;
            string lat = "0";
            string lon = "0";
            // Filled from tbl_app_master_setting after the order is saved. The store admin SMS is
            // sent only when it equals "LIVE".
            string envoirmentKeyValue = "";
            // As in CustPaymentCardTrans, opening the connection and beginning the transaction
            // happen before the try, so their exceptions are not caught here.
            mytransaction = ConObj.BeginTransaction();
            try
            {
                // Only the exact code "100" counts as a paid order. Everything else records a
                // failed transaction with _action 2 and returns "Failed".
                if (_objin.response_code == "100")
                {
                    ////Save Transction Deatis
                    COmmObj = new MySqlCommand("SP_App_SaveTransctionDetails", ConObj);
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("_action", 1);
                    COmmObj.Parameters.AddWithValue("_OrderNo", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("_ResponseID", 0);

                    COmmObj.Parameters.AddWithValue("_ResponseText", _objin.responsetext);
                    COmmObj.Parameters.AddWithValue("_AuthCode", _objin.authcode);
                    COmmObj.Parameters.AddWithValue("_TransactonID", _objin.transactionid);
                    COmmObj.Parameters.AddWithValue("_Type", "CARD");
                    COmmObj.Parameters.AddWithValue("_ResponseCode", _objin.response_code);
                    COmmObj.Parameters.AddWithValue("_CvvResponse", _objin.cvvresponse);
                    COmmObj.Parameters.AddWithValue("_AvsResponse", _objin.avsresponse);
                    COmmObj.Parameters.AddWithValue("Transaction_type", "SALES");

                    COmmObj.ExecuteNonQuery();
                    COmmObj.Dispose();
                    //Save Pyment Deatis

                    COmmObj = new MySqlCommand("SP_App_SavePayment_Details", ConObj);
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("_Payment_Type", "CARD");
                    COmmObj.Parameters.AddWithValue("_OrderNumber", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("_Amount", _objin.Amount);
                    COmmObj.ExecuteNonQuery();
                    COmmObj.Dispose();

                    ////Update Ispaymenrt Completed
                    COmmObj = new MySqlCommand("SP_App_IsPaymentCompleted", ConObj);
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("_ORDERNO", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("_IsComplete", 1);
                    COmmObj.Parameters.AddWithValue("_tipAmount", _objin.tipAmount);
                    COmmObj.Parameters.AddWithValue("_amount", _objin.Amount);
                    COmmObj.Parameters.AddWithValue("_PaymentType", "CARD");

                    // Gift card orders are marked "Delivered" right away. Every other order type
                    // is set to "Pending" for the store to process.
                    if (_objin.Order_Detail_Type == "GIFTCARD")
                    {
                        COmmObj.Parameters.AddWithValue("_processStatus", "Delivered");

                    }
                    else
                    {
                        COmmObj.Parameters.AddWithValue("_processStatus", "Pending");

                    }
                    COmmObj.ExecuteNonQuery();


                    //SP_App_SaveOrder_Notification-Save data for notification To Dlboy

                    COmmObj = new MySqlCommand("SP_App_SaveOrder_Notification", ConObj);
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("_ACTION", 1);
                    COmmObj.Parameters.AddWithValue("_ORDERNO", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("_PROCESSSTATUS", "Pending");

                    COmmObj.Parameters.AddWithValue("_STOREID", _objin.storeID);
                    COmmObj.ExecuteNonQuery();

                    DataSet dsQty = new DataSet();
                    //********************************IS VIRTUAL or Physical*******************//
                    COmmObj = new MySqlCommand(StrQuery._query16(_objin.orderNumber), ConObj);
                    DAObj = new MySqlDataAdapter(COmmObj);
                    DAObj.Fill(dsQty);
                    // IsVirtualItem is set once, before the loop. A row whose IsVirtual converts
                    // to an empty string (DBNull does) keeps the value left by the previous row,
                    // or "0" on the first row.
                    string IsVirtualItem = "0";
                    if (dsQty.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr_dsQty in dsQty.Tables[0].Rows)
                        {
                            if (Convert.ToString(dr_dsQty["IsVirtual"]) != null && Convert.ToString(dr_dsQty["IsVirtual"]) != string.Empty)
                            {
                                IsVirtualItem = Convert.ToString(dr_dsQty["IsVirtual"]);
                            }

                            // Each row whose IsVirtual ends up other than "1" gets one
                            // SP_App_CustomerCancelledOrder call with _action 4, its own Qty and
                            // UpcCode, and delboyid 0. Rows flagged "1" are skipped.
                            if (IsVirtualItem != "1")
                            {
                                COmmObj = new MySqlCommand("SP_App_CustomerCancelledOrder", ConObj);
                                COmmObj.CommandType = CommandType.StoredProcedure;
                                COmmObj.Parameters.AddWithValue("_action", 4);
                                COmmObj.Parameters.AddWithValue("processstatus", "Cancelled");
                                COmmObj.Parameters.AddWithValue("orderno", _objin.orderNumber);
                                COmmObj.Parameters.AddWithValue("storeid", _objin.storeID);
                                COmmObj.Parameters.AddWithValue("itemqty", Convert.ToString(dr_dsQty["Qty"]));
                                COmmObj.Parameters.AddWithValue("upccode", Convert.ToString(dr_dsQty["UpcCode"]));
                                COmmObj.Parameters.AddWithValue("delboyid", 0);
                                COmmObj.ExecuteNonQuery();
                                COmmObj.Dispose();
                            }
                        }
                    }


                    //********************************for Store********************************//
                    string devicetype = string.Empty;
                    string tokenID = string.Empty;
                    string Isnotificationallowed = string.Empty;
                    dsRead = new DataSet();
                    // Same store device lookup as in CustPaymentCardTrans: first row only, and no
                    // push unless IsNotificationAllowed is "1".
                    COmmObj = new MySqlCommand(StrQuery._query13(_objin.storeID), ConObj);
                    DAObj = new MySqlDataAdapter(COmmObj);
                    DAObj.Fill(dsRead);
                    if (dsRead.Tables[0].Rows.Count > 0)
                    {
                        tokenID = Convert.ToString(dsRead.Tables[0].Rows[0]["DeivceTokenID"]);
                        devicetype = Convert.ToString(dsRead.Tables[0].Rows[0]["DeviceType"]);
                        Isnotificationallowed = Convert.ToString(dsRead.Tables[0].Rows[0]["IsNotificationAllowed"]);
                    }
                    if (Isnotificationallowed == "1")
                    {
                        MsgDetail objMsg = new MsgDetail();
                        if (devicetype == "ANDROID")
                        {
                            objMsg.Title = "New Order Has Arrived !!";
                            objMsg.TokenID = tokenID;
                            objMsg.OrderNo = _objin.orderNumber;
                            objMsg.Message = "You Have Received New Order.";
                            objMsg.AcceptOrderMessage = "You Have Received New Order.";
                            // For gift card orders the Android push gets Type "GIFTCARDADMIN" and
                            // no IsNewOrder. Other orders get IsNewOrder "1".
                            if (_objin.Order_Detail_Type == "GIFTCARD")
                            {
                                objMsg.Type = "GIFTCARDADMIN";
                            }
                            else
                            {
                                objMsg.IsNewOrder = "1";
                            }
                            string _store = CommonMethods.SendNotification(objMsg);
                        }
                        else
                        {
                            objMsg.Title = "You Have Received New Order.";
                            objMsg.TokenID = tokenID;
                            objMsg.OrderNo = _objin.orderNumber;
                            objMsg.Message = "You Have Received New Order.";
                            objMsg.AcceptOrderMessage = "You Have Received New Order.";
                            // The iOS merchant push uses Type "GIFTCARDADMIN" for gift cards and
                            // "NEWORDER" for everything else.
                            if (_objin.Order_Detail_Type == "GIFTCARD")
                            {
                                objMsg.Type = "GIFTCARDADMIN";
                            }
                            else
                            {
                                objMsg.Type = "NEWORDER";
                            }
                            CommonMethods.IosSendNotificationMerchantApp(objMsg);
                        }

                    }
                    // When the order redeemed a gift card, its redeem rows are set to Status 1.
                    // OrderNo is bound as a parameter.
                    if (_objin.Is_GiftCard_Redeemed == "1")
                    {
                        string Query = "Update gift_card_redeem_details set Status=1 where OrderNo=@OrderNo ";
                        COmmObj = new MySqlCommand(Query, ConObj);
                        COmmObj.Parameters.AddWithValue("@OrderNo", _objin.orderNumber);
                        int result = COmmObj.ExecuteNonQuery();
                    }

                    if (_objin.Order_Detail_Type == "GIFTCARD")
                    {
                        // Marks the gift card order row as paid. The receiver's email and device
                        // are then looked up so they can be told about the gift.
                        string Query = "Update gift_card_order_details set Is_Payment_Done=1 where OrderNo=@OrderNo ";
                        string Receiver = string.Empty;


                        COmmObj = new MySqlCommand(Query, ConObj);
                        COmmObj.Parameters.AddWithValue("@OrderNo", _objin.orderNumber);
                        int result = COmmObj.ExecuteNonQuery();

                        // Receiver data comes from the recipient's customer record when
                        // CustomerRecvID is set and not "0". Otherwise only the order's
                        // email_address is read, and no push is sent.
                        if (_objin.CustomerRecvID != string.Empty && _objin.CustomerRecvID != null && _objin.CustomerRecvID != "0")
                        {
                            //Get CustomerRecivver Device Details
                            string Query1 = "select Device_Token,DeviceType,Email from tbl_customer_master where  customerid = @CustomerID";

                            dsRead = new DataSet();
                            COmmObj = new MySqlCommand(Query1, ConObj);
                            COmmObj.Parameters.AddWithValue("@CustomerID", _objin.CustomerRecvID);
                            DAObj = new MySqlDataAdapter(COmmObj);
                            DAObj.Fill(dsRead);
                            if (dsRead.Tables.Count > 0)
                            {
                                if (dsRead.Tables[0].Rows.Count > 0)
                                {
                                    Receiver = Convert.ToString(dsRead.Tables[0].Rows[0]["Email"]);
                                    tokenID = Convert.ToString(dsRead.Tables[0].Rows[0]["Device_Token"]);
                                    devicetype = Convert.ToString(dsRead.Tables[0].Rows[0]["DeviceType"]);
                                    MsgDetail objMsg = new MsgDetail();
                                    // The recipient's push goes through SendNotification for
                                    // "ANDROID" and through IosSendNotification otherwise, not
                                    // through the merchant-app sender used for the store.
                                    if (devicetype == "ANDROID")
                                    {
                                        objMsg.Title = "You Have Received A Gift Card.";
                                        objMsg.TokenID = tokenID;
                                        objMsg.OrderNo = "";
                                        objMsg.Message = "You Have Received A Gift Card.";
                                        objMsg.AcceptOrderMessage = "";
                                        objMsg.IsNewOrder = "";
                                        objMsg.Type = "GIFTCARD";
                                        string _dlboy = CommonMethods.SendNotification(objMsg);
                                    }
                                    else
                                    {
                                        objMsg.Title = "You Have Received A Gift Card.";
                                        objMsg.TokenID = tokenID;
                                        objMsg.OrderNo = "";
                                        objMsg.Message = "You Have Received A Gift Card.";
                                        objMsg.AcceptOrderMessage = "";
                                        objMsg.Type = "GIFTCARD";
                                        CommonMethods.IosSendNotification(objMsg);
                                    }
                                }
                            }
                        }
                        else
                        {
                            string Query1 = "select email_address from tbl_order_master where  OrderNo = @OrderNo";
                            dsRead = new DataSet();
                            COmmObj = new MySqlCommand(Query1, ConObj);
                            COmmObj.Parameters.AddWithValue("@OrderNo", _objin.orderNumber);
                            DAObj = new MySqlDataAdapter(COmmObj);
                            DAObj.Fill(dsRead);
                            if (dsRead.Tables.Count > 0)
                            {
                                if (dsRead.Tables[0].Rows.Count > 0)
                                {
                                    Receiver = Convert.ToString(dsRead.Tables[0].Rows[0]["email_address"]);
                                }
                            }
                        }



                        // The receiver email is sent only when a non-empty address was found. A
                        // missing customer row or a blank column skips it.
                        if (!string.IsNullOrEmpty(Receiver))
                            GiftCardEmailConfirmationToReceiver(Receiver, _objin.orderNumber);

                    }


                    ////SaveLoginType

                    COmmObj = new MySqlCommand("SP_App_Add_Order_History_Details", ConObj);
                    // Same history entry as the mobile path: action "1", status "Pending",
                    // delivery person 0.
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("@_action", "1");
                    COmmObj.Parameters.AddWithValue("@_orderNo", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("@_dlboyID", 0);
                    COmmObj.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    COmmObj.Parameters.AddWithValue("@_processStatus", "Pending");
                    COmmObj.Parameters.AddWithValue("@_storeID", _objin.storeID);
                    COmmObj.Parameters.AddWithValue("@_Descripation", "New Order Arrived And Payment Done By card.");

                    COmmObj.ExecuteNonQuery();
                    // The result is marked Success before the SMS step, so the SMS outcome does
                    // not change it.
                    Readcard.status = "Success";
                    Readcard.errorMessage = "Your Order Has Been Placed Successfully !!";
                    Readcard.orderNumber = _objin.orderNumber;
                    SendmailtoStoreOrderDetail(_objin.orderNumber, _objin.storeID);
                    try
                    {
                        string SendSMS = string.Empty;
                        // Only the first settings row is read. With no rows, envoirmentKeyValue
                        // stays "" and no SMS is sent.
                        string CommString = "SELECT * FROM tbl_app_master_setting;";
                        DataTable dt1 = new DataTable();
                        COmmObj = new MySqlCommand(CommString, ConObj);
                        DAObj = new MySqlDataAdapter(COmmObj);
                        DAObj.Fill(dt1);
                        if (dt1.Rows.Count > 0)
                        {
                            envoirmentKeyValue = Convert.ToString(dt1.Rows[0]["EnvoirmentKeyValue"]);
                        }

                        if (envoirmentKeyValue == "LIVE")
                            SMSHelper.SMS.SendOrderAlertToStoreAdmin(_objin.orderNumber, _objin.Amount, _objin.storeID);
                    }
                    catch (Exception ex)
                    {
                        // SMS errors are logged and swallowed here, so they never reach the outer
                        // catch and do not cause Rollback.
                        CommonMethods.ErrorLogEntryPanel("SMS", "PaymentCard", ex.Message, "0", "0", "Servise Side");
                    }
                    finally
                    {
                        // The finally sets the same success fields again whether the SMS step
                        // threw or not.
                        Readcard.status = "Success";
                        Readcard.errorMessage = "Your Order Has Been Placed Successfully !!";
                        Readcard.orderNumber = _objin.orderNumber;
                    }

                }
                else
                {
                    //Save Transction Deatis
                    COmmObj = new MySqlCommand("SP_App_SaveTransctionDetails", ConObj);
                    // The failure path stores the caller's response fields with _action 2 and
                    // skips notifications, gift card updates and emails.
                    COmmObj.CommandType = CommandType.StoredProcedure;
                    COmmObj.Parameters.AddWithValue("_action", 2);
                    COmmObj.Parameters.AddWithValue("_OrderNo", _objin.orderNumber);
                    COmmObj.Parameters.AddWithValue("_ResponseID", 0);

                    COmmObj.Parameters.AddWithValue("_ResponseText", _objin.responsetext);
                    COmmObj.Parameters.AddWithValue("_AuthCode", _objin.authcode);
                    COmmObj.Parameters.AddWithValue("_TransactonID", _objin.transactionid);
                    COmmObj.Parameters.AddWithValue("_Type", "CARD");
                    COmmObj.Parameters.AddWithValue("_ResponseCode", _objin.response_code);
                    COmmObj.Parameters.AddWithValue("_CvvResponse", _objin.cvvresponse);
                    COmmObj.Parameters.AddWithValue("_AvsResponse", _objin.avsresponse);
                    COmmObj.Parameters.AddWithValue("Transaction_type", "SALES");
                    COmmObj.ExecuteNonQuery();

                    Readcard.orderNumber = _objin.orderNumber;
                }
                // Commit runs for both the success and the failure branch, and the status fields
                // are then set from response_code.
                mytransaction.Commit();
                if (_objin.response_code == "100")
                {
                    // On success this replaces the longer message set earlier with "ok".
                    Readcard.status = "Success";
                    Readcard.errorMessage = "ok";
                }
                else
                {
                    Readcard.status = "Failed";
                    Readcard.errorMessage = "Paymnet Did't Not Completed Sucessfully !!";
                }

            }
            catch (Exception ex)
            {
                // Rollback is called, the exception message is logged under "PaymentCard", and the
                // result is set to Failed with a generic message.
                mytransaction.Rollback();
                CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", ex.Message, "0", "0", "Servise Side");
                Readcard.status = "Failed";
                Readcard.errorMessage = "Something went wrong !!";
            }
            finally
            {
                ConObj.Close();
            }
            // This runs after the finally has closed the connection, and whether or not the try
            // finished. It checks only the caller's response_code, not the outcome of the steps
            // above.
            if (_objin.response_code == "100")
            {
                SendmailtoStoreOrderDetail(_objin.orderNumber, _objin.storeID);
                
                if (_objin.Order_Detail_Type == "GIFTCARD")
                {
                    // Gift card orders also send the sender's confirmation email, keyed by order
                    // number only.
                    GiftCardEmailConfirmationToSender(_objin.orderNumber);

                }
            }
            return Readcard;
        }
    }
}
