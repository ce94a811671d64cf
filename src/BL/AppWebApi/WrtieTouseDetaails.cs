/*
 * Carries a store id, a customer id, a subject, content, first and last names, key fields, a
 * status and an error message together in one mutable object. Each is a string property over a
 * private field with no length limits, trimming or checks, so an unset value stays null.
 */
using System.Web;

namespace Allarel.BL.AppWebApi
{
    public class WrtieTouseDetaails
    {
        #region constructor
        public WrtieTouseDetaails()
        { }
        #endregion

        #region propertise
        public string StoreID
        {
            get { return _storeid; }
            set { _storeid = value; }
        }
        public string CustomerID
        {
            get { return _customerid; }
            set { _customerid = value; }
        }

        /// <summary>
        /// Subject and Content accept any text unchanged, including empty strings. Any length or
        /// format rule must be enforced where these values are set or used.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        public string AppKey
        {
            get { return _appKey; }
            set { _appKey = value; }
        }
        public string AuthKey
        {
            get { return _authKey; }
            set { _authKey = value; }
        }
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
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        #endregion

        #region variable declaration
        private string _storeid, _customerid, _subject, _content, _status, _errorMessage, _authKey, _appKey, _firstName, _lastName;
        #endregion
    }
}
