/*
 * Sends form-encoded data to the gateway and returns its reply as a dictionary through a callback.
 * The request body is written synchronously, while the response is awaited with BeginGetResponse.
 * The reply is parsed on the completion thread and passed as cb(null, data), and any failure while
 * getting or reading it is passed as cb(err, null). Exceptions thrown while creating the request
 * or writing the body propagate to the caller instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Allarel.CygnusPaymentGateway.Services
{
    public static class HttpCallService
    {
        private const string hostName = "pos.gateway.example";
        private const string path = "/api/transact.php";

        public static void DoHttpTransaction(string postData, Action<Exception, Dictionary<string, string>> cb)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["NmiGatewayUrl"]);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength uses the UTF-8 byte count, so non-ASCII characters, which take more
            // than one byte each, are counted correctly.
            byte[] dataBytes = Encoding.UTF8.GetBytes(postData);
            request.ContentLength = dataBytes.Length;

            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(dataBytes, 0, dataBytes.Length);
            }

            // The request is passed as the async state so the completion handler can get it back
            // and call EndGetResponse.
            request.BeginGetResponse(new AsyncCallback((IAsyncResult asyncResult) =>
            {
                try
                {
                    HttpWebRequest req = (HttpWebRequest)asyncResult.AsyncState;
                    using (HttpWebResponse response = (HttpWebResponse)req.EndGetResponse(asyncResult))
                    using (Stream responseStream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        string strResponse = reader.ReadToEnd();
                        var json = ConvertResponseToJson(strResponse);
                        cb(null, json);
                    }
                }
                catch (Exception err)
                {
                    cb(err, null);
                }
            }), request);
        }

        /// <summary>
        /// Splits the reply on "&amp;" and then on "=", keeping only pairs that split into exactly
        /// two parts. Values are not URL-decoded, and a repeated key keeps its last value. For
        /// example, "a=1&amp;b=&amp;c=x=y" gives a="1" and b="", while c is dropped because it
        /// splits into three parts.
        /// </summary>
        private static Dictionary<string, string> ConvertResponseToJson(string response)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string[] pairs = response.Split('&');

            foreach (string pair in pairs)
            {
                string[] keyValue = pair.Split('=');
                if (keyValue.Length == 2)
                {
                    result[keyValue[0]] = keyValue[1];
                }
            }

            return result;
        }
    }
}
