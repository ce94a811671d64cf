/*
 * Holds store and customer identifiers, key fields, a status, an error message and a TotalOrder
 * value in one mutable object. All of them are strings over private fields with no checks, so each
 * value starts as null.
 */
using System.Web;


namespace Allarel.BL.AppWebApi
{
    public class ValidateCustomer
    {
        #region constructor
        public ValidateCustomer()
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
        /// TotalOrder is text, not a number, so callers must parse it before doing arithmetic with
        /// it.
        /// </summary>
        public string TotalOrder
        {
            get { return _totalOrder; }
            set { _totalOrder = value; }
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
        #endregion

        #region variable declaration
        private string _storeid, _customerid, _status, _errorMessage, _totalOrder, _authKey, _appKey;
        #endregion

    }
}
