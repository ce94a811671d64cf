/*
 * Models store offers. OffersListModel holds one offer as string properties, and
 * ReturnStoreOffersList pairs a status and error message with two separate lists of such offers.
 * Every value is kept as text with no parsing or checks, including amounts, percentages and dates,
 * so a caller reading a list must convert and validate each field itself. All members of both
 * classes start as null.
 */
using System.Collections.Generic;
using System.Web;


namespace Allarel.BL.AppWebApi
{
    public class OffersListModel
    {
        #region propertise
        public string OfferID
        {
            get { return _offerid; }
            set { _offerid = value; }
        }
        public string StoreID
        {
            get { return _storeid; }
            set { _storeid = value; }
        }
        public string TempleteID
        {
            get { return _templeteid; }
            set { _templeteid = value; }
        }
        public string Offer_No
        {
            get { return _offer_no; }
            set { _offer_no = value; }
        }
        public string Offer_Title
        {
            get { return _offer_title; }
            set { _offer_title = value; }
        }
        /// <summary>
        /// Discount_Flat and Discount_Percentage are independent strings. Nothing here stops both
        /// being set or both being empty, so the rule for which one applies belongs to the callers.
        /// </summary>
        public string Discount_Flat
        {
            get { return _discount_flat; }
            set { _discount_flat = value; }
        }
        public string Discount_Percentage
        {
            get { return _discount_percentage; }
            set { _discount_percentage = value; }
        }
        public string Use_Multiple
        {
            get { return _use_multiple; }
            set { _use_multiple = value; }
        }
        /// <summary>
        /// The two date bounds are stored as given. A To value earlier than the From value, or text
        /// in any format, is accepted.
        /// </summary>
        public string Exp_Date_From
        {
            get { return _exp_date_from; }
            set { _exp_date_from = value; }
        }
        public string Exp_Date_To
        {
            get { return _exp_data_to; }
            set { _exp_data_to = value; }
        }
        /// <summary>
        /// Amount limits are text, so "100" and "100.00" are each kept exactly as written. They
        /// compare only as strings unless a caller converts them.
        /// </summary>
        public string Min_Order_Amount
        {
            get { return _min_order_amount; }
            set { _min_order_amount = value; }
        }
        public string Template_Name
        {
            get { return _template_name; }
            set { _template_name = value; }
        }
        public string Max_Order
        {
            get { return _max_order; }
            set { _max_order = value; }
        }
        public string Max_Discount
        {
            get { return _max_discount; }
            set { _max_discount = value; }
        }
        /// <summary>
        /// The key and customer fields sit on the same object as the offer data, so one instance
        /// carries both.
        /// </summary>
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
        public string CustomerID
        {
            get { return _customerid; }
            set { _customerid = value; }
        }

        #endregion
        #region variable declaration
        private string _offerid, _storeid, _templeteid, _offer_no, _offer_title, _authKey, _appKey,
       _discount_flat, _discount_percentage, _use_multiple, _exp_date_from, _exp_data_to, _min_order_amount, _template_name, _max_order, _max_discount,_customerid;
        #endregion
    }


    public class ReturnStoreOffersList
    {
        #region constructor
        public ReturnStoreOffersList()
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
        /// The constructor creates neither list, so both are null until assigned. The same element
        /// type serves both lists.
        /// </summary>
        public List<OffersListModel> _objOfferList { get; set; }
        public List<OffersListModel> _objBirthdayOfferList { get; set; }

        #region variable declaration
        private string _status, _errorMessage;
        #endregion
    }
}
