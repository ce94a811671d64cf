using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Web.Hosting;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;

namespace Allarel.Models
{
    public class CommonMethods
    {
        public static string _ConStr = ConfigurationManager.ConnectionStrings["allarelEntities"].ConnectionString;
        public static string _dlboyProfileImage = ConfigurationManager.AppSettings["ServerUrl"] + "/Images/DeliveryBoyProfile/";
        static string _pushServiceUrl = ConfigurationManager.AppSettings["PushServiceUrl"];

        public static int ErrorLogEntry(string className, string methodName, string errorMessage, string userID, string storeID, string source)
        {
            int _logID = 0;
            try
            {
                // the log row is kept even when the failing work is rolled back
                using (new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
                using (MySqlConnection _con = new MySqlConnection(_ConStr))
                {
                    MySqlCommand _cmd = new MySqlCommand("insert into tbl_error_log_details (ClassName,MethodName,ErrorMessage,UserID,StoreID,Source,EntryDate) values (@ClassName,@MethodName,@ErrorMessage,@UserID,@StoreID,@Source,now()); select last_insert_id();", _con);
                    _cmd.Parameters.AddWithValue("@ClassName", className);
                    _cmd.Parameters.AddWithValue("@MethodName", methodName);
                    _cmd.Parameters.AddWithValue("@ErrorMessage", errorMessage);
                    _cmd.Parameters.AddWithValue("@UserID", userID);
                    _cmd.Parameters.AddWithValue("@StoreID", storeID);
                    _cmd.Parameters.AddWithValue("@Source", source);
                    _con.Open();
                    _logID = Convert.ToInt32(_cmd.ExecuteScalar());
                }
            }
            catch (Exception)
            {
                _logID = 0;
            }
            return _logID;
        }

        public static int ErrorLogEntryPanel(string className, string methodName, string errorMessage, string userID, string storeID, string source)
        {
            return ErrorLogEntry(className, methodName, errorMessage, userID, storeID, source);
        }

        public static int SendMailTo(string body, string subject, string toEmail, string displayName, string attachmentFilePath)
        {
            try
            {
                SmtpSection _smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                using (MailMessage _mail = new MailMessage())
                using (SmtpClient _client = new SmtpClient())
                {
                    _mail.From = new MailAddress(_smtp.From, displayName);
                    _mail.To.Add(toEmail);
                    _mail.Subject = subject;
                    _mail.Body = body;
                    _mail.IsBodyHtml = true;
                    if (!string.IsNullOrEmpty(attachmentFilePath) && File.Exists(attachmentFilePath))
                        _mail.Attachments.Add(new Attachment(attachmentFilePath));
                    if (_smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                    {
                        string _pickup = _smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                        _client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        _client.PickupDirectoryLocation = Path.IsPathRooted(_pickup) ? _pickup : HostingEnvironment.MapPath("~/" + _pickup);
                        Directory.CreateDirectory(_client.PickupDirectoryLocation);
                    }
                    _client.Send(_mail);
                }
                return 1;
            }
            catch (Exception ex)
            {
                ErrorLogEntry("CommonMethods", "SendMailTo", ex.Message, "0", "0", "Mail");
                return 0;
            }
        }

        // Push: Android devices of every app share one channel; each iOS app has its own.
        public static string SendNotification(MsgDetail _objMsg)
        {
            return SendPush("android", _objMsg);
        }

        public static void IosSendNotification(MsgDetail _objMsg)
        {
            SendPush("ios/customer", _objMsg);
        }

        public static void IosSendNotificationMerchantApp(MsgDetail _objMsg)
        {
            SendPush("ios/merchant", _objMsg);
        }

        public static void IosSendNotificationDelivaryBoy(MsgDetail _objMsg)
        {
            SendPush("ios/deliveryboy", _objMsg);
        }

        static string SendPush(string channel, MsgDetail _objMsg)
        {
            try
            {
                string _payload = JsonConvert.SerializeObject(new
                {
                    to = _objMsg.TokenID,
                    notification = new { title = _objMsg.Title, body = _objMsg.Message },
                    data = _objMsg
                });
                HttpWebRequest _request = (HttpWebRequest)WebRequest.Create(_pushServiceUrl.TrimEnd('/') + "/" + channel);
                _request.Method = "POST";
                _request.ContentType = "application/json";
                byte[] _bytes = Encoding.UTF8.GetBytes(_payload);
                using (Stream _stream = _request.GetRequestStream())
                    _stream.Write(_bytes, 0, _bytes.Length);
                using (HttpWebResponse _response = (HttpWebResponse)_request.GetResponse())
                using (StreamReader _reader = new StreamReader(_response.GetResponseStream()))
                    return _reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                ErrorLogEntry("CommonMethods", "SendPush(" + channel + ")", ex.Message, _objMsg.CustomerId, _objMsg.StoreID, "Push");
                return string.Empty;
            }
        }

        // tokenType: 1 customer app, 2 delivery-boy app, 3 merchant app (id is the store).
        public int UpdateDeviceToken(string tokenType, string id, string token, string deviceType)
        {
            string _query;
            if (tokenType == "1")
                _query = "update tbl_customer_master set Device_Token=@token, DeviceType=@deviceType where CustomerID=@id";
            else if (tokenType == "2")
                _query = "update tbl_deliveryboy_detail set TokenID=@token, DeviceType=@deviceType where DeliveryBoyID=@id";
            else if (tokenType == "3")
                _query = "update tbl_mrch_login_details set DeivceTokenID=@token, DeviceType=@deviceType where StoreID=@id";
            else
                return 0;
            try
            {
                using (MySqlConnection _con = new MySqlConnection(_ConStr))
                {
                    MySqlCommand _cmd = new MySqlCommand(_query, _con);
                    _cmd.Parameters.AddWithValue("@token", token);
                    _cmd.Parameters.AddWithValue("@deviceType", deviceType);
                    _cmd.Parameters.AddWithValue("@id", id);
                    _con.Open();
                    return _cmd.ExecuteNonQuery() > 0 ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                ErrorLogEntry("CommonMethods", "UpdateDeviceToken", ex.Message, id, "0", "AppSide");
                return 0;
            }
        }

        public static string GetLocalIPAddress()
        {
            foreach (IPAddress _ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (_ip.AddressFamily == AddressFamily.InterNetwork)
                    return _ip.ToString();
            }
            return "127.0.0.1";
        }
    }
}
