/*
 * Cancels an approved card payment with a payment gateway, and e-mails stores about orders.
 * EPX_Cancel_Transaction reads the store's gateway credentials and the order's approved
 * transaction from MySQL. It posts a form-encoded request to the URL in the EpxUrl app setting,
 * maps the XML or JSON reply into a response object, and retries once on a send failure. Both mail
 * methods call the stored procedure SP_GetStoreOrderdetail and read its result tables by position:
 * 0 for the store e-mail, 1 for the customer, 2 for order number and amount, 3 for line items and
 * 4 for the order header and totals. Each builds an inline-styled HTML body and passes it to
 * CommonMethods.SendMailTo.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Serialization;

namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
        /// <summary>
        /// Counts nested retries on the current thread. ThreadStatic gives each thread its own copy
        /// starting at 0, so concurrent calls on other threads cannot use up this thread's single
        /// retry. It is raised before the recursive retry and lowered in a finally block, so it
        /// returns to 0 once the outer call finishes, even if the retry throws.
        /// </summary>
        [ThreadStatic]
        private static int _epxCancelRetryDepth;

        /// <summary>
        /// Cancels the gateway transaction behind an order and returns a response whose status is
        /// "Success", "Failed" or "Error". orderno selects the approved original transaction and
        /// storeid selects the merchant credentials. amount is sent as given, without parsing. A
        /// non-null objTestInput replaces the whole request built from the database, including its
        /// TRAN_TYPE, but both lookups must still find rows or nothing is sent. If either lookup is
        /// empty, the fresh response is returned with status, errorMessage and CancelTransaction as
        /// the constructor left them.
        /// </summary>
        public EPX_Cancel_Transaction_Response EPX_Cancel_Transaction(string orderno, string amount, string storeid, EPX_Cancel_Transaction_Request objTestInput = null)
        {
            EPX_Cancel_Transaction_Response objResponse = new EPX_Cancel_Transaction_Response();
            string strQry = string.Empty;
            string strResult = string.Empty;
            string strParam = string.Empty;
            DataSet ds = new DataSet();
            MySqlHelper MysqlHelper = new MySqlHelper();
            // The constructor argument fixes the request's transaction type to "CCE7". The other
            // fields are filled below, either from the database or from objTestInput.
            EPX_Cancel_Transaction_Request cancelTransaction = new EPX_Cancel_Transaction_Request("CCE7");
            try
            {
                // Both statements run as one batch, so DataSet_return yields two tables: table 0
                // holds the store's merchant settings and table 1 the matching transactions.
                // storeid is converted to int first, so a non-numeric value throws FormatException
                // and ends in the outer catch as "Error". orderno is escaped, and null becomes an
                // empty string. Only rows of type CCE1 or CCR1 with AUTH_RESP '00' qualify, and
                // when several match, the first row is used.
                strQry = "Select * from tbl_store_setting_details where storeid=" + Convert.ToInt32(storeid) + " ;";
                strQry += "Select * from tbl_epx_transaction_detail where Order_No='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(orderno ?? string.Empty) + "' and (TRAN_TYPE='CCE1' or TRAN_TYPE='CCR1') and AUTH_RESP='00' ;";
                ds = MysqlHelper.DataSet_return(strQry);
                // Tables.Count > 1 is checked before Tables[1] is indexed, so a single-table
                // result does not throw. A store without settings, or an order without an approved
                // original transaction, skips the gateway call entirely.
                if (ds.Tables.Count > 1 && ds.Tables[0].Rows.Count > 0 && ds.Tables[1].Rows.Count > 0)
                {
                    if (objTestInput == null)
                    {
                        cancelTransaction.CUST_NBR = Convert.ToString(ds.Tables[0].Rows[0]["CUST_NBR"]);
                        cancelTransaction.DBA_NBR = Convert.ToString(ds.Tables[0].Rows[0]["DBA_NBR"]);
                        cancelTransaction.MERCH_NBR = Convert.ToString(ds.Tables[0].Rows[0]["MERCH_NBR"]);
                        cancelTransaction.TERMINAL_NBR = Convert.ToString(ds.Tables[0].Rows[0]["TERMINAL_NBR"]);
                        // ORIG_AUTH_GUID, BATCH_ID and TRAN_NBR identify the original transaction
                        // to the gateway, so they come from table 1. The merchant numbers come
                        // from the store settings in table 0.
                        cancelTransaction.ORIG_AUTH_GUID = Convert.ToString(ds.Tables[1].Rows[0]["AUTH_GUID"]);
                        cancelTransaction.BATCH_ID = Convert.ToString(ds.Tables[1].Rows[0]["BATCH_ID"]);
                        cancelTransaction.TRAN_NBR = Convert.ToString(ds.Tables[1].Rows[0]["TRAN_NBR"]);
                        cancelTransaction.AMOUNT = amount;
                    }
                    else
                        cancelTransaction = objTestInput;
                    // Builds an application/x-www-form-urlencoded body. Each value is URL-encoded,
                    // so a '&' or '=' inside a field cannot split it into extra pairs. TRAN_TYPE
                    // and CARD_ENT_METH keep whatever the request object already holds, since
                    // neither is set from the database here.
                    strParam += "AMOUNT=" + HttpUtility.UrlEncode(cancelTransaction.AMOUNT) + "&TERMINAL_NBR=" + HttpUtility.UrlEncode(cancelTransaction.TERMINAL_NBR) + "&DBA_NBR=" + HttpUtility.UrlEncode(cancelTransaction.DBA_NBR);
                    strParam += "&ORIG_AUTH_GUID=" + HttpUtility.UrlEncode(cancelTransaction.ORIG_AUTH_GUID) + "&TRAN_TYPE=" + HttpUtility.UrlEncode(cancelTransaction.TRAN_TYPE) + "&CUST_NBR=" + HttpUtility.UrlEncode(cancelTransaction.CUST_NBR);
                    strParam += "&BATCH_ID=" + HttpUtility.UrlEncode(cancelTransaction.BATCH_ID) + "&TRAN_NBR=" + HttpUtility.UrlEncode(cancelTransaction.TRAN_NBR) + "&MERCH_NBR=" + HttpUtility.UrlEncode(cancelTransaction.MERCH_NBR) + "&CARD_ENT_METH=" + HttpUtility.UrlEncode(cancelTransaction.CARD_ENT_METH);

                    System.IO.Stream requestStream;
                    // ASCII is enough because UrlEncode has already turned every non-ASCII
                    // character into percent escapes.
                    var requestContent = Encoding.ASCII.GetBytes(strParam);
                    string _url = ConfigurationManager.AppSettings["EpxUrl"];
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // These ServicePointManager settings are process-wide, so they also govern
                    // every later connection the application makes. They must be set before
                    // GetRequestStream opens the connection for them to apply to this request.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    // Disposing the request stream completes the body before GetResponse is
                    // called. The same variable is reused below for the response stream.
                    using (requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(requestContent, 0, requestContent.Length);
                    }
                    HttpWebResponse response = null;
                    try
                    {
                        // GetResponse throws WebException for transport failures and for HTTP
                        // error statuses, which the catch below handles. Only a normally received
                        // reply reaches the parsing code.
                        response = (HttpWebResponse)request.GetResponse();
                        using (requestStream = response.GetResponseStream())
                        {
                            StreamReader readStream = new StreamReader(requestStream);
                            strResult = readStream.ReadToEnd();
                        }
                        response.Close();
                        // The body is parsed as XML only when ContentType equals "text/xml"
                        // exactly. Any other value, including one with a charset suffix, goes to
                        // the JSON branch.
                        if (response.ContentType == "text/xml")
                        {
                            StringReader stringReader = new StringReader(strResult);
                            // The XML reply is a RESPONSE root holding a list of KEY/value fields.
                            // The switch copies each known key into its matching property and
                            // ignores unknown keys. For a repeated key, the last value wins.
                            var serializer = new XmlSerializer(typeof(RESPONSE), new XmlRootAttribute("RESPONSE"));
                            RESPONSE response1 = (RESPONSE)serializer.Deserialize(stringReader);
                            objResponse.CancelTransaction = new EPX_Cancel_Transaction();
                            objResponse.CancelTransaction.Auth = new Auth();
                            foreach (RESPONSEFIELD item in response1.FIELDS)
                            {
                                switch (item.KEY)
                                {
                                    case "MSG_VERSION":
                                        {
                                            objResponse.CancelTransaction.MSG_VERSION = item.Value;
                                            break;
                                        }
                                    // The merchant identifiers echoed back by the gateway go into
                                    // the nested Auth object, which is why it is created before
                                    // the loop. All other fields go on the transaction itself.
                                    case "CUST_NBR":
                                        {
                                            objResponse.CancelTransaction.Auth.CUST_NBR = item.Value;
                                            break;
                                        }
                                    case "MERCH_NBR":
                                        {
                                            objResponse.CancelTransaction.Auth.MERCH_NBR = item.Value;
                                            break;
                                        }
                                    case "DBA_NBR":
                                        {
                                            objResponse.CancelTransaction.Auth.DBA_NBR = item.Value;
                                            break;
                                        }
                                    case "TERMINAL_NBR":
                                        {
                                            objResponse.CancelTransaction.Auth.TERMINAL_NBR = item.Value;
                                            break;
                                        }
                                    case "TRAN_TYPE":
                                        {
                                            objResponse.CancelTransaction.TRAN_TYPE = item.Value;
                                            break;
                                        }
                                    case "BATCH_ID":
                                        {
                                            objResponse.CancelTransaction.BATCH_ID = item.Value;
                                            break;
                                        }
                                    case "TRAN_NBR":
                                        {
                                            objResponse.CancelTransaction.TRAN_NBR = item.Value;
                                            break;
                                        }
                                    case "LOCAL_DATE":
                                        {
                                            objResponse.CancelTransaction.LOCAL_DATE = item.Value;
                                            break;
                                        }
                                    case "LOCAL_TIME":
                                        {
                                            objResponse.CancelTransaction.LOCAL_TIME = item.Value;
                                            break;
                                        }
                                    case "AUTH_GUID":
                                        {
                                            objResponse.CancelTransaction.AUTH_GUID = item.Value;
                                            break;
                                        }
                                    case "AUTH_RESP":
                                        {
                                            objResponse.CancelTransaction.AUTH_RESP = item.Value;
                                            break;
                                        }
                                    case "AUTH_CODE":
                                        {
                                            objResponse.CancelTransaction.AUTH_CODE = item.Value;
                                            break;
                                        }
                                    case "AUTH_RESP_TEXT":
                                        {
                                            objResponse.CancelTransaction.AUTH_RESP_TEXT = item.Value;
                                            break;
                                        }
                                    case "AUTH_CARD_TYPE":
                                        {
                                            objResponse.CancelTransaction.AUTH_CARD_TYPE = item.Value;
                                            break;
                                        }
                                    case "AUTH_TRAN_DATE_GMT":
                                        {
                                            objResponse.CancelTransaction.AUTH_TRAN_DATE_GMT = item.Value;
                                            break;
                                        }
                                    case "AUTH_AMOUNT_REQUESTED":
                                        {
                                            objResponse.CancelTransaction.AUTH_AMOUNT_REQUESTED = item.Value;
                                            break;
                                        }
                                    case "AUTH_AMOUNT":
                                        {
                                            objResponse.CancelTransaction.AUTH_AMOUNT = item.Value;
                                            break;
                                        }
                                    case "AUTH_CURRENCY_CODE":
                                        {
                                            objResponse.CancelTransaction.AUTH_CURRENCY_CODE = item.Value;
                                            break;
                                        }
                                    case "NETWORK_RESPONSE":
                                        {
                                            objResponse.CancelTransaction.NETWORK_RESPONSE = item.Value;
                                            break;
                                        }
                                    case "AUTH_CARD_F":
                                        {
                                            objResponse.CancelTransaction.AUTH_CARD_F = item.Value;
                                            break;
                                        }
                                    case "AUTH_CARD_I":
                                        {
                                            objResponse.CancelTransaction.AUTH_CARD_I = item.Value;
                                            break;
                                        }
                                    case "AUTH_MASKED_ACCOUNT_NBR":
                                        {
                                            objResponse.CancelTransaction.AUTH_MASKED_ACCOUNT_NBR = item.Value;
                                            break;
                                        }
                                    case "ORIG_TRAN_TYPE":
                                        {
                                            objResponse.CancelTransaction.ORIG_TRAN_TYPE = item.Value;
                                            break;
                                        }
                                }
                            }
                        }
                        else
                        {
                            // A JSON reply is deserialized straight into EPX_Cancel_Transaction by
                            // property name, without the key switch used for XML.
                            objResponse.CancelTransaction = JsonConvert.DeserializeObject<EPX_Cancel_Transaction>(strResult);
                        }
                        // The order number is copied from the argument rather than from the
                        // gateway reply, so callers can tie the result to their order whichever
                        // format came back.
                        objResponse.CancelTransaction.ORDER_NO = orderno;

                        // Success depends only on AUTH_RESP being "00", the same code the lookup
                        // query requires of the original transaction. Any other or missing value
                        // gives "Failed", and CancelTransaction still carries the gateway's fields
                        // for inspection.
                        if (objResponse.CancelTransaction.AUTH_RESP == "00")
                        {
                            objResponse.status = "Success";
                            objResponse.errorMessage = "OK";
                        }
                        else
                        {
                            objResponse.status = "Failed";
                            objResponse.errorMessage = "Something Went Wrong !!";
                        }
                    }
                    catch (WebException ex)
                    {
                        // Only WebExceptionStatus.SendFailure is retried, and only while the depth
                        // is 0. Trace: the first call fails at depth 0, raises it to 1 and calls
                        // itself. If that call fails the same way, 1 < 1 is false, so it records
                        // "Error" and returns, and the finally lowers the depth back to 0. The
                        // retry repeats the database lookup and builds a new HttpWebRequest.
                        if (ex.Status == WebExceptionStatus.SendFailure && _epxCancelRetryDepth < 1)
                        {
                            _epxCancelRetryDepth++;
                            try
                            {
                                return EPX_Cancel_Transaction(orderno, amount, storeid, objTestInput);
                            }
                            finally
                            {
                                _epxCancelRetryDepth--;
                            }
                        }
                        // Any other WebException, such as a timeout or an HTTP error status, is
                        // reported as "Error" without being logged, unlike exceptions that reach
                        // the outer catch.
                        objResponse.status = "Error";
                        objResponse.errorMessage = "Something Went Wrong !!";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the web call land here: a bad storeid, a database error, or XML
                // that does not deserialize. They are logged through
                // CommonMethods.ErrorLogEntryPanel and returned as "Error" with an empty
                // CancelTransaction, so callers do not get a null transaction on this path.
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "EPX_Cancel_Transaction", ex.Message, "0", "0", "Service Side");
                objResponse.status = "Error";
                objResponse.errorMessage = "Something Went Wrong !!";
                objResponse.CancelTransaction = new EPX_Cancel_Transaction();
            }
            return objResponse;
        }

        /// <summary>
        /// Sends the store an HTML summary of an order. Gift card orders list sender and receiver
        /// details and a payment line. Other orders list shipping or pickup details, a customer
        /// heading, the line items and a computed grand total. Any exception, including a missing
        /// result table or a failed send, is caught and discarded, so the caller gets no sign of
        /// failure.
        /// </summary>
        public void SendmailtoStoreOrderDetail(string Orderno, string StoreID)
        {
            try
            {
                string strBodyStoreOrderDetails = "";
                string strEmail = "";
                // _objListParam and _ds are fields, not locals. Each method here that uses them
                // reassigns them, so a call replaces whatever an earlier call left in them.
                _objListParam = new List<MySqlParameter>
                {
                    new MySqlParameter("_action", 1),
                    new MySqlParameter("_orderno", Orderno),
                    new MySqlParameter("_storeID", Convert.ToInt32(StoreID))
                };
                _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));     // No Parameter

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_GetStoreOrderdetail", _objListParam.ToArray());
                // If the store table has several rows, the loop leaves the last row's EmailID in
                // strEmail. With no rows, the address stays empty and is still passed to
                // SendMailTo.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in _ds.Tables[0].Rows)
                    {
                        strEmail = Convert.ToString(row["EmailID"]);
                    }
                }
                strBodyStoreOrderDetails = "<!DOCTYPE html><html><head><title></title></head><body>";
                strBodyStoreOrderDetails += "<div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>Order Detail</div>";
                strBodyStoreOrderDetails += "<div id='address' style='height: 150px;float: left;'>";
                // Table 4 is the order header. Delivery type and order type are read from its
                // first row, but each row in the loop appends its own address block, so a header
                // with several rows repeats the block.
                if (_ds.Tables[4].Rows.Count > 0)
                {
                    string strDeleveryType = Convert.ToString(_ds.Tables[4].Rows[0]["Order_Delivary_Type"]);
                    foreach (DataRow row in _ds.Tables[4].Rows)
                    {
                        // Gift card orders show sender details from the customer table and
                        // receiver details from a second procedure call. The receiver block
                        // appears only when that call returns at least one row.
                        if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                        {
                            strBodyStoreOrderDetails += "Hello, one gift card order has been placed, order detail is below : ";
                            if (_ds.Tables[1].Rows.Count > 0)
                            {
                                strBodyStoreOrderDetails += "<h3>Sender Details:</h3>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Name</b>: " + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["First_Name"]).ToUpper()) + " " + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["Last_Name"]).ToUpper()) + "</p>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Mobile</b>: " + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["Phone"])) + "</p>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Email</b>: " + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["Email"])) + "</p>";
                                strBodyStoreOrderDetails += "<br/>";
                            }
                            // Reassigning the shared parameter list here is harmless to the
                            // earlier lookup: SP_GetStoreOrderdetail has already run and its
                            // result is held in _ds.
                            _objListParam = new List<MySqlParameter>
                                    {
                                        new MySqlParameter("_action", 1),
                                        new MySqlParameter("_OrderNo", Orderno)
                                    };
                            DataSet dsGiftcard = new DataSet();
                            dsGiftcard = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
                            if (dsGiftcard.Tables.Count > 0 && dsGiftcard.Tables[0].Rows.Count > 0)
                            {
                                strBodyStoreOrderDetails += "<h3>Receiver Details:</h3>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Name</b>: " + HttpUtility.HtmlEncode(Convert.ToString(dsGiftcard.Tables[0].Rows[0]["receiverfirstname"]).ToUpper()) + " " + HttpUtility.HtmlEncode(Convert.ToString(dsGiftcard.Tables[0].Rows[0]["receiverlastname"]).ToUpper()) + "</p>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Mobile</b>: " + HttpUtility.HtmlEncode(Convert.ToString(dsGiftcard.Tables[0].Rows[0]["receiverphone"])) + "</p>";
                                strBodyStoreOrderDetails += "<p style='padding: 0;margin: 0;'><b>Email</b>: " + HttpUtility.HtmlEncode(Convert.ToString(dsGiftcard.Tables[0].Rows[0]["receiveremail"])) + "</p>";
                            }
                        }
                        else
                        {
                            // A self-pickup order has no shipping address, so the name comes from
                            // the customer table and the address reads (SELF PICKUP). Otherwise
                            // name and address come from the header row's Shipping_ columns.
                            // Values are upper-cased before HtmlEncode, so markup characters are
                            // still escaped.
                            if (strDeleveryType == "SELF PICKUP")
                            {
                                strBodyStoreOrderDetails += "<h3>Shipping Details:</h3><p style='padding: 0;margin: 0;'><b>Name</b>: ";
                                strBodyStoreOrderDetails += "" + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["First_Name"]).ToUpper()) + " " + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[1].Rows[0]["Last_Name"]).ToUpper()) + "</p><p style='padding: 0;margin: 0;'><b>Address</b>: (SELF PICKUP)</p>";
                            }
                            else
                            {
                                strBodyStoreOrderDetails += "<h3>Shipping Details:</h3><p style='padding: 0;margin: 0;'><b>Name</b>: ";
                                strBodyStoreOrderDetails += "" + HttpUtility.HtmlEncode(Convert.ToString(row["Shipping_First_name"]).ToUpper()) + " " + HttpUtility.HtmlEncode(Convert.ToString(row["Shipping_Last_name"]).ToUpper()) + "</p><p style='padding: 0;margin: 0;'><b>Address</b>: " + HttpUtility.HtmlEncode(Convert.ToString(row["Shipping_Address1"]).ToUpper()) + "</p><p style='padding: 0;margin: 0;'>" + HttpUtility.HtmlEncode(Convert.ToString(row["Shipping_Address2"]).ToUpper()) + "</p><p style='padding: 0;margin: 0;'>" + HttpUtility.HtmlEncode(Convert.ToString(row["Shipping_City"]).ToUpper()) + "</p>";
                            }
                        }

                    }
                }

                strBodyStoreOrderDetails += "</div>";
                // The logo and background images use absolute URLs built from the ServerUrl app
                // setting, because a mail client has no base address to resolve relative paths
                // against.
                strBodyStoreOrderDetails += "<div id='logo' style='text-align: right; padding: 10px; float: right; position: relative; margin-right: 40px; border: 1px solid #fff; background-image: url(" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/splash_bg.jpg); background-repeat: no-repeat; background-position: center; border-radius: 25px; max-height: 100px; overflow: hidden;'>";
                strBodyStoreOrderDetails += "    <img id='image' src='" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
                strBodyStoreOrderDetails += " <div style='clear:both'></div>";
                // The customer heading is shown only for non-gift-card orders, because gift card
                // orders already listed the sender above.
                if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) != "GIFTCARD")
                {
                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow row in _ds.Tables[1].Rows)
                        {
                            strBodyStoreOrderDetails += "<div id='customer' style='margin-top: 10px;overflow:hidden;'><div id='customer-title' style='font-size: 20px;font-weight: bold;float: left;'>" + HttpUtility.HtmlEncode(Convert.ToString(row["First_Name"]).ToUpper()) + " " + HttpUtility.HtmlEncode(Convert.ToString(row["Last_Name"]).ToUpper()) + "<br/> (" + HttpUtility.HtmlEncode(Convert.ToString(row["Email"])) + ")</div>";
                        }
                    }
                }

                if (_ds.Tables[4].Rows.Count > 0)
                {
                    // The right-hand meta table shows the order number, the order date as
                    // MM-dd-yyyy, the delivery method and the payment. Gift card orders also get
                    // an Order Type row.
                    strBodyStoreOrderDetails += "<table id='meta' style='margin-top: 1px;width: 300px;float: right;display: table;border-collapse: separate;border-spacing: 2px;border-color: grey;border-collapse: collapse;'><tbody style='border: 1px solid #990934;'><tr><td class='meta-head' style='color: white;text-align: left;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>Order No</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label>" + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[4].Rows[0]["OrderNo"])) + "</label></td></tr>";
                    strBodyStoreOrderDetails += "<tr><td class='meta-head' style='text-align: left;color: white;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>";
                    strBodyStoreOrderDetails += "Order Date</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label id='date'>";
                    strBodyStoreOrderDetails += "" + String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_ds.Tables[4].Rows[0]["Order_Date"])) + "</label></td></tr>";
                    if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                    {
                        strBodyStoreOrderDetails += "<tr><td class='meta-head' style='text-align: left;color: white;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>";
                        strBodyStoreOrderDetails += "Order Type</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label id='ordertype'>";
                        strBodyStoreOrderDetails += "" + Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) + "</label></td></tr>";
                    }
                    strBodyStoreOrderDetails += "<tr><td class='meta-head' style='text-align: left;background: #990934;color: white;border-bottom: 1px solid #fff;padding: 5px;'>";
                    strBodyStoreOrderDetails += "Delivery Method</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><div class='due'>";
                    strBodyStoreOrderDetails += "" + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[4].Rows[0]["Order_Delivary_Type"])) + "</div></td></tr>";

                    if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                    {
                        strBodyStoreOrderDetails += "<tr><td class='meta-head' style='-align: left;color: white;background: #990934;padding: 5px;'>";
                        strBodyStoreOrderDetails += "Payment Type</td><td style='text-align: right;padding: 5px;'><div class='due'>";
                        // {0:C} formats with the current thread culture's currency symbol and
                        // decimals, so the same amount may render differently on servers with
                        // other culture settings.
                        strBodyStoreOrderDetails += "" + HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"])) + " (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_Payment_Amount"]) + ") </div></td></tr>";
                    }
                    else
                    {
                        strBodyStoreOrderDetails += " <tr><td class='meta-head' style='-align: left; color: white; background: #990934; padding: 5px;text-align:center' colspan='2'  >Payment Type</td></tr>";
                        // Non-gift-card orders split payment into two cells. One shows the payment
                        // type with Total_Payment_Amount, and an empty Payment_Type is shown as
                        // CARD. The other shows the gift card part with
                        // Total_GiftCard_Reddem_value. Example under en-US: 30 by card and 10
                        // redeemed render as CARD ($30.00) and GIFTCARD ($10.00).
                        strBodyStoreOrderDetails += "<tr><td style='text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934; '> <div class='due'>" + (Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"]) == "" ? "CARD" : HttpUtility.HtmlEncode(Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"]))) + "  (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_Payment_Amount"]) + ") </div></td>";
                        strBodyStoreOrderDetails += "<td style='text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934; '> <div class='due'>GIFTCARD  (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_GiftCard_Reddem_value"]) + ") </div></td></tr>";
                    }
                    strBodyStoreOrderDetails += "</tbody></table>";
                }


                // The item table and totals are built only for non-gift-card orders. Gift card
                // orders go straight to the footer, which gets a larger top margin instead.
                if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) != "GIFTCARD")
                {
                    strBodyStoreOrderDetails += "<table id='items' style='clear: both;width: 100%;margin: 30px 0 0 0;border: 1px solid #990934;border-collapse: collapse;'><tbody style='border: 1px solid #990934;'>";
                    strBodyStoreOrderDetails += "<tr style='color: white;'><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>";
                    strBodyStoreOrderDetails += "Item Name</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Item Quantity</th>";
                    strBodyStoreOrderDetails += "<th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Unit Price</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Tax Amount</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Deposit Amount</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Discount</th><th style='background: #990934;padding: 5px;'>Total Amount</th></tr>";

                    if (_ds.Tables[3].Rows.Count > 0)
                    {
                        foreach (DataRow row in _ds.Tables[3].Rows)
                        {
                            strBodyStoreOrderDetails += "<tr class='item-row' style='border-bottom: 1px solid #990934;'><td class='item-name' style='width: 175px;border: 0;vertical-align: top;padding: 5px;'><div class='delete-wpr'>";
                            strBodyStoreOrderDetails += "<span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>";
                            strBodyStoreOrderDetails += "" + HttpUtility.HtmlEncode(Convert.ToString(row["Product_Name"])) + "";
                            // Each row's total is UnitPrice + Tax_Amount + Deposit_Amount -
                            // Discount, computed in double. Example: 12.00 + 0.96 + 0.10 - 1.00
                            // gives $12.06 under en-US.
                            strBodyStoreOrderDetails += "</span></div></td><td class='description' style='text-align: right;'><span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + HttpUtility.HtmlEncode(Convert.ToString(row["Qty"])) + "</span></td><td style='text-align: right;'><span class='cost' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", row["UnitPrice"]) + "</span></td><td style='text-align: right;'><span class='qty' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", row["Tax_Amount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", row["Deposit_Amount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", row["Discount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + string.Format("{0:C}", Convert.ToDouble(row["UnitPrice"]) + Convert.ToDouble(row["Tax_Amount"]) + Convert.ToDouble(row["Deposit_Amount"]) - Convert.ToDouble(row["Discount"])) + "</span></td></tr>";
                        }
                    }
                    if (_ds.Tables[4].Rows.Count > 0)
                    {
                        // The grand total is rebuilt from the header columns: start with
                        // Total_Unit_Price, add tax, delivery, self-pickup charge, tip and
                        // deposit, then subtract the discount. Example: 40.00 + 3.20 tax + 5.00
                        // delivery - 4.00 discount + 2.00 tip = 46.20. The accumulator is set once
                        // before the loop, so with several header rows the last Total Amount line
                        // sums them all.
                        double dblTotalAmount = 0;
                        foreach (DataRow row in _ds.Tables[4].Rows)
                        {
                            strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Unit Price</td>";
                            strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'><div id='subtotal'>" + string.Format("{0:C}", row["Total_Unit_Price"]) + "</div></td></tr>";

                            dblTotalAmount += Convert.ToDouble(row["Total_Unit_Price"]);

                            // Convert.ToString turns a DBNull into an empty string, so the
                            // IsNullOrEmpty test skips null columns before Convert.ToDecimal sees
                            // them. Zero amounts are skipped too, so only non-zero charges get a
                            // row and enter the total.
                            if (!string.IsNullOrEmpty(Convert.ToString(row["Total_Tax_Amount"])) && (Convert.ToDecimal(Convert.ToString(row["Total_Tax_Amount"])) != 0))
                            {
                                dblTotalAmount += Convert.ToDouble(row["Total_Tax_Amount"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Tax Amount</td>";
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", row["Total_Tax_Amount"]) + "</div></td></tr>";
                            }
                            if (!string.IsNullOrEmpty(Convert.ToString(row["Total_Delivery_Charge"])) && (Convert.ToDecimal(Convert.ToString(row["Total_Delivery_Charge"])) != 0))
                            {
                                dblTotalAmount += Convert.ToDouble(row["Total_Delivery_Charge"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Delivery Charge</td>";
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", row["Total_Delivery_Charge"]) + "</div></td></tr>";
                            }
                            if (!string.IsNullOrEmpty(Convert.ToString(row["Self_Pickup_Charge"])) && (Convert.ToDecimal(Convert.ToString(row["Self_Pickup_Charge"])) != 0))
                            {
                                dblTotalAmount += Convert.ToDouble(row["Self_Pickup_Charge"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Extra Charge</td>";
                                // Self_Pickup_Charge appears in the mail under the label Extra
                                // Charge.
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", Convert.ToDecimal(row["Self_Pickup_Charge"])) + "</div></td></tr>";
                            }
                            if (!string.IsNullOrEmpty(Convert.ToString(row["Total_Discount"])) && (Convert.ToDecimal(Convert.ToString(row["Total_Discount"])) != 0))
                            {
                                // The discount is the only optional amount subtracted from the
                                // running total.
                                dblTotalAmount -= Convert.ToDouble(row["Total_Discount"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Discount</td>";
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", row["Total_Discount"]) + "</div></td></tr>";
                            }

                            if (!string.IsNullOrEmpty(Convert.ToString(row["Order_Tip_Amount"])) && (Convert.ToDecimal(Convert.ToString(row["Order_Tip_Amount"])) != 0))
                            {
                                dblTotalAmount += Convert.ToDouble(row["Order_Tip_Amount"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Tip Amount</td>";
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + string.Format("{0:C}", Convert.ToDecimal(row["Order_Tip_Amount"])) + "</div></td></tr>";
                            }


                            if (!string.IsNullOrEmpty(Convert.ToString(row["Total_Deposit_Amount"])) && (Convert.ToDecimal(Convert.ToString(row["Total_Deposit_Amount"])) != 0))
                            {
                                dblTotalAmount += Convert.ToDouble(row["Total_Deposit_Amount"]);
                                strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Deposit Amount</td>";
                                strBodyStoreOrderDetails += "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'>" + string.Format("{0:C}", row["Total_Deposit_Amount"]) + "</td></tr>";
                            }

                            strBodyStoreOrderDetails += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line balance' style='text-align: right;color: white;border-right: 1px solid white;padding: 5px;background: #990934;text-align: right;padding: 5px;'>Total Amount</td>";
                            strBodyStoreOrderDetails += "<td class='total-value balance' style='background: #990934;color: white;text-align: right;'><div class='due'>" + string.Format("{0:C}", dblTotalAmount) + "</div></td></tr>";
                        }
                    }

                    strBodyStoreOrderDetails += "</tbody></table>";

                    // The terms div opened here is closed by the shared footer below, together
                    // with the page-wrap div.
                    strBodyStoreOrderDetails += "<div id='terms' style='text-align: center;margin: 20px 0 0 0;'>";
                }
                else
                    strBodyStoreOrderDetails += "<div id='terms' style='text-align: center;margin: 170px 0 0 0;'>";


                // The footer closes both the terms div and the page-wrap div opened at the top, so
                // it must come after every other block.
                strBodyStoreOrderDetails += "<h5 style='text-transform: uppercase;font: 13px Helvetica, Sans-Serif;letter-spacing: 10px;border-bottom: 1px solid #990934;padding: 0 0 8px 0;margin: 0 0 8px 0;'>";
                strBodyStoreOrderDetails += "</h5><span style='width: 100%;text-align: center;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>";
                strBodyStoreOrderDetails += "CORKSHELF - NEVER ENDING REFILLS</span></div></div>";

                strBodyStoreOrderDetails += "</body></html>";

                string strSubject = " Corkshelf - Customer Order Details.";
                string strBody = strBodyStoreOrderDetails;
                // The mail goes to the address taken from table 0, with a fixed subject and a
                // fixed source label.
                int strMessage = CommonMethods.SendMailTo(strBody, strSubject, strEmail, "Send Order Details To Sotre", "");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the store a short cancellation notice with the order number, customer name and
        /// total. Unlike SendmailtoStoreOrderDetail, it has no try/catch, so a non-numeric StoreId,
        /// a missing result table or a send failure propagates to the caller. source is passed to
        /// SendMailTo unchanged and defaults to an empty string.
        /// </summary>
        public void SendMail_CancelledOrderToStore(string OrderNo, string StoreId, string source = "")
        {
            string strBodyStore = "";
            string strEmail = "";
            string strCustomerName = string.Empty;
            string ordernumber = string.Empty;
            string Total = string.Empty;
            _objListParam = new List<MySqlParameter>
                {
                    new MySqlParameter("_action", 1),
                    new MySqlParameter("_orderno", OrderNo),
                    new MySqlParameter("_storeID", Convert.ToInt32(StoreId))
                };
            _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));     // No Parameter

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_GetStoreOrderdetail", _objListParam.ToArray());

            // Same lookup as the order-detail mail: the last EmailID row wins. An empty customer
            // or order table leaves that part of the text empty instead of failing.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    strEmail = Convert.ToString(row["EmailID"]);
                }
            }
            if (_ds.Tables[1].Rows.Count > 0)
            {
                strCustomerName = Convert.ToString(_ds.Tables[1].Rows[0]["First_Name"]) + " " + Convert.ToString(_ds.Tables[1].Rows[0]["Last_Name"]);
            }
            if (_ds.Tables[2].Rows.Count > 0)
            {
                ordernumber = Convert.ToString(_ds.Tables[2].Rows[0]["OrderNumber"]);
                // Amount is formatted as currency in the current culture. For example, 25.5
                // becomes $25.50 under en-US. The string is then HTML-encoded with the other
                // values.
                Total = String.Format("{0:C}", Convert.ToDecimal(Convert.ToString(_ds.Tables[2].Rows[0]["Amount"])));
            }
            strBodyStore = " <!DOCTYPE html><body><div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>";
            strBodyStore += "Order Cancellation</div>";
            strBodyStore += "Hello,<br/> Dasher has Cancelled the Order # : " + HttpUtility.HtmlEncode(ordernumber) + "  for Customer  : " + HttpUtility.HtmlEncode(strCustomerName) + " with Total Amt : " + HttpUtility.HtmlEncode(Total) + ".";

            strBodyStore += "</body></html>";

            string strSubject = " DoorDash - Order Cancellation";
            string strBody = strBodyStore;
            // source goes where the order-detail mail passes a fixed label, so each caller can
            // name where the notice came from.
            int strMessage = CommonMethods.SendMailTo(strBody, strSubject, strEmail, source, "");
        }
    }
}
