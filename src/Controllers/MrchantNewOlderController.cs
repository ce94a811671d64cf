/*
 * Exposes merchant-app HTTP POST endpoints on the API controller for orders, inventory, reports,
 * coupons, tax codes, virtual items, app settings, categories and store products. Each endpoint
 * checks a required identifier where it has one, creates a new data-access object for that call,
 * and returns the object that the data class builds. Status text follows one scheme: "Failed"
 * means a required field was missing here or a lookup came back empty, and "Error" means the data
 * layer reported it or an exception was caught. On "Error" the message is replaced with a generic
 * apology, and the exception text goes to the error log along with the request's AppKey. The
 * product top-pick endpoints instead map an integer flag from a write call, and on success they
 * re-read the item so the client gets the stored state.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net.Mail;
using System.Web.Http;
using Allarel.Models;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;
namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        /// <summary>
        /// Marks an order complete. A request without an OrderNumber is answered "Failed" before
        /// any database work. Otherwise the response object from MrchOrderCompletion is returned as
        /// it is, except that an "Error" status gets the generic apology as its message.
        /// </summary>
        [HttpPost]
        public MrchResponceCommonCls MrchCompleteOrderDetail(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls MrchRespoceCls = new MrchResponceCommonCls();
            MrchCustOrderDetails _SaveObj = new MrchCustOrderDetails();
            try
            {
                // Neither order of these tests throws on a null OrderNumber, because == with
                // string.Empty compares by value. For example, both "" and null return Failed
                // here, so callers cannot tell which of the two they sent.
                if (_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    MrchRespoceCls.status = "Failed";
                    MrchRespoceCls.errorMessage = "Please Pass The Required Parametrs.";
                    return MrchRespoceCls;
                }
                // The data layer's object replaces the one created above. Any status and message
                // it sets, success text included, reach the client unchanged unless the status is
                // "Error".
                MrchRespoceCls = _SaveObj.MrchOrderCompletion(_objInput);
                // Only the message really changes in this branch. Setting the status to "Error"
                // again keeps the value the same, and the client gets the uniform apology text
                // instead of the data layer's own wording.
                if (MrchRespoceCls.status == "Error")
                {
                    MrchRespoceCls.status = "Error";
                    MrchRespoceCls.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // An exception from the check or the data call is logged with the method name, the
                // exception message, "0", the caller's AppKey and the "Mrch App" source tag. It is
                // then turned into an ordinary Error response rather than an HTTP fault.
                _flg = CommonMethods.ErrorLogEntry("MrchCompleteOrderDetail ", "MrchCompleteOrderDetail", ex.Message, "0", _objInput.AppKey, "Mrch App");
                MrchRespoceCls.status = "Error";
                MrchRespoceCls.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return MrchRespoceCls;
        }

        /// <summary>
        /// Rejects an order through MrchOrderReject. It has the same OrderNumber guard and the same
        /// Error-message replacement as the completion endpoint. The catch path logs through
        /// ErrorLogEntryPanel and does not keep that call's return value.
        /// </summary>
        [HttpPost]
        public MrchResponceCommonCls MrchRejectOrderDetail(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls objreturn = new MrchResponceCommonCls();
            MrchCustOrderDetails _SaveObj = new MrchCustOrderDetails();
            try
            {
                if (_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    objreturn.status = "Failed";
                    objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    return objreturn;
                }
                // The status and message from MrchOrderReject become the response, so a successful
                // rejection carries whatever success text the data layer supplies.
                objreturn = _SaveObj.MrchOrderReject(_objInput);
                if (objreturn.status == "Error")
                {
                    objreturn.status = "Error";
                    objreturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MrchRejectOrderDetail ", "MrchRejectOrderDetail", ex.Message, "0", _objInput.AppKey, "Mrch App");
                objreturn.status = "Error";
                objreturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return objreturn;
        }

        /// <summary>
        /// Assigns an order through MrchOrderAssign. It repeats the completion endpoint's pattern:
        /// Failed for a missing OrderNumber, the data layer's response otherwise, and the generic
        /// message whenever that response says "Error".
        /// </summary>
        [HttpPost]
        public MrchResponceCommonCls MrchOrderAssignDetail(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls MrchRespoceCls = new MrchResponceCommonCls();
            MrchCustOrderDetails _SaveObj = new MrchCustOrderDetails();
            try
            {
                if (_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    MrchRespoceCls.status = "Failed";
                    MrchRespoceCls.errorMessage = "Please Pass The Required Parametrs.";
                    return MrchRespoceCls;
                }
                MrchRespoceCls = _SaveObj.MrchOrderAssign(_objInput);
                if (MrchRespoceCls.status == "Error")
                {
                    MrchRespoceCls.status = "Error";
                    MrchRespoceCls.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchRejectOrderDetail ", "MrchRejectOrderDetail", ex.Message, "0", _objInput.AppKey, "Mrch App");
                MrchRespoceCls.status = "Error";
                MrchRespoceCls.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return MrchRespoceCls;
        }
        /// <summary>
        /// Reads inventory update rows for the request without checking any field here. The result
        /// is decided by the list's size, not by a status from the data layer. For example, 3 rows
        /// give Success with "Get Inventory Update Detail Successfully", and 0 rows give Failed
        /// with the message "Failed".
        /// </summary>
        [HttpPost]
        public MrchInventoryUpdateDetail MrchgetInventoryUpdateDetails(MrchRequestOrder _objInput)
        {
            MrchInventoryUpdateDetail _objReturn = new MrchInventoryUpdateDetail();
            List<MrchInventoryUpdateInfo> _lstReturn = new List<MrchInventoryUpdateInfo>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                // The returned list is attached to the response before its size is checked. A null
                // list would throw on Count below and come back through the catch block as Error.
                _lstReturn = _objDBCustOrderDetails.MrchgetInventoryUpdateDetails(_objInput);
                _objReturn.list = _lstReturn;


                if (_objReturn.list.Count > 0)
                {
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "Get Inventory Update Detail Successfully";

                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Failed";

                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchRejectOrderDetail ", "MrchRejectOrderDetail", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;

        }
        /// <summary>
        /// The whole MrchStorReport comes from MrchgetReportDetails, so its status, message and
        /// report fields are whatever that method sets. The only change here is the generic message
        /// on Error. No request field is checked before the call.
        /// </summary>
        [HttpPost]
        public MrchStorReport MrchgetReportDetails(MrchRequestOrder _objInput)
        {
            MrchStorReport _objReturn = new MrchStorReport();
            List<MrchStorReport> _lstReturn = new List<MrchStorReport>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                // The data layer's object replaces the empty report created above. If the call
                // throws, the empty object is returned, carrying only the Error status and
                // message.
                _objReturn = _objDBCustOrderDetails.MrchgetReportDetails(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchgetReportDetails ", "MrchgetReportDetails", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;

        }

        /// <summary>
        /// Returns order history for a store. StoreID is required here instead of OrderNumber, and
        /// a missing one gives Failed with no database call. GetOrderHistoryList builds the
        /// complete response, list and status included.
        /// </summary>
        [HttpPost]
        public RetrunMerchantOrderHistory MrchgetGetOrderHistoryDetails(MrchRequestOrder _objInput)
        {
            RetrunMerchantOrderHistory _objReturn = new RetrunMerchantOrderHistory();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // The response object is replaced as a whole. Success text and list contents
                // therefore come from GetOrderHistoryList, and only an "Error" status gets its
                // message rewritten.
                _objReturn = _objDBCustOrderDetails.GetOrderHistoryList(_objInput);

                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MrchNewOnGoingOrderList ", "MrchNewOnGoingOrderList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Lists a store's coupon codes. The data layer returns a bare list, and this method builds
        /// the envelope itself. A null list means Failed. Any non-null list, even an empty one,
        /// means Success with "Coupon List". For example, a store with zero coupons gets Success
        /// and an empty list.
        /// </summary>
        [HttpPost]
        public MrchStoreCouponCodeList MrchGetCouponCodeDetails(MrchRequestOrder _objInput)
        {
            MrchStoreCouponCodeList _objReturn = new MrchStoreCouponCodeList();
            List<MrchStoreCouponCodeDetails> _lstReturn = new List<MrchStoreCouponCodeDetails>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                _lstReturn = _objDBCustOrderDetails.MrchGetCouponCodeDetails(_objInput);
                // A null result is the only failure signal the data layer gives this endpoint. The
                // Failed branch still returns an empty list, so the list field is never null in
                // that case.
                if (_lstReturn == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                    _objReturn.list = new List<MrchStoreCouponCodeDetails>();
                }
                else
                {
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "Coupon List";

                    _objReturn.list = _lstReturn;
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetCouponCodeDetails ", "MrchGetCouponCodeDetails", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }

        /// <summary>
        /// Saves a store coupon from a _StoreCouponCodeDetails body, which must carry a StoreID.
        /// SaveUpdateCouponCodeDetails decides whether the record is inserted or updated and sets
        /// the status that is returned.
        /// </summary>
        [HttpPost]
        public MrchResponceCommonCls MrchSaveUpdateCouponCodeDetails(_StoreCouponCodeDetails _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // The response comes entirely from the data layer apart from the generic message
                // on Error. A normal save's success wording is therefore defined in
                // SaveUpdateCouponCodeDetails.
                _objReturn = _objDBCustOrderDetails.SaveUpdateCouponCodeDetails(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSaveUpdateCouponCodeDetails ", "MrchSaveUpdateCouponCodeDetails", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;

        }

        /// <summary>
        /// Switches a coupon's active state through MrchactiveDeactiveCoupan after the StoreID
        /// guard. The request type MrchIsActiveDeactiveCoupon carries the fields the data layer
        /// needs, and this method only checks StoreID.
        /// </summary>
        [HttpPost]
        public MrchResponceCommonCls MrchactiveDeactiveCoupan(MrchIsActiveDeactiveCoupon _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // The data layer's response is returned as it is, with any "Error" status getting
                // the generic message below.
                _objReturn = _objDBCustOrderDetails.MrchactiveDeactiveCoupan(_objInput);

                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchactiveDeactiveCoupan ", "MrchactiveDeactiveCoupan", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Lists tax codes for a Mrchtaxcodein request without checking any field here.
        /// MrchTaxCodeList builds the whole MrchReturnTaxCode, status included.
        /// </summary>
        [HttpPost]
        public MrchReturnTaxCode MrchTaxCodeList(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCode _objReturn = new MrchReturnTaxCode();
            List<MrchStoreCouponCodeDetails> _lstReturn = new List<MrchStoreCouponCodeDetails>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                _objReturn = _objDBCustOrderDetails.MrchTaxCodeList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchTaxCodeList ", "MrchTaxCodeList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Deletes a tax code and returns the same MrchReturnTaxCode type as the list endpoint.
        /// What that object holds after a delete is set by MrchDeleteTaxCode. No field is checked
        /// here before the call.
        /// </summary>
        [HttpPost]
        public MrchReturnTaxCode MrchDeleteTaxCode(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCode _objReturn = new MrchReturnTaxCode();
            List<MrchStoreCouponCodeDetails> _lstReturn = new List<MrchStoreCouponCodeDetails>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                _objReturn = _objDBCustOrderDetails.MrchDeleteTaxCode(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchTaxCodeList ", "MrchTaxCodeList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Inserts a tax code from a MrchTaxCodeMaster body. That body's AppKey is what the catch
        /// block logs, so a failed insert is recorded against the caller's key.
        /// </summary>
        [HttpPost]

        public MrchReturnTaxCode MrchInsertTaxCode(MrchTaxCodeMaster _objInput)
        {
            MrchReturnTaxCode _objReturn = new MrchReturnTaxCode();
            List<MrchStoreCouponCodeDetails> _lstReturn = new List<MrchStoreCouponCodeDetails>();
            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                // The insert result object replaces the empty one, and its status decides whether
                // the generic message is applied.
                _objReturn = _objDBCustOrderDetails.MrchInsertTaxCode(_objInput);

                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchInsertTaxCode ", "MrchInsertTaxCode", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }




        /// <summary>
        /// Lists tax code settings. This group of three endpoints mirrors the tax code endpoints
        /// but uses MrchReturnTaxCodesetting as the response type and calls the data layer's
        /// setting methods.
        /// </summary>
        [HttpPost]
        public MrchReturnTaxCodesetting MrchTaxCodeSettingList(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCodesetting _objReturn = new MrchReturnTaxCodesetting();

            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                // No request field is checked before this call. Any required-value check happens
                // inside MrchTaxCodeSettingList, which reports it through the returned status.
                _objReturn = _objDBCustOrderDetails.MrchTaxCodeSettingList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchTaxCodeSettingList ", "MrchTaxCodeSettingList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Deletes a tax code setting using the same Mrchtaxcodein request type as the list call.
        /// The data layer's response passes through, with only an "Error" message replaced.
        /// </summary>
        [HttpPost]
        public MrchReturnTaxCodesetting MrchDeleteTaxCodeSetting(Mrchtaxcodein _objInput)
        {
            MrchReturnTaxCodesetting _objReturn = new MrchReturnTaxCodesetting();

            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                _objReturn = _objDBCustOrderDetails.MrchDeleteTaxCodeSetting(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchDeleteTaxCodeSetting ", "MrchDeleteTaxCodeSetting", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Inserts a tax code setting from a MrchTaxCodeSetting body. Its AppKey is used in the
        /// error log if the call throws.
        /// </summary>
        [HttpPost]

        public MrchReturnTaxCodesetting MrchInsertTaxCodeSetting(MrchTaxCodeSetting _objInput)
        {
            MrchReturnTaxCodesetting _objReturn = new MrchReturnTaxCodesetting();

            MrchCustOrderDetails _objDBCustOrderDetails = new MrchCustOrderDetails();
            try
            {
                // Status and message come from MrchInsertTaxCodeSetting. Only "Error" is rewritten
                // here.
                _objReturn = _objDBCustOrderDetails.MrchInsertTaxCodeSetting(_objInput);

                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchInsertTaxCodeSetting ", "MrchInsertTaxCodeSetting", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }

        /// <summary>
        /// Lists virtual items assigned in a store. StoreID is required, and the data layer builds
        /// the MrchMainListAssignVirtualItem response, including its status.
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchGetAssignVirtualItemsList(MrchAssignVirtualItem _objInput)
        {

            MrchMainListAssignVirtualItem _objMainListAssignVirtualItem = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objDBVirtualItems = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objMainListAssignVirtualItem.status = "Failed";
                    _objMainListAssignVirtualItem.errorMessage = "Please Pass The Required Parametrs.";
                    return _objMainListAssignVirtualItem;
                }
                // Convert.ToString(4) passes the string "4" as the second argument. Its role is
                // defined inside GetAssignVirtualItemsList, not in this method.
                _objMainListAssignVirtualItem = _objDBVirtualItems.GetAssignVirtualItemsList(_objInput, Convert.ToString(4));

                if (_objMainListAssignVirtualItem.status == "Error")
                {
                    _objMainListAssignVirtualItem.status = "Error";
                    _objMainListAssignVirtualItem.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetAssignVirtualItemsList ", "MrchGetAssignVirtualItemsList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objMainListAssignVirtualItem.status = "Error";
                _objMainListAssignVirtualItem.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objMainListAssignVirtualItem;
        }
        /// <summary>
        /// Saves a virtual item assignment. Unlike the other endpoints, it returns
        /// AddAssignVirtualItems' result directly with no Error-message replacement, so that
        /// method's own status and message reach the client.
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchSaveAssignVirtualItem(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objMainListAssignVirtualItem = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objDBVirtualItems = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objMainListAssignVirtualItem.status = "Failed";
                    _objMainListAssignVirtualItem.errorMessage = "Please Pass The Required Parametrs.";
                    return _objMainListAssignVirtualItem;
                }
                // Both the try and the catch return, so no statement after the try block is
                // reached.
                _objMainListAssignVirtualItem = _objDBVirtualItems.AddAssignVirtualItems(_objInput);
                return _objMainListAssignVirtualItem;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSaveAssignVirtualItem ", "MrchSaveAssignVirtualItem", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objMainListAssignVirtualItem.status = "Error";
                _objMainListAssignVirtualItem.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objMainListAssignVirtualItem;
            }
        }

        /// <summary>
        /// Removes a virtual item assignment after the StoreID guard, and applies the usual generic
        /// message when RemoveAssignVirtualItems reports "Error".
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchRemoveAssignVirtualItemDetail(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objMainListAssignVirtualItem = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objDBVirtualItems = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objMainListAssignVirtualItem.status = "Failed";
                    _objMainListAssignVirtualItem.errorMessage = "Please Pass The Required Parametrs.";
                    return _objMainListAssignVirtualItem;
                }
                _objMainListAssignVirtualItem = _objDBVirtualItems.RemoveAssignVirtualItems(_objInput);
                if (_objMainListAssignVirtualItem.status == "Error")
                {
                    _objMainListAssignVirtualItem.status = "Error";
                    _objMainListAssignVirtualItem.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // This failure is logged with the source tag "MrchantSide" instead of "Mrch App".
                // Anyone searching the log by source needs both tags to find every entry from this
                // file.
                _flg = CommonMethods.ErrorLogEntry("MrchRemoveVirtualItemDetail ", "MrchRemoveVirtualItemDetail", ex.Message, "0", _objInput.AppKey, "MrchantSide");
                _objMainListAssignVirtualItem.status = "Error";
                _objMainListAssignVirtualItem.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objMainListAssignVirtualItem;
        }

        /// <summary>
        /// Reads the app's master settings. The request object itself is round-tripped: on success
        /// it is replaced by what GetAppMasterSettingDetails returns. If that call throws, the
        /// assignment never completes, so the caller's own input comes back with Error status and
        /// message.
        /// </summary>
        [HttpPost]
        public AppMasterDetails GetAppMasterSettingDetails(AppMasterDetails _objinInput)
        {
            Store objStore = new Store();

            try
            {
                _objinInput = objStore.GetAppMasterSettingDetails(_objinInput);
            }
            catch (Exception ex)
            {
                // No AppKey is logged for this endpoint. An empty string is passed in its place
                // along with the "Mrch App" tag.
                CommonMethods.ErrorLogEntryPanel("GetAppMasterSettingDetails", "GetAppMasterSettingDetails", ex.Message, "0", "", "Mrch App");
                _objinInput.status = "Error";
                _objinInput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objinInput;
        }

        /// <summary>
        /// Fetches update-minute details for a POSID. As in the previous endpoint, the request
        /// object is returned, either replaced by the data layer's result or annotated with a
        /// status. This type uses the capitalised Status and ErrorMessage properties.
        /// </summary>
        [HttpPost]
        public GetUpdateMinutes GetUpdateMinutesDetails(GetUpdateMinutes _objInput)
        {


            GetUpdateData _objDBCategoriestoUpload = new GetUpdateData();
            try
            {
                // A null POSID passes the first test, because null differs from "", and then fails
                // the second, so it reaches the Failed branch. An empty POSID fails the first test
                // and reaches the same branch.
                if (_objInput.POSID != string.Empty && _objInput.POSID != null)
                {
                    _objInput = _objDBCategoriestoUpload.GetUpdateMinutesDetails(_objInput);
                }
                else
                {
                    _objInput.ErrorMessage = "Please Pass All Required Parameter.";
                    _objInput.Status = "Failed";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetUpdateMinutesDetails", "GetUpdateMinutesDetails", ex.Message, "0", "", "Mrch App");
                _objInput.Status = "Error";
                _objInput.ErrorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objInput;
        }
        /// <summary>
        /// Returns categories for a POSID wrapped in Response&lt;GetCategoriesToUpload&gt;. A
        /// missing POSID gives Failed with an explicitly empty _objReturn list, and anything else
        /// takes the response that GetCategories builds.
        /// </summary>
        [HttpPost]
        public Response<GetCategoriesToUpload> GetCategories(GetCategoriesToUpload _objInput)
        {

            DBGetCategoriestoUpload _objDBCategoriestoUpload = new DBGetCategoriestoUpload();
            Response<GetCategoriesToUpload> _objref = new Response<GetCategoriesToUpload>();
            try
            {
                if (_objInput.POSID != string.Empty && _objInput.POSID != null)
                {
                    _objref = _objDBCategoriestoUpload.GetCategories(_objInput);
                }
                else
                {
                    // The empty list is set here, so the Failed response carries an empty
                    // _objReturn list instead of relying on the new Response object's default
                    // value.
                    _objref._objReturn = new List<GetCategoriesToUpload>();
                    _objref.errorMessage = "Please Pass All Required Parameter.";
                    _objref.status = "Failed";
                }
            }
            catch (Exception ex)
            {
                // The POSID is appended to the logged exception message, which ties each log entry
                // to the requesting POSID. The source tag here is "AllaRelApi" rather than "Mrch
                // App".
                CommonMethods.ErrorLogEntryPanel("GetCategories", "GetCategories", ex.Message + " " + _objInput.POSID, "0", "", "AllaRelApi");
                _objref.status = "Error";
                _objref.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objref;
        }




        /// <summary>
        /// Reads a store's product list. There is no check here: GetProductStore builds the whole
        /// response. The exception path uses this group's own failure text rather than the apology
        /// used by the endpoints above.
        /// </summary>
        [HttpPost]
        public ReturnMrchStoreProductDetails GetStoreProductDetailsList(MrchStoreProductDetails _objInputDetail)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            MerchantAppProductDetails _objDBStoreCtgSubCtgList = new MerchantAppProductDetails();
            try
            {
                _objReturn = _objDBStoreCtgSubCtgList.GetProductStore(_objInputDetail);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }




        /// <summary>
        /// Updates store item details, then reads them back. The write returns an int flag, and
        /// only 2 is treated as failure. For example, flag 2 gives Failed with an empty product
        /// list and the counts "0". Any other value, such as 1, reloads the item through
        /// GetStoreItemDetail.
        /// </summary>
        [HttpPost]
        public ReturnMrchStoreProductDetails UpdateStoreItemsDetails(MrchStoreProductDetails _objInputDetail)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            MerchantAppProductDetails _objDBStoreCtgSubCtgList = new MerchantAppProductDetails();
            Int32 flag = 0;
            try
            {
                flag = _objDBStoreCtgSubCtgList.UpdateStoreItemDetails(_objInputDetail);
                // On failure the counts are set as the strings "0" and the product list is a new
                // empty list. Clients always get those fields filled in on this path.
                if (flag == 2)
                {
                    _objReturn.Status = "Failed";
                    _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
                    _objReturn._objProductDetails = new List<MrchStoreProductDetails>();
                    _objReturn.TotalCount = "0";
                    _objReturn.SubTotalCount = "0";
                }
                else
                {
                    // The response is rebuilt from a fresh read after the write, so status,
                    // message, counts and product data reflect what is now stored, not the request
                    // body.
                    _objReturn = _objDBStoreCtgSubCtgList.GetStoreItemDetail(_objInputDetail);
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }



        /// <summary>
        /// Marks an item as a top pick. The write's flag selects one of three outcomes: 3 means the
        /// item is already a top pick (Failed, empty list, counts "0"), 2 means Error, and any
        /// other value reloads the item and reports success.
        /// </summary>
        [HttpPost]
        public ReturnMrchStoreProductDetails AddItemInTopPic(MrchStoreProductDetails _objInputDetail)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            MerchantAppProductDetails _objDBStoreCtgSubCtgList = new MerchantAppProductDetails();
            Int32 flag = 0;
            try
            {
                flag = _objDBStoreCtgSubCtgList.MakesStoreItemTopPic(_objInputDetail);
                if (flag == 3)
                {
                    _objReturn.Status = "Failed";
                    _objReturn.ErrorMessage = "Item Already Set As Top Pic";
                    _objReturn._objProductDetails = new List<MrchStoreProductDetails>();
                    _objReturn.TotalCount = "0";
                    _objReturn.SubTotalCount = "0";
                }
                else if (flag == 2)
                {
                    // The Error branch sets only status and message. The product list and counts
                    // keep whatever a new ReturnMrchStoreProductDetails holds by default.
                    _objReturn.Status = "Error";
                    _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
                }
                else
                {
                    // The status comes from GetStoreItemDetail, and the message is then
                    // overwritten with the top-pick confirmation. If that read reports a failure
                    // status, the confirmation text is still attached.
                    _objReturn = _objDBStoreCtgSubCtgList.GetStoreItemDetail(_objInputDetail);
                    _objReturn.ErrorMessage = "Item Set As Top Pic Successfully.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AddItemInTopPic", "AddItemInTopPic", ex.Message, "0", "", "Mrch App");
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }

        /// <summary>
        /// Removes an item from the top picks. It mirrors AddItemInTopPic: flag 3 means already
        /// removed (Failed, empty list, counts "0"), 2 means Error, and any other value reloads the
        /// item and attaches the removal confirmation.
        /// </summary>
        [HttpPost]
        public ReturnMrchStoreProductDetails RemoveItemFromTopPic(MrchStoreProductDetails _objInputDetail)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            MerchantAppProductDetails _objDBStoreCtgSubCtgList = new MerchantAppProductDetails();
            Int32 flag = 0;
            try
            {
                flag = _objDBStoreCtgSubCtgList.RemoveTopPicFromStore(_objInputDetail);
                if (flag == 3)
                {
                    _objReturn.Status = "Failed";
                    _objReturn.ErrorMessage = "Item Already Removed From Top Pic";
                    _objReturn._objProductDetails = new List<MrchStoreProductDetails>();
                    _objReturn.TotalCount = "0";
                    _objReturn.SubTotalCount = "0";
                }
                else if (flag == 2)
                {
                    _objReturn.Status = "Error";
                    _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
                }
                else
                {
                    // The item is re-read after removal so the client sees its stored state. The
                    // confirmation message is then placed over whatever message the read produced.
                    _objReturn = _objDBStoreCtgSubCtgList.GetStoreItemDetail(_objInputDetail);
                    _objReturn.ErrorMessage = "Item Removed From Top Pic Successfully.";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }
    }
}
