using MySql.Data.MySqlClient;
using System;
using Allarel.Models.DAL;
using System.Web;
using System.Data;
using System.Collections.Generic;
using Allarel.BL.Doordash;

namespace Allarel.Models
{
    public class MrchCustOrderDetails
    {
        /// <summary>
        /// Shared MySqlHelper used by most methods for stored-procedure calls.
        /// MrchOrderConfimation, MrchOrderReject and SaveOrderDetailsForHistory create their own
        /// MySqlHelper instead, and the QueryHelpers region opens raw connections, so not every
        /// database call goes through this instance.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Scratch DataSet that most methods reassign before they read it. Some methods call others
        /// that also reassign it: MrchTaxCodeSettingList calls MrchGetCategoryList, and
        /// MrchInsertTaxCodeSetting calls GetDetails. So any value a method needs from _ds has to
        /// be read before the next such call.
        /// </summary>
        DataSet _ds;
        /// <summary>
        /// Parameter list rebuilt with a fresh List before every procedure call, then flattened
        /// with ToArray for the helper. Because it is an instance field and not a local, two calls
        /// running at the same time on one instance would replace each other's list between the Add
        /// calls and the query.
        /// </summary>
        private List<MySqlParameter> _objListParam;

        /// <summary>
        /// Returns one page of today's orders for a store, split by status. Rows whose
        /// ProcessStatus is exactly "Pending" go to NewOrderList and every other row goes to
        /// OnGoingOrderList. For each row it also runs these lookups: customer contact (action 7),
        /// the delivery person when an id is stored, and line items (action 2), with one more call
        /// per virtual item. Any exception is logged, and Failed is returned with both lists set to
        /// empty lists.
        /// </summary>
        public RetrunOnGoingMerchantOrderHistory GetNewOnGoingOrderList(MrchRequestOrder _objInput)
        {
            RetrunOnGoingMerchantOrderHistory objRetun = new RetrunOnGoingMerchantOrderHistory();
            MrchReturnCustomerOrderDetail _objCustDetails = new MrchReturnCustomerOrderDetail();
            MrchReturnCustomerOrderDelivaryBoyDetail _objDeliveryBoyDetail = new MrchReturnCustomerOrderDelivaryBoyDetail();
            List<MrchReturnCustomerOrderDetail> newlist = new List<MrchReturnCustomerOrderDetail>();
            List<MrchReturnCustomerOrderDetail> ongoinglist = new List<MrchReturnCustomerOrderDetail>();
            MrchReturnCustomerOrderItemDetails _objOrderItem = new MrchReturnCustomerOrderItemDetails();
            List<MrchReturnCustomerOrderItemDetails> lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();
            MrchReturnCustomerOrderCustomerDetails _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
            string _totalRecords = string.Empty;
            try
            {
                // pageNO is a page index turned into a row offset of ten per page. Page "0" starts
                // at offset 0, "1" at 10 and "2" at 20. A value Convert.ToInt32 cannot parse
                // throws before any query runs and ends in the catch block.
                int Page1 = Convert.ToInt32(_objInput.pageNO);
                int offsetValue = Page1 * 10;


                _objListParam = new List<MySqlParameter>();

                // Only the exact string "1" selects procedure action 1. Any other value, including
                // null or "0", selects action 3. The procedure decides which orders each action
                // returns.
                if (_objInput.IsNewOrderDetails == "1")
                {
                    _objListParam.Add(new MySqlParameter("@_action", 1));
                }
                else
                {
                    _objListParam.Add(new MySqlParameter("@_action", 3));
                }
                // This constructor only sets the parameter's type and leaves its value unassigned,
                // so no specific order number is passed for this list query.
                _objListParam.Add(new MySqlParameter("@_orderno", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                // Both date bounds are the server's current date formatted as yyyy-MM-dd, so the
                // window is a single calendar day that moves with the server clock, not with the
                // store's local time.
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd}", System.DateTime.Now.Date)));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd}", System.DateTime.Now.Date)));
                _objListParam.Add(new MySqlParameter("@_offsetvalue", offsetValue));

                _ds = new DataSet();
                // The result set is expected to carry at least two tables: table 0 holds the order
                // rows for this page, and table 1 holds a _totalCount row for paging.
                _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_NewOnGoing_Order_Details", _objListParam.ToArray());


                // The total count is taken from table 1 here, before the loop below reassigns _ds
                // for its follow-up queries. Reading it after the loop would read a different
                // DataSet.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _totalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                }

                // An empty page returns Failed with "Record not found" and leaves totalRecords
                // unset, even when table 1 reported a nonzero total.
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    newlist = new List<MrchReturnCustomerOrderDetail>();
                    // The foreach has already captured the Rows collection of this first DataSet.
                    // Reassigning _ds inside the loop for the delivery-person and item queries
                    // therefore does not change which rows are iterated.
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objCustDetails = new MrchReturnCustomerOrderDetail();
                        _objCustDetails.OrderID = Convert.ToString(item["OrderID"]);
                        _objCustDetails.OrderNumber = Convert.ToString(item["OrderNo"]);
                        // Order_Date must be convertible to DateTime. A DBNull here makes
                        // Convert.ToDateTime throw InvalidCastException, and the whole page ends
                        // in the catch block instead of skipping just this order.
                        _objCustDetails.OrderDate = string.Format("{0:MM/dd/yyyy hh:mm:ss}",Convert.ToDateTime( item["Order_Date"]));
                        _objCustDetails.CustomerID = Convert.ToString(item["CustomerID"]);
                        _objCustDetails.StoreID = Convert.ToString(item["StoreID"]);
                        _objCustDetails.ProcessStatus = Convert.ToString(item["ProcessStatus"]);
                        _objCustDetails.OrderCurrentStatus = _objCustDetails.ProcessStatus;
                        // {0:C} formats with the current thread culture's currency symbol and
                        // decimal places; under en-US, 12.5 becomes "$12.50". A DBNull column
                        // formats as an empty string, because DBNull's ToString returns empty.
                        _objCustDetails.TotalUnitPrice = string.Format("{0:C}", item["Total_Unit_Price"]);
                        _objCustDetails.TotalTaxAmount = string.Format("{0:C}", item["Total_Tax_Amount"]);
                        _objCustDetails.TotalDepositAmount = string.Format("{0:C}", item["Total_Deposit_Amount"]);
                        _objCustDetails.TotalDeliveryCharge = string.Format("{0:C}", item["Total_Delivery_Charge"]);
                        _objCustDetails.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount_Amount"]);
                        _objCustDetails.TotalPaymentAmount = string.Format("{0:C}", item["Total_Payment_Amount"]);
                        _objCustDetails.TotalCouponDiscount = string.Format("{0:C}", item["Total_Coupon_Discount"]);
                        _objCustDetails.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount"]);
                        _objCustDetails.ShippingFirstName = Convert.ToString(item["Shipping_First_name"]);
                        _objCustDetails.ShippingLastName = Convert.ToString(item["Shipping_Last_name"]);
                        _objCustDetails.ShippingAddress1 = Convert.ToString(item["Shipping_Address1"]);
                        _objCustDetails.ShippingAddress2 = Convert.ToString(item["Shipping_Address2"]);
                        _objCustDetails.ShippingCity = Convert.ToString(item["Shipping_City"]);
                        _objCustDetails.Shipping_State = Convert.ToString(item["Shipping_State"]);
                        _objCustDetails.ShippingZipCode = Convert.ToString(item["Shipping_Zip"]);
                        _objCustDetails.email_address = Convert.ToString(item["email_address"]);
                        _objCustDetails.phone_number = Convert.ToString(item["phone_number"]);
                        _objCustDetails.TotalAmount = string.Format("{0:C}", item["TotalAmount"]);
                        _objCustDetails.Latitude = Convert.ToString(item["Latitude"]);
                        _objCustDetails.Longitude = Convert.ToString(item["Longitude"]);
                        _objCustDetails.ShippingAddID = Convert.ToString(item["ShippingAddID"]);
                        // Convert.ToString maps a DBNull id to an empty string. The
                        // delivery-person lookup further down uses that empty value to skip orders
                        // with no one assigned.
                        _objCustDetails.DelivaryboyID = Convert.ToString(item["DelivaryboyID"]);
                        _objCustDetails.OrderDeliveredDateTime = Convert.ToString(item["OrderDeliveredDateTime"]);
                        _objCustDetails.Order_Delivary_Type = Convert.ToString(item["Order_Delivary_Type"]);
                        _objCustDetails.IsPayment_Completed = Convert.ToString(item["IsPayment_Completed"]);
                        _objCustDetails.PaymentType = Convert.ToString(item["Payment_Type"]);
                        _objCustDetails.DeliveryBoyTipAmount = string.Format("{0:C}", item["Order_Tip_Amount"]);
                        _objCustDetails.DeliveryMethod = _objCustDetails.Order_Delivary_Type;
                        // DeliveryTime is taken from Self_Pickup_Time as raw text, without date
                        // reformatting.
                        _objCustDetails.DeliveryTime = Convert.ToString(item["Self_Pickup_Time"]);
                        _objCustDetails.DeliveryDate = Convert.ToString(item["OrderDeliveredDateTime"]);

