/*
 * Builds the form for a sale from the caller's credentials plus the billing and card objects, then
 * posts it through HttpCallService. Credentials come from the constructor and the info objects
 * from the setters; Build returns the same instance. DoTransactionExecute starts with username and
 * password, adds the properties of both objects by reflection, URL-encodes each value and passes
 * the callback on.
 */
using Allarel.CygnusPaymentGateway.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Allarel.CygnusPaymentGateway.Models
{
    public class TransactionModel
    {
        public string Username { get; }
        public string Password { get; }
        public Allarel.Models.BillingInfo BillingInfo { get; private set; }
        public Allarel.Models.CardInfo CardInfo { get; private set; }

        public TransactionModel(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public TransactionModel SetBilling(Allarel.Models.BillingInfo billingInfo)
        {
            BillingInfo = billingInfo;
            return this;
        }

        public TransactionModel SetCardInfo(Allarel.Models.CardInfo cardInfo)
        {
            CardInfo = cardInfo;
            return this;
        }

        public TransactionModel Build()
        {
            return this;
        }

        public void DoTransactionExecute(Action<Exception, Dictionary<string, string>> cb)
        {
            // Prepare the form data
            var formData = new Dictionary<string, string>
            {
                { "username", Username },
                { "password", Password }
            };
            // Every public property of billing info and then card info is added under its own
            // name. Null values are skipped and others are cast to string, so every property must
            // hold a string. A later name overwrites an earlier key, so a card property that
            // matches a billing property, or one named username, wins. Both objects must be
            // non-null.
            foreach (var info in new object[] { BillingInfo, CardInfo })
                foreach (var field in info.GetType().GetProperties())
                    if (field.GetValue(info) != null) formData[field.Name] = (string)field.GetValue(info);
            var encodedFormData = string.Join("&", formData.Select(kvp =>
            kvp.Key + "=" + WebUtility.UrlEncode(kvp.Value)));

            HttpCallService.DoHttpTransaction(encodedFormData, cb);
        }
    }
}
