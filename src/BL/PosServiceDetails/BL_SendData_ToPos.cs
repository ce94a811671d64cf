/*
 * Serves a point-of-sale client against the MySQL store database: most public methods first turn
 * the caller's POSID into a store ID, then read or write that store's category list, stock and
 * prices, receipt-printed flags, inventory items, or full order details. Reads and writes go
 * either through stored procedures fed from a MySqlParameter list, or through concatenated SQL
 * whose string values first pass through EscapeSql. Result DataSets are copied column by column
 * into string-typed model objects, so a database NULL becomes an empty string. The methods share
 * the instance fields _ds, _objListParam and _storeID as scratch state and overwrite them as they
 * go. Outcomes are reported through status and errorMessage strings on the returned object; only
 * the methods that have a try block turn exceptions into such a status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using MySql.Data.MySqlClient;
using Allarel.Models;
using Nexmo.Api;


namespace Allarel.BL.PosServiceDetails
{
    /// <summary>
    /// Holds no per-request data beyond the scratch fields below. Because those fields are instance
    /// state, two calls running at the same time on one instance would overwrite each other's
    /// DataSet, parameter list and store ID, so give each call sequence its own instance.
    /// </summary>
    public class BL_SendData_ToPos
    {
        /// <summary>
        /// Scratch DataSet reused by every method for its store lookup and for several later
        /// queries. Each use replaces it with a new result, so a value read from it must be copied
        /// out before the next query runs.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Shared parameter list for stored-procedure calls. Most blocks assign a new list before
        /// adding parameters, because Add appends: without that reset, parameters from the previous
        /// call would be sent again along with the new ones.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Project helper that runs SQL text or stored procedures and returns a DataSet, a row
        /// count or a response code. Every database call in this class goes through this one
        /// instance.
        /// </summary>
        private Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();
        /// <summary>
        /// Store ID resolved from the POSID, kept as a string because it is spliced straight into
        /// SQL text and passed as a parameter value. It starts as "0" and keeps the last resolved
        /// value between calls on the same instance.
        /// </summary>
        private string _storeID = "0";
        string _fail = "Failed";

        /// <summary>
        /// Converts any value to text with Convert.ToString, which turns null into an empty string,
        /// then escapes it with the MySQL client's EscapeString so quotes and backslashes inside
        /// the value stay within the single quotes the callers wrap around it. The client class is
        /// written out in full because this file also imports Allarel.Models, which has its own
        /// MySqlHelper.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(Convert.ToString(value));
        }

        #region GetCategories

        /// <summary>
        /// Returns the category IDs a store has set up for data upload. It resolves the POSID to a
        /// store ID, then reads the non-deleted rows for that store. Missing store and empty
        /// category list both give status "Failed", with different messages; any exception is
        /// logged and gives status "Error".
        /// </summary>
        public POSLocalResponse<POSLOCAL_CategoryList> GetCategories(PosLocalInput _objInput)
        {
            POSLocalResponse<POSLOCAL_CategoryList> _objReturn = new POSLocalResponse<POSLOCAL_CategoryList>();
            try
            {
                // A new list drops whatever parameters an earlier call on this instance left
                // behind, so the lookup procedure receives exactly one argument, posid.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("posid", _objInput.POSID));
                _ds = new DataSet();
                // The lookup procedure's first result table supplies the store; only the StoreID
                // column of its first row is used, so if several stores match the POSID the first
                // returned row wins.
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreIdFromPosId", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _storeID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                }
                else
                {
                    // Without a store ID the category query cannot run, so the method returns at
                    // once; _objReturn._objReturn is left unset on this path.
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Category List Not Found For This Store.";
                    return _objReturn;
                }
                _ds = new DataSet();

                // The store ID goes into the SQL text without quotes, so it must already be
                // numeric text as read from the lookup. IsDeleted=0 keeps only live rows; for
                // store 12 the text reads "... where storeid=12  and IsDeleted=0".
                _ds = _objMysqlhelper.DataSet_return("select * from tbl_store_category_ids_for_data_upload where storeid=" + _storeID + "  and IsDeleted=0");
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    POSLOCAL_CategoryList _objput = new POSLOCAL_CategoryList();
                    // A fresh response object replaces the one created at the top; nothing had
                    // been set on it yet, so no data is lost.
                    _objReturn = new POSLocalResponse<POSLOCAL_CategoryList>();
                    List<POSLOCAL_CategoryList> _returnlist = new List<POSLOCAL_CategoryList>();
                    // One POSLOCAL_CategoryList per row, carrying only CategoryID; a NULL
                    // CategoryID comes through as an empty string. The list keeps the row order of
                    // the query, and duplicate IDs in the table are returned as duplicates.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objput = new POSLOCAL_CategoryList();
                        _objput.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _returnlist.Add(_objput);
                    }
                    _objReturn._objReturn = _returnlist;
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "OK";
                }
                else
                {
                    // An empty list rather than null, so a caller that reads _objReturn on this
                    // "Failed" path finds a list with zero entries.
                    _objReturn._objReturn = new List<POSLOCAL_CategoryList>();
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Category Not Found For This Store.";
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message with a customer ID of "0" and an empty key, then
                // replaces the response status; any data already set on _objReturn before the
                // failure stays in place.
                CommonMethods.ErrorLogEntryPanel("getcategoeylistForPos", "GetCategories", ex.Message, "0", "", "BL_POS_LOCAL");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        #endregion


        #region UpdateStockPriceFromPOS
        /// <summary>
        /// Writes a batch of price and quantity changes sent by the POS into the store's product
        /// rows, matching each item by UPC code. There is no try block here, so a database failure
        /// or a null item list raises an exception to the caller instead of returning a status.
        /// </summary>
        public POSLocalResponse<POSLOCAL_CategoryList> UpdateStockPriceFromPOS(POSLOCAL_Update_Data_Input _objInput)
        {
            string _strQuery = string.Empty; string _strResult = string.Empty;
            BL_SendData_ToPos _objstoreURL = new BL_SendData_ToPos();

            POSLocalResponse<POSLOCAL_CategoryList> _objReturn = new POSLocalResponse<POSLOCAL_CategoryList>();



            // Same POSID lookup as GetCategories; the store ID it yields is the only value in the
            // update text that is not passed through EscapeSql.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("posid", _objInput.POSID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreIdFromPosId", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                string _storeCode = string.Empty;
                _storeID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                // Every item adds one UPDATE statement ending in a semicolon to _strResult, so the
                // whole batch is sent as one multi-statement string rather than one call per item.
                foreach (POSLOCAL_Update_Data_Input_Details _objlist in _objInput._objItemList)
                {
                    // With store 7 and items (upc "A", price 9.99, qty 3) and (upc "B", price 5,
                    // qty 0) the batch reads "update ... SalePrice = '9.99',Item_Qty = '3' where
                    // storeid = 7 and upc_code = 'A';update ... upc_code = 'B';". Price and
                    // quantity are written as quoted text, and an item whose UPC matches no row
                    // for that store changes nothing.
                    _strQuery = "update tbl_product_store_master set SalePrice = '" + EscapeSql(_objlist.Sale_Price) + "',Item_Qty = '" + EscapeSql(_objlist.Stock_Qty) + "' where storeid = " + _storeID + " and upc_code = '" + EscapeSql(_objlist.Upc_Code) + "';";
                    _strResult = _strResult + _strQuery;
                }
                // The affected-row count is stored but not checked: "Success" is returned whether
                // the batch changed every item, some of them, or none.
                int _cnt = _objMysqlhelper.ExecuteNonQuery_IUD(_strResult);
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Updated Successfully.";
                return _objReturn;

            }
            else
            {
                // Reached only when the POSID resolves to no store; no update is attempted.
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Category List Not Found For This Store.";
                return _objReturn;
            }
        }
        #endregion
        #region GetOrderDetails 


        /// <summary>
        /// Loads one order by its number and fills a ReturnOrderHostoryMaster with the order
        /// header, delivery-service and driver details, line items, coupons, payments, delivery boy
        /// and store details, each from a separate stored-procedure call. The _action value chooses
        /// what SP_App_GetCustomerOrderDetail returns: 11 the order, 9 and 10 delivery-service
        /// data, 12 items, 3 coupons, 4 payments, 5 store details. A delivered order stops the
        /// method with status "Failed"; an exception gives "Error".
        /// </summary>
        public ReturnOrderHostoryMaster PoSGetAllaRelOrderDetails(OrderHostoryMaster _objInput)
        {
            OrderHistDoordashCreateDeliveryDetaisl _objDoordashCreateDelDetails = new OrderHistDoordashCreateDeliveryDetaisl();
            Response<OrderHostoryMaster> _objReturn1 = new Response<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objOrderlist = new List<OrderHostoryMaster>();
            List<OrderHistoryItemDetails> _objorderItemlist = new List<OrderHistoryItemDetails>();
            OrderHistoryItemDetails _objOrderItemDetails = new OrderHistoryItemDetails();

            CouponRedeemValue _objCoupanList = new CouponRedeemValue();
            List<CouponRedeemValue> _objCoupanMasterList = new List<CouponRedeemValue>();


            ReturnPaymentDetails _objPaymentDetails = new ReturnPaymentDetails();
            List<ReturnPaymentDetails> _objPaymentMasterDetails = new List<ReturnPaymentDetails>();

            DelivaryBoyclass _objDelBoy = new DelivaryBoyclass();

            ReturnOrderHostoryMaster _objStore = new ReturnOrderHostoryMaster();
            List<OrderHostoryMaster> _objOrderStorelist = new List<OrderHostoryMaster>();


            DasherPersonalDetails _objDasherDetails = new DasherPersonalDetails();

            int _OffsetValue = 0;
            try
            {
                // A missing page number counts as page 0, so Convert.ToInt32 below gets "0"
                // instead of null or an empty string.
                if (_objInput.pageNo == null || _objInput.pageNo == string.Empty)
                {
                    _objInput.pageNo = "0";
                }
                // Five rows per page: page "0" gives offset 0, page "2" gives offset 10. A page
                // number that is not an integer makes Convert.ToInt32 throw, which lands in the
                // catch block and returns "Error".
                _OffsetValue = Convert.ToInt32(_objInput.pageNo) * 5;
                #region Get Order Details
                // Every call to SP_App_GetCustomerOrderDetail passes the same five named
                // arguments; the ones a given action does not use are added as Decimal-typed
                // parameters with no value.
                _objListParam.Add(new MySqlParameter("_action", 11));                                   // action
                _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));  //  order no
                _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                // When action 11 finds no order, the loop is skipped and the method still returns
                // "Success" with the empty ReturnOrderHostoryMaster created at the top.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // Each row builds a fresh _objStore and then runs all the detail queries for
                    // it; if action 11 ever returns more than one row, only the object built for
                    // the last row is returned.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objStore = new ReturnOrderHostoryMaster();
                        _objStore.OrderID = Convert.ToString(_dr["OrderID"]);
                        _objStore.OrderNumber = Convert.ToString(_dr["OrderNo"]);
                        // HH is the 24-hour clock while tt still appends the AM/PM marker, so
                        // 14:05:09 shows as "14:05:09 PM". The slashes use the current culture's
                        // date separator, and a NULL Order_Date makes Convert.ToDateTime throw.
                        _objStore.OrderDate = string.Format("{0:MM/dd/yyyy HH:mm:ss tt}", Convert.ToDateTime(_dr["Order_Date"]));
                        _objStore.CustomerID = Convert.ToString(_dr["CustomerID"]);
                        _objStore.StoreID = Convert.ToString(_dr["StoreID"]);
                        _objStore.ProcessStatus = Convert.ToString(_dr["ProcessStatus"]);
                        // The check compares the exact text "Delivered", so a different case or
                        // trailing spaces would not match. A delivered order returns before any
                        // detail query runs, carrying only the fields set above.
                        if (_objStore.ProcessStatus == "Delivered")
                        {
                            _objStore.status = "Failed";
                            _objStore.errorMessage = "This Order Has Been Delivered.";
                            return _objStore;

                        }
                        _objStore.DoorDashOrderStatus = Convert.ToString(_dr["Dash_Order_Status"]);
                        _objStore.DoorDahserStatus = Convert.ToString(_dr["DhasherBoy_Status"]);

                        // OrderCurrentStatus is a plain copy of ProcessStatus; both fields hold
                        // the same text in the result.
                        _objStore.OrderCurrentStatus = _objStore.ProcessStatus;

                        _objStore.TotalUnitPrice = Convert.ToString(_dr["Total_Unit_Price"]);
                        _objStore.TotalTaxAmount = Convert.ToString(_dr["Total_Tax_Amount"]);
                        _objStore.TotalDepositAmount = Convert.ToString(_dr["Total_Deposit_Amount"]);
                        _objStore.TotalDeliveryCharge = Convert.ToString(_dr["Total_Delivery_Charge"]);
                        _objStore.TotalDiscountAmount = Convert.ToString(_dr["Total_Discount_Amount"]);
                        _objStore.TotalPaymentAmount = Convert.ToString(_dr["Total_Payment_Amount"]);
                        _objStore.TotalCouponDiscount = Convert.ToString(_dr["Total_Coupon_Discount"]);
                        _objStore.Total_Discount = Convert.ToString(_dr["Total_Discount"]);
                        _objStore.ShippingFirstName = Convert.ToString(_dr["Shipping_First_name"]);
                        _objStore.ShippingLastName = Convert.ToString(_dr["Shipping_Last_name"]);
                        _objStore.ShippingAddress1 = Convert.ToString(_dr["Shipping_Address1"]);
                        _objStore.ShippingAddress2 = Convert.ToString(_dr["Shipping_Address2"]);
                        _objStore.ShippingCity = Convert.ToString(_dr["Shipping_City"]);
                        _objStore.Shipping_State = Convert.ToString(_dr["Shipping_State"]);
                        _objStore.ShippingZipCode = Convert.ToString(_dr["Shipping_Zip"]);

                        _objStore.email_address = Convert.ToString(_dr["email_address"]);
                        _objStore.phone_number = Convert.ToString(_dr["phone_number"]);

                        _objStore.TotalAmount = Convert.ToString(_dr["TotalAmount"]);
                        _objStore.Latitude = Convert.ToString(_dr["Latitude"]);
                        _objStore.Longitude = Convert.ToString(_dr["Longitude"]);

                        _objStore.ShippingAddID = Convert.ToString(_dr["ShippingAddID"]);
                        _objStore.DelivaryboyID = Convert.ToString(_dr["DelivaryboyID"]);
                        _objStore.OrderDeliveredDateTime = Convert.ToString(_dr["OrderDeliveredDateTime"]);
                        _objStore.Order_Delivary_Type = Convert.ToString(_dr["Order_Delivary_Type"]);
                        _objStore.IsPayment_Completed = Convert.ToString(_dr["IsPayment_Completed"]);
                        _objStore.TipAmount = Convert.ToString(_dr["Order_Tip_Amount"]);
                        _objStore.PaymentType = Convert.ToString(_dr["Payment_Type"]);
                        _objStore.TotlaMiles = Convert.ToString(_dr["Total_Miles"]);
                        _objStore.SelfPickup_ServiceCharge = Convert.ToString(_dr["Self_Pickup_Charge"]);
                        _objStore.DeliveryTime = Convert.ToString(_dr["Self_Pickup_Time"]);
                        // DeliveryDate keeps the raw database text, while OrderDeliveredDateTime
                        // is reformatted just below, so the two can differ in format for the same
                        // moment.
                        _objStore.DeliveryDate = Convert.ToString(_dr["OrderDeliveredDateTime"]);
                        _objStore.DeliveryMethod = _objStore.Order_Delivary_Type;
                        // A NULL column arrives as an empty string and skips reformatting; any
                        // other value is parsed and written on the 12-hour clock, so 14:05:09
                        // becomes "02:05:09 PM".
                        if (_objStore.OrderDeliveredDateTime != null && _objStore.OrderDeliveredDateTime != string.Empty)
                        {
                            _objStore.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objStore.OrderDeliveredDateTime));
                        }
                        // OrderStatusDate takes the value after reformatting, so it matches
                        // OrderDeliveredDateTime, not DeliveryDate.
                        _objStore.OrderStatusDate = _objStore.OrderDeliveredDateTime;

                        #region GetDoordashcrratedelivery Details
                        // Action 9 returns the delivery-service record for this order number; only
                        // its first row is read, and the details object is attached only when a
                        // row exists, otherwise _objDoordashCreateDelDetails on the result stays
                        // unset.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 9));                                   // action
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds6 = new DataSet();
                        _ds6 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds6.Tables[0].Rows.Count > 0)
                        {
                            _objDoordashCreateDelDetails.DetailID = Convert.ToString(_ds6.Tables[0].Rows[0]["DetailID"]);
                            _objDoordashCreateDelDetails.AllaRelOrderNo = Convert.ToString(_ds6.Tables[0].Rows[0]["AllaRelOrderNo"]);
                            _objDoordashCreateDelDetails.Doordash_OrderNO = Convert.ToString(_ds6.Tables[0].Rows[0]["Doordash_OrderNO"]);
                            _objDoordashCreateDelDetails.Driver_Reference_Tag = Convert.ToString(_ds6.Tables[0].Rows[0]["Driver_Reference_Tag"]);
                            _objDoordashCreateDelDetails.Contains_Alcohol = Convert.ToString(_ds6.Tables[0].Rows[0]["Contains_Alcohol"]);
                            _objDoordashCreateDelDetails.Updated_At = Convert.ToString(_ds6.Tables[0].Rows[0]["Updated_At"]);
                            _objDoordashCreateDelDetails.Estimated_Pickup_Time = Convert.ToString(_ds6.Tables[0].Rows[0]["Estimated_Pickup_Time"]);
                            _objDoordashCreateDelDetails.Allow_Unattended_Delivery = Convert.ToString(_ds6.Tables[0].Rows[0]["Allow_Unattended_Delivery"]);
                            _objDoordashCreateDelDetails.Tip = Convert.ToString(_ds6.Tables[0].Rows[0]["Tip"]);
                            _objDoordashCreateDelDetails.Quoted_Delivery_Time = Convert.ToString(_ds6.Tables[0].Rows[0]["Quoted_Delivery_Time"]);
                            _objDoordashCreateDelDetails.Delivery_Tracking_Url = Convert.ToString(_ds6.Tables[0].Rows[0]["Delivery_Tracking_Url"]);
                            _objDoordashCreateDelDetails.Quantity = Convert.ToString(_ds6.Tables[0].Rows[0]["Quantity"]);
                            _objStore._objDoordashCreateDelDetails = _objDoordashCreateDelDetails;
                        }
                        #endregion
                        #region GetDoordashDasherDetails
                        // Action 10 returns the driver record for the same order; as with action
                        // 9, only the first row counts and nothing is attached when it is empty.
                        // The vehicle_* columns map onto color, license_plate_number and model.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 10));                                   // action
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds7 = new DataSet();
                        _ds7 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds7.Tables[0].Rows.Count > 0)
                        {
                            _objDasherDetails.id = Convert.ToString(_ds7.Tables[0].Rows[0]["id"]);
                            _objDasherDetails.first_name = Convert.ToString(_ds7.Tables[0].Rows[0]["first_name"]);
                            _objDasherDetails.dasher_phone_number_for_customer = Convert.ToString(_ds7.Tables[0].Rows[0]["dasher_phone_number_for_customer"]);
                            _objDasherDetails.profile_image_url = Convert.ToString(_ds7.Tables[0].Rows[0]["profile_image_url"]);
                            _objDasherDetails.last_name = Convert.ToString(_ds7.Tables[0].Rows[0]["last_name"]);
                            _objDasherDetails.lat = Convert.ToString(_ds7.Tables[0].Rows[0]["lat"]);
                            _objDasherDetails.lng = Convert.ToString(_ds7.Tables[0].Rows[0]["lng"]);
                            _objDasherDetails.color = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_color"]);
                            _objDasherDetails.license_plate_number = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_license_plate_number"]);
                            _objDasherDetails.model = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_model"]);
                            _objStore._objDoorDash_dhaserDetails = _objDasherDetails;
                        }
                        #endregion

                        // Action 12 lists the order's line items, and unlike actions 9 and 10 it
                        // takes both the store ID and the order number read from the current row.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 12));                                   // action
                        _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds2 = new DataSet();
                        _ds2 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());

                        if (_ds2.Tables[0].Rows.Count > 0)
                        {
                            _objorderItemlist = new List<OrderHistoryItemDetails>();
                            foreach (DataRow _dri in _ds2.Tables[0].Rows)
                            {
                                _objOrderItemDetails = new OrderHistoryItemDetails();
                                _objOrderItemDetails.CategoryID = Convert.ToString(_dri["CategoryID"]);
                                _objOrderItemDetails.BrandID = Convert.ToString(_dri["BrandID"]);
                                _objOrderItemDetails.ProductID = Convert.ToString(_dri["ProductID"]);
                                _objOrderItemDetails.ProductStoreID = Convert.ToString(_dri["_orderProductStoreID"]);
                                _objOrderItemDetails.UpcNumber = Convert.ToString(_dri["UpcCode"]);
                                _objOrderItemDetails.TaxAmount = Convert.ToString(_dri["Tax_Amount"]);
                                _objOrderItemDetails.Discount = Convert.ToString(_dri["Discount"]);
                                _objOrderItemDetails.Deposit = Convert.ToString(_dri["Deposit_Amount"]);
                                _objOrderItemDetails.SalesPrice = Convert.ToString(_dri["UnitPrice"]);
                                _objOrderItemDetails.Qty = Convert.ToString(_dri["Qty"]);
                                _objOrderItemDetails.IsVirtual = Convert.ToString(_dri["IsVirtual"]);
                                _objOrderItemDetails.ProductName = Convert.ToString(_dri["Product_Name"]);
                                _objOrderItemDetails.ItemTotalAmount = Convert.ToString(_dri["ItemTotalAmount"]);
                                _objOrderItemDetails.Size = Convert.ToString(_dri["_itemsize"]);


                                // Items flagged IsVirtual "1" get their ProductName replaced from
                                // SP_App_GetVirtualItems, looked up by store, UPC and a size of
                                // "0"; the comparison is on the exact text "1".
                                if (_objOrderItemDetails.IsVirtual == "1")
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));
                                    _objListParam.Add(new MySqlParameter("_size", "0"));
                                    _objListParam.Add(new MySqlParameter("_itemCode", _objOrderItemDetails.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("_action", 2));
                                    DataSet _ds9 = new DataSet();
                                    _ds9 = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_ds9.Tables[0].Rows.Count > 0)
                                    {
                                        _objOrderItemDetails.ProductName = Convert.ToString(_ds9.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                // Only items whose IsVirtual is not "1" go into the returned list,
                                // so an order made only of virtual items ends up with an empty
                                // _objItemDetail list.
                                if (_objOrderItemDetails.IsVirtual != "1")
                                {
                                    _objorderItemlist.Add(_objOrderItemDetails);
                                }
                            }
                            // The filled list is handed to the result and the local is cleared, so
                            // the next block cannot add to it by mistake. When action 12 returns
                            // no rows at all, _objItemDetail is left unassigned rather than set to
                            // an empty list.
                            if (_objorderItemlist.Count > 0)
                            {
                                _objStore._objItemDetail = _objorderItemlist;
                                _objorderItemlist = null;
                            }
                            else
                            {
                                _objStore._objItemDetail = new List<OrderHistoryItemDetails>();
                            }
                        }

                        _objListParam = new List<MySqlParameter>();
                        #region Get Coupans List
                        // Action 3 lists the coupons redeemed on this order, one CouponRedeemValue
                        // per row. As with items, when there are no rows _objCoupanList on the
                        // result is left unassigned.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));                                   // action                
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds3 = new DataSet();
                        _ds3 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds3.Tables[0].Rows.Count > 0)
                        {
                            _objCoupanMasterList = new List<CouponRedeemValue>();
                            foreach (DataRow _dric in _ds3.Tables[0].Rows)
                            {
                                _objCoupanList = new CouponRedeemValue();
                                _objCoupanList.StoreID = Convert.ToString(_dric["StoreID"]);
                                _objCoupanList.OrderNo = Convert.ToString(_dric["OrderNo"]);
                                _objCoupanList.CouponNumber = Convert.ToString(_dric["CouponNumber"]);
                                // CouponNumber and CouponNo both receive the same column, so
                                // either field name reads the same value.
                                _objCoupanList.CouponNo = Convert.ToString(_dric["CouponNumber"]);
                                _objCoupanList.CustomerId = Convert.ToString(_dric["CustomerID"]);
                                _objCoupanList.CouponID = Convert.ToString(_dric["CouponID"]);
                                _objCoupanList.CouponValue = Convert.ToString(_dric["CouponValue"]);
                                _objCoupanList.CouponRedeemvalue = Convert.ToString(_dric["CouponRedeemValue"]);
                                _objCoupanList.Redeemdate = Convert.ToString(_dric["RedeemDate"]);
                                _objCoupanList.ValueFlag = Convert.ToString(_dric["ValueFlag"]);
                                // AppKey and AuthKey are blanked on every coupon, so no key is
                                // passed back to the POS through these objects.
                                _objCoupanList.AppKey = String.Empty;
                                _objCoupanList.AuthKey = String.Empty;
                                _objCoupanMasterList.Add(_objCoupanList);
                            }
                            if (_objCoupanMasterList.Count > 0)
                            {
                                _objStore._objCoupanList = _objCoupanMasterList;
                                _objCoupanMasterList = null;
                            }
                            else
                            {
                                _objStore._objCoupanList = new List<CouponRedeemValue>();
                            }
                        }
                        #endregion
                        #region Get Order Payment Details
                        // Action 4 lists the payment rows for this order; each row's Amount and
                        // Date are copied as raw text with no formatting, and no rows leaves
                        // _objPaymentList unassigned.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));                                   // action                
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds4 = new DataSet();
                        _ds4 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds4.Tables[0].Rows.Count > 0)
                        {
                            _objPaymentMasterDetails = new List<ReturnPaymentDetails>();
                            foreach (DataRow _drj in _ds4.Tables[0].Rows)
                            {
                                _objPaymentDetails = new ReturnPaymentDetails();
                                _objPaymentDetails.PaymentDetailID = Convert.ToString(_drj["PaymentDetailID"]);
                                _objPaymentDetails.OrderNumber = Convert.ToString(_drj["OrderNumber"]);
                                _objPaymentDetails.Payment_Type = Convert.ToString(_drj["Payment_Type"]);
                                _objPaymentDetails.Amount = Convert.ToString(_drj["Amount"]);
                                _objPaymentDetails.Date = Convert.ToString(_drj["Date"]);

                                _objPaymentMasterDetails.Add(_objPaymentDetails);

                            }
                            if (_objPaymentMasterDetails.Count > 0)
                            {
                                _objStore._objPaymentList = _objPaymentMasterDetails;
                                _objPaymentMasterDetails = null;
                            }
                            else
                            {
                                _objStore._objPaymentList = new List<ReturnPaymentDetails>();
                            }
                        }

                        #endregion
                        #region Delivary boy Details
                        // The delivery boy is looked up by the ID read from the order row; when
                        // that column is NULL the parameter value is an empty string and what
                        // comes back depends on the procedure.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_deliveryBoyID", _objStore.DelivaryboyID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            // Each row builds a new DelivaryBoyclass, so only the last row reaches
                            // the result.
                            foreach (DataRow _drk in _ds.Tables[0].Rows)
                            {
                                _objDelBoy = new DelivaryBoyclass();
                                _objDelBoy.FirstName = Convert.ToString(_drk["FirstName"]);
                                _objDelBoy.LastName = Convert.ToString(_drk["LastName"]);
                                _objDelBoy.Address = Convert.ToString(_drk["Address"]);
                                _objDelBoy.State = Convert.ToString(_drk["State"]);
                                _objDelBoy.City = Convert.ToString(_drk["City"]);
                                _objDelBoy.Email = Convert.ToString(_drk["Email_address"]);
                                _objDelBoy.PhoneNo = Convert.ToString(_drk["PhoneNo"]);
                                _objDelBoy.Latitude = Convert.ToString(_drk["Latitude"]);
                                _objDelBoy.Longititude = Convert.ToString(_drk["Longititude"]);
                                // The stored path is appended to the shared
                                // CommonMethods._dlboyProfileImage prefix; an empty path still
                                // yields the bare prefix rather than an empty string.
                                _objDelBoy.ProfileImage = CommonMethods._dlboyProfileImage + Convert.ToString(_drk["ProfileImagePath"]);
                                _objDelBoy.DeliveryBoyID = _objStore.DelivaryboyID;
                                _objDelBoy.TotalRating = Convert.ToString(_drk["Total_Rating"]);
                                _objDelBoy.NumberOfRating = Convert.ToString(_drk["No_Of_Rating"]);
                                // Only a non-empty rating is reformatted: "4.5" rounds away from
                                // zero to "5" and "3.49" to "3". NumberOfRating must then be
                                // integer text such as "12"; "12.0" or an empty string makes
                                // Convert.ToInt32 throw, which ends in the catch block.
                                if (_objDelBoy.TotalRating != null && _objDelBoy.TotalRating != string.Empty)
                                {
                                    _objDelBoy.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDelBoy.TotalRating), MidpointRounding.AwayFromZero));
                                    _objDelBoy.NumberOfRating = Convert.ToString(Convert.ToInt32(_objDelBoy.NumberOfRating));
                                }
                            }
                            _objStore._objDelivaryBoyDetails = _objDelBoy;
                        }

                        #endregion
                        // Action 5 returns store details for the order's store and is the only
                        // call here that uses the page offset; the order number is sent as an
                        // untyped Decimal parameter with no value.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 5));                                   // action
                        _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", MySqlDbType.Decimal));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", _OffsetValue));
                        DataSet _ds5 = new DataSet();
                        _ds5 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds5.Tables[0].Rows.Count > 0)
                        {
                            // Every row overwrites the same store fields, including StoreID, so
                            // with several rows the last one wins. The state comes from the
                            // ShortName column, not a full state name.
                            foreach (DataRow _drju in _ds5.Tables[0].Rows)
                            {
                                _objStore.StoreID = Convert.ToString(_drju["StoreID"]);
                                _objStore.StoreName = Convert.ToString(_drju["StoreName"]);
                                _objStore.StoreAddress1 = Convert.ToString(_drju["Address1"]);
                                _objStore.StoreAddress2 = Convert.ToString(_drju["Address2"]);
                                _objStore.StoreCity = Convert.ToString(_drju["City"]);
                                _objStore.StorePhoneNumber = Convert.ToString(_drju["MobileNumber"]);
                                _objStore.StoreState = Convert.ToString(_drju["ShortName"]);
                                _objStore.StoreZipCode = Convert.ToString(_drju["ZipCode"]);
                                _objStore.StoreLatitude = Convert.ToString(_drju["Latitude"]);
                                _objStore.StoreLongitude = Convert.ToString(_drju["Longititude"]);
                            }
                        }
                    }
                }
                #endregion

                // Reached after all rows are processed, or at once when action 11 returned no
                // rows.
                _objStore.status = "Success";
                _objStore.errorMessage = "OK";
                return _objStore;
            }
            catch (Exception ex)
            {
                // Logs the customer ID and app key taken from the input, then returns whatever
                // parts of the order were already filled in, with status "Error".
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message,_objInput.CustomerID,_objInput.AppKey, "Mobile Side");
                _objStore.status = "Error";
                _objStore.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objStore;
            }
        }

        #endregion

        #region PosGetBoozeOrderList

        /// <summary>
        /// Returns every order that SP_POS_get_Order_List yields for the store behind the POSID,
        /// each filled with the same detail blocks as PoSGetAllaRelOrderDetails. Unlike that method
        /// there is no page offset and no stop on delivered orders. An exception gives status
        /// "Failed" with a short message, and orders already collected are not returned in that
        /// case.
        /// </summary>
        public POSLocalResponse<ReturnOrderHostoryMaster> PosGetBoozeOrderList(PosLocalInput _objInput)
        {
            POSLocalResponse<ReturnOrderHostoryMaster> _objReturn = new POSLocalResponse<ReturnOrderHostoryMaster>();


            

            List<ReturnOrderHostoryMaster> _objMainReturn = new List<ReturnOrderHostoryMaster>();
            OrderHistDoordashCreateDeliveryDetaisl _objDoordashCreateDelDetails = new OrderHistDoordashCreateDeliveryDetaisl();


            Response<OrderHostoryMaster> _objReturn1 = new Response<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objOrderlist = new List<OrderHostoryMaster>();
            List<OrderHistoryItemDetails> _objorderItemlist = new List<OrderHistoryItemDetails>();

            ReturnOrderHostoryMaster _objStore = new ReturnOrderHostoryMaster();
            List<OrderHostoryMaster> _objOrderStorelist = new List<OrderHostoryMaster>();

            OrderHistoryItemDetails _objOrderItemDetails = new OrderHistoryItemDetails();

            CouponRedeemValue _objCoupanList = new CouponRedeemValue();
            List<CouponRedeemValue> _objCoupanMasterList = new List<CouponRedeemValue>();


            ReturnPaymentDetails _objPaymentDetails = new ReturnPaymentDetails();
            List<ReturnPaymentDetails> _objPaymentMasterDetails = new List<ReturnPaymentDetails>();

            DelivaryBoyclass _objDelBoy = new DelivaryBoyclass();


            DasherPersonalDetails _objDasherDetails = new DasherPersonalDetails();
            
            try
            {
                 // Starts from a new parameter list so the lookup gets only the posid argument,
                 // whatever an earlier call on this instance left in _objListParam.
                 _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("posid", _objInput.POSID));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreIdFromPosId", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    string _storeCode = string.Empty;
                    // The resolved ID is kept in the shared _storeID field and stays there for
                    // later calls on this instance.
                    _storeID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Store Not Found.";
                    return _objReturn;
                }
                #region Get Order List
                _objListParam = new List<MySqlParameter>();
                // The order list procedure takes only the store ID; which orders it returns, and
                // in what order, is decided inside the procedure.
                _objListParam.Add(new MySqlParameter("_storeID", _storeID));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_POS_get_Order_List", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        // A fresh result object for each order, so fields from the previous order
                        // cannot leak into this one.
                        _objStore = new ReturnOrderHostoryMaster();
                        _objStore.OrderID = Convert.ToString(_dr["OrderID"]);
                        _objStore.OrderNumber = Convert.ToString(_dr["OrderNo"]);
                        // The caller's input object is changed here: its OrderNumber ends up
                        // holding the last order number processed. Actions 9 and 10 below read
                        // this field, so it must be set before they run.
                        _objInput.OrderNumber = Convert.ToString(_dr["OrderNo"]);
                        // New delivery-service and driver objects for each order; reusing one
                        // object across iterations would make every order in the list point to the
                        // same instance holding the last order's values.
                        _objDoordashCreateDelDetails = new OrderHistDoordashCreateDeliveryDetaisl();
                        _objDasherDetails = new DasherPersonalDetails();
                        _objStore.OrderDate = string.Format("{0:MM/dd/yyyy HH:mm:ss tt}", Convert.ToDateTime(_dr["Order_Date"]));
                        _objStore.CustomerID = Convert.ToString(_dr["CustomerID"]);
                        _objStore.StoreID = Convert.ToString(_dr["StoreID"]);
                        _objStore.ProcessStatus = Convert.ToString(_dr["ProcessStatus"]);

                        _objStore.DoorDashOrderStatus = Convert.ToString(_dr["Dash_Order_Status"]);
                        _objStore.DoorDahserStatus = Convert.ToString(_dr["DhasherBoy_Status"]);

                        _objStore.OrderCurrentStatus = _objStore.ProcessStatus;

                        _objStore.TotalUnitPrice = Convert.ToString(_dr["Total_Unit_Price"]);
                        _objStore.TotalTaxAmount = Convert.ToString(_dr["Total_Tax_Amount"]);
                        _objStore.TotalDepositAmount = Convert.ToString(_dr["Total_Deposit_Amount"]);
                        _objStore.TotalDeliveryCharge = Convert.ToString(_dr["Total_Delivery_Charge"]);
                        _objStore.TotalDiscountAmount = Convert.ToString(_dr["Total_Discount_Amount"]);
                        _objStore.TotalPaymentAmount = Convert.ToString(_dr["Total_Payment_Amount"]);
                        _objStore.TotalCouponDiscount = Convert.ToString(_dr["Total_Coupon_Discount"]);
                        _objStore.Total_Discount = Convert.ToString(_dr["Total_Discount"]);
                        _objStore.ShippingFirstName = Convert.ToString(_dr["Shipping_First_name"]);
                        _objStore.ShippingLastName = Convert.ToString(_dr["Shipping_Last_name"]);
                        _objStore.ShippingAddress1 = Convert.ToString(_dr["Shipping_Address1"]);
                        _objStore.ShippingAddress2 = Convert.ToString(_dr["Shipping_Address2"]);
                        _objStore.ShippingCity = Convert.ToString(_dr["Shipping_City"]);
                        _objStore.Shipping_State = Convert.ToString(_dr["Shipping_State"]);
                        _objStore.ShippingZipCode = Convert.ToString(_dr["Shipping_Zip"]);

                        _objStore.email_address = Convert.ToString(_dr["email_address"]);
                        _objStore.phone_number = Convert.ToString(_dr["phone_number"]);

                        _objStore.TotalAmount = Convert.ToString(_dr["TotalAmount"]);
                        _objStore.Latitude = Convert.ToString(_dr["Latitude"]);
                        _objStore.Longitude = Convert.ToString(_dr["Longitude"]);

                        _objStore.ShippingAddID = Convert.ToString(_dr["ShippingAddID"]);
                        _objStore.DelivaryboyID = Convert.ToString(_dr["DelivaryboyID"]);
                        _objStore.OrderDeliveredDateTime = Convert.ToString(_dr["OrderDeliveredDateTime"]);
                        _objStore.Order_Delivary_Type = Convert.ToString(_dr["Order_Delivary_Type"]);
                        _objStore.IsPayment_Completed = Convert.ToString(_dr["IsPayment_Completed"]);
                        _objStore.TipAmount = Convert.ToString(_dr["Order_Tip_Amount"]);
                        _objStore.PaymentType = Convert.ToString(_dr["Payment_Type"]);
                        _objStore.TotlaMiles = Convert.ToString(_dr["Total_Miles"]);
                        _objStore.SelfPickup_ServiceCharge = Convert.ToString(_dr["Self_Pickup_Charge"]);
                        _objStore.DeliveryTime = Convert.ToString(_dr["Self_Pickup_Time"]);
                        _objStore.DeliveryDate = Convert.ToString(_dr["OrderDeliveredDateTime"]);
                        _objStore.DeliveryMethod = _objStore.Order_Delivary_Type;
                        if (_objStore.OrderDeliveredDateTime != null && _objStore.OrderDeliveredDateTime != string.Empty)
                        {
                            _objStore.OrderDeliveredDateTime = string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_objStore.OrderDeliveredDateTime));
                        }
                        _objStore.OrderStatusDate = _objStore.OrderDeliveredDateTime;

                        #region GetDoordashcrratedelivery Details
                        // Uses _objInput.OrderNumber, which was set from this row a few lines
                        // earlier, so it names the same order as _objStore.OrderNumber.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 9));                                   // action
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds6 = new DataSet();
                        _ds6 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds6.Tables[0].Rows.Count > 0)
                        {
                            _objDoordashCreateDelDetails.DetailID = Convert.ToString(_ds6.Tables[0].Rows[0]["DetailID"]);
                            _objDoordashCreateDelDetails.AllaRelOrderNo = Convert.ToString(_ds6.Tables[0].Rows[0]["AllaRelOrderNo"]);
                            _objDoordashCreateDelDetails.Doordash_OrderNO = Convert.ToString(_ds6.Tables[0].Rows[0]["Doordash_OrderNO"]);
                            _objDoordashCreateDelDetails.Driver_Reference_Tag = Convert.ToString(_ds6.Tables[0].Rows[0]["Driver_Reference_Tag"]);
                            _objDoordashCreateDelDetails.Contains_Alcohol = Convert.ToString(_ds6.Tables[0].Rows[0]["Contains_Alcohol"]);
                            _objDoordashCreateDelDetails.Updated_At = Convert.ToString(_ds6.Tables[0].Rows[0]["Updated_At"]);
                            _objDoordashCreateDelDetails.Estimated_Pickup_Time = Convert.ToString(_ds6.Tables[0].Rows[0]["Estimated_Pickup_Time"]);
                            _objDoordashCreateDelDetails.Allow_Unattended_Delivery = Convert.ToString(_ds6.Tables[0].Rows[0]["Allow_Unattended_Delivery"]);
                            _objDoordashCreateDelDetails.Tip = Convert.ToString(_ds6.Tables[0].Rows[0]["Tip"]);
                            _objDoordashCreateDelDetails.Quoted_Delivery_Time = Convert.ToString(_ds6.Tables[0].Rows[0]["Quoted_Delivery_Time"]);
                            _objDoordashCreateDelDetails.Delivery_Tracking_Url = Convert.ToString(_ds6.Tables[0].Rows[0]["Delivery_Tracking_Url"]);
                            _objDoordashCreateDelDetails.Quantity = Convert.ToString(_ds6.Tables[0].Rows[0]["Quantity"]);
                            _objStore._objDoordashCreateDelDetails = _objDoordashCreateDelDetails;
                        }
                        #endregion
                        #region GetDoordashDasherDetails
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 10));                                   // action
                        _objListParam.Add(new MySqlParameter("_orderno", _objInput.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds7 = new DataSet();
                        _ds7 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds7.Tables[0].Rows.Count > 0)
                        {
                            _objDasherDetails.id = Convert.ToString(_ds7.Tables[0].Rows[0]["id"]);
                            _objDasherDetails.first_name = Convert.ToString(_ds7.Tables[0].Rows[0]["first_name"]);
                            _objDasherDetails.dasher_phone_number_for_customer = Convert.ToString(_ds7.Tables[0].Rows[0]["dasher_phone_number_for_customer"]);
                            _objDasherDetails.profile_image_url = Convert.ToString(_ds7.Tables[0].Rows[0]["profile_image_url"]);
                            _objDasherDetails.last_name = Convert.ToString(_ds7.Tables[0].Rows[0]["last_name"]);
                            _objDasherDetails.lat = Convert.ToString(_ds7.Tables[0].Rows[0]["lat"]);
                            _objDasherDetails.lng = Convert.ToString(_ds7.Tables[0].Rows[0]["lng"]);
                            _objDasherDetails.color = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_color"]);
                            _objDasherDetails.license_plate_number = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_license_plate_number"]);
                            _objDasherDetails.model = Convert.ToString(_ds7.Tables[0].Rows[0]["vehicle_model"]);
                            _objStore._objDoorDash_dhaserDetails = _objDasherDetails;
                        }
                        #endregion

                        // Line items for the current order, keyed by store ID and order number
                        // from the row; the handling that follows matches
                        // PoSGetAllaRelOrderDetails.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 12));                                   // action
                        _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds2 = new DataSet();
                        _ds2 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());

                        if (_ds2.Tables[0].Rows.Count > 0)
                        {
                            _objorderItemlist = new List<OrderHistoryItemDetails>();
                            foreach (DataRow _dri in _ds2.Tables[0].Rows)
                            {
                                _objOrderItemDetails = new OrderHistoryItemDetails();
                                _objOrderItemDetails.CategoryID = Convert.ToString(_dri["CategoryID"]);
                                _objOrderItemDetails.BrandID = Convert.ToString(_dri["BrandID"]);
                                _objOrderItemDetails.ProductID = Convert.ToString(_dri["ProductID"]);
                                _objOrderItemDetails.ProductStoreID = Convert.ToString(_dri["_orderProductStoreID"]);
                                _objOrderItemDetails.UpcNumber = Convert.ToString(_dri["UpcCode"]);
                                _objOrderItemDetails.TaxAmount = Convert.ToString(_dri["Tax_Amount"]);
                                _objOrderItemDetails.Discount = Convert.ToString(_dri["Discount"]);
                                _objOrderItemDetails.Deposit = Convert.ToString(_dri["Deposit_Amount"]);
                                _objOrderItemDetails.SalesPrice = Convert.ToString(_dri["UnitPrice"]);
                                _objOrderItemDetails.Qty = Convert.ToString(_dri["Qty"]);
                                _objOrderItemDetails.IsVirtual = Convert.ToString(_dri["IsVirtual"]);
                                _objOrderItemDetails.ProductName = Convert.ToString(_dri["Product_Name"]);
                                _objOrderItemDetails.ItemTotalAmount = Convert.ToString(_dri["ItemTotalAmount"]);
                                _objOrderItemDetails.Size = Convert.ToString(_dri["_itemsize"]);
                                // Virtual items get their name from SP_App_GetVirtualItems and are
                                // then left out of the list, exactly as in
                                // PoSGetAllaRelOrderDetails.
                                if (_objOrderItemDetails.IsVirtual == "1")
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));
                                    _objListParam.Add(new MySqlParameter("_size", "0"));
                                    _objListParam.Add(new MySqlParameter("_itemCode", _objOrderItemDetails.UpcNumber));
                                    _objListParam.Add(new MySqlParameter("_action", 2));
                                    DataSet _ds9 = new DataSet();
                                    _ds9 = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_ds9.Tables[0].Rows.Count > 0)
                                    {
                                        _objOrderItemDetails.ProductName = Convert.ToString(_ds9.Tables[0].Rows[0]["VirtualProductName"]);
                                    }
                                }
                                if (_objOrderItemDetails.IsVirtual != "1")
                                {
                                    _objorderItemlist.Add(_objOrderItemDetails);
                                }
                            }
                            // When action 12 returned rows but all were virtual, the order gets an
                            // empty item list; when it returned none, _objItemDetail is left
                            // unassigned.
                            if (_objorderItemlist.Count > 0)
                            {
                                _objStore._objItemDetail = _objorderItemlist;
                                _objorderItemlist = null;
                            }
                            else
                            {
                                _objStore._objItemDetail = new List<OrderHistoryItemDetails>();
                            }
                        }

                        _objListParam = new List<MySqlParameter>();
                        #region Get Coupans List
                        // Coupons for the current order via action 3, with the same field copying
                        // and key blanking as PoSGetAllaRelOrderDetails.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));                                   // action                
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds3 = new DataSet();
                        _ds3 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds3.Tables[0].Rows.Count > 0)
                        {
                            _objCoupanMasterList = new List<CouponRedeemValue>();
                            foreach (DataRow _dric in _ds3.Tables[0].Rows)
                            {
                                _objCoupanList = new CouponRedeemValue();
                                _objCoupanList.StoreID = Convert.ToString(_dric["StoreID"]);
                                _objCoupanList.OrderNo = Convert.ToString(_dric["OrderNo"]);
                                _objCoupanList.CouponNumber = Convert.ToString(_dric["CouponNumber"]);
                                _objCoupanList.CouponNo = Convert.ToString(_dric["CouponNumber"]);
                                _objCoupanList.CustomerId = Convert.ToString(_dric["CustomerID"]);
                                _objCoupanList.CouponID = Convert.ToString(_dric["CouponID"]);
                                _objCoupanList.CouponValue = Convert.ToString(_dric["CouponValue"]);
                                _objCoupanList.CouponRedeemvalue = Convert.ToString(_dric["CouponRedeemValue"]);
                                _objCoupanList.Redeemdate = Convert.ToString(_dric["RedeemDate"]);
                                _objCoupanList.ValueFlag = Convert.ToString(_dric["ValueFlag"]);
                                _objCoupanList.AppKey = String.Empty;
                                _objCoupanList.AuthKey = String.Empty;
                                _objCoupanMasterList.Add(_objCoupanList);
                            }
                            if (_objCoupanMasterList.Count > 0)
                            {
                                _objStore._objCoupanList = _objCoupanMasterList;
                                _objCoupanMasterList = null;
                            }
                            else
                            {
                                _objStore._objCoupanList = new List<CouponRedeemValue>();
                            }
                        }
                        #endregion
                        #region Get Order Payment Details
                        // Payments for the current order via action 4; no rows leaves
                        // _objPaymentList unassigned.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));                                   // action                
                        _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", _objStore.OrderNumber));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds4 = new DataSet();
                        _ds4 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds4.Tables[0].Rows.Count > 0)
                        {
                            _objPaymentMasterDetails = new List<ReturnPaymentDetails>();
                            foreach (DataRow _drj in _ds4.Tables[0].Rows)
                            {
                                _objPaymentDetails = new ReturnPaymentDetails();
                                _objPaymentDetails.PaymentDetailID = Convert.ToString(_drj["PaymentDetailID"]);
                                _objPaymentDetails.OrderNumber = Convert.ToString(_drj["OrderNumber"]);
                                _objPaymentDetails.Payment_Type = Convert.ToString(_drj["Payment_Type"]);
                                _objPaymentDetails.Amount = Convert.ToString(_drj["Amount"]);
                                _objPaymentDetails.Date = Convert.ToString(_drj["Date"]);

                                _objPaymentMasterDetails.Add(_objPaymentDetails);

                            }
                            if (_objPaymentMasterDetails.Count > 0)
                            {
                                _objStore._objPaymentList = _objPaymentMasterDetails;
                                _objPaymentMasterDetails = null;
                            }
                            else
                            {
                                _objStore._objPaymentList = new List<ReturnPaymentDetails>();
                            }
                        }

                        #endregion
                        #region Delivary boy Details
                        // Reuses the shared _ds field; the order list that was loaded into _ds
                        // earlier is not affected, because the outer foreach already holds that
                        // table's rows.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_deliveryBoyID", _objStore.DelivaryboyID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            // One DelivaryBoyclass per row, with only the last kept; _objDelBoy
                            // itself is not reset between orders, so an order whose lookup returns
                            // no rows simply leaves _objDelivaryBoyDetails unassigned.
                            foreach (DataRow _drk in _ds.Tables[0].Rows)
                            {
                                _objDelBoy = new DelivaryBoyclass();
                                _objDelBoy.FirstName = Convert.ToString(_drk["FirstName"]);
                                _objDelBoy.LastName = Convert.ToString(_drk["LastName"]);
                                _objDelBoy.Address = Convert.ToString(_drk["Address"]);
                                _objDelBoy.State = Convert.ToString(_drk["State"]);
                                _objDelBoy.City = Convert.ToString(_drk["City"]);
                                _objDelBoy.Email = Convert.ToString(_drk["Email_address"]);
                                _objDelBoy.PhoneNo = Convert.ToString(_drk["PhoneNo"]);
                                _objDelBoy.Latitude = Convert.ToString(_drk["Latitude"]);
                                _objDelBoy.Longititude = Convert.ToString(_drk["Longititude"]);
                                _objDelBoy.ProfileImage = CommonMethods._dlboyProfileImage + Convert.ToString(_drk["ProfileImagePath"]);
                                _objDelBoy.DeliveryBoyID = _objStore.DelivaryboyID;
                                _objDelBoy.TotalRating = Convert.ToString(_drk["Total_Rating"]);
                                _objDelBoy.NumberOfRating = Convert.ToString(_drk["No_Of_Rating"]);
                                // Same rounding as in PoSGetAllaRelOrderDetails: "4.5" becomes
                                // "5", and a rating count that is not integer text throws and ends
                                // the whole list with "Failed".
                                if (_objDelBoy.TotalRating != null && _objDelBoy.TotalRating != string.Empty)
                                {
                                    _objDelBoy.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDelBoy.TotalRating), MidpointRounding.AwayFromZero));
                                    _objDelBoy.NumberOfRating = Convert.ToString(Convert.ToInt32(_objDelBoy.NumberOfRating));
                                }
                            }
                            _objStore._objDelivaryBoyDetails = _objDelBoy;
                        }

                        #endregion
                        // Action 5 here sends _offsetValue as a Decimal parameter with no value,
                        // unlike PoSGetAllaRelOrderDetails, which passes the page offset.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 5));                                   // action
                        _objListParam.Add(new MySqlParameter("_storeID", _objStore.StoreID));                 // store id
                        _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_orderno", MySqlDbType.Decimal));  //  order no
                        _objListParam.Add(new MySqlParameter("_offsetValue", MySqlDbType.Decimal));
                        DataSet _ds5 = new DataSet();
                        _ds5 = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
                        if (_ds5.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _drju in _ds5.Tables[0].Rows)
                            {
                                _objStore.StoreID = Convert.ToString(_drju["StoreID"]);
                                _objStore.StoreName = Convert.ToString(_drju["StoreName"]);
                                _objStore.StoreAddress1 = Convert.ToString(_drju["Address1"]);
                                _objStore.StoreAddress2 = Convert.ToString(_drju["Address2"]);
                                _objStore.StoreCity = Convert.ToString(_drju["City"]);
                                _objStore.StorePhoneNumber = Convert.ToString(_drju["MobileNumber"]);
                                _objStore.StoreState = Convert.ToString(_drju["ShortName"]);
                                _objStore.StoreZipCode = Convert.ToString(_drju["ZipCode"]);
                                _objStore.StoreLatitude = Convert.ToString(_drju["Latitude"]);
                                _objStore.StoreLongitude = Convert.ToString(_drju["Longititude"]);
                            }
                            // An order joins the result only when action 5 returned at least one
                            // row; an order whose store details come back empty is dropped from
                            // the list with no error.
                            _objMainReturn.Add(_objStore);
                            // A new object replaces the one just added, so the list keeps its own
                            // reference while later code starts clean.
                            _objStore = new ReturnOrderHostoryMaster();
                        }
                    }
                }
                #endregion
                // "Success" is reported even when the store has no orders; the caller then gets an
                // empty list rather than null.
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
                _objReturn._objReturn = _objMainReturn;
                return _objReturn;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, "o", "", "Mobile Side");
                // Unlike GetCategories and PoSGetAllaRelOrderDetails, failure here is reported as
                // "Failed", and the orders gathered so far are not put into _objReturn.
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Something Went Wrong.";
                return _objReturn;
            }

        }

        #endregion

        #region UpdateIsReceiptPrintedFromPOS

        /// <summary>
        /// Marks one order as having its receipt printed at the POS, limited to the store the POSID
        /// resolves to. There is no try block, so database errors raise an exception to the caller.
        /// </summary>
        public ResponseRequestIsReceiptPrinted UpdateIsReceiptPrintedFromPOS(RequestIsReceiptPrinted _objInput)
        {
            string _strQuery = string.Empty; string _strResult = string.Empty;
            BL_SendData_ToPos _objstoreURL = new BL_SendData_ToPos();

            ResponseRequestIsReceiptPrinted _objReturn = new ResponseRequestIsReceiptPrinted();



            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("posid", _objInput.POSID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreIdFromPosId", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                string _storeName = string.Empty;
                _storeID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                // The order number is escaped and quoted while the store ID is spliced in as is;
                // for order "A1" in store 7 the text ends "where OrderNo='A1' and StoreID=7".
                _strQuery = "update tbl_order_master set Is_Receipt_Printed_In_Pos=1  where OrderNo='" + EscapeSql(_objInput.OrderNo) + "' and StoreID=" + _storeID;
                // The row count is not checked, so an order number that matches nothing in this
                // store still returns "Success".
                int _cnt = _objMysqlhelper.ExecuteNonQuery_IUD(_strQuery);
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Updated Successfully.";
                return _objReturn;

            }
            else
            {
                // Returned only when the POSID resolves to no store; no update is attempted.
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Record Not Updated Successfully.";
                return _objReturn;
            }
        }
        #endregion

        #region SaveItemInAllaRel

        /// <summary>
        /// Saves one POS inventory item through the SP_APP_INV_UPLOADPRECESS procedure, choosing
        /// among actions 1 to 5 and Add_New_Item_In_tbl_Prodcut_Mast based only on whether each
        /// step returns rows. Every path without an exception ends in "Success"; an exception gives
        /// "Failed" and is not logged.
        /// </summary>
        public UploaInvDataIputistPosLocalReturn SaveItemInAllaRel(UploaInvDataIputistPosLocal _objinput)
        {
            UploaInvDataIputistPosLocalReturn _objReturn = new UploaInvDataIputistPosLocalReturn();
            try
            {
                // Local store ID kept apart from the shared _storeID field, so this method neither
                // reads nor changes the value other methods left there.
                string _storeId = "0";

                // Resolves the store with a direct select on tbl_storemaster rather than the
                // lookup procedure the other methods use; the POSID is escaped and quoted.
                string _strQuery = "select * from tbl_storemaster where posid = '" + EscapeSql(_objinput.POSID) + "'";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_strQuery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _storeId = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass Valid POSID.";
                    return _objReturn;
                }
                // Every call to SP_APP_INV_UPLOADPRECESS passes the same nine named arguments;
                // category, brand and product are untyped Decimal placeholders except in action 4.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_storeid", _storeId));
                _objListParam.Add(new MySqlParameter("_itemCode", _objinput.itemCode));
                _objListParam.Add(new MySqlParameter("_stockQty", _objinput.stockQty));
                _objListParam.Add(new MySqlParameter("_SalePrice", _objinput.salePrice));
                _objListParam.Add(new MySqlParameter("_strTemCatID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_strTempBrandID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_ProductID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_Size", _objinput.itemsize));
                DataSet _ds1 = new DataSet();
                _ds1 = _objMysqlhelper.SP_DataSet_return("SP_APP_INV_UPLOADPRECESS", _objListParam.ToArray());
                // The decision runs as follows: action 1 with rows then action 2; action 2 with
                // rows then action 3, otherwise action 4; action 1 without rows then action 5;
                // action 5 without rows then the new-item procedure.
                if (_ds1.Tables[0].Rows.Count > 0)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 2));
                    _objListParam.Add(new MySqlParameter("_storeid", _storeId));
                    _objListParam.Add(new MySqlParameter("_itemCode", _objinput.itemCode));
                    _objListParam.Add(new MySqlParameter("_stockQty", _objinput.stockQty));
                    _objListParam.Add(new MySqlParameter("_SalePrice", _objinput.salePrice));
                    _objListParam.Add(new MySqlParameter("_strTemCatID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_strTempBrandID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_ProductID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_Size", _objinput.itemsize));
                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("SP_APP_INV_UPLOADPRECESS", _objListParam.ToArray());
                    // Action 2 is asked only after action 1 found rows, and its result chooses
                    // between action 3 and action 4.
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 3));
                        _objListParam.Add(new MySqlParameter("_storeid", _storeId));
                        _objListParam.Add(new MySqlParameter("_itemCode", _objinput.itemCode));
                        _objListParam.Add(new MySqlParameter("_stockQty", _objinput.stockQty));
                        _objListParam.Add(new MySqlParameter("_SalePrice", _objinput.salePrice));
                        _objListParam.Add(new MySqlParameter("_strTemCatID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_strTempBrandID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_ProductID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_Size", _objinput.itemsize));
                        // Action 3 runs through SP_Responce_return, which returns a count; the
                        // count is not checked, so this path reports "Success" whatever it
                        // returns.
                        int _cnt1 = _objMysqlhelper.SP_Responce_return("SP_APP_INV_UPLOADPRECESS", _objListParam.ToArray());
                    }
                    else
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_storeid", _storeId));
                        _objListParam.Add(new MySqlParameter("_itemCode", _objinput.itemCode));
                        _objListParam.Add(new MySqlParameter("_stockQty", _objinput.stockQty));
                        _objListParam.Add(new MySqlParameter("_SalePrice", _objinput.salePrice));
                        // Action 4 is the only call that sends real category, brand and product
                        // IDs, taken from the first row of action 1's result; NULL columns there
                        // are sent as empty strings.
                        _objListParam.Add(new MySqlParameter("_strTemCatID", Convert.ToString(_ds1.Tables[0].Rows[0]["CategoryID"])));
                        _objListParam.Add(new MySqlParameter("_strTempBrandID", Convert.ToString(_ds1.Tables[0].Rows[0]["BrandID"])));
                        _objListParam.Add(new MySqlParameter("_ProductID", Convert.ToString(_ds1.Tables[0].Rows[0]["ProductID"])));
                        _objListParam.Add(new MySqlParameter("_Size", _objinput.itemsize));

                        int _cnt1 = _objMysqlhelper.SP_Responce_return("SP_APP_INV_UPLOADPRECESS", _objListParam.ToArray());
                    }

                }
                else
                {
                    // Reached when action 1 returns no rows for this store and item code; action
                    // 5's result decides whether a new product is created.
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 5));
                    _objListParam.Add(new MySqlParameter("_storeid", _storeId));
                    _objListParam.Add(new MySqlParameter("_itemCode", _objinput.itemCode));
                    _objListParam.Add(new MySqlParameter("_stockQty", _objinput.stockQty));
                    _objListParam.Add(new MySqlParameter("_SalePrice", _objinput.salePrice));
                    _objListParam.Add(new MySqlParameter("_strTemCatID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_strTempBrandID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_ProductID", MySqlDbType.Decimal));
                    _objListParam.Add(new MySqlParameter("_Size", _objinput.itemsize));
                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("SP_APP_INV_UPLOADPRECESS", _objListParam.ToArray());
                    // When action 5 returns rows, no further call is made and the method goes on
                    // to report "Success".
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                    }
                    else
                    {
                        // Creates a new product from the item's name, category name, brand name,
                        // size, price and quantity, with _isnewitem set to 1 and no category or
                        // brand ID.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_catID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_brandid", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_upc", _objinput.itemCode));
                        _objListParam.Add(new MySqlParameter("_prodcutName", _objinput.itemName));
                        _objListParam.Add(new MySqlParameter("_isnewitem", 1));
                        _objListParam.Add(new MySqlParameter("_storeID", _storeId));
                        _objListParam.Add(new MySqlParameter("_itemPrice", _objinput.salePrice));
                        _objListParam.Add(new MySqlParameter("_item_qty", _objinput.stockQty));
                        _objListParam.Add(new MySqlParameter("_categorName", _objinput.category));
                        _objListParam.Add(new MySqlParameter("_brandname", _objinput.brandname));
                        _objListParam.Add(new MySqlParameter("_size", _objinput.itemsize));
                        int _cnt = _objMysqlhelper.SP_Responce_return("Add_New_Item_In_tbl_Prodcut_Mast", _objListParam.ToArray());
                    }
                }
                // Set only after every path above finishes without an exception; no path checks a
                // returned count first.
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Item Saved Successfully.";
            }
            catch (Exception)
            {
                // The exception is discarded without logging, so the cause of a failure is not
                // recorded here; the caller sees only "Failed".
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Something Wnet Wrong, Try Again";

            }
            return _objReturn;
        }
        #endregion
    }
}