                        // A stored delivery time is rewritten as month/day/year with 12-hour time
                        // and an AM/PM marker. An empty value, which is how DBNull arrives after
                        // Convert.ToString, is left empty and not parsed.
                        if (_objCustDetails.OrderDeliveredDateTime != null && _objCustDetails.OrderDeliveredDateTime != string.Empty)
                        {
                            _objCustDetails.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objCustDetails.OrderDeliveredDateTime));
                        }

                        // OrderStatusDate and DeliveryDate both take the reformatted delivery
                        // time. This replaces the raw text DeliveryDate received a few lines
                        // earlier, so both fields share one display format.
                        _objCustDetails.OrderStatusDate = _objCustDetails.OrderDeliveredDateTime;
                        _objCustDetails.DeliveryDate = _objCustDetails.OrderDeliveredDateTime;

                        _objCustDetails.DoorDash_Order_Status = Convert.ToString(item["Dash_Order_Status"]);
                        _objCustDetails.dasher_Status = Convert.ToString(item["DhasherBoy_Status"]);
                        _objCustDetails.Delivery_Through_Type = Convert.ToString(item["Delivery_Through_Type"]);
                        _objCustDetails.Delivery_Through_Type_ID = Convert.ToString(item["Delivery_Through_Type_ID"]);

                        _objCustDetails.DoorDash_Orderid = Convert.ToString(item["DoorDash_Orderid"]);
                        _objCustDetails.Dasher_Driver_Url = Convert.ToString(item["DoorDash_Order_URL"]);

                        _objCustDetails.offerTotalAmount = Convert.ToString(item["OfferAmountTotal"]);
                        _objCustDetails.Dropoff_Instructions = Convert.ToString(item["Dropoff_Instructions"]);
                        _objCustDetails.Pickup_Instructions = Convert.ToString(item["Pickup_Instructions"]);
                        _objCustDetails.Order_Detail_Type = Convert.ToString(item["Order_Detail_Type"]);
                        _objCustDetails.Total_GiftCard_Reddem_value = Convert.ToString(item["Total_GiftCard_Reddem_value"]);

                        // Action 7 of SP_MrchApp_Get_Customer_Order_Details returns the customer's
                        // contact row for this order. The order number, store and customer come
                        // from the row just mapped, not from the request.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objCustDetails.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objCustDetails.CustomerID));

                        // A separate DataSet variable is used here, but _ds is still reassigned by
                        // the later lookups in this iteration.
                        DataSet _dscust = new DataSet();
                        _dscust = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dscust.Tables[0].Rows.Count > 0)
                        {
                            // If several contact rows come back, each pass builds a new object, so
                            // only the last row ends up on the order.
                            foreach (DataRow item2 in _dscust.Tables[0].Rows)
                            {
                                _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
                                // Missing values end up as empty strings, because Convert.ToString
                                // maps DBNull to empty.
                                _objCustomerDetails.CustomerID = Convert.ToString(item2["CustomerID"] == null ? string.Empty : item2["CustomerID"]);
                                _objCustomerDetails.First_Name = Convert.ToString(item2["First_Name"] == null ? string.Empty : item2["First_Name"]);
                                _objCustomerDetails.Last_Name = Convert.ToString(item2["Last_Name"] == null ? string.Empty : item2["Last_Name"]);
                                _objCustomerDetails.Phone = Convert.ToString(item2["Phone"] == null ? string.Empty : item2["Phone"]);
                                _objCustomerDetails.Email = Convert.ToString(item2["Email"] == null ? string.Empty : item2["Email"]);
                            }
                            _objCustDetails._objCustomerDetails = _objCustomerDetails;
                        }


                        // The lookup runs only when the order has a non-empty delivery-person id.
                        // That id must parse as Int32. A non-numeric value throws FormatException,
                        // and the whole page ends in the catch block.
                        if (_objCustDetails.DelivaryboyID != "" && _objCustDetails.DelivaryboyID != null)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("@_deliveryBoyID", Convert.ToInt32(_objCustDetails.DelivaryboyID)));

                            _ds = new DataSet();
                            // This reassigns _ds, which is why the page total had to be read
                            // before the loop started.
                            _ds = objDAL.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());

                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                // Each row builds a new detail object, so when several rows come
                                // back only the last one is attached to the order.
                                foreach (DataRow _dr in _ds.Tables[0].Rows)
                                {
                                    _objDeliveryBoyDetail = new MrchReturnCustomerOrderDelivaryBoyDetail();
                                    _objDeliveryBoyDetail.FirstName = Convert.ToString(_dr["FirstName"]);
                                    _objDeliveryBoyDetail.LastName = Convert.ToString(_dr["LastName"]);
                                    _objDeliveryBoyDetail.Address = Convert.ToString(_dr["Address"]);
                                    _objDeliveryBoyDetail.State = Convert.ToString(_dr["State"]);
                                    _objDeliveryBoyDetail.City = Convert.ToString(_dr["City"]);
                                    _objDeliveryBoyDetail.Email = Convert.ToString(_dr["Email_address"]);
                                    _objDeliveryBoyDetail.PhoneNo = Convert.ToString(_dr["PhoneNo"]);
                                    // The id is copied from the order, not from the lookup result,
                                    // so it always matches the id that was queried.
                                    _objDeliveryBoyDetail.DeliveryBoyID = _objCustDetails.DelivaryboyID;

                                    _objDeliveryBoyDetail.TotalRating = Convert.ToString(_dr["Total_Rating"]);
                                    _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(_dr["No_Of_Rating"]);

                                    // Ratings are normalized only when Total_Rating has a value.
                                    // The total is rounded to a whole number with midpoints away
                                    // from zero, so 4.5 becomes "5" and 3.49 becomes "3". The
                                    // count is passed through Int32, so "12" stays "12", but a
                                    // fractional text count would throw.
                                    if (_objDeliveryBoyDetail.TotalRating != null && _objDeliveryBoyDetail.TotalRating != string.Empty)
                                    {

                                        _objDeliveryBoyDetail.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDeliveryBoyDetail.TotalRating), MidpointRounding.AwayFromZero));
                                        _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(Convert.ToInt32(_objDeliveryBoyDetail.NumberOfRating));

                                    }
                                }
                                _objCustDetails._objDelivaryBoyDetails = _objDeliveryBoyDetail;
                            }
                        }


                        // Only the exact text "Pending" counts as new. Any other status, including
                        // other capitalizations, goes to the ongoing list. Both branches load the
                        // line items in the same way.
                        if (_objCustDetails.ProcessStatus == "Pending")
                        {
                            _objListParam = new List<MySqlParameter>();
                            // Action 2 returns the order's line items. Each row is mapped field by
                            // field, with money columns currency-formatted like the order totals.
                            _objListParam.Add(new MySqlParameter("@_action", 2));
                            _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                            _objListParam.Add(new MySqlParameter("@_CustID", _objCustDetails.CustomerID));
                            _objListParam.Add(new MySqlParameter("@_orderno", _objCustDetails.OrderNumber));

                            _ds = new DataSet();
                            _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();

                                // The loop captured this items DataSet's Rows collection, so the
                                // virtual-item lookup below can reassign _ds without disturbing
                                // it.
                                foreach (DataRow itemDetail in _ds.Tables[0].Rows)
                                {
                                    _objOrderItem = new MrchReturnCustomerOrderItemDetails();
                                    _objOrderItem.Brand_Name = Convert.ToString(itemDetail["BrandName"]);
                                    _objOrderItem.Category_Name = Convert.ToString(itemDetail["Category_Name"]);
                                    _objOrderItem.CategoryID = Convert.ToString(itemDetail["CategoryID"]);
                                    _objOrderItem.BrandID = Convert.ToString(itemDetail["BrandID"]);
                                    _objOrderItem.ProductID = Convert.ToString(itemDetail["ProductID"]);
                                    _objOrderItem.UpcNumber = Convert.ToString(itemDetail["Upc_Code"]);
                                    _objOrderItem.TaxAmount = string.Format("{0:C}", itemDetail["Tax_Amount"]);
                                    _objOrderItem.Discount = string.Format("{0:C}", itemDetail["Discount"]);
                                    _objOrderItem.Deposit = string.Format("{0:C}", itemDetail["Deposit_Amount"]);
                                    _objOrderItem.SalesPrice = string.Format("{0:C}", itemDetail["UnitPrice"]);
                                    _objOrderItem.Qty = Convert.ToString(itemDetail["Qty"]);
                                    _objOrderItem.IsVirtual = Convert.ToString(itemDetail["IsVirtual"]);
                                    _objOrderItem.ProductName = Convert.ToString(itemDetail["Product_Name"]);
                                    _objOrderItem.ItemSize = Convert.ToString(itemDetail["size"]);
                                    // For items whose IsVirtual is "1", SP_App_GetVirtualItems
                                    // action 2 is queried by store and UPC with size "0". If it
                                    // returns a row, its VirtualProductName replaces Product_Name.
                                    // If not, the stored product name stays.
                                    if (_objOrderItem.IsVirtual == "1")
                                    {
                                        _objListParam = new List<MySqlParameter>();
                                        _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                                        _objListParam.Add(new MySqlParameter("@_size", "0"));
                                        _objListParam.Add(new MySqlParameter("@_itemCode", _objOrderItem.UpcNumber));
                                        _objListParam.Add(new MySqlParameter("@_action", 2));

                                        _ds = new DataSet();
                                        _ds = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                        if (_ds.Tables[0].Rows.Count > 0)
                                        {
                                            _objOrderItem.ProductName = Convert.ToString(_ds.Tables[0].Rows[0]["VirtualProductName"]);
                                        }
                                    }
                                    lstOfOrderItem.Add(_objOrderItem);
                                }
                                // The items list is attached only when action 2 returned rows. An
                                // order with no item rows keeps the response type's default for
                                // _objItemDetail.
                                _objCustDetails._objItemDetail = lstOfOrderItem;
                                lstOfOrderItem = null;
                            }
                            // The order is added to the new list whether or not any line items
                            // were found.
                            newlist.Add(_objCustDetails);
                        }
                        else
                        {

                            // Same steps as the Pending branch: action 2 for items, plus one
                            // virtual-name lookup per virtual item. The only difference is that
                            // the order lands in OnGoingOrderList.
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("@_action", 2));
                            _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                            _objListParam.Add(new MySqlParameter("@_CustID", _objCustDetails.CustomerID));
                            _objListParam.Add(new MySqlParameter("@_orderno", _objCustDetails.OrderNumber));

                            _ds = new DataSet();
                            _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();

                                foreach (DataRow itemDetail in _ds.Tables[0].Rows)
                                {
                                    _objOrderItem = new MrchReturnCustomerOrderItemDetails();
                                    _objOrderItem.Brand_Name = Convert.ToString(itemDetail["BrandName"]);
                                    _objOrderItem.Category_Name = Convert.ToString(itemDetail["Category_Name"]);
                                    _objOrderItem.CategoryID = Convert.ToString(itemDetail["CategoryID"]);
                                    _objOrderItem.BrandID = Convert.ToString(itemDetail["BrandID"]);
                                    _objOrderItem.ProductID = Convert.ToString(itemDetail["ProductID"]);
                                    _objOrderItem.UpcNumber = Convert.ToString(itemDetail["Upc_Code"]);
                                    _objOrderItem.TaxAmount = string.Format("{0:C}", itemDetail["Tax_Amount"]);
                                    _objOrderItem.Discount = string.Format("{0:C}", itemDetail["Discount"]);
                                    _objOrderItem.Deposit = string.Format("{0:C}", itemDetail["Deposit_Amount"]);
                                    _objOrderItem.SalesPrice = string.Format("{0:C}", itemDetail["UnitPrice"]);
                                    _objOrderItem.Qty = Convert.ToString(itemDetail["Qty"]);
                                    _objOrderItem.IsVirtual = Convert.ToString(itemDetail["IsVirtual"]);
                                    _objOrderItem.ProductName = Convert.ToString(itemDetail["Product_Name"]);
                                    _objOrderItem.ItemSize = Convert.ToString(itemDetail["size"]);
                                    if (_objOrderItem.IsVirtual == "1")
                                    {
                                        _objListParam = new List<MySqlParameter>();
                                        _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                                        _objListParam.Add(new MySqlParameter("@_size", "0"));
                                        _objListParam.Add(new MySqlParameter("@_itemCode", _objOrderItem.UpcNumber));
                                        _objListParam.Add(new MySqlParameter("@_action", 2));

                                        _ds = new DataSet();
                                        _ds = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                        if (_ds.Tables[0].Rows.Count > 0)
                                        {
                                            _objOrderItem.ProductName = Convert.ToString(_ds.Tables[0].Rows[0]["VirtualProductName"]);
                                        }
                                    }
                                    lstOfOrderItem.Add(_objOrderItem);
                                }
                                _objCustDetails._objItemDetail = lstOfOrderItem;
                                lstOfOrderItem = null;
                            }
                            ongoinglist.Add(_objCustDetails);

                        }
                    }
                    // Both lists are assigned even if one is empty, so callers receive empty lists
                    // and not nulls on a successful page.
                    objRetun.NewOrderList = newlist;
                    objRetun.OnGoingOrderList = ongoinglist;
                    // subTotalRecords holds the count of whichever list is checked last with
                    // entries. When both lists have orders, the ongoing count is the one returned.
                    if (newlist.Count > 0)
                    {
                        if (objRetun.NewOrderList.Count > 0)
                            objRetun.subTotalRecords = objRetun.NewOrderList.Count.ToString();
                    }
                    if (ongoinglist.Count > 0)
                    {
                        if (objRetun.OnGoingOrderList.Count > 0)
                            objRetun.subTotalRecords = objRetun.OnGoingOrderList.Count.ToString();
                    }
                    // totalRecords is the whole-result count from table 1, while subTotalRecords
                    // counts only this page's orders.
                    objRetun.totalRecords = _totalRecords;
                    objRetun.status = "Success";
                    objRetun.errorMessage = "Get Order List Successfully";
                }
                else
                {
                    objRetun.status = "Failed";
                    objRetun.errorMessage = "Record not found";
                }
            }
            catch (Exception ex)
            {
                // The error log receives the StoreID of the last order object built. That is an
                // empty value if the failure came before the first row was mapped. Both lists are
                // replaced with empty lists so callers never see a partly filled page.
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("GetNewOnGoingOrderList ", "GetNewOnGoingOrderList()", ex.Message, _objCustDetails.StoreID, "", "Mrch Mobile Side");
                objRetun.status = "Failed";
                objRetun.errorMessage = "OK";
                objRetun.NewOrderList = new List<MrchReturnCustomerOrderDetail>();
                objRetun.OnGoingOrderList = new List<MrchReturnCustomerOrderDetail>();
            }
            return objRetun;
        }

        /// <summary>
        /// Loads one order by number and fills a detail object through a fixed sequence of calls to
        /// SP_MrchApp_Get_Customer_Order_Details. The actions are 8 for courier details, 9 for
        /// offers, 2 for items, 3 for coupon redemptions, 4 for payments, 5 for the status log, 6
        /// for rating and 7 for customer contact, plus a separate delivery-person procedure. Each
        /// section is attached only when its query returns rows, so missing sections keep the
        /// response type's defaults.
        /// </summary>
        public MrchReturnCustomerOrderHistoryDetail MrchGetOrderDetails(MrchRequestOrder _objInput)
        {
            MrchReturnCustomerOrderHistoryDetail _objReturn = new MrchReturnCustomerOrderHistoryDetail();
            MrchReturnCustomerOrderDelivaryBoyDetail _objDeliveryBoyDetail = new MrchReturnCustomerOrderDelivaryBoyDetail();
            List<MrchReturnCustomerOrderItemDetails> lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();
            MrchReturnCustomerOrderItemDetails _objOrderItem = new MrchReturnCustomerOrderItemDetails();
            MrchReturnCustomerOrderCouponRedeemValue _objItem = new MrchReturnCustomerOrderCouponRedeemValue();
            List<MrchReturnCustomerOrderCouponRedeemValue> lstOfCupon = new List<MrchReturnCustomerOrderCouponRedeemValue>();
            MrchReturnCustomerOrderPaymentDetails _objPayment = new MrchReturnCustomerOrderPaymentDetails();
            List<MrchReturnCustomerOrderPaymentDetails> lstOfPayment = new List<MrchReturnCustomerOrderPaymentDetails>();
            MrchReturnCustomerOrderLogDetails _objLog = new MrchReturnCustomerOrderLogDetails();
            List<MrchReturnCustomerOrderLogDetails> lstOfLog = new List<MrchReturnCustomerOrderLogDetails>();
            MrchReturnCustomerOrderRatingDetails _objRato = new MrchReturnCustomerOrderRatingDetails();
            MrchReturnCustomerOrderCustomerDetails _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
            DasherPersonalDetails _objdriver_dhardetails = new DasherPersonalDetails();
            List<OrderOfferDetails> lstorderOffers = new List<OrderOfferDetails>();
            OrderOfferDetails _objorderOffer = new OrderOfferDetails();

            try
            {


                // Action 1 finds the order by number alone; store and customer are passed as "0"
                // because neither is known until this row is read.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_orderno", _objInput.OrderNumber));
                _objListParam.Add(new MySqlParameter("@_storeID", "0"));
                _objListParam.Add(new MySqlParameter("@_CustID", "0"));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // Each row replaces _objReturn, and all follow-up queries run inside this
                    // loop. If the lookup returned several rows, the response describes the last
                    // one.
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objReturn = new MrchReturnCustomerOrderHistoryDetail();
                        _objReturn.OrderID = Convert.ToString(item["OrderID"]);
                        _objReturn.OrderNumber = Convert.ToString(item["OrderNo"]);
                        // Order_Date must be convertible to DateTime. A DBNull throws, and the
                        // method returns Failed through the catch block.
                        _objReturn.OrderDate = string.Format("{0:MM/dd/yyyy hh:mm:ss}", Convert.ToDateTime(item["Order_Date"]));
                        _objReturn.CustomerID = Convert.ToString(item["CustomerID"]);
                        _objReturn.StoreID = Convert.ToString(item["StoreID"]);
                        _objReturn.ProcessStatus = Convert.ToString(item["ProcessStatus"]);
                        _objReturn.OrderCurrentStatus = _objReturn.ProcessStatus;
                        _objReturn.TotalUnitPrice = string.Format("{0:C}", item["Total_Unit_Price"]);
                        _objReturn.TotalTaxAmount = string.Format("{0:C}", item["Total_Tax_Amount"]);
                        _objReturn.TotalDepositAmount = string.Format("{0:C}", item["Total_Deposit_Amount"]);
                        _objReturn.TotalDeliveryCharge = string.Format("{0:C}", item["Total_Delivery_Charge"]);
                        _objReturn.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount_Amount"]);
                        _objReturn.TotalPaymentAmount = string.Format("{0:C}", item["Total_Payment_Amount"]);
                        _objReturn.TotalCouponDiscount = string.Format("{0:C}", item["Total_Coupon_Discount"]);
                        _objReturn.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount"]);
                        _objReturn.ShippingFirstName = Convert.ToString(item["Shipping_First_name"]);
                        _objReturn.ShippingLastName = Convert.ToString(item["Shipping_Last_name"]);
                        _objReturn.ShippingAddress1 = Convert.ToString(item["Shipping_Address1"]);
                        _objReturn.ShippingAddress2 = Convert.ToString(item["Shipping_Address2"]);
                        _objReturn.ShippingCity = Convert.ToString(item["Shipping_City"]);
                        _objReturn.Shipping_State = Convert.ToString(item["Shipping_State"]);
                        _objReturn.ShippingZipCode = Convert.ToString(item["Shipping_Zip"]);
                        _objReturn.email_address = Convert.ToString(item["email_address"]);
                        _objReturn.phone_number = Convert.ToString(item["phone_number"]);
                        _objReturn.TotalAmount = string.Format("{0:C}", item["TotalAmount"]);
                        _objReturn.Latitude = Convert.ToString(item["Latitude"]);
                        _objReturn.Longitude = Convert.ToString(item["Longitude"]);
                        _objReturn.ShippingAddID = Convert.ToString(item["ShippingAddID"]);
                        _objReturn.DelivaryboyID = Convert.ToString(item["DelivaryboyID"]);
                        _objReturn.OrderDeliveredDateTime = Convert.ToString(item["OrderDeliveredDateTime"]);
                        _objReturn.Order_Delivary_Type = Convert.ToString(item["Order_Delivary_Type"]);
                        _objReturn.IsPayment_Completed = Convert.ToString(item["IsPayment_Completed"]);
                        _objReturn.PaymentType = Convert.ToString(item["Payment_Type"]);
                        _objReturn.DeliveryBoyTipAmount = string.Format("{0:C}", item["Order_Tip_Amount"]);
                        _objReturn.DeliveryMethod = _objReturn.Order_Delivary_Type;

                        // The delivery time is reformatted to month/day/year with 12-hour time and
                        // AM/PM only when present. It then feeds OrderStatusDate and DeliveryDate,
                        // so both show the same formatted text.
                        if (_objReturn.OrderDeliveredDateTime != null && _objReturn.OrderDeliveredDateTime != string.Empty)
                        {
                            _objReturn.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objReturn.OrderDeliveredDateTime));
                        }
                        _objReturn.OrderStatusDate = _objReturn.OrderDeliveredDateTime;

                        _objReturn.DeliveryTime = Convert.ToString(item["Self_Pickup_Time"]);
                        _objReturn.DeliveryDate = _objReturn.OrderDeliveredDateTime;

                        // The self-pickup charge is kept as raw text, unlike the
                        // currency-formatted totals above.
                        _objReturn.SelfPickup_ServiceCharge = Convert.ToString(item["Self_Pickup_Charge"]);
                        _objReturn.OrderStatusDate = _objReturn.OrderDeliveredDateTime;

                        _objReturn.DoorDash_Order_Status = Convert.ToString(item["Dash_Order_Status"]);
                        _objReturn.dasher_Status = Convert.ToString(item["DhasherBoy_Status"]);
                        _objReturn.Delivery_Through_Type = Convert.ToString(item["Delivery_Through_Type"]);
                        _objReturn.Delivery_Through_Type_ID = Convert.ToString(item["Delivery_Through_Type_ID"]);

                        _objReturn.DoorDash_Orderid = Convert.ToString(item["DoorDash_Orderid"]);
                        _objReturn.Dasher_Driver_Url = Convert.ToString(item["DoorDash_Order_URL"]);


                        _objReturn.Order_Source_Type = Convert.ToString(item["Order_Source_Type"]);


                        _objReturn.offerTotalAmount = Convert.ToString(item["OfferAmountTotal"]);

                        _objReturn.Dropoff_Instructions = Convert.ToString(item["Dropoff_Instructions"]);
                        _objReturn.Pickup_Instructions = Convert.ToString(item["Pickup_Instructions"]);

                        _objReturn.Order_Detail_Type = Convert.ToString(item["Order_Detail_Type"]);
                        _objReturn.Total_GiftCard_Reddem_value = Convert.ToString(item["Total_GiftCard_Reddem_value"]);

                        // Action 8 returns courier details for the order. Store, customer and
                        // offset are declared with a type but no value, so the procedure selects
                        // on the order number from the request.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 8));
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));

                        DataSet _dsDasherdt = new DataSet();
                        _dsDasherdt = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        // Only the first courier row is read. The details are attached only when a
                        // row exists, so orders without a courier record keep the default value.
                        if (_dsDasherdt.Tables[0].Rows.Count > 0)
                        {
                            _objdriver_dhardetails.id = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["id"]);
                            _objdriver_dhardetails.first_name = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["first_name"]);
                            _objdriver_dhardetails.dasher_phone_number_for_customer = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["dasher_phone_number_for_customer"]);
                            _objdriver_dhardetails.profile_image_url = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["profile_image_url"]);
                            _objdriver_dhardetails.last_name = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["last_name"]);
                            _objdriver_dhardetails.lat = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["lat"]);
                            _objdriver_dhardetails.lng = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["lng"]);
                            _objdriver_dhardetails.color = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["vehicle_color"]);
                            _objdriver_dhardetails.license_plate_number = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["vehicle_license_plate_number"]);
                            _objdriver_dhardetails.model = Convert.ToString(_dsDasherdt.Tables[0].Rows[0]["vehicle_model"]);
                            _objReturn._objDoorDash_dhaserDetails = _objdriver_dhardetails;
                        }


                        // Action 9 returns the promotional offers applied to this order, again
                        // selected by order number alone.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 9));
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));




                        DataSet _dsorderOffer = new DataSet();
                        _dsorderOffer = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dsorderOffer.Tables[0].Rows.Count > 0)
                        {
                            lstorderOffers = new List<OrderOfferDetails>();
                            // Each offer row becomes its own object, so the list holds one entry
                            // per applied offer.
                            foreach (DataRow item2 in _dsorderOffer.Tables[0].Rows)
                            {
                                _objorderOffer = new OrderOfferDetails();

                                _objorderOffer.CustomerID = Convert.ToString(item2["CustomerID"]);
                                // Both offer validity dates must be convertible. A DBNull in
                                // either throws and sends the whole detail request to the catch
                                // block.
                                _objorderOffer.Exp_Date_From = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(item2["Exp_Date_From"]));
                                _objorderOffer.Exp_Date_To = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(item2["Exp_Date_To"]));
                                _objorderOffer.Offer_No = Convert.ToString(item2["Offer_No"]);
                                _objorderOffer.Offer_Title = Convert.ToString(item2["Offer_Title"]);
                                _objorderOffer.OfferID = Convert.ToString(item2["OfferID"]);

                                // Money fields of the offer are currency-formatted in the current
                                // culture. Discount_Percentage and Max_Order stay as raw text.
                                _objorderOffer.Min_Order_Amount = string.Format("{0:C}", item2["Min_Order_Amount"]);
                                _objorderOffer.Discount_Flat = string.Format("{0:C}", item2["Discount_Flat"]);
                                _objorderOffer.Total_Offer_Amount = string.Format("{0:C}", item2["Total_Offer_Amount"]);
                                _objorderOffer.TempleteID = Convert.ToString(item2["TempleteID"]);
                                _objorderOffer.Template_Name = Convert.ToString(item2["TempleteName"]);
                                _objorderOffer.OrderNo = Convert.ToString(item2["OrderNo"]);
                                _objorderOffer.OrderOfferID = Convert.ToString(item2["OrderOfferID"]);
                                _objorderOffer.StoreID = Convert.ToString(item2["StoreID"]);
                                _objorderOffer.Discount_Percentage = Convert.ToString(item2["Discount_Percentage"]);
                                _objorderOffer.Max_Order = Convert.ToString(item2["Max_Order"]);
                                _objorderOffer.Discount_Percentage = Convert.ToString(item2["Discount_Percentage"]);

                                lstorderOffers.Add(_objorderOffer);

                            }
                            _objReturn._objOrderOfferDetails = lstorderOffers;

                        }

                        // From here on, store and customer come from the order row just loaded
                        // rather than from the request, so the follow-up queries use the order's
                        // own ownership data.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 2));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objInput.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();

                            // Items are mapped as in the list methods. Each virtual item gets one
                            // extra lookup to replace its display name.
                            foreach (DataRow itemDetail in _ds.Tables[0].Rows)
                            {
                                _objOrderItem = new MrchReturnCustomerOrderItemDetails();
                                _objOrderItem.Brand_Name = Convert.ToString(itemDetail["BrandName"]);
                                _objOrderItem.Category_Name = Convert.ToString(itemDetail["Category_Name"]);
                                _objOrderItem.CategoryID = Convert.ToString(itemDetail["CategoryID"]);
                                _objOrderItem.BrandID = Convert.ToString(itemDetail["BrandID"]);
                                _objOrderItem.ProductID = Convert.ToString(itemDetail["ProductID"]);
                                _objOrderItem.UpcNumber = Convert.ToString(itemDetail["Upc_Code"]);
                                _objOrderItem.TaxAmount = string.Format("{0:C}", itemDetail["Tax_Amount"]);
                                _objOrderItem.Discount = string.Format("{0:C}", itemDetail["Discount"]);
                                _objOrderItem.Deposit = string.Format("{0:C}", itemDetail["Deposit_Amount"]);
                                _objOrderItem.SalesPrice = string.Format("{0:C}", itemDetail["UnitPrice"]);
                                _objOrderItem.Qty = Convert.ToString(itemDetail["Qty"]);
                                _objOrderItem.IsVirtual = Convert.ToString(itemDetail["IsVirtual"]);
                                _objOrderItem.ProductName = Convert.ToString(itemDetail["Product_Name"]);
                                _objOrderItem.ItemSize = Convert.ToString(itemDetail["size"]);
                                if (_objOrderItem.IsVirtual == "1")
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                                    _objListParam.Add(new MySqlParameter("@_size", "0"));
                                    _objListParam.Add(new MySqlParameter("@_itemCode", _objOrderItem.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("@_action", 2));

                                    // The virtual-name lookup gets its own DataSet, so the items
                                    // DataSet in _ds is left untouched while its rows are being
                                    // iterated.
                                    DataSet _dsVirtual = new DataSet();
                                    _dsVirtual = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_dsVirtual.Tables[0].Rows.Count > 0)
                                    {
                                        _objOrderItem.ProductName = Convert.ToString(_dsVirtual.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                lstOfOrderItem.Add(_objOrderItem);
                            }
                            _objReturn._objItemDetail = lstOfOrderItem;
                            lstOfOrderItem = null;
                        }


                        // Action 3 returns coupon redemptions for this order. Each row keeps the
                        // coupon value, the redeemed value and ValueFlag as raw text.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 3));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objReturn.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            lstOfCupon = new List<MrchReturnCustomerOrderCouponRedeemValue>();
                            foreach (DataRow item4 in _ds.Tables[0].Rows)
                            {
                                _objItem = new MrchReturnCustomerOrderCouponRedeemValue();
                                _objItem.StoreID = Convert.ToString(item4["StoreID"]);
                                _objItem.OrderNo = Convert.ToString(item4["OrderNo"]);
                                _objItem.CustomerId = Convert.ToString(item4["CustomerID"]);
                                _objItem.CouponID = Convert.ToString(item4["CouponID"]);
                                _objItem.CouponValue = Convert.ToString(item4["CouponValue"]);
                                _objItem.CouponRedeemvalue = Convert.ToString(item4["CouponRedeemValue"]);
                                _objItem.Redeemdate = Convert.ToString(item4["RedeemDate"]);
                                _objItem.ValueFlag = Convert.ToString(item4["ValueFlag"]);
                                lstOfCupon.Add(_objItem);
                            }
                            _objReturn._objCoupanList = lstOfCupon;
                            lstOfCupon = null;
                        }

                        // Action 4 returns payment records; only Amount is currency-formatted, and
                        // Date stays as the database text.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 4));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objReturn.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        DataSet Payment = new DataSet();
                        Payment = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (Payment.Tables[0].Rows.Count > 0)
                        {
                            lstOfPayment = new List<MrchReturnCustomerOrderPaymentDetails>();
                            foreach (DataRow item7 in Payment.Tables[0].Rows)
                            {
                                _objPayment = new MrchReturnCustomerOrderPaymentDetails();
                                _objPayment.PaymentDetailID = Convert.ToString(item7["PaymentDetailID"]);
                                _objPayment.OrderNumber = Convert.ToString(item7["OrderNumber"]);
                                _objPayment.Payment_Type = Convert.ToString(item7["Payment_Type"]);
                                _objPayment.Amount = string.Format("{0:C}", item7["Amount"]);
                                _objPayment.Date = Convert.ToString(item7["Date"]);
                                lstOfPayment.Add(_objPayment);
                            }
                            _objReturn._objPaymentList = lstOfPayment;
                            lstOfPayment = null;
                        }

                        // The delivery-person lookup runs only for a non-empty id, which must
                        // parse as Int32. Otherwise FormatException ends the request in the catch
                        // block.
                        if (_objReturn.DelivaryboyID != "" && _objReturn.DelivaryboyID != null)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("@_deliveryBoyID", Convert.ToInt32(_objReturn.DelivaryboyID)));

                            _ds = new DataSet();
                            _ds = objDAL.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());

                            if (_ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow _dr in _ds.Tables[0].Rows)
                                {
                                    _objDeliveryBoyDetail = new MrchReturnCustomerOrderDelivaryBoyDetail();
                                    _objDeliveryBoyDetail.FirstName = Convert.ToString(_dr["FirstName"]);
                                    _objDeliveryBoyDetail.LastName = Convert.ToString(_dr["LastName"]);
                                    _objDeliveryBoyDetail.Address = Convert.ToString(_dr["Address"]);
                                    _objDeliveryBoyDetail.State = Convert.ToString(_dr["State"]);
                                    _objDeliveryBoyDetail.City = Convert.ToString(_dr["City"]);
                                    _objDeliveryBoyDetail.Email = Convert.ToString(_dr["Email_address"]);
                                    _objDeliveryBoyDetail.PhoneNo = Convert.ToString(_dr["PhoneNo"]);
                                    _objDeliveryBoyDetail.DeliveryBoyID = _objReturn.DelivaryboyID;

                                    _objDeliveryBoyDetail.TotalRating = Convert.ToString(_dr["Total_Rating"]);
                                    _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(_dr["No_Of_Rating"]);

                                    // As in the list method, the rating is rounded to a whole
                                    // number with midpoints away from zero (4.5 gives "5"), and
                                    // the rating count is normalized through Int32.
                                    if (_objDeliveryBoyDetail.TotalRating != null && _objDeliveryBoyDetail.TotalRating != string.Empty)
                                    {

                                        _objDeliveryBoyDetail.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDeliveryBoyDetail.TotalRating), MidpointRounding.AwayFromZero));
                                        _objDeliveryBoyDetail.NumberOfRating = Convert.ToString(Convert.ToInt32(_objDeliveryBoyDetail.NumberOfRating));

                                    }
                                }
                                _objReturn._objDelivaryBoyDetails = _objDeliveryBoyDetail;
                            }
                        }

                        // Action 5 returns the order's status log. Each entry's time is
                        // reformatted to month/day/year with 12-hour time and AM/PM.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 5));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objReturn.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        DataSet _dslog = new DataSet();
                        _dslog = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dslog.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item6 in _dslog.Tables[0].Rows)
                            {
                                _objLog = new MrchReturnCustomerOrderLogDetails();
                                _objLog.Date = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(item6["Entery_Date_Time"]));
                                _objLog.OrderNo = Convert.ToString(item6["OrderNo"]);
                                _objLog.ProcessStatus = Convert.ToString(item6["Process_Status"]);
                                _objLog.RejecteReason = Convert.ToString(item6["RejectReason"]);
                                _objLog.Descripation = Convert.ToString(item6["Descripation"]);
                                // lstOfLog is created once before the outer loop, so entries from
                                // every matched order row would accumulate in the same list.
                                lstOfLog.Add(_objLog);
                            }
                            _objReturn._objOrderLogList = lstOfLog;
                        }


                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 6));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objReturn.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        // Action 6 returns the order's rating row. Each pass replaces _objRato, so
                        // only the last rating row is kept.
                        DataSet _dsratin = new DataSet();
                        _dsratin = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_dslog.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item5 in _dsratin.Tables[0].Rows)
                            {
                                _objRato = new MrchReturnCustomerOrderRatingDetails();
                                _objRato.OrderNo = Convert.ToString(item5["OrderNo"]);
                                _objRato.StoreRatingPoint = Convert.ToString(item5["StoreRatingPoint"]);
                                _objRato.DelivaryBoyRatingPoint = Convert.ToString(item5["DelivaryBoyRatingPoint"]);
                                _objRato.FedBackMesage = Convert.ToString(item5["FedBackMesage"]);
                            }
                            _objReturn._objOrderRatin = _objRato;
                        }

                        // Action 7 returns customer contact details. Missing columns become empty
                        // strings through Convert.ToString, and only the last row is kept.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objReturn.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objReturn.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objReturn.CustomerID));

                        DataSet _ds7 = new DataSet();
                        _ds7 = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds7.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item7 in _ds7.Tables[0].Rows)
                            {
                                _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
                                _objCustomerDetails.CustomerID = Convert.ToString(item7["CustomerID"] == null ? string.Empty : item7["CustomerID"]);
                                _objCustomerDetails.First_Name = Convert.ToString(item7["First_Name"] == null ? string.Empty : item7["First_Name"]);
                                _objCustomerDetails.Last_Name = Convert.ToString(item7["Last_Name"] == null ? string.Empty : item7["Last_Name"]);
                                _objCustomerDetails.Phone = Convert.ToString(item7["Phone"] == null ? string.Empty : item7["Phone"]);
                                _objCustomerDetails.Email = Convert.ToString(item7["Email"] == null ? string.Empty : item7["Email"]);
                            }
                            _objReturn._objCustomerDetails = _objCustomerDetails;
                        }
                    }
                }
                // Success is reported even when the action 1 lookup returned no rows. In that case
                // every field stays at the response type's defaults.
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Get Order Detail Successfully";
                return _objReturn;
            }
            catch (Exception ex)
            {
                // The log receives the StoreID already mapped, which is empty if the failure came
                // before the first row. The partly filled object is returned with status Failed.
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("MrchGetOrderDetails", "MrchGetOrderDetails()", ex.Message, _objReturn.StoreID, "", "Mrch Mobile Side");
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "OK";
            }
            return _objReturn;
        }

        #region SetOrderConfiguration

        /// <summary>
        /// Confirms a store order in two phases. First, a home-delivery order routed through the
        /// third-party delivery integration must have its delivery created by BL_DoorDashDetails;
        /// if that fails, the method returns at once. Second, inside one transaction, it saves
        /// pickup instructions, moves the order to "In Process", notifies the customer's device and
        /// writes an "Accepted" history row.
        /// </summary>
        public MrchResponceCommonCls MrchOrderConfimation(MrchRequestOrder _objInput)
        {

            // A local helper is used here rather than the shared objDAL, for the initial
            // delivery-type lookup only.
            MySqlHelper _objDAL = new MySqlHelper();

            Allarel.BL.Doordash.ResponseDoordashCreateDelivery _objrest = new Allarel.BL.Doordash.ResponseDoordashCreateDelivery();
            Allarel.BL.Doordash.BL_DoorDashDetails _objBL = new Allarel.BL.Doordash.BL_DoorDashDetails();

            string _connStr = CommonMethods._ConStr;
            MySqlConnection _connMain;
            MySqlDataAdapter da;
            MySqlCommand _MySqlcmd;
            // This local _ds hides the instance field, so this method never touches the shared
            // scratch DataSet.
            DataSet _ds;
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MsgDetail _response = new MsgDetail();

            _objListParam = new List<MySqlParameter>();

            // DoorDash_Create_Delivery_Request action 1 is used only to read the order's delivery
            // type and routing. Store and customer are declared with a type but no value.
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));
            _objListParam.Add(new MySqlParameter("_customerID", MySqlDbType.Decimal));

            _ds = new DataSet();
            _ds = _objDAL.SP_DataSet_return("DoorDash_Create_Delivery_Request", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                string _orderDelType = string.Empty;
                string _delThroughtype = string.Empty;
                _orderDelType = Convert.ToString(_ds.Tables[0].Rows[0]["Order_Delivary_Type"]);
                _delThroughtype = Convert.ToString(_ds.Tables[0].Rows[0]["Delivery_Through_Type"]);
                // Both strings must match exactly in upper case. Any other combination, including
                // self pickup or in-house delivery, skips external delivery creation and goes
                // straight to the database updates.
                if (_orderDelType == "HOME DELIVERY" && _delThroughtype == "DOOR DASH DELIVERY")
                {
                    _objrest = _objBL.CreateDorrDashDelivery(Convert.ToString(_objInput.OrderNumber));

                    // A failed delivery creation returns before the connection is opened, so no
                    // status, instructions or history are written for the order.
                    if (_objrest.ourstatus == "Failed")
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = _objrest.errorMessage;
                        return _objReturn;
                    }
                }
            }

            // The connection is opened here and closed in both the try block and the finally
            // block; calling Close on an already closed connection has no effect.
            _connMain = new MySqlConnection(_connStr);
            _connMain.Open();

            MySqlTransaction _transaction = null;
            _transaction = _connMain.BeginTransaction();
            try
            {
                _MySqlcmd = new MySqlCommand("SP_Store_Add_PickUpInstructions", _connMain);
                _MySqlcmd.CommandType = CommandType.StoredProcedure;
                _MySqlcmd.Parameters.AddWithValue("@_storeID", _objInput.StoreID);
                _MySqlcmd.Parameters.AddWithValue("@_OrderNo", _objInput.OrderNumber);
                _MySqlcmd.Parameters.AddWithValue("@pickupinstruction", _objInput.Pickup_Instruction);
                // Pickup instructions are written before the status change, on the same connection
                // as the transaction that follows.
                _MySqlcmd.ExecuteNonQuery();


                _MySqlcmd = new MySqlCommand("SP_Mrch_Change_OrderStatus", _connMain);
                _MySqlcmd.CommandType = CommandType.StoredProcedure;
                _MySqlcmd.Parameters.AddWithValue("@_action", 1);
                _MySqlcmd.Parameters.AddWithValue("@_storeID", _objInput.StoreID);
                _MySqlcmd.Parameters.AddWithValue("@_proccessstatus", "In Process");
                _MySqlcmd.Parameters.AddWithValue("@_OrderNo", _objInput.OrderNumber);
                // The three date parameters are DateTime values truncated to midnight of the
                // server's current day.
                _MySqlcmd.Parameters.AddWithValue("@_currentdate", System.DateTime.Now.Date);
                _MySqlcmd.Parameters.AddWithValue("@_todate", DateTime.Now.Date);
                _MySqlcmd.Parameters.AddWithValue("@_fromdate", DateTime.Now.Date);


                _ds = new DataSet();
                // The status procedure is run through a data adapter because its result rows carry
                // the status flag and the customer's device details.
                da = new MySqlDataAdapter(_MySqlcmd);
                _ds = new DataSet();
                da.Fill(_ds);

                // A status value of "0" takes the branch that reports the order as cancelled by
                // the customer. Any other value continues with notification and history. Row 0 is
                // read here before the row-count check below.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {

                        string _TokenID = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                        string _deviceType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        // Only the exact text "ANDROID" uses SendNotification. Any other value,
                        // including an empty device type, takes the iOS route, which also sets
                        // Type to "ORDER DETAILS".
                        if (_deviceType == "ANDROID")
                        {
                            _objReturn.status = "Success";
                            _objReturn.errorMessage = "Your Order # " + _objInput.OrderNumber + " Has Been Confirmed By Store.";
                            _response.Message = "Your Order # " + _objInput.OrderNumber + " Has Been Confirmed By Store.";
                            _response.Title = "Order Confirmation";
                            _response.TokenID = _TokenID;
                            _response.OrderNo = _objInput.OrderNumber.ToString();
                            string _returnresponnce = CommonMethods.SendNotification(_response);
                        }
                        else
                        {
                            _objReturn.status = "Success";
                            _objReturn.errorMessage = "Your Order # " + _objInput.OrderNumber + " Has Been Confirmed By Store.";
                            _response.Message = "Your Order # " + _objInput.OrderNumber + " Has Been Confirmed By Store.";
                            _response.Title = "Order Confirmation";
                            _response.Type = "ORDER DETAILS";
                            _response.TokenID = _TokenID;
                            _response.OrderNo = _objInput.OrderNumber.ToString();
                            CommonMethods.IosSendNotification(_response);
                        }
                    }
                    else
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = "Order Not Confrim.";
                    }

                    // The "Accepted" history row is written on this connection whenever the status
                    // was not "0". This is a direct command, not a call to
                    // SaveOrderDetailsForHistory.
                    _MySqlcmd = new MySqlCommand("SP_App_Add_Order_History_Details", _connMain);
                    _MySqlcmd.CommandType = CommandType.StoredProcedure;
                    _MySqlcmd.Parameters.AddWithValue("@_action", "1");
                    _MySqlcmd.Parameters.AddWithValue("@_orderNo", _objInput.OrderNumber);
                    _MySqlcmd.Parameters.AddWithValue("@_dlboyID", 0);
                    _MySqlcmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    _MySqlcmd.Parameters.AddWithValue("@_processStatus", "Accepted");
                    _MySqlcmd.Parameters.AddWithValue("@_storeID", _objInput.StoreID);
                    _MySqlcmd.Parameters.AddWithValue("@_Descripation", "Order Has Been Confirm By Store.");
                    _MySqlcmd.ExecuteNonQuery();
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "This Order Is Cancelled by Customer.";
                }
                // The commit also runs on the cancelled-by-customer path. Nothing was changed
                // there after the status call, so the commit only finalizes the pickup-instruction
                // write and whatever the status procedure did.
                _transaction.Commit();
                _connMain.Close();
            }
            catch (Exception ex)
            {
                // Any exception in the transactional block rolls back and returns the retry
                // message. The finally block still closes the connection before that return
                // completes.
                _transaction.Rollback();
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "The Requested Order Cound't Get Confirm, Please Try Again.";
                return _objReturn;
            }
            finally
            {
                _connMain.Close();
            }

            // Any non-Failed outcome is normalized here. For example, an Android confirmation
            // first set errorMessage to the customer-facing text, and that is now replaced by
            // "Order #<number> confirmed Sucessfully !!".
            if (_objReturn.status != "Failed")
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Order #" + _objInput.OrderNumber + " confirmed Sucessfully !!";
            }
            return _objReturn;
        }


        /// <summary>
        /// Marks an order Delivered through SP_Mrch_Change_OrderStatus action 2 and, unless the
        /// status flag is "0", records history, notifies the customer's device and sends a
        /// delivered-order email through DelivaryBoy. Exceptions are logged and a generic retry
        /// message is returned.
        /// </summary>
        public MrchResponceCommonCls MrchOrderCompletion(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MsgDetail _response = new MsgDetail();
            string _storeID = _objInput.StoreID;
            try
            {


                string _TokenID = string.Empty;

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                // The three timestamp parameters are the same current server time, sent as
                // formatted strings and not as DateTime values.
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());

                string _deviceType = "";
                // A status value of "0" means no completion side effects run and the
                // customer-cancelled message is returned.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    // History is written before the device fields are read from _ds.
                    // SaveOrderDetailsForHistory uses its own helper and parameter list and leaves
                    // the shared _ds alone, so this order of calls is harmless. It also logs and
                    // swallows its own errors, so a history failure does not stop completion.
                    SaveOrderDetailsForHistory(_objInput.OrderNumber.ToString(), _storeID, "0", string.Empty, "Delivered", "Order Has Been Delivered");

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _TokenID = Convert.ToString(_ds.Tables[0].Rows[0]["Device_Token"]);
                        _deviceType = Convert.ToString(_ds.Tables[0].Rows[0]["DeviceType"]);
                        _objReturn.status = "Success";
                        _objReturn.errorMessage = "Order Completed Successfully.";
                    }
                    else
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = "Order Not Completed.";
                    }

                    // The notification is built and sent even when the token read above is empty,
                    // because this runs whenever the status was not "0".
                    _response.Title = "About Order Delivery";
                    _response.Message = " You Have Picked Up Your Order " + _objInput.OrderNumber + " From Store & Is Completed Successfully. ";
                    _response.TokenID = _TokenID;
                    _response.Type = "ORDER DETAILS";
                    _response.OrderNo = _objInput.OrderNumber.ToString();
                    // Exactly "ANDROID" goes to SendNotification. Every other device type,
                    // including empty, goes to IosSendNotification.
                    if (_deviceType == "ANDROID")
                    {
                        string _returnresponnce = CommonMethods.SendNotification(_response);
                    }
                    else
                    {
                        CommonMethods.IosSendNotification(_response);
                    }


                    // The delivered-order email runs last and inside the try block. An exception
                    // from it turns an already completed status change into a Failed response.
                    DelivaryBoy objBL = new DelivaryBoy();
                    DelivaryBoyclass objReq = new DelivaryBoyclass();
                    objReq.OrderNo = _objInput.OrderNumber;
                    objReq.StoreID = _objInput.StoreID;
                    objBL.SendDeliveredOrderEmail(objReq, "Order Complete From Store Dashboard");
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "This Order Is Cancelled by Customer.";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                // The log call here passes "0" as the store id rather than the request's store.
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("MrchApp->_OrderCompletion", "_OrderCompletion()", ex.Message, "0", "", "MrchAPP");
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
                return _objReturn;
            }
        }


        /// <summary>
        /// Rejects an order in several steps. It cancels any third-party delivery, then reverses a
        /// card payment and restocks items when the first status call allows it, and sets the order
        /// to "Not Accept". After that it removes gift card redemptions, records history, notifies
        /// the customer and notifies the store. A failed card reversal returns early, before the
        /// order is marked "Not Accept".
        /// </summary>
        public MrchResponceCommonCls MrchOrderReject(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            DbCustomerCard customerpaymentdl = new DbCustomerCard();

            paymentcard objpaymentcard = new paymentcard();
            MsgDetail _request = new MsgDetail();
            Allarel.BL.Doordash.ResponseDoorDashDeliveryCancel _objrest = new Allarel.BL.Doordash.ResponseDoorDashDeliveryCancel();
            Allarel.BL.Doordash.RequestDoorDashDeliveryCancel _objrestparam = new Allarel.BL.Doordash.RequestDoorDashDeliveryCancel();

            Allarel.BL.Doordash.BL_DoorDashDetails _objBL = new Allarel.BL.Doordash.BL_DoorDashDetails();

            DataSet dt;
            MySqlHelper _objMySqlHelper = new MySqlHelper();
            string _paymentType = string.Empty;
            string _delivarytype = string.Empty;
            string _Total_GiftCard_Reddem_value = string.Empty;

            try
            {
                dt = new DataSet();
                // StrQuery._query14 builds the query for this order number. Only the first row's
                // payment type, delivery routing and gift card redemption total are used below.
                dt = _objMySqlHelper.DataSet_return(StrQuery._query14(_objInput.OrderNumber));

                if (dt.Tables[0].Rows.Count > 0)
                {
                    _paymentType = Convert.ToString(dt.Tables[0].Rows[0]["Payment_Type"]);
                    _delivarytype = Convert.ToString(dt.Tables[0].Rows[0]["Delivery_Through_Type"]);
                    _Total_GiftCard_Reddem_value = Convert.ToString(dt.Tables[0].Rows[0]["Total_GiftCard_Reddem_value"]);
                    // The external cancel runs only for orders routed as "DOOR DASH DELIVERY" that
                    // have a stored external order id. Its response is not examined, so the
                    // rejection continues whatever the cancel returns.
                    if (_delivarytype == "DOOR DASH DELIVERY")
                    {
                        string _doordashId = Convert.ToString(dt.Tables[0].Rows[0]["DoorDash_Orderid"]);
                        _objrestparam.orderno = _doordashId;
                        _objrestparam.reason_code = "cold_chain";

                        if (_doordashId != string.Empty && _doordashId != null)
                        {
                            _objrest = _objBL.CancelDelivery(_objrestparam);

                        }


                    }
                }

                // Action 8 of SP_Mrch_Change_OrderStatus returns the rows used for refunding and
                // restocking: payment type, total payment and each item's UPC and quantity.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 8));
                _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));

                dt = new DataSet();
                dt = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());

                //----Cancel Order From Transection Center
                if (dt.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    // The refund and restock block runs only when the status flag is not "0". When
                    // it is "0", the method still goes on below to mark the order "Not Accept".
                    if (dt.Tables[0].Rows.Count > 0)
                    {

                        // Only orders whose first row reads exactly "CARD" go through a payment
                        // reversal. Other payment types skip straight to restocking.
                        if (Convert.ToString(dt.Tables[0].Rows[0]["Payment_Type"]) == "CARD")
                        {
                            // The gateway is looked up per order. An empty result fails the
                            // rejection before any status change, because there is no way to know
                            // which reversal path applies.
                            string _paymentgetteyType = PaymentGatewayType.CheckPaymentGatewayUsed(_objInput.OrderNumber);
                            if (!string.IsNullOrEmpty(_paymentgetteyType))
                            {
                                // The "CYGNUS" path reverses through ReturnCustPaymentNodeJS in
                                // every environment. Any Status other than "Success" returns
                                // Failed before the order is marked rejected.
                                if (_paymentgetteyType == "CYGNUS")
                                {
                                    objpaymentcard = customerpaymentdl.ReturnCustPaymentNodeJS(_objInput.OrderNumber, Convert.ToString(dt.Tables[0].Rows[0]["Total_Payment_Amount"]), _objInput.envoirmentType, _objInput.StoreID);
                                    if (objpaymentcard.Status != "Success")
                                    {
                                        _objReturn.status = "Failed";
                                        _objReturn.errorMessage = "Something Went Wrong !!";
                                        return _objReturn;
                                    }

                                }
                                else
                                {
                                    // Any non-CYGNUS gateway reverses through the EPX calls only
                                    // when envoirmentType is not "TEST". In "TEST" no reversal is
                                    // attempted, and the rejection continues as if it had
                                    // succeeded.
                                    if ((_objInput.envoirmentType) != "TEST")
                                    {
                                        EPX_Cancel_Transaction_Response cancelTransactionModel = new EPX_Cancel_Transaction_Response();
                                        cancelTransactionModel = customerpaymentdl.EPX_Cancel_Transaction(_objInput.OrderNumber, Convert.ToString(dt.Tables[0].Rows[0]["Total_Payment_Amount"]), _objInput.StoreID, null);
                                        if (cancelTransactionModel.status == "Success")
                                        {
                                            // The cancel response is saved whatever AUTH_RESP is.
                                            // Only the value "00" lets the rejection continue; any
                                            // other value returns Failed after saving.
                                            if (cancelTransactionModel.CancelTransaction.AUTH_RESP == "00")
                                            {
                                                customerpaymentdl.EPX_Save_Cancel_Transaction(cancelTransactionModel.CancelTransaction);
                                            }
                                            else
                                            {
                                                customerpaymentdl.EPX_Save_Cancel_Transaction(cancelTransactionModel.CancelTransaction);
                                                _objReturn.status = "Failed";
                                                _objReturn.errorMessage = "Something Went Wrong !!";
                                                return _objReturn;
                                            }
                                        }
                                        else
                                        {
                                            // If the cancel request itself does not return
                                            // Success, nothing is saved and the rejection stops
                                            // before any status change.
                                            _objReturn.status = "Failed";
                                            _objReturn.errorMessage = "Something Went Wrong !!";
                                            return _objReturn;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _objReturn.status = "Failed";
                                _objReturn.errorMessage = "Something Went Wrong !!";
                                return _objReturn;
                            }
                        }

                        // Every row of the action 8 result is restocked through
                        // CancelOrderUpdateStock with action "2" and an empty order number, one
                        // call per UPC and quantity.
                        foreach (DataRow item in dt.Tables[0].Rows)
                        {
                            CancelOrderUpdateStock(Convert.ToString(_objInput.StoreID), Convert.ToString(item["UpcCode"]), "2", "", Convert.ToString(item["Qty"]));
                        }
                    }
                    // This provisional status is overwritten by the rejection result below in
                    // every path that reaches it.
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "OK";
                }

                //order reject
                string _deviceToken = string.Empty;
                string _deviceType = "";

                _objListParam = new List<MySqlParameter>();
                // SP_Store_Change_OrderStatus action 1 sets the order to "Not Accept" and returns
                // the customer's device details. It runs even when the action 8 status flag was
                // "0".
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Not Accept"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));

                dt = new DataSet();
                dt = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());


                // Gift card redemptions for the order are deleted when the stored total is
                // non-empty and not exactly "0". A stored "0.00" therefore still triggers the
                // delete, which then removes no rows if nothing was redeemed.
                if (_Total_GiftCard_Reddem_value != string.Empty && _Total_GiftCard_Reddem_value != null && _Total_GiftCard_Reddem_value != "0")
                {
                    string _deleteCredit = "delete from  gift_card_redeem_details  where OrderNo=@orderNo ";
                    int _result = ExecuteQueryNonQuery(_deleteCredit, new MySqlParameter("@orderNo", _objInput.OrderNumber));
                }

                string _processstatus;

                _processstatus = "Not Accept";



                // History is recorded with the store's rejection reason before the status flag is
                // checked, so a "Not Accept" entry is written even when the order turns out to be
                // cancelled by the customer.
                SaveOrderDetailsForHistory(_objInput.OrderNumber, _objInput.StoreID.ToString(), "0", _objInput.ReasonForReject, _processstatus, "Order Has Been Rejected By Store");

                // This flag comes from the "Not Accept" call, not from the earlier action 8 call.
                // The success status here is the text "Ok", not "Success".
                if (dt.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        _deviceToken = Convert.ToString(dt.Tables[0].Rows[0]["Device_Token"]);
                        _deviceType = Convert.ToString(dt.Tables[0].Rows[0]["DeviceType"]);
                        _objReturn.status = "Ok";
                        _objReturn.errorMessage = "Order Successfully Rejected";

                    }
                    else
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = "There Is No Order.";
                    }
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "This Order Is Cancelled by Customer.";
                }


                // A customer notification is sent on every path that reaches this point. When no
                // device row was read, the token and device type are empty and the iOS route is
                // used.
                _request.OrderNo = _objInput.OrderNumber.ToString();

                // Exactly "ANDROID" uses SendNotification. Any other device type, including empty,
                // uses IosSendNotification with Type set to "ORDER DETAILS".
                if (_deviceType == "ANDROID")
                {

                    _request.Message = "Your Order #" + _request.OrderNo + "Has Been Rejected By Store. Click Here To Know More";
                    _request.Title = "Order Rejection";
                    _request.ReasonForReject = _objInput.ReasonForReject;
                    _request.TokenID = Convert.ToString(_deviceToken);
                    string _returnresponnce = CommonMethods.SendNotification(_request);

                }
                else
                {
                    _request.Message = "Your Order#" + _request.OrderNo + "Has Been Rejected By Store. Click Here To Know More";
                    _request.Title = "Order Rejection";
                    _request.ReasonForReject = _objInput.ReasonForReject;
                    _request.TokenID = Convert.ToString(_deviceToken);
                    _request.Type = "ORDER DETAILS";
                    CommonMethods.IosSendNotification(_request);

                }

                DbCustomerCard objBL = new DbCustomerCard();

                // The store is notified of the cancellation last, through a separate
                // DbCustomerCard instance.
                objBL.SendNotification_CancelledOrderToStore(_objInput.OrderNumber, _objInput.StoreID);

            }
            catch (Exception ex)
            {
                // Any exception returns Failed with "There Is No Order.." and the log uses labels
                // that do not name this method.
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("MrchApp->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Mrch App");
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "There Is No Order..";
            }
            return _objReturn;
        }

        /// <summary>
        /// Assigns a delivery person to an order through SP_Mrch_Change_OrderStatus action 9.
        /// Depending on the order's payment term text, it records the delivery charge and tip owed
        /// to that person. It then writes history and notifies the delivery person's device; any
        /// outcome not marked Failed is normalized to Success at the end.
        /// </summary>
        public MrchResponceCommonCls MrchOrderAssign(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MsgDetail _request = new MsgDetail();
            // Stays "0" unless the "BOTH TIP AND DELIVERY CHARGE" branch reads a customer id. The
            // notification below always carries this value.
            string _CustomerId = "0";

            string _storeID = _objInput.StoreID;
            try
            {
                string _DeviceToken = string.Empty;
                string _deviceType = "";
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 9));
                // For action 9 the delivery person's id is sent in the @_storeID slot, and the
                // store id from the request is not passed to the procedure at all.
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.DelivaryBoyId));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Assigned"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());
                string paymentTermText = string.Empty;

                // A status value of "0" skips every assignment side effect and returns the
                // customer-cancelled message.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {


                        // Each row overwrites paymentTermText, so the last row's value decides
                        // which wallet branch runs.
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {

                            paymentTermText = Convert.ToString(item["PaymentTermText"]);

                        }
                    }


                    // Table 1 of the action 9 result holds the delivery person's device token and
                    // type. If it is empty, both stay empty and the iOS route is used.
                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        _DeviceToken = Convert.ToString(_ds.Tables[1].Rows[0]["TokenID"]);
                        _deviceType = Convert.ToString(_ds.Tables[1].Rows[0]["DeviceType"]);
                    }


                    DeliveryBoyVoletDetails objsvcharge = new DeliveryBoyVoletDetails();
                    // For "BOTH TIP AND DELIVERY CHARGE", action 10 returns the order's delivery
                    // charge, tip and customer id. The last row's values are saved through
                    // SaveDleChargeandTipAmountDetail, whose total is their sum.
                    if (paymentTermText == "BOTH TIP AND DELIVERY CHARGE")
                    {
                        objsvcharge.DeliveryBoyID = _objInput.DelivaryBoyId;
                        objsvcharge.OrderNo = _objInput.OrderNumber;
                        objsvcharge.storeID = _storeID;

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 10));
                        _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                        _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                        _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));

                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in _ds.Tables[0].Rows)
                            {
                                objsvcharge.delchargeAmount = Convert.ToString(item["Total_Delivery_Charge"]);
                                objsvcharge.tipAmount = Convert.ToString(item["Order_Tip_Amount"]);
                                _CustomerId = Convert.ToString(item["CustomerID"]);
                            }
                        }
                        // If action 10 returned no rows, the charge and tip stay unset, and the
                        // sum inside SaveDleChargeandTipAmountDetail treats unset values as zero
                        // or fails and logs, depending on the type's defaults.
                        SaveDleChargeandTipAmountDetail(objsvcharge);
                    }
                    else if (paymentTermText == "ONLY TIP")
                    {
                        // For "ONLY TIP", the delivery charge is forced to "0" and only the tip is
                        // read, so the saved total equals the tip. Any other payment term text
                        // writes no charge record at all.
                        objsvcharge.DeliveryBoyID = _objInput.DelivaryBoyId;
                        objsvcharge.OrderNo = _objInput.OrderNumber;
                        objsvcharge.storeID = _storeID;

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 10));
                        _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                        _objListParam.Add(new MySqlParameter("@_todate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                        _objListParam.Add(new MySqlParameter("@_fromdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));

                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in _ds.Tables[0].Rows)
                            {
                                objsvcharge.delchargeAmount = "0";
                                objsvcharge.tipAmount = Convert.ToString(item["Order_Tip_Amount"]);
                            }
                        }
                        SaveDleChargeandTipAmountDetail(objsvcharge);
                    }


                    // History records the delivery person's id as the assignee. This runs after
                    // any wallet write and before the notification.
                    SaveOrderDetailsForHistory(_objInput.OrderNumber, _objInput.StoreID.ToString(), _objInput.DelivaryBoyId, string.Empty, "Assigned", "Order Has Been Assigned To Deliveryboy");
                    // Android notifications carry IsNewOrder "1". Every other device type goes to
                    // IosSendNotificationDelivaryBoy with Type "ORDER DETAILS" instead.
                    if (_deviceType == "ANDROID")
                    {
                        _request.TokenID = _DeviceToken;
                        _request.Message = "New Order Has Been Assigned To You For Delivery.";
                        _request.Title = "New Order For You";
                        _request.CustomerId = Convert.ToString(_CustomerId);
                        _request.OrderNo = _objInput.OrderNumber;
                        _request.IsNewOrder = "1";
                        string _returnresponnce = CommonMethods.SendNotification(_request);

                    }
                    else
                    {
                        _request.TokenID = _DeviceToken;
                        _request.Message = "New Order Has Been Assigned To You For Delivery.";
                        _request.Title = "New Order For You";
                        _request.CustomerId = Convert.ToString(_CustomerId);
                        _request.OrderNo = _objInput.OrderNumber;
                        _request.Type = "ORDER DETAILS";
                        CommonMethods.IosSendNotificationDelivaryBoy(_request);

                    }
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "This Order Is Cancelled by Customer.";
                }

            }
            catch (Exception ex)
            {
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("MrchApp->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Mrch App");
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Delivery boy is not Assigned.";
            }
            // Any outcome not already Failed, including the normal path that set no status,
            // becomes Success here.
            if (_objReturn.status != "Failed")
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Order Has Been Assigned Successfully. ";
            }
            return _objReturn;
        }


        /// <summary>
        /// Writes one unpaid charge-and-tip record for a delivery person through
        /// SP_App_SaveDeliveryChargeTipAmountDetails. Errors are logged and swallowed, so callers
        /// continue even when the write fails.
        /// </summary>
        public void SaveDleChargeandTipAmountDetail(DeliveryBoyVoletDetails _objInput)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_dlboyID", _objInput.DeliveryBoyID));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("@_orderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_del_Charge_Amount", _objInput.delchargeAmount));
                _objListParam.Add(new MySqlParameter("@_tip_Amount", _objInput.tipAmount));
                _objListParam.Add(new MySqlParameter("@_total_Amount", Convert.ToDouble(_objInput.delchargeAmount) + Convert.ToDouble(_objInput.tipAmount)));
                // Every record starts with _isPaid 0; this method never marks a record as paid.
                _objListParam.Add(new MySqlParameter("@_isPaid", 0));
                _objListParam.Add(new MySqlParameter("@_entrydate", DateTime.Now));
                objDAL.SP_Responce_return("SP_App_SaveDeliveryChargeTipAmountDetails", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("GetAdminProductData ", "GetAdminProductData", ex.Message.ToString(), "0", "0", "Admin Panel Side");
            }
        }

        /// <summary>
        /// Calls SP_App_CustomerCancelledOrder to adjust stock for one UPC and quantity, with the
        /// status text "Cancelled", and returns the helper's integer result. No exception handling
        /// is done here, so failures propagate to the caller.
        /// </summary>
        public int CancelOrderUpdateStock(string storeid, string upcCode, string _action, string orderNo, string qty)
        {
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", _action));
            _objListParam.Add(new MySqlParameter("@processstatus", "Cancelled"));
            _objListParam.Add(new MySqlParameter("@orderno", orderNo));
            _objListParam.Add(new MySqlParameter("@storeid", storeid));
            _objListParam.Add(new MySqlParameter("@itemqty", qty));
            _objListParam.Add(new MySqlParameter("@upccode", upcCode));
            // The delivery-person parameter is declared with a type but no value.
            _objListParam.Add(new MySqlParameter("@delboyid", MySqlDbType.Decimal));
            int _responnce = objDAL.SP_Responce_return("SP_App_CustomerCancelledOrder", _objListParam.ToArray());

            return _responnce;
        }

        /// <summary>
        /// Writes one row through SP_App_Add_Order_History_Details action "1". It uses a local
        /// helper and a local parameter list rather than the shared fields, so a caller's _ds and
        /// _objListParam survive the call. Any exception is logged and swallowed, so history
        /// failures never interrupt the caller.
        /// </summary>
        public void SaveOrderDetailsForHistory(string _orderNo, string _storeID, string _dlBoyID, string _rejReason, string _procesStatus, string _desc)
        {
            List<MySqlParameter> _listParams;
            MySqlHelper _objDal = new MySqlHelper();

            try
            {
                _listParams = new List<MySqlParameter>();
                _listParams.Add(new MySqlParameter("@_action", "1"));
                _listParams.Add(new MySqlParameter("@_orderNo", _orderNo));
                _listParams.Add(new MySqlParameter("@_dlboyID", _dlBoyID));
                _listParams.Add(new MySqlParameter("@_rejectedReason", _rejReason));
                _listParams.Add(new MySqlParameter("@_processStatus", _procesStatus));
                _listParams.Add(new MySqlParameter("@_storeID", _storeID));
                _listParams.Add(new MySqlParameter("@_Descripation", _desc));
                _objDal.SP_Responce_return("SP_App_Add_Order_History_Details", _listParams.ToArray());


            }
            catch (Exception ex)
            {
                int response = CommonMethods.ErrorLogEntry("SaveOrderDetailsForHistory ", "SaveOrderDetailsForHistory", ex.Message, "0", "", "MrchApp Mobile Side");

            }
        }

        /// <summary>
        /// Returns inventory update summaries for a store between the caller's FromDateId and
        /// ToDateId, using SP_Mrch_Change_OrderStatus action 5. Unlike most methods here, it logs
        /// and then rethrows exceptions instead of returning a status.
        /// </summary>
        public List<MrchInventoryUpdateInfo> MrchgetInventoryUpdateDetails(MrchRequestOrder _objInput)
        {
            MrchInventoryUpdateDetail objdetail = new MrchInventoryUpdateDetail();
            MrchInventoryUpdateInfo objinfo = new MrchInventoryUpdateInfo();
            List<MrchInventoryUpdateInfo> lstinfo = new List<MrchInventoryUpdateInfo>();
            try
            {

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 5));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                // The order number is declared with a type but no value, because this action
                // selects by store and date range.
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));

                _objListParam.Add(new MySqlParameter("@_fromdate", _objInput.FromDateId));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Format("{0:yyyy-MM-dd hh:mm:ss}", System.DateTime.Now)));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Mrch_Change_OrderStatus", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // Each row builds a new info object, so the list has one entry per result row;
                    // all values are raw text.
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {

                        objinfo = new MrchInventoryUpdateInfo();
                        objinfo.POSID = Convert.ToString(item["POSID"]);
                        objinfo.TotalNewAded = Convert.ToString(item["TotalNewAded"]);
                        objinfo.TotalUpated = Convert.ToString(item["TotalUpated"]);
                        objinfo.TotalRecors = Convert.ToString(item["TotalRecors"]);
                        objinfo.TotalVirtual = Convert.ToString(item["TotalVirtual"]);
                        objinfo.DateTime = Convert.ToString(item["DateTime"]);
                        objinfo.TotalAded = Convert.ToString(item["TotalAded"]);
                        lstinfo.Add(objinfo);
                        objdetail.list = lstinfo;

                    }

                }

            }
            catch (Exception ex)
            {
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("MrchApp->MrchgetInventoryUpdateDetails", "MrchgetInventoryUpdateDetails()", ex.Message, "0", "", "Mrch App");
                // A bare throw rethrows with the original stack trace after the error is logged.
                throw;
            }
            return lstinfo;
        }

        /// <summary>
        /// Returns one page of a store's orders between the caller's dates using
        /// SP_MrchApp_Get_NewOnGoing_Order_Details action 2. Every order goes into NewOrderList
        /// without any split by status. Customer contact and items are loaded per order, with no
        /// delivery-person lookup.
        /// </summary>
        public RetrunMerchantOrderHistory GetOrderHistoryList(MrchRequestOrder _objInput)
        {
            string _totalRecords = string.Empty;
            RetrunMerchantOrderHistory objRetun = new RetrunMerchantOrderHistory();
            MrchReturnCustomerOrderDetail _objCustDetails = new MrchReturnCustomerOrderDetail();
            List<MrchReturnCustomerOrderDetail> newlist = new List<MrchReturnCustomerOrderDetail>();
            List<MrchReturnCustomerOrderDetail> ongoinglist = new List<MrchReturnCustomerOrderDetail>();
            MrchReturnCustomerOrderItemDetails _objOrderItem = new MrchReturnCustomerOrderItemDetails();
            List<MrchReturnCustomerOrderItemDetails> lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();
            MrchReturnCustomerOrderCustomerDetails _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
            try
            {


                int Page1 = Convert.ToInt32(_objInput.pageNO);
                // Ten orders per page, as in the ongoing list: page "3" starts at offset 30.
                int offsetValue = Page1 * 10;

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_orderno", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                // The caller's date strings are passed through unchanged, so their format must be
                // one the procedure accepts.
                _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                _objListParam.Add(new MySqlParameter("@_fromdate", _objInput.FromDateId));
                _objListParam.Add(new MySqlParameter("@_CustID", "0"));
                _objListParam.Add(new MySqlParameter("@_offsetvalue", offsetValue));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_NewOnGoing_Order_Details", _objListParam.ToArray());

                // The total is read from table 1 before the loop reassigns _ds for follow-up
                // queries.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _totalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                }

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    newlist = new List<MrchReturnCustomerOrderDetail>();
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objCustDetails = new MrchReturnCustomerOrderDetail();
                        _objCustDetails.OrderID = Convert.ToString(item["OrderID"]);
                        _objCustDetails.OrderNumber = Convert.ToString(item["OrderNo"]);
                        _objCustDetails.OrderDate = string.Format("{0:MM/dd/yyyy hh:mm:ss}", Convert.ToDateTime(item["Order_Date"]));
                        _objCustDetails.CustomerID = Convert.ToString(item["CustomerID"]);
                        _objCustDetails.StoreID = Convert.ToString(item["StoreID"]);
                        _objCustDetails.ProcessStatus = Convert.ToString(item["ProcessStatus"]);
                        _objCustDetails.OrderCurrentStatus = _objCustDetails.ProcessStatus;
                        _objCustDetails.TotalUnitPrice = string.Format("{0:C}", item["Total_Unit_Price"]);
                        _objCustDetails.TotalTaxAmount = string.Format("{0:C}", item["Total_Tax_Amount"]);
                        _objCustDetails.TotalDepositAmount = string.Format("{0:C}", item["Total_Deposit_Amount"]);
                        _objCustDetails.TotalDeliveryCharge = string.Format("{0:C}", item["Total_Delivery_Charge"]);
                        _objCustDetails.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount_Amount"]);
                        _objCustDetails.TotalPaymentAmount = string.Format("{0:C}", item["Total_Payment_Amount"]);
                        _objCustDetails.TotalCouponDiscount = string.Format("{0:C}", item["Total_Coupon_Discount"]);
                        _objCustDetails.TotalDiscountAmount = string.Format("{0:C}", item["Total_Discount"]);
                        _objCustDetails.ShippingFirstName = Convert.ToString(item["Shipping_First_name"]);
                        _objCustDetails.ShippingLastName = Convert.ToString(item["Shipping_Last_name"]);
                        _objCustDetails.ShippingAddress1 = Convert.ToString(item["Shipping_Address1"]);
                        _objCustDetails.ShippingAddress2 = Convert.ToString(item["Shipping_Address2"]);
                        _objCustDetails.ShippingCity = Convert.ToString(item["Shipping_City"]);
                        _objCustDetails.Shipping_State = Convert.ToString(item["Shipping_State"]);
                        _objCustDetails.ShippingZipCode = Convert.ToString(item["Shipping_Zip"]);
                        _objCustDetails.email_address = Convert.ToString(item["email_address"]);
                        _objCustDetails.phone_number = Convert.ToString(item["phone_number"]);
                        _objCustDetails.TotalAmount = string.Format("{0:C}", item["TotalAmount"]);
                        _objCustDetails.Latitude = Convert.ToString(item["Latitude"]);
                        _objCustDetails.Longitude = Convert.ToString(item["Longitude"]);
                        _objCustDetails.ShippingAddID = Convert.ToString(item["ShippingAddID"]);
                        _objCustDetails.DelivaryboyID = Convert.ToString(item["DelivaryboyID"]);
                        _objCustDetails.OrderDeliveredDateTime = Convert.ToString(item["OrderDeliveredDateTime"]);
                        _objCustDetails.Order_Delivary_Type = Convert.ToString(item["Order_Delivary_Type"]);
                        _objCustDetails.IsPayment_Completed = Convert.ToString(item["IsPayment_Completed"]);
                        _objCustDetails.PaymentType = Convert.ToString(item["Payment_Type"]);
                        _objCustDetails.DeliveryBoyTipAmount = string.Format("{0:C}", item["Order_Tip_Amount"]);
                        _objCustDetails.DeliveryMethod = _objCustDetails.Order_Delivary_Type;
                        _objCustDetails.DeliveryTime = Convert.ToString(item["Self_Pickup_Time"]);
                        // The gift card redemption total is kept as raw text, not
                        // currency-formatted.
                        _objCustDetails.Total_GiftCard_Reddem_value = Convert.ToString(item["Total_GiftCard_Reddem_value"]);


                        // Delivery times are reformatted to month/day/year with 12-hour time and
                        // AM/PM only when present. OrderStatusDate then copies the result.
                        if (_objCustDetails.OrderDeliveredDateTime != null && _objCustDetails.OrderDeliveredDateTime != string.Empty)
                        {
                            _objCustDetails.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objCustDetails.OrderDeliveredDateTime));
                        }

                        _objCustDetails.OrderStatusDate = _objCustDetails.OrderDeliveredDateTime;

                        _objCustDetails.DoorDash_Order_Status = Convert.ToString(item["Dash_Order_Status"]);
                        _objCustDetails.dasher_Status = Convert.ToString(item["DhasherBoy_Status"]);
                        _objCustDetails.Delivery_Through_Type = Convert.ToString(item["Delivery_Through_Type"]);
                        _objCustDetails.Delivery_Through_Type_ID = Convert.ToString(item["Delivery_Through_Type_ID"]);

                        _objCustDetails.DoorDash_Orderid = Convert.ToString(item["DoorDash_Orderid"]);
                        _objCustDetails.Dasher_Driver_Url = Convert.ToString(item["DoorDash_Order_URL"]);


                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objCustDetails.OrderNumber));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objCustDetails.CustomerID));

                        // Contact details use their own DataSet. Missing columns become empty
                        // strings and only the last row is kept.
                        DataSet _ds7 = new DataSet();
                        _ds7 = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds7.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item7 in _ds7.Tables[0].Rows)
                            {
                                _objCustomerDetails = new MrchReturnCustomerOrderCustomerDetails();
                                _objCustomerDetails.CustomerID = Convert.ToString(item7["CustomerID"] == null ? string.Empty : item7["CustomerID"]);
                                _objCustomerDetails.First_Name = Convert.ToString(item7["First_Name"] == null ? string.Empty : item7["First_Name"]);
                                _objCustomerDetails.Last_Name = Convert.ToString(item7["Last_Name"] == null ? string.Empty : item7["Last_Name"]);
                                _objCustomerDetails.Phone = Convert.ToString(item7["Phone"] == null ? string.Empty : item7["Phone"]);
                                _objCustomerDetails.Email = Convert.ToString(item7["Email"] == null ? string.Empty : item7["Email"]);
                            }
                            _objCustDetails._objCustomerDetails = _objCustomerDetails;
                        }

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 2));
                        _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                        _objListParam.Add(new MySqlParameter("@_CustID", _objCustDetails.CustomerID));
                        _objListParam.Add(new MySqlParameter("@_orderno", _objCustDetails.OrderNumber));

                        // This reassigns _ds while the outer foreach continues over the first
                        // result's captured rows.
                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_MrchApp_Get_Customer_Order_Details", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            lstOfOrderItem = new List<MrchReturnCustomerOrderItemDetails>();

                            foreach (DataRow itemDetail in _ds.Tables[0].Rows)
                            {
                                _objOrderItem = new MrchReturnCustomerOrderItemDetails();
                                _objOrderItem.Brand_Name = Convert.ToString(itemDetail["BrandName"]);
                                _objOrderItem.Category_Name = Convert.ToString(itemDetail["Category_Name"]);
                                _objOrderItem.CategoryID = Convert.ToString(itemDetail["CategoryID"]);
                                _objOrderItem.BrandID = Convert.ToString(itemDetail["BrandID"]);
                                _objOrderItem.ProductID = Convert.ToString(itemDetail["ProductID"]);
                                _objOrderItem.UpcNumber = Convert.ToString(itemDetail["Upc_Code"]);
                                _objOrderItem.TaxAmount = string.Format("{0:C}", itemDetail["Tax_Amount"]);
                                _objOrderItem.Discount = string.Format("{0:C}", itemDetail["Discount"]);
                                _objOrderItem.Deposit = string.Format("{0:C}", itemDetail["Deposit_Amount"]);
                                _objOrderItem.SalesPrice = string.Format("{0:C}", itemDetail["UnitPrice"]);
                                _objOrderItem.Qty = Convert.ToString(itemDetail["Qty"]);
                                _objOrderItem.IsVirtual = Convert.ToString(itemDetail["IsVirtual"]);
                                _objOrderItem.ProductName = Convert.ToString(itemDetail["Product_Name"]);
                                _objOrderItem.ItemSize = Convert.ToString(itemDetail["size"]);
                                // Virtual items are renamed from SP_App_GetVirtualItems when a
                                // match exists, as in the other list methods.
                                if (_objOrderItem.IsVirtual == "1")
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("@_storeID", _objCustDetails.StoreID));
                                    _objListParam.Add(new MySqlParameter("@_size", "0"));
                                    _objListParam.Add(new MySqlParameter("@_itemCode", _objOrderItem.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("@_action", 2));

                                    _ds = new DataSet();
                                    _ds = objDAL.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_ds.Tables[0].Rows.Count > 0)
                                    {
                                        _objOrderItem.ProductName = Convert.ToString(_ds.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                lstOfOrderItem.Add(_objOrderItem);
                            }
                            _objCustDetails._objItemDetail = lstOfOrderItem;
                            lstOfOrderItem = null;
                        }
                        // Orders are added whether or not any item rows were found.
                        newlist.Add(_objCustDetails);
                    }
                    objRetun.NewOrderList = newlist;
                    // subTotalRecords is this page's order count, and totalRecords is the full
                    // count from table 1.
                    objRetun.subTotalRecords = Convert.ToString(newlist.Count);
                    newlist = null;
                    objRetun.totalRecords = _totalRecords;
                    objRetun.status = "Success";
                    objRetun.errorMessage = "OK";

                }
                else
                {
                    // An empty page reports totalRecords "0" and Failed, regardless of what table
                    // 1 held.
                    objRetun.totalRecords = "0";
                    objRetun.status = "Failed";
                    objRetun.errorMessage = "Record Not Found !!";

                }
            }
            catch (Exception ex)
            {
                // The response's NewOrderList is reset to an empty list, so a partial page is
                // never returned.
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("GetOrderHistoryList ", "GetOrderHistoryList()", ex.Message, _objCustDetails.StoreID, "", "Mrch Mobile Side");
                objRetun.status = "Failed";
                objRetun.errorMessage = "Get Order History Detail Successfully";
                objRetun.NewOrderList = new List<MrchReturnCustomerOrderDetail>();
            }
            return objRetun;
        }

        #endregion
        #region Reports
        /// <summary>
        /// Builds one of five sales reports from SP_MrchGetReport, with 20 rows per page. The
        /// IsFlag value picks the procedure action and the columns read. Every branch reads the
        /// total from table 1 and the page from table 2's predecessor, table 0, and reports
        /// Subrecords as the page size. Exceptions are logged and returned as Failed.
        /// </summary>
        public MrchStorReport MrchgetReportDetails(MrchRequestOrder _objInput)
        {
            MrchStorReport objr = new MrchStorReport();
            List<MrchStoreProductSelesReport> lstoc = new List<MrchStoreProductSelesReport>();
            try
            {
                string TotalRecords = string.Empty;
                // Both dates are parsed in the current culture and rewritten as "yyyy-MM-dd
                // HH:mm:ss" with a 24-hour clock, so the procedure always receives one format. An
                // unparsable date throws and goes to the catch block.
                _objInput.FromDateId = Convert.ToDateTime(_objInput.FromDateId).ToString("yyyy-MM-dd HH:mm:ss");
                _objInput.ToDateId = Convert.ToDateTime(_objInput.ToDateId).ToString("yyyy-MM-dd HH:mm:ss");
                // Report pages hold 20 rows, so page "3" starts at offset 60.
                int offsetValue = Convert.ToInt32(_objInput.pageNO) * 20;
                // The flag maps to procedure actions as follows: "1" to 4, "2" to 6, "3" to 3 and
                // "4" to 1. Any other value, including empty, uses action 2 with the request's
                // category and brand ids.
                if (_objInput.IsFlag == "1")
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 4));
                    _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("@_frmdate", _objInput.FromDateId));
                    _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                    // Category and brand are declared with a type but no value in flags 1 to 4, so
                    // the procedure gets no category or brand filter.
                    _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_orderno", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_ofsetValue", offsetValue));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_MrchGetReport", _objListParam.ToArray());

                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TotalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                    }

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {
                            MrchStoreProductSelesReport objop = new MrchStoreProductSelesReport();
                            objop.CustName = Convert.ToString(item["First_Name"]);
                            objop.EmailID = Convert.ToString(item["Email"]);
                            objop.MobileNumber = Convert.ToString(item["Phone"]);
                            // Flag 1 rows carry no rejection reason column, so a "-" placeholder
                            // fills the field.
                            objop.RejectReason = "-";
                            objop.Date = Convert.ToString(item["Order_Date"]);
                            objop.QTY = Convert.ToString(item["totalqty"]);
                            objop.Price = Convert.ToString(item["SalesPrice"]);
                            objop.Discount = Convert.ToString(item["Discount"]);
                            objop.Deposite = Convert.ToString(item["Deposite"]);
                            objop.CouponRedeem = Convert.ToString(item["CouponRedeem"]);
                            objop.TotalAmount = Convert.ToString(item["TotalAmount"]);
                            objop.OrderNo = Convert.ToString(item["OrderNo"]);
                            objop.tax = Convert.ToString(item["tax"]);
                            lstoc.Add(objop);
                        }
                        objr._objreturn = lstoc;
                        // When table 0 had rows, lstoc is non-empty here, so Subrecords is always
                        // set to the number of rows on this page.
                        if (lstoc.Count > 0)
                        {
                            if (objr._objreturn.Count > 0)
                            {
                                objr.Subrecords = objr._objreturn.Count.ToString();
                            }
                        }
                        else
                        {
                            objr.Subrecords = objr._objreturn.Count.ToString();
                        }
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Success";
                        objr.errorMessage = "OK";
                    }
                    else
                    {
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Failed";
                        objr.errorMessage = "Record Not Found.";
                        objr.Subrecords = "0";
                    }
                }
                else if (_objInput.IsFlag == "2")
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 6));
                    _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("@_frmdate", _objInput.FromDateId));
                    _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                    _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_orderno", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_ofsetValue", offsetValue));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_MrchGetReport", _objListParam.ToArray());

                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TotalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                    }

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {
                            MrchStoreProductSelesReport objop = new MrchStoreProductSelesReport();
                            objop.CustName = Convert.ToString(item["First_Name"]);
                            objop.EmailID = Convert.ToString(item["Email"]);
                            objop.MobileNumber = Convert.ToString(item["Phone"]);
                            // Flag 2 is the only customer-level report that reads RejectReason
                            // from the row, and its success message is "Reject Order List".
                            objop.RejectReason = Convert.ToString(item["RejectReason"]);
                            objop.Date = Convert.ToString(item["Order_Date"]);
                            objop.QTY = Convert.ToString(item["totalqty"]);
                            objop.Price = Convert.ToString(item["SalesPrice"]);
                            objop.Discount = Convert.ToString(item["Discount"]);
                            objop.Deposite = Convert.ToString(item["Deposite"]);
                            objop.CouponRedeem = Convert.ToString(item["CouponRedeem"]);
                            objop.TotalAmount = Convert.ToString(item["TotalAmount"]);
                            objop.OrderNo = Convert.ToString(item["OrderNo"]);
                            objop.tax = Convert.ToString(item["tax"]);
                            lstoc.Add(objop);
                        }
                        objr._objreturn = lstoc;
                        if (lstoc.Count > 0)
                        {
                            if (objr._objreturn.Count > 0)
                            {
                                objr.Subrecords = objr._objreturn.Count.ToString();
                            }
                        }
                        else
                        {
                            objr.Subrecords = objr._objreturn.Count.ToString();
                        }
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Success";
                        objr.errorMessage = "Reject Order List";
                    }
                    else
                    {
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Failed";
                        objr.errorMessage = "Record Not Found.";
                        objr.Subrecords = "0";
                    }
                }
                else if (_objInput.IsFlag == "3")
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 3));
                    _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("@_frmdate", _objInput.FromDateId));
                    _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                    _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_orderno", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_ofsetValue", offsetValue));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_MrchGetReport", _objListParam.ToArray());

                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TotalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                    }

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {
                            MrchStoreProductSelesReport objop = new MrchStoreProductSelesReport();
                            // Flag 3 rows carry no customer or order columns. They add
                            // Deliverycharge and Tip_Amount to the usual money columns.
                            objop.Date = Convert.ToString(item["Order_Date"]);
                            objop.QTY = Convert.ToString(item["totalqty"]);
                            objop.Price = Convert.ToString(item["SalesPrice"]);
                            objop.Discount = Convert.ToString(item["Discount"]);
                            objop.Deposite = Convert.ToString(item["Deposite"]);
                            objop.CouponRedeem = Convert.ToString(item["CouponRedeem"]);
                            objop.TotalAmount = Convert.ToString(item["TotalAmount"]);
                            objop.tax = Convert.ToString(item["tax"]);
                            objop.Deliverycharge = Convert.ToString(item["Deliverycharge"]);
                            objop.Tip_Amount = Convert.ToString(item["Tip_Amount"]);
                            lstoc.Add(objop);
                        }
                        objr._objreturn = lstoc;
                        if (lstoc.Count > 0)
                        {
                            if (objr._objreturn.Count > 0)
                            {
                                objr.Subrecords = objr._objreturn.Count.ToString();
                            }
                        }
                        else
                        {
                            objr.Subrecords = objr._objreturn.Count.ToString();
                        }
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Success";
                        objr.errorMessage = "OK";
                    }
                    else
                    {
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Failed";
                        objr.errorMessage = "Record Not Found.";
                        objr.Subrecords = "0";
                    }
                }
                else if (_objInput.IsFlag == "4")
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 1));
                    _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("@_frmdate", _objInput.FromDateId));
                    _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                    _objListParam.Add(new MySqlParameter("@_cid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_bid", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("@_orderno", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_ofsetValue", offsetValue));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_MrchGetReport", _objListParam.ToArray());

                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TotalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                    }

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {
                            MrchStoreProductSelesReport objop = new MrchStoreProductSelesReport();
                            // Flag 4 rows are product-level with category, brand and product
                            // names; CouponRedeem is left empty because these rows carry no coupon
                            // column.
                            objop.CategoryName = Convert.ToString(item["Category_Name"]);
                            objop.BrandName = Convert.ToString(item["BrandName"]);
                            objop.ProductName = Convert.ToString(item["Product_Name"]);
                            objop.QTY = Convert.ToString(item["totalqty"]);
                            objop.Price = Convert.ToString(item["SalesPrice"]);
                            objop.Discount = Convert.ToString(item["Discount"]);
                            objop.Deposite = Convert.ToString(item["Deposite"]);
                            objop.CouponRedeem = string.Empty;
                            objop.TotalAmount = Convert.ToString(item["TotalAmount"]);
                            objop.tax = Convert.ToString(item["tax"]);
                            lstoc.Add(objop);
                        }
                        objr._objreturn = lstoc;
                        if (lstoc.Count > 0)
                        {
                            if (objr._objreturn.Count > 0)
                            {
                                objr.Subrecords = objr._objreturn.Count.ToString();
                            }
                        }
                        else
                        {
                            objr.Subrecords = objr._objreturn.Count.ToString();
                        }
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Success";
                        objr.errorMessage = "OK";
                    }
                    else
                    {
                        objr.TotalRecords = TotalRecords;
                        // Unlike the other branches, an empty flag 4 result keeps status Success
                        // with "Record Not Found." and a Subrecords of "0".
                        objr.status = "Success";
                        objr.errorMessage = "Record Not Found.";
                        objr.Subrecords = "0";
                    }
                }
                else
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 2));
                    _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("@_frmdate", _objInput.FromDateId));
                    _objListParam.Add(new MySqlParameter("@_todate", _objInput.ToDateId));
                    // The fallback report filters by category and brand. Both must parse as Int32,
                    // and a non-numeric id throws and goes to the catch block.
                    _objListParam.Add(new MySqlParameter("@_cid", Convert.ToInt32(_objInput.CategoryID)));
                    _objListParam.Add(new MySqlParameter("@_bid", Convert.ToInt32(_objInput.BrandID)));
                    _objListParam.Add(new MySqlParameter("@_orderno", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_ofsetValue", offsetValue));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_MrchGetReport", _objListParam.ToArray());

                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TotalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                    }

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item in _ds.Tables[0].Rows)
                        {
                            MrchStoreProductSelesReport objop = new MrchStoreProductSelesReport();
                            objop.CategoryName = Convert.ToString(item["Category_Name"]);
                            objop.BrandName = Convert.ToString(item["BrandName"]);
                            objop.ProductName = Convert.ToString(item["Product_Name"]);
                            objop.QTY = Convert.ToString(item["totalqty"]);
                            objop.Price = Convert.ToString(item["SalesPrice"]);
                            objop.Discount = Convert.ToString(item["Discount"]);
                            objop.Deposite = Convert.ToString(item["Deposite"]);
                            objop.CouponRedeem = string.Empty;
                            objop.TotalAmount = Convert.ToString(item["TotalAmount"]);
                            objop.tax = Convert.ToString(item["tax"]);
                            lstoc.Add(objop);
                        }
                        objr._objreturn = lstoc;
                        if (lstoc.Count > 0)
                        {
                            if (objr._objreturn.Count > 0)
                            {
                                objr.Subrecords = objr._objreturn.Count.ToString();
                            }
                        }
                        else
                        {
                            objr.Subrecords = objr._objreturn.Count.ToString();
                        }
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Success";
                        objr.errorMessage = "OK";
                    }
                    else
                    {
                        objr.TotalRecords = TotalRecords;
                        objr.status = "Failed";
                        objr.errorMessage = "Record Not Found.";
                        objr.Subrecords = "0";
                    }
                }
                // Reassigning the list after the branches ensures an empty result returns an empty
                // list rather than leaving _objreturn unset.
                objr._objreturn = lstoc;

            }
            catch (Exception ex)
            {
                int _errorLogId = CommonMethods.ErrorLogEntryPanel("Store->MrchgetReportDetails", "MrchgetReportDetails()", ex.Message, "0", "", "Store Admin Panel");
                objr.status = "Failed";
                objr.errorMessage = "Something went wrong, Please try again !!";
            }
            return objr;
        }
        #endregion

        #region Coupon

        /// <summary>
        /// Returns all coupons for a store from SP_Store_Coupon_Details, formatted for display.
        /// There is no try block, so database or conversion errors propagate to the caller. When no
        /// rows come back, the method returns an empty list.
        /// </summary>
        public List<MrchStoreCouponCodeDetails> MrchGetCouponCodeDetails(MrchRequestOrder _objInput)
        {
            MrchStoreCouponCodeDetails _objDetail = new MrchStoreCouponCodeDetails();
            List<MrchStoreCouponCodeDetails> lstDetail = new List<MrchStoreCouponCodeDetails>();

            _objListParam = new List<MySqlParameter>();
            // This parameter name has no "@" prefix, unlike most calls in this class.
            _objListParam.Add(new MySqlParameter("storeID", _objInput.StoreID));
            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_Coupon_Details", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objDetail.StoreID = _dr["StoreID"].ToString();
                    _objDetail.CouponCodeID = _dr["CouponID"].ToString();
                    // Blank validity dates stay empty rather than being parsed. Filled ones are
                    // shown as month/day/year with no time.
                    if (_dr["Exp_Date_From"].ToString() != "")
                    {
                        _objDetail.ExpDateFrom = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Exp_Date_From"]));
                    }
                    else
                    {
                        _objDetail.ExpDateFrom = string.Empty;
                    }

                    if (_dr["Exp_Date_To"].ToString() != "")
                    {
                        _objDetail.ExpDateTo = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Exp_Date_To"]));
                    }
                    else
                    {
                        _objDetail.ExpDateTo = string.Empty;
                    }
                    _objDetail.CouponTitle = _dr["Coupon_Title"].ToString();
                    _objDetail.CouponCode = _dr["Coupon_No"].ToString();
                    // A blank flat discount is shown as zero currency, so under en-US an empty
                    // column gives "$0.00" and 5 gives "$5.00".
                    _objDetail.DiscountFlat = string.Format("{0:C}", Convert.ToDouble((_dr["Discount_Flat"].ToString() == "" ? "0" : _dr["Discount_Flat"].ToString())));
                    // The percentage is shown as a number followed by a percent sign, so 10
                    // becomes "10%" and 12.5 becomes "12.5%".
                    _objDetail.DiscountPercent = string.Format("{0}%", Convert.ToDouble((_dr["Discount_Percent"].ToString())));
                    _objDetail.MinOrderAmount = string.Format("{0:C}", Convert.ToDouble((_dr["Min_Order_Amount"].ToString() == "" ? "0" : _dr["Min_Order_Amount"].ToString())));
                    _objDetail.UseMultiple = _dr["Use_Multiple"].ToString();
                    _objDetail.CoupanStatus = _dr["Status"].ToString();
                    // The key fields are blanked on every entry before the list is returned.
                    _objDetail.AppKey = string.Empty;
                    _objDetail.AuthKey = string.Empty;

                    _objDetail.status = "Success";
                    _objDetail.errorMessage = "Get Coupon List Successfully";

                    lstDetail.Add(_objDetail);
                    // A fresh object is created after each Add, so every list entry is a separate
                    // instance rather than one object added many times.
                    _objDetail = new MrchStoreCouponCodeDetails();
                }

            }
            else
            {
                _objDetail.status = "Failed";
                _objDetail.errorMessage = "Coupon Not Found.";
            }
            return lstDetail;
        }

        /// <summary>
        /// Inserts a coupon when CouponCodeID is null, empty or "0", and otherwise updates the
        /// coupon with that id. Exactly one discount kind is stored: flat when DiscountFlat holds a
        /// nonzero amount, percent otherwise. There is no try block, so parse or database errors
        /// reach the caller.
        /// </summary>
        public MrchResponceCommonCls SaveUpdateCouponCodeDetails(_StoreCouponCodeDetails _objInput)
        {
            MrchResponceCommonCls retObj = new MrchResponceCommonCls();
            if (_objInput.CouponCodeID == null || _objInput.CouponCodeID == "0" || _objInput.CouponCodeID == "")
            {
                // The duplicate check looks only at coupons with Status 1 in the same store. A
                // number used only by inactive coupons can be inserted again.
                string _pre_query = "Select * from tbl_coupon_master where StoreID=@storeID and Coupon_No=@couponNo and Status=1";
                _ds = new DataSet();
                _ds = ExecuteQueryDataSet(_pre_query, new MySqlParameter("@storeID", _objInput.StoreID), new MySqlParameter("@couponNo", _objInput.CouponCode));
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Coupon Already Excist";
                }
                else
                {
                    string _query1 = string.Empty;
                    List<MySqlParameter> _couponParams = new List<MySqlParameter>();
                    _couponParams.Add(new MySqlParameter("@storeID", _objInput.StoreID));
                    _couponParams.Add(new MySqlParameter("@couponNo", _objInput.CouponCode));
                    _couponParams.Add(new MySqlParameter("@couponTitle", _objInput.CouponTitle));
                    _couponParams.Add(new MySqlParameter("@useMultiple", _objInput.UseMultiple));

                    // The flat path needs a DiscountFlat that is non-empty, not "0" and not zero
                    // as a decimal. For example "5" stores a flat discount, while "0.00" falls
                    // through to the percent path. A non-numeric value throws FormatException.
                    if (_objInput.DiscountFlat != string.Empty && _objInput.DiscountFlat != null && _objInput.DiscountFlat != "0" && Convert.ToDecimal(_objInput.DiscountFlat) != 0)
                    {
                        _query1 = "insert into tbl_coupon_master(StoreID,Coupon_No,Coupon_Title,Discount_Flat,Use_Multiple,Exp_Date_From,Exp_Date_To,Status,Min_Order_Amount) values(@storeID,@couponNo,@couponTitle,@discount,@useMultiple,@expDateFrom,@expDateTo,1,@minOrderAmount)";
                        _couponParams.Add(new MySqlParameter("@discount", _objInput.DiscountFlat));
                    }
                    else
                    {
                        _query1 = "insert into tbl_coupon_master(StoreID,Coupon_No,Coupon_Title,Discount_Percent,Use_Multiple,Exp_Date_From,Exp_Date_To,Status,Min_Order_Amount) values(@storeID,@couponNo,@couponTitle,@discount,@useMultiple,@expDateFrom,@expDateTo,1,@minOrderAmount)";
                        _couponParams.Add(new MySqlParameter("@discount", _objInput.DiscountPercent));
                    }
                    // Dates are parsed in the current culture and stored as yyyy-MM-dd, so any
                    // time of day is dropped.
                    _couponParams.Add(new MySqlParameter("@expDateFrom", string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateFrom))));
                    _couponParams.Add(new MySqlParameter("@expDateTo", string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateTo))));
                    _couponParams.Add(new MySqlParameter("@minOrderAmount", Convert.ToDecimal(_objInput.MinOrderAmount)));
                    ExecuteQueryNonQuery(_query1, _couponParams.ToArray());
                    retObj.status = "Success";
                    retObj.errorMessage = "Record saved successfully";
                }
            }
            else
            {
                string _query2 = string.Empty;
                // The id must parse as Int64. A non-numeric id throws before any query runs.
                Int64 _CoupanID = Convert.ToInt64(_objInput.CouponCodeID);
                List<MySqlParameter> _couponParams = new List<MySqlParameter>();
                if (_objInput.DiscountFlat != string.Empty && _objInput.DiscountFlat != null && _objInput.DiscountFlat != "0" && Convert.ToDecimal(_objInput.DiscountFlat) != 0)
                {
                    // Each update writes one discount column and sets the other to 0, so switching
                    // a coupon from percent to flat clears the old percent, and the reverse also
                    // holds.
                    _query2 = "update tbl_coupon_master set Coupon_No=@couponNo,Coupon_Title=@couponTitle,Discount_Flat=@discount,Discount_Percent=0,Use_Multiple=@useMultiple,Exp_Date_From=@expDateFrom,Exp_Date_To=@expDateTo,Min_Order_Amount=@minOrderAmount where CouponID=@couponID";
                    _couponParams.Add(new MySqlParameter("@discount", _objInput.DiscountFlat));
                }
                else
                {
                    _query2 = "update tbl_coupon_master set Coupon_No=@couponNo,Coupon_Title=@couponTitle,Discount_Percent=@discount,Discount_Flat=0,Use_Multiple=@useMultiple,Exp_Date_From=@expDateFrom,Exp_Date_To=@expDateTo,Min_Order_Amount=@minOrderAmount where CouponID=@couponID";
                    _couponParams.Add(new MySqlParameter("@discount", _objInput.DiscountPercent));
                }
                _couponParams.Add(new MySqlParameter("@couponNo", _objInput.CouponCode));
                _couponParams.Add(new MySqlParameter("@couponTitle", _objInput.CouponTitle));
                _couponParams.Add(new MySqlParameter("@useMultiple", _objInput.UseMultiple));
                _couponParams.Add(new MySqlParameter("@expDateFrom", string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateFrom))));
                _couponParams.Add(new MySqlParameter("@expDateTo", string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateTo))));
                _couponParams.Add(new MySqlParameter("@minOrderAmount", _objInput.MinOrderAmount));
                _couponParams.Add(new MySqlParameter("@couponID", _CoupanID));

                int _responce = ExecuteQueryNonQuery(_query2, _couponParams.ToArray());
                // Success requires exactly one affected row. An id that matches no coupon reports
                // "Data Not Updated".
                if (_responce == 1)
                {
                    retObj.status = "Success";
                    retObj.errorMessage = "Record updated successfully";
                }
                else
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Data Not Updated";
                }
            }
            return retObj;
        }

        /// <summary>
        /// Sets a coupon's Status to the caller's IsActive value. It reports success only when
        /// exactly one row is affected, and logs exceptions under the request's AppKey.
        /// </summary>
        public MrchResponceCommonCls MrchactiveDeactiveCoupan(MrchIsActiveDeactiveCoupon _objInput)
        {
            MrchResponceCommonCls retObj = new MrchResponceCommonCls();
            try
            {
                string _query = "Update tbl_coupon_master set Status=@status where CouponID=@couponID";
                int reslt = ExecuteQueryNonQuery(_query, new MySqlParameter("@status", _objInput.IsActive), new MySqlParameter("@couponID", _objInput.CouponID));
                if (reslt == 1)
                {

                    retObj.status = "Success";
                    retObj.errorMessage = "Data Successfully Saved";
                }
                else
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Something went wrong, Please try again !!";
                }
            }
            catch (Exception ex)
            {
                int response = CommonMethods.ErrorLogEntryPanel("MrchactiveDeactiveCoupan ", "MrchactiveDeactiveCoupan", ex.Message, "", _objInput.AppKey, "Mrch App");
                retObj.status = "Failed";
                retObj.errorMessage = "Something went wrong, Please try again !!";
            }
            return retObj;
        }

        #endregion

        #region NewAccTexCode

        /// <summary>
        /// Lists a store's tax codes using SP_Store_InsertTaxCode action 5. The code, percentage,
        /// description and id fields hold placeholder values this action does not filter on. An
        /// empty result still reports Success, with an empty list.
        /// </summary>
        public MrchReturnTaxCode MrchTaxCodeList(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCode retObj = new MrchReturnTaxCode();
            MrchTaxCodeMaster obj = new MrchTaxCodeMaster();
            List<MrchTaxCodeMaster> lstOfobj = new List<MrchTaxCodeMaster>();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@TaxCode_1", "0"));
            _objListParam.Add(new MySqlParameter("@Percentage_1", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@Description", ""));
            _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_action", 5));
            _objListParam.Add(new MySqlParameter("@_id", MySqlDbType.Decimal));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_InsertTaxCode", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    obj = new MrchTaxCodeMaster();
                    obj.Description = _dr["Description"].ToString();
                    obj.TaxCode = _dr["TaxCode"].ToString();
                    obj.Percentage = _dr["Percentage"].ToString();
                    obj.ID = _dr["ID"].ToString();
                    lstOfobj.Add(obj);
                }
            }
            if (lstOfobj.Count > 0)
            {
                retObj.status = "Success";
                retObj.errorMessage = "Get Taxcode List Successfully";
                retObj.objTaxCode = lstOfobj;
            }
            else
            {
                retObj.status = "Success";
                retObj.errorMessage = "Record Not Found !!";
                retObj.objTaxCode = new List<MrchTaxCodeMaster>();
            }
            return retObj;
        }

        /// <summary>
        /// Deletes a tax code in two calls. DeleteTaxCode action 1 returns rows when the code is
        /// still used by a tax code setting, in which case deletion is refused. Otherwise action 2
        /// removes it, and its result is not checked before Success is reported.
        /// </summary>
        public MrchReturnTaxCode MrchDeleteTaxCode(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCode retobj = new MrchReturnTaxCode();
            TaxCodeMaster obj = new TaxCodeMaster();
            List<TaxCodeMaster> lstOfobj = new List<TaxCodeMaster>();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 1));
            _objListParam.Add(new MySqlParameter("@id", _objInput.Id));
            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("DeleteTaxCode", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                retobj.status = "Failed";
                retobj.errorMessage = "Texcode is Used in Texcode Setting. You can not delete this Tax code.";
            }
            else
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@id", _objInput.Id));
                objDAL.SP_Responce_return("DeleteTaxCode", _objListParam.ToArray());
                retobj.status = "Success";
                retobj.errorMessage = "Record Deleted Successfully !!";
            }
            return retobj;
        }

        /// <summary>
        /// Inserts a tax code (action 1) when ID is null, empty or "0", and otherwise updates the
        /// code with that id (action 2). Percentage must parse as a decimal and StoreID as an
        /// Int32, or the conversion throws to the caller.
        /// </summary>
        public MrchReturnTaxCode MrchInsertTaxCode(MrchTaxCodeMaster objInput)
        {
            MrchReturnTaxCode retObj = new MrchReturnTaxCode();

            if (objInput.ID == "" || objInput.ID == null || objInput.ID == string.Empty || objInput.ID == "0")
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@TaxCode_1", objInput.TaxCode));
                _objListParam.Add(new MySqlParameter("@Percentage_1", Convert.ToDecimal(objInput.Percentage)));
                _objListParam.Add(new MySqlParameter("@Description", objInput.Description));
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(objInput.StoreID)));
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_id", MySqlDbType.Decimal));

                int response = objDAL.SP_Responce_return("SP_Store_InsertTaxCode", _objListParam.ToArray());
                if (response == 1)
                {
                    retObj.status = "Success";
                    retObj.errorMessage = "Record Saved Successfully !!";
                }
                else
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            else
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@TaxCode_1", objInput.TaxCode));
                _objListParam.Add(new MySqlParameter("@Percentage_1", Convert.ToDecimal(objInput.Percentage)));
                _objListParam.Add(new MySqlParameter("@Description", objInput.Description));
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(objInput.StoreID)));
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_id", Convert.ToInt32(objInput.ID)));

                int response = objDAL.SP_Responce_return("SP_Store_InsertTaxCode", _objListParam.ToArray());
                if (response == 1)
                {
                    retObj.status = "Success";
                    retObj.errorMessage = "Record Updated Successfully !!";
                }
                else
                {
                    retObj.status = "Success";
                    retObj.errorMessage = "Record Updated Successfully !!";
                }
            }

            return retObj;
        }

        #region CategoryList
        /// <summary>
        /// Returns categories as id, name and short description. With no store id, or "0", it
        /// returns every row of tbl_category_master. With a store id, it returns only categories
        /// that have products in that store. There is no try block, so query errors reach the
        /// caller.
        /// </summary>
        public List<MrchCategoryMaster> MrchGetCategoryList(string StoreID = "")
        {
            MrchCategoryMaster obj = new MrchCategoryMaster();
            List<MrchCategoryMaster> lstCategory = new List<MrchCategoryMaster>();
            string _query = "SELECT * FROM tbl_category_master";

            if (!string.IsNullOrEmpty(StoreID) && StoreID != "0")
            {
                // The store query joins products to categories, keeps categories with
                // NoDisplayInApp = 1, removes repeats with distinct, and orders by category name.
                _query = "select distinct(STP.categoryID),CTM.CategoryID as CategoryID,CTM.Category_Name,CTM.ImagePath,CTM.TaxID,CTM.Title,CTM.Small_Description,CTM.Display_Order  from tbl_product_store_master STP inner join tbl_Category_master as  CTM on  CTM.categoryID = STP.categoryID   where STP.StoreID = @storeID  and CTM.NoDisplayInApp = 1 order by CTM.Category_Name;";
            }
            _ds = new DataSet();
            // @storeID is always supplied, even for the unfiltered query that does not reference
            // it. An empty store id is passed as an empty string.
            _ds = ExecuteQueryDataSet(_query, new MySqlParameter("@storeID", StoreID));
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    obj.CategoryID = _dr["CategoryID"].ToString();
                    obj.Category_Name = _dr["Category_Name"].ToString();
                    obj.Small_Description = _dr["Small_Description"].ToString();
                    lstCategory.Add(obj);
                    // A new object is created after each Add so every list entry is a separate
                    // instance.
                    obj = new MrchCategoryMaster();
                }

            }
            else
            {
                obj.status = "Failed";
                obj.errorMessage = "Coupon Not Found.";
            }
            return lstCategory;

        }
        #endregion

        /// <summary>
        /// Builds the tax settings screen from three lists: the store's category-to-tax-code
        /// settings (SP_Mrch_TaxCodeSettingList action 1), the store's tax codes
        /// (SP_Store_InsertTaxCode action 5) and every category. It always reports Success, even
        /// when all lists are empty.
        /// </summary>
        public MrchReturnTaxCodesetting MrchTaxCodeSettingList(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCodesetting retObj = new MrchReturnTaxCodesetting();
            MrchTaxCodeSetting obj = new MrchTaxCodeSetting();
            List<MrchTaxCodeSetting> lstOfobj = new List<MrchTaxCodeSetting>();

            _objListParam = new List<MySqlParameter>();
            // For action 1 the store id travels in the @ID slot, and the category and store slots
            // are declared with a type but no value.
            _objListParam.Add(new MySqlParameter("@ID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_action", 1));
            _objListParam.Add(new MySqlParameter("@_catID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@_storeid", MySqlDbType.Decimal));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Mrch_TaxCodeSettingList", _objListParam.ToArray());

            if (_ds != null)
            {
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        obj = new MrchTaxCodeSetting();
                        obj.CategoryID = dr["CategoryID"].ToString();
                        obj.StoreID = dr["StoreID"].ToString();
                        obj.TaxCode = dr["TaxCode"].ToString();
                        obj.TaxCodeID = dr["TaxCodeID"].ToString();
                        obj.CategoryName = dr["Category_Name"].ToString();
                        // Percentages are shown with the N format, which in en-US gives two
                        // decimals and group separators: 7 becomes "7.00" and 8.25 stays "8.25".
                        obj.Percentage = string.Format("{0:N}", Convert.ToDouble(dr["Percentage"].ToString()));
                        obj.ID = dr["ID"].ToString();
                        lstOfobj.Add(obj);
                    }
                }
            }

            MrchTaxCodeMaster objTex = new MrchTaxCodeMaster();
            List<MrchTaxCodeMaster> lstOfObject = new List<MrchTaxCodeMaster>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@TaxCode_1", "0"));
            _objListParam.Add(new MySqlParameter("@Percentage_1", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@Description", ""));
            _objListParam.Add(new MySqlParameter("@_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_action", 5));
            _objListParam.Add(new MySqlParameter("@_id", MySqlDbType.Decimal));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_InsertTaxCode", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    objTex = new MrchTaxCodeMaster();
                    objTex.Description = _dr["Description"].ToString();
                    objTex.TaxCode = _dr["TaxCode"].ToString();
                    objTex.Percentage = _dr["Percentage"].ToString();
                    objTex.ID = _dr["ID"].ToString();
                    lstOfObject.Add(objTex);
                }
            }


            retObj.status = "Success";
            retObj.errorMessage = "get list successfully!";
            retObj.objTaxCodesetting = lstOfobj;
            retObj.objTaxCode = lstOfObject;
            // Called without a store id, so the category list is the whole category table and not
            // just the store's categories. This call also reassigns _ds after this method has
            // finished reading it.
            retObj.objCategorylist = MrchGetCategoryList();
            return retObj;
        }

        /// <summary>
        /// Deletes one tax code setting by id. Success requires the helper to return exactly 1; any
        /// other value reports the generic failure text.
        /// </summary>
        public MrchReturnTaxCodesetting MrchDeleteTaxCodeSetting(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCodesetting retObj = new MrchReturnTaxCodesetting();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", _objInput.Id));
            int response = objDAL.SP_Responce_return("SP_DeleteTaxCodeSetting", _objListParam.ToArray());
            if (response == 1)
            {
                retObj.status = "Success";
                retObj.errorMessage = "Record Deleted Successfully !!";
            }
            else
            {
                retObj.status = "Failed";
                retObj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return retObj;
        }

        /// <summary>
        /// Inserts a category tax setting when ID is null, empty or "0", and otherwise updates the
        /// setting with that id. Both paths first replace the caller's TaxCode and Percentage with
        /// the values stored for TaxCodeID, so the setting always copies the master tax code.
        /// </summary>
        public MrchReturnTaxCodesetting MrchInsertTaxCodeSetting(MrchTaxCodeSetting objInput)
        {

            int response = 0;
            MrchReturnTaxCodesetting retObj = new MrchReturnTaxCodesetting();

            if (objInput.ID == null || objInput.ID == string.Empty || objInput.ID == "0")
            {
                // GetDetails returns 1 when this store already has a setting for the category, and
                // then the insert is refused. Only the insert path runs this check.
                int response1 = GetDetails(objInput);
                if (response1 == 1)
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Tax With This Category Is Allready Exist !!";
                    return retObj;
                }

                else
                {
                    _objListParam = new List<MySqlParameter>();
                    // TaxCodeID must parse as Int32. GetTaxCodeByID then supplies the stored code
                    // and percentage.
                    _objListParam.Add(new MySqlParameter("@ID", Convert.ToInt32(objInput.TaxCodeID)));

                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("GetTaxCodeByID", _objListParam.ToArray());
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // If GetTaxCodeByID returns no row, the caller's own TaxCode and
                        // Percentage are kept and must still parse as a decimal in the next step.
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            objInput.TaxCode = dr["TaxCode"].ToString();
                            objInput.Percentage = dr["Percentage"].ToString();
                        }
                    }
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@TaxCode", objInput.TaxCode));
                    _objListParam.Add(new MySqlParameter("@Percentage", Convert.ToDecimal(objInput.Percentage)));
                    _objListParam.Add(new MySqlParameter("@StoreID", Convert.ToInt32(objInput.StoreID)));
                    _objListParam.Add(new MySqlParameter("@CategoryID", Convert.ToInt32(objInput.CategoryID)));
                    _objListParam.Add(new MySqlParameter("@TaxCodeID", Convert.ToInt32(objInput.TaxCodeID)));

                    response = objDAL.SP_Responce_return("SP_Mrch_InsertTaxCodeSetting", _objListParam.ToArray());
                    if (response == 1)
                    {
                        retObj.status = "Success";
                        retObj.errorMessage = "Record Saved Successfully !!";
                    }
                    else
                    {
                        retObj.status = "Failed";
                        retObj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                    }
                }

            }
            else
            {
                // The update path runs no duplicate check, so it can point a setting to any
                // category and tax code.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@ID", Convert.ToInt32(objInput.TaxCodeID)));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("GetTaxCodeByID", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objInput.TaxCode = dr["TaxCode"].ToString();
                        objInput.Percentage = dr["Percentage"].ToString();
                    }
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@ID", Convert.ToInt32(objInput.ID)));
                _objListParam.Add(new MySqlParameter("@TaxCode", objInput.TaxCode));
                _objListParam.Add(new MySqlParameter("@Percentage", Convert.ToDecimal(objInput.Percentage)));
                _objListParam.Add(new MySqlParameter("@StoreID", Convert.ToInt32(objInput.StoreID)));
                _objListParam.Add(new MySqlParameter("@CategoryID", Convert.ToInt32(objInput.CategoryID)));
                _objListParam.Add(new MySqlParameter("@TaxCodeID", Convert.ToInt32(objInput.TaxCodeID)));

                response = objDAL.SP_Responce_return("SP_Mrch_UpdateTaxCodeSetting", _objListParam.ToArray());
                if (response == 1)
                {
                    retObj.status = "Success";
                    retObj.errorMessage = "Record Updated Successfully !!";
                }
                else
                {
                    retObj.status = "Failed";
                    retObj.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";

                }
            }

            return retObj;
        }

        public int GetDetails(MrchTaxCodeSetting objInput)
        {
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_action", 2));
            _objListParam.Add(new MySqlParameter("@_catID", objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("@_storeid", objInput.StoreID));

            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Mrch_TaxCodeSettingList", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region QueryHelpers

        /// <summary>
        /// Runs a parameterized inline query and returns every result table. The connection is
        /// disposed by the using block, and MySqlDataAdapter.Fill opens and closes it itself, so no
        /// explicit Open is needed.
        /// </summary>
        private DataSet ExecuteQueryDataSet(string _query, params MySqlParameter[] _params)
        {
            DataSet _dsResult = new DataSet();
            using (MySqlConnection _conn = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand _cmd = new MySqlCommand(_query, _conn);
                foreach (MySqlParameter _param in _params)
                {
                    // A null parameter value is replaced with an empty string, so SQL comparisons
                    // see '' and not NULL. This changes the caller's MySqlParameter objects in
                    // place.
                    if (_param.Value == null)
                        _param.Value = string.Empty;
                    _cmd.Parameters.Add(_param);
                }
                MySqlDataAdapter _da = new MySqlDataAdapter(_cmd);
                _da.Fill(_dsResult);
            }
            return _dsResult;
        }

        /// <summary>
        /// Runs a parameterized inline statement and returns the affected-row count from
        /// ExecuteNonQuery. Callers compare it to 1 to decide success. The connection is opened
        /// explicitly and disposed by the using block.
        /// </summary>
        private int ExecuteQueryNonQuery(string _query, params MySqlParameter[] _params)
        {
            using (MySqlConnection _conn = new MySqlConnection(CommonMethods._ConStr))
            {
                _conn.Open();
                MySqlCommand _cmd = new MySqlCommand(_query, _conn);
                foreach (MySqlParameter _param in _params)
                {
                    // As in the query helper, null values become empty strings before the
                    // parameters are attached.
                    if (_param.Value == null)
                        _param.Value = string.Empty;
                    _cmd.Parameters.Add(_param);
                }
                return _cmd.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
