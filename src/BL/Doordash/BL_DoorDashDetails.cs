using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Allarel.Models;

namespace Allarel.BL.Doordash
{
    /// <summary>
    /// Calls the DoorDash Drive v1 endpoints and mirrors delivery state into tbl_order_master and
    /// the DoorDash detail tables. Public methods catch all exceptions and report them through the
    /// status fields instead of throwing.
    /// </summary>
    public class BL_DoorDashDetails
    {
        private DataSet _ds;
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        private Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();

        /// <summary>
        /// Null members are left out of outgoing JSON, so an unset pickup_time is omitted rather
        /// than sent as null.
        /// </summary>
        private static readonly JsonSerializerSettings _writeSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        /// <summary>
        /// Per-member conversion errors are swallowed. A response field that does not fit the DTO
        /// leaves that member at its default instead of failing the whole read.
        /// </summary>
        private static readonly JsonSerializer _readSerializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Error = (sender, args) => { args.ErrorContext.Handled = true; }
        });

        #region DoorDash Api

        /// <summary>
        /// Gets a fee estimate from DoorDash and adds the store's own delivery charge for the same
        /// distance.
        /// </summary>
        public ResDeliveryCreatetionDoorDash GetDoorDashEstimatetion(ReqDeliveryCreatetionDoorDash _objInput)
        {
            ResDeliveryCreatetionDoorDash _objReturn = new ResDeliveryCreatetionDoorDash();
            try
            {
                var _objReq = new
                {
                    pickup_address = _objInput.pickup_address,
                    dropoff_address = _objInput.dropoff_address,
                    order_value = ToOrderValue(_objInput.order_value),
                    pickup_time = string.IsNullOrEmpty(_objInput.pickup_time) ? null : _objInput.pickup_time,
                    delivery_time = string.IsNullOrEmpty(_objInput.delivery_time) ? null : _objInput.delivery_time,
                    external_business_name = _objInput.external_business_name,
                    external_store_id = _objInput.external_store_id
                };

                int _statusCode;
                string _body = CallDoorDash("POST", "/drive/v1/estimates", JsonConvert.SerializeObject(_objReq, _writeSettings), out _statusCode);
                JObject _jo = ParseObject(_body);
                // The body is parsed even on an error status, so the error text can be read from
                // it.
                if (_jo != null)
                {
                    _objReturn = _jo.ToObject<ResDeliveryCreatetionDoorDash>(_readSerializer) ?? new ResDeliveryCreatetionDoorDash();
                }

                if (_statusCode >= 200 && _statusCode < 300 && _jo != null)
                {
                    double _fee = 0;
                    double.TryParse(_objReturn.fee, out _fee);
                    // DoorDash gives the fee in cents, so "975" becomes "9.75". An unparsable fee
                    // gives "0.00".
                    _objReturn.feedollervalue = Math.Round(_fee / 100, 2).ToString("0.00");

                    double _miles = 0;
                    double _storeLat, _storeLong, _shipLat, _shipLong;
                    // Distance is computed only when all four coordinates parse. Otherwise miles
                    // stays 0 and the store charge is just its first-miles charge.
                    if (double.TryParse(_objInput.Storelatitude, out _storeLat) && double.TryParse(_objInput.Storelongititude, out _storeLong)
                        && double.TryParse(_objInput.ShipAdressLatitude, out _shipLat) && double.TryParse(_objInput.ShipAdressLongititude, out _shipLong))
                    {
                        ReturnDetailStoreDistanceMiles _objDistance = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_storeLat, _storeLong, _shipLat, _shipLong);
                        if (_objDistance != null)
                        {
                            double.TryParse(_objDistance.Distance, out _miles);
                        }
                    }
                    _objReturn.MilesForStoreChargecal = Convert.ToString(Math.Round(_miles, 2));
                    _objReturn.StoreDelChargAmount = GetStoreDeliveryCharge(_objInput.storeid, _miles).ToString("0.00");

                    _objReturn.Status = Constant._success;
                    _objReturn.ErrorMessage = Constant._ok;
                }
                else
                {
                    string _error = ReadDoorDashError(_jo);
                    _objReturn.Status = Constant._fail;
                    _objReturn.ErrorMessage = _error != string.Empty ? _error : "Delivery Estimate Not Available From DoorDash.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", "GetDoorDashEstimatetion", ex.Message, "0", Convert.ToString(_objInput.storeid), "DoorDash");
                _objReturn.Status = Constant._error;
                _objReturn.ErrorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        /// <summary>
        /// Builds the delivery request from the order (action 1) and its items (action 2), creates
        /// it at DoorDash and records the result.
        /// </summary>
        public ResponseDoordashCreateDelivery CreateDorrDashDelivery(string _orderNo)
        {
            ResponseDoordashCreateDelivery _objReturn = new ResponseDoordashCreateDelivery();
            try
            {
                _ds = GetDeliveryRequestData(1, _orderNo);
                if (_ds.Tables.Count == 0 || _ds.Tables[0].Rows.Count == 0)
                {
                    _objReturn.ourstatus = Constant._fail;
                    _objReturn.errorMessage = "Order #" + _orderNo + " Not Found.";
                    return _objReturn;
                }
                DataRow _dr = _ds.Tables[0].Rows[0];

                ReqCreateDoordashDelviry _objReq = new ReqCreateDoordashDelviry();
                _objReq.pickup_address = new ReqCreateDelPickupAddress();
                _objReq.pickup_address.street = Convert.ToString(_dr["Address1"]);
                _objReq.pickup_address.unit = Convert.ToString(_dr["Address2"]);
                _objReq.pickup_address.city = Convert.ToString(_dr["City"]);
                _objReq.pickup_address.state = Convert.ToString(_dr["StoreState"]);
                // This numeric zip is overwritten in the JSON below.
                _objReq.pickup_address.zip_code = ToZip(Convert.ToString(_dr["ZipCode"]));
                _objReq.pickup_phone_number = Convert.ToString(_dr["MobileNumber"]);
                _objReq.pickup_business_name = Convert.ToString(_dr["StoreName"]);
                _objReq.external_business_name = Convert.ToString(_dr["StoreName"]);
                _objReq.pickup_instructions = Convert.ToString(_dr["Pickup_Instructions"]);

                _objReq.dropoff_address = new ReqCreateDelDropoffAddress();
                _objReq.dropoff_address.street = Convert.ToString(_dr["Shipping_Address1"]);
                _objReq.dropoff_address.unit = Convert.ToString(_dr["Shipping_Address2"]);
                _objReq.dropoff_address.city = Convert.ToString(_dr["Shipping_City"]);
                _objReq.dropoff_address.state = Convert.ToString(_dr["Shipping_State"]);
                _objReq.dropoff_address.zip_code = Convert.ToString(_dr["Shipping_Zip"]);
                _objReq.dropoff_instructions = Convert.ToString(_dr["Dropoff_Instructions"]);

                _objReq.customer = new ReqCreateDelCustomer();
                _objReq.customer.first_name = Convert.ToString(_dr["Shipping_First_name"]);
                _objReq.customer.last_name = Convert.ToString(_dr["Shipping_Last_name"]);
                _objReq.customer.phone_number = Convert.ToString(_dr["phone_number"]);
                _objReq.customer.email = Convert.ToString(_dr["email_address"]);
                _objReq.customer.should_send_notifications = true;

                _objReq.order_value = ToCents(_dr["Total_Payment_Amount"]);
                _objReq.tip = (long)ToCents(_dr["Order_Tip_Amount"]);
                _objReq.driver_reference_tag = _orderNo;
                _objReq.contains_alcohol = true;

                _objReq.items = new List<ReqCreateDelPickupItem>();
                DataSet _dsItems = GetDeliveryRequestData(2, _orderNo);
                // When there is no item table, items stays an empty list and num_items stays 0.
                if (_dsItems.Tables.Count > 0)
                {
                    foreach (DataRow _item in _dsItems.Tables[0].Rows)
                    {
                        ReqCreateDelPickupItem _objItem = new ReqCreateDelPickupItem();
                        _objItem.name = Convert.ToString(_item["Product_Name"]);
                        _objItem.description = Convert.ToString(_item["Size"]);
                        _objItem.barcode = Convert.ToString(_item["UpcCode"]);
                        _objItem.external_id = Convert.ToString(_item["UpcCode"]);
                        // A null Qty counts as 0. num_items sums the quantities, so items of 2 and
                        // 3 give 5.
                        _objItem.quantity = _item["Qty"] == DBNull.Value ? 0 : Convert.ToInt64(_item["Qty"]);
                        _objReq.items.Add(_objItem);
                        _objReq.num_items += _objItem.quantity;
                    }
                }

                int _statusCode;
                JObject _joReq = JObject.FromObject(_objReq, JsonSerializer.Create(_writeSettings));
                // order_value is held as a double, which would serialize as 14000.0; it is
                // rewritten as a whole number.
                _joReq["order_value"] = (long)_objReq.order_value;
                // The store's zip is sent as its trimmed text, so a value like "12345-6789" or one
                // with a leading zero goes out unchanged.
                _joReq["pickup_address"]["zip_code"] = Convert.ToString(_dr["ZipCode"]).Trim();
                string _body = CallDoorDash("POST", "/drive/v1/deliveries", _joReq.ToString(Formatting.None), out _statusCode);
                JObject _jo = ParseObject(_body);
                // Success also needs a non-empty id, because that id is stored as
                // DoorDash_Orderid.
                if (_statusCode >= 200 && _statusCode < 300 && _jo != null && Convert.ToString(_jo["id"]) != string.Empty)
                {
                    // The DTO keeps dasher as a string, so it must be flattened before ToObject.
                    FlattenDasher(_jo);
                    _objReturn = _jo.ToObject<ResponseDoordashCreateDelivery>(_readSerializer) ?? new ResponseDoordashCreateDelivery();
                    // The local writes happen before success is set. If one throws, the catch
                    // reports failure even though DoorDash already holds the delivery.
                    SaveCreatedDelivery(_orderNo, _objReturn);
                    _objReturn.ourstatus = Constant._success;
                    _objReturn.errorMessage = Constant._ok;
                }
                else
                {
                    string _error = ReadDoorDashError(_jo);
                    _objReturn.ourstatus = Constant._fail;
                    _objReturn.errorMessage = _error != string.Empty ? "DoorDash: " + _error : "DoorDash Delivery Could't Be Created, Please Try Again.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", "CreateDorrDashDelivery", ex.Message, "0", "", "DoorDash");
                _objReturn.ourstatus = Constant._fail;
                _objReturn.errorMessage = "DoorDash Delivery Could't Be Created, Please Try Again.";
            }
            return _objReturn;
        }

        /// <summary>
        /// Fetches the delivery from DoorDash and, when the order is known locally, copies its
        /// status and dasher into the database.
        /// </summary>
        public ResponseDoorDashDeliveryStatus GetStatus(string _orderNo)
        {
            ResponseDoorDashDeliveryStatus _objReturn = new ResponseDoorDashDeliveryStatus();
            try
            {
                string _allarelOrderNo, _doordashId;
                ResolveDelivery(_orderNo, out _allarelOrderNo, out _doordashId);
                // _doordashId is empty only when the input was empty or the matched order has no
                // DoorDash id yet.
                if (string.IsNullOrEmpty(_doordashId))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.message = "DoorDash Delivery Not Found For Order #" + _orderNo + ".";
                    return _objReturn;
                }

                int _statusCode;
                string _body = CallDoorDash("GET", "/drive/v1/deliveries/" + Uri.EscapeDataString(_doordashId), null, out _statusCode);
                JObject _jo = ParseObject(_body);
                if (_statusCode >= 200 && _statusCode < 300 && _jo != null)
                {
                    // The dasher object is taken before FlattenDasher turns it into a string.
                    JObject _dasher = _jo["dasher"] as JObject;
                    FlattenDasher(_jo);
                    _objReturn.doordash_delivery_status = _jo.ToObject<doordash_delivery>(_readSerializer);

                    // A DoorDash id with no local order still returns its status but writes
                    // nothing.
                    if (_allarelOrderNo != string.Empty)
                    {
                        // The tracking URL keeps its stored value when the response carries none.
                        string _query = "update tbl_order_master set Dash_Order_Status=@status, DhasherBoy_Status=@dasherStatus, " +
                                        "DoorDash_Order_URL=if(@url='', DoorDash_Order_URL, @url) where OrderNo=@orderNo";
                        ExecuteQuery(_query,
                            new MySqlParameter("@status", Convert.ToString(_jo["status"])),
                            new MySqlParameter("@dasherStatus", Convert.ToString(_jo["dasher_status"])),
                            new MySqlParameter("@url", Convert.ToString(_jo["delivery_tracking_url"])),
                            new MySqlParameter("@orderNo", _allarelOrderNo));
                        SaveDasherDetails(_allarelOrderNo, _dasher);
                    }

                    _objReturn.status = Constant._success;
                    _objReturn.message = Constant._ok;
                }
                else
                {
                    string _error = ReadDoorDashError(_jo);
                    _objReturn.status = Constant._fail;
                    _objReturn.message = _error != string.Empty ? _error : "DoorDash Delivery Status Not Available.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", "GetStatus", ex.Message, "0", "", "DoorDash");
                _objReturn.status = Constant._error;
                _objReturn.message = Constant._oppsMovment;
            }
            return _objReturn;
        }

        public ResponseDoorDashDeliveryCancel CancelDelivery(RequestDoorDashDeliveryCancel _objInput)
        {
            ResponseDoorDashDeliveryCancel _objReturn = new ResponseDoorDashDeliveryCancel();
            try
            {
                string _allarelOrderNo, _doordashId;
                ResolveDelivery(_objInput.orderno, out _allarelOrderNo, out _doordashId);
                if (string.IsNullOrEmpty(_doordashId))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.message = "DoorDash Delivery Not Found For Order #" + _objInput.orderno + ".";
                    return _objReturn;
                }

                RequestDoorDashCancelApi _objReq = new RequestDoorDashCancelApi();
                _objReq.reason_code = _objInput.reason_code;

                int _statusCode;
                string _body = CallDoorDash("PUT", "/drive/v1/deliveries/" + Uri.EscapeDataString(_doordashId) + "/cancel", JsonConvert.SerializeObject(_objReq, _writeSettings), out _statusCode);
                JObject _jo = ParseObject(_body);
                // Cancel success depends only on the status code. cancelled_at is empty when the
                // body is not a JSON object.
                if (_statusCode >= 200 && _statusCode < 300)
                {
                    _objReturn.cancelled_at = _jo == null ? string.Empty : Convert.ToString(_jo["cancelled_at"]);
                    // The order is matched by DoorDash id, not by order number.
                    ExecuteQuery("update tbl_order_master set Dash_Order_Status='cancelled' where DoorDash_Orderid=@doordashId",
                        new MySqlParameter("@doordashId", _doordashId));
                    _objReturn.status = Constant._success;
                    _objReturn.message = "DoorDash Delivery Cancelled Successfully.";
                }
                else
                {
                    string _error = ReadDoorDashError(_jo);
                    _objReturn.status = Constant._fail;
                    _objReturn.message = _error != string.Empty ? _error : "DoorDash Delivery Could't Be Cancelled.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", "CancelDelivery", ex.Message, "0", "", "DoorDash");
                _objReturn.status = Constant._error;
                _objReturn.message = Constant._oppsMovment;
            }
            return _objReturn;
        }

        #endregion

        #region Windows Service Callbacks

        public WindowsServiceConfirmation OrderAssignedToDasher(DoordashOrderProcessDetails _objInput)
        {
            return UpdateDasherProcess(_objInput, "assigned", "accepted", "Assigned", "Order Has Been Assigned To DoorDash Dasher", false, "OrderAssignedToDasher");
        }

        public WindowsServiceConfirmation DasherDriveOrderPicked(DoordashOrderProcessDetails _objInput)
        {
            return UpdateDasherProcess(_objInput, "picked_up", "picked_up", "Dispatched", "DoorDash Dasher Picked Order", false, "DasherDriveOrderPicked");
        }

        public WindowsServiceConfirmation DaherDriverOrderDelivered(DoordashOrderProcessDetails _objInput)
        {
            return UpdateDasherProcess(_objInput, "delivered", "dropped_off", "Delivered", "Order Has Been Delivered By DoorDash Dasher", true, "DaherDriverOrderDelivered");
        }

        /// <summary>
        /// Shared handler for the service callbacks. It sets the DoorDash, dasher and process
        /// statuses on the order, then writes an order-history entry.
        /// </summary>
        private WindowsServiceConfirmation UpdateDasherProcess(DoordashOrderProcessDetails _objInput, string _dashStatus, string _dasherStatus, string _processStatus, string _description, bool _isDelivered, string _methodName)
        {
            WindowsServiceConfirmation _objReturn = new WindowsServiceConfirmation();
            try
            {
                if (_objInput == null || string.IsNullOrEmpty(_objInput.orderNo))
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = Constant._paramMsg;
                    return _objReturn;
                }

                // For every step but delivery, the dasher is fetched from DoorDash first. A
                // failure there is logged and does not stop the update.
                if (!_isDelivered)
                {
                    RefreshDasherDetails(_objInput.orderNo);
                }

                string _query = "update tbl_order_master set Dash_Order_Status=@dashStatus, DhasherBoy_Status=@dasherStatus, ProcessStatus=@processStatus";
                if (_isDelivered)
                {
                    // @deliveredDate is always added, but it is referenced only when the delivered
                    // columns are appended here.
                    _query += ", IsPayment_Completed=1, OrderStatus=3, OrderDeliveredDateTime=@deliveredDate";
                }
                _query += " where OrderNo=@orderNo";
                int _record = ExecuteQuery(_query,
                    new MySqlParameter("@dashStatus", _dashStatus),
                    new MySqlParameter("@dasherStatus", _dasherStatus),
                    new MySqlParameter("@processStatus", _processStatus),
                    new MySqlParameter("@deliveredDate", DateTime.Now),
                    new MySqlParameter("@orderNo", _objInput.orderNo));
                // When no row matches the order number, it is reported as not found and no history
                // entry is written.
                if (_record == 0)
                {
                    _objReturn.status = Constant._fail;
                    _objReturn.errorMessage = "Order #" + _objInput.orderNo + " Not Found.";
                    return _objReturn;
                }

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", "1"));
                _objListParam.Add(new MySqlParameter("@_orderNo", _objInput.orderNo));
                // _dlboyID is 0 for DoorDash steps.
                _objListParam.Add(new MySqlParameter("@_dlboyID", 0));
                _objListParam.Add(new MySqlParameter("@_rejectedReason", string.Empty));
                _objListParam.Add(new MySqlParameter("@_processStatus", _processStatus));
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.storeID));
                _objListParam.Add(new MySqlParameter("@_Descripation", _description));
                _objMysqlhelper.SP_Responce_return("SP_App_Add_Order_History_Details", _objListParam.ToArray());

                _objReturn.status = Constant._success;
                _objReturn.errorMessage = Constant._ok;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", _methodName, ex.Message, Convert.ToString(_objInput == null ? "0" : _objInput.customerID), Convert.ToString(_objInput == null ? "0" : _objInput.storeID), "Windows Service");
                _objReturn.status = Constant._error;
                _objReturn.errorMessage = Constant._oppsMovment;
            }
            return _objReturn;
        }

        // Reads the dasher (name, phone, location, vehicle) of the order's delivery from DoorDash into dasher_driver_details.
        private void RefreshDasherDetails(string _orderNo)
        {
            try
            {
                string _allarelOrderNo, _doordashId;
                ResolveDelivery(_orderNo, out _allarelOrderNo, out _doordashId);
                // Dasher rows are keyed by the local order number, so nothing is stored without
                // one.
                if (string.IsNullOrEmpty(_doordashId) || _allarelOrderNo == string.Empty)
                {
                    return;
                }
                int _statusCode;
                string _body = CallDoorDash("GET", "/drive/v1/deliveries/" + Uri.EscapeDataString(_doordashId), null, out _statusCode);
                JObject _jo = ParseObject(_body);
                if (_statusCode >= 200 && _statusCode < 300 && _jo != null)
                {
                    SaveDasherDetails(_allarelOrderNo, _jo["dasher"] as JObject);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashDetails", "RefreshDasherDetails", ex.Message, "0", "", "Windows Service");
            }
        }

        #endregion

        #region Database

        private DataSet GetDeliveryRequestData(int _action, string _orderNo)
        {
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _action));
            // Store and customer are passed with only a type and no value.
            _objListParam.Add(new MySqlParameter("_storeID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_orderno", _orderNo));
            _objListParam.Add(new MySqlParameter("_customerID", MySqlDbType.Decimal));
            return _objMysqlhelper.SP_DataSet_return("DoorDash_Create_Delivery_Request", _objListParam.ToArray());
        }

        // The number passed may be Allarel's order number or DoorDash's delivery id.
        private void ResolveDelivery(string _no, out string _allarelOrderNo, out string _doordashId)
        {
            _allarelOrderNo = string.Empty;
            // When no order row matches, the input is used as the DoorDash id as it is.
            _doordashId = _no;
            DataTable _dt = new DataTable();
            using (MySqlConnection _con = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand _cmd = new MySqlCommand("select OrderNo, DoorDash_Orderid from tbl_order_master where DoorDash_Orderid=@no or OrderNo=@no " +
                                                     "order by (DoorDash_Orderid=@no) desc limit 1", _con);
                _cmd.Parameters.AddWithValue("@no", _no ?? string.Empty);
                MySqlDataAdapter _da = new MySqlDataAdapter(_cmd);
                _da.Fill(_dt);
            }
            if (_dt.Rows.Count > 0)
            {
                _allarelOrderNo = Convert.ToString(_dt.Rows[0]["OrderNo"]);
                _doordashId = Convert.ToString(_dt.Rows[0]["DoorDash_Orderid"]);
            }
        }

        /// <summary>
        /// Three separate writes, each on its own connection with no transaction: the order row,
        /// the delivery detail row, then the charge report row. A failure midway keeps the earlier
        /// writes.
        /// </summary>
        private void SaveCreatedDelivery(string _orderNo, ResponseDoordashCreateDelivery _objDelivery)
        {
            string _query = "update tbl_order_master set DoorDash_Orderid=@doordashId, Dash_Order_Status=@status, DhasherBoy_Status=@dasherStatus, DoorDash_Order_URL=@url where OrderNo=@orderNo";
            ExecuteQuery(_query,
                new MySqlParameter("@doordashId", _objDelivery.id),
                new MySqlParameter("@status", _objDelivery.status),
                new MySqlParameter("@dasherStatus", _objDelivery.dasher_status),
                new MySqlParameter("@url", _objDelivery.delivery_tracking_url),
                new MySqlParameter("@orderNo", _orderNo));

            _query = "insert into tbl_doordash_create_delivery_details (AllaRelOrderNo, Doordash_OrderNO, Driver_Reference_Tag, Contains_Alcohol, Updated_At, " +
                     "Estimated_Pickup_Time, Allow_Unattended_Delivery, Tip, Quoted_Delivery_Time, Delivery_Tracking_Url, Quantity, Fee, Entry_Date) values " +
                     "(@orderNo, @doordashId, @tag, @alcohol, @updatedAt, @pickupTime, @unattended, @tip, @quotedDelivery, @url, @quantity, @fee, now())";
            ExecuteQuery(_query,
                new MySqlParameter("@orderNo", _orderNo),
                new MySqlParameter("@doordashId", _objDelivery.id),
                new MySqlParameter("@tag", _objDelivery.driver_reference_tag),
                new MySqlParameter("@alcohol", ToFlag(_objDelivery.contains_alcohol)),
                new MySqlParameter("@updatedAt", _objDelivery.updated_at),
                new MySqlParameter("@pickupTime", _objDelivery.estimated_pickup_time),
                new MySqlParameter("@unattended", ToFlag(_objDelivery.allow_unattended_delivery)),
                new MySqlParameter("@tip", ToInt(_objDelivery.tip)),
                new MySqlParameter("@quotedDelivery", _objDelivery.quoted_delivery_time == default(DateTime) ? null : _objDelivery.quoted_delivery_time.ToString("yyyy-MM-dd'T'HH:mm:ssK")),
                new MySqlParameter("@url", _objDelivery.delivery_tracking_url),
                new MySqlParameter("@quantity", ToInt(_objDelivery.quantity)),
                new MySqlParameter("@fee", ToInt(_objDelivery.fee)));

            // the order's DoorDash charges for the charge report: per party (DoorDash and admin from the charge master of the
            // store's delivery-through type, the store from its own charge) the first-miles charge, the charge for the miles
            // beyond the first-miles value, that value and their total; and the tip
            _query = "insert into door_dash_admin_store_del_charge_details (orderno, StoreID, totalmiles, ThirdParty_First_Mile_charge, ThirdParty_After_First_Miles_Charge, " +
                     "ThirdParty_First_Miles_Value, Third_party_fee_doller_value, Admin_First_Mile_charge, Admin_After_First_Miles_Charge, Admin_Miles_Value, Admin_Total_Charge, " +
                     "Store_First_Mile_charge, Store_After_First_Miles_Charge, Store_First_Miles_Value, Store_total_charge, TipsAmount, Entry_Date) " +
                     "select OrderNo, StoreID, miles, ddFirst, ddAfter, ddMiles, ddFirst + ddAfter, adFirst, adAfter, adMiles, adFirst + adAfter, stFirst, stAfter, stMiles, stFirst + stAfter, tip, now() from " +
                     "(select o.OrderNo, o.StoreID, o.miles, o.tip, ifnull(m.Door_Dash_First_Miles_Charge, 0) ddFirst, ifnull(m.Door_Dash_First_Miles_Value, 0) ddMiles, " +
                     "greatest(o.miles - ifnull(m.Door_Dash_First_Miles_Value, 0), 0) * ifnull(m.Door_Dash_After_First_miles_charge, 0) ddAfter, " +
                     "ifnull(m.Admin_First_Miles_Charge, 0) adFirst, ifnull(m.Admin_First_Miles_value, 0) adMiles, " +
                     "greatest(o.miles - ifnull(m.Admin_First_Miles_value, 0), 0) * ifnull(m.Admin_After_First_miles_charge, 0) adAfter, " +
                     "ifnull(s.Store_FirstMilesCharge, 0) stFirst, ifnull(s.First_Miles_value, 0) stMiles, " +
                     "greatest(o.miles - ifnull(s.First_Miles_value, 0), 0) * ifnull(s.Store_AfterFirstCharge, 0) stAfter " +
                     "from (select OrderNo, StoreID, ifnull(Total_Miles, 0) miles, ifnull(Order_Tip_Amount, 0) tip from tbl_order_master where OrderNo=@orderNo) o " +
                     "left join door_dash_charge_admin_master m on m.ID = (select c.ID from door_dash_charge_admin_master c join tbl_store_delivery_through_master t " +
                     "on t.Delivery_Through_Type_ID = c.Delivery_Through_Type_ID where t.StoreID = o.StoreID and c.IsActive = 1 order by c.ID desc limit 1) " +
                     "left join tbl_store_delivery_through_charge_details s on s.ID = (select d.ID from tbl_store_delivery_through_charge_details d " +
                     "where d.StoreID = o.StoreID and d.IsActive = 1 order by d.ID desc limit 1)) x";
            // Each party uses its newest active row (highest ID), and a missing row counts as all
            // zeros. Example: 7 miles, first-miles value 5, first charge 4, after charge 1.5 gives
            // after = 2 * 1.5 = 3 and total 7. At or below the first-miles value, the after charge
            // is 0.
            ExecuteQuery(_query, new MySqlParameter("@orderNo", _orderNo));
        }

        private void SaveDasherDetails(string _orderNo, JObject _dasher)
        {
            // Before a dasher is assigned there is nothing to store, and earlier rows are left as
            // they are.
            if (_dasher == null || !_dasher.HasValues)
            {
                return;
            }
            // Lat/lng are read from a nested "location" object when present, otherwise from the
            // dasher itself.
            JObject _location = _dasher["location"] as JObject ?? _dasher;
            // Vehicle fields come from a nested "vehicle" object when present, otherwise from flat
            // vehicle_* members.
            JObject _vehicle = _dasher["vehicle"] as JObject;

            // Delete then insert keeps a single dasher row per order.
            ExecuteQuery("delete from dasher_driver_details where orderno=@orderNo", new MySqlParameter("@orderNo", _orderNo));
            string _query = "insert into dasher_driver_details (orderno, id, first_name, last_name, phone_number, dasher_phone_number_for_customer, profile_image_url, " +
                            "lat, lng, vehicle_color, vehicle_license_plate_number, vehicle_model, vehicle_make, Entry_Date) values " +
                            "(@orderNo, @id, @firstName, @lastName, @phone, @customerPhone, @image, @lat, @lng, @color, @plate, @model, @make, now())";
            ExecuteQuery(_query,
                new MySqlParameter("@orderNo", _orderNo),
                new MySqlParameter("@id", Convert.ToString(_dasher["id"])),
                new MySqlParameter("@firstName", Convert.ToString(_dasher["first_name"])),
                new MySqlParameter("@lastName", Convert.ToString(_dasher["last_name"])),
                new MySqlParameter("@phone", Convert.ToString(_dasher["phone_number"])),
                new MySqlParameter("@customerPhone", Convert.ToString(_dasher["dasher_phone_number_for_customer"])),
                new MySqlParameter("@image", Convert.ToString(_dasher["profile_image_url"])),
                new MySqlParameter("@lat", ToDecimal(_location["lat"])),
                new MySqlParameter("@lng", ToDecimal(_location["lng"])),
                new MySqlParameter("@color", Convert.ToString(_vehicle == null ? _dasher["vehicle_color"] : _vehicle["color"])),
                new MySqlParameter("@plate", Convert.ToString(_vehicle == null ? _dasher["vehicle_license_plate_number"] : _vehicle["license_plate_number"])),
                new MySqlParameter("@model", Convert.ToString(_vehicle == null ? _dasher["vehicle_model"] : _vehicle["model"])),
                new MySqlParameter("@make", Convert.ToString(_vehicle == null ? _dasher["vehicle_make"] : _vehicle["make"])));
        }

        // Store's own DoorDash delivery charge: first-miles charge, plus the per-mile charge beyond the first miles.
        private double GetStoreDeliveryCharge(string _storeID, double _miles)
        {
            DataTable _dt = new DataTable();
            using (MySqlConnection _con = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand _cmd = new MySqlCommand("select Store_FirstMilesCharge, Store_AfterFirstCharge, First_Miles_value from tbl_store_delivery_through_charge_details " +
                                                     "where StoreID=@storeID and IsActive=1 order by ID desc limit 1", _con);
                _cmd.Parameters.AddWithValue("@storeID", _storeID ?? string.Empty);
                MySqlDataAdapter _da = new MySqlDataAdapter(_cmd);
                _da.Fill(_dt);
            }
            if (_dt.Rows.Count == 0)
            {
                // A store with no active charge row adds nothing.
                return 0;
            }
            double _firstCharge = ToDouble(_dt.Rows[0]["Store_FirstMilesCharge"]);
            double _afterCharge = ToDouble(_dt.Rows[0]["Store_AfterFirstCharge"]);
            double _firstMiles = ToDouble(_dt.Rows[0]["First_Miles_value"]);
            double _charge = _firstCharge;
            // Example: first charge 3.00, after charge 1.25, first miles 5. At 8 miles this gives
            // 3 + 3 * 1.25 = 6.75; at 4 miles it gives 3.00.
            if (_miles > _firstMiles)
            {
                _charge += (_miles - _firstMiles) * _afterCharge;
            }
            return Math.Round(_charge, 2);
        }

        private int ExecuteQuery(string _query, params MySqlParameter[] _params)
        {
            using (MySqlConnection _con = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand _cmd = new MySqlCommand(_query, _con);
                _cmd.Parameters.AddRange(_params);
                _con.Open();
                // Returns the row count reported for the statement, which UpdateDasherProcess uses
                // to detect an unknown order.
                return _cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Http / Json

        private static string CallDoorDash(string _method, string _path, string _jsonBody, out int _statusCode)
        {
            // This sets the protocols for the whole process on every call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The trailing "/" is trimmed so the path, which starts with "/", joins with a single
            // slash.
            string _url = Convert.ToString(ConfigurationManager.AppSettings["DoorDashUrl"]).TrimEnd('/') + _path;
            HttpWebRequest _request = (HttpWebRequest)WebRequest.Create(_url);
            _request.Method = _method;
            _request.Accept = "application/json";
            _request.Headers.Add("Authorization", DoorDashKeyValue.developerKey);
            // GET calls pass null and send no body or content headers.
            if (_jsonBody != null)
            {
                byte[] _bytes = Encoding.UTF8.GetBytes(_jsonBody);
                _request.ContentType = "application/json";
                _request.ContentLength = _bytes.Length;
                using (Stream _stream = _request.GetRequestStream())
                {
                    _stream.Write(_bytes, 0, _bytes.Length);
                }
            }

            HttpWebResponse _response;
            try
            {
                _response = (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException wex)
            {
                // Non-2xx replies arrive as WebException. Their response is read so callers get
                // the status and error body; only failures with no response are rethrown.
                if (wex.Response == null)
                {
                    throw;
                }
                _response = (HttpWebResponse)wex.Response;
            }
            using (_response)
            using (StreamReader _reader = new StreamReader(_response.GetResponseStream()))
            {
                _statusCode = (int)_response.StatusCode;
                return _reader.ReadToEnd();
            }
        }

        private static JObject ParseObject(string _body)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_body))
                {
                    return null;
                }
                // Dates stay as text so string DTO members receive DoorDash's original timestamps.
                using (JsonTextReader _reader = new JsonTextReader(new StringReader(_body)) { DateParseHandling = DateParseHandling.None })
                {
                    // Valid JSON that is not an object, such as an array, gives null.
                    return JToken.ReadFrom(_reader) as JObject;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        // The DTOs keep "dasher" as a string: hand it the dasher object as JSON text.
        private static void FlattenDasher(JObject _jo)
        {
            if (_jo["dasher"] is JObject)
            {
                _jo["dasher"] = _jo["dasher"].ToString(Formatting.None);
            }
        }

        private static string ReadDoorDashError(JObject _jo)
        {
            if (_jo == null)
            {
                return string.Empty;
            }
            List<string> _messages = new List<string>();
            // Field errors win: {"field":"dropoff_address","error":"invalid"} becomes
            // "dropoff_address invalid", and several are joined with "; ".
            JArray _fieldErrors = _jo["field_errors"] as JArray;
            if (_fieldErrors != null)
            {
                foreach (JToken _fe in _fieldErrors)
                {
                    _messages.Add(_fe is JObject ? (Convert.ToString(_fe["field"]) + " " + Convert.ToString(_fe["error"])).Trim() : Convert.ToString(_fe));
                }
            }
            if (_messages.Count == 0)
            {
                // Otherwise the first non-empty string among message, error and detail is used.
                foreach (string _key in new[] { "message", "error", "detail" })
                {
                    if (_jo[_key] != null && _jo[_key].Type == JTokenType.String && Convert.ToString(_jo[_key]) != string.Empty)
                    {
                        _messages.Add(Convert.ToString(_jo[_key]));
                        break;
                    }
                }
            }
            return string.Join("; ", _messages);
        }

        // the order value in dollars ("140" or "140.00") as DoorDash's cents
        private static object ToOrderValue(string _value)
        {
            double _amount;
            if (double.TryParse(_value, out _amount))
            {
                // "140" gives 14000 and "19.99" gives 1999.
                return (long)Math.Round(_amount * 100);
            }
            return null;
        }

        private static double ToCents(object _amount)
        {
            return Math.Round(ToDouble(_amount) * 100);
        }

        private static double ToDouble(object _value)
        {
            double _result;
            // A null or unparsable value gives 0.
            return double.TryParse(Convert.ToString(_value).Replace("$", "").Replace(",", ""), out _result) ? _result : 0;
        }

        private static object ToDecimal(JToken _value)
        {
            decimal _result;
            return _value != null && decimal.TryParse(Convert.ToString(_value), out _result) ? (object)_result : null;
        }

        private static int ToInt(string _value)
        {
            double _result;
            // Convert.ToInt32 rounds halves to even, so "12.5" gives 12 and "12.7" gives 13.
            // Unparsable input gives 0.
            return double.TryParse(_value, out _result) ? Convert.ToInt32(_result) : 0;
        }

        private static int ToFlag(string _value)
        {
            // "true" in any case, or "1", gives 1; anything else, including null, gives 0.
            return _value != null && (_value.Equals("true", StringComparison.OrdinalIgnoreCase) || _value == "1") ? 1 : 0;
        }

        private static long ToZip(string _zip)
        {
            // "12345-6789" gives 12345. Leading zeros are lost, so "02134" gives 2134, and
            // non-numeric text gives 0.
            string _digits = (_zip ?? string.Empty).Split('-')[0].Trim();
            long _result;
            return long.TryParse(_digits, out _result) ? _result : 0;
        }

        #endregion
    }
}
