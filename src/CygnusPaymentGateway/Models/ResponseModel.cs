/*
 * Builder for the success payload the controller returns. The constructor fixes the success flag
 * and status code, the setters add the message and the parsed gateway fields, and Build flattens
 * all four into a dictionary keyed success, statusCode, message and resultData. The controller
 * stores that dictionary in APIResponse._objReturn.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Allarel.CygnusPaymentGateway.Models
{
    public class ResponseModel
    {
        public bool Success { get; }
        public int StatusCode { get; }
        public string Message { get; private set; }
        public Dictionary<string, string> ResultData { get; private set; }

        public ResponseModel(bool success, int statusCode)
        {
            Success = success;
            StatusCode = statusCode;
        }

        public ResponseModel SetMessage(string message)
        {
            Message = message;
            return this;
        }

        public ResponseModel SetResultData(Dictionary<string, string> resultData)
        {
            ResultData = resultData;
            return this;
        }

        /// <summary>
        /// A new dictionary is built on each call, but it still refers to the same ResultData
        /// instance that was passed in.
        /// </summary>
        public Dictionary<string, object> Build()
        {
            return new Dictionary<string, object>
            {
                { "success", Success },
                { "statusCode", StatusCode },
                { "message", Message },
                { "resultData", ResultData }
            };
        }
    }
}
