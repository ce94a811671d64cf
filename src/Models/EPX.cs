/*
 * Data shapes for card-payment transactions and for merchant login and profile payloads; apart
 * from one constructor, they hold no logic. EPX_Sale_Transaction carries a sale result plus order,
 * store and app fields. EPX_Cancel_Transaction_Request carries what a cancel call sends, and
 * EPX_Cancel_Transaction_Response wraps the cancel result with a status. RESPONSE and
 * RESPONSEFIELD map, through XmlSerializer attributes, an XML document whose FIELDS element holds
 * FIELD children, each with a KEY attribute and a text value.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Allarel.Models
{
    public class EPX
    {
    }

    /// <summary>
    /// Property names are upper-case to match the transaction keys as written, with no renaming
    /// attributes. Every value, amounts included, is held as a string.
    /// </summary>
    public class EPX_Sale_Transaction
    {
        public string ACI { get; set; }
        public string AMOUNT { get; set; }
        public string AUTH_AMOUNT { get; set; }
        public string AUTH_AMOUNT_REQUESTED { get; set; }
        public string AUTH_CARD_F { get; set; }
        public string AUTH_CARD_I { get; set; }
        public string AUTH_CARD_TYPE { get; set; }
        public string AUTH_CODE { get; set; }
        public string AUTH_CURRENCY_CODE { get; set; }
        public string AUTH_GUID { get; set; }
        public string AUTH_MASKED_ACCOUNT_NBR { get; set; }
        public string AUTH_RESP { get; set; }
        public string AUTH_RESP_TEXT { get; set; }
        public string AUTH_TRAN_DATE_GMT { get; set; }
        /// <summary>
        /// Groups the customer, DBA, merchant and terminal numbers that come with the
        /// authorization.
        /// </summary>
        public Auth Auth { get; set; }
        public string BATCH_ID { get; set; }
        public string CARD_ENT_METH { get; set; }
        public string CARD_ID { get; set; }
        public string CURRENCY_CODE { get; set; }
        public string EXP_DATE { get; set; }
        public string LOCAL_DATE { get; set; }
        public string LOCAL_TIME { get; set; }
        public string MAC { get; set; }
        public string MSG_VERSION { get; set; }
        public string NETWORK_RESPONSE { get; set; }
        public string ORIG_TRAN_TYPE { get; set; }
        public string STD_ENTRY_CLASS { get; set; }
        public string SYSPERF { get; set; }
        public string TRAN_NBR { get; set; }
        public string TRAN_TYPE { get; set; }
        public string VERBOSE_RESPONSE { get; set; }
        public string BP_RESP_CODE { get; set; }
        public string BP_RESP_TEXT { get; set; }
        public string BP_FIELD_ERROR { get; set; }
        public string ORDER_NO { get; set; }
        /// <summary>
        /// The fields from here on are application data, such as order, store, tip and gift-card
        /// status, carried next to the payment result.
        /// </summary>
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string STORE_ID { get; set; }
        public string Tip_Amount { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string Order_Detail_Type { get; set; }

        public string CustomerRecvID { get; set; }
        public string Is_GiftCard_Redeemed { get; set; }        
    }

    public class Auth
    {
        public string CUST_NBR { get; set; }
        public string DBA_NBR { get; set; }
        public string MERCH_NBR { get; set; }
        public string TERMINAL_NBR { get; set; }
    }

    public class EPX_Cancel_Transaction
    {
        public string AUTH_AMOUNT { get; set; }
        public string AUTH_AMOUNT_REQUESTED { get; set; }
        public string AUTH_CARD_F { get; set; }
        public string AUTH_CARD_I { get; set; }
        public string AUTH_CARD_TYPE { get; set; }
        public string AUTH_CODE { get; set; }
        public string AUTH_CURRENCY_CODE { get; set; }
        public string AUTH_GUID { get; set; }
        public string AUTH_MASKED_ACCOUNT_NBR { get; set; }
        public string AUTH_RESP { get; set; }
        public string AUTH_RESP_TEXT { get; set; }
        public string AUTH_TRAN_DATE_GMT { get; set; }
        public Auth Auth { get; set; }
        public string BATCH_ID { get; set; }
        public string LOCAL_DATE { get; set; }
        public string LOCAL_TIME { get; set; }
        public string MSG_VERSION { get; set; }
        public string NETWORK_RESPONSE { get; set; }
        public string ORIG_TRAN_TYPE { get; set; }
        public string TRAN_NBR { get; set; }
        public string TRAN_TYPE { get; set; }
        public string ORDER_NO { get; set; }
    }

    public class EPX_Cancel_Transaction_Response
    {
        public EPX_Cancel_Transaction CancelTransaction { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
    }

    public class EPX_Cancel_Transaction_Request
    {
        /// <summary>
        /// TRAN_TYPE defaults to "CCE9" unless another value is passed, and CARD_ENT_METH is always
        /// preset to "Z". Both can be changed through their setters after construction.
        /// </summary>
        public EPX_Cancel_Transaction_Request(string _tran_type = "CCE9")
        {
            TRAN_TYPE = _tran_type;
            CARD_ENT_METH = "Z";
        }

        public string AMOUNT { get; set; }
        public string TERMINAL_NBR { get; set; }
        public string CUST_NBR { get; set; }
        public string DBA_NBR { get; set; }
        public string MERCH_NBR { get; set; }
        public string ORIG_AUTH_GUID { get; set; }
        public string TRAN_TYPE { get; set; }
        public string BATCH_ID { get; set; }
        public string TRAN_NBR { get; set; }
        public string CARD_ENT_METH { get; set; }
    }

    #region
    
    /// <summary>
    /// Serializes as a root element named RESPONSE with an empty namespace. Its FIELDS list is
    /// written as a FIELDS wrapper element holding one FIELD element per item.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [Serializable]
    public class RESPONSE
    {

        private System.Collections.Generic.List<RESPONSEFIELD> fIELDSField;

        [System.Xml.Serialization.XmlArrayItemAttribute("FIELD", IsNullable = false)]
        public System.Collections.Generic.List<RESPONSEFIELD> FIELDS
        {
            get
            {
                return this.fIELDSField;
            }
            set
            {
                this.fIELDSField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RESPONSEFIELD
    {

        private string kEYField;

        private string valueField;

        /// <summary>
        /// KEY maps to an XML attribute and Value to the element's text, so &lt;FIELD
        /// KEY="k"&gt;v&lt;/FIELD&gt; reads as KEY "k" and Value "v".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string KEY
        {
            get
            {
                return this.kEYField;
            }
            set
            {
                this.kEYField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    #endregion

    /// <summary>
    /// The store, user type and auth and device tokens of a merchant login, all kept as strings.
    /// </summary>
    public class LoginMerchantDetails
    {
        public string StoreID { get; set; }
        public string UserType { get; set; }
        public string AuthToken { get; set; }
        public string DeviceToken { get; set; }
    }

    /// <summary>
    /// A merchant's profile together with a status and errorMessage, so it can serve as both
    /// request and response. The notification preference is held as a string.
    /// </summary>
    public class MrchProfileDetail
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string EmailID { get; set; }
        public string Mobile { get; set; }
        public string StoreID { get; set; }
        public string StateID { get; set; }
        public string Password { get; set; }
        public string AuthToken { get; set; }
        public string DeviceToken { get; set; }
        public string UserType { get; set; }
        public string State { get; set; }
        public string DeviceType { get; set; }
        public string isNotificationallowed { get; set; }
    }

    /// <summary>
    /// The reply for a notification-setting call: status, errorMessage and the resulting
    /// isNotificationallowed value.
    /// </summary>
    public class MrchNotificationresponce
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string isNotificationallowed { get; set; }
    }
}
