/*
 * Assigns an order to a delivery person, then records the payout, writes order history and sends a
 * push notification. saveAssignedOrder runs the order-status procedure with action 9 to mark the
 * order Assigned. From that result it reads the payment term and the delivery person's device
 * token. It then runs action 10 to fetch the delivery charge, tip and customer id, and passes
 * those amounts to SaveDleChargeandTipAmountDetail when the payment term asks for it. Both methods
 * share the _objListParam and _ds fields, and each call rebuilds them before use.
 */
using BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DbAssigned
    {
        /// <summary>
        /// Holds the latest stored-procedure result; each call in saveAssignedOrder replaces it, so
        /// tables from an earlier call are gone once the next one runs.
        /// </summary>
        System.Data.DataSet _ds = null;
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Rebuilt before every procedure call; SaveDleChargeandTipAmountDetail overwrites it as
        /// well, so it never carries values from one call to the next.
        /// </summary>
        private List<MySqlParameter> _objListParam = null;
        /// <summary>
        /// Returns Success once the order is marked Assigned. Returns Failed with a message when
        /// the first result's status column is "0" or any step throws.
        /// </summary>
        public ReturnConformation saveAssignedOrder(_AssignOrder _objInput)
        {
            // Stays 0 when the session has no StoreID; this value goes into the history entry.
            long loginStoreId = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                loginStoreId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            ReturnConformation objOut = new ReturnConformation();
            MsgDetail MSGDETAIL = new MsgDetail();
            SaveOrder DbSave = new SaveOrder();
            string _customerId = "0";
            try
            {
                // Convert.ToInt32 turns a missing session value into 0; this copy fills the payout
                // record's storeID.
                int storeid = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);

                string TocenId = string.Empty;
                string orderType = "";



                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 9));
                // For this action the delivery person's id travels in the @_storeID parameter.
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.DelivaryBoyId));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Assigned"));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));



                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                string deviceType = string.Empty;

                // A status of "0" leads to the cancelled-by-customer failure in the else branch
                // below.
                if (_ds.Tables[0].Rows[0]["status"].ToString() != "0")
                {

                    DeliveryBoyVoletDetails objDL;
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // When several rows come back, only the last row's PaymentTermText is
                        // kept.
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            orderType = Convert.ToString(dr["PaymentTermText"]);

                        }
                    }
                    // The second table carries the delivery person's TokenID and DeviceType. If it
                    // is empty, both stay empty and the notification takes the non-Android branch
                    // with an empty token.
                    if (_ds.Tables[1].Rows.Count > 0)
                    {
                        TocenId = Convert.ToString(_ds.Tables[1].Rows[0]["TokenID"]);
                        deviceType = Convert.ToString(_ds.Tables[1].Rows[0]["DeviceType"]);
                    }
                    objDL = new DeliveryBoyVoletDetails();
                    objDL.DeliveryBoyID = _objInput.DelivaryBoyId;
                    objDL.OrderNo = _objInput.OrderNo;
                    objDL.storeID = Convert.ToString(storeid);

                    // Action 10 needs only the order number; it returns the charge, tip and
                    // customer id used below.
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 10));
                    _objListParam.Add(new MySqlParameter("@_storeID", 0));
                    _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));



                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // The last row wins for the amounts and the customer id.
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            objDL.delchargeAmount = Convert.ToString(dr["Total_Delivery_Charge"]);
                            objDL.tipAmount = Convert.ToString(dr["Order_Tip_Amount"]);
                            _customerId = Convert.ToString(dr["CustomerID"]);

                        }

                    }

                    // Payment terms other than the two literals checked here record no payout at
                    // all.
                    if (orderType == "BOTH TIP AND DELIVERY CHARGE")
                    {
                        SaveDleChargeandTipAmountDetail(objDL);
                    }
                    // Re-reads the amounts and zeroes the delivery charge so only the tip is paid
                    // out. For example, a charge of 5 and a tip of 3 are stored as 0 and 3, with a
                    // total of 3.
                    if (orderType == "ONLY TIP")
                    {
                        objDL.DeliveryBoyID = _objInput.DelivaryBoyId;
                        objDL.OrderNo = _objInput.OrderNo;
                        objDL.storeID = Convert.ToString(storeid);
                        _objListParam = new List<MySqlParameter>();

                        _objListParam.Add(new MySqlParameter("@_action", 10));
                        _objListParam.Add(new MySqlParameter("@_storeID", 0));
                        _objListParam.Add(new MySqlParameter("@_proccessstatus", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));
                        _objListParam.Add(new MySqlParameter("@_currentdate", string.Empty));



                        _ds = new DataSet();
                        _ds = objDAL.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());

                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in _ds.Tables[0].Rows)
                            {
                                objDL.delchargeAmount = "0";
                                objDL.tipAmount = Convert.ToString(dr["Order_Tip_Amount"]);

                            }

                        }
                        SaveDleChargeandTipAmountDetail(objDL);
                    }

                    // Written only on the assigned path, with loginStoreId, which is 0 when the
                    // session has no store.
                    DbSave.SaveOrderDetailsForHistory(_objInput.OrderNo, loginStoreId.ToString(), _objInput.DelivaryBoyId, string.Empty, "Assigned", "Order Has Been Assigned To Deliveryboy");


                    objOut.Status = "Success";
                    objOut.ErrorMsg = "";

                    // Any device type other than "ANDROID" goes to the iOS sender, which also sets
                    // Type to "ORDER DETAILS".
                    if (deviceType == "ANDROID")
                    {
                        MSGDETAIL.TokenID = TocenId;
                        MSGDETAIL.Title = "New Order For You. !!";
                        MSGDETAIL.Message = "New Order Has Been Assigned To You For Delivery. !!";
                        MSGDETAIL.CustomerId = _customerId;
                        MSGDETAIL.OrderNo = _objInput.OrderNo;
                        string status = CommonMethods.SendNotification(MSGDETAIL);
                    }
                    else
                    {
                        MSGDETAIL.TokenID = TocenId;
                        MSGDETAIL.Title = "New Order Has Been Assigned To You For Delivery !!";
                        MSGDETAIL.Message = "New Order Has Been Assigned To You For Delivery. !!";
                        MSGDETAIL.Type = "ORDER DETAILS";
                        MSGDETAIL.CustomerId = _customerId;
                        MSGDETAIL.OrderNo = _objInput.OrderNo;
                        CommonMethods.IosSendNotificationDelivaryBoy(MSGDETAIL);
                    }
                }
                else
                {
                    objOut.Status = "Failed";
                    objOut.ErrorMsg = "This Order Is Cancelled by Customer...";


                }


            }
            catch (Exception ex)
            {
                // Any exception, including a missing table or row, ends in this Failed result.
                // Steps that had already run, such as the Assigned status or the payout row, stay
                // in place.
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                objOut.Status = "Failed";
                objOut.ErrorMsg = "Delivery boy is not Assigned";


            }


            return objOut;
        }

        public void SaveDleChargeandTipAmountDetail(DeliveryBoyVoletDetails _objInput)
        {
            long loginStoreId = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                // Defaults to 0 when the session has no StoreID, and is sent as the payout's
                // store.
                loginStoreId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }


            try
            {
                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_dlboyID", _objInput.DeliveryBoyID));
                _objListParam.Add(new MySqlParameter("@_storeID", loginStoreId));
                _objListParam.Add(new MySqlParameter("@_orderNo", _objInput.OrderNo));
                _objListParam.Add(new MySqlParameter("@_del_Charge_Amount", _objInput.delchargeAmount));
                _objListParam.Add(new MySqlParameter("@_tip_Amount", _objInput.tipAmount));
                // The total is the sum of the parsed strings; for example "5.00" and "2.50" give
                // 7.5.
                _objListParam.Add(new MySqlParameter("@_total_Amount", Convert.ToDouble(_objInput.delchargeAmount) + Convert.ToDouble(_objInput.tipAmount)));
                // New payout rows always start with _isPaid set to 0.
                _objListParam.Add(new MySqlParameter("@_isPaid", 0));
                _objListParam.Add(new MySqlParameter("@_entrydate", DateTime.Now));
                int dt = objDAL.SP_Responce_return("SP_App_SaveDeliveryChargeTipAmountDetails", _objListParam.ToArray());

            }
            catch (Exception ex)
            {
                // Convert.ToInt32 yields 0 when the session has no UserId.
                int intUserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);

                CommonMethods.ErrorLogEntryPanel("GetAdminProductData ", "GetAdminProductData", ex.Message.ToString(), Convert.ToString(intUserId), "0", "Admin Panel Side");
            }
        }
    }
}
