/*
 * Store-admin dashboard data access for a web panel. It reads the current store ID from the
 * ASP.NET session, calls MySQL stored procedures through MySqlHelper or through its own
 * MySqlConnection and transaction, and maps DataSet rows into response models, with money
 * formatted by "{0:C}". Read methods list new orders, delivered orders, delivery boys, counts,
 * locations and courier (dasher) details. Action methods assign, confirm, complete and reject
 * orders and send store-admin mail. These also write history rows and push notifications: the
 * Android sender when DeviceType is "ANDROID", the iOS sender otherwise. The instance fields _ds,
 * _objListParam, _objOrder and _objOrderList are shared by the methods.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Allarel.Models.Database;
using System.Transactions;
using System.Linq;
using System.Web;
using Allarel.BL.Doordash;
namespace Allarel.Models.StoreDetals
{
    /// <summary>
    /// Each public method reads HttpContext.Current.Session["StoreID"] itself and falls back to 0
    /// when it is missing. The class therefore only gives a meaningful store scope inside a request
    /// whose session holds that key.
    /// </summary>
    public class StoreDashbord
    {
        /// <summary>
        /// Order rows collected by getStoreNewOrderNotification, getCustomerOrderDetails and
        /// getCustomerDeliveredOrderDetails. No method in this class clears it. A second such call
        /// on the same instance therefore returns the rows of the first call as well.
        /// </summary>
        private List<_AdminOrder> _objOrderList = new List<_AdminOrder>();
        /// <summary>
        /// Scratch row that the list-building loops fill. After each Add it is replaced with a
        /// fresh _AdminOrder, so every list entry is a separate object.
        /// </summary>
        private _AdminOrder _objOrder = new _AdminOrder();
        /// <summary>
        /// Shared stored-procedure helper. Each call it makes stands alone and is outside the
        /// transactions that some action methods open on their own connections.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        public StoreDashbord()
        {
        }
        /// <summary>
        /// _ds is overwritten by most methods as a scratch DataSet, so its contents are only
        /// meaningful until the next call on this instance.
        /// </summary>
        DataSet _ds; string _query;
        /// <summary>
        /// Parameter list reused for each procedure call. Every method that fills it assigns a new
        /// list first, so earlier parameters never leak into the next call.
        /// </summary>
        List<MySqlParameter> _objListParam = new List<MySqlParameter>();

        /// <summary>
        /// Loads the courier driver rows for one order with a parameterized query on its own
        /// connection, which the using block closes after Fill. It returns a DataSet whose first
        /// table may have zero rows. ReturnCustomerOrderHostoryDetails and GetDsherInfo both read
        /// Tables[0] from it.
        /// </summary>
        private DataSet GetDasherDetailsByOrderNo(string orderNo)
        {
            DataSet _dsDasher = new DataSet();
            using (MySqlConnection _con = new MySqlConnection(CommonMethods._ConStr))
            {
                // The order number is bound as @orderno rather than concatenated, so any string
                // value is passed as data to the WHERE clause.
                MySqlCommand _cmd = new MySqlCommand("select * from dasher_driver_details where orderno=@orderno", _con);
                _cmd.Parameters.AddWithValue("@orderno", orderNo);
                MySqlDataAdapter _da = new MySqlDataAdapter(_cmd);
                _da.Fill(_dsDasher);
            }
            return _dsDasher;
        }

        /// <summary>
        /// Builds the new-order notification payload with two calls to SP_Store_ChartDetails for
        /// the session store. Action 3 is read only for its row count. Action 4 supplies the order
        /// rows, which are added to the shared _objOrderList. noticount ends up as the list's
        /// count, so on a fresh instance where action 3 returns 5 rows and action 4 returns 2, the
        /// result is "2". Any exception is logged and returned as Status "Failed" instead of being
        /// thrown.
        /// </summary>
        public _ListOrdermodel getStoreNewOrderNotification()
        {
            _ListOrdermodel _objout = new _ListOrdermodel();

            try
            {
                long StoreID = 0;
                // A missing session value leaves StoreID at 0, which is then sent to the procedure
                // as the store filter.
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }

                // Convert.ToInt32 throws OverflowException for an ID above int.MaxValue. Inside
                // this try, that exception becomes the Failed result.
                int storeID = Convert.ToInt32(StoreID);
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                // Action 3 gets empty strings for status and both dates, so any filtering on those
                // inputs is left to the procedure.
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Empty));
                _objListParam.Add(new MySqlParameter("@_todate", string.Empty));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());
                // This count is provisional; it is replaced by the list count once the action 4
                // rows have been read.
                _objout.noticount = _ds.Tables[0].Rows.Count.ToString();
                _ds.Dispose();
                // The list is rebuilt because the action 4 call needs the same five parameters
                // with only @_action changed.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Empty));
                _objListParam.Add(new MySqlParameter("@_todate", string.Empty));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_ChartDetails", _objListParam.ToArray());
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objOrder.OrderNo = Convert.ToString(_dr["Orderno"]);
                    _objOrder.OrderStatus = Convert.ToString(_dr["OrderStatus"]);
                    // Dates are shown as MM/dd/yyyy. A DBNull createdate makes Convert.ToDateTime
                    // throw, which sends the whole call to the catch.
                    _objOrder.OrderDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["createdate"]));
                    _objOrder.Order_Detail_Type = Convert.ToString(_dr["Order_Detail_Type"]);
                    _objOrderList.Add(_objOrder);
                    // The row just added keeps its values because a new object takes the scratch
                    // slot before the next row is mapped.
                    _objOrder = new _AdminOrder();
                }
                _objout._objListOrder = _objOrderList;
                // Overwrites the action 3 count with the number of collected rows, including any
                // left in _objOrderList from earlier calls on this instance.
                _objout.noticount = _objOrderList.Count().ToString();
                return _objout;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Callers must check Status and ErrorMsg
                // rather than catch anything.
                CommonMethods.ErrorLogEntryPanel("Store->TaxCode", "TaxCodeList()", ex.Message, "0", "", "Store Admin Panel");
                _objout.Status = "Failed";
                _objout.ErrorMsg = "Something went wrong, Please try again !!";
                return _objout;
            }
        }
        /// <summary>
        /// Lists the session store's orders from SP_Store_Change_OrderStatus action 3 and maps each
        /// row into _AdminOrder. It adds a net item total and turns the lowercase courier status
        /// codes into display text. There is no try/catch, so a database error or a bad conversion
        /// reaches the caller. Zero rows give Status "Failed", "Record Not Found" and an empty
        /// list.
        /// </summary>
        public ResponsestoreDshbordDetail<_AdminOrder> getCustomerOrderDetails()
        {
            ResponsestoreDshbordDetail<_AdminOrder> _objout = new ResponsestoreDshbordDetail<_AdminOrder>();
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 3));
            _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
            // Action 3 is sent "Delivered" as the process status and "Not Accept" in the
            // @_currentdate slot. These values are handed to the procedure as given.
            _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
            // This constructor overload sets only the parameter type (Decimal) and supplies no
            // value for @_OrderNo.
            _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@_currentdate", "Not Accept"));
            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
            // The Failed branch still fills _objList with an empty list, so callers can iterate it
            // without a null check.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objOrder.OrderNo = Convert.ToString(_dr["Orderno"]);
                    _objOrder.OrderStatus = Convert.ToString(_dr["OrderStatus"]);
                    _objOrder.DeliveryMethod = Convert.ToString(_dr["DeliveryMethod"]);
                    _objOrder.FirstName = Convert.ToString(_dr["fname"]);
                    // "{0:C}" formats with the current culture's currency symbol and decimals, so
                    // the text depends on the server culture.
                    _objOrder.UnitPrice = string.Format("{0:C}", _dr["Unitprice"]);
                    _objOrder.TaxAmount = string.Format("{0:C}", _dr["Taxamt"]);
                    _objOrder.TotalGiftCardRedeemAmount = string.Format("{0:C}", _dr["Total_GiftCard_Reddem_value"]);
                    _objOrder.Discount = string.Format("{0:C}", _dr["Discount"]);
                    // This value is provisional; ItemTotalAmount is set again below to totalAmt
                    // plus the gift card redeem value.
                    _objOrder.ItemTotalAmount = string.Format("{0:C}", _dr["totalAmt"]);
                    _objOrder.DeliveryMethod = Convert.ToString(_dr["DeliveryMethod"]);
                    _objOrder.DeliveryBoyID = Convert.ToString(_dr["DelivaryboyID"]);
                    _objOrder.DeliveryBoyName = Convert.ToString(_dr["delname"]);

                    _objOrder.DoorDashStatus = Convert.ToString(_dr["Dash_Order_Status"]);
                    _objOrder.DoorDashDeliveryBoyStatus = Convert.ToString(_dr["DhasherBoy_Status"]);
                    _objOrder.DeliveryThroughType = Convert.ToString(_dr["Delivery_Through_Type"]);
                    _objOrder.DeliveryThroughTypeId = Convert.ToString(_dr["Delivery_Through_Type_ID"]);
                    _objOrder.DoorDashOrderUrl = Convert.ToString(_dr["DoorDash_Order_URL"]);
                    //change against updated total in place of subtotal while scheduling
                    double netitemamount = Convert.ToDouble(_dr["totalAmt"]) + Convert.ToDouble(_dr["Total_GiftCard_Reddem_value"]);

                    // Example: totalAmt 18.50 and Total_GiftCard_Reddem_value 5.00 give 23.50,
                    // shown as "$23.50" under an en-US culture.
                    _objOrder.ItemTotalAmount = string.Format("{0:C}", netitemamount);

                    // The comparisons are exact and case-sensitive. A status code not listed here,
                    // or one already in display form, passes through unchanged.
                    if (_objOrder.DoorDashStatus == "scheduled")
                    {
                        _objOrder.DoorDashStatus = "Scheduled";
                    }
                    if (_objOrder.DoorDashStatus == "assigned")
                    {
                        _objOrder.DoorDashStatus = "Assigned";
                    }
                    if (_objOrder.DoorDashStatus == "picked_up")
                    {
                        _objOrder.DoorDashStatus = "Picked Up";
                    }
                    if (_objOrder.DoorDashStatus == "delivered")
                    {
                        _objOrder.DoorDashStatus = "Delivered";
                    }
                    if (_objOrder.DoorDashStatus == "cancelled")
                    {
                        _objOrder.DoorDashStatus = "Cancelled";
                    }
                    // The driver status gets the same exact-match mapping. For example
                    // "arrived_at_consumer" becomes "Arrived At Consumer", and unknown codes stay
                    // as they are.
                    if (_objOrder.DoorDashDeliveryBoyStatus == "unassigned")
                    {
                        _objOrder.DoorDashDeliveryBoyStatus = "Not Assigned";
                    }
                    if (_objOrder.DoorDashDeliveryBoyStatus == "accepted")
                    {
                        _objOrder.DoorDashDeliveryBoyStatus = "Accepted";
                    }
                    if (_objOrder.DoorDashDeliveryBoyStatus == "picked_up")
                    {
                        _objOrder.DoorDashDeliveryBoyStatus = "Picked Up";
                    }
                    if (_objOrder.DoorDashDeliveryBoyStatus == "dropped_off")
                    {
                        _objOrder.DoorDashDeliveryBoyStatus = "Dropped Off";
                    }
                    if (_objOrder.DoorDashDeliveryBoyStatus == "arrived_at_consumer")
                    {
                        _objOrder.DoorDashDeliveryBoyStatus = "Arrived At Consumer";
                    }
                    _objOrderList.Add(_objOrder);
                    // A new scratch object is taken before the next row, so the list never holds
                    // two references to one instance.
                    _objOrder = new _AdminOrder();
                }
                // The shared list is returned by reference. On a reused instance it also holds
                // rows from earlier list-building calls.
                _objout._objList = _objOrderList;
                _objout.status = "Success";
                _objout.errorMessage = "OK";
            }
            else
            {
                _objout.status = "Failed";
                _objout.errorMessage = "Record Not Found";
                _objout._objList = new List<_AdminOrder>();
            }

            return _objout;
        }
        /// <summary>
        /// Builds the full order-history view for one order number. Action 1 of
        /// SP_Store_Get_Customer_Order_Details gives the header row, and for each header row
        /// further calls add items (2), coupons (3), payments (4), delivery boy details, courier
        /// driver rows, offers (8), log entries (5), rating (6) and customer details (7). A new
        /// result object is made per header row, so only the last row survives. With no header row
        /// the result is an empty object marked Success. Exceptions are logged and rethrown.
        /// </summary>
        public ReturnCustomerOrderHistoryDetail ReturnCustomerOrderHostoryDetails(string _orderNO)
        {
            ReturnCustomerOrderHistoryDetail _objout = new ReturnCustomerOrderHistoryDetail();
            List<OrderHostoryMaster> _objOrderFilter = new List<OrderHostoryMaster>();
            ReturnCustomerOrderDelivaryBoyDetail _objDeliveryBoyDetail = new ReturnCustomerOrderDelivaryBoyDetail();
            List<ReturnCustomerOrderItemDetails> _objOrderItemList = new List<ReturnCustomerOrderItemDetails>();
            ReturnCustomerOrderItemDetails _objOrderItemdet = new ReturnCustomerOrderItemDetails();
            ReturnCustomerOrderCouponRedeemValue _objCoupon = new ReturnCustomerOrderCouponRedeemValue();
            List<ReturnCustomerOrderCouponRedeemValue> _objCouponList = new List<ReturnCustomerOrderCouponRedeemValue>();
            ReturnCustomerOrderPaymentDetails _objPayment = new ReturnCustomerOrderPaymentDetails();
            List<ReturnCustomerOrderPaymentDetails> _objPaymentList = new List<ReturnCustomerOrderPaymentDetails>();
            ReturnCustomerOrderLogDetails _objOrderLogDetail = new ReturnCustomerOrderLogDetails();
            List<ReturnCustomerOrderLogDetails> _objOrderLogDetailist = new List<ReturnCustomerOrderLogDetails>();
            ReturnCustomerOrderRatingDetails _objOrderRatin = new ReturnCustomerOrderRatingDetails();
            ReturnCustomerOrderCustomerDetails _objCustomerdet = new ReturnCustomerOrderCustomerDetails();

            DasherDetail _objdasher = new DasherDetail();
            // These collections are created once per call, outside the header loop. Driver rows
            // and log rows would therefore accumulate across header rows if action 1 returned more
            // than one.
            List<DasherDetail> _objdashlist = new List<DasherDetail>();
            List<OrderOfferDetails> _objofferlist = new List<OrderOfferDetails>();
            OrderOfferDetails _objoffer = new OrderOfferDetails();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_orderno", _orderNO));
                // Only the order number identifies the order for action 1. The later actions pass
                // the StoreID and CustomerID read back from this header row.
                _objListParam.Add(new MySqlParameter("@_storeID", "0"));
                _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {

                        // A new object per header row means the child lists built below belong
                        // only to that row, and the last row's object is the one returned.
                        _objout = new ReturnCustomerOrderHistoryDetail();
                        // DataRow returns DBNull.Value rather than null for a database NULL.
                        // Convert.ToString turns it into an empty string, while Convert.ToDateTime
                        // on it throws.
                        if (_dr["OrderID"] != null) { _objout.OrderID = Convert.ToString(_dr["OrderID"]); } else { _objout.OrderID = string.Empty; }
                        if (_dr["OrderNo"] != null) { _objout.OrderNumber = Convert.ToString(_dr["OrderNo"]); } else { _objout.OrderNumber = string.Empty; }
                        if (_dr["Order_Date"] != null) { _objout.OrderDate = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_dr["Order_Date"])); } else { _objout.OrderDate = string.Empty; }
                        if (_dr["CustomerID"] != null) { _objout.CustomerID = Convert.ToString(_dr["CustomerID"]); } else { _objout.CustomerID = string.Empty; }
                        if (_dr["StoreID"] != null) { _objout.StoreID = Convert.ToString(_dr["StoreID"]); } else { _objout.StoreID = string.Empty; }
                        if (_dr["ProcessStatus"] != null) { _objout.ProcessStatus = Convert.ToString(_dr["ProcessStatus"]); } else { _objout.ProcessStatus = string.Empty; }
                        // OrderCurrentStatus is a copy of the header ProcessStatus, not a separate
                        // lookup.
                        _objout.OrderCurrentStatus = _objout.ProcessStatus;
                        if (_dr["Total_Unit_Price"] != null) { _objout.TotalUnitPrice = string.Format("{0:C}", _dr["Total_Unit_Price"]); } else { _objout.TotalUnitPrice = string.Empty; }
                        if (_dr["Total_Tax_Amount"] != null) { _objout.TotalTaxAmount = string.Format("{0:C}", _dr["Total_Tax_Amount"]); } else { _objout.TotalTaxAmount = string.Empty; }
                        if (_dr["Total_Deposit_Amount"] != null) { _objout.TotalDepositAmount = string.Format("{0:C}", _dr["Total_Deposit_Amount"]); } else { _objout.TotalDepositAmount = string.Empty; }
                        if (_dr["Total_Delivery_Charge"] != null) { _objout.TotalDeliveryCharge = string.Format("{0:C}", _dr["Total_Delivery_Charge"]); } else { _objout.TotalDeliveryCharge = string.Empty; }
                        // Discount is read from Total_Discount_Amount, while TotalDiscountAmount
                        // is read from the separate Total_Discount column.
                        _objout.Discount = string.Format("{0:C}", _dr["Total_Discount_Amount"]);
                        if (_dr["Total_Payment_Amount"] != null) { _objout.TotalPaymentAmount = string.Format("{0:C}", _dr["Total_Payment_Amount"]); } else { _objout.TotalPaymentAmount = string.Empty; }
                        if (_dr["Total_Coupon_Discount"] != null) { _objout.TotalCouponDiscount = string.Format("{0:C}", _dr["Total_Coupon_Discount"]); } else { _objout.TotalCouponDiscount = string.Empty; }
                        if (_dr["Total_Discount"] != null) { _objout.TotalDiscountAmount = string.Format("{0:C}", _dr["Total_Discount"]); } else { _objout.TotalDiscountAmount = string.Empty; }
                        _objout.ShippingFirstName = Convert.ToString(_dr["Shipping_First_name"]);
                        _objout.ShippingLastName = Convert.ToString(_dr["Shipping_Last_name"]);
                        _objout.ShippingAddress1 = Convert.ToString(_dr["Shipping_Address1"]);
                        _objout.ShippingAddress2 = Convert.ToString(_dr["Shipping_Address2"]);
                        _objout.ShippingCity = Convert.ToString(_dr["Shipping_City"]);
                        _objout.Shipping_State = Convert.ToString(_dr["Shipping_State"]);
                        _objout.ShippingZipCode = Convert.ToString(_dr["Shipping_Zip"]);
                        _objout.email_address = Convert.ToString(_dr["email_address"]);
                        _objout.phone_number = Convert.ToString(_dr["phone_number"]);
                        _objout.TotalAmount = string.Format("{0:C}", _dr["TotalAmount"]);
                        _objout.Latitude = Convert.ToString(_dr["Latitude"]);
                        _objout.Longitude = Convert.ToString(_dr["Longitude"]);
                        _objout.ShippingAddID = Convert.ToString(_dr["ShippingAddID"]);
                        _objout.DelivaryboyID = Convert.ToString(_dr["DelivaryboyID"]);
                        _objout.OrderDeliveredDateTime = Convert.ToString(_dr["OrderDeliveredDateTime"]);
                        _objout.Order_Delivary_Type = Convert.ToString(_dr["Order_Delivary_Type"]);
                        _objout.IsPayment_Completed = Convert.ToString(_dr["IsPayment_Completed"]);
                        _objout.OrderDetailType = Convert.ToString(_dr["Order_Detail_Type"]);
                        _objout.PaymentType = Convert.ToString(_dr["Payment_Type"]);
                        _objout.DeliveryBoyTipAmount = string.Format("{0:C}", _dr["Order_Tip_Amount"]);
                        // Gift orders keep their delivery type and gain a suffix. For example,
                        // "HOME DELIVERY" becomes "HOME DELIVERY (GIFT)".
                        if (_objout.OrderDetailType == "GIFT")
                        {
                            _objout.DeliveryMethod = _objout.Order_Delivary_Type + " (GIFT)";
                        }
                        else
                        {
                            _objout.DeliveryMethod = _objout.Order_Delivary_Type;
                        }
                        _objout.OfferAmountTotal = string.Format("{0:C}", _dr["OfferAmountTotal"]);

                        _objout.Dropoff_Instructions = Convert.ToString(_dr["Dropoff_Instructions"]);
                        _objout.Pickup_Instructions = Convert.ToString(_dr["Pickup_Instructions"]);
                        //change against updated total in place of subtotal while scheduling
                        _objout.NetTotal = string.Format("{0:C}", Convert.ToDouble(_dr["Total_Payment_Amount"])
                            + Convert.ToDouble(_dr["Total_GiftCard_Reddem_value"]));

                        // The self-pickup time is built from the date part of
                        // OrderDeliveredDateTime plus the Self_Pickup_Time text, such as "10:30
                        // AM", and is then reparsed. An empty OrderDeliveredDateTime makes
                        // Convert.ToDateTime throw FormatException, which the catch logs and
                        // rethrows.
                        string _date = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objout.OrderDeliveredDateTime));
                        string time = Convert.ToString(_dr["Self_Pickup_Time"]);
                        _objout.SelfPickupTime = _date + " " + time;
                        // Reformats the combined text as MM/dd/yyyy hh:mm:ss tt, so a time of
                        // "10:30 AM" shows as "10:30:00 AM".
                        _objout.SelfPickupTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objout.SelfPickupTime));


                        _objout.SelfPickUpCharge = string.Format("{0:C}", _dr["Self_Pickup_Charge"]);
                        // Only a non-empty delivered time is reformatted into the 12-hour display
                        // pattern. Otherwise the raw text is kept.
                        if (_objout.OrderDeliveredDateTime != null && _objout.OrderDeliveredDateTime != string.Empty)
                        {
                            _objout.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objout.OrderDeliveredDateTime));
                        }
                        // The status date shown to the panel is the delivered time in the form
                        // produced just above.
                        _objout.OrderStatusDate = _objout.OrderDeliveredDateTime;
                        _objout.GiftCardRedeemAmt = string.Format("{0:C}", _dr["Total_GiftCard_Reddem_value"]);
                        // An empty or NULL courier order id is shown as "-" so the view always has
                        // a placeholder.
                        _objout.DoordashOrderNo = 
                            string.IsNullOrEmpty(Convert.ToString(_dr["DoorDash_Orderid"])) ? "-" : Convert.ToString(_dr["DoorDash_Orderid"]);

                        // The child queries use the header's OrderNumber, StoreID and CustomerID
                        // strings, not the method argument.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 2));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsi = new DataSet();
                        _dsi = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());

                        // Item details are assigned only when rows exist. With none,
                        // _objItemDetail keeps its default value on the new result object.
                        if (_dsi.Tables[0].Rows.Count > 0)
                        {
                            _objOrderItemList = new List<ReturnCustomerOrderItemDetails>();
                            foreach (DataRow _drd in _dsi.Tables[0].Rows)
                            {
                                _objOrderItemdet = new ReturnCustomerOrderItemDetails();
                                _objOrderItemdet.Brand_Name = Convert.ToString(_drd["BrandName"]);
                                _objOrderItemdet.Category_Name = Convert.ToString(_drd["Category_Name"]);
                                _objOrderItemdet.CategoryID = Convert.ToString(_drd["CategoryID"]);
                                _objOrderItemdet.BrandID = Convert.ToString(_drd["BrandID"]);
                                _objOrderItemdet.ProductID = Convert.ToString(_drd["ProductID"]);
                                _objOrderItemdet.UpcNumber = Convert.ToString(_drd["Upc_Code"]);
                                // Line tax is unit tax times quantity. Example: Tax_Amount 0.80
                                // and Qty 3 give 2.40, shown as "$2.40", with TaxAmountWithQty "(3
                                // * 0.80)" built from the raw column text.
                                double taxamt = Convert.ToDouble(_drd["Tax_Amount"]) * Convert.ToInt32(_drd["Qty"]);
                                _objOrderItemdet.TaxAmount = string.Format("{0:C}", taxamt);
                                _objOrderItemdet.TaxAmountWithQty = "(" + Convert.ToString(_drd["Qty"]) + " * " + Convert.ToString(_drd["Tax_Amount"]) + ")";
                                _objOrderItemdet.Discount = string.Format("{0:C}", _drd["Discount"]);
                                _objOrderItemdet.Deposit = string.Format("{0:C}", _drd["Deposit_Amount"]);
                                // Example: UnitPrice 4.50 and Qty 2 give 9.00. SalesPrice becomes
                                // "$9.00" and QtyWithUnitPrice "(2 * $4.50)", with the unit price
                                // currency-formatted.
                                double salesprice = Convert.ToDouble(_drd["UnitPrice"]) * Convert.ToInt32(_drd["Qty"]);
                                _objOrderItemdet.SalesPrice = string.Format("{0:C}", salesprice);
                                _objOrderItemdet.Qty = Convert.ToString(_drd["Qty"]);
                                _objOrderItemdet.QtyWithUnitPrice = "(" + Convert.ToInt32(_drd["Qty"]).ToString() + " * " + string.Format("{0:C}", _drd["UnitPrice"]) + ")";
                                _objOrderItemdet.IsVirtual = Convert.ToString(_drd["IsVirtual"]);
                                _objOrderItemdet.ProductName = Convert.ToString(_drd["Product_Name"]);
                                _objOrderItemdet.TotalAmount = string.Format("{0:C}", _drd["ItemTotalAmount"]);
                                _objOrderItemdet.size = Convert.ToString(_drd["Size"]);
                                // For virtual items ("1"), SP_App_GetVirtualItems action 2 is
                                // looked up by the item's UPC and the store ID. The product name
                                // is replaced by the first row's VirtualProductName, and kept when
                                // no row comes back.
                                if (_objOrderItemdet.IsVirtual == "1")
                                {
                                    // Reassigning _objListParam here does not affect the item
                                    // loop, because its rows were already read into _dsi.
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                                    _objListParam.Add(new MySqlParameter("@_size", "0"));
                                    _objListParam.Add(new MySqlParameter("@_itemCode", _objOrderItemdet.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("@_action", 2));
                                    DataSet _ds1 = new DataSet();
                                    _ds1 = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_ds1.Tables[0].Rows.Count > 0)
                                    {
                                        _objOrderItemdet.ProductName = Convert.ToString(_ds1.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                _objOrderItemList.Add(_objOrderItemdet);
                            }
                            _objout._objItemDetail = _objOrderItemList;
                            // Only the local variable is cleared; the list itself stays reachable
                            // through _objout._objItemDetail.
                            _objOrderItemList = null;

                        }

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 3));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsC = new DataSet();
                        _dsC = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsC.Tables[0].Rows.Count > 0)
                        {
                            // Coupon values and dates are copied as raw strings, unlike payments,
                            // which are currency-formatted.
                            _objCouponList = new List<ReturnCustomerOrderCouponRedeemValue>();
                            foreach (DataRow _dr1 in _dsC.Tables[0].Rows)
                            {
                                _objCoupon = new ReturnCustomerOrderCouponRedeemValue();
                                _objCoupon.StoreID = Convert.ToString(_dr1["StoreID"]);
                                _objCoupon.OrderNo = Convert.ToString(_dr1["OrderNo"]);
                                _objCoupon.CustomerId = Convert.ToString(_dr1["CustomerID"]);
                                _objCoupon.CouponID = Convert.ToString(_dr1["CouponID"]);
                                _objCoupon.CouponValue = Convert.ToString(_dr1["CouponValue"]);
                                _objCoupon.CouponRedeemvalue = Convert.ToString(_dr1["CouponRedeemValue"]);
                                _objCoupon.Redeemdate = Convert.ToString(_dr1["RedeemDate"]);
                                _objCoupon.ValueFlag = Convert.ToString(_dr1["ValueFlag"]);

                                _objCouponList.Add(_objCoupon);
                            }
                            _objout._objCoupanList = _objCouponList;
                            _objCouponList = null;

                        }

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 4));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsp = new DataSet();
                        _dsp = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsp.Tables[0].Rows.Count > 0)
                        {
                            // A new list per header row keeps payment rows from mixing between
                            // header rows.
                            _objPaymentList = new List<ReturnCustomerOrderPaymentDetails>();
                            foreach (DataRow _dr2 in _dsp.Tables[0].Rows)
                            {
                                _objPayment = new ReturnCustomerOrderPaymentDetails();
                                _objPayment.PaymentDetailID = Convert.ToString(_dr2["PaymentDetailID"]);
                                _objPayment.OrderNumber = Convert.ToString(_dr2["OrderNumber"]);
                                _objPayment.Payment_Type = Convert.ToString(_dr2["Payment_Type"]);
                                // Payment amounts use the culture currency format, while Date
                                // stays the raw column text.
                                _objPayment.Amount = string.Format("{0:C}", _dr2["Amount"]);
                                _objPayment.Date = Convert.ToString(_dr2["Date"]);

                                _objPaymentList.Add(_objPayment);
                            }
                            _objout._objPaymentList = _objPaymentList;
                            _objPaymentList = null;

                        }

                        // The delivery boy lookup uses only the DelivaryboyID from the header. An
                        // empty ID is passed through as given.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_deliveryBoyID", _objout.DelivaryboyID));
                        DataSet _dsd = new DataSet();
                        _dsd = objDAL.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_dsd.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr3 in _dsd.Tables[0].Rows)
                            {
                                // Each row overwrites the same variable, so with several rows only
                                // the last delivery boy's details are returned.
                                _objDeliveryBoyDetail = new ReturnCustomerOrderDelivaryBoyDetail();
                                _objDeliveryBoyDetail.FirstName = Convert.ToString(_dr3["FirstName"]);
                                _objDeliveryBoyDetail.LastName = Convert.ToString(_dr3["LastName"]);
                                _objDeliveryBoyDetail.Address = Convert.ToString(_dr3["Address"]);
                                _objDeliveryBoyDetail.State = Convert.ToString(_dr3["State"]);
                                _objDeliveryBoyDetail.City = Convert.ToString(_dr3["City"]);
                                _objDeliveryBoyDetail.Email = Convert.ToString(_dr3["Email_address"]);
                                _objDeliveryBoyDetail.PhoneNo = Convert.ToString(_dr3["PhoneNo"]);
                                _objDeliveryBoyDetail.DeliveryBoyID = _objout.DelivaryboyID;
                                _objDeliveryBoyDetail.TotalRating = Convert.ToString(_dr3["Total_Rating"]);
                                _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(_dr3["No_Of_Rating"]);
                                // A non-empty rating is rounded to a whole number away from zero,
                                // so 4.5 becomes "5" and 3.49 becomes "3". NumberOfRating is then
                                // normalised through Convert.ToInt32.
                                if (_objDeliveryBoyDetail.TotalRating != null && _objDeliveryBoyDetail.TotalRating != string.Empty)
                                {
                                    _objDeliveryBoyDetail.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDeliveryBoyDetail.TotalRating), MidpointRounding.AwayFromZero));
                                    _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(Convert.ToInt32(_objDeliveryBoyDetail.NumberOfRating));
                                }
                            }
                            _objout._objDelivaryBoyDetails = _objDeliveryBoyDetail;
                        }
                        DataSet _ds2 = new DataSet();
                        // Driver rows come from the direct query helper rather than a stored
                        // procedure and are keyed on the header's order number.
                        _ds2 = GetDasherDetailsByOrderNo(_objout.OrderNumber);
                        if (_ds2.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr2 in _ds2.Tables[0].Rows)
                            {
                                _objdasher = new DasherDetail();
                                _objdasher.OrderNo = Convert.ToString(_dr2["OrderNo"]);
                                _objdasher.first_name = Convert.ToString(_dr2["first_name"]);
                                _objdasher.dasher_phone_number_for_customer = Convert.ToString(_dr2["dasher_phone_number_for_customer"]);
                                _objdasher.last_name = Convert.ToString(_dr2["last_name"]);
                                _objdasher.lat = Convert.ToString(_dr2["lat"]);
                                _objdasher.lng = Convert.ToString(_dr2["lng"]);
                                _objdasher.vehicle_color = Convert.ToString(_dr2["vehicle_color"]);
                                _objdasher.vehicle_license_plate_number = Convert.ToString(_dr2["vehicle_license_plate_number"]);
                                _objdasher.vehicle_model = Convert.ToString(_dr2["vehicle_model"]);
                                _objdasher.profile_image_url = Convert.ToString(_dr2["profile_image_url"]);
                                _objdashlist.Add(_objdasher);
                            }
                            _objout._objdasher = _objdashlist;
                        }
                        // Offers are fetched with the method argument and "0" for store and
                        // customer, not with the header values.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 8));
                        _objListParam.Add(new MySqlParameter("@_orderno", _orderNO));
                        _objListParam.Add(new MySqlParameter("@_storeID", "0"));
                        _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                        DataSet _dso = new DataSet();
                        _dso = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dso.Tables[0].Rows.Count > 0)
                        {
                            _objofferlist = new List<OrderOfferDetails>();
                            foreach (DataRow _D in _dso.Tables[0].Rows)
                            {

                                _objoffer = new OrderOfferDetails();
                                _objoffer.CustomerID = Convert.ToString(_D["CustomerID"]);
                                // Offer validity dates use the same MM/dd/yyyy hh:mm:ss tt
                                // pattern; a DBNull date throws and ends the call through the
                                // catch.
                                _objoffer.Exp_Date_From = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_D["Exp_Date_From"]));
                                _objoffer.Exp_Date_To = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_D["Exp_Date_To"]));
                                _objoffer.Offer_No = Convert.ToString(_D["Offer_No"]);
                                _objoffer.Offer_Title = Convert.ToString(_D["Offer_Title"]);
                                _objoffer.OfferID = Convert.ToString(_D["OfferID"]);
                                _objoffer.Min_Order_Amount = string.Format("{0:C}", _D["Min_Order_Amount"]);
                                _objoffer.Discount_Flat = string.Format("{0:C}", _D["Discount_Flat"]);
                                _objoffer.Total_Offer_Amount = string.Format("{0:C}", _D["Total_Offer_Amount"]);
                                _objoffer.TempleteID = Convert.ToString(_D["TempleteID"]);
                                _objoffer.Template_Name = Convert.ToString(_D["TempleteName"]);
                                _objoffer.OrderNo = Convert.ToString(_D["OrderNo"]);
                                _objoffer.OrderOfferID = Convert.ToString(_D["OrderOfferID"]);
                                _objoffer.StoreID = Convert.ToString(_D["StoreID"]);
                                _objoffer.Discount_Percentage = Convert.ToString(_D["Discount_Percentage"]);
                                _objofferlist.Add(_objoffer);
                            }
                            _objout._objOrderOfferDetails = _objofferlist;
                        }
                        else
                        {
                            // With no offers, an empty list is set so _objOrderOfferDetails is
                            // never left unset for this header row.
                            _objout._objOrderOfferDetails = new List<OrderOfferDetails>();
                        }
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 5));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsl = new DataSet();
                        _dsl = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsl.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr4 in _dsl.Tables[0].Rows)
                            {
                                _objOrderLogDetail = new ReturnCustomerOrderLogDetails();
                                // Log timestamps are reformatted for display, while status, reject
                                // reason and description are copied as stored.
                                _objOrderLogDetail.Date = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_dr4["Entery_Date_Time"]));
                                _objOrderLogDetail.OrderNo = Convert.ToString(_dr4["OrderNo"]);
                                _objOrderLogDetail.ProcessStatus = Convert.ToString(_dr4["Process_Status"]);
                                _objOrderLogDetail.RejecteReason = Convert.ToString(_dr4["RejectReason"]);
                                _objOrderLogDetail.Descripation = Convert.ToString(_dr4["Descripation"]);
                                _objOrderLogDetailist.Add(_objOrderLogDetail);
                            }
                            _objout._objOrderLogList = _objOrderLogDetailist;
                        }

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 6));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsm = new DataSet();
                        _dsm = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsl.Tables[0].Rows.Count > 0)
                        {
                            // The loop overwrites one object per row, so the rating returned is
                            // the last row read from _dsm.
                            foreach (DataRow _dr5 in _dsm.Tables[0].Rows)
                            {
                                _objOrderRatin = new ReturnCustomerOrderRatingDetails();
                                _objOrderRatin.OrderNo = Convert.ToString(_dr5["OrderNo"]);
                                _objOrderRatin.StoreRatingPoint = Convert.ToString(_dr5["StoreRatingPoint"]);
                                _objOrderRatin.DelivaryBoyRatingPoint = Convert.ToString(_dr5["DelivaryBoyRatingPoint"]);
                                _objOrderRatin.FedBackMesage = Convert.ToString(_dr5["FedBackMesage"]);
                            }
                            _objout._objOrderRatin = _objOrderRatin;
                        }
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objout.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objout.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objout.CustomerID));
                        DataSet _dsn = new DataSet();
                        _dsn = objDAL.SP_DataSet_return("SP_Store_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsn.Tables[0].Rows.Count > 0)
                        {
                            // Customer details are also taken from the last row when several are
                            // returned.
                            foreach (DataRow _dr6 in _dsn.Tables[0].Rows)
                            {
                                _objCustomerdet = new ReturnCustomerOrderCustomerDetails();
                                // A DBNull column is not null, so the conditional passes it
                                // through and Convert.ToString turns it into an empty string.
                                _objCustomerdet.CustomerID = Convert.ToString(_dr6["CustomerID"] == null ? string.Empty : _dr6["CustomerID"]);
                                _objCustomerdet.First_Name = Convert.ToString(_dr6["First_Name"] == null ? string.Empty : _dr6["First_Name"]);
                                _objCustomerdet.Last_Name = Convert.ToString(_dr6["Last_Name"] == null ? string.Empty : _dr6["Last_Name"]);
                                _objCustomerdet.Phone = Convert.ToString(_dr6["Phone"] == null ? string.Empty : _dr6["Phone"]);
                                _objCustomerdet.Email = Convert.ToString(_dr6["Email"] == null ? string.Empty : _dr6["Email"]);
                            }
                            _objout._objCustomerDetails = _objCustomerdet;
                        }
                    }
                }
                // Success is set even when action 1 found no header row, in which case the
                // returned object carries no order data.
                _objout.status = "Success";
                _objout.errorMessage = "OK";
                return _objout;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so callers see the original exception rather
                // than a Failed status.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, "0", "", "Store Panel");
                throw;
            }
        }
        /// <summary>
        /// Lists the session store's delivery boys from SP_Store_Change_OrderStatus action 11. Each
        /// row is mapped into a new StoreDeliveryBoyDetails. No rows give an empty list. Exceptions
        /// are logged and rethrown.
        /// </summary>
        public List<StoreDeliveryBoyDetails> getDeliveryBoydetilsList()
        {
            List<StoreDeliveryBoyDetails> _objout = new List<StoreDeliveryBoyDetails>();
            StoreDeliveryBoyDetails _objin = new StoreDeliveryBoyDetails();
            try
            {
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 11));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                // As in the other action calls, @_OrderNo is given only a Decimal type and no
                // value.
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objin = new StoreDeliveryBoyDetails();
                        // DataRow.ToString on DBNull yields an empty string, so a NULL ID becomes
                        // "".
                        _objin.DeliveryBoyID = Convert.ToString(_dr["DeliveryBoyID"].ToString());
                        _objin.StoreID = Convert.ToString(_dr["StoreID"]);
                        _objin.FirstName = _dr["FirstName"].ToString();
                        _objin.LastName = _dr["LastName"].ToString();
                        _objin.Address = _dr["Address"].ToString();
                        _objin.City = _dr["City"].ToString();
                        _objin.State = _dr["State"].ToString();
                        _objin.Email = _dr["Email_address"].ToString();
                        _objin.PhoneNo = _dr["PhoneNo"].ToString();
                        _objin.IsActive = Convert.ToString(_dr["IsActive"]);
                        _objin.IsApproved = Convert.ToString(_dr["IsAproved"]);
                        _objin.ProfileImagePath = Convert.ToString(_dr["ProfileImagePath"]);
                        _objin.KYCImagePath = Convert.ToString(_dr["KYCImagePath"]);
                        // The boxed DateTime is formatted directly as MM/dd/yyyy; a DBNull value
                        // formats as an empty string.
                        _objin.CreateDate = string.Format("{0:MM/dd/yyyy}", _dr["CreateDate"]);
                        _objin.PaymentTermID = Convert.ToString(_dr["PaymentTermID"] == null ? 0 : _dr["PaymentTermID"]);
                        _objout.Add(_objin);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objout;
        }
        /// <summary>
        /// Assigns an order to a delivery boy. Action 9 of SP_Store_Change_OrderStatus marks it
        /// "Assigned" and returns the payment term plus the driver's device token. Action 10 then
        /// supplies the delivery charge, tip and customer ID, from which the earnings record is
        /// saved. After a history row, the driver is notified. A status of "0" from action 9 gives
        /// the cancelled-by-customer failure, and any exception gives "Delivery boy is not
        /// Assigned".
        /// </summary>
        public ReturnConformation saveAssignedOrder(_AssignOrder _objInput)
        {
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            ReturnConformation _objout = new ReturnConformation();
            MsgDetail _objMsg = new MsgDetail();
            SaveOrder _objSave = new SaveOrder();

            string CustId = "0";

            try
            {
                // Convert.ToInt32 of a null session value returns 0, matching the StoreID fallback
                // above.
                int StoreId = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
                string tokid = string.Empty;
                string ostatus = "";
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 9));
                // For action 9 the @_storeID slot carries the delivery boy ID, not the store ID.
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.DelivaryBoyId));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Assigned"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty)); 
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                string _cardtype = string.Empty;
                // The first table's status column decides the path. A value of "0" skips all
                // saving and notifying and reports the order as cancelled by the customer.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow _dr in _ds.Tables[0].Rows)
                        {
                            // With several rows, the last row's PaymentTermText is used.
                            ostatus = Convert.ToString(_dr["PaymentTermText"]);
                        }
                    }
                    // The second table holds the driver's push token and device type. When it is
                    // empty, both stay empty and the iOS path below runs with an empty token.
                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        tokid = Convert.ToString(_ds.Tables[1].Rows[0]["TokenID"]);
                        _cardtype = Convert.ToString(_ds.Tables[1].Rows[0]["DeviceType"]);
                    }
                    DeliveryBoyVoletDetails _objIn = new DeliveryBoyVoletDetails();
                    _objIn.DeliveryBoyID = _objInput.DelivaryBoyId;
                    _objIn.OrderNo = _objInput.OrderNo;
                    _objIn.storeID = Convert.ToString(StoreId);
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 10));
                    // The store slot is type-only here; action 10 is identified by the order
                    // number.
                    _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                    _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));
                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow _dr1 in _ds.Tables[0].Rows)
                        {
                            _objIn.delchargeAmount = Convert.ToString(_dr1["Total_Delivery_Charge"]);
                            _objIn.tipAmount = Convert.ToString(_dr1["Order_Tip_Amount"]);
                            CustId = Convert.ToString(_dr1["CustomerID"]);
                        }
                    }
                    // The payment term decides what the driver earns. Example: a charge of 3.00
                    // and a tip of 2.00 save a total of 5.00 under "BOTH TIP AND DELIVERY CHARGE".
                    // Any other term text saves nothing.
                    if (ostatus == "BOTH TIP AND DELIVERY CHARGE")
                    {
                        SaveDleChargeandTipAmountDetail(_objIn);
                    }
                    // For "ONLY TIP", action 10 is queried again and the charge is forced to "0",
                    // so the same order saves a total of 2.00.
                    if (ostatus == "ONLY TIP")
                    {
                        _objIn.DeliveryBoyID = _objInput.DelivaryBoyId;
                        _objIn.OrderNo = _objInput.OrderNo;
                        _objIn.storeID = Convert.ToString(StoreId);
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 10));
                        _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                        _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));
                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr2 in _ds.Tables[0].Rows)
                            {
                                _objIn.delchargeAmount = "0";
                                _objIn.tipAmount = Convert.ToString(_dr2["Order_Tip_Amount"]);
                            }
                        }
                        SaveDleChargeandTipAmountDetail(_objIn);
                    }
                    // The history entry is written after the assignment and earnings steps and
                    // before the push, so a push failure does not leave the order without history.
                    _objSave.SaveOrderDetailsForHistory(_objInput.OrderNo, StoreID.ToString(), _objInput.DelivaryBoyId, string.Empty, "Assigned", "Order Has Been Assigned To Deliveryboy");
                    _objout.Status = "Success";
                    _objout.ErrorMsg = "";
                    // Only the exact value "ANDROID" takes the Android sender. Every other device
                    // type, including empty, goes to the iOS sender with Type "ORDER DETAILS".
                    if (_cardtype == "ANDROID")
                    {
                        _objMsg.TokenID = tokid;
                        _objMsg.Title = "New Order For You. !!";
                        _objMsg.Message = "New Order Has Been Assigned To You For Delivery. !!";
                        _objMsg.CustomerId = CustId;
                        _objMsg.OrderNo = _objInput.OrderNo;

                        // The Android sender's return value is stored but not checked, so the
                        // method reports Success whatever the push result is.
                        string status = CommonMethods.SendNotification(_objMsg);
                    }
                    else
                    {
                        _objMsg.TokenID = tokid;
                        _objMsg.Title = "New Order Has Been Assigned To You For Delivery. !!";
                        _objMsg.Message = "New Order Has Been Assigned To You For Delivery. !!";
                        _objMsg.Type = "ORDER DETAILS";
                        _objMsg.CustomerId = CustId;
                        _objMsg.OrderNo = _objInput.OrderNo;
                        CommonMethods.IosSendNotificationDelivaryBoy(_objMsg);
                    }
                }
                else
                {
                    _objout.Status = "Failed";
                    _objout.ErrorMsg = "This Order Is Cancelled by Customer...";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                _objout.Status = "Failed";
                _objout.ErrorMsg = "Delivery boy is not Assigned";
            }
            return _objout;
        }
        /// <summary>
        /// Inserts one delivery-boy earnings row for the session store through
        /// SP_App_SaveDeliveryChargeTipAmountDetails, with isPaid 0 and the current server time.
        /// The total is the sum of the two amount strings. For example, "3.5" and "1.5" save 5.0.
        /// Errors, including a FormatException from an empty amount string, are logged and
        /// swallowed, so callers are not told the save failed.
        /// </summary>
        public void SaveDleChargeandTipAmountDetail(DeliveryBoyVoletDetails _objInput)
        {
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_dlboyID", _objInput.DeliveryBoyID));
                // The store comes from the session, not from _objInput.storeID, although
                // saveAssignedOrder fills both from the same session value.
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_orderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_del_Charge_Amount", _objInput.delchargeAmount));
                _objListParam.Add(new MySqlParameter("@_tip_Amount", _objInput.tipAmount));
                _objListParam.Add(new MySqlParameter("@_total_Amount", Convert.ToDouble(_objInput.delchargeAmount) + Convert.ToDouble(_objInput.tipAmount)));
                _objListParam.Add(new MySqlParameter("@_isPaid", 0));
                _objListParam.Add(new MySqlParameter("@_entrydate", DateTime.Now));
                objDAL.SP_Responce_return("SP_App_SaveDeliveryChargeTipAmountDetails", _objListParam.ToArray());
            }
            catch (Exception e)
            {
                // Convert.ToInt32 returns 0 when the UserId session key is missing, so logging
                // still works without a logged-in user ID.
                int UserID = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                CommonMethods.ErrorLogEntryPanel("GetAdminProductData ", "GetAdminProductData", e.Message.ToString(), Convert.ToString(UserID), "0", "Admin Panel Side");
            }
        }

        /// <summary>
        /// Confirms an order for the session store. For home delivery sent through the courier, the
        /// external delivery is created first, and a Failed reply returns before any database
        /// change. The rest runs in one transaction: pickup instructions are saved, the status
        /// moves to "In Process", notifications go out, and a history row plus, for self pickup, a
        /// notification row are written. The courier delivery is created before the transaction
        /// opens, so a later rollback does not undo it.
        /// </summary>
        public ReturnConformation _OrderConfimation(long id, string pickupins)
        {
            Allarel.BL.Doordash.BL_DoorDashDetails bL_DoorDash = new BL.Doordash.BL_DoorDashDetails();
            MySqlHelper _objDAL = new MySqlHelper();
            Allarel.BL.Doordash.ResponseDoordashCreateDelivery _objres = new BL.Doordash.ResponseDoordashCreateDelivery();
            string Querystr = CommonMethods._ConStr;
            MySqlConnection _objPara;
            MySqlDataAdapter da;
            MySqlCommand Cmd;
            DataSet _odsemail;
            ReturnConformation _objout = new ReturnConformation();
            string _cardtype = string.Empty;
            _objListParam = new List<MySqlParameter>();
            // These parameter names have no "@" prefix, unlike most calls in this class; the
            // helper passes them to the procedure as written.
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_orderno", id));
            _objListParam.Add(new MySqlParameter("_customerID", MySqlDbType.Decimal));
            _odsemail = new DataSet();
            _odsemail = _objDAL.SP_DataSet_return("DoorDash_Create_Delivery_Request", _objListParam.ToArray());
            if (_odsemail.Tables[0].Rows.Count > 0)
            {
                string orderdeleverytype = string.Empty;
                string delthroughtype = string.Empty;
                orderdeleverytype = Convert.ToString(_odsemail.Tables[0].Rows[0]["Order_Delivary_Type"]);
                delthroughtype = Convert.ToString(_odsemail.Tables[0].Rows[0]["Delivery_Through_Type"]);
                // Both values must match exactly. Self-pickup orders and in-house deliveries skip
                // the external courier call.
                if (orderdeleverytype == "HOME DELIVERY" && delthroughtype == "DOOR DASH DELIVERY")
                {
                    _objres = bL_DoorDash.CreateDorrDashDelivery(Convert.ToString(id));
                    // Returning here leaves the database untouched and passes the courier error
                    // message straight to the caller.
                    if (_objres.ourstatus == "Failed")
                    {
                        _objout.Status = "Failed";
                        _objout.ErrorMsg = _objres.errorMessage;
                        return _objout;
                    }
                }
            }
            // The connection and transaction open only after the courier step, so an early return
            // above never leaves a connection open.
            _objPara = new MySqlConnection(Querystr);
            _objPara.Open();
            MySqlTransaction myTrans;
            myTrans = null;
            myTrans = _objPara.BeginTransaction();
            try
            {
                string ODT = string.Empty;
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                MsgDetail _objmsg = new MsgDetail();
                string tokid = string.Empty;
                // Pickup instructions are saved before the status change so both are committed or
                // rolled back together.
                Cmd = new MySqlCommand("SP_Store_Add_PickUpInstructions", _objPara);
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.AddWithValue("@_storeID", StoreID);
                Cmd.Parameters.AddWithValue("@_OrderNo", id);
                Cmd.Parameters.AddWithValue("@pickupinstruction", pickupins);
                Cmd.ExecuteNonQuery();
                Cmd = new MySqlCommand("SP_Store_Change_OrderStatus", _objPara);
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.AddWithValue("@_action", 1);
                Cmd.Parameters.AddWithValue("@_storeID", StoreID);
                Cmd.Parameters.AddWithValue("@_proccessstatus", "In Process");
                Cmd.Parameters.AddWithValue("@_OrderNo", id);
                Cmd.Parameters.AddWithValue("@_currentdate", string.Empty);

                da = new MySqlDataAdapter(Cmd);
                _odsemail = new DataSet();
                da.Fill(_odsemail);
                // A status of "0" from action 1 skips notifications and history and returns the
                // "Could't Get Confirm" failure, although the transaction is still committed.
                if (_odsemail.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (_odsemail.Tables[0].Rows.Count > 0)
                    {
                        tokid = Convert.ToString(_odsemail.Tables[0].Rows[0]["Device_Token"]);
                        string _cardtype1 = Convert.ToString(_odsemail.Tables[0].Rows[0]["DeviceType"]);
                        _objout.Status = "Success";
                        _objout.ErrorMsg = "Order Confirmed Successfully !!";
                        _odsemail = new DataSet();
                        // This order lookup supplies ODT, the delivery type that chooses the
                        // message wording and whether the self-pickup notification row is written;
                        // _cardtype here holds Total_Payment_Amount.
                        Cmd = new MySqlCommand(StrQuery._query14(id.ToString()), _objPara);
                        da = new MySqlDataAdapter(Cmd);
                        da.Fill(_odsemail);
                        if (_odsemail.Tables[0].Rows.Count > 0)
                        {
                            _cardtype = Convert.ToString(_odsemail.Tables[0].Rows[0]["Total_Payment_Amount"]);
                            ODT = Convert.ToString(_odsemail.Tables[0].Rows[0]["Order_Delivary_Type"]);
                        }
                        // The device type comes from the status procedure's result. Self-pickup
                        // orders get "ready to pickup" wording and others get "confirmed" wording,
                        // and iOS puts the order number in the title rather than the message.
                        if (_cardtype1 == "ANDROID")
                        {
                            _objmsg.OrderNo = id.ToString();
                            if (ODT == "SELF PICKUP")
                            {
                                _objmsg.Message = "Your Order #" + _objmsg.OrderNo + " Is Ready To Pickup.";
                                _objmsg.Title = "Order Is Ready To Pickup !!";
                            }
                            else
                            {
                                _objmsg.Message = "Your Order #" + _objmsg.OrderNo + " Has Been Confirmed By Store.";
                                _objmsg.Title = "Order Get  Confirmed !!";
                                
                            }
                            _objmsg.TokenID = tokid;
                            string status = CommonMethods.SendNotification(_objmsg);
                        }
                        else
                        {
                            _objmsg.OrderNo = id.ToString();
                            if (ODT == "SELF PICKUP")
                            {
                                _objmsg.Message = "Your Order Is Ready To Pickup !!";
                                _objmsg.Title = "Your Order #" + _objmsg.OrderNo + " Is Ready To Pickup.";
                            }
                            else
                            {
                                _objmsg.Message = "Your Order Get Confirmed By Store !!";
                                _objmsg.Title = "Your Order #" + _objmsg.OrderNo + " Has Been Confirmed By Store.";
                            }
                            _objmsg.TokenID = tokid;
                            _objmsg.Type = "ORDER DETAILS";

                            CommonMethods.IosSendNotification(_objmsg);
                        }
                    }
                    else
                    {
                        _objout.Status = "Failed";
                        _objout.ErrorMsg = "Order Not Confrim...";
                    }
                    // The "Accepted" history row is written for every non-zero status, including
                    // the branch where no device row was returned.
                    Cmd = new MySqlCommand("SP_App_Add_Order_History_Details", _objPara);
                    Cmd.CommandType = CommandType.StoredProcedure;
                    Cmd.Parameters.AddWithValue("@_action", "1");
                    Cmd.Parameters.AddWithValue("@_orderNo", id.ToString());
                    Cmd.Parameters.AddWithValue("@_dlboyID", 0);
                    Cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    Cmd.Parameters.AddWithValue("@_processStatus", "Accepted");
                    Cmd.Parameters.AddWithValue("@_storeID", StoreID);
                    Cmd.Parameters.AddWithValue("@_Descripation", "Order Has Been Confirmed");
                    Cmd.ExecuteNonQuery();
                    // ODT stays empty when the order lookup returned no rows, so no self-pickup
                    // notification row is saved in that case.
                    if (ODT == "SELF PICKUP")//if self picup order
                    {
                        Cmd = new MySqlCommand("SP_App_SaveOrder_Notification", _objPara);
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.AddWithValue("_ACTION", 2);
                        Cmd.Parameters.AddWithValue("_ORDERNO", id);
                        Cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Accepted");
                        Cmd.Parameters.AddWithValue("_STOREID", StoreID);
                        Cmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    _objout.Status = "Failed";
                    _objout.ErrorMsg = "This Order Could't Get Confirm, Please Try Again.";
                }
                // Commit happens only on this path. The connection is closed here and again in
                // finally, and closing an already closed connection has no effect.
                Cmd.Dispose();
                _odsemail.Dispose();
                myTrans.Commit();
                _objPara.Close();
                return _objout;
            }
            catch (Exception ex)
            {
                // Any failure after the transaction opened rolls back the pickup instructions,
                // status change and history together. The exception is not logged.
                myTrans.Rollback();
                _objout.Status = "Failed";
                _objout.ErrorMsg = "This Order Could't Get Confirm, Please Try Again.";
                return _objout;
            }
            finally
            {
                _objPara.Close();
            }
        }


        /// <summary>
        /// Marks an order "Delivered" for the session store through SP_Store_Change_OrderStatus
        /// action 2 with the current timestamp. It then writes history, looks up the customer's
        /// device for a push, and adds a self-pickup notification row when that applies. The status
        /// change and history go through the helper outside any transaction; only the order lookup
        /// and notification row use this method's connection. The delivered-order email is sent on
        /// both the success and the cancelled path, and exceptions are logged and returned as
        /// Failed.
        /// </summary>
        public ReturnConformation _OrderCompletion(long id)
        {
            ReturnConformation _objout = new ReturnConformation();
            MsgDetail _objmsg = new MsgDetail();
            string Querystr = CommonMethods._ConStr;
            MySqlConnection _objPara;
            MySqlDataAdapter da;
            MySqlCommand Cmd;
            DataSet _odsemail;
            DelivaryBoy dlObj = new DelivaryBoy();
            DelivaryBoyclass objModel = new DelivaryBoyclass();
            _objPara = new MySqlConnection(Querystr);
            _objPara.Open();
            try
            {
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                string tokid = string.Empty;
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", id));
                // Sent as "yyyy-MM-dd HH:mm:ss" in 24-hour form, for example "15:05:00" rather
                // than "03:05:00 PM".
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now)));
                _odsemail = new DataSet();
                _odsemail = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                string cardtype = string.Empty;
                // No row back from action 2 is treated as a cancelled order, and only the email
                // call runs after that.
                if (_odsemail.Tables[0].Rows.Count > 0)
                {
                    string Cust_ID = Convert.ToString(_odsemail.Tables[0].Rows[0]["CustomerID"]);
                    SaveOrder _objSave = new SaveOrder();
                    _objSave.SaveOrderDetailsForHistory(id.ToString(), Convert.ToString(StoreID), "0", string.Empty, "Delivered", "Order Has Been Delivered");
                    _odsemail = new DataSet();
                    // The customer's device token and type come from the query built for the
                    // customer ID returned by the status change.
                    _odsemail = objDAL.DataSet_return(StrQuery._query8(Cust_ID));
                    if (_odsemail.Tables[0].Rows.Count > 0)
                    {
                        tokid = Convert.ToString(_odsemail.Tables[0].Rows[0]["Device_Token"]);
                        cardtype = Convert.ToString(_odsemail.Tables[0].Rows[0]["DeviceType"]);
                        _objout.Status = "Success";
                        _objout.ErrorMsg = "Order Completed Successfully.";
                        objModel.OrderNo = Convert.ToString(id);
                        // objModel gets its order number and store ID only when the device row
                        // exists. Otherwise the email call below receives an empty model.
                        objModel.StoreID = Convert.ToString(StoreID);

                    }
                    else
                    {
                        _objout.Status = "Failed";
                        _objout.ErrorMsg = "Order Not Completed.";
                    }
                    // Both platforms get the same "picked up from store" wording whatever the
                    // delivery type. The iOS message sets no Type.
                    if (cardtype == "ANDROID")
                    {
                        _objmsg.Title = "Order Complete";
                        _objmsg.Message = "You Have Picked Up Your Order #" + id.ToString() + " From Store & Is Completed Successfully";
                        _objmsg.TokenID = tokid;
                        _objmsg.OrderNo = id.ToString();
                        string status = CommonMethods.SendNotification(_objmsg);
                    }
                    else
                    {
                        _objmsg.Title = "Order Complete";
                        _objmsg.Message = "You Have Picked Up Your Order #" + id.ToString() + " From Store & Is Completed Successfully";
                        _objmsg.TokenID = tokid;
                        _objmsg.OrderNo = id.ToString();
                        CommonMethods.IosSendNotification(_objmsg);
                    }
                    _odsemail = new DataSet();
                    Cmd = new MySqlCommand(StrQuery._query14(id.ToString()), _objPara);
                    da = new MySqlDataAdapter(Cmd);
                    da.Fill(_odsemail);
                    // The lookup must return at least one row; with none, the indexer throws and
                    // the catch turns the call into Failed.
                    string ODT = Convert.ToString(_odsemail.Tables[0].Rows[0]["Order_Delivary_Type"]);
                    if (ODT == "SELF PICKUP")//if self picup order
                    {
                        Cmd = new MySqlCommand("SP_App_SaveOrder_Notification", _objPara);
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.AddWithValue("_ACTION", 2);
                        Cmd.Parameters.AddWithValue("_ORDERNO", id);
                        Cmd.Parameters.AddWithValue("_PROCESSSTATUS", "Delivered");
                        Cmd.Parameters.AddWithValue("_STOREID", StoreID);
                        Cmd.ExecuteNonQuery();
                    }
                    _objPara.Close();
                }
                else
                {
                    _objout.Status = "Failed";
                    _objout.ErrorMsg = "This Order Is Cancelled by Customer !!";
                }
                // The email goes out for completed and cancelled-path results alike, using
                // whatever objModel holds at this point.
                dlObj.SendDeliveredOrderEmail(objModel, "Order Complete From Store Dashboard");
                return _objout;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->_OrderCompletion", "_OrderCompletion()", ex.Message, "0", "", "Store Admin Panel");
                _objout.Status = "Failed";
                _objout.ErrorMsg = "Something went wrong, Please try again !!";
                return _objout;
            }
            finally
            {
                _objPara.Close();
            }
        }

        /// <summary>
        /// Rejects an order for the store. The order row is read outside the transaction to capture
        /// payment type, delivery channel, gift card amount and courier order id. In one
        /// transaction, a card payment is refunded, items are restocked, status becomes "Not
        /// Accept", history is written and the customer is notified and emailed, unless the order
        /// is already Cancelled. Gift card redeem rows are removed. Every non-exception path, early
        /// Failed returns included, is committed in finally. The courier delivery is cancelled only
        /// after that commit.
        /// </summary>
        public ReturnConformation RejectOrder(MsgDetail _objIn)
        {
            string Query = CommonMethods._ConStr;
            MySqlConnection _objPara;
            MySqlDataAdapter da;
            MySqlCommand Cmd;
            DataSet _objds;
            long StoreIDs = 0;
            ReturnOrderDetails _objret = new ReturnOrderDetails();
            DbCustomerCard _objCust = new DbCustomerCard();
            paymentcard _objPaycard = new paymentcard();
            SaveOrder _objSave = new SaveOrder();
            paymentcard _objpay = new paymentcard();
            System.IO.StreamWriter file = null;
            ReturnConformation _objout = new ReturnConformation();
            MsgDetail _objmsg = new MsgDetail();
            MySqlHelper _objDAL = new MySqlHelper();

            Allarel.BL.Doordash.ResponseDoorDashDeliveryCancel _objres = new BL.Doordash.ResponseDoorDashDeliveryCancel();
            Allarel.BL.Doordash.RequestDoorDashDeliveryCancel _objreq = new BL.Doordash.RequestDoorDashDeliveryCancel();
            Allarel.BL.Doordash.BL_DoorDashDetails bL_DoorDash = new BL.Doordash.BL_DoorDashDetails();
            string pmttype = string.Empty;
            string orderdeleverytype = string.Empty;
            string giftcardredeemamt =string.Empty;

            _objPara = new MySqlConnection(Query);
            _objPara.Open();
            MySqlTransaction myTrans;
            myTrans = null;
            myTrans = _objPara.BeginTransaction();
            bool rolledBack = false;
            string _to = string.Empty;

            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreIDs = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            try
            {
                _objds = new DataSet();               
                // This read goes through a separate helper connection, so it sees the order as
                // committed before this method's transaction begins.
                _objds = _objDAL.DataSet_return(StrQuery._query14(_objIn.OrderNo));
                if (_objds.Tables[0].Rows.Count > 0)
                {
                    pmttype = Convert.ToString(_objds.Tables[0].Rows[0]["Payment_Type"]);
                    orderdeleverytype = Convert.ToString(_objds.Tables[0].Rows[0]["Delivery_Through_Type"]);
                    giftcardredeemamt = Convert.ToString(_objds.Tables[0].Rows[0]["Total_GiftCard_Reddem_value"]);

                    if (orderdeleverytype == "DOOR DASH DELIVERY")
                    {
                        // The courier cancel request is prepared here but only sent after the
                        // database work succeeds and commits.
                        string DoordashOrderNo = Convert.ToString(_objds.Tables[0].Rows[0]["DoorDash_Orderid"]);
                        _objreq.orderno = DoordashOrderNo;
                        _objreq.reason_code = "cold_chain";
                    }
                    // When the session has no store, the order's own StoreID is used for
                    // restocking, status and history rows.
                    if (StoreIDs == 0) StoreIDs = Convert.ToInt64(_objds.Tables[0].Rows[0]["StoreID"]);
                }
                Cmd = new MySqlCommand("SP_Store_Change_Status", _objPara);
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.AddWithValue("@_action", 1);
                // Action 1 returns two tables: the order summary (amount, process status, payment
                // type) and the ordered items (Qty, UpcCode) used for restocking.
                Cmd.Parameters.AddWithValue("@_storeid", 0);
                Cmd.Parameters.AddWithValue("@_processstatus", string.Empty);
                Cmd.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                Cmd.Parameters.AddWithValue("@_currentdate", string.Empty);
                da = new MySqlDataAdapter(Cmd);
                _objds = new DataSet();
                da.Fill(_objds);
                if (_objds.Tables[0].Rows.Count > 0)
                {
                    string textmsg = Convert.ToString(_objds.Tables[0].Rows[0]["Total_Payment_Amount"]);
                    // An order already "Cancelled" skips refund, restock, status change and
                    // notifications, yet still falls through to the Success "Order Rejected
                    // Successfully !!" result.
                    if (Convert.ToString(_objds.Tables[0].Rows[0]["ProcessStatus"]) != "Cancelled")
                    {

                        if (Convert.ToString(_objds.Tables[0].Rows[0]["Payment_Type"]) == "CARD")
                        {
                            // The environment key is read from the settings table's first row
                            // through the shared helper. This local _ds hides the class field.
                            string queryy = "SELECT * FROM tbl_app_master_setting;";
                            DataSet _ds = new DataSet();
                            _ds = objDAL.DataSet_return(queryy);
                            _objIn.envoirmentType = Convert.ToString(_ds.Tables[0].Rows[0]["EnvoirmentKeyValue"]);

                            //transaction refund start
                            string resultantPaymentGateway = PaymentGatewayType.CheckPaymentGatewayUsed(_objIn.OrderNo);
                            // An empty gateway name stops the rejection with Failed before any
                            // write, and finally commits the still-empty transaction.
                            if (!string.IsNullOrEmpty(resultantPaymentGateway))
                            {
                                if (resultantPaymentGateway == "CYGNUS")
                                {
                                    _objpay = _objCust.ReturnCustPaymentNodeJS(_objIn.OrderNo, Convert.ToString(_objds.Tables[0].Rows[0]["Total_Payment_Amount"]), _objIn.envoirmentType, Convert.ToString(StoreIDs));
                                    // Any response code other than "100" is recorded as a failed
                                    // REFUND (action 2) and returns Failed. Because finally
                                    // commits, that failure record persists.
                                    if (_objpay.response_code != "100")
                                    {
                                        Cmd = new MySqlCommand("SP_App_SaveTransctionDetails", _objPara);
                                        Cmd.CommandType = CommandType.StoredProcedure;
                                        Cmd.Parameters.AddWithValue("_action", 2);
                                        Cmd.Parameters.AddWithValue("_OrderNo", _objIn.OrderNo);
                                        Cmd.Parameters.AddWithValue("_ResponseID", 0);
                                        Cmd.Parameters.AddWithValue("_ResponseText", _objpay.responsetext);
                                        Cmd.Parameters.AddWithValue("_AuthCode", 0);
                                        Cmd.Parameters.AddWithValue("_TransactonID", _objpay.transactionid);
                                        Cmd.Parameters.AddWithValue("_Type", "CARD");
                                        Cmd.Parameters.AddWithValue("_ResponseCode", _objpay.response_code);
                                        Cmd.Parameters.AddWithValue("_CvvResponse", _objpay.cvvresponse);
                                        Cmd.Parameters.AddWithValue("_AvsResponse", _objpay.avsresponse);
                                        Cmd.Parameters.AddWithValue("Transaction_type", "REFUND");
                                        Cmd.ExecuteNonQuery();
                                        _objout.Status = "Failed";
                                        _objout.ErrorMsg = "Failed";
                                        return _objout;
                                    }
                                    Cmd = new MySqlCommand("SP_App_SaveTransctionDetails", _objPara);
                                    Cmd.CommandType = CommandType.StoredProcedure;
                                    Cmd.Parameters.AddWithValue("_action", 1);
                                    Cmd.Parameters.AddWithValue("_OrderNo", _objIn.OrderNo);
                                    Cmd.Parameters.AddWithValue("_ResponseID", 0);
                                    Cmd.Parameters.AddWithValue("_ResponseText", _objpay.responsetext);
                                    Cmd.Parameters.AddWithValue("_AuthCode", 0);
                                    Cmd.Parameters.AddWithValue("_TransactonID", _objpay.transactionid);
                                    Cmd.Parameters.AddWithValue("_Type", "CARD");
                                    Cmd.Parameters.AddWithValue("_ResponseCode", _objpay.response_code);
                                    Cmd.Parameters.AddWithValue("_CvvResponse", _objpay.cvvresponse);
                                    Cmd.Parameters.AddWithValue("_AvsResponse", _objpay.avsresponse);
                                    Cmd.Parameters.AddWithValue("Transaction_type", "REFUND");
                                    Cmd.ExecuteNonQuery();
                                    // Committing right after the successful refund record keeps it
                                    // even if a later step throws and rolls back. A new
                                    // transaction is then started for the remaining work.
                                    myTrans.Commit();
                                    myTrans = _objPara.BeginTransaction();
                                }
                                else
                                {
                                    // In the TEST environment the other gateway is skipped
                                    // entirely: no cancel call is made and the rejection continues
                                    // as if the refund had passed.
                                    if (_objIn.envoirmentType != Enums.EnumEnviromentType.TEST.ToString())

                                    {
                                        EPX_Cancel_Transaction_Response _CancelTransaction = new EPX_Cancel_Transaction_Response();
                                        _CancelTransaction = _objCust.EPX_Cancel_Transaction(_objIn.OrderNo,(Convert.ToString(_objds.Tables[0].Rows[0]["Total_Payment_Amount"])), Convert.ToString(StoreIDs), null);
                                        if (_CancelTransaction.status == "Success")
                                        {
                                            // An AUTH_RESP of "00" is saved and the flow
                                            // continues. Any other code is saved too, and the
                                            // method then returns Failed before the order status
                                            // is changed.
                                            if (_CancelTransaction.CancelTransaction.AUTH_RESP == "00")
                                            {
                                                _objCust.EPX_Save_Cancel_Transaction(_CancelTransaction.CancelTransaction);
                                            }
                                            else
                                            {
                                                _objCust.EPX_Save_Cancel_Transaction(_CancelTransaction.CancelTransaction);
                                                _objout.Status = "Failed";
                                                _objout.ErrorMsg = "Something Went Wrong !!";
                                                return _objout;
                                            }
                                        }
                                        else
                                        {
                                            _objout.Status = "Failed";
                                            _objout.ErrorMsg = "Something Went Wrong !!";
                                            return _objout;
                                        }
                                    }
                                }
                            }
                            else {
                                _objout.Status = "Failed";
                                _objout.ErrorMsg = "Something Went Wrong !!";
                                return _objout;
                            }
                        }
                        // Every item row is restocked with its quantity and UPC. The order number
                        // and delivery boy slots are sent as 0.
                        foreach (DataRow _dr in _objds.Tables[1].Rows)
                        {
          
                                Cmd = new MySqlCommand("SP_App_CustomerCancelledOrder", _objPara);
                                Cmd.CommandType = CommandType.StoredProcedure;
                                Cmd.Parameters.AddWithValue("@_action", 2);
                                Cmd.Parameters.AddWithValue("@processstatus", "Cancelled");
                                Cmd.Parameters.AddWithValue("@orderno", 0);
                                Cmd.Parameters.AddWithValue("@storeid", Convert.ToString(StoreIDs));
                                Cmd.Parameters.AddWithValue("@itemqty", _dr["Qty"]);
                                Cmd.Parameters.AddWithValue("@upccode", _dr["UpcCode"]);
                                Cmd.Parameters.AddWithValue("@delboyid", 0);
                                Cmd.ExecuteNonQuery();
                        }
                        _objret.Status = "Success";
                        _objret.ErrorMessage = "OK";
                        string _to1 = string.Empty;
                        string _cardtype = string.Empty;
                        // The status change to "Not Accept" is keyed by order number and the
                        // resolved store ID, inside the same transaction as the restocking.
                        Cmd = new MySqlCommand("SP_Store_Change_Status", _objPara);
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.AddWithValue("@_action", 2);
                        Cmd.Parameters.AddWithValue("@_storeid", StoreIDs);
                        Cmd.Parameters.AddWithValue("@_processstatus", "Not Accept");
                        Cmd.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                        Cmd.Parameters.AddWithValue("@_currentdate", string.Empty);
                        Cmd.ExecuteNonQuery();
                        // The history row carries the reject reason supplied by the caller, so the
                        // panel log shows why the store declined.
                        Cmd = new MySqlCommand("SP_App_Add_Order_History_Details", _objPara);
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.AddWithValue("@_action", 1);
                        Cmd.Parameters.AddWithValue("@_orderNo", _objIn.OrderNo);
                        Cmd.Parameters.AddWithValue("@_dlboyID", 0);
                        Cmd.Parameters.AddWithValue("@_rejectedReason", _objIn.ReasonForReject);
                        Cmd.Parameters.AddWithValue("@_processStatus", "Not Accept");
                        Cmd.Parameters.AddWithValue("@_storeID", StoreIDs);
                        Cmd.Parameters.AddWithValue("@_Descripation", "Order Has Been Rejected By Store");
                        Cmd.ExecuteNonQuery();
                        // Action 3 returns the customer's device token and type for the rejection
                        // push.
                        Cmd = new MySqlCommand("SP_Store_Change_Status", _objPara);
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.AddWithValue("@_action", 3);
                        Cmd.Parameters.AddWithValue("@_storeid", 0);
                        Cmd.Parameters.AddWithValue("@_processstatus", string.Empty);
                        Cmd.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                        Cmd.Parameters.AddWithValue("@_currentdate", string.Empty);
                        da = new MySqlDataAdapter(Cmd);
                        _objds = new DataSet();
                        da.Fill(_objds);
                        if (_objds.Tables[0].Rows.Count > 0)
                        {
                            _to1 = Convert.ToString(_objds.Tables[0].Rows[0]["Device_Token"]);
                            _cardtype = Convert.ToString(_objds.Tables[0].Rows[0]["DeviceType"]);
                        }
                        else
                        {
                            _objout.Status = "Failed";
                            _objout.ErrorMsg = "There Is No Order..";
                        }
                        if (_cardtype == "ANDROID")
                        {
                            _objmsg.OrderNo = _objIn.OrderNo.ToString();
                            // The amount is the raw Total_Payment_Amount text after a literal "$".
                            // For example, 25.5 appears as "Of Amount $25.5" with no currency
                            // formatting.
                            _objmsg.Message = "Your Order #" + _objIn.OrderNo + " Of Amount $" + textmsg + " Has Been Rejected By Store.Click Here To Know More.";
                            _objmsg.Title = "Order Rejection.";
                            _objmsg.ReasonForReject = _objIn.ReasonForReject;
                            _objmsg.TokenID = Convert.ToString(_to1);
                            string status = CommonMethods.SendNotification(_objmsg);
                        }
                        else
                        {
                            _objmsg.OrderNo = _objIn.OrderNo.ToString();
                            _objmsg.Message = "Your Order #" + _objIn.OrderNo + " Of Amount $" + textmsg + " Has Been Rejected By Store.Click Here To Know More.";
                            _objmsg.Title = "Your Order #" + _objIn.OrderNo + " Of Amount $" + textmsg + " Has Been Rejected By Store.Click Here To Know More.";
                            _objmsg.ReasonForReject = _objIn.ReasonForReject;
                            _objmsg.TokenID = Convert.ToString(_to1);
                            _objmsg.Type = "ORDER DETAILS";
                            CommonMethods.IosSendNotification(_objmsg);
                        }
                        // The cancellation email is sent before the transaction commits, so it
                        // goes out even if the commit later fails.
                        _objCust.SendMail_CancelledOrderToCustomer(_objIn.OrderNo, Convert.ToString(StoreIDs), "Order Cancelled from Store Panel");
                    }
                    _objout.Status = "Success";
                    _objout.ErrorMsg = "Order Rejected Successfully !!";
                }
                // This is a string comparison, so only an empty value or exactly "0" skips the
                // delete; a value such as "0.00" still runs it. The delete also runs for orders
                // that were already Cancelled.
                if (giftcardredeemamt != string.Empty && giftcardredeemamt != null && giftcardredeemamt != "0")
                {
                    string DeleteString1 = "delete from  gift_card_redeem_details  where OrderNo=@orderno ";
                    Cmd = new MySqlCommand(DeleteString1, _objPara);
                    Cmd.Parameters.AddWithValue("@orderno", _objIn.OrderNo);
                    int result = Cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The flag stops finally from committing after the rollback, since a transaction
                // can end only once.
                myTrans.Rollback();
                rolledBack = true;
                _objout.Status = "Failed";
                _objout.ErrorMsg = "Something went wrong !!";
                return _objout;
            }
            finally
            {
                // Reaching finally without an exception commits, which covers the normal path and
                // every early Failed return from the gateway steps.
                if (!rolledBack)
                    myTrans.Commit();
                _objPara.Close();
            }
            // The courier cancel runs only after a successful commit and when a courier order id
            // was captured. Its response is stored but does not change the result.
            if (_objout.Status == "Success" && orderdeleverytype == "DOOR DASH DELIVERY" && !string.IsNullOrEmpty(_objreq.orderno))
            {
                _objres = bL_DoorDash.CancelDelivery(_objreq);
            }
            return _objout;
        }



        /// <summary>
        /// Reads the dashboard totals for the session store from the first row of
        /// CountStoreDashBoard. Any error, including an empty result whose Rows[0] throws, is
        /// logged and returned as status "Error" instead of being thrown.
        /// </summary>
        public StoretotalCount CountCustomer()
        {
            StoretotalCount _objout = new StoretotalCount();
            try
            {
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@SID", StoreID));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("CountStoreDashBoard", _objListParam.ToArray());
                _objout.CountCustomer = Convert.ToString(_ds.Tables[0].Rows[0]["countCustomer"]);
                _objout.CountCategory = Convert.ToString(_ds.Tables[0].Rows[0]["countCatagory"]);
                _objout.CountBrand = Convert.ToString(_ds.Tables[0].Rows[0]["countBrand"]);
                _objout.CountItems = Convert.ToString(_ds.Tables[0].Rows[0]["countItems"]);
                return _objout;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->CountCustomer", "CountCustomer()", ex.Message, "0", "", "Store Admin Panel");
                _objout.status = "Error";
                _objout.errormsg = "Something went wrong, Please try again !!";
                return _objout;
            }
        }

        /// <summary>
        /// Reports delivered orders for the session store between two dates through
        /// SP_Panel_Report, with the procedure action passed in by the caller. Rows are added to
        /// the shared _objOrderList with a net item total that includes gift card redemptions.
        /// Empty results give status "Failed" with an empty list. Exceptions are logged and
        /// rethrown.
        /// </summary>
        public ResponsestoreDshbordDetail<_AdminOrder> getCustomerDeliveredOrderDetails(DateTime _fromdate, DateTime _todate, string _action)
        {
            ResponsestoreDshbordDetail<_AdminOrder> _objout = new ResponsestoreDshbordDetail<_AdminOrder>();
            try
            {
                long StoreID = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", _action));                
                _objListParam.Add(new MySqlParameter("@_processstatus", "Delivered"));
                // In a .NET custom format ":" is the culture's time separator, not a literal
                // colon, so the separator between year, month and day follows the current culture.
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy:MM:dd}", _fromdate)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy:MM:dd}", _todate)));
                _objListParam.Add(new MySqlParameter("@_storeID", StoreID));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Panel_Report", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objOrder.OrderNo = Convert.ToString(_dr["Orderno"]);
                        _objOrder.OrderStatus = Convert.ToString(_dr["OrderStatus"]);
                        _objOrder.DeliveryMethod = Convert.ToString(_dr["DeliveryMethod"]);
                        _objOrder.FirstName = Convert.ToString(_dr["fname"]);
                        _objOrder.UnitPrice = string.Format("{0:C}", _dr["Unitprice"]);
                        _objOrder.TaxAmount = string.Format("{0:C}", _dr["Taxamt"]);
                        _objOrder.Discount = string.Format("{0:C}", _dr["Discount"]);
                        _objOrder.ItemTotalAmount = string.Format("{0:C}", _dr["totalAmt"]);
                        // The order date is passed through as the column's ToString output, so its
                        // format depends on the server culture.
                        _objOrder.OrderDate =Convert.ToString( _dr["Order_Date"]);

                        _objOrder.DeliveryBoyID = Convert.ToString(_dr["DelivaryboyID"]);
                        _objOrder.DeliveryBoyName = Convert.ToString(_dr["delname"]);
                        _objOrder.DeliveryThroughType = Convert.ToString(_dr["Delivery_Through_Type"]);
                        _objOrder.DoorDashStatus = Convert.ToString(_dr["Dash_Order_Status"]);
                        _objOrder.DoorDashDeliveryBoyStatus = Convert.ToString(_dr["DhasherBoy_Status"]);



                        //change against updated total in place of subtotal while scheduling
                        double netitemamount = Convert.ToDouble(_dr["totalAmt"]) + Convert.ToDouble(_dr["Total_GiftCard_Reddem_value"]);
                        // As in getCustomerOrderDetails, the item total is totalAmt plus the gift
                        // card value. For example, 40.00 plus 10.00 is shown as "$50.00".
                        _objOrder.ItemTotalAmount = string.Format("{0:C}", netitemamount);

                        // Only the final courier states are mapped here, since this report lists
                        // delivered orders; other codes pass through unchanged.
                        if (_objOrder.DoorDashStatus == "delivered")
                        {
                            _objOrder.DoorDashStatus = "Delivered";
                        }
                        if (_objOrder.DoorDashDeliveryBoyStatus == "dropped_off")
                        {
                            _objOrder.DoorDashDeliveryBoyStatus = "Dropped Off";
                        }
                        _objOrderList.Add(_objOrder);
                        _objOrder = new _AdminOrder();

                        // The result fields are reassigned on every row. After the loop they hold
                        // the full shared list and Success.
                        _objout._objList = _objOrderList;
                        _objout.status = "Success";
                        _objout.errorMessage = "ok";
                    }
                }
                else
                {
                    // The empty case reports "Failed" with the message "ok" and an empty list.
                    _objout.status = "Failed";
                    _objout.errorMessage = "ok";
                    _objout._objList = new List<_AdminOrder>();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objout;
        }
        /// <summary>
        /// Returns driver positions for one order from SP_Store_GetDelstocustLoc. When the first
        /// table has rows, each driver is paired with the customer's coordinates as destination.
        /// Otherwise the first row of the second table is used with the store's coordinates as
        /// destination. The _storeID argument is not sent to the procedure. Status is Success even
        /// when neither table has rows, leaving DelBoyLocList unset.
        /// </summary>
        public DeliveryBoyLocationList GetDeliveryBoyLocationDetails(long _storeID, string id)
        {
            DeliveryBoyLocationList _objout = new DeliveryBoyLocationList();
            List<DeliveryBoyLocationbound> _objbound = new List<DeliveryBoyLocationbound>();
            List<DeliveryBoyLocation> _objget = new List<DeliveryBoyLocation>();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_ordernumber", id));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_GetDelstocustLoc", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        DeliveryBoyLocation _objloc = new DeliveryBoyLocation();
                        // Title and description both hold the driver's first and last name joined
                        // by a space.
                        _objloc.title = Convert.ToString(_dr["FirstName"]) + " " + Convert.ToString(_dr["LastName"]);
                        _objloc.lat = Convert.ToString(_dr["Latitude"]);
                        // The longitude column is read under the spelling "Longititude" that the
                        // procedure returns.
                        _objloc.lng = Convert.ToString(_dr["Longititude"]);
                        _objloc.description = Convert.ToString(_dr["FirstName"]) + " " + Convert.ToString(_dr["LastName"]);
                        _objloc.delid = Convert.ToString(_dr["DeliveryBoyID"]);
                        _objloc.DestiLat = Convert.ToString(_dr["custlat"]);
                        _objloc.DestiLong = Convert.ToString(_dr["custlong"]);
                        _objget.Add(_objloc);
                    }
                    _objout.DelBoyLocList = _objget;
                }
                else if (_ds.Tables[1].Rows.Count > 0)
                {
                    DeliveryBoyLocation _objloc = new DeliveryBoyLocation();
                    _objloc.title = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]) + " " + Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                    _objloc.lat = Convert.ToString(_ds.Tables[1].Rows[0]["Latitude"]);
                    _objloc.lng = Convert.ToString(_ds.Tables[1].Rows[0]["Longititude"]);
                    _objloc.description = Convert.ToString(_ds.Tables[1].Rows[0]["FirstName"]) + " " + Convert.ToString(_ds.Tables[1].Rows[0]["LastName"]);
                    _objloc.delid = Convert.ToString(_ds.Tables[1].Rows[0]["DeliveryBoyID"]);
                    _objloc.DestiLat = Convert.ToString(_ds.Tables[1].Rows[0]["stolat"]);
                    _objloc.DestiLong = Convert.ToString(_ds.Tables[1].Rows[0]["stolong"]);
                    _objget.Add(_objloc);
                    _objout.DelBoyLocList = _objget;
                }
                _objout.status = "Success";
                _objout.errorMessage = "get detail successfully!";

            }
            catch (Exception ex)
            {
                // Failures, including a missing second table, are logged and returned as Failed
                // rather than thrown.
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreDetailsProfile", "GetStoreDetailsProfile()", ex.Message, "0", "", "Store Admin Panel");
                _objout.status = "Failed";
                _objout.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objout;
        }
        /// <summary>
        /// Returns courier driver details for the given order number through
        /// GetDasherDetailsByOrderNo, one DasherDetail per row. The result overwrites the shared
        /// _ds field. No rows give Failed with an empty list, and there is no catch, so query
        /// errors reach the caller.
        /// </summary>
        public ResponsestoreDshbordDetail<DasherDetail> GetDsherInfo(DasherDetail _objInput)
        {
            ResponsestoreDshbordDetail<DasherDetail> _objout = new ResponsestoreDshbordDetail<DasherDetail>();
            DasherDetail _objdasher = new DasherDetail();
            List<DasherDetail> _list = new List<DasherDetail>();
            _ds = GetDasherDetailsByOrderNo(_objInput.OrderNo);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objdasher = new DasherDetail();
                    _objdasher.OrderNo = Convert.ToString(_dr["OrderNo"]);
                    _objdasher.first_name = Convert.ToString(_dr["first_name"]);
                    _objdasher.dasher_phone_number_for_customer = Convert.ToString(_dr["dasher_phone_number_for_customer"]);
                    _objdasher.last_name = Convert.ToString(_dr["last_name"]);
                    _objdasher.lat = Convert.ToString(_dr["lat"]);
                    _objdasher.lng = Convert.ToString(_dr["lng"]);
                    _objdasher.vehicle_color = Convert.ToString(_dr["vehicle_color"]);
                    _objdasher.vehicle_license_plate_number = Convert.ToString(_dr["vehicle_license_plate_number"]);
                    _objdasher.vehicle_model = Convert.ToString(_dr["vehicle_model"]);
                    _objdasher.profile_image_url = Convert.ToString(_dr["profile_image_url"]);
                    _list.Add(_objdasher);
                }
                _objout.status = "Success";
                _objout.errorMessage = "Records Found SuccessFully !!";
                _objout._objList = _list;
            }
            else
            {
                _objout.status = "Failed";
                _objout.errorMessage = "Records Not Found.";
                _objout._objList = new List<DasherDetail>();
            }
            return _objout;
        }
        /// <summary>
        /// Sends a store-admin email about an order through DbCustomerCard.SendEmailByStoreAdmin
        /// for the session store. The recipient depends on the environment key in the settings
        /// table's first row: "LIVE" switches to the second address, and every other value, or no
        /// row, keeps the default. A return value of 1 means success. A transaction is opened and
        /// committed around the settings read, which does no writes.
        /// </summary>
        public ReturnConformation SendMailByStoreAdmin(string orderno, string description)
        {

            string Query = CommonMethods._ConStr;
            MySqlConnection _objPara;
            MySqlDataAdapter da;
            MySqlCommand Cmd;
            DataSet _objds;
            long StoreIDs = 0;
            ReturnOrderDetails _objret = new ReturnOrderDetails();
            DbCustomerCard _objCust = new DbCustomerCard();
            paymentcard _objPaycard = new paymentcard();
            SaveOrder _objSave = new SaveOrder();
            paymentcard _objpay = new paymentcard();
            System.IO.StreamWriter file = null;
            ReturnConformation _objout = new ReturnConformation();
            MsgDetail _objmsg = new MsgDetail();
            MySqlHelper _objDAL = new MySqlHelper();
            Allarel.BL.Doordash.ResponseDoorDashDeliveryCancel _objres = new BL.Doordash.ResponseDoorDashDeliveryCancel();
            Allarel.BL.Doordash.RequestDoorDashDeliveryCancel _objreq = new BL.Doordash.RequestDoorDashDeliveryCancel();
            Allarel.BL.Doordash.BL_DoorDashDetails bL_DoorDash = new BL.Doordash.BL_DoorDashDetails();
            string pmttype = string.Empty;
            string orderdeleverytype = string.Empty;
            string giftcardredeemamt = string.Empty;

            _objPara = new MySqlConnection(Query);
            _objPara.Open();
            MySqlTransaction myTrans;
            myTrans = null;
            myTrans = _objPara.BeginTransaction();
            bool rolledBack = false;
            string _to = string.Empty;
            long StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            int row = 0;
            try
            {
                string toemailid = string.Empty;
                // Default recipient, used unless the environment key reads exactly "LIVE".
                string webtoemailid = "notify@mailer.example";
                string queryy = "SELECT * FROM tbl_app_master_setting;";
                // This local DataTable hides the class's _ds field and is filled through this
                // method's own connection.
                DataTable _ds = new DataTable();
                Cmd = new MySqlCommand(queryy, _objPara);
                da = new MySqlDataAdapter(Cmd);
                da.Fill(_ds);
                if (_ds.Rows.Count > 0)
                {
                    toemailid = Convert.ToString(_ds.Rows[0]["EnvoirmentKeyValue"]);
                }
                if (toemailid == "LIVE")
                    webtoemailid = "owner@mailer.example";
                // Only a return value of exactly 1 counts as sent; any other value gives the
                // Failed message asking the user to try again.
                row = _objCust.SendEmailByStoreAdmin(orderno, Convert.ToString(StoreID), description, webtoemailid);
                if (row == 1)
                {
                    _objout.Status = "Success";
                    _objout.ErrorMsg = "Email Sent";
                }
                else
                {
                    _objout.Status = "Failed";
                    _objout.ErrorMsg = "Error Occured While Sending Email !! Try Again !!";
                }
            }
            catch (Exception ex)
            {
                // On an exception the unused transaction is rolled back and the flag stops finally
                // from committing it.
                myTrans.Rollback();
                rolledBack = true;
                _objout.Status = "Failed";
                _objout.ErrorMsg = "Something went wrong !!";
                return _objout;
            }
            finally
            {
                if (!rolledBack)
                    myTrans.Commit();
                _objPara.Close();
            }
            return _objout;
        }
    }
}
