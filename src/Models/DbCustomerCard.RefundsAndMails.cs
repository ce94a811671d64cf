using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
        List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Converts a value of the gateway's query-string answer to the type of a paymentcard property (null when it cannot).
        /// </summary>
        public object Parse(Type _type, string _value)
        {
            // A missing value stays null instead of reaching the converter.
            if (_value == null)
            {
                return null;
            }
            try
            {
                if (_type == typeof(string))
                {
                    return _value;
                }
                TypeConverter _converter = TypeDescriptor.GetConverter(_type);
                // InvariantCulture keeps parsing independent of the server culture, so "12.50"
                // reads as 12.5 everywhere. A failed conversion, or a type without a string
                // converter, throws and ends as null.
                return _converter.ConvertFromString(null, CultureInfo.InvariantCulture, _value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Refunds the card payment of an order through the payment service (the one CustPaymentCardTransNodeJs sells through).
        /// </summary>
        public paymentcard ReturnCustPaymentNodeJS(string _orderNo, string _amount, string _envoirmentType, string _storeID)
        {
            // Every field starts as an empty string so the early-return and exception paths hand
            // back no nulls. The exception is responsetext on the rejected-answer path, which
            // takes the gateway message as is.
            paymentcard _objReturn = new paymentcard();
            _objReturn.OrderNo = _orderNo;
            _objReturn.storeID = _storeID;
            _objReturn.Amount = _amount;
            _objReturn.envoirmentType = _envoirmentType;
            _objReturn.response_code = string.Empty;
            _objReturn.responsetext = string.Empty;
            _objReturn.transactionid = string.Empty;
            _objReturn.authcode = string.Empty;
            _objReturn.cvvresponse = string.Empty;
            _objReturn.avsresponse = string.Empty;
            try
            {
                string _username = string.Empty;
                string _password = string.Empty;
                DataSet _dsCredentials = new DataSet();
                // Only the exact, case-sensitive "TEST" selects the shared test credentials; any
                // other value, null included, uses the store's own. With no credential row the
                // request still goes out with empty username and password.
                if (_envoirmentType == "TEST")
                {
                    _dsCredentials = _objMysqlhelper.DataSet_return(StrQuery._query9());
                    if (_dsCredentials.Tables.Count > 0 && _dsCredentials.Tables[0].Rows.Count > 0)
                    {
                        _username = Convert.ToString(_dsCredentials.Tables[0].Rows[0]["Testusername"]);
                        _password = Convert.ToString(_dsCredentials.Tables[0].Rows[0]["Testpassword"]);
                    }
                }
                else
                {
                    _dsCredentials = _objMysqlhelper.DataSet_return(StrQuery._query11(_storeID));
                    if (_dsCredentials.Tables.Count > 0 && _dsCredentials.Tables[0].Rows.Count > 0)
                    {
                        _username = Convert.ToString(_dsCredentials.Tables[0].Rows[0]["PaymentGatewayUsername"]);
                        _password = Convert.ToString(_dsCredentials.Tables[0].Rows[0]["PaymentGatewayPassword"]);
                    }
                }

                _objListParam = new List<MySqlParameter>();
                // A refund points at the original sale transaction. Without one, nothing is sent
                // to the gateway.
                string _saleTransactionID = GetPamentTranID(_orderNo);
                if (string.IsNullOrEmpty(_saleTransactionID))
                {
                    _objReturn.Status = "Failed";
                    _objReturn.errorMessage = "Card Transaction Of The Order Not Found !!";
                    _objReturn.responsetext = _objReturn.errorMessage;
                    CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "ReturnCustPaymentNodeJS", "No sale transaction for order " + _orderNo, "0", _storeID, "Service Side");
                    return _objReturn;
                }

                var _objRefund = new
                {
                    username = _username,
                    password = _password,
                    billingInfo = new BillingInfo(),
                    shippingInfo = new ShippingInfo(),
                    cardInfo = new
                    {
                        type = "refund",
                        amount = _amount,
                        transactionid = _saleTransactionID
                    }
                };
                string _requestJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(_objRefund);
                byte[] _requestBytes = Encoding.UTF8.GetBytes(_requestJson);

                // TrimEnd gives exactly one slash before the path, whether or not the setting ends
                // in "/". A missing setting throws here and ends in the generic failure below.
                string _serviceUrl = Convert.ToString(ConfigurationManager.AppSettings["PaymentServiceUrl"]).TrimEnd('/');
                WebRequest _request = WebRequest.Create(_serviceUrl + "/api/transaction/create-transaction");
                _request.Method = "POST";
                _request.ContentType = "application/json";
                // ContentLength must be the UTF-8 byte count, not the string length. For example,
                // "é" is one char but two bytes, and a char count would cut the body short.
                _request.ContentLength = _requestBytes.Length;
                using (Stream _requestStream = _request.GetRequestStream())
                {
                    _requestStream.Write(_requestBytes, 0, _requestBytes.Length);
                }

                string _responseJson;
                // GetResponse throws a WebException on a non-success HTTP status. Such answers
                // never reach the deserializer and end in the catch below with the exception
                // message.
                using (HttpWebResponse _response = (HttpWebResponse)_request.GetResponse())
                using (StreamReader _reader = new StreamReader(_response.GetResponseStream()))
                {
                    _responseJson = _reader.ReadToEnd();
                }

                _paymentResDetails _objRes = Newtonsoft.Json.JsonConvert.DeserializeObject<_paymentResDetails>(_responseJson);
                if (_objRes != null && _objRes.status == true && _objRes._paymentResponse != null)
                {
                    _objReturn.response_code = _objRes._paymentResponse.response_code;
                    _objReturn.responsetext = _objRes._paymentResponse.responsetext;
                    _objReturn.transactionid = _objRes._paymentResponse.transactionid;
                    _objReturn.authcode = _objRes._paymentResponse.authcode;
                    _objReturn.cvvresponse = _objRes._paymentResponse.cvvresponse;
                    _objReturn.avsresponse = _objRes._paymentResponse.avsresponse;
                    // The raw gateway answer is kept on both the success and rejection paths.
                    _objReturn.ResponseToken = _responseJson;
                    // Only response_code "100" counts as refunded. Any other code, even with
                    // status true, is reported as Failed and logged.
                    if (_objReturn.response_code == "100")
                    {
                        _objReturn.Status = "Success";
                        _objReturn.errorMessage = "Payment Refunded Successfully !!";
                    }
                    else
                    {
                        _objReturn.Status = "Failed";
                        _objReturn.errorMessage = "Payment Refund Did Not Get Done !!";
                        CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "ReturnCustPaymentNodeJS", _objReturn.responsetext, "0", _storeID, "Service Side");
                    }
                }
                else
                {
                    _objReturn.Status = "Failed";
                    _objReturn.errorMessage = "Payment Refund Did Not Get Done !!";
                    // message can itself be null when the gateway omits it.
                    _objReturn.responsetext = _objRes != null ? _objRes.message : string.Empty;
                    _objReturn.ResponseToken = _responseJson;
                    CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "ReturnCustPaymentNodeJS", _objReturn.responsetext, "0", _storeID, "Service Side");
                }
            }
            catch (Exception ex)
            {
                _objReturn.Status = "Failed";
                _objReturn.errorMessage = "Something went wrong !!";
                _objReturn.responsetext = ex.Message;
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "ReturnCustPaymentNodeJS", ex.Message, "0", _storeID, "Service Side");
            }
            return _objReturn;
        }

        /// <summary>
        /// Tells the receiver of a gift card order by mail that a gift card was sent to him.
        /// </summary>
        public void GiftCardEmailConfirmationToReceiver(string receiverEmail, string orderno)
        {
            try
            {
                string strBodyMsg = "";
                string ReceiverName = "";
                string SenderName = "";
                string SenderPhone = "";
                string GiftOrderdate = "";
                string GiftCardAmount = "";
                string StoreName = "";

                // Rebuilt so parameters from an earlier call on this instance are not sent again.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_orderno", orderno));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
                // When the procedure returns no row, no mail goes out and nothing is logged.
                if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    DataRow _dr = _ds.Tables[0].Rows[0];
                    ReceiverName = Convert.ToString(_dr["receiverfirstname"]) + " " + Convert.ToString(_dr["receiverlastname"]);
                    SenderName = Convert.ToString(_dr["senderfirstname"]) + " " + Convert.ToString(_dr["senderlastname"]);
                    SenderPhone = Convert.ToString(_dr["senderphone"]);
                    // Convert.ToDateTime and Convert.ToDecimal throw on a NULL column, so an order
                    // without date or amount sends no mail and only logs the error.
                    GiftOrderdate = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_dr["Gift_Order_Date"]));
                    // "C" uses the current thread culture. Under en-US, 25 becomes "$25.00".
                    GiftCardAmount = String.Format("{0:C}", Convert.ToDecimal(_dr["GiftCard_Amout"]));

                    DataSet _dsStore = _objMysqlhelper.DataSet_return("SELECT SM.StoreName FROM tbl_order_master OM INNER JOIN tbl_storemaster SM ON SM.StoreID = OM.StoreID WHERE OM.OrderNo = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(orderno ?? string.Empty) + "'");
                    if (_dsStore.Tables.Count > 0 && _dsStore.Tables[0].Rows.Count > 0)
                    {
                        StoreName = Convert.ToString(_dsStore.Tables[0].Rows[0]["StoreName"]);
                    }

                    strBodyMsg = "<!DOCTYPE html><html><body>";
                    strBodyMsg += "<div id='page-wrap' style='width: 800px; padding: 5px 20px; border: 1px solid #990934; margin: 0 auto;'>";
                    strBodyMsg += "<div id='header' style='height: 15px; width: 100%; margin: 20px 0; background: #990934; text-align: center; color: white; font: bold 15px Helvetica, Sans-Serif; text-decoration: uppercase; letter-spacing: 20px; padding: 8px 0px; border: 0; font: 14px Georgia, Serif; overflow: hidden; resize: none;'>Gift Card</div>";
                    strBodyMsg += "<div id='address' style='float: left;'>";
                    // Trim drops the space left when a first or last name is empty. With both
                    // empty the greeting reads "Hello ,".
                    strBodyMsg += "<p>Hello " + HttpUtility.HtmlEncode(ReceiverName.Trim()) + ",<br />You Have Received A Gift Card";
                    // The store name is optional; without it the " For ... Store" part is left out
                    // of the sentence.
                    if (!string.IsNullOrEmpty(StoreName))
                    {
                        strBodyMsg += " For " + HttpUtility.HtmlEncode(StoreName) + " Store";
                    }
                    strBodyMsg += " From " + HttpUtility.HtmlEncode(SenderName.Trim());
                    if (!string.IsNullOrEmpty(SenderPhone))
                    {
                        strBodyMsg += " (Mobile : " + HttpUtility.HtmlEncode(SenderPhone) + ")";
                    }
                    strBodyMsg += ".</p></div>";
                    // ServerUrl is inserted as is and "/Images/..." is appended, so the setting is
                    // used without a trailing slash.
                    strBodyMsg += "<div id='logo' style='text-align: right; padding: 10px; float: right; position: relative; margin-right: 40px; border: 1px solid #fff; background-image: url(" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/splash_bg.jpg); background-repeat: no-repeat; background-position: center; border-radius: 25px; max-height: 100px; overflow: hidden;'>";
                    strBodyMsg += "    <img id='image' src='" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
                    strBodyMsg += "<div style='clear: both'></div>";
                    strBodyMsg += "<div id='customer' style='margin-top: 10px; overflow: hidden;'>";
                    strBodyMsg += "<table id='meta' style='margin-top: 1px; width: 300px; float: right; display: table; border-collapse: separate; border-spacing: 2px; border-color: grey; border-collapse: collapse;'>";
                    strBodyMsg += "<tbody style='border: 1px solid #990934;'>";
                    strBodyMsg += "<tr>";
                    strBodyMsg += "<td class='meta-head' style='color: white; text-align: left; background: #990934; border-bottom: 1px solid #fff; padding: 5px;'>Order no</td>";
                    strBodyMsg += "<td style='text-align: right; border-bottom: 1px solid #990934; padding: 5px;'>";
                    strBodyMsg += "<label>" + HttpUtility.HtmlEncode(orderno) + "</label></td>";
                    strBodyMsg += "</tr>";
                    strBodyMsg += "<tr>";
                    strBodyMsg += "<td class='meta-head' style='text-align: left; color: white; background: #990934; border-bottom: 1px solid #fff; padding: 5px;'>Order Date</td>";
                    strBodyMsg += "<td style='text-align: right; border-bottom: 1px solid #990934; padding: 5px;'>";
                    strBodyMsg += "<label id='date'>" + GiftOrderdate + "</label></td>";
                    strBodyMsg += "</tr>";
                    strBodyMsg += "<tr>";
                    strBodyMsg += "<td class='meta-head' style='-align: left; color: white; background: #990934; padding: 5px;'>Gift Card Amount</td>";
                    strBodyMsg += "<td style='text-align: right; padding: 5px;'>";
                    strBodyMsg += "<div class='due'>" + GiftCardAmount + " </div>";
                    strBodyMsg += "</td>";
                    strBodyMsg += "</tr>";
                    strBodyMsg += "</tbody>";
                    strBodyMsg += "</table>";
                    strBodyMsg += "</div>";
                    strBodyMsg += "<div id='terms' style='text-align: center; margin: 20px 0 0 0;'>";
                    strBodyMsg += "<h5 style='text-transform: uppercase; font: 13px Helvetica, Sans-Serif; letter-spacing: 10px; border-bottom: 1px solid #990934; padding: 0 0 8px 0; margin: 0 0 8px 0;'></h5>";
                    strBodyMsg += "<span style='width: 100%; text-align: center; border: 0; font: 14px Georgia, Serif; overflow: hidden; resize: none;'>SPIRITLANE - NEVER ENDING CHEER</span>";
                    strBodyMsg += "</div>";
                    strBodyMsg += "</div>";
                    strBodyMsg += "</body>";
                    strBodyMsg += "</html>";
                    // The send result is not checked, so a failed mail is not reported to the
                    // caller.
                    int Result = CommonMethods.SendMailTo(strBodyMsg, "You Have Received A Gift Card", receiverEmail, "GiftCardEmailConfirmationToReceiver()", "");
                }
            }
            catch (Exception ex)
            {
                // "0" stands in for the store id, which this method does not receive.
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "GiftCardEmailConfirmationToReceiver", ex.Message, "0", "0", "Service Side");
            }
        }

        /// <summary>
        /// Mails a store admin's message about an order to the given address. Returns 1 when the mail went out.
        /// </summary>
        public int SendEmailByStoreAdmin(string orderno, string storeID, string description, string toEmail)
        {
            int _result = 0;
            try
            {
                string _storeName = string.Empty;
                string _storeEmail = string.Empty;
                string _storePhone = string.Empty;
                string _orderDate = string.Empty;
                string _orderStatus = string.Empty;
                string _paymentType = string.Empty;
                string _orderAmount = string.Empty;
                long _storeID = 0;
                // _storeID is concatenated as a number, so only digits from storeID ever reach the
                // query text.
                long.TryParse(storeID, out _storeID);

                // Both statements run as one batch: table 0 holds the store row and table 1 the
                // order row. When storeID does not parse, _storeID stays 0 and the order is looked
                // up by number alone. With a positive id, an order of another store yields no row
                // and its details are left out of the mail.
                string _query = "SELECT StoreName, EmailId, MobileNumber FROM tbl_storemaster WHERE StoreID = " + _storeID + ";" +
                                "SELECT Order_Date, ProcessStatus, Payment_Type, Total_Payment_Amount FROM tbl_order_master WHERE OrderNo = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(orderno ?? string.Empty) + "'" +
                                (_storeID > 0 ? " AND StoreID = " + _storeID : string.Empty) + ";";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_query);
                if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    _storeName = Convert.ToString(_ds.Tables[0].Rows[0]["StoreName"]);
                    _storeEmail = Convert.ToString(_ds.Tables[0].Rows[0]["EmailId"]);
                    _storePhone = Convert.ToString(_ds.Tables[0].Rows[0]["MobileNumber"]);
                }
                if (_ds.Tables.Count > 1 && _ds.Tables[1].Rows.Count > 0)
                {
                    DataRow _dr = _ds.Tables[1].Rows[0];
                    // NULL date or amount only drops that line from the mail instead of failing
                    // the whole send.
                    if (_dr["Order_Date"] != DBNull.Value)
                    {
                        _orderDate = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_dr["Order_Date"]));
                    }
                    _orderStatus = Convert.ToString(_dr["ProcessStatus"]);
                    _paymentType = Convert.ToString(_dr["Payment_Type"]);
                    if (_dr["Total_Payment_Amount"] != DBNull.Value)
                    {
                        _orderAmount = String.Format("{0:C}", Convert.ToDecimal(_dr["Total_Payment_Amount"]));
                    }
                }

                string strBodyMsg = " <!DOCTYPE html><body><div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>";
                strBodyMsg += "Message From Store</div>";
                strBodyMsg += "Hello,<br/> Store " + HttpUtility.HtmlEncode(_storeName) + " has sent a message about Order # : " + HttpUtility.HtmlEncode(orderno) + ".<br/><br/>";
                strBodyMsg += "Store Email : " + HttpUtility.HtmlEncode(_storeEmail) + " <br/>";
                strBodyMsg += "Store Phone Number : " + HttpUtility.HtmlEncode(_storePhone) + " <br/>";
                if (!string.IsNullOrEmpty(_orderDate))
                {
                    strBodyMsg += "Order Date : " + _orderDate + " <br/>";
                }
                if (!string.IsNullOrEmpty(_orderStatus))
                {
                    strBodyMsg += "Order Status : " + HttpUtility.HtmlEncode(_orderStatus) + " <br/>";
                }
                if (!string.IsNullOrEmpty(_orderAmount))
                {
                    // The payment line appears only with a known amount, so a payment type alone
                    // is never shown.
                    strBodyMsg += "Payment : " + HttpUtility.HtmlEncode(_paymentType) + " (" + _orderAmount + ") <br/>";
                }
                // Encoding runs before the newline swap so that only the inserted <br/> tags stay
                // markup. Swapping first would escape them into visible text. A "\r\n" ending
                // leaves a "\r", which HTML rendering ignores.
                strBodyMsg += "<br/>Message : " + HttpUtility.HtmlEncode(description ?? string.Empty).Replace("\n", "<br/>") + " <br/>";
                strBodyMsg += "</div></body></html>";

                // The subject is plain text and is not HTML-encoded. Without a store row it reads
                // "Message From Store  - Order # ...".
                string strSubject = "Message From Store " + _storeName + " - Order # " + orderno;
                // The result of SendMailTo is passed back unchanged.
                _result = CommonMethods.SendMailTo(strBodyMsg, strSubject, toEmail, "SendEmailByStoreAdmin()", "");
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbCustomerCard", "SendEmailByStoreAdmin", ex.Message, "0", storeID, "Store Panel");
                // Any failure, query or mail, is reported as 0 and logged instead of thrown.
                _result = 0;
            }
            return _result;
        }
    }
}
