using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using MySql.Data.MySqlClient;
using Allarel.BL.AppWebApi;

namespace Allarel.Models
{
    // Customer order flow: cart, wish list, coupon, delivery charge, order placing,
    // order history, cancellation, review, order notification and order history log.
    // Also the request body of CancelCustomerOrderDetail / CancelCustomerOrderDetailWebsite.
    public class SaveOrder
    {
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        private DataSet _ds;

        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string OrderNumber { get; set; }
        public string StoreID { get; set; }
        public string CustomerID { get; set; }

        private static decimal ToDecimal(string _value)
        {
            decimal _amount;
            if (decimal.TryParse(Convert.ToString(_value ?? string.Empty).Replace("$", "").Replace(",", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out _amount))
            {
                return _amount;
            }
            return 0;
        }

        private static int ToInt(string _value)
        {
            int _number;
            if (int.TryParse(Convert.ToString(_value ?? string.Empty).Trim(), out _number))
            {
                return _number;
            }
            return 0;
        }

        private static string ToFlag(string _value)
        {
            return (_value == "1" || string.Equals(_value, "true", StringComparison.OrdinalIgnoreCase)) ? "1" : "0";
        }

        private static DataSet ExecuteDataset(string _query, params MySqlParameter[] _params)
        {
            return MySql.Data.MySqlClient.MySqlHelper.ExecuteDataset(CommonMethods._ConStr, _query, _params);
        }

        private static int ExecuteNonQuery(string _query, params MySqlParameter[] _params)
        {
            return MySql.Data.MySqlClient.MySqlHelper.ExecuteNonQuery(CommonMethods._ConStr, _query, _params);
        }

        #region CUSTOMER CART

        // _action: 1 add (adds to the quantity already in the cart), 2 change quantity, 3 remove item, 4 cart list
        public ReturnCustomerCartDetails ManageCustomerCart(CustomerCartDetails _objInput, string _action)
        {
            ReturnCustomerCartDetails _objReturn = new ReturnCustomerCartDetails();
            List<CustomerCartDetails> _objList = new List<CustomerCartDetails>();
            _objReturn._objCartList = _objList;
            try
            {
                int _qty = ToInt(_objInput.qty);
                if (_action == "1" && _qty <= 0)
                {
                    _qty = 1;
                }
                Func<MySqlParameter[]> _params = () => new MySqlParameter[]
                {
                    new MySqlParameter("@storeID", _objInput.storeID),
                    new MySqlParameter("@customerID", _objInput.customerID),
                    new MySqlParameter("@upcCode", _objInput.upc_code),
                    new MySqlParameter("@posID", _objInput.posID ?? string.Empty),
                    new MySqlParameter("@qty", _qty)
                };

                if (_action == "1")
                {
                    _ds = ExecuteDataset("select CartID from tbl_customer_cart_details where StoreID=@storeID and CustomerID=@customerID and Upc_Code=@upcCode", _params());
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        ExecuteNonQuery("update tbl_customer_cart_details set Qty=Qty+@qty, POSID=@posID, EntryDate=now() where StoreID=@storeID and CustomerID=@customerID and Upc_Code=@upcCode", _params());
                    }
                    else
                    {
                        ExecuteNonQuery("insert into tbl_customer_cart_details(StoreID,CustomerID,Upc_Code,POSID,Qty,EntryDate) values(@storeID,@customerID,@upcCode,@posID,@qty,now())", _params());
                    }
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Item Added To Cart Successfully.";
                }
                else if (_action == "2")
                {
                    int _rows = ExecuteNonQuery("update tbl_customer_cart_details set Qty=@qty, EntryDate=now() where StoreID=@storeID and CustomerID=@customerID and Upc_Code=@upcCode", _params());
                    if (_rows > 0)
                    {
                        _objReturn.status = Constant._success;
                        _objReturn.errorMessage = "Cart Updated Successfully.";
                    }
                    else
                    {
                        _objReturn.status = Constant._fail;
                        _objReturn.errorMessage = "Item Not Found In Cart.";
                    }
                }
                else if (_action == "3")
                {
                    int _rows = ExecuteNonQuery("delete from tbl_customer_cart_details where StoreID=@storeID and CustomerID=@customerID and Upc_Code=@upcCode", _params());
                    if (_rows > 0)
                    {
                        _objReturn.status = Constant._success;
                        _objReturn.errorMessage = "Item Removed From Cart Successfully.";
                    }
                    else
                    {
                        _objReturn.status = Constant._fail;
                        _objReturn.errorMessage = "Item Not Found In Cart.";
                    }
                }
                else if (_action == "4")
                {
                    _ds = ExecuteDataset("select CartID,StoreID,CustomerID,Qty,POSID,Upc_Code from tbl_customer_cart_details where StoreID=@storeID and CustomerID=@customerID order by CartID", _params());
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        CustomerCartDetails _objCart = new CustomerCartDetails();
                        _objCart.cartID = Convert.ToString(_dr["CartID"]);
                        _objCart.storeID = Convert.ToString(_dr["StoreID"]);
                        _objCart.customerID = Convert.ToString(_dr["CustomerID"]);
                        _objCart.qty = Convert.ToString(_dr["Qty"]);
                        _objCart.posID = Convert.ToString(_dr["POSID"]);
                        _objCart.upc_code = Convert.ToString(_dr["Upc_Code"]);
                        _objCart.status = string.Empty;
                        _objCart.errorMessage = string.Empty;
                        _objCart.AppKey = string.Empty;
                        _objCart.AuthKey = string.Empty;
                        _objList.Add(_objCart);
                    }
                    if (_objList.Count > 0)
                    {
                        _objReturn.status = Constant._success;
                        _objReturn.errorMessage = Constant._ok;
                    }
                    else
                    {
                        _objReturn.status = Constant._fail;
                        _objReturn.errorMessage = "Records Not Found !!.";
                    }
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = Constant._invalidReq;
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "ManageCustomerCart", ex.Message, _objInput.customerID, _objInput.storeID, "App Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region CUSTOMER WISH_LIST

        // _action: 1 add, 3 remove item, 4 wish list, 5 remove all items
        public ReturnCustomerWishList ManageCustomerWishList(CustomerWishList _objInput, string _action)
        {
            ReturnCustomerWishList _objReturn = new ReturnCustomerWishList();
            List<CustomerWishList> _objList = new List<CustomerWishList>();
            _objReturn._objCartList = _objList;
            try
            {
                int _productID = ToInt(_objInput.productid);
                Func<MySqlParameter[]> _params = () => new MySqlParameter[]
                {
                    new MySqlParameter("@storeID", _objInput.storeID),
                    new MySqlParameter("@customerID", _objInput.customerID),
                    new MySqlParameter("@productStoreID", _objInput.productstoreid),
                    new MySqlParameter("@productID", _productID),
                    new MySqlParameter("@posID", _objInput.posID ?? string.Empty),
                    new MySqlParameter("@qty", ToInt(_objInput.qty) <= 0 ? 1 : ToInt(_objInput.qty))
                };

                if (_action == "1")
                {
                    if (_productID <= 0)
                    {
                        _ds = ExecuteDataset("select ProductID from tbl_product_store_master where ProductStoreID=@productStoreID", _params());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            _productID = ToInt(Convert.ToString(_ds.Tables[0].Rows[0]["ProductID"]));
                        }
                    }
                    _ds = ExecuteDataset("select WishListID from tbl_customer_wish_list where StoreID=@storeID and CustomerID=@customerID and ProductStoreID=@productStoreID", _params());
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        ExecuteNonQuery("update tbl_customer_wish_list set Qty=@qty, POSID=@posID, EntryDate=now() where StoreID=@storeID and CustomerID=@customerID and ProductStoreID=@productStoreID", _params());
                    }
                    else
                    {
                        ExecuteNonQuery("insert into tbl_customer_wish_list(StoreID,CustomerID,ProductStoreID,ProductID,POSID,Qty,EntryDate) values(@storeID,@customerID,@productStoreID,@productID,@posID,@qty,now())", _params());
                    }
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Item Added To Wish List Successfully.";
                }
                else if (_action == "3")
                {
                    int _rows = ExecuteNonQuery("delete from tbl_customer_wish_list where StoreID=@storeID and CustomerID=@customerID and ProductStoreID=@productStoreID", _params());
                    if (_rows > 0)
                    {
                        _objReturn.status = Constant._success;
                        _objReturn.errorMessage = "Item Removed From Wish List Successfully.";
                    }
                    else
                    {
                        _objReturn.status = Constant._fail;
                        _objReturn.errorMessage = "Item Not Found In Wish List.";
                    }
                }
                else if (_action == "4")
                {
                    _ds = ExecuteDataset("select WishListID,StoreID,CustomerID,Qty,POSID,ProductStoreID,ProductID from tbl_customer_wish_list where StoreID=@storeID and CustomerID=@customerID order by WishListID", _params());
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        CustomerWishList _objWish = new CustomerWishList();
                        _objWish.cartID = Convert.ToString(_dr["WishListID"]);
                        _objWish.storeID = Convert.ToString(_dr["StoreID"]);
                        _objWish.customerID = Convert.ToString(_dr["CustomerID"]);
                        _objWish.qty = Convert.ToString(_dr["Qty"]);
                        _objWish.posID = Convert.ToString(_dr["POSID"]);
                        _objWish.productstoreid = Convert.ToString(_dr["ProductStoreID"]);
                        _objWish.productid = Convert.ToString(_dr["ProductID"]);
                        _objWish.status = string.Empty;
                        _objWish.errorMessage = string.Empty;
                        _objWish.AppKey = string.Empty;
                        _objWish.AuthKey = string.Empty;
                        _objList.Add(_objWish);
                    }
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = Constant._ok;
                }
                else if (_action == "5")
                {
                    ExecuteNonQuery("delete from tbl_customer_wish_list where StoreID=@storeID and CustomerID=@customerID", _params());
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Wish List Cleared Successfully.";
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = Constant._invalidReq;
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "ManageCustomerWishList", ex.Message, _objInput.customerID, _objInput.storeID, "App Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region COUPON / DELIVERY CHARGE / REVIEW

        // Active coupons of the store; with CouponCode only that coupon (spaces ignored).
        public Response<CouponCodeDetails> AppGetCouponCodeDetails(CouponCodeDetails _objInput)
        {
            Response<CouponCodeDetails> _objReturn = new Response<CouponCodeDetails>();
            List<CouponCodeDetails> _objList = new List<CouponCodeDetails>();
            _objReturn._objReturn = _objList;
            try
            {
                string _couponCode = (_objInput.CouponCode ?? string.Empty).Replace(" ", string.Empty);
                string _query = "select CouponID,StoreID,Coupon_No,Coupon_Title,Discount_Flat,Discount_Percent,Use_Multiple,Exp_Date_From,Exp_Date_To,Min_Order_Amount " +
                                "from tbl_coupon_master where StoreID=@storeID and Status=1 and date(Exp_Date_To) >= curdate() and (Exp_Date_From is null or date(Exp_Date_From) <= curdate())";
                if (_couponCode != string.Empty)
                {
                    _query += " and replace(Coupon_No,' ','')=@couponNo";
                }
                _query += " order by CouponID desc";

                _ds = ExecuteDataset(_query, new MySqlParameter("@storeID", _objInput.StoreID), new MySqlParameter("@couponNo", _couponCode));
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    CouponCodeDetails _objCoupon = new CouponCodeDetails();
                    _objCoupon.StoreID = Convert.ToString(_dr["StoreID"]);
                    _objCoupon.CouponCodeID = Convert.ToString(_dr["CouponID"]);
                    _objCoupon.CouponCode = Convert.ToString(_dr["Coupon_No"]);
                    _objCoupon.CouponTitle = Convert.ToString(_dr["Coupon_Title"]);
                    _objCoupon.DiscountFlat = Convert.ToString(_dr["Discount_Flat"]) == string.Empty ? "0" : Convert.ToString(_dr["Discount_Flat"]);
                    _objCoupon.DiscountPercent = Convert.ToString(_dr["Discount_Percent"]) == string.Empty ? "0" : Convert.ToString(_dr["Discount_Percent"]);
                    _objCoupon.UseMultiple = Convert.ToString(_dr["Use_Multiple"]);
                    _objCoupon.ExpDateFrom = _dr["Exp_Date_From"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Exp_Date_From"]));
                    _objCoupon.ExpDateTo = _dr["Exp_Date_To"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Exp_Date_To"]));
                    _objCoupon.MinOrderAmount = Convert.ToString(_dr["Min_Order_Amount"]) == string.Empty ? "0" : Convert.ToString(_dr["Min_Order_Amount"]);
                    _objCoupon.status = Constant._success;
                    _objCoupon.errorMessage = Constant._ok;
                    _objCoupon.AppKey = string.Empty;
                    _objCoupon.AuthKey = string.Empty;
                    _objList.Add(_objCoupon);
                }

                if (_objList.Count > 0)
                {
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = Constant._ok;
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = _couponCode != string.Empty ? "Invalid Coupon Code." : "Records Not Found !!.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "AppGetCouponCodeDetails", ex.Message, "0", _objInput.StoreID, "Mobile Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public Response<DelivaryChargeDetail> GetDelivaryChargeDetails(DelivaryChargeDetail _objInput)
        {
            Response<DelivaryChargeDetail> _objReturn = new Response<DelivaryChargeDetail>();
            List<DelivaryChargeDetail> _objList = new List<DelivaryChargeDetail>();
            _objReturn._objReturn = _objList;
            try
            {
                _ds = ExecuteDataset("select StoreID,delivery_charge_constant,delivery_charge_percent from tbl_store_setting_details where StoreID=@storeID limit 1",
                    new MySqlParameter("@storeID", _objInput.StoreID));
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    DelivaryChargeDetail _objCharge = new DelivaryChargeDetail();
                    _objCharge.StoreID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                    _objCharge.FlatAmount = Convert.ToString(_ds.Tables[0].Rows[0]["delivery_charge_constant"]) == string.Empty ? "0" : Convert.ToString(_ds.Tables[0].Rows[0]["delivery_charge_constant"]);
                    _objCharge.Percent = Convert.ToString(_ds.Tables[0].Rows[0]["delivery_charge_percent"]) == string.Empty ? "0" : Convert.ToString(_ds.Tables[0].Rows[0]["delivery_charge_percent"]);
                    _objCharge.AppKey = string.Empty;
                    _objCharge.AuthKey = string.Empty;
                    _objList.Add(_objCharge);
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = Constant._ok;
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Records Not Found !!.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "GetDelivaryChargeDetails", ex.Message, "0", _objInput.StoreID, "Mobile Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        // Customer's rating and review of a store item (same table as the store panel's SaveReviewDetail).
        public Response<StoreProductDetails> SaveReviewDetailByCustomer(StoreProductDetails _objInput)
        {
            Response<StoreProductDetails> _objReturn = new Response<StoreProductDetails>();
            _objReturn._objReturn = new List<StoreProductDetails>();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || string.IsNullOrEmpty(_objInput.UpcCode))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = Constant._paramMsg;
                    return _objReturn;
                }
                int _rows = ExecuteNonQuery("insert into tbl_store_item_review_detail(StoreID,ReviewByName,ItemCode,Rating,ReviewDetail) values(@storeID,@reviewByName,@itemCode,@rating,@reviewDetail)",
                    new MySqlParameter("@storeID", _objInput.StoreID),
                    new MySqlParameter("@reviewByName", _objInput.ReviewByName ?? string.Empty),
                    new MySqlParameter("@itemCode", _objInput.UpcCode),
                    new MySqlParameter("@rating", _objInput.Rating ?? string.Empty),
                    new MySqlParameter("@reviewDetail", _objInput.ReviewDetail ?? string.Empty));
                if (_rows > 0)
                {
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = "Product Review Detail Successfully Saved";
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Product Review Detail Not Saved";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "SaveReviewDetailByCustomer", ex.Message, "0", _objInput.StoreID, "App Side");
                _objReturn.status = Constant._fail;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region ORDER PLACE

        // Old app API: same order placing as the website/new app.
        public ReturnOrderDetails AppSaveOrderdetails(SaveOrderInputDetails _objInput)
        {
            return SaveOrderWithTrans(_objInput);
        }

        // Saves the order "In Queue" (order, items, coupon, offers, gift card redemption) in one transaction;
        // the payment call (PaymentCard / EPX) then makes it "Pending" for the store.
        public ReturnOrderDetails SaveOrderWithTrans(SaveOrderInputDetails _objInput)
        {
            ReturnOrderDetails _objReturn = new ReturnOrderDetails();
            SaveOrderStoreInput _objStoreDetail = null;
            SaveOrderCustInput _objCust = _objInput._objCustDetail ?? new SaveOrderCustInput();
            SaveOrderShhipinAdreesInput _objShip = _objInput._objShipAdress ?? new SaveOrderShhipinAdreesInput();
            List<OrderDetailInput> _objCart = _objInput._ShoppingCart ?? new List<OrderDetailInput>();

            MySqlConnection con = new MySqlConnection(CommonMethods._ConStr);
            con.Open();
            MySqlTransaction tran = con.BeginTransaction();
            MySqlCommand cmd;
            MySqlDataAdapter sda;
            DataSet ds;
            bool _committed = false;
            try
            {
                if (_objInput.orderNo == string.Empty || _objInput.orderNo == null)
                {
                    _objInput.orderNo = "0";
                }

                cmd = new MySqlCommand("SP_App_CountOrderNo", con, tran);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_Action", 3);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", _objInput.orderNo);
                sda = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                sda.Fill(ds);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    _objStoreDetail = new SaveOrderStoreInput();
                    _objStoreDetail.StoreID = Convert.ToString(dr["StoreID"]);
                    _objStoreDetail.POSID = Convert.ToString(dr["POSID"]);
                    _objStoreDetail.StoreName = Convert.ToString(dr["StoreName"]);
                    _objStoreDetail.Address1 = Convert.ToString(dr["Address1"]);
                    _objStoreDetail.Address2 = Convert.ToString(dr["Address2"]);
                    _objStoreDetail.City = Convert.ToString(dr["City"]);
                    _objStoreDetail.Latitude = Convert.ToString(dr["Latitude"]);
                    _objStoreDetail.LongiTitue = Convert.ToString(dr["Longititude"]);
                    _objStoreDetail.BlockCustomerList = Convert.ToString(dr["BlkCustList"]);
                    _objInput._objStoreDetail = _objStoreDetail;
                }

                if (_objStoreDetail == null)
                {
                    tran.Rollback();
                    _objReturn.ErrorMessage = "Currently Store Is UnServiceable !!";
                    _objReturn.Status = Constant._fail;
                    return _objReturn;
                }

                foreach (string item in _objStoreDetail.BlockCustomerList.Split(','))
                {
                    if (item.Trim() != string.Empty && item.Trim() == _objInput.CustomerID)
                    {
                        tran.Rollback();
                        _objReturn.ErrorMessage = "Currently Store Is UnServiceable !!";
                        _objReturn.Status = "BLOCKED";
                        return _objReturn;
                    }
                }

                // order no = POSID + yyyyMMdd + (orders of the store today + 1), made unique by action 4
                cmd = new MySqlCommand("SP_App_CountOrderNo", con, tran);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_action", 1);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", _objInput.orderNo);
                sda = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                sda.Fill(ds);
                string cntOrder = Convert.ToString(ds.Tables[0].Rows[0]["cntOrder"]);
                string newOrderNo = _objStoreDetail.POSID + DateTime.Now.ToString("yyyyMMdd") + Convert.ToString(Convert.ToInt32(cntOrder) + 1);

                cmd = new MySqlCommand("SP_App_CountOrderNo", con, tran);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_Action", 4);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", newOrderNo);
                sda = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                sda.Fill(ds);
                _objInput.orderNo = newOrderNo;
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    _objInput.orderNo = Convert.ToString(ds.Tables[0].Rows[0]["OrderNo"]);
                }

                // transaction no = yy + running number (EPX callbacks find the order by it)
                cmd = new MySqlCommand("sp_Count_Transaction_Number", con, tran);
                cmd.CommandType = CommandType.StoredProcedure;
                sda = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                sda.Fill(ds);
                int cnt_Trans_No = 101;
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    string transaction_no = Convert.ToString(ds.Tables[0].Rows[0]["transaction_no"]);
                    if (transaction_no.Length > 2)
                    {
                        cnt_Trans_No = Convert.ToInt32(transaction_no.Substring(2)) + 1;
                    }
                }
                string Trans_No = string.Format("{0:yy}", DateTime.Now) + Convert.ToString(cnt_Trans_No);

                string _orderDetailType = string.IsNullOrEmpty(_objInput.Order_Detail_Type) ? ConstOrderType.NORMAL : _objInput.Order_Detail_Type;
                DateTime _deliveryDate;
                object _deliveryDateValue = DBNull.Value;
                if (DateTime.TryParse(_objInput.DeliveryDate, out _deliveryDate))
                {
                    _deliveryDateValue = _deliveryDate.Date;
                }

                string _insertOrder = "insert into tbl_order_master(OrderNo,Order_Date,CustomerID,StoreID,ProcessStatus,OrderStatus,IsPayment_Completed," +
                    "Total_Unit_Price,Total_Tax_Amount,Total_Deposit_Amount,Total_Delivery_Charge,Total_Discount_Amount,Total_Payment_Amount,Total_Coupon_Discount,Total_Discount,TotalAmount," +
                    "Self_Pickup_Charge,Order_Tip_Amount,OfferAmountTotal,Total_GiftCard_Reddem_value,Total_Miles," +
                    "Shipping_First_name,Shipping_Last_name,Shipping_Address1,Shipping_Address2,Shipping_City,Shipping_State,Shipping_Zip,email_address,phone_number,Latitude,Longitude,ShippingAddID," +
                    "DelivaryboyID,Order_Delivary_Type,Self_Pickup_Time,Delivery_Date,Order_Detail_Type,Order_Source_Type,Delivery_Through_Type,Delivery_Through_Type_ID,TP_Pickup_Time,TP_Delivery_Time," +
                    "Dropoff_Instructions,TransactionNumber,Is_Gift_Card_Redeemed,Is_All_Payment_Done,Phone_Device_ID,Device_Type," +
                    "Third_Party_Delivery_Charge,Third_Party_Fee,Third_Party_Fee_Doller_Value,Store_Delivery_Charge,Miles_For_Store_Charge,Store_Delivery_Charge_Details) values(" +
                    "@OrderNo,@Order_Date,@CustomerID,@StoreID,@ProcessStatus,0,0," +
                    "@Total_Unit_Price,@Total_Tax_Amount,@Total_Deposit_Amount,@Total_Delivery_Charge,@Total_Discount_Amount,@Total_Payment_Amount,@Total_Coupon_Discount,@Total_Discount,@TotalAmount," +
                    "@Self_Pickup_Charge,@Order_Tip_Amount,@OfferAmountTotal,@Total_GiftCard_Reddem_value,@Total_Miles," +
                    "@Shipping_First_name,@Shipping_Last_name,@Shipping_Address1,@Shipping_Address2,@Shipping_City,@Shipping_State,@Shipping_Zip,@email_address,@phone_number,@Latitude,@Longitude,@ShippingAddID," +
                    "0,@Order_Delivary_Type,@Self_Pickup_Time,@Delivery_Date,@Order_Detail_Type,@Order_Source_Type,@Delivery_Through_Type,@Delivery_Through_Type_ID,@TP_Pickup_Time,@TP_Delivery_Time," +
                    "@Dropoff_Instructions,@TransactionNumber,@Is_Gift_Card_Redeemed,@Is_All_Payment_Done,@Phone_Device_ID,@Device_Type," +
                    "@Third_Party_Delivery_Charge,@Third_Party_Fee,@Third_Party_Fee_Doller_Value,@Store_Delivery_Charge,@Miles_For_Store_Charge,@Store_Delivery_Charge_Details)";
                cmd = new MySqlCommand(_insertOrder, con, tran);
                cmd.Parameters.AddWithValue("@OrderNo", Convert.ToInt64(_objInput.orderNo));
                cmd.Parameters.AddWithValue("@Order_Date", DateTime.Now);
                cmd.Parameters.AddWithValue("@CustomerID", ToInt(_objInput.CustomerID));
                cmd.Parameters.AddWithValue("@StoreID", ToInt(_objInput.StoreID));
                cmd.Parameters.AddWithValue("@ProcessStatus", OrderStautsConstant.INQUEUE);
                cmd.Parameters.AddWithValue("@Total_Unit_Price", ToDecimal(_objInput.total_Unit_Price));
                cmd.Parameters.AddWithValue("@Total_Tax_Amount", ToDecimal(_objInput.total_Tax_Amount));
                cmd.Parameters.AddWithValue("@Total_Deposit_Amount", ToDecimal(_objInput.total_Deposit_Amount));
                cmd.Parameters.AddWithValue("@Total_Delivery_Charge", ToDecimal(_objInput.total_Delivery_Charge));
                cmd.Parameters.AddWithValue("@Total_Discount_Amount", ToDecimal(_objInput.total_Discount_Amount));
                cmd.Parameters.AddWithValue("@Total_Payment_Amount", ToDecimal(_objInput.total_Payment_Amount));
                cmd.Parameters.AddWithValue("@Total_Coupon_Discount", ToDecimal(_objInput.total_Coupon_Discount));
                cmd.Parameters.AddWithValue("@Total_Discount", ToDecimal(_objInput.Total_Discount));
                cmd.Parameters.AddWithValue("@TotalAmount", ToDecimal(_objInput.total_Payment_Amount));
                cmd.Parameters.AddWithValue("@Self_Pickup_Charge", ToDecimal(_objInput.SelfPickup_ServiceCharge));
                cmd.Parameters.AddWithValue("@Order_Tip_Amount", ToDecimal(_objInput.TipAmount));
                cmd.Parameters.AddWithValue("@OfferAmountTotal", ToDecimal(_objInput.offerTotalAmount));
                cmd.Parameters.AddWithValue("@Total_GiftCard_Reddem_value", ToDecimal(_objInput.Total_GiftCard_Reddem_value));
                cmd.Parameters.AddWithValue("@Total_Miles", ToDecimal(_objInput.TotalMiles));
                cmd.Parameters.AddWithValue("@Shipping_First_name", _objCust.Firstname ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_Last_name", _objCust.Lastname ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_Address1", _objShip.Address1 ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_Address2", _objShip.Address2 ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_City", _objShip.City ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_State", _objShip.State ?? string.Empty);
                cmd.Parameters.AddWithValue("@Shipping_Zip", _objShip.ZipCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@email_address", _objCust.Email ?? string.Empty);
                cmd.Parameters.AddWithValue("@phone_number", string.IsNullOrEmpty(_objCust.Phone) ? (_objShip.PhoneNo ?? string.Empty) : _objCust.Phone);
                cmd.Parameters.AddWithValue("@Latitude", _objShip.Latitude ?? string.Empty);
                cmd.Parameters.AddWithValue("@Longitude", _objShip.Longititude ?? string.Empty);
                cmd.Parameters.AddWithValue("@ShippingAddID", ToInt(_objShip.ShippingID));
                cmd.Parameters.AddWithValue("@Order_Delivary_Type", _objInput.DeliveryMethodID ?? string.Empty);
                cmd.Parameters.AddWithValue("@Self_Pickup_Time", _objInput.DeliveryTime ?? string.Empty);
                cmd.Parameters.AddWithValue("@Delivery_Date", _deliveryDateValue);
                cmd.Parameters.AddWithValue("@Order_Detail_Type", _orderDetailType);
                cmd.Parameters.AddWithValue("@Order_Source_Type", _objInput.Order_Source_Type ?? string.Empty);
                cmd.Parameters.AddWithValue("@Delivery_Through_Type", _objInput.Delivery_Through_Type ?? string.Empty);
                cmd.Parameters.AddWithValue("@Delivery_Through_Type_ID", ToInt(_objInput.Delivery_Through_Type_ID));
                cmd.Parameters.AddWithValue("@TP_Pickup_Time", _objInput.pickup_time ?? string.Empty);
                cmd.Parameters.AddWithValue("@TP_Delivery_Time", _objInput.delivery_time ?? string.Empty);
                cmd.Parameters.AddWithValue("@Dropoff_Instructions", _objInput.Dropoff_Instructions ?? string.Empty);
                cmd.Parameters.AddWithValue("@TransactionNumber", Trans_No);
                cmd.Parameters.AddWithValue("@Is_Gift_Card_Redeemed", ToFlag(_objInput.Is_GiftCard_Redeemed));
                cmd.Parameters.AddWithValue("@Is_All_Payment_Done", ToFlag(_objInput.Is_All_Payment_Done));
                cmd.Parameters.AddWithValue("@Phone_Device_ID", _objInput.PhoneDeviceId ?? string.Empty);
                cmd.Parameters.AddWithValue("@Device_Type", _objInput.DeviceType ?? string.Empty);
                cmd.Parameters.AddWithValue("@Third_Party_Delivery_Charge", ToDecimal(_objInput.Third_Party_Delivery_Charge));
                cmd.Parameters.AddWithValue("@Third_Party_Fee", ToDecimal(_objInput.fee));
                cmd.Parameters.AddWithValue("@Third_Party_Fee_Doller_Value", ToDecimal(_objInput.feedollervalue));
                cmd.Parameters.AddWithValue("@Store_Delivery_Charge", ToDecimal(_objInput.StoreDelChargAmount));
                cmd.Parameters.AddWithValue("@Miles_For_Store_Charge", ToDecimal(_objInput.MilesForStoreChargecal));
                cmd.Parameters.AddWithValue("@Store_Delivery_Charge_Details", _objInput.Store_Delivery_Charge_Details ?? string.Empty);
                cmd.ExecuteNonQuery();
                long _orderID = cmd.LastInsertedId;

                foreach (OrderDetailInput _item in _objCart)
                {
                    decimal _price = ToDecimal(string.IsNullOrEmpty(_item.SalesPrice) ? _item.unitPrice : _item.SalesPrice);
                    int _qty = ToInt(_item.Qty);
                    decimal _itemTotal = string.IsNullOrEmpty(_item.ItemTotalAmount) ? _price * _qty : ToDecimal(_item.ItemTotalAmount);

                    cmd = new MySqlCommand("insert into tbl_order_detail(OrderID,OrderNo,CategoryID,BrandID,ProductId,ProductStoreID,UpcCode,Product_Name,ImagePath,Qty,UnitPrice,RegularPrice," +
                        "Tax_Amount,Discount,Deposit_Amount,IsVirtual,ItemTotalAmount,Item_Order_Date) values(@OrderID,@OrderNo,@CategoryID,@BrandID,@ProductId,@ProductStoreID,@UpcCode,@Product_Name,@ImagePath," +
                        "@Qty,@UnitPrice,@RegularPrice,@Tax_Amount,@Discount,@Deposit_Amount,@IsVirtual,@ItemTotalAmount,@Item_Order_Date)", con, tran);
                    cmd.Parameters.AddWithValue("@OrderID", _orderID);
                    cmd.Parameters.AddWithValue("@OrderNo", Convert.ToInt64(_objInput.orderNo));
                    cmd.Parameters.AddWithValue("@CategoryID", ToInt(_item.CategoryID));
                    cmd.Parameters.AddWithValue("@BrandID", ToInt(_item.BrandID));
                    cmd.Parameters.AddWithValue("@ProductId", ToInt(_item.ProductID));
                    cmd.Parameters.AddWithValue("@ProductStoreID", ToInt(_item.productStoreID));
                    cmd.Parameters.AddWithValue("@UpcCode", _item.UpcNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@Product_Name", _item.ProductName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ImagePath", _item.ImagePath ?? string.Empty);
                    cmd.Parameters.AddWithValue("@Qty", _qty);
                    cmd.Parameters.AddWithValue("@UnitPrice", _price);
                    cmd.Parameters.AddWithValue("@RegularPrice", ToDecimal(_item.RegularPrice));
                    cmd.Parameters.AddWithValue("@Tax_Amount", ToDecimal(_item.TaxAmount));
                    cmd.Parameters.AddWithValue("@Discount", ToDecimal(_item.Discount));
                    cmd.Parameters.AddWithValue("@Deposit_Amount", ToDecimal(_item.Deposit));
                    cmd.Parameters.AddWithValue("@IsVirtual", ToFlag(_item.IsVirtual));
                    cmd.Parameters.AddWithValue("@ItemTotalAmount", _itemTotal);
                    cmd.Parameters.AddWithValue("@Item_Order_Date", DateTime.Now);
                    cmd.ExecuteNonQuery();
                }

                if (!string.IsNullOrEmpty(_objInput.CouponCodeID) && _objInput.CouponCodeID != "0")
                {
                    cmd = new MySqlCommand("insert into tbl_coupon_redeem_details(StoreID,OrderNo,CustomerID,CouponID,CouponNumber,CouponValue,CouponRedeemValue,ValueFlag,RedeemDate) " +
                        "values(@StoreID,@OrderNo,@CustomerID,@CouponID,@CouponNumber,@CouponValue,@CouponRedeemValue,@ValueFlag,@RedeemDate)", con, tran);
                    cmd.Parameters.AddWithValue("@StoreID", ToInt(_objInput.StoreID));
                    cmd.Parameters.AddWithValue("@OrderNo", Convert.ToInt64(_objInput.orderNo));
                    cmd.Parameters.AddWithValue("@CustomerID", ToInt(_objInput.CustomerID));
                    cmd.Parameters.AddWithValue("@CouponID", ToInt(_objInput.CouponCodeID));
                    cmd.Parameters.AddWithValue("@CouponNumber", _objInput.CouponNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@CouponValue", ToDecimal(_objInput.CouponValue));
                    cmd.Parameters.AddWithValue("@CouponRedeemValue", ToDecimal(_objInput.CouponRedeemValue));
                    cmd.Parameters.AddWithValue("@ValueFlag", _objInput.ValueFlag ?? string.Empty);
                    cmd.Parameters.AddWithValue("@RedeemDate", DateTime.Now);
                    cmd.ExecuteNonQuery();
                }

                if (_objInput._objOrderOfferDetails != null)
                {
                    foreach (OrderOfferDetails _offer in _objInput._objOrderOfferDetails)
                    {
                        DateTime _from, _to;
                        cmd = new MySqlCommand("insert into tbl_order_offers_details(OrderNo,StoreID,CustomerID,OfferID,TempleteID,TempleteName,Offer_No,Offer_Title,Discount_Flat,Discount_Percentage," +
                            "Use_Multiple,Exp_Date_From,Exp_Date_To,Min_Order_Amount,Max_Order,Max_Discount,Total_Offer_Amount) values(@OrderNo,@StoreID,@CustomerID,@OfferID,@TempleteID,@TempleteName," +
                            "@Offer_No,@Offer_Title,@Discount_Flat,@Discount_Percentage,@Use_Multiple,@Exp_Date_From,@Exp_Date_To,@Min_Order_Amount,@Max_Order,@Max_Discount,@Total_Offer_Amount)", con, tran);
                        cmd.Parameters.AddWithValue("@OrderNo", Convert.ToInt64(_objInput.orderNo));
                        cmd.Parameters.AddWithValue("@StoreID", ToInt(_objInput.StoreID));
                        cmd.Parameters.AddWithValue("@CustomerID", ToInt(_objInput.CustomerID));
                        cmd.Parameters.AddWithValue("@OfferID", ToInt(_offer.OfferID));
                        cmd.Parameters.AddWithValue("@TempleteID", ToInt(_offer.TempleteID));
                        cmd.Parameters.AddWithValue("@TempleteName", _offer.Template_Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Offer_No", _offer.Offer_No ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Offer_Title", _offer.Offer_Title ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Discount_Flat", ToDecimal(_offer.Discount_Flat));
                        cmd.Parameters.AddWithValue("@Discount_Percentage", ToDecimal(_offer.Discount_Percentage));
                        cmd.Parameters.AddWithValue("@Use_Multiple", _offer.Use_Multiple ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Exp_Date_From", DateTime.TryParse(_offer.Exp_Date_From, out _from) ? (object)_from : DBNull.Value);
                        cmd.Parameters.AddWithValue("@Exp_Date_To", DateTime.TryParse(_offer.Exp_Date_To, out _to) ? (object)_to : DBNull.Value);
                        cmd.Parameters.AddWithValue("@Min_Order_Amount", ToDecimal(_offer.Min_Order_Amount));
                        cmd.Parameters.AddWithValue("@Max_Order", _offer.Max_Order ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Max_Discount", ToDecimal(_offer.Max_Discount));
                        cmd.Parameters.AddWithValue("@Total_Offer_Amount", ToDecimal(_offer.Total_Offer_Amount));
                        cmd.ExecuteNonQuery();
                    }
                }

                // gift card credit used on this order; Status 0 until the payment of the order is done
                if (ToFlag(_objInput.Is_GiftCard_Redeemed) == "1" && _objInput._objRedeemGiftCardDetail != null)
                {
                    foreach (Model_GiftCard_Redeem _redeem in _objInput._objRedeemGiftCardDetail)
                    {
                        cmd = new MySqlCommand("insert into gift_card_redeem_details(OrderNo,GiftCardId,GiftCardAmount,RedeemAmount,BalanceAmount,RedeemDate,RedeemByCustomerId,Status,sorderno,POSID) " +
                            "values(@OrderNo,@GiftCardId,@GiftCardAmount,@RedeemAmount,@BalanceAmount,@RedeemDate,@RedeemByCustomerId,0,@sorderno,@POSID)", con, tran);
                        cmd.Parameters.AddWithValue("@OrderNo", _objInput.orderNo);
                        cmd.Parameters.AddWithValue("@GiftCardId", _redeem.GiftCardId ?? string.Empty);
                        cmd.Parameters.AddWithValue("@GiftCardAmount", _redeem.GiftCardAmount ?? string.Empty);
                        cmd.Parameters.AddWithValue("@RedeemAmount", ToDecimal(_redeem.RedeemAmount));
                        cmd.Parameters.AddWithValue("@BalanceAmount", ToDecimal(_redeem.BalanceAmount));
                        cmd.Parameters.AddWithValue("@RedeemDate", DateTime.Now);
                        cmd.Parameters.AddWithValue("@RedeemByCustomerId", _objInput.CustomerID ?? string.Empty);
                        cmd.Parameters.AddWithValue("@sorderno", _redeem.SenderOrderNo ?? string.Empty);
                        cmd.Parameters.AddWithValue("@POSID", _objStoreDetail.POSID ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                }

                tran.Commit();
                _committed = true;
                con.Close();
                _objReturn.Status = Constant._success;
                _objReturn.ErrorMessage = Constant._ok;
                _objReturn.OrderNumber = _objInput.orderNo;
                _objReturn.Transaction_Number = Trans_No;

                if (!string.IsNullOrEmpty(_objInput.DeivceToken))
                {
                    CommonMethods commonMethod = new CommonMethods();
                    commonMethod.UpdateDeviceToken("1", _objInput.CustomerID, _objInput.DeivceToken, _objInput.DeviceType);
                }

                _objReturn.AppKey = string.Empty;
                _objReturn.AuthKey = string.Empty;
                _objReturn.StoreID = _objInput.StoreID;
                _objReturn.CustomerID = _objInput.CustomerID;
                _objReturn.EmailID = _objCust.Email;
                _objReturn.PhoneNumber = _objCust.Phone;
                _objReturn.DeliveryChargeTotal = _objInput.total_Delivery_Charge;
                _objReturn.DepositAmountTotal = _objInput.total_Deposit_Amount;
                _objReturn.DiscountAmountTotal = _objInput.total_Discount_Amount;
                _objReturn.PaymentAmountTotal = _objInput.total_Payment_Amount;
                _objReturn.TaxAmountTotal = _objInput.total_Tax_Amount;
                _objReturn.TotalUnitPrice = _objInput.total_Unit_Price;
                _objReturn.GrandTotal = _objInput.total_Payment_Amount;
                _objReturn.OrderDeliverMethod = _objInput.DeliveryMethodID;
                _objReturn.DeliveryDate = _objInput.DeliveryDate;
                _objReturn.DeliveryTime = _objInput.DeliveryTime;
                _objReturn.ShppingAddressID = _objShip.ShippingID;
                _objReturn.ShippingFirstName = _objCust.Firstname;
                _objReturn.ShppingLastName = _objCust.Lastname;
                _objReturn.ShppingAddress1 = _objShip.Address1;
                _objReturn.ShppingAddress2 = _objShip.Address2;
                _objReturn.ShippingCity = _objShip.City;
                _objReturn.ShppingState = _objShip.State;
                _objReturn.ShppingZipCode = _objShip.ZipCode;
                _objReturn._ShoppingCart = _objCart.Select(x => new OrderDetails
                {
                    BrandID = x.BrandID,
                    CategoryID = x.CategoryID,
                    ProductID = x.ProductID,
                    UpcNumber = x.UpcNumber,
                    ProductName = x.ProductName,
                    SalesPrice = x.SalesPrice,
                    RegularPrice = x.RegularPrice,
                    Discount = x.Discount,
                    TaxAmount = x.TaxAmount,
                    Deposit = x.Deposit,
                    Qty = x.Qty,
                    ImagePath = x.ImagePath
                }).ToList();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("SaveOrder", "SaveOrderWithTrans", ex.Message, _objInput.CustomerID, _objInput.StoreID, "Mobile Side");
                if (!_committed)
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Dear Customer Your Order Did't Placed, Please Try Again, Sorry For Intruupation. Thank You.";
                }
            }
            finally
            {
                con.Close();
            }
            return _objReturn;
        }

        // Third checkout step: billing address, estimated delivery date and the payment processor's answer.
        public ReturnORderDetailCheckOut2 AppSaveOrderDetailsThird(ReturnORderDetailCheckOut2 _objInput)
        {
            ReturnORderDetailCheckOut2 _objReturn = _objInput;
            MySqlConnection con = new MySqlConnection(CommonMethods._ConStr);
            con.Open();
            MySqlTransaction tran = con.BeginTransaction();
            try
            {
                if (string.IsNullOrEmpty(_objInput.OrderNumber))
                {
                    tran.Rollback();
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }

                DateTime _estDate;
                MySqlCommand cmd = new MySqlCommand("update tbl_order_master set Billing_First_Name=@firstName,Billing_Last_Name=@lastName,Billing_Address1=@address1,Billing_Address2=@address2," +
                    "Billing_City=@city,Billing_State=@state,Billing_Zip=@zip,Estimated_Delivery_Date=@estDate,Payment_Type=@paymentType where OrderNo=@orderNo and CustomerID=@customerID", con, tran);
                cmd.Parameters.AddWithValue("@firstName", _objInput.BillingFirstName ?? string.Empty);
                cmd.Parameters.AddWithValue("@lastName", _objInput.BillingLastName ?? string.Empty);
                cmd.Parameters.AddWithValue("@address1", _objInput.BillingAddress1 ?? string.Empty);
                cmd.Parameters.AddWithValue("@address2", _objInput.BillingAddress2 ?? string.Empty);
                cmd.Parameters.AddWithValue("@city", _objInput.BillingCity ?? string.Empty);
                cmd.Parameters.AddWithValue("@state", _objInput.BillingState ?? string.Empty);
                cmd.Parameters.AddWithValue("@zip", _objInput.BillingZip ?? string.Empty);
                cmd.Parameters.AddWithValue("@estDate", DateTime.TryParse(_objInput.EstimatedDeliveryDate, out _estDate) ? (object)_estDate : DBNull.Value);
                cmd.Parameters.AddWithValue("@paymentType", _objInput.Payment_Type ?? string.Empty);
                cmd.Parameters.AddWithValue("@orderNo", _objInput.OrderNumber);
                cmd.Parameters.AddWithValue("@customerID", _objInput.CustomerID ?? string.Empty);
                int _rows = cmd.ExecuteNonQuery();
                if (_rows <= 0)
                {
                    tran.Rollback();
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Order Not Found.";
                    return _objReturn;
                }

                if (ToFlag(_objInput.IsSuccess) == "1")
                {
                    cmd = new MySqlCommand("insert into tbl_payment_details(OrderNumber,OrderID,CustomerID,Payment_Type,Amount,Date,PaymentCardNo,PaymentVaultNo,PyamentResponseText,TransactionNo,IsSuccess) " +
                        "select OrderNo,OrderID,CustomerID,@paymentType,Total_Payment_Amount,now(),@cardNo,@vaultNo,@responseText,@transactionNo,1 from tbl_order_master where OrderNo=@orderNo" +
                        " and exists(select 1 from tbl_payment_transaction_details where OrderNo=@orderNo and TransactonID=@transactionNo and IsSuccess=1)", con, tran);
                    cmd.Parameters.AddWithValue("@paymentType", _objInput.Payment_Type ?? string.Empty);
                    cmd.Parameters.AddWithValue("@cardNo", _objInput.PaymentCardNo ?? string.Empty);
                    cmd.Parameters.AddWithValue("@vaultNo", _objInput.PaymentVaultNo ?? string.Empty);
                    cmd.Parameters.AddWithValue("@responseText", _objInput.ProcessorResponseText ?? string.Empty);
                    cmd.Parameters.AddWithValue("@transactionNo", _objInput.ProcessorTransactionNo ?? string.Empty);
                    cmd.Parameters.AddWithValue("@orderNo", _objInput.OrderNumber);
                    cmd.ExecuteNonQuery();
                }

                tran.Commit();
                _objReturn.AppKey = string.Empty;
                _objReturn.AuthKey = string.Empty;
                _objReturn.Status = Constant._success;
                _objReturn.ErrorMessage = Constant._ok;
            }
            catch (Exception ex)
            {
                try
                {
                    tran.Rollback();
                }
                catch (Exception)
                {
                }
                CommonMethods.ErrorLogEntry("SaveOrder", "AppSaveOrderDetailsThird", ex.Message, _objInput.CustomerID, _objInput.StoreID, "Mobile Side");
                _objReturn.Status = Constant._fail;
                _objReturn.ErrorMessage = "Oppsss Something Is Going Wrong.";
            }
            finally
            {
                con.Close();
            }
            return _objReturn;
        }

        #endregion

        #region ORDER HISTORY

        private OrderHostoryMaster ReadOrderHistoryRow(DataRow _dr)
        {
            OrderHostoryMaster _objOrder = new OrderHostoryMaster();
            _objOrder.OrderID = Convert.ToString(_dr["OrderID"]);
            _objOrder.OrderNumber = Convert.ToString(_dr["OrderNo"]);
            _objOrder.OrderDate = _dr["Order_Date"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_dr["Order_Date"]));
            _objOrder.CustomerID = Convert.ToString(_dr["CustomerID"]);
            _objOrder.StoreID = Convert.ToString(_dr["StoreID"]);
            _objOrder.ProcessStatus = Convert.ToString(_dr["ProcessStatus"]);
            _objOrder.OrderCurrentStatus = _objOrder.ProcessStatus;
            _objOrder.Total_Unit_Price = Convert.ToString(_dr["Total_Unit_Price"]);
            _objOrder.Total_Tax_Amount = Convert.ToString(_dr["Total_Tax_Amount"]);
            _objOrder.Total_Deposit_Amount = Convert.ToString(_dr["Total_Deposit_Amount"]);
            _objOrder.Total_Delivery_Charge = Convert.ToString(_dr["Total_Delivery_Charge"]);
            _objOrder.Total_Discount_Amount = Convert.ToString(_dr["Total_Discount_Amount"]);
            _objOrder.Total_Payment_Amount = Convert.ToString(_dr["Total_Payment_Amount"]);
            _objOrder.TotalPaymentAmount = _objOrder.Total_Payment_Amount;
            _objOrder.Total_Coupon_Discount = Convert.ToString(_dr["Total_Coupon_Discount"]);
            _objOrder.Total_Discount = Convert.ToString(_dr["Total_Discount"]);
            _objOrder.Shipping_First_name = Convert.ToString(_dr["Shipping_First_name"]);
            _objOrder.Shipping_Last_name = Convert.ToString(_dr["Shipping_Last_name"]);
            _objOrder.Shipping_Address1 = Convert.ToString(_dr["Shipping_Address1"]);
            _objOrder.Shipping_Address2 = Convert.ToString(_dr["Shipping_Address2"]);
            _objOrder.Shipping_City = Convert.ToString(_dr["Shipping_City"]);
            _objOrder.Shipping_State = Convert.ToString(_dr["Shipping_State"]);
            _objOrder.Shipping_Zip = Convert.ToString(_dr["Shipping_Zip"]);
            _objOrder.email_address = Convert.ToString(_dr["email_address"]);
            _objOrder.phone_number = Convert.ToString(_dr["phone_number"]);
            _objOrder.TotalAmount = Convert.ToString(_dr["TotalAmount"]);
            _objOrder.Latitude = Convert.ToString(_dr["Latitude"]);
            _objOrder.Longitude = Convert.ToString(_dr["Longitude"]);
            _objOrder.ShippingAddID = Convert.ToString(_dr["ShippingAddID"]);
            _objOrder.DelivaryboyID = Convert.ToString(_dr["DelivaryboyID"]);
            _objOrder.OrderDeliveredDateTime = _dr["OrderDeliveredDateTime"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_dr["OrderDeliveredDateTime"]));
            _objOrder.Order_Delivary_Type = Convert.ToString(_dr["Order_Delivary_Type"]);
            _objOrder.DeliveryMethod = _objOrder.Order_Delivary_Type;
            _objOrder.IsPayment_Completed = Convert.ToString(_dr["IsPayment_Completed"]);
            _objOrder.PaymentType = Convert.ToString(_dr["Payment_Type"]);
            _objOrder.Payment_Type = _objOrder.PaymentType;
            _objOrder.TipAmount = Convert.ToString(_dr["Order_Tip_Amount"]);
            _objOrder.TotalMiles = Convert.ToString(_dr["Total_Miles"]);
            _objOrder.DeliveryDate = _dr["Delivery_Date"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Delivery_Date"]));
            _objOrder.DeliveryTime = Convert.ToString(_dr["Self_Pickup_Time"]);
            _objOrder.Dropoff_Instructions = Convert.ToString(_dr["Dropoff_Instructions"]);
            _objOrder.Pickup_Instructions = Convert.ToString(_dr["Pickup_Instructions"]);
            _objOrder.offerTotalAmount = Convert.ToString(_dr["OfferAmountTotal"]);
            _objOrder.Order_Detail_Type = Convert.ToString(_dr["Order_Detail_Type"]);
            _objOrder.Is_Gift_Card_Redeemed = Convert.ToString(_dr["Is_Gift_Card_Redeemed"]);
            _objOrder.Total_GiftCard_Reddem_value = Convert.ToString(_dr["Total_GiftCard_Reddem_value"]);
            _objOrder.Is_All_Payment_Done = Convert.ToString(_dr["Is_All_Payment_Done"]);
            _objOrder.EstimatedDeliveryDate = _dr["Estimated_Delivery_Date"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dr["Estimated_Delivery_Date"]));
            _objOrder.AppKey = string.Empty;
            _objOrder.AuthKey = string.Empty;
            return _objOrder;
        }

        private DataTable GetCustomerOrderDetail(int _action, string _orderNo, string _storeID, string _customerID)
        {
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_orderno", _orderNo));
            _objListParam.Add(new MySqlParameter("_storeID", _storeID));
            _objListParam.Add(new MySqlParameter("_CustID", _customerID));
            DataSet _dsResult = _objMysqlhelper.SP_DataSet_return("SP_App_GetCustomerOrderDetail", _objListParam.ToArray());
            if (_dsResult.Tables.Count > 0)
            {
                return _dsResult.Tables[0];
            }
            return new DataTable();
        }

        private List<OrderHistoryItemDetails> GetOrderItems(string _orderNo, string _storeID)
        {
            List<OrderHistoryItemDetails> _objItems = new List<OrderHistoryItemDetails>();
            foreach (DataRow _dri in GetCustomerOrderDetail(12, _orderNo, _storeID, null).Rows)
            {
                OrderHistoryItemDetails _objItem = new OrderHistoryItemDetails();
                _objItem.CategoryID = Convert.ToString(_dri["CategoryID"]);
                _objItem.BrandID = Convert.ToString(_dri["BrandID"]);
                _objItem.ProductID = Convert.ToString(_dri["ProductID"]);
                _objItem.ProductStoreID = Convert.ToString(_dri["_orderProductStoreID"]);
                _objItem.UpcNumber = Convert.ToString(_dri["UpcCode"]);
                _objItem.TaxAmount = Convert.ToString(_dri["Tax_Amount"]);
                _objItem.Discount = Convert.ToString(_dri["Discount"]);
                _objItem.Deposit = Convert.ToString(_dri["Deposit_Amount"]);
                _objItem.SalesPrice = Convert.ToString(_dri["UnitPrice"]);
                _objItem.Qty = Convert.ToString(_dri["Qty"]);
                _objItem.IsVirtual = Convert.ToString(_dri["IsVirtual"]);
                _objItem.ProductName = Convert.ToString(_dri["Product_Name"]);
                _objItem.ItemTotalAmount = Convert.ToString(_dri["ItemTotalAmount"]);
                _objItem.Size = Convert.ToString(_dri["_itemsize"]);
                _objItem.ImagePath = Convert.ToString(_dri["ImagePath"]);
                _objItems.Add(_objItem);
            }
            return _objItems;
        }

        private List<CouponRedeemValue> GetOrderCoupons(string _orderNo)
        {
            List<CouponRedeemValue> _objCoupons = new List<CouponRedeemValue>();
            foreach (DataRow _drc in GetCustomerOrderDetail(3, _orderNo, null, null).Rows)
            {
                CouponRedeemValue _objCoupon = new CouponRedeemValue();
                _objCoupon.StoreID = Convert.ToString(_drc["StoreID"]);
                _objCoupon.OrderNo = Convert.ToString(_drc["OrderNo"]);
                _objCoupon.CouponNumber = Convert.ToString(_drc["CouponNumber"]);
                _objCoupon.CouponNo = Convert.ToString(_drc["CouponNumber"]);
                _objCoupon.CustomerId = Convert.ToString(_drc["CustomerID"]);
                _objCoupon.CouponID = Convert.ToString(_drc["CouponID"]);
                _objCoupon.CouponValue = Convert.ToString(_drc["CouponValue"]);
                _objCoupon.CouponRedeemvalue = Convert.ToString(_drc["CouponRedeemValue"]);
                _objCoupon.Redeemdate = Convert.ToString(_drc["RedeemDate"]);
                _objCoupon.ValueFlag = Convert.ToString(_drc["ValueFlag"]);
                _objCoupon.AppKey = string.Empty;
                _objCoupon.AuthKey = string.Empty;
                _objCoupons.Add(_objCoupon);
            }
            return _objCoupons;
        }

        private List<ReturnPaymentDetails> GetOrderPayments(string _orderNo)
        {
            List<ReturnPaymentDetails> _objPayments = new List<ReturnPaymentDetails>();
            foreach (DataRow _drp in GetCustomerOrderDetail(4, _orderNo, null, null).Rows)
            {
                ReturnPaymentDetails _objPayment = new ReturnPaymentDetails();
                _objPayment.PaymentDetailID = Convert.ToString(_drp["PaymentDetailID"]);
                _objPayment.OrderNumber = Convert.ToString(_drp["OrderNumber"]);
                _objPayment.Payment_Type = Convert.ToString(_drp["Payment_Type"]);
                _objPayment.Amount = Convert.ToString(_drp["Amount"]);
                _objPayment.Date = Convert.ToString(_drp["Date"]);
                _objPayments.Add(_objPayment);
            }
            return _objPayments;
        }

        private DelivaryBoyclass GetOrderDeliveryBoy(string _deliveryBoyID)
        {
            if (string.IsNullOrEmpty(_deliveryBoyID) || _deliveryBoyID == "0")
            {
                return null;
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_deliveryBoyID", _deliveryBoyID));
            DataSet _dsBoy = _objMysqlhelper.SP_DataSet_return("SP_Dboy_GetDelivarBoyDetails_inOrderHostory", _objListParam.ToArray());
            if (_dsBoy.Tables.Count == 0 || _dsBoy.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow _drk = _dsBoy.Tables[0].Rows[0];
            DelivaryBoyclass _objDelBoy = new DelivaryBoyclass();
            _objDelBoy.DeliveryBoyID = _deliveryBoyID;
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
            _objDelBoy.TotalRating = Convert.ToString(_drk["Total_Rating"]);
            _objDelBoy.NumberOfRating = Convert.ToString(_drk["No_Of_Rating"]);
            if (_objDelBoy.TotalRating != string.Empty)
            {
                _objDelBoy.TotalRating = Convert.ToString(Math.Round(Convert.ToDouble(_objDelBoy.TotalRating), MidpointRounding.AwayFromZero));
                _objDelBoy.NumberOfRating = Convert.ToString(Convert.ToInt32(ToDecimal(_objDelBoy.NumberOfRating)));
            }
            return _objDelBoy;
        }

        // Customer's order list (5 a page, newest first) with items, coupons, payments, store and delivery boy.
        public ReturnCustomerORderostory _CutomerOrderHistory(OrderHostoryMaster _objInput)
        {
            ReturnCustomerORderostory _objReturn = new ReturnCustomerORderostory();
            List<OrderHostoryMaster> _objOrderList = new List<OrderHostoryMaster>();
            _objReturn._objReturn = _objOrderList;
            try
            {
                int _pageNo = ToInt(_objInput.pageNo);
                DataTable _dtOrders = GetCustomerOrderDetail(1, _objInput.OrderNumber, _objInput.StoreID, _objInput.CustomerID);
                List<DataRow> _rows = _dtOrders.Rows.Cast<DataRow>().Skip(_pageNo * 5).Take(5).ToList();

                foreach (DataRow _dr in _rows)
                {
                    OrderHostoryMaster _objOrder = ReadOrderHistoryRow(_dr);
                    _objOrder._objItemDetail = GetOrderItems(_objOrder.OrderNumber, _objOrder.StoreID);
                    _objOrder.TotalNumberOfItems = Convert.ToString(_objOrder._objItemDetail.Count(x => x.IsVirtual != "1"));
                    _objOrder._objCoupanList = GetOrderCoupons(_objOrder.OrderNumber);
                    _objOrder._objPaymentList = GetOrderPayments(_objOrder.OrderNumber);
                    _objOrder._objDelivaryBoyDetails = GetOrderDeliveryBoy(_objOrder.DelivaryboyID);

                    foreach (DataRow _drs in GetCustomerOrderDetail(5, null, _objOrder.StoreID, null).Rows)
                    {
                        _objOrder.StoreName = Convert.ToString(_drs["StoreName"]);
                        _objOrder.StoreAddress1 = Convert.ToString(_drs["Address1"]);
                        _objOrder.StoreAddress2 = Convert.ToString(_drs["Address2"]);
                        _objOrder.StoreCity = Convert.ToString(_drs["City"]);
                        _objOrder.StorePhoneNumber = Convert.ToString(_drs["MobileNumber"]);
                        _objOrder.StoreState = Convert.ToString(_drs["ShortName"]);
                        _objOrder.StoreZipCode = Convert.ToString(_drs["ZipCode"]);
                        _objOrder.StoreLatitude = Convert.ToString(_drs["Latitude"]);
                        _objOrder.StoreLongitude = Convert.ToString(_drs["Longititude"]);
                    }
                    _objOrderList.Add(_objOrder);
                }

                _objReturn.totalCount = Convert.ToString(_dtOrders.Rows.Count);
                _objReturn.subTotalCount = Convert.ToString(_objOrderList.Count);
                if (_objOrderList.Count > 0)
                {
                    _objReturn.status = Constant._success;
                    _objReturn.errorMessage = Constant._ok;
                }
                else
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Records Not Found !!.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "_CutomerOrderHistory()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        // One order of the customer with items, coupons, offers, payments, store, delivery boy, DoorDash delivery and status history.
        public ReturnOrderHostoryMaster _GetOrderHostoryDetails(OrderHostoryMaster _objInput)
        {
            ReturnOrderHostoryMaster _objReturn = new ReturnOrderHostoryMaster();
            try
            {
                if (string.IsNullOrEmpty(_objInput.OrderNumber))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }

                DataTable _dtOrder = GetCustomerOrderDetail(11, _objInput.OrderNumber, null, null);
                DataRow _dr = _dtOrder.Rows.Cast<DataRow>().FirstOrDefault(x => string.IsNullOrEmpty(_objInput.CustomerID) || Convert.ToString(x["CustomerID"]) == _objInput.CustomerID);
                if (_dr == null)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Records Not Found !!.";
                    return _objReturn;
                }

                OrderHostoryMaster _objOrder = ReadOrderHistoryRow(_dr);
                _objReturn.OrderID = _objOrder.OrderID;
                _objReturn.OrderNumber = _objOrder.OrderNumber;
                _objReturn.OrderDate = _objOrder.OrderDate;
                _objReturn.CustomerID = _objOrder.CustomerID;
                _objReturn.StoreID = _objOrder.StoreID;
                _objReturn.ProcessStatus = _objOrder.ProcessStatus;
                _objReturn.OrderCurrentStatus = _objOrder.ProcessStatus;
                _objReturn.DoorDashOrderStatus = Convert.ToString(_dr["Dash_Order_Status"]);
                _objReturn.DoorDahserStatus = Convert.ToString(_dr["DhasherBoy_Status"]);
                _objReturn.TotalUnitPrice = _objOrder.Total_Unit_Price;
                _objReturn.TotalTaxAmount = _objOrder.Total_Tax_Amount;
                _objReturn.TotalDepositAmount = _objOrder.Total_Deposit_Amount;
                _objReturn.TotalDeliveryCharge = _objOrder.Total_Delivery_Charge;
                _objReturn.TotalDiscountAmount = _objOrder.Total_Discount_Amount;
                _objReturn.TotalPaymentAmount = _objOrder.Total_Payment_Amount;
                _objReturn.TotalCouponDiscount = _objOrder.Total_Coupon_Discount;
                _objReturn.Total_Discount = _objOrder.Total_Discount;
                _objReturn.ShippingFirstName = _objOrder.Shipping_First_name;
                _objReturn.ShippingLastName = _objOrder.Shipping_Last_name;
                _objReturn.ShippingAddress1 = _objOrder.Shipping_Address1;
                _objReturn.ShippingAddress2 = _objOrder.Shipping_Address2;
                _objReturn.ShippingCity = _objOrder.Shipping_City;
                _objReturn.Shipping_State = _objOrder.Shipping_State;
                _objReturn.ShippingZipCode = _objOrder.Shipping_Zip;
                _objReturn.email_address = _objOrder.email_address;
                _objReturn.phone_number = _objOrder.phone_number;
                _objReturn.TotalAmount = _objOrder.TotalAmount;
                _objReturn.Latitude = _objOrder.Latitude;
                _objReturn.Longitude = _objOrder.Longitude;
                _objReturn.ShippingAddID = _objOrder.ShippingAddID;
                _objReturn.DelivaryboyID = _objOrder.DelivaryboyID;
                _objReturn.OrderDeliveredDateTime = _objOrder.OrderDeliveredDateTime;
                _objReturn.Order_Delivary_Type = _objOrder.Order_Delivary_Type;
                _objReturn.DeliveryMethod = _objOrder.Order_Delivary_Type;
                _objReturn.IsPayment_Completed = _objOrder.IsPayment_Completed;
                _objReturn.PaymentType = _objOrder.PaymentType;
                _objReturn.Payment_Type = _objOrder.PaymentType;
                _objReturn.TipAmount = _objOrder.TipAmount;
                _objReturn.TotlaMiles = _objOrder.TotalMiles;
                _objReturn.SelfPickup_ServiceCharge = Convert.ToString(_dr["Self_Pickup_Charge"]);
                _objReturn.DeliveryDate = _objOrder.DeliveryDate;
                _objReturn.DeliveryTime = _objOrder.DeliveryTime;
                _objReturn.EstimatedDeliveryDate = _objOrder.EstimatedDeliveryDate;
                _objReturn.offerTotalAmount = _objOrder.offerTotalAmount;
                _objReturn.Dropoff_Instructions = _objOrder.Dropoff_Instructions;
                _objReturn.Pickup_Instructions = _objOrder.Pickup_Instructions;
                _objReturn.Is_Receipt_Printed_In_Pos = Convert.ToString(_dr["Is_Receipt_Printed_In_Pos"]);
                _objReturn.Order_Detail_Type = _objOrder.Order_Detail_Type;
                _objReturn.Total_GiftCard_Reddem_value = _objOrder.Total_GiftCard_Reddem_value;
                _objReturn.Is_Gift_Card_Redeemed = _objOrder.Is_Gift_Card_Redeemed;
                _objReturn.Is_All_Payment_Done = _objOrder.Is_All_Payment_Done;
                _objReturn.AppKey = string.Empty;
                _objReturn.AuthKey = string.Empty;

                _objReturn._objItemDetail = GetOrderItems(_objReturn.OrderNumber, _objReturn.StoreID);
                _objReturn.TotalNumberOfItems = Convert.ToString(_objReturn._objItemDetail.Count(x => x.IsVirtual != "1"));
                _objReturn._objCoupanList = GetOrderCoupons(_objReturn.OrderNumber);
                _objReturn._objPaymentList = GetOrderPayments(_objReturn.OrderNumber);
                _objReturn._objDelivaryBoyDetails = GetOrderDeliveryBoy(_objReturn.DelivaryboyID);

                foreach (DataRow _drs in GetCustomerOrderDetail(5, null, _objReturn.StoreID, null).Rows)
                {
                    _objReturn.StoreName = Convert.ToString(_drs["StoreName"]);
                    _objReturn.StoreAddress1 = Convert.ToString(_drs["Address1"]);
                    _objReturn.StoreAddress2 = Convert.ToString(_drs["Address2"]);
                    _objReturn.StoreCity = Convert.ToString(_drs["City"]);
                    _objReturn.StorePhoneNumber = Convert.ToString(_drs["MobileNumber"]);
                    _objReturn.StoreState = Convert.ToString(_drs["ShortName"]);
                    _objReturn.StoreZipCode = Convert.ToString(_drs["ZipCode"]);
                    _objReturn.StoreLatitude = Convert.ToString(_drs["Latitude"]);
                    _objReturn.StoreLongitude = Convert.ToString(_drs["Longititude"]);
                }

                foreach (DataRow _drd in GetCustomerOrderDetail(9, _objReturn.OrderNumber, null, null).Rows)
                {
                    OrderHistDoordashCreateDeliveryDetaisl _objDoordash = new OrderHistDoordashCreateDeliveryDetaisl();
                    _objDoordash.DetailID = Convert.ToString(_drd["DetailID"]);
                    _objDoordash.AllaRelOrderNo = Convert.ToString(_drd["AllaRelOrderNo"]);
                    _objDoordash.Doordash_OrderNO = Convert.ToString(_drd["Doordash_OrderNO"]);
                    _objDoordash.Driver_Reference_Tag = Convert.ToString(_drd["Driver_Reference_Tag"]);
                    _objDoordash.Contains_Alcohol = Convert.ToString(_drd["Contains_Alcohol"]);
                    _objDoordash.Updated_At = Convert.ToString(_drd["Updated_At"]);
                    _objDoordash.Estimated_Pickup_Time = Convert.ToString(_drd["Estimated_Pickup_Time"]);
                    _objDoordash.Allow_Unattended_Delivery = Convert.ToString(_drd["Allow_Unattended_Delivery"]);
                    _objDoordash.Tip = Convert.ToString(_drd["Tip"]);
                    _objDoordash.Quoted_Delivery_Time = Convert.ToString(_drd["Quoted_Delivery_Time"]);
                    _objDoordash.Delivery_Tracking_Url = Convert.ToString(_drd["Delivery_Tracking_Url"]);
                    _objDoordash.Quantity = Convert.ToString(_drd["Quantity"]);
                    _objReturn._objDoordashCreateDelDetails = _objDoordash;
                }

                foreach (DataRow _drh in GetCustomerOrderDetail(10, _objReturn.OrderNumber, null, null).Rows)
                {
                    DasherPersonalDetails _objDasher = new DasherPersonalDetails();
                    _objDasher.id = Convert.ToString(_drh["id"]);
                    _objDasher.first_name = Convert.ToString(_drh["first_name"]);
                    _objDasher.last_name = Convert.ToString(_drh["last_name"]);
                    _objDasher.dasher_phone_number_for_customer = Convert.ToString(_drh["dasher_phone_number_for_customer"]);
                    _objDasher.profile_image_url = Convert.ToString(_drh["profile_image_url"]);
                    _objDasher.lat = Convert.ToString(_drh["lat"]);
                    _objDasher.lng = Convert.ToString(_drh["lng"]);
                    _objDasher.color = Convert.ToString(_drh["vehicle_color"]);
                    _objDasher.license_plate_number = Convert.ToString(_drh["vehicle_license_plate_number"]);
                    _objDasher.model = Convert.ToString(_drh["vehicle_model"]);
                    _objReturn._objDoorDash_dhaserDetails = _objDasher;
                }

                MySqlParameter _paramOrder = new MySqlParameter("@orderNo", _objReturn.OrderNumber);
                _ds = ExecuteDataset("select OrderOfferID,OrderNo,StoreID,CustomerID,OfferID,TempleteID,TempleteName,Offer_No,Offer_Title,Discount_Flat,Discount_Percentage,Use_Multiple," +
                    "Exp_Date_From,Exp_Date_To,Min_Order_Amount,Max_Order,Max_Discount,Total_Offer_Amount from tbl_order_offers_details where OrderNo=@orderNo;" +
                    "select Process_Status,RejectReason,Entery_Date_Time from tbl_order_history_details where OrderNo=@orderNo order by Entery_Date_Time desc, HistoryID desc;", _paramOrder);
                _objReturn._objOrderOfferDetails = new List<OrderOfferDetails>();
                foreach (DataRow _dro in _ds.Tables[0].Rows)
                {
                    OrderOfferDetails _objOffer = new OrderOfferDetails();
                    _objOffer.OrderOfferID = Convert.ToString(_dro["OrderOfferID"]);
                    _objOffer.OrderNo = Convert.ToString(_dro["OrderNo"]);
                    _objOffer.StoreID = Convert.ToString(_dro["StoreID"]);
                    _objOffer.CustomerID = Convert.ToString(_dro["CustomerID"]);
                    _objOffer.OfferID = Convert.ToString(_dro["OfferID"]);
                    _objOffer.TempleteID = Convert.ToString(_dro["TempleteID"]);
                    _objOffer.Template_Name = Convert.ToString(_dro["TempleteName"]);
                    _objOffer.Offer_No = Convert.ToString(_dro["Offer_No"]);
                    _objOffer.Offer_Title = Convert.ToString(_dro["Offer_Title"]);
                    _objOffer.Discount_Flat = Convert.ToString(_dro["Discount_Flat"]);
                    _objOffer.Discount_Percentage = Convert.ToString(_dro["Discount_Percentage"]);
                    _objOffer.Use_Multiple = Convert.ToString(_dro["Use_Multiple"]);
                    _objOffer.Exp_Date_From = _dro["Exp_Date_From"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dro["Exp_Date_From"]));
                    _objOffer.Exp_Date_To = _dro["Exp_Date_To"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_dro["Exp_Date_To"]));
                    _objOffer.Min_Order_Amount = Convert.ToString(_dro["Min_Order_Amount"]);
                    _objOffer.Max_Order = Convert.ToString(_dro["Max_Order"]);
                    _objOffer.Max_Discount = Convert.ToString(_dro["Max_Discount"]);
                    _objOffer.Total_Offer_Amount = Convert.ToString(_dro["Total_Offer_Amount"]);
                    _objOffer.AppKey = string.Empty;
                    _objOffer.AuthKey = string.Empty;
                    _objReturn._objOrderOfferDetails.Add(_objOffer);
                }
                if (_ds.Tables.Count > 1 && _ds.Tables[1].Rows.Count > 0)
                {
                    DataRow _drLast = _ds.Tables[1].Rows[0];
                    _objReturn.OrderStatusDate = _drLast["Entery_Date_Time"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy hh:mm:ss tt}", Convert.ToDateTime(_drLast["Entery_Date_Time"]));
                    DataRow _drReject = _ds.Tables[1].Rows.Cast<DataRow>().FirstOrDefault(x => Convert.ToString(x["Process_Status"]) == OrderStautsConstant.NOTACCEPTED);
                    if (_objReturn.ProcessStatus == OrderStautsConstant.NOTACCEPTED && _drReject != null)
                    {
                        _objReturn.NotAcceptedReason = Convert.ToString(_drReject["RejectReason"]);
                    }
                }

                _objReturn.status = Constant._success;
                _objReturn.errorMessage = Constant._ok;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetCustoemrOrderHostoryDetail ", "_GetOrderHostoryDetails()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region ORDER CANCEL

        public ReturnOrderDetails AppCancelCustomerOrderDetail(SaveOrder _objInput)
        {
            return CancelCustomerOrder(_objInput, "Order Cancelled By Customer From App");
        }

        public ReturnOrderDetails AppCancelCustomerOrderDetailWebsite(SaveOrder _objInput)
        {
            return CancelCustomerOrder(_objInput, "Order Cancelled By Customer From Website");
        }

        // A customer may cancel an order the store has not accepted yet ("In Queue" or "Pending"):
        // the card payment is refunded, stock and gift card credit are given back and the store is told.
        private ReturnOrderDetails CancelCustomerOrder(SaveOrder _objInput, string _source)
        {
            ReturnOrderDetails _objReturn = new ReturnOrderDetails();
            DbCustomerCard _objCard = new DbCustomerCard();
            try
            {
                if (string.IsNullOrEmpty(_objInput.OrderNumber))
                {
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }

                MySqlParameter _paramOrder = new MySqlParameter("@orderNo", _objInput.OrderNumber);
                DataSet _dsOrder = ExecuteDataset("select OrderNo,StoreID,CustomerID,ProcessStatus,Payment_Type,CAST(IsPayment_Completed AS SIGNED) as IsPayment_Completed,Total_Payment_Amount,Total_GiftCard_Reddem_value from tbl_order_master where OrderNo=@orderNo;" +
                    "select UpcCode,Qty,CAST(IFNULL(IsVirtual,0) AS SIGNED) as IsVirtual from tbl_order_detail where OrderNo=@orderNo;", _paramOrder);
                if (_dsOrder.Tables[0].Rows.Count == 0 || (!string.IsNullOrEmpty(_objInput.CustomerID) && Convert.ToString(_dsOrder.Tables[0].Rows[0]["CustomerID"]) != _objInput.CustomerID))
                {
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Order Not Found.";
                    return _objReturn;
                }

                DataRow _drOrder = _dsOrder.Tables[0].Rows[0];
                string _orderNo = Convert.ToString(_drOrder["OrderNo"]);
                string _storeID = Convert.ToString(_drOrder["StoreID"]);
                string _processStatus = Convert.ToString(_drOrder["ProcessStatus"]);
                string _amount = Convert.ToString(_drOrder["Total_Payment_Amount"]);
                _objReturn.OrderNumber = _orderNo;
                _objReturn.StoreID = _storeID;
                _objReturn.CustomerID = Convert.ToString(_drOrder["CustomerID"]);
                _objReturn.PaymentAmountTotal = _amount;

                if (_processStatus == OrderStautsConstant.CANCELED)
                {
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "This Order Is Already Cancelled.";
                    return _objReturn;
                }
                if (_processStatus != OrderStautsConstant.INQUEUE && _processStatus != OrderStautsConstant.PENDING)
                {
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = "Order Can Not Be Cancelled, It Is Already " + _processStatus + ".";
                    return _objReturn;
                }

                // card refund, the same way the store's reject does it
                if (_processStatus == OrderStautsConstant.PENDING && Convert.ToString(_drOrder["Payment_Type"]) == ConstPaymentType.CARD && Convert.ToString(_drOrder["IsPayment_Completed"]) == "1")
                {
                    string _envoirment = string.Empty;
                    DataSet _dsSetting = ExecuteDataset("SELECT EnvoirmentKeyValue FROM tbl_app_master_setting LIMIT 1");
                    if (_dsSetting.Tables[0].Rows.Count > 0)
                    {
                        _envoirment = Convert.ToString(_dsSetting.Tables[0].Rows[0]["EnvoirmentKeyValue"]);
                    }

                    string _gateway = PaymentGatewayType.CheckPaymentGatewayUsed(_orderNo);
                    if (string.IsNullOrEmpty(_gateway))
                    {
                        _objReturn.Status = Constant._fail;
                        _objReturn.ErrorMessage = "Order Can Not Be Cancelled Now, Please Contact The Store.";
                        return _objReturn;
                    }
                    if (_gateway == "CYGNUS")
                    {
                        paymentcard _log = _objCard.ReturnCustPaymentNodeJS(_orderNo, _amount, _envoirment, _storeID) ?? new paymentcard();
                        bool _refunded = _log.response_code == "100";
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", _refunded ? 1 : 2));
                        _objListParam.Add(new MySqlParameter("_OrderNo", _orderNo));
                        _objListParam.Add(new MySqlParameter("_ResponseID", 0));
                        _objListParam.Add(new MySqlParameter("_ResponseText", _log.responsetext));
                        _objListParam.Add(new MySqlParameter("_AuthCode", 0));
                        _objListParam.Add(new MySqlParameter("_TransactonID", _log.transactionid));
                        _objListParam.Add(new MySqlParameter("_Type", ConstPaymentType.CARD));
                        _objListParam.Add(new MySqlParameter("_ResponseCode", _log.response_code));
                        _objListParam.Add(new MySqlParameter("_CvvResponse", _log.cvvresponse));
                        _objListParam.Add(new MySqlParameter("_AvsResponse", _log.avsresponse));
                        _objListParam.Add(new MySqlParameter("Transaction_type", ConstPaymentType.REFUND));
                        _objMysqlhelper.SP_Responce_return("SP_App_SaveTransctionDetails", _objListParam.ToArray());
                        if (!_refunded)
                        {
                            _objReturn.Status = Constant._fail;
                            _objReturn.ErrorMessage = "Your Payment Could Not Be Refunded, Please Try Again.";
                            return _objReturn;
                        }
                    }
                    else if (_envoirment != ConstPaymentType.ENVOIRMENTTYPE)
                    {
                        EPX_Cancel_Transaction_Response _cancel = _objCard.EPX_Cancel_Transaction(_orderNo, _amount, _storeID, null);
                        if (_cancel == null || _cancel.status != Constant._success || _cancel.CancelTransaction == null)
                        {
                            _objReturn.Status = Constant._fail;
                            _objReturn.ErrorMessage = "Your Payment Could Not Be Refunded, Please Try Again.";
                            return _objReturn;
                        }
                        _objCard.EPX_Save_Cancel_Transaction(_cancel.CancelTransaction);
                        if (_cancel.CancelTransaction.AUTH_RESP != "00")
                        {
                            _objReturn.Status = Constant._fail;
                            _objReturn.ErrorMessage = "Your Payment Could Not Be Refunded, Please Try Again.";
                            return _objReturn;
                        }
                    }
                }

                MySqlConnection con = new MySqlConnection(CommonMethods._ConStr);
                con.Open();
                MySqlTransaction tran = con.BeginTransaction();
                try
                {
                    MySqlCommand cmd = new MySqlCommand("SP_App_CustomerCancelledOrder", con, tran);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("_action", 1);
                    cmd.Parameters.AddWithValue("processstatus", OrderStautsConstant.CANCELED);
                    cmd.Parameters.AddWithValue("orderno", _orderNo);
                    cmd.Parameters.AddWithValue("storeid", _storeID);
                    cmd.Parameters.AddWithValue("itemqty", "0");
                    cmd.Parameters.AddWithValue("upccode", string.Empty);
                    cmd.Parameters.AddWithValue("delboyid", 0);
                    cmd.ExecuteNonQuery();

                    // stock was taken when the order was paid ("Pending")
                    if (_processStatus == OrderStautsConstant.PENDING)
                    {
                        foreach (DataRow _dri in _dsOrder.Tables[1].Rows)
                        {
                            if (Convert.ToString(_dri["IsVirtual"]) == "1")
                            {
                                continue;
                            }
                            cmd = new MySqlCommand("SP_App_CustomerCancelledOrder", con, tran);
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("_action", 2);
                            cmd.Parameters.AddWithValue("processstatus", OrderStautsConstant.CANCELED);
                            cmd.Parameters.AddWithValue("orderno", _orderNo);
                            cmd.Parameters.AddWithValue("storeid", _storeID);
                            cmd.Parameters.AddWithValue("itemqty", Convert.ToString(_dri["Qty"]));
                            cmd.Parameters.AddWithValue("upccode", Convert.ToString(_dri["UpcCode"]));
                            cmd.Parameters.AddWithValue("delboyid", 0);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    cmd = new MySqlCommand("delete from gift_card_redeem_details where OrderNo=@orderNo", con, tran);
                    cmd.Parameters.AddWithValue("@orderNo", _orderNo);
                    cmd.ExecuteNonQuery();

                    cmd = new MySqlCommand("SP_App_Add_Order_History_Details", con, tran);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@_action", "1");
                    cmd.Parameters.AddWithValue("@_orderNo", _orderNo);
                    cmd.Parameters.AddWithValue("@_dlboyID", 0);
                    cmd.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                    cmd.Parameters.AddWithValue("@_processStatus", OrderStautsConstant.CANCELED);
                    cmd.Parameters.AddWithValue("@_storeID", _storeID);
                    cmd.Parameters.AddWithValue("@_Descripation", _source);
                    cmd.ExecuteNonQuery();

                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    throw;
                }
                finally
                {
                    con.Close();
                }

                // the store only saw orders that were paid
                if (_processStatus == OrderStautsConstant.PENDING)
                {
                    try
                    {
                        _objCard.SendMail_CancelledOrderToStore(_orderNo, _storeID, _source);
                        _objCard.SendNotification_CancelledOrderToStore(_orderNo, _storeID);
                    }
                    catch (Exception ex)
                    {
                        CommonMethods.ErrorLogEntryPanel("SaveOrder", "CancelCustomerOrder", ex.Message, _objReturn.CustomerID, _storeID, "Mobile Side");
                    }
                }

                _objReturn.Status = Constant._success;
                _objReturn.ErrorMessage = "Your Order Has Been Cancelled Successfully.";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrder", "CancelCustomerOrder", ex.Message, _objInput.CustomerID, _objInput.StoreID, "Mobile Side");
                _objReturn.Status = Constant._fail;
                _objReturn.ErrorMessage = "Oppsss Something Is Going Wrong.";
            }
            return _objReturn;
        }

        #endregion

        #region ORDER NOTIFICATION / HISTORY

        // _action: 1 new order paid (Pending), 3 delivery boy accepted the order (Accepted)
        public int SaveOrderNotification(string _orderNo, string _action, string _storeID)
        {
            try
            {
                string _processStatus = string.Empty;
                if (_action == "1")
                {
                    _processStatus = OrderStautsConstant.PENDING;
                }
                else if (_action == "3")
                {
                    _processStatus = OrderStautsConstant.ACCEPTED;
                }

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_ACTION", ToInt(_action)));
                _objListParam.Add(new MySqlParameter("_ORDERNO", _orderNo));
                _objListParam.Add(new MySqlParameter("_PROCESSSTATUS", _processStatus));
                _objListParam.Add(new MySqlParameter("_STOREID", _storeID));
                int _result = _objMysqlhelper.SP_Responce_return("SP_App_SaveOrder_Notification", _objListParam.ToArray());
                return _result == 2 ? 0 : 1;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("SaveOrderNotification ", "SaveOrderNotification", ex.Message, "0", _storeID, "Mobile Side");
                return 0;
            }
        }

        public void SaveOrderDetailsForHistory(string _orderNo, string _storeID, string _dlBoyID, string _rejReason, string _procesStatus, string _desc)
        {
            new MrchCustOrderDetails().SaveOrderDetailsForHistory(_orderNo, _storeID, _dlBoyID, _rejReason, _procesStatus, _desc);
        }

        #endregion
    }
}
