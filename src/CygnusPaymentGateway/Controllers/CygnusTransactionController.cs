/*
 * Web API endpoints that run card transactions and refunds against a payment gateway.
 * CreateTransaction and RefundTransaction check the required fields, build a model through chained
 * setters and call its DoTransactionExecute, which posts the form and reports back through a
 * callback on another thread. Each method then blocks on a ManualResetEvent until that callback
 * has filled the shared APIResponse. runSaleTransaction and runRefundTransaction instead build
 * fixed form strings with the security_key field and post them synchronously through readHtmlPage,
 * returning the raw reply text.
 */
using Allarel.CygnusPaymentGateway.Models;
using System;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Http;

namespace Allarel.CygnusPaymentGateway.Controllers
{
    public class CygnusTransactionController : ApiController
    {

        /// <summary>
        /// Set once in the constructor and read only by the form strings of runSaleTransaction and
        /// runRefundTransaction; the refund model sets its own key value when it builds its form.
        /// </summary>
        private readonly string security_key;

        public CygnusTransactionController()
        {
            security_key = "YOUR_SECURITY_KEY";
        }

        public APIResponse<Object> CreateTransaction([FromBody] TransactionRequest request)
        {
            APIResponse<Object> response = new APIResponse<Object>();
            // A null or empty username or password, or missing billing or card info, returns
            // "Invalid Request" at once without contacting the gateway. The billing and card
            // checks also matter because TransactionModel reads the properties of both objects by
            // reflection.
            if (string.IsNullOrEmpty(request.Username) || string.IsNullOrEmpty(request.Password) || request.BillingInfo == null || request.CardInfo == null)
            {
                response.status = "Invalid Request";
                response.errorMessage = "BadRequest: Params missing";
                return response;
            }

            TransactionModel model = new TransactionModel(request.Username, request.Password).SetBilling(request.BillingInfo).SetCardInfo(request.CardInfo).Build();

            // Starts unsignaled. The callback runs on another thread once the reply arrives, so
            // without WaitOne the method would return the response before status and payload were
            // written. Set is called on both branches, so the waiting thread is released whether
            // the call fails or succeeds.
            var done = new ManualResetEvent(false);
            model.DoTransactionExecute((err, result) =>
            {
                if (err != null)
                {
                    response.status = "Failed";
                    response.errorMessage = "500: " + err.Message;
                    // On failure the payload is the exception object itself; on success it is the
                    // dictionary from ResponseModel.Build, with keys success, statusCode, message
                    // and resultData.
                    response._objReturn = err;
                }
                else
                {
                    var sendData = new ResponseModel(true, 200)
                        .SetMessage("Transaction complete")
                        .SetResultData(result)
                        .Build();
                    response.status = "Success";
                    response.errorMessage = "OK: success";
                    response._objReturn = sendData;
                }
                done.Set();
            });
            done.WaitOne();
            return response;
        }

        public APIResponse<Object> RefundTransaction([FromBody] RefundRequest request)
        {
            APIResponse<Object> response = new APIResponse<Object>();
            // Only presence is checked; Amount stays a string and is passed to the model exactly
            // as given.
            if (string.IsNullOrEmpty(request.TransactionId) || string.IsNullOrEmpty(request.Amount))
            {
                response.status = "Invalid Request";
                response.errorMessage = "BadRequest: Params missing";
                return response;
            }

            // The catch covers exceptions thrown while building the model or writing the request
            // body, before any callback exists. Errors raised after the response is requested
            // arrive through err instead and leave _objReturn holding the exception.
            try
            {
                RefundTransactionModel model = new RefundTransactionModel()
                .SetType()
                .SetTransactionId(request.TransactionId)
                .SetAmount(request.Amount)
                .SetPayment()
                .Build();

                var done = new ManualResetEvent(false);
                model.DoTransactionExecute((err, result) =>
                {
                    if (err != null)
                    {
                        response.status = "Failed";
                        response.errorMessage = "500: " + err.Message;
                        response._objReturn = err;
                    }
                    else
                    {
                        var sendData = new ResponseModel(true, 200)
                            .SetMessage("Transaction complete")
                            .SetResultData(result)
                            .Build();
                        response.status = "Success";
                        response.errorMessage = "OK: success";
                        response._objReturn = sendData;
                    }
                    done.Set();
                });
                done.WaitOne();
            }
            catch (Exception err)
            {
                response.status = "Failed";
                response.errorMessage = "500: " + err.Message;
                return response;
            }
            return response;
        }

        /// <summary>
        /// Posts a sale with fixed billing fields, amount and card data, and returns the gateway's
        /// raw reply text.
        /// </summary>
        public string runSaleTransaction()
        {
            string firstname = "Jane";
            string lastname = "Sample";
            string address1 = "test address";
            string city = "NY";
            string state = "IL";
            string zip = "87831";



            string postData = "security_key=" + security_key + "&firstname=" + firstname + "&lastname=" + lastname + "&address1=" + address1 + "&city=" + city + "&state=" + state + "&zip=" + zip + "&payment=creditcard&type=sale&amount=1.00&ccnumber=4111111111111111&ccexp=1015&cvv=123";
                

            return readHtmlPage(postData);
        }

        /// <summary>
        /// Posts a refund for a fixed transaction id, with no amount field in the form.
        /// </summary>
        public string runRefundTransaction()
        {
            string type = "refund";
            string transactionid = "9701610178";
            
            string postData = "security_key=" + security_key + "&" +
              "type=" + type + "&" + "transactionid=" + transactionid;

            return readHtmlPage(postData);
        }

        string readHtmlPage(string strPost)
        {
            // This is a process-wide setting, so it also applies to every later request in the app
            // domain, including those sent by HttpCallService.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            string result = "";
            System.IO.StreamWriter myWriter = null;
            // The endpoint comes from the gateway URL app setting, the same key that
            // HttpCallService reads.
            string hostname = System.Configuration.ConfigurationManager.AppSettings["NmiGatewayUrl"];
            hostname = System.Configuration.ConfigurationManager.AppSettings["NmiGatewayUrl"];
            System.Net.HttpWebRequest objRequest =
              (System.Net.HttpWebRequest)System.Net.WebRequest.Create(hostname);
            objRequest.Method = "POST";
            objRequest.ContentLength = strPost.Length;
            objRequest.ContentType = "application/x-www-form-urlencoded";
            System.Net.HttpWebResponse objResponse;

            try
            {
                myWriter = new System.IO.StreamWriter(objRequest.GetRequestStream());
                myWriter.Write(strPost);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                // Closing the writer flushes it and closes the request stream. That has to happen
                // before GetResponse, which sends the completed request.
                if (myWriter != null) myWriter.Close();
            }

            objResponse =
              (System.Net.HttpWebResponse)objRequest.GetResponse();
            using (System.IO.StreamReader sr =
              new System.IO.StreamReader(objResponse.GetResponseStream()))
            {
                result = sr.ReadToEnd();
                // Close and clean up the StreamReader
                sr.Close();
            }
            return result;
        }
    }
}
