/*
 * Holds notification data as plain mutable objects. SEndNotification carries four string fields
 * per entry, and ReturnSendNotifiction wraps a status, an error message and a list of those
 * entries. Every property is a getter and setter over a private field with no checks, so each
 * value keeps whatever text the caller assigns and starts as null.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.BL.AppWebApi
{
    public class SEndNotification
    {
        #region propertise
        public string StoreID
        {
            get { return _storeid; }
            set { _storeid = value; }
        }
        public string devicetype
        {
            get { return _devicetype; }
            set { _devicetype = value; }
        }
        public string devicetoken
        {
            get { return _devicetoken; }
            set { _devicetoken = value; }
        }
        public string processstatus
        {
            get { return _processstatus; }
            set { _processstatus = value; }
        }
        #endregion
        #region variable declaration
        private string _storeid, _devicetype, _devicetoken, _processstatus;
        #endregion
    }
    public class ReturnSendNotifiction
    {
        #region constructor
        public ReturnSendNotifiction()
        { }
        #endregion
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string errorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
       /// <summary>
       /// This is an auto-property despite its underscore name. The empty constructor does not
       /// create the list, so it stays null until a caller assigns one.
       /// </summary>
       public List<SEndNotification> _objSEndNotification { get; set; }

        #region variable declaration
        private string _status, _errorMessage;
        #endregion
    }
}
