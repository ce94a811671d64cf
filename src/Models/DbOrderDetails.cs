/*
 * Reads store order and inventory data from MySQL through the MySqlHelper wrapper and maps each
 * returned row into string-only view models for the store admin panel, with money columns rendered
 * in the current culture's currency format. The store comes from the ASP.NET session key StoreID
 * and falls back to 0 when that key is absent. Each stored procedure call gets a freshly built
 * parameter list, and the result lands in the shared _ds field, of which only the first table is
 * read. The three order-list methods append into one instance-level list, so a single
 * DbOrderDetails object keeps gathering rows across calls. ReturnCustomerOrderHostoryDetails
 * starts from one order header query and runs a chain of further lookups that fill the child
 * collections of one result object.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Configuration;

namespace Allarel.Models
{
    /// <summary>
    /// Holds one MySqlHelper and reusable query state per instance. The methods share
    /// _objOrderList, _objOrder, _ds and _objListParam, so concurrent calls on one instance would
    /// interleave writes to these fields.
    /// </summary>
    public class DbOrderDetails
    {
        /// <summary>
        /// Result list returned by the order methods. It is created once with the object and never
        /// cleared, so a second call on the same instance returns the earlier rows followed by the
        /// new ones.
        /// </summary>
        private List<_AdminOrder> _objOrderList = new List<_AdminOrder>();
        /// <summary>
        /// Scratch row object. Each loop fills it, adds it to the list and then replaces it with a
        /// fresh instance, so every list entry is a separate object rather than many references to
        /// one.
        /// </summary>
        private _AdminOrder _objOrder = new _AdminOrder();
        /// <summary>
        /// Data-access helper. SP_DataSet_return runs a named stored procedure with parameters, and
        /// DataSet_return runs raw SQL text; both results are read through Tables[0].
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Holds the last DataSet loaded. Each query overwrites it before its rows are read.
        /// </summary>
        DataSet _ds = null;
        /// <summary>
        /// Raw SQL text used only by the admin inventory query.
        /// </summary>
        string _query = "";
        /// <summary>
        /// Rebuilt from scratch before each stored procedure call, so parameters from a previous
        /// call are not carried into the next one.
        /// </summary>
        List<MySqlParameter> _objListParam = null;
        /// <summary>
        /// Lists the session store's orders from SP_Store_Change_OrderStatus with action 3. Nothing
        /// is caught here, so exceptions reach the caller without being logged.
        /// </summary>
        public List<_AdminOrder> getCustomerOrderDetails()
        {
            // A missing StoreID session value leaves 0, and the procedure is still called with
            // that value rather than the method returning early.
            long StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            #region New Code
            _objListParam = new List<MySqlParameter>();
            // The action code selects a branch inside the shared procedure. This method sends 3,
            // while getInventoryUpdateDetails sends 5 to the same procedure for inventory rows.
            _objListParam.Add(new MySqlParameter("@_action", 3));
            _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
            _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
            // This MySqlParameter overload only declares the parameter's type, so @_OrderNo is
            // sent without a value being assigned here.
            _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@_currentdate", "Not Accept"));
            _ds = new DataSet();
            // Only Tables[0] is read. An empty result leaves the list unchanged rather than
            // returning null.
            _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
             foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                // Convert.ToString turns a DBNull column into an empty string, so missing text
                // fields do not throw during mapping.
                _objOrder.OrderNo = Convert.ToString(dr["Orderno"]);
                _objOrder.OrderStatus = Convert.ToString(dr["OrderStatus"]);
                _objOrder.DeliveryMethod = Convert.ToString(dr["DeliveryMethod"]);
                _objOrder.FirstName = Convert.ToString(dr["fname"]);
                // {0:C} formats with the current thread culture's currency pattern, e.g. 12.5
                // becomes $12.50 under en-US. A DBNull value formats as an empty string because
                // DBNull is not IFormattable.
                _objOrder.UnitPrice = string.Format("{0:C}", dr["Unitprice"]);
                _objOrder.TaxAmount = string.Format("{0:C}", dr["Taxamt"]);
                _objOrder.Discount = string.Format("{0:C}", dr["Discount"]);
                _objOrder.ItemTotalAmount = string.Format("{0:C}", dr["totalAmt"]);
                _objOrder.DeliveryMethod = Convert.ToString(dr["DeliveryMethod"]);
                _objOrder.DeliveryBoyID = Convert.ToString(dr["DelivaryboyID"]);
                _objOrder.DeliveryBoyName = Convert.ToString(dr["delname"]);
                // The row is added and then the field is reallocated, so the object just stored is
                // not touched by the next row.
                _objOrderList.Add(_objOrder);
                _objOrder = new _AdminOrder();
            }
            return _objOrderList;
            #endregion
        }

        /// <summary>
        /// Report variant. The caller supplies the action code and the date range for
        /// SP_Panel_Report, and the process status is fixed to Delivered.
        /// </summary>
        public List<_AdminOrder> getCustomerDeliveredOrderDetails(DateTime _fromdate, DateTime _todate, String _action)
        {
            try
            {
                // The session store is read the same way as in the other methods, with 0 used when
                // the key is absent.
                long StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }               
                #region new code
                _objListParam = new List<MySqlParameter>();
                // _action is passed through as text, so its meaning is decided by the procedure,
                // not by this method.
                _objListParam.Add(new MySqlParameter("@_action", _action));
                _objListParam.Add(new MySqlParameter("@_processstatus", "Delivered"));
                // Dates are sent as text holding only year, month and day, so the time of day is
                // dropped. In a .NET custom format, ':' is replaced by the current culture's time
                // separator.
                _objListParam.Add(new MySqlParameter("@_fromdate", String.Format("{0:yyyy:MM:dd}", _fromdate)));
                _objListParam.Add(new MySqlParameter("@_todate", String.Format("{0:yyyy:MM:dd}", _todate)));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Panel_Report", _objListParam.ToArray());
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objOrder.OrderNo = Convert.ToString(dr["Orderno"]);
                    _objOrder.OrderStatus = Convert.ToString(dr["OrderStatus"]);
                    _objOrder.DeliveryMethod = Convert.ToString(dr["DeliveryMethod"]);
                    _objOrder.FirstName = Convert.ToString(dr["fname"]);
                    _objOrder.UnitPrice = string.Format("{0:C}", dr["Unitprice"]);
                    _objOrder.TaxAmount = string.Format("{0:C}", dr["Taxamt"]);
                    _objOrder.Discount = string.Format("{0:C}", dr["Discount"]);
                    _objOrder.ItemTotalAmount = string.Format("{0:C}", dr["totalAmt"]);
                    // Unlike getCustomerOrderDetails, this mapping fills OrderDate from Order_Date
                    // and sets DeliveryMethod only once.
                    _objOrder.OrderDate = Convert.ToString(dr["Order_Date"]);
                    _objOrder.DeliveryBoyID = Convert.ToString(dr["DelivaryboyID"]);
                    _objOrder.DeliveryBoyName = Convert.ToString(dr["delname"]);
                    _objOrderList.Add(_objOrder);
                    _objOrder = new _AdminOrder();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logs the message, then the bare throw rethrows the original exception with its
                // stack trace intact, so no list is returned on failure.
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            // Returns the shared instance list, which also holds rows from any earlier order calls
            // on this object.
            return _objOrderList;


        }

        /// <summary>
        /// Reads the inventory sync summary for the session store through
        /// SP_Store_Change_OrderStatus with action 5. Unlike the order methods it builds a local
        /// list, so repeated calls do not accumulate rows.
        /// </summary>
        public List<_InventoryUpdateInfo> getInventoryUpdateDetails()
        {
            _InventoryUpdateInfo _objInventoryUpdateInfo = new _InventoryUpdateInfo();
            List<_InventoryUpdateInfo> _objInventoryUpdateInfoList = new List<_InventoryUpdateInfo>();

            try
            {
                long StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                #region new code
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 5));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                // Empty strings and an unvalued decimal fill the same five-parameter shape used by
                // the action 3 call.
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // Counts and the timestamp are kept as strings taken straight from the row,
                    // with no numeric parsing, so a non-numeric value does not throw here.
                    _objInventoryUpdateInfo.POSID = Convert.ToString(dr["POSID"]);
                    _objInventoryUpdateInfo.TotalNewAded = Convert.ToString(dr["TotalNewAded"]);
                    _objInventoryUpdateInfo.TotalUpated = Convert.ToString(dr["TotalUpated"]);
                    _objInventoryUpdateInfo.TotalRecors = Convert.ToString(dr["TotalRecors"]);
                    _objInventoryUpdateInfo.TotalVirtual = Convert.ToString(dr["TotalVirtual"]);
                    _objInventoryUpdateInfo.DateTime = Convert.ToString(dr["DateTime"]);
                    _objInventoryUpdateInfo.TotalAded = Convert.ToString(dr["TotalAded"]);
                    _objInventoryUpdateInfoList.Add(_objInventoryUpdateInfo);
                    _objInventoryUpdateInfo = new _InventoryUpdateInfo();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, so the caller never receives a partial list.
                CommonMethods.ErrorLogEntryPanel("Store->getInventoryUpdateDetails", "getInventoryUpdateDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objInventoryUpdateInfoList;
        }
        /// <summary>
        /// Admin variant that reads the inventory table with SQL text instead of a stored
        /// procedure. It has no try/catch, so errors reach the caller without being logged.
        /// </summary>
        public List<_InventoryUpdateInfo> getInventoryUpdateDetailsforadmin()
        {
            long StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            _InventoryUpdateInfo _objInventoryUpdateInfo = new _InventoryUpdateInfo();
            List<_InventoryUpdateInfo> _objInventoryUpdateInfoList = new List<_InventoryUpdateInfo>();

            // StoreID is a long, so the WHERE value is its decimal digits. With no session store
            // the condition becomes StoreID = 0.
            _query = "SELECT * FROM tbl_inventor_upate_detail WHERE StoreID = " + StoreID.ToString();
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                _objInventoryUpdateInfo.POSID = Convert.ToString(dr["POSID"]);
                _objInventoryUpdateInfo.TotalNewAded = Convert.ToString(dr["TotalNewAded"]);
                _objInventoryUpdateInfo.TotalUpated = Convert.ToString(dr["TotalUpated"]);
                _objInventoryUpdateInfo.TotalRecors = Convert.ToString(dr["TotalRecors"]);
                _objInventoryUpdateInfo.TotalVirtual = Convert.ToString(dr["TotalVirtual"]);
                _objInventoryUpdateInfo.DateTime = Convert.ToString(dr["DateTime"]);
                _objInventoryUpdateInfo.TotalAded = Convert.ToString(dr["TotalAded"]);
                _objInventoryUpdateInfoList.Add(_objInventoryUpdateInfo);
                _objInventoryUpdateInfo = new _InventoryUpdateInfo();
            }
            return _objInventoryUpdateInfoList;
        }
        /// <summary>
        /// Builds the new-order notification model: a count from one procedure call and an order
        /// list from a second. Failures are reported through Status and ErrorMsg instead of an
        /// exception.
        /// </summary>
        public _ListOrdermodel getStoreNewOrderNotification(){
            _ListOrdermodel _objmodel = new _ListOrdermodel();  
            try
            {
                long StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                long StoreAdminID = Convert.ToInt32(StoreID);
                #region New Code
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Empty));
                _objListParam.Add(new MySqlParameter("@_todate", string.Empty));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());
                // The notification count is the number of rows action 3 returns, not a value read
                // from a column, e.g. 4 rows give "4".
                _objmodel.noticount = _ds.Tables[0].Rows.Count.ToString();
                // The first DataSet is disposed before the field is reassigned for the second
                // call.
                _ds.Dispose();

                _objListParam = new List<MySqlParameter>();
                // Action 4 supplies the listed orders. The two calls are independent, so the count
                // and the list length can differ.
                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Empty));
                _objListParam.Add(new MySqlParameter("@_todate", string.Empty));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());

                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objOrder.OrderNo = Convert.ToString(dr["Orderno"]);
                    _objOrder.OrderStatus = Convert.ToString(dr["OrderStatus"]);
                    // createdate must convert to a DateTime. A DBNull value makes
                    // Convert.ToDateTime throw, which lands in the catch and marks the whole model
                    // Failed.
                    _objOrder.OrderDate = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["createdate"]));                  
                    _objOrderList.Add(_objOrder);
                    _objOrder = new _AdminOrder();
                }
                // The model receives the shared instance list, so rows added earlier by this
                // object's other order methods come before these.
                _objmodel._objListOrder = _objOrderList;
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. After logging, the caller gets the model with
                // Status Failed, plus any fields set before the failure.
                CommonMethods.ErrorLogEntryPanel("Store->TaxCode", "TaxCodeList()", ex.Message, "0", "", "Store Admin Panel");
                _objmodel.Status = "Failed";
                _objmodel.ErrorMsg = "Something went wrong, Please try again !!";
            }
            return _objmodel;
        }

        /// <summary>
        /// Assembles one order's full history for the store panel: header totals, items, coupons,
        /// payments, delivery person, dasher data, offers, status log, rating and customer contact.
        /// After the header, each part comes from its own query.
        /// </summary>
        public ReturnCustomerOrderHistoryDetail ReturnCustomerOrderHostoryDetails(String _orderNO)
        {
            // Starting result. If the header query returns no rows, this object is returned with
            // only status and errorMessage set.
            ReturnCustomerOrderHistoryDetail _customerHistoryDetail = new ReturnCustomerOrderHistoryDetail();

            List<OrderHostoryMaster> _OrderHostoryMasterList = new List<OrderHostoryMaster>();

            ReturnCustomerOrderDelivaryBoyDetail _delivaryBoyDetail = new ReturnCustomerOrderDelivaryBoyDetail();

            List<ReturnCustomerOrderItemDetails> _itemDetailList = new List<ReturnCustomerOrderItemDetails>();
            ReturnCustomerOrderItemDetails _itemDetail = new ReturnCustomerOrderItemDetails();

            ReturnCustomerOrderCouponRedeemValue _CouponRedeemValue = new ReturnCustomerOrderCouponRedeemValue();
            List<ReturnCustomerOrderCouponRedeemValue> _CoupanList = new List<ReturnCustomerOrderCouponRedeemValue>();

            ReturnCustomerOrderPaymentDetails _PaymentDetails = new ReturnCustomerOrderPaymentDetails();
            List<ReturnCustomerOrderPaymentDetails> _paymentDetailsList = new List<ReturnCustomerOrderPaymentDetails>();

            ReturnCustomerOrderLogDetails _customerOrderLog = new ReturnCustomerOrderLogDetails();
            List<ReturnCustomerOrderLogDetails> _customerOrderLogs = new List<ReturnCustomerOrderLogDetails>();


            ReturnCustomerOrderRatingDetails _customerOrderRating = new ReturnCustomerOrderRatingDetails();
            ReturnCustomerOrderCustomerDetails _customerOrderCustomerDetails = new ReturnCustomerOrderCustomerDetails();
            DasherDetail _objdasherdetial = new DasherDetail();
            // The dasher list and the log list are each allocated once per call. The item, coupon,
            // payment and offer lists are instead recreated inside the header loop.
            List<DasherDetail> _objlistdasher = new List<DasherDetail>();
            List<OrderOfferDetails> _objofferdetails = new List<OrderOfferDetails>();
            OrderOfferDetails _objoffr = new OrderOfferDetails();
            try
            {
                #region //order details  
                _objListParam = new List<MySqlParameter>();
                // Action 1 reads the order header by number alone, with store and customer sent as
                // "0". The store and customer read from this row drive most of the later lookups.
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_orderno", _orderNO));
                _objListParam.Add(new MySqlParameter("@_storeID", "0"));
                _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());

                // The row-count check guards the whole loop, so an empty header result skips every
                // child lookup.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // A fresh object is made per header row, so the last row read is the one
                        // returned, together with its child collections.
                        _customerHistoryDetail = new ReturnCustomerOrderHistoryDetail();
                        _customerHistoryDetail.OrderID = Convert.ToString(dr["OrderID"]);
                        _customerHistoryDetail.OrderNumber = Convert.ToString(dr["OrderNo"]);
                        // Order_Date must be convertible. A DBNull here throws, and the whole call
                        // is logged and rethrown.
                        _customerHistoryDetail.OrderDate = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(dr["Order_Date"]));
                        _customerHistoryDetail.CustomerID = Convert.ToString(dr["CustomerID"]);
                        _customerHistoryDetail.StoreID = Convert.ToString(dr["StoreID"]);
                        _customerHistoryDetail.ProcessStatus = Convert.ToString(dr["ProcessStatus"]);

                        // The current status mirrors ProcessStatus as read from the header.
                        _customerHistoryDetail.OrderCurrentStatus = _customerHistoryDetail.ProcessStatus;

                        _customerHistoryDetail.TotalUnitPrice = string.Format("{0:C}", dr["Total_Unit_Price"]);
                        _customerHistoryDetail.TotalTaxAmount = string.Format("{0:C}", dr["Total_Tax_Amount"]);
                        _customerHistoryDetail.TotalDepositAmount = string.Format("{0:C}", dr["Total_Deposit_Amount"]);
                        _customerHistoryDetail.TotalDeliveryCharge = string.Format("{0:C}", dr["Total_Delivery_Charge"]);
                        _customerHistoryDetail.Discount = string.Format("{0:C}", dr["Total_Discount_Amount"]);
                        _customerHistoryDetail.TotalPaymentAmount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                        _customerHistoryDetail.TotalCouponDiscount = string.Format("{0:C}", dr["Total_Coupon_Discount"]);
                        _customerHistoryDetail.TotalDiscountAmount = string.Format("{0:C}", dr["Total_Discount"]);
                        _customerHistoryDetail.ShippingFirstName = Convert.ToString(dr["Shipping_First_name"]);
                        _customerHistoryDetail.ShippingLastName = Convert.ToString(dr["Shipping_Last_name"]);
                        _customerHistoryDetail.ShippingAddress1 = Convert.ToString(dr["Shipping_Address1"]);
                        _customerHistoryDetail.ShippingAddress2 = Convert.ToString(dr["Shipping_Address2"]);
                        _customerHistoryDetail.ShippingCity = Convert.ToString(dr["Shipping_City"]);
                        _customerHistoryDetail.Shipping_State = Convert.ToString(dr["Shipping_State"]);
                        _customerHistoryDetail.ShippingZipCode = Convert.ToString(dr["Shipping_Zip"]);
                        _customerHistoryDetail.email_address = Convert.ToString(dr["email_address"]);
                        _customerHistoryDetail.phone_number = Convert.ToString(dr["phone_number"]);
                        _customerHistoryDetail.TotalAmount = string.Format("{0:C}", dr["TotalAmount"]);
                        _customerHistoryDetail.Latitude = Convert.ToString(dr["Latitude"]);
                        _customerHistoryDetail.Longitude = Convert.ToString(dr["Longitude"]);
                        _customerHistoryDetail.ShippingAddID = Convert.ToString(dr["ShippingAddID"]);
                        _customerHistoryDetail.DelivaryboyID = Convert.ToString(dr["DelivaryboyID"]);
                        _customerHistoryDetail.OrderDeliveredDateTime = Convert.ToString(dr["OrderDeliveredDateTime"]);
                        _customerHistoryDetail.Order_Delivary_Type = Convert.ToString(dr["Order_Delivary_Type"]);
                        _customerHistoryDetail.IsPayment_Completed = Convert.ToString(dr["IsPayment_Completed"]);
                        _customerHistoryDetail.OrderDetailType = Convert.ToString(dr["Order_Detail_Type"]);
                        _customerHistoryDetail.PaymentType = Convert.ToString(dr["Payment_Type"]);
                        _customerHistoryDetail.DeliveryBoyTipAmount = string.Format("{0:C}", dr["Order_Tip_Amount"]);
                        // GIFT orders get a suffix on the displayed method, e.g. Delivery becomes
                        // "Delivery (GIFT)". The comparison is exact and case-sensitive.
                        if (_customerHistoryDetail.OrderDetailType == "GIFT")
                        {
                            _customerHistoryDetail.DeliveryMethod = _customerHistoryDetail.Order_Delivary_Type + " (GIFT)";
                        }
                        else
                        {
                            _customerHistoryDetail.DeliveryMethod = _customerHistoryDetail.Order_Delivary_Type;
                        }

                        _customerHistoryDetail.OfferAmountTotal = string.Format("{0:C}", dr["OfferAmountTotal"]);

                        _customerHistoryDetail.Dropoff_Instructions = Convert.ToString(dr["Dropoff_Instructions"]);
                        _customerHistoryDetail.Pickup_Instructions = Convert.ToString(dr["Pickup_Instructions"]);

                        _customerHistoryDetail.NetTotal = string.Format("{0:C}", (Convert.ToDouble(dr["Total_Payment_Amount"]) + Convert.ToDouble(dr["Total_GiftCard_Reddem_value"])));


                        // The self pickup time is built from two sources: the date part of
                        // OrderDeliveredDateTime and the Self_Pickup_Time text, joined with a
                        // space.
                        var _Delivarydate = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_customerHistoryDetail.OrderDeliveredDateTime));
                        var _DeliveryTime = Convert.ToString(dr["Self_Pickup_Time"]);
                        _customerHistoryDetail.SelfPickupTime = _Delivarydate + " " + _DeliveryTime;
                        // Parsing the joined text again puts it in the 12-hour display pattern, so
                        // a pickup time given as 14:30 shows as 02:30:00 PM after the MM/dd/yyyy
                        // date.
                        _customerHistoryDetail.SelfPickupTime = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_customerHistoryDetail.SelfPickupTime));
                        _customerHistoryDetail.SelfPickUpCharge = string.Format("{0:C}", dr["Self_Pickup_Charge"]);

                        // Only a non-empty delivered timestamp is reformatted. OrderStatusDate
                        // then copies whatever text results.
                        if (_customerHistoryDetail.OrderDeliveredDateTime != null && _customerHistoryDetail.OrderDeliveredDateTime != String.Empty)
                        {
                            _customerHistoryDetail.OrderDeliveredDateTime = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_customerHistoryDetail.OrderDeliveredDateTime));
                        }
                        _customerHistoryDetail.OrderStatusDate = _customerHistoryDetail.OrderDeliveredDateTime;


                        _customerHistoryDetail.GiftCardRedeemAmt = string.Format("{0:C}", dr["Total_GiftCard_Reddem_value"]);

                        #region order item deatils
                        // Action 2 lists the order's line items, keyed by the header's own order
                        // number, store and customer.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 2));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds1 = new DataSet();
                        _ds1 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds1.Tables[0].Rows.Count > 0)
                        {
                            // Per-line scratch values that are overwritten for every item, not
                            // summed across items.
                            double TotalItemAmt = 0;
                            double itmTax = 0;
                            _itemDetailList = new List<ReturnCustomerOrderItemDetails>();
                            foreach (DataRow dr1 in _ds1.Tables[0].Rows)
                            {
                                _itemDetail = new ReturnCustomerOrderItemDetails();

                                _itemDetail.Brand_Name = Convert.ToString(dr1["BrandName"]);//BrandName
                                _itemDetail.Category_Name = Convert.ToString(dr1["Category_Name"]);//Category_Name
                                _itemDetail.CategoryID= Convert.ToString(dr1["CategoryID"]);
                                _itemDetail.BrandID = Convert.ToString(dr1["BrandID"]);
                                _itemDetail.ProductID = Convert.ToString(dr1["ProductID"]);
                                _itemDetail.UpcNumber = Convert.ToString(dr1["Upc_Code"]);
                                // Line tax is the per-unit tax times quantity, e.g. 0.50 × 3 =
                                // 1.50, shown as $1.50. The text beside it shows the raw
                                // Tax_Amount value, as "(3 * 0.50)".
                                itmTax = Convert.ToDouble(dr1["Tax_Amount"]) * Convert.ToInt32(dr1["Qty"]);
                                _itemDetail.TaxAmount = string.Format("{0:C}", itmTax);
                                _itemDetail.TaxAmountWithQty = "(" + Convert.ToString(dr1["Qty"]) + " * " + Convert.ToString(dr1["Tax_Amount"]) + ")";
                                _itemDetail.Discount = string.Format("{0:C}", dr1["Discount"]);
                                _itemDetail.Deposit = string.Format("{0:C}", dr1["Deposit_Amount"]);
                                // Sales price is unit price times quantity, e.g. 4.00 × 3 shows
                                // $12.00, while QtyWithUnitPrice shows the currency-formatted
                                // unit, as "(3 * $4.00)". TotalAmount comes separately from
                                // ItemTotalAmount and is not recomputed.
                                TotalItemAmt = Convert.ToDouble(dr1["UnitPrice"]) * Convert.ToInt32(dr1["Qty"]);
                                _itemDetail.SalesPrice = string.Format("{0:C}", TotalItemAmt);
                                _itemDetail.Qty = Convert.ToString(dr1["Qty"]);
                                _itemDetail.QtyWithUnitPrice = "(" + (Convert.ToInt32(dr1["Qty"])).ToString() + " * " + string.Format("{0:C}", dr1["UnitPrice"]) + ")";

                                _itemDetail.IsVirtual = Convert.ToString(dr1["IsVirtual"]);

                                _itemDetail.ProductName = Convert.ToString(dr1["Product_Name"]);
                                _itemDetail.TotalAmount = string.Format("{0:C}", dr1["ItemTotalAmount"]);
                                _itemDetail.size = Convert.ToString(dr1["Size"]);
                                // Virtual items take their display name from
                                // SP_App_GetVirtualItems, matched by the store and the line's UPC.
                                // With no match, the Product_Name from the order line stays.
                                if (_itemDetail.IsVirtual == "1")
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                                    _objListParam.Add(new MySqlParameter("@_size", "0"));
                                    _objListParam.Add(new MySqlParameter("@_itemCode", _itemDetail.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("@_action", 2));
                                    DataSet _ds3 = new DataSet();
                                    _ds3 = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_ds3.Tables[0].Rows.Count > 0)
                                    {
                                        // Only the first matching row supplies the name.
                                        _itemDetail.ProductName = Convert.ToString(_ds3.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                _itemDetailList.Add(_itemDetail);
                            }
                            // The item list is attached only when at least one row came back.
                            // Otherwise _objItemDetail is left unassigned by this method.
                            _customerHistoryDetail._objItemDetail = _itemDetailList;
                            // Clearing the local reference leaves the attached list intact, and
                            // the next header row builds a new list.
                            _itemDetailList = null;
                        }
                        #endregion

                        #region  POST ORDER COUPON ADD

                        //post order coupon add
                        _objListParam = new List<MySqlParameter>();
                        // Action 3 returns the coupons redeemed on the order. Their values are
                        // kept as raw text, not currency-formatted.
                        _objListParam.Add(new MySqlParameter("@_action", 3));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds2 = new DataSet();
                        _ds2 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        // As with items, the coupon list is attached only when rows exist.
                        if (_ds2.Tables[0].Rows.Count > 0)
                        {
                            _CoupanList = new List<ReturnCustomerOrderCouponRedeemValue>();
                            foreach (DataRow dr2 in _ds2.Tables[0].Rows)
                            {
                                _CouponRedeemValue = new ReturnCustomerOrderCouponRedeemValue();

                                _CouponRedeemValue.StoreID = Convert.ToString(dr2["StoreID"]);
                                _CouponRedeemValue.OrderNo = Convert.ToString(dr2["OrderNo"]);
                                _CouponRedeemValue.CustomerId = Convert.ToString(dr2["CustomerID"]);
                                _CouponRedeemValue.CouponID = Convert.ToString(dr2["CouponID"]);
                                _CouponRedeemValue.CouponValue = Convert.ToString(dr2["CouponValue"]);
                                _CouponRedeemValue.CouponRedeemvalue = Convert.ToString(dr2["CouponRedeemValue"]);
                                _CouponRedeemValue.Redeemdate = Convert.ToString(dr2["RedeemDate"]);
                                _CouponRedeemValue.ValueFlag = Convert.ToString(dr2["ValueFlag"]);

                                _CoupanList.Add(_CouponRedeemValue);
                            }
                            _customerHistoryDetail._objCoupanList = _CoupanList;
                            _CoupanList = null;
                        }

                        #endregion

                        #region PAyment Details
                        //payment details
                        _objListParam = new List<MySqlParameter>();
                        // Action 4 returns the payment records. Only Amount is currency-formatted.
                        _objListParam.Add(new MySqlParameter("@_action", 4));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds4 = new DataSet();
                        _ds4 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds4.Tables[0].Rows.Count > 0)
                        {
                            _paymentDetailsList = new List<ReturnCustomerOrderPaymentDetails>();
                            foreach (DataRow dr3 in _ds4.Tables[0].Rows)
                            {
                                _PaymentDetails = new ReturnCustomerOrderPaymentDetails();

                                _PaymentDetails.PaymentDetailID = Convert.ToString(dr3["PaymentDetailID"]);
                                _PaymentDetails.OrderNumber = Convert.ToString(dr3["OrderNumber"]);
                                _PaymentDetails.Payment_Type = Convert.ToString(dr3["Payment_Type"]);
                                _PaymentDetails.Amount = string.Format("{0:C}", dr3["Amount"]);
                                _PaymentDetails.Date = Convert.ToString(dr3["Date"]);

                                _paymentDetailsList.Add(_PaymentDetails);
                            }
                            _customerHistoryDetail._objPaymentList = _paymentDetailsList;
                            _paymentDetailsList = null;
                        }
                        #endregion

                        #region Diliver Boy Details

                        //dileverboy
                        _objListParam = new List<MySqlParameter>();
                        // The delivery person lookup uses only the DelivaryboyID from the header,
                        // which is an empty string when that column is null.
                        _objListParam.Add(new MySqlParameter("@_deliveryBoyID", _customerHistoryDetail.DelivaryboyID));
                        DataSet _ds5 = new DataSet();
                        _ds5 = objDAL.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_ds5.Tables[0].Rows.Count > 0)
                        {
                            // If several rows come back, each one overwrites the previous, and
                            // only the last is attached.
                            foreach (DataRow dr4 in _ds5.Tables[0].Rows)
                            {
                                _delivaryBoyDetail = new ReturnCustomerOrderDelivaryBoyDetail();

                                _delivaryBoyDetail.FirstName = Convert.ToString(dr4["FirstName"]);
                                _delivaryBoyDetail.LastName = Convert.ToString(dr4["LastName"]);
                                _delivaryBoyDetail.Address = Convert.ToString(dr4["Address"]);
                                _delivaryBoyDetail.State = Convert.ToString(dr4["State"]);
                                _delivaryBoyDetail.City = Convert.ToString(dr4["City"]);
                                _delivaryBoyDetail.Email = Convert.ToString(dr4["Email_address"]);
                                _delivaryBoyDetail.PhoneNo = Convert.ToString(dr4["PhoneNo"]);
                                _delivaryBoyDetail.DeliveryBoyID = _customerHistoryDetail.DelivaryboyID;

                                _delivaryBoyDetail.TotalRating = Convert.ToString(dr4["Total_Rating"]);
                                _delivaryBoyDetail.NumberOfRating = Convert.ToString(dr4["No_Of_Rating"]);
                                if (_delivaryBoyDetail.TotalRating != null && _delivaryBoyDetail.TotalRating != String.Empty)
                                {
                                    // The rating is rounded to a whole number with midpoints away
                                    // from zero, e.g. 4.5 becomes 5 and 3.4 becomes 3. The rating
                                    // count is normalised through Convert.ToInt32, so "07" becomes
                                    // "7".
                                    _delivaryBoyDetail.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_delivaryBoyDetail.TotalRating), MidpointRounding.AwayFromZero));
                                    _delivaryBoyDetail.NumberOfRating = Convert.ToString(Convert.ToInt32(_delivaryBoyDetail.NumberOfRating));
                                }
                            }
                            _customerHistoryDetail._objDelivaryBoyDetails = _delivaryBoyDetail;
                        }
                        #endregion

                        #region Dashboydetails
                        string _dquery = String.Empty;
                        // The order number is converted to Int64 before it is placed in the SQL
                        // text. A non-numeric order number throws FormatException here, and the
                        // whole call goes through the catch block.
                        _dquery = "select * from dasher_driver_details where orderno=" + Convert.ToInt64(_customerHistoryDetail.OrderNumber);

                        DataSet dsdasherdetails = new DataSet();
                        dsdasherdetails = objDAL.DataSet_return(_dquery);
                        if(dsdasherdetails.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drd in dsdasherdetails.Tables[0].Rows)
                            {
                                _objdasherdetial = new DasherDetail(); 
                                _objdasherdetial.OrderNo = Convert.ToString(drd["OrderNo"]);
                                _objdasherdetial.first_name = Convert.ToString(drd["first_name"]);
                                _objdasherdetial.dasher_phone_number_for_customer = Convert.ToString(drd["dasher_phone_number_for_customer"]);
                                _objdasherdetial.last_name = Convert.ToString(drd["last_name"]);
                                _objdasherdetial.lat = Convert.ToString(drd["lat"]);
                                _objdasherdetial.lng = Convert.ToString(drd["lng"]);
                                _objdasherdetial.vehicle_color = Convert.ToString(drd["vehicle_color"]);
                                _objdasherdetial.vehicle_license_plate_number = Convert.ToString(drd["vehicle_license_plate_number"]);
                                _objdasherdetial.vehicle_model = Convert.ToString(drd["vehicle_model"]);
                                _objdasherdetial.profile_image_url = Convert.ToString(drd["profile_image_url"]);
                                // Every dasher row is kept, unlike the delivery person block,
                                // which keeps only one.
                                _objlistdasher.Add(_objdasherdetial);
                            }

                            _customerHistoryDetail._objdasher =_objlistdasher;                           
                        }

                        #endregion

                        #region Order Offer Details

                        _objListParam = new List<MySqlParameter>();
                        // Action 8 returns the offers applied to the order. Like the header query,
                        // it uses the caller's order number with store and customer "0", not the
                        // values read from the header.
                        _objListParam.Add(new MySqlParameter("@_action", 8));
                        _objListParam.Add(new MySqlParameter("@_orderno", _orderNO));
                        _objListParam.Add(new MySqlParameter("@_storeID", "0"));
                        _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                        DataSet _dsoffer = new DataSet();
                        _dsoffer = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());

                        if (_dsoffer.Tables[0].Rows.Count > 0)
                        {
                            _objofferdetails = new List<OrderOfferDetails>();

                            foreach (DataRow droff in _dsoffer.Tables[0].Rows)
                            {
                                _objoffr = new OrderOfferDetails();

                                _objoffr.CustomerID = Convert.ToString(droff["CustomerID"]);
                                // Both offer validity bounds must convert to dates. A DBNull in
                                // either one throws.
                                _objoffr.Exp_Date_From = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(droff["Exp_Date_From"]));
                                _objoffr.Exp_Date_To = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(droff["Exp_Date_To"]));
                                _objoffr.Offer_No = Convert.ToString(droff["Offer_No"]);
                                _objoffr.Offer_Title = Convert.ToString(droff["Offer_Title"]);
                                _objoffr.OfferID = Convert.ToString(droff["OfferID"]);
                                _objoffr.Min_Order_Amount = string.Format("{0:C}", droff["Min_Order_Amount"]);

                                _objoffr.Discount_Flat = string.Format("{0:C}", droff["Discount_Flat"]);
                                _objoffr.Total_Offer_Amount = string.Format("{0:C}", droff["Total_Offer_Amount"]);

                                _objoffr.TempleteID = Convert.ToString(droff["TempleteID"]);
                                _objoffr.Template_Name = Convert.ToString(droff["TempleteName"]);

                                _objoffr.OrderNo = Convert.ToString(droff["OrderNo"]);
                                _objoffr.OrderOfferID = Convert.ToString(droff["OrderOfferID"]);
                                _objoffr.StoreID = Convert.ToString(droff["StoreID"]);
                                _objoffr.Discount_Percentage = Convert.ToString(droff["Discount_Percentage"]);

                                _objofferdetails.Add(_objoffr);
                            }

                            _customerHistoryDetail._objOrderOfferDetails = _objofferdetails;
                        }
                        else
                        {
                            // Offers always get a list, which is empty when none apply. Items,
                            // coupons, payments, delivery person, dasher, logs, rating and
                            // customer are left unassigned when their query returns nothing.
                            _customerHistoryDetail._objOrderOfferDetails = new List<OrderOfferDetails> { };
                        }


                        #endregion

                        #region Order log Deatils
                        _objListParam = new List<MySqlParameter>();
                        // Action 5 returns the status history, and each entry's timestamp is
                        // reformatted to the 12-hour display pattern.
                        _objListParam.Add(new MySqlParameter("@_action", 5));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds6 = new DataSet();
                        _ds6 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds6.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr6 in _ds6.Tables[0].Rows)
                            {
                                _customerOrderLog = new ReturnCustomerOrderLogDetails();
                                _customerOrderLog.Date = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(dr6["Entery_Date_Time"]));
                                _customerOrderLog.OrderNo = Convert.ToString(dr6["OrderNo"]);
                                _customerOrderLog.ProcessStatus = Convert.ToString(dr6["Process_Status"]);
                                _customerOrderLog.RejecteReason = Convert.ToString(dr6["RejectReason"]);
                                _customerOrderLog.Descripation = Convert.ToString(dr6["Descripation"]);
                                _customerOrderLogs.Add(_customerOrderLog);
                            }
                            _customerHistoryDetail._objOrderLogList = _customerOrderLogs;
                        }

                        #endregion

                        #region Order Rating Details
                        //Order Rating Details
                        _objListParam = new List<MySqlParameter>();
                        // Action 6 returns the rating. As with the delivery person, only the last
                        // row is attached.
                        _objListParam.Add(new MySqlParameter("@_action", 6));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds7 = new DataSet();
                        _ds7 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds7.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr7 in _ds7.Tables[0].Rows)
                            {
                                _customerOrderRating = new ReturnCustomerOrderRatingDetails();
                                _customerOrderRating.OrderNo = Convert.ToString(dr7["OrderNo"]);
                                _customerOrderRating.StoreRatingPoint = Convert.ToString(dr7["StoreRatingPoint"]);
                                _customerOrderRating.DelivaryBoyRatingPoint = Convert.ToString(dr7["DelivaryBoyRatingPoint"]);
                                _customerOrderRating.FedBackMesage = Convert.ToString(dr7["FedBackMesage"]);
                            }
                            _customerHistoryDetail._objOrderRatin = _customerOrderRating;
                        }
                        #endregion

                        #region Customer Details
                        //Customer Details
                        _objListParam = new List<MySqlParameter>();
                        // Action 7 returns the customer's contact details, and the last row wins.
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_orderno", _customerHistoryDetail.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _customerHistoryDetail.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _customerHistoryDetail.CustomerID));
                        DataSet _ds8 = new DataSet();
                        _ds8 = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds8.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr8 in _ds8.Tables[0].Rows)
                            {
                                _customerOrderCustomerDetails = new ReturnCustomerOrderCustomerDetails();
                                // Convert.ToString turns a DBNull field into an empty string.
                                _customerOrderCustomerDetails.CustomerID = Convert.ToString((dr8["CustomerID"] == null) ? string.Empty : dr8["CustomerID"]);
                                _customerOrderCustomerDetails.First_Name = Convert.ToString((dr8["First_Name"] == null) ? string.Empty : dr8["First_Name"]);
                                _customerOrderCustomerDetails.Last_Name = Convert.ToString((dr8["Last_Name"] == null) ? string.Empty : dr8["Last_Name"]);
                                _customerOrderCustomerDetails.Phone = Convert.ToString((dr8["Phone"] == null) ? string.Empty : dr8["Phone"]);
                                _customerOrderCustomerDetails.Email = Convert.ToString((dr8["Email"] == null) ? string.Empty : dr8["Email"]);
                            }
                            _customerHistoryDetail._objCustomerDetails = _customerOrderCustomerDetails;
                        }
                        #endregion

                    }
                }

                // Success is set whenever no exception occurred, including when the order number
                // matched no header row.
                _customerHistoryDetail.status = "Success";
                _customerHistoryDetail.errorMessage = "OK";
                return _customerHistoryDetail;

                #endregion
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so a failed lookup never returns a partly filled result.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, "0", "", "Store Panel");
                throw;
            }
        }
    }
}
