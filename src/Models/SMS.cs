/*
 * Texts a store about a new order through an HTTP SMS service. The method reads the store name and
 * a phone number from MySQL, preferring the first STOREADMIN user's phone and falling back to the
 * store's own number. ToMsisdn reduces the number to digits. The method then posts a form-encoded
 * message to the URL in the SmsServiceUrl app setting and checks each message status in the JSON
 * reply. Every failure, whether a missing store, no usable number, a network error or a rejected
 * message, is logged through CommonMethods.ErrorLogEntry and never thrown to the caller.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Allarel.Models;

namespace Allarel.SMSHelper
{
    public static class SMS
    {
        /// <summary>
        /// Fixed sender name sent as the "from" field of every message.
        /// </summary>
        private const string _from = "Allarel";

        // Texts the store admin (or, without one, the store's own number) that a new order has arrived.
        public static void SendOrderAlertToStoreAdmin(string orderNo, string amount, string storeId)
        {
            // One try block covers the lookup, the HTTP call and the parsing, so any exception
            // ends in the single log entry at the bottom and the method returns without a result.
            try
            {
                DataTable _dt = new DataTable();
                // The using block disposes the connection once the adapter has filled the table;
                // the store ID is bound as a parameter.
                using (MySqlConnection _con = new MySqlConnection(CommonMethods._ConStr))
                {
                    // The left join keeps the store row even when it has no STOREADMIN user,
                    // leaving PhoneNo as DBNull. Ordering by UserID with limit 1 picks the
                    // lowest-numbered admin when there are several.
                    MySqlCommand _cmd = new MySqlCommand("select sm.StoreName, sm.MobileNumber, um.PhoneNo from tbl_storemaster as sm " +
                                                         "left join tbl_user_master as um on um.StoreID=sm.StoreID and um.UserType='STOREADMIN' " +
                                                         "where sm.StoreID=@storeID order by um.UserID limit 1", _con);
                    _cmd.Parameters.AddWithValue("@storeID", storeId);
                    MySqlDataAdapter _da = new MySqlDataAdapter(_cmd);
                    _da.Fill(_dt);
                }
                // No row means the StoreID matched no store at all.
                if (_dt.Rows.Count == 0)
                {
                    CommonMethods.ErrorLogEntry("SMS", "SendOrderAlertToStoreAdmin", "Store not found for order #" + orderNo, "0", storeId, "SMS");
                    return;
                }

                // Convert.ToString turns DBNull into an empty string, so a store without an admin
                // falls through to its MobileNumber.
                string _phone = Convert.ToString(_dt.Rows[0]["PhoneNo"]);
                if (string.IsNullOrWhiteSpace(_phone))
                {
                    _phone = Convert.ToString(_dt.Rows[0]["MobileNumber"]);
                }
                // Empty only when neither number contains a digit.
                string _to = ToMsisdn(_phone);
                if (_to == string.Empty)
                {
                    CommonMethods.ErrorLogEntry("SMS", "SendOrderAlertToStoreAdmin", "No store admin phone number for order #" + orderNo, "0", storeId, "SMS");
                    return;
                }

                decimal _amount;
                // Parsing uses the current culture: "12.5" is sent as "$12.50", while an
                // unparsable value such as "abc" is sent as "$abc".
                string _amountText = decimal.TryParse(amount, out _amount) ? "$" + _amount.ToString("0.00") : "$" + amount;
                string _text = "New Order #" + orderNo + " Of " + _amountText + " Has Arrived At " + Convert.ToString(_dt.Rows[0]["StoreName"]) + ". Please Check Your Store Dashboard.";

                // Each value is URL-encoded, so spaces, '#' or '&' in the order number or store
                // name cannot split the form body.
                string _postData = "to=" + HttpUtility.UrlEncode(_to) + "&from=" + HttpUtility.UrlEncode(_from) + "&text=" + HttpUtility.UrlEncode(_text);
                // ContentLength must be the UTF-8 byte count, which can exceed the character count
                // when the store name has non-ASCII letters.
                byte[] _bytes = Encoding.UTF8.GetBytes(_postData);

                // ServicePointManager is process-wide, so this setting also applies to later
                // HttpWebRequest calls elsewhere in the same application.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // A missing SmsServiceUrl setting makes WebRequest.Create throw, which the outer
                // catch logs.
                HttpWebRequest _request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["SmsServiceUrl"]);
                _request.Method = "POST";
                _request.ContentType = "application/x-www-form-urlencoded";
                _request.ContentLength = _bytes.Length;
                using (Stream _stream = _request.GetRequestStream())
                {
                    _stream.Write(_bytes, 0, _bytes.Length);
                }

                string _responseText;
                // GetResponse throws a WebException for a non-success HTTP status, which also
                // lands in the outer catch.
                using (HttpWebResponse _response = (HttpWebResponse)_request.GetResponse())
                using (StreamReader _reader = new StreamReader(_response.GetResponseStream()))
                {
                    _responseText = _reader.ReadToEnd();
                }

                // Nexmo style answer: {"message-count":"1","messages":[{"status":"0",...}]}; status other than 0 carries "error-text".
                JObject _jo = JObject.Parse(_responseText);
                // A reply without a "messages" array is accepted without any log entry; a body
                // that is not JSON already made JObject.Parse throw.
                JArray _messages = _jo["messages"] as JArray;
                if (_messages != null)
                {
                    foreach (JToken _msg in _messages)
                    {
                        // Each message is checked on its own, so a reply with two failed parts
                        // writes two log entries; a numeric status 0 also converts to "0".
                        if (Convert.ToString(_msg["status"]) != "0")
                        {
                            CommonMethods.ErrorLogEntry("SMS", "SendOrderAlertToStoreAdmin", "Order #" + orderNo + ": " + Convert.ToString(_msg["error-text"]), "0", storeId, "SMS");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message and the store ID are logged; the order number appears
                // only in the earlier log entries.
                CommonMethods.ErrorLogEntry("SMS", "SendOrderAlertToStoreAdmin", ex.Message, "0", storeId, "SMS");
            }
        }

        // Digits only, with the US country code in front of a 10-digit number.
        private static string ToMsisdn(string _phone)
        {
            StringBuilder _digits = new StringBuilder();
            // A null phone is treated as empty; every non-digit character is dropped.
            foreach (char _c in _phone ?? string.Empty)
            {
                if (char.IsDigit(_c))
                {
                    _digits.Append(_c);
                }
            }
            string _number = _digits.ToString();
            // "(212) 555-0147" gives 10 digits and becomes "12125550147"; an 11-digit "+1 212 555
            // 0147" and numbers of any other length are returned unchanged.
            return _number.Length == 10 ? "1" + _number : _number;
        }
    }
}
