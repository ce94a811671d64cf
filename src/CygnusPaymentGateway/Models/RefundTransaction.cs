/*
 * Builds the form for a gateway refund and posts it through HttpCallService. The chained setters
 * fill the fields, with type and payment fixed to constants, and Build returns the same instance.
 * DoTransactionExecute then adds a key, URL-encodes each value, joins the pairs with ampersands
 * and hands the callback on unchanged. Setters that are skipped leave nulls, and
 * WebUtility.UrlEncode returns null for null, so those fields go out as "key=" with no value.
 */
using Allarel.CygnusPaymentGateway.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Allarel.CygnusPaymentGateway.Models
{
    public class RefundTransactionModel
    {
        public string Type { get; private set; }
        public string Amount { get; private set; }
        public string TransactionId { get; private set; }
        public string Payment { get; private set; }

        public RefundTransactionModel()
        {
            // Default constructor
        }

        public RefundTransactionModel SetType()
        {
            Type = "refund";
            return this;
        }

        public RefundTransactionModel SetAmount(string amount)
        {
            Amount = amount;
            return this;
        }

        public RefundTransactionModel SetTransactionId(string transactionId)
        {
            TransactionId = transactionId;
            return this;
        }

        public RefundTransactionModel SetPayment()
        {
            Payment = "creditcard";
            return this;
        }

        public RefundTransactionModel Build()
        {
            return this;
        }

        public void DoTransactionExecute(Action<Exception, Dictionary<string, string>> cb)
        {
            var securityKey = "YOUR_SECURITY_KEY";

            var formData = new Dictionary<string, string>
            {
                { "type", Type },
                { "security_key", securityKey },
                { "transactionid", TransactionId },
                { "amount", Amount },
                { "payment", Payment }
            };

            // Only the values are encoded; the keys are fixed literals. For example, an amount of
            // "1.00" is unchanged, while a value containing "&" becomes "%26" so it cannot split
            // the form.
            var encodedFormData = string.Join("&", formData.Select(kvp =>
                kvp.Key + "=" + WebUtility.UrlEncode(kvp.Value)));

            HttpCallService.DoHttpTransaction(encodedFormData, cb);
        }
    }
}
