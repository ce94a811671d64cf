/*
 * Reads store offers from MySQL for the customer app, and also backs a few merchant-side requests:
 * first-order validation, "write to us" messages and a pending-order push notification.
 * GetStoreCouponOfferList is the main path. It loads the store's regular offers, asks
 * ValidateBirthdayOffer whether the customer already used a template-4 offer in an accepted order
 * today, and only if not appends GetBirthdayOfferList's results. Every method goes through the
 * MySqlHelper data layer, using stored procedures or built SQL strings, and copies DataRow columns
 * into string-typed models. The parameter list and DataSet fields are shared across methods and
 * reassigned before each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MySqlHelper = Allarel.Models.MySqlHelper;
using MySql.Data.MySqlClient;
using System.Data;
using Allarel.Models;

namespace Allarel.BL.AppWebApi
{
    /// <summary>
    /// Each public method opens its own queries and builds its own response object, so the methods
    /// can be called in any order on one instance.
    /// </summary>
    public class BL_GetAppOffersList
    {
        /// <summary>
        /// These three fields are overwritten at the start of every query, so their contents mean
        /// something only inside the method that last set them; no value carries from one call to
        /// the next.
        /// </summary>
        List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        MySqlHelper _objMysqlhelper = new MySqlHelper();
        DataSet _ds = new DataSet();
        /// <summary>
        /// Builds the customer-facing offer list for a store. It combines the regular offers from
        /// stored procedure action 1 with birthday offers when the customer is still eligible
        /// today, and reports Failed only when both lists come back empty.
        /// </summary>
        public ReturnStoreOffersList GetStoreCouponOfferList(OffersListModel _objInput)
        {
            ReturnStoreOffersList _objReturn = new ReturnStoreOffersList { _objBirthdayOfferList = new List<OffersListModel>() };
            List<OffersListModel> _ListModel = new List<OffersListModel>();
            OffersListModel _objModel = new OffersListModel();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 1));
            _objListParam.Add(new MySqlParameter("@_Storeid", _objInput.StoreID));
            // The customer parameter is created with a type and no value, because action 1 selects
            // offers by store alone.
            _objListParam.Add(new MySqlParameter("@_CustomeriD", MySqlDbType.Decimal));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Get_Store_Offer_List_App_Side", _objListParam.ToArray());
            // The code expects the helper to return at least one table and reads only the first;
            // an empty first table just skips the loop and leaves the regular list empty.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objModel = new OffersListModel();
                    _objModel.OfferID = Convert.ToString(dr["OfferID"]);
                    _objModel.StoreID = Convert.ToString(dr["StoreID"]);
                    _objModel.TempleteID = Convert.ToString(dr["TempleteID"]);
                    _objModel.Offer_No = Convert.ToString(dr["Offer_No"]);
                    _objModel.Offer_Title = Convert.ToString(dr["Offer_Title"]);
                    _objModel.Discount_Flat = Convert.ToString(dr["Discount_Flat"]);
                    _objModel.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                    _objModel.Use_Multiple = Convert.ToString(dr["Use_Multiple"]);
                    // String.Format gives an empty string when the column holds DBNull; a date
                    // value becomes month/day/year, and the "/" follows the current culture's date
                    // separator.
                    _objModel.Exp_Date_From = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_From"]);
                    _objModel.Exp_Date_To = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_To"]);
                    _objModel.Min_Order_Amount = Convert.ToString(dr["Min_Order_Amount"]);
                    _objModel.Template_Name = Convert.ToString(dr["Template_Name"]);
                    _objModel.Max_Discount = Convert.ToString(dr["Max_Discount"]);
                    _objModel.Max_Order = Convert.ToString(dr["Max_Order"]);
                    // Convert.ToString turns a DBNull column into an empty string, so a NULL
                    // Max_Discount in the database reaches the app as "0.0" instead of "".
                    if (_objModel.Max_Discount == string.Empty || _objModel.Max_Discount == null)
                    {
                        _objModel.Max_Discount = "0.0";
                    }
                    if (_objModel.Max_Order == string.Empty || _objModel.Max_Order == null)
                    {
                        _objModel.Max_Order = "0";
                    }
                    if (_objModel.Min_Order_Amount == string.Empty || _objModel.Min_Order_Amount == null)
                    {
                        _objModel.Min_Order_Amount = "0";
                    }
                    // Regular offers are sent back with blank key fields; the birthday list built
                    // further down leaves them at whatever the new model starts with.
                    _objModel.AuthKey = String.Empty;
                    _objModel.AppKey = String.Empty;
                    _ListModel.Add(_objModel);
                }
            }
            // This runs after the loop has fully read _ds, which matters because
            // ValidateBirthdayOffer replaces the shared _ds field.
            int _checkstatus = ValidateBirthdayOffer(_objInput.StoreID, _objInput.CustomerID);
            // A zero means no template-4 offer was recorded today on an accepted order by this
            // customer at this store, so birthday offers are still offered.
            if (_checkstatus == 0)
            {
                _objReturn._objBirthdayOfferList = GetBirthdayOfferList(_objInput);
            }
            _objReturn.status = "Success";
            _objReturn.errorMessage = "OK";
            _objReturn._objOfferList = _ListModel;
            // With both lists empty the status turns to Failed, but errorMessage stays "OK" and
            // the regular list is swapped for a fresh empty list, so the app always receives
            // non-null lists.
            if (_objReturn._objBirthdayOfferList.Count <= 0 && _ListModel.Count <= 0)
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "OK";
                _objReturn._objOfferList = new List<OffersListModel>();
            }
            return _objReturn;

        }

        /// <summary>
        /// Returns 1 when today's accepted orders for this customer and store include an offer row
        /// with template 4, otherwise 0. It runs two SQL strings, feeding the order numbers found
        /// by the first into the IN list of the second.
        /// </summary>
        public int ValidateBirthdayOffer(string _storeid, string _customerid)
        {
            string OrderNo = "0";
            int _validsetting = 0;
            long _custid;
            long _store;
            // TryParse leaves 0 when the text is not a whole number, so a non-numeric ID searches
            // for customer or store 0 and no exception is thrown.
            long.TryParse(_customerid, out _custid);
            long.TryParse(_storeid, out _store);
            // Only orders dated today count, and orders in the statuses In Queue, Not Accept or
            // Cancelled are left out.
            string _sql = "Select orderno from tbl_order_master where date(Order_Date)  = date(now()) and CustomerID =" + _custid + "  and StoreID = " + _store + " and  ProcessStatus !='In Queue' and  ProcessStatus != 'Not Accept' and ProcessStatus != 'Cancelled'";
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_sql);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    OrderNo += Convert.ToString(dr["orderno"]) + ",";
                }
                // Trim removes the trailing comma left by the loop. When no order matched, OrderNo
                // stays "0", so the second query becomes "orderno in (0)".
                OrderNo = OrderNo.Trim(',');
            }
            // Any row in the offer details of those orders with template 4 counts as a match; the
            // number of matching rows does not matter.
            _sql = "SELECT * FROM tbl_order_offers_details where orderno in (" + OrderNo + ") and TempleteID = 4";
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_sql);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _validsetting = 1;
            }
            return _validsetting;
        }

        /// <summary>
        /// Returns birthday offers for the store, but only when the customer-specific check (action
        /// 3) returns at least one row; otherwise the list is empty. Empty numeric columns get the
        /// same zero defaults as the regular list.
        /// </summary>
        public List<OffersListModel> GetBirthdayOfferList(OffersListModel _objInput)
        {
            ReturnStoreOffersList _objReturn = new ReturnStoreOffersList();
            List<OffersListModel> _ListModel = new List<OffersListModel>();
            OffersListModel _objModel = new OffersListModel();
            _objListParam = new List<MySqlParameter>();
            // Action 2 lists the store's birthday offers; the customer parameter again carries
            // only a type.
            _objListParam.Add(new MySqlParameter("@_action", 2));
            _objListParam.Add(new MySqlParameter("@_Storeid", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_CustomeriD", MySqlDbType.Decimal));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Get_Store_Offer_List_App_Side", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // The shared parameter list is rebuilt here for action 3, which, unlike action 2,
                // passes the real CustomerID.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_Storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_CustomeriD", _objInput.CustomerID));
                DataSet _customerds = new DataSet();
                _customerds = _objMysqlhelper.SP_DataSet_return("Get_Store_Offer_List_App_Side", _objListParam.ToArray());

                // The customer query's rows are never read. Only whether it returned any row
                // decides whether every action-2 offer is copied or none is.
                if (_customerds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objModel = new OffersListModel();
                        _objModel.OfferID = Convert.ToString(dr["OfferID"]);
                        _objModel.StoreID = Convert.ToString(dr["StoreID"]);
                        _objModel.TempleteID = Convert.ToString(dr["TempleteID"]);
                        _objModel.Offer_No = Convert.ToString(dr["Offer_No"]);
                        _objModel.Offer_Title = Convert.ToString(dr["Offer_Title"]);
                        _objModel.Discount_Flat = Convert.ToString(dr["Discount_Flat"]);
                        _objModel.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                        _objModel.Use_Multiple = Convert.ToString(dr["Use_Multiple"]);
                        _objModel.Exp_Date_From = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_From"]);
                        _objModel.Exp_Date_To = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_To"]);
                        _objModel.Min_Order_Amount = Convert.ToString(dr["Min_Order_Amount"]);
                        _objModel.Template_Name = Convert.ToString(dr["Template_Name"]);
                        _objModel.Max_Discount = Convert.ToString(dr["Max_Discount"]);
                        _objModel.Max_Order = Convert.ToString(dr["Max_Order"]);
                        if (_objModel.Max_Discount == string.Empty || _objModel.Max_Discount == null)
                        {
                            _objModel.Max_Discount = "0.0";
                        }
                        if (_objModel.Max_Order == string.Empty || _objModel.Max_Order == null)
                        {
                            _objModel.Max_Order = "0";
                        }
                        if (_objModel.Min_Order_Amount == string.Empty || _objModel.Min_Order_Amount == null)
                        {
                            _objModel.Min_Order_Amount = "0";
                        }
                        _ListModel.Add(_objModel);
                    }
                }
            }
            return _ListModel;
        }

        /// <summary>
        /// Runs the same two-step action 2 / action 3 lookup as GetBirthdayOfferList, but returns
        /// it wrapped in a ReturnStoreOffersList. Empty numeric columns are kept as empty strings,
        /// with no zero defaults.
        /// </summary>
        public ReturnStoreOffersList GetBirthdayList(OffersListModel _objInput)
        {
            ReturnStoreOffersList _objReturn = new ReturnStoreOffersList();
            List<OffersListModel> _ListModel = new List<OffersListModel>();
            OffersListModel _objModel = new OffersListModel();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 2));
            _objListParam.Add(new MySqlParameter("@_Storeid", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_CustomeriD", MySqlDbType.Decimal));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Get_Store_Offer_List_App_Side", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_Storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_CustomeriD", _objInput.CustomerID));
                DataSet _customerds = new DataSet();
                _customerds = _objMysqlhelper.SP_DataSet_return("Get_Store_Offer_List_App_Side", _objListParam.ToArray());
                if (_customerds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objModel = new OffersListModel();
                        _objModel.OfferID = Convert.ToString(dr["OfferID"]);
                        _objModel.StoreID = Convert.ToString(dr["StoreID"]);
                        _objModel.TempleteID = Convert.ToString(dr["TempleteID"]);
                        _objModel.Offer_No = Convert.ToString(dr["Offer_No"]);
                        _objModel.Offer_Title = Convert.ToString(dr["Offer_Title"]);
                        _objModel.Discount_Flat = Convert.ToString(dr["Discount_Flat"]);
                        _objModel.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                        _objModel.Use_Multiple = Convert.ToString(dr["Use_Multiple"]);
                        _objModel.Exp_Date_From = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_From"]);
                        _objModel.Exp_Date_To = String.Format("{0:MM/dd/yyyy}", dr["Exp_Date_To"]);
                        _objModel.Min_Order_Amount = Convert.ToString(dr["Min_Order_Amount"]);
                        _objModel.Template_Name = Convert.ToString(dr["Template_Name"]);
                        _objModel.Max_Discount = Convert.ToString(dr["Max_Discount"]);
                        _objModel.Max_Order = Convert.ToString(dr["Max_Order"]);
                        _ListModel.Add(_objModel);

                    }
                }
                // Success is set whenever action 2 found offers, even if the customer check
                // removed them all and the list is empty. When action 2 finds nothing, status,
                // message and list are all left unset.
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
                _objReturn._objOfferList = _ListModel;

            }
            return _objReturn;
        }

        /// <summary>
        /// Calls Validate_Offer_Order action 1 and returns the totalorder column of the first row.
        /// When no row comes back it reports Failed with TotalOrder "0", still with errorMessage
        /// "OK".
        /// </summary>
        public ValidateCustomer ValidateFirstOrderToStore(ValidateCustomer _objInput)
        {
            ValidateCustomer _objreturn = new ValidateCustomer();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeid", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_custId", _objInput.CustomerID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Validate_Offer_Order", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objreturn.status = "Success";
                _objreturn.errorMessage = "OK";
                _objreturn.TotalOrder = Convert.ToString(_ds.Tables[0].Rows[0]["totalorder"]);
            }
            else
            {
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "OK";
                _objreturn.TotalOrder = "0";
            }
            return _objreturn;
        }

        /// <summary>
        /// Passes the subject, content, customer and store to Write_Us_Sp_Details action 1 and
        /// answers with a fixed success message once the call returns without throwing.
        /// </summary>
        public WrtieTouseDetaails SaveWriteUse(WrtieTouseDetaails _objInput)
        {
            WrtieTouseDetaails _modelreturn = new WrtieTouseDetaails();
            _objListParam = new List<MySqlParameter>();
            string _DateofMonth = DateTime.Now.ToString("dd");
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_Subject", _objInput.Subject));
            _objListParam.Add(new MySqlParameter("_Content", _objInput.Content));
            _objListParam.Add(new MySqlParameter("_CustID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _ds = new DataSet();
            int result = _objMysqlhelper.SP_Responce_return("Write_Us_Sp_Details", _objListParam.ToArray());
            _modelreturn.status = "Success";
            _modelreturn.errorMessage = "Your message has been sent. Thank you.";
            return _modelreturn;
        }

        /// <summary>
        /// Sends one push notification to the store's device when the store has at least one
        /// Pending order placed 15 or more minutes ago.
        /// </summary>
        public ReturnSendNotifiction SendNotification(SEndNotification _objInput)
        {
            ReturnSendNotifiction _modelreturn = new ReturnSendNotifiction();
            List<SEndNotification> _model = new List<SEndNotification>();
            MySqlHelper _objMysql = new MySqlHelper();
            SEndNotification _objModel = new SEndNotification();
            MsgDetail _objMsgDetail = new MsgDetail();
            string sql = string.Empty;
            string _devicetype = string.Empty;
            string _deviceTokenID = string.Empty;
            long _store;
            // A StoreID that does not parse as a whole number becomes 0 and is inserted into the
            // SQL text as that number.
            long.TryParse(Convert.ToString(_objInput.StoreID), out _store);
            // Grouping by storeid with a single store filter yields at most one row, so the query
            // only answers whether such a pending order exists.
            sql = "select * from tbl_order_master  where (TIMESTAMPDIFF(MINUTE,Order_Date,now()) >= 15 and  ProcessStatus ='Pending' and StoreID = " + _store + ") group by storeid";
            _ds = new DataSet();
            _ds = _objMysql.DataSet_return(sql);
            // No old pending order means Failed, and no device lookup or send takes place.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_processstatus", string.Empty));
                DataSet _dsdevice = new DataSet();
                // SendNotificationTimeLimit action 1 is called with an empty process status, and
                // only the first returned row's device is used.
                _dsdevice = _objMysqlhelper.SP_DataSet_return("SendNotificationTimeLimit", _objListParam.ToArray());
                if (_dsdevice.Tables[0].Rows.Count > 0)
                {
                    _devicetype = Convert.ToString(_dsdevice.Tables[0].Rows[0]["DeviceType"]);
                    _deviceTokenID = Convert.ToString(_dsdevice.Tables[0].Rows[0]["DeivceTokenID"]);
                    // Only the exact upper-case text "ANDROID" goes through
                    // CommonMethods.SendNotification; any other device type, including an empty
                    // one, goes to the iOS merchant-app sender.
                    if (_devicetype == "ANDROID")
                    {
                        _objMsgDetail.TokenID = _deviceTokenID;
                        _objMsgDetail.Message = "There Are Some Order Left In Pending List";
                        _objMsgDetail.Title = "Orders Pending List !!";
                        string result = CommonMethods.SendNotification(_objMsgDetail);
                    }
                    else
                    {
                        _objMsgDetail.TokenID = _deviceTokenID;
                        _objMsgDetail.Message = "There Are Some Order Left In Pending List";
                        _objMsgDetail.Title = "Orders Pending List !!";
                        CommonMethods.IosSendNotificationMerchantApp(_objMsgDetail);
                    }
                }
                // Success is reported once an old pending order exists, even when the device
                // lookup returned no row and nothing was sent.
                _modelreturn.status = "Success";
                _modelreturn.errorMessage = "Notification Send Successfully !!";
            }
            else
            {
                _modelreturn.status = "Failed";
                _modelreturn.errorMessage = "Notification Not Send Successfully !!";
            }
            return _modelreturn;
        }
    }

}
