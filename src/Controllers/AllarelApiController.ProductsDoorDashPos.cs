/*
 * Exposes HTTP POST actions used by the merchant app, the website, the customer app, a local POS
 * service and DoorDash delivery events, each delegating to a business-layer class created fresh
 * for that request. Most actions first check required string fields, counting null and empty as
 * missing, and on a missing field return a reply object with a status and message instead of
 * calling the business layer. Otherwise the business layer's reply object is returned, often
 * unchanged. No state is shared between actions or kept between calls. Where an action has a try
 * block, an exception becomes a "Failed" or "Error" reply, in most cases after logging through
 * CommonMethods.ErrorLogEntryPanel.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Allarel.BL.WebSiteApi;
using Allarel.BL.Doordash;
using Allarel.BL.PosServiceDetails;
using Allarel.BL.AppWebApi;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        /// <summary>
        /// Switches a store item's active state through
        /// MerchantAppProductDetails.ActiveDeativeStoreItem and maps its integer result to a reply.
        /// 3 means the item already had the requested state and 2 means the update failed. Any
        /// other value is treated as success, and the item detail is then reloaded so the caller
        /// receives the updated record.
        /// </summary>
        [HttpPost]
        public ReturnMrchStoreProductDetails ActiveDeativeItems(MrchStoreProductDetails _objInputDetail)
        {
            ReturnMrchStoreProductDetails _objreturn = new ReturnMrchStoreProductDetails();
            MerchantAppProductDetails _objBLResult = new MerchantAppProductDetails();

            int input = 0;
            try
            {
                // This result code picks the branch below; codes other than 2 and 3, such as 0 or
                // 1, all take the success path.
                input = _objBLResult.ActiveDeativeStoreItem(_objInputDetail);
                if (input == 3)
                {
                    _objreturn.Status = "Failed";
                    _objreturn.ErrorMessage = "Item already Updated";

                    // The already-updated reply gets an empty list and counts of "0", so clients
                    // reading _objProductDetails or the counts do not find null there.
                    _objreturn._objProductDetails = new List<MrchStoreProductDetails>();

                    _objreturn.TotalCount = "0";
                    _objreturn.SubTotalCount = "0";
                }
                else if (input == 2)
                {
                    _objreturn.Status = "Error";
                    _objreturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
                }
                else
                {
                    // The reply object is replaced by the fetched detail, so Status and the other
                    // fields come from GetStoreItemDetail; only ErrorMessage is then overwritten
                    // with the success text.
                    _objreturn = _objBLResult.GetStoreItemDetail(_objInputDetail);
                    _objreturn.ErrorMessage = "Item Status Updated Successfully.";
                }
                return _objreturn;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objreturn.Status = "Error";
                _objreturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }


            // Reached only after the catch, because the try block returns directly.
            return _objreturn;
        }

        /// <summary>
        /// Saves sale time windows for one category of a store. StoreID, catid and a non-empty
        /// _objSaleTimeList are required. If one is missing, the reply has Status "Success" and the
        /// message "Please Pass Required Parameters.", so callers tell a rejected request apart by
        /// ErrorMessage, not by Status.
        /// </summary>
        [HttpPost]
        public InputSaleTimeSetting SetCategorySalleTime(InputSaleTimeSetting _objInputDetals)
        {
            InputSaleTimeSetting _objreturn = new InputSaleTimeSetting();
            MrchCategorySaleTIme _objBLResult = new MrchCategorySaleTIme();

            int input = 0;
            try
            {
                if (_objInputDetals.StoreID == string.Empty || _objInputDetals.StoreID == null || _objInputDetals.catid == string.Empty || _objInputDetals.catid == null || _objInputDetals._objSaleTimeList == null)
                {
                    _objreturn.Status = "Success";
                    _objreturn.ErrorMessage = "Please Pass Required Parameters.";
                    return _objreturn;
                }
                // Checked separately after the null test above, so an empty list (Count 0) is
                // rejected the same way as a null one.
                if (_objInputDetals._objSaleTimeList.Count < 1)
                {
                    _objreturn.Status = "Success";
                    _objreturn.ErrorMessage = "Please Pass Required Parameters.";
                    return _objreturn;
                }


                // MrchCategorySaleTIme.SaveSaleTime builds the whole reply, including status and
                // message, and it is returned unchanged.
                _objreturn = _objBLResult.SaveSaleTime(_objInputDetals);

                return _objreturn;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objreturn.Status = "Error";
                _objreturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }


            return _objreturn;
        }


        /// <summary>
        /// Reads the sale time windows for a store category. StoreID and catid must both be
        /// non-null and non-empty; if one is missing, the reply matches the one
        /// SetCategorySalleTime gives.
        /// </summary>
        [HttpPost]
        public InputSaleTimeSetting GetCategorySaleTIme(InputSaleTimeSetting _objInputDetals)
        {
            InputSaleTimeSetting _objreturn = new InputSaleTimeSetting();
            MrchCategorySaleTIme _objBLResult = new MrchCategorySaleTIme();

            int input = 0;
            try
            {
                if (_objInputDetals.StoreID == string.Empty || _objInputDetals.StoreID == null || _objInputDetals.catid == string.Empty || _objInputDetals.catid == null)
                {
                    _objreturn.Status = "Success";
                    _objreturn.ErrorMessage = "Please Pass Required Parameters.";
                    return _objreturn;
                }


                _objreturn = _objBLResult.GetCategorySaleTIme(_objInputDetals);
                return _objreturn;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreProductDetailsCatWise", "GetStoreProductDetailsCatWise", ex.Message, "0", "", "Mrch App");
                _objreturn.Status = "Error";
                _objreturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }


            return _objreturn;
        }

        /// <summary>
        /// Returns the website product list for a store through
        /// Bl_AllarelWebSiteApi.AppGetProductList, and StoreID is the only field checked. There is
        /// no try block, so an exception from the business-layer call leaves the action and the Web
        /// API pipeline builds the error response.
        /// </summary>
        [HttpPost]
        public ReturnProductListWebsite GetProductDetailsWebSite(AllarelWebSiteGetProdDetails _objInput)
        {
            ReturnProductListWebsite _objResult = new ReturnProductListWebsite();
            Bl_AllarelWebSiteApi _BlAllarelWebSiteApi = new Bl_AllarelWebSiteApi();
            if(_objInput.StoreID == String.Empty || _objInput.StoreID == null)
            {
                _objResult.status = "Success";
                _objResult.errorMessage = "Please Pass All Required Parameter";
                return _objResult;
            }
          _objResult= _BlAllarelWebSiteApi.AppGetProductList(_objInput);
            return _objResult;

        }
        /// <summary>
        /// Returns website products for a category. A CategoryID of "0" counts as missing, like
        /// null or empty. When IsFileltring equals "1" the request goes to
        /// SearchItemCatBrandDetils; any other value, null included, returns the unfiltered
        /// category and brand list.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetProductcatBrandWiseWebSite(Category _objInput)
        {
            ReturnCategory _objResult = new ReturnCategory();
            Bl_AllarelWebSiteApi _BlAllarelWebSiteApi = new Bl_AllarelWebSiteApi();
            
            if(_objInput.StoreID == String.Empty || _objInput.StoreID == null || _objInput.CategoryID == null || _objInput.CategoryID == String.Empty || _objInput.CategoryID == "0")
            {
                _objResult.status = "Failed";
                _objResult.errorMessage = "Please Pass All Required Parameter";
            }
            else
            {
                if (_objInput.IsFileltring == "1")
                {
                    _objResult = _BlAllarelWebSiteApi.SearchItemCatBrandDetils(_objInput);
                }
                else
                {
                    _objResult = _BlAllarelWebSiteApi.AppGetProductListcatWiseBrandwise(_objInput);
                }
                
            }
            
            return _objResult;

        }
        /// <summary>
        /// Passes the request straight to BL_DoorDashDetails.GetDoorDashEstimatetion and returns
        /// its reply; no field is checked and exceptions are not caught here.
        /// </summary>
        [HttpPost]
        public ResDeliveryCreatetionDoorDash GetDoorDashEstimatetion(ReqDeliveryCreatetionDoorDash _objInput)
        {
            ResDeliveryCreatetionDoorDash _objreturn = new ResDeliveryCreatetionDoorDash();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();

            _objreturn = _objBLResult.GetDoorDashEstimatetion(_objInput);


            return _objreturn;
        }



        /// <summary>
        /// Creates a DoorDash delivery through BL_DoorDashDetails.CreateDorrDashDelivery, which
        /// takes an order number string, and returns the business-layer response as is, with no try
        /// block.
        /// </summary>
        [HttpPost]
        public ResponseDoordashCreateDelivery CreateDorrDashDelivery(ReqDeliveryCreatetionDoorDash _objInput)
        {
            ResponseDoordashCreateDelivery _objreturn = new ResponseDoordashCreateDelivery();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();

            _objreturn = _objBLResult.CreateDorrDashDelivery("1999912020050118");


            return _objreturn;
        }

        /// <summary>
        /// Looks up a DoorDash delivery's status. Only obj.orderno is passed to GetStatus; no other
        /// request field is used here.
        /// </summary>
        [HttpPost]
        public ResponseDoorDashDeliveryStatus GetDoordDashDeliveryStatus(RequestDoorDashDeliveryStatus obj)
        {
            ResponseDoorDashDeliveryStatus _objreturn = new ResponseDoorDashDeliveryStatus();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            _objreturn = _objBLResult.GetStatus(obj.orderno);


            return _objreturn;
        }


        /// <summary>
        /// Cancels a delivery by passing the whole request object to CancelDelivery and returning
        /// its response unchanged.
        /// </summary>
        [HttpPost]
        public ResponseDoorDashDeliveryCancel DoordDashDeliveryCancel(RequestDoorDashDeliveryCancel obj)
        {
            ResponseDoorDashDeliveryCancel _objreturn = new ResponseDoorDashDeliveryCancel();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            _objreturn = _objBLResult.CancelDelivery(obj );


            return _objreturn;
        }


        /// <summary>
        /// Passes the order-process details to OrderAssignedToDasher and returns its confirmation
        /// unchanged; nothing is validated or caught here.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation OrderAssignedToDasher(DoordashOrderProcessDetails _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            _objreturn = _objBLResult.OrderAssignedToDasher(_objInput);


            return _objreturn;
        }


        /// <summary>
        /// Same pass-through shape as OrderAssignedToDasher, calling DasherDriveOrderPicked
        /// instead.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation DasherDriveOrderPicked(DoordashOrderProcessDetails _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            _objreturn = _objBLResult.DasherDriveOrderPicked(_objInput);


            return _objreturn;
        }



        /// <summary>
        /// Passes the delivered event to the business layer, then sends the delivered-order email
        /// through DelivaryBoy.SendDeliveredOrderEmail. The email step runs after the update and
        /// does not look at its result. Nothing is caught, so an exception in the update stops the
        /// email, and an exception in the email is thrown after the update has already run.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation DaherDriverOrderDelivered(DoordashOrderProcessDetails _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            _objreturn = _objBLResult.DaherDriverOrderDelivered(_objInput);

            DelivaryBoyclass _objInput1 = new DelivaryBoyclass();
            DelivaryBoy _objBL_DeliveryBoyLogin = new DelivaryBoy();
            // The email helper takes a DelivaryBoyclass, so the order number and store ID are
            // copied into it as strings.
            _objInput1.OrderNo = Convert.ToString(_objInput.orderNo);
            _objInput1.StoreID = Convert.ToString(_objInput.storeID);
            _objBL_DeliveryBoyLogin.SendDeliveredOrderEmail(_objInput1, "Order Complete From From DoorDash");


            return _objreturn;
        }

        /// <summary>
        /// Sends a birthday-offer push to one device token. DeviceType must equal "ANDROID"
        /// exactly, case included, to use SendNotification; any other value, including null or
        /// "android", goes to IosSendNotificationDelivaryBoy.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation CustBirthdayOfferNotification(BDOfferNotificationToCust _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            MsgDetail _blMsgDetails = new MsgDetail();

            if(_objInput.DeviceType == "ANDROID")
            {
                _blMsgDetails.Title = _objInput.Title;
                _blMsgDetails.Message = _objInput.Message;
                _blMsgDetails.TokenID = _objInput.TokenID;
                // OrderNo and CustomerId are fixed at "0", and the push is identified by its Type
                // "BIRTHDAY_OFFER".
                _blMsgDetails.OrderNo = "0";
                _blMsgDetails.CustomerId = "0";
                _blMsgDetails.Type = "BIRTHDAY_OFFER";
                string _objres = CommonMethods.SendNotification(_blMsgDetails);
            }
            else
            {
                _blMsgDetails.Title = _objInput.Message;
                _blMsgDetails.Message = _objInput.Message;
                _blMsgDetails.TokenID = _objInput.TokenID;
                _blMsgDetails.OrderNo = "0";
                _blMsgDetails.CustomerId = "0";
                _blMsgDetails.Type = "BIRTHDAY_OFFER";
                CommonMethods.IosSendNotificationDelivaryBoy(_blMsgDetails);
            }


            // The reply is "Success" with "ok" whatever the send returned. An exception in either
            // send call escapes the action, since nothing is caught.
            _objreturn.status = "Success";
            _objreturn.errorMessage = "ok";
            return _objreturn;


        }

        /// <summary>
        /// Same flow as CustBirthdayOfferNotification with Type "ORDER DETAILS", except that the
        /// non-Android path sends through IosSendNotificationMerchantApp.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation PendingOrderNotification(BDOfferNotificationToCust _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            MsgDetail _blMsgDetails = new MsgDetail();

            if (_objInput.DeviceType == "ANDROID")
            {
                _blMsgDetails.Title = _objInput.Title;
                _blMsgDetails.Message = _objInput.Message;
                _blMsgDetails.TokenID = _objInput.TokenID;
                _blMsgDetails.OrderNo = "0";
                _blMsgDetails.CustomerId = "0";
                _blMsgDetails.Type = "ORDER DETAILS";
                string _objres = CommonMethods.SendNotification(_blMsgDetails);
            }
            else
            {
                _blMsgDetails.Title = _objInput.Message;
                _blMsgDetails.Message = _objInput.Message;
                _blMsgDetails.TokenID = _objInput.TokenID;
                _blMsgDetails.OrderNo = "0";
                _blMsgDetails.CustomerId = "0";
                _blMsgDetails.Type = "ORDER DETAILS";
                _blMsgDetails.Type = "ORDER DETAILS";
                CommonMethods.IosSendNotificationMerchantApp(_blMsgDetails);
            }


            _objreturn.status = "Success";
            _objreturn.errorMessage = "ok";
            return _objreturn;


        }



        /// <summary>
        /// Sends only the delivered-order email for an order, with the same subject text as
        /// DaherDriverOrderDelivered, and calls no DoorDash business-layer method.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation SendOrderInvoiceToCustomer(DoordashOrderProcessDetails _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            BL_DoorDashDetails _objBLResult = new BL_DoorDashDetails();
            DelivaryBoyclass _objInput1 = new DelivaryBoyclass();
            DelivaryBoy _objBL_DeliveryBoyLogin = new DelivaryBoy();
            _objInput1.OrderNo = Convert.ToString(_objInput.orderNo);
            _objInput1.StoreID = Convert.ToString(_objInput.storeID);
            _objBL_DeliveryBoyLogin.SendDeliveredOrderEmail(_objInput1, "Order Complete From From DoorDash");


            return _objreturn;
        }

        /// <summary>
        /// Emails the store about a DoorDash cancellation, then pushes a notification for the same
        /// order and store. The notification is not attempted if the email call throws.
        /// </summary>
        [HttpPost]
        public WindowsServiceConfirmation SendOrderCancellationEmailToStore(DoordashOrderProcessDetails _objInput)
        {
            WindowsServiceConfirmation _objreturn = new WindowsServiceConfirmation();
            DbCustomerCard _objdb = new DbCustomerCard();

            _objdb.SendMail_CancelledOrderToStore(_objInput.orderNo, _objInput.storeID, "Order Cancelled From DoorDash");
            _objdb.SendNotification_CancelledOrderToStore(_objInput.orderNo, _objInput.storeID);

            return _objreturn;
        }


        /// <summary>
        /// Returns the category list for a local POS install identified by POSID; a missing POSID
        /// gives a "Failed" reply without calling BL_SendData_ToPos.
        /// </summary>
        [HttpPost]
        public POSLocalResponse<POSLOCAL_CategoryList> POSLocalGetCategoryList(PosLocalInput _objInput)
        {
            BL_SendData_ToPos _objBL = new BL_SendData_ToPos();
            POSLocalResponse<POSLOCAL_CategoryList> _objReturn = new POSLocalResponse<POSLOCAL_CategoryList>();
            try
            {
                if (_objInput.POSID != string.Empty && _objInput.POSID != null)
                {
                    _objReturn = _objBL.GetCategories(_objInput);
                }
                else
                {
                    // The rejection reply carries an empty list, so the POS side gets a list
                    // rather than null on this path.
                    _objReturn._objReturn = new List<POSLOCAL_CategoryList>();
                    _objReturn.errorMessage = "Please Pass All Required Parameter.";
                    _objReturn.status = "Failed";
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("POSLocalGetCategoryList", "POSLocalGetCategoryList", ex.Message, "0", "", "AllaRelApi");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }

        /// <summary>
        /// Applies stock and price changes sent by a POS. POSID and a non-empty _objItemList are
        /// required. A null _objItemList throws when Count is read, so the request ends in the
        /// catch with status "Error" instead of "Failed".
        /// </summary>
        [HttpPost]
        public POSLocalResponse<POSLOCAL_CategoryList> UpdateStockPriceFromPOS(POSLOCAL_Update_Data_Input _objInput)
        {
            BL_SendData_ToPos _objBL = new BL_SendData_ToPos();
            POSLocalResponse<POSLOCAL_CategoryList> _objReturn = new POSLocalResponse<POSLOCAL_CategoryList>();
            try
            {
                if (_objInput.POSID == string.Empty || _objInput.POSID == null)
                {
                    _objReturn._objReturn = new List<POSLOCAL_CategoryList>();
                    _objReturn.errorMessage = "Please Pass All Required Parameter.";
                    _objReturn.status = "Failed";
                }
                else if (_objInput._objItemList.Count <= 0)
                {
                    _objReturn._objReturn = new List<POSLOCAL_CategoryList>();
                    _objReturn.errorMessage = "Please Pass All Required Parameter.";
                    _objReturn.status = "Failed";
                }
                else
                {
                    _objReturn = _objBL.UpdateStockPriceFromPOS(_objInput);
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("POSLocalGetCategoryList", "POSLocalGetCategoryList", ex.Message, "0", "", "AllaRelApi");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }

        /// <summary>
        /// Marks receipts as printed for a POS. Only POSID is checked before the business-layer
        /// call, which builds the whole reply.
        /// </summary>
        [HttpPost]
        public ResponseRequestIsReceiptPrinted UpdateIsReceiptPrintedFromPOS(RequestIsReceiptPrinted _objInput)
        {
            BL_SendData_ToPos _objBL = new BL_SendData_ToPos();
            ResponseRequestIsReceiptPrinted _objReturn = new ResponseRequestIsReceiptPrinted();
            try
            {
                if (_objInput.POSID == string.Empty || _objInput.POSID == null)
                {
                    _objReturn._objReturn = new List<RequestIsReceiptPrinted>();
                    _objReturn.errorMessage = "Please Pass All Required Parameter.";
                    _objReturn.status = "Failed";
                }
                
                else
                {
                    _objReturn = _objBL.UpdateIsReceiptPrintedFromPOS(_objInput);
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateIsReceiptPrintedFromPOS", "UpdateIsReceiptPrintedFromPOS", ex.Message, "0", "", "AllaRelApi");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return _objReturn;
        }


        /// <summary>
        /// Returns one order's details for the POS service, and OrderNumber is required. On an
        /// exception, the log entry includes _objInput.AppKey.
        /// </summary>
        [HttpPost]
        public ReturnOrderHostoryMaster PoSGetAllaRelOrderDetails(OrderHostoryMaster _objInput)
        {
            ReturnOrderHostoryMaster _objreturn = new ReturnOrderHostoryMaster();
            BL_SendData_ToPos objBl = new BL_SendData_ToPos();
            try
            {
                if(_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    _objreturn.status = "Failed";
                    _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objreturn;
                }
                _objreturn = objBl.PoSGetAllaRelOrderDetails(_objInput);
                return _objreturn;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("PoSGetAllaRelOrderDetails ", "PoSGetAllaRelOrderDetails()", ex.Message, "0", _objInput.AppKey, "POs Local Service");
                _objreturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objreturn.status = "Failed";
                return _objreturn;
            }
        }


        /// <summary>
        /// Returns the order list for a POSID, with each order wrapped in the POSLocalResponse
        /// container.
        /// </summary>
        [HttpPost]
        public POSLocalResponse<ReturnOrderHostoryMaster> PosGetBoozeOrderList(PosLocalInput _objInput)
        {
            POSLocalResponse<ReturnOrderHostoryMaster> _objreturn = new POSLocalResponse<ReturnOrderHostoryMaster>();
            BL_SendData_ToPos objBl = new BL_SendData_ToPos();
            try
            {
                if (_objInput.POSID == string.Empty || _objInput.POSID == null)
                {
                    _objreturn.status = "Failed";
                    _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objreturn;
                }
                _objreturn = objBl.PosGetBoozeOrderList(_objInput);
                return _objreturn;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("PoSGetAllaRelOrderDetails ", "PoSGetAllaRelOrderDetails()", ex.Message, "0", "", "POs Local Service");
                _objreturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objreturn.status = "Failed";
                return _objreturn;
            }

        }


        /// <summary>
        /// Creates an item from POS data. POSID, category, itemCode, itemName, salePrice and
        /// stockQty must each be non-null and non-empty, then itemCode, price and quantity are
        /// checked further. Every rejection uses the same status and message, so the caller cannot
        /// tell which rule failed.
        /// </summary>
        [HttpPost]
        public UploaInvDataIputistPosLocalReturn SaveItemInAllaRel(UploaInvDataIputistPosLocal _objInput)
        {
            UploaInvDataIputistPosLocalReturn _objreturn = new UploaInvDataIputistPosLocalReturn();
            BL_SendData_ToPos objBl = new BL_SendData_ToPos();

            try
            {

                if (_objInput.POSID == string.Empty || _objInput.POSID == null || _objInput.category == string.Empty || _objInput.category == null
                    || _objInput.itemCode == string.Empty || _objInput.itemCode == null || _objInput.itemName == string.Empty || _objInput.itemName == null ||
                    _objInput.salePrice == string.Empty || _objInput.salePrice == null || _objInput.stockQty == string.Empty || _objInput.stockQty == null)
                {
                    _objreturn.status = "Failed";
                    _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objreturn;

                }
                else
                {
                    // Counts ASCII letters in itemCode, and a single letter is enough for
                    // rejection. Digits, spaces and punctuation are not counted, so "12-34567"
                    // passes this step while "12A4567" fails.
                    var match = Regex.Matches( _objInput.itemCode, "[a-zA-Z]");
                    int totalCount = match.Count;
          


                    if (totalCount > 0)
                    {
                        _objreturn.status = "Failed";
                        _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    }
                    else
                    {
                        // Codes shorter than seven characters are rejected, so "123456" fails and
                        // "1234567" passes; only a lower length limit applies here.
                        if (_objInput.itemCode.Length < 7)
                        {
                            _objreturn.status = "Failed";
                            _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                        }
                        else
                        {
                            // The price must parse to a number above 0 and the stock to a whole
                            // number above 0, so salePrice "0" or stockQty "-1" is rejected.
                            // Parsing uses the server's current culture. Text that does not parse,
                            // such as "abc" or a stockQty of "2.5", makes Convert throw, and the
                            // catch returns "Failed".
                            if (Convert.ToDouble(_objInput.salePrice) <= 0 || Convert.ToInt32(_objInput.stockQty) <= 0)
                            {
                                _objreturn.status = "Failed";
                                _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                            }
                            else
                            {
                                _objreturn = objBl.SaveItemInAllaRel(_objInput);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveItemInAllaRel ", "SaveItemInAllaRel()", ex.Message, "0", "", "POs Local Service");
                _objreturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objreturn.status = "Failed";
            }
            return _objreturn;
        }

        /// <summary>
        /// Saves a write-to-us message through BL_GetAppOffersList.SaveWriteUse. CustomerID,
        /// Subject and Content must all be non-null and non-empty.
        /// </summary>
        [HttpPost]
        public WrtieTouseDetaails WriteUsDetails(WrtieTouseDetaails _objInput)
        {
            WrtieTouseDetaails _objreturn = new WrtieTouseDetaails();
            BL_GetAppOffersList objBL_PurchaseLimit = new BL_GetAppOffersList();
            try
            {
                if(_objInput.CustomerID == null || _objInput.CustomerID == string.Empty || _objInput.Subject == string.Empty || _objInput.Subject == null || _objInput.Content == string.Empty || _objInput.Content == null)
                {
                    _objreturn.status = "Failed";
                    _objreturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objreturn;

                }
                _objreturn = objBL_PurchaseLimit.SaveWriteUse(_objInput);
                return _objreturn;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("WriteUsDetails ", "WriteUsDetails", ex.Message, "0", "", "App Side");
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "OK";
                return _objreturn;
            }
        }


        /// <summary>
        /// Checks an item, given by Upc_Code, for one customer at one store through
        /// BL_PurchaseLimitation. StoreID, CustomerID and Upc_Code must all be non-null and
        /// non-empty before the call is made.
        /// </summary>
        [HttpPost]
        public LimitationInput CheckItemSaleLimitation(LimitationInput _objInput)
        {
            LimitationInput _objreturn = new LimitationInput();
            BL_PurchaseLimitation objBL_PurchaseLimit = new BL_PurchaseLimitation();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null || _objInput.CustomerID == string.Empty || _objInput.CustomerID == null || _objInput.Upc_Code == string.Empty || _objInput.Upc_Code == null)
                {
                    _objreturn.errorMessage = "Please Pass Required Parameter.";
                    _objreturn.status = "Failed";
                }
                else
                {
                    _objreturn = objBL_PurchaseLimit.CheckItemSaleLimitation(_objInput);
                }
            }
            catch (Exception ex)
            {
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Something went wrong.";
                CommonMethods.ErrorLogEntryPanel("CheckItemSaleLimitation ", "CheckItemSaleLimitation", ex.Message, "0", "", "App Side");
            }
            return _objreturn;
        }


        /// <summary>
        /// Bulk form of the sale check. Only StoreID and CustomerID are validated here, and the
        /// rest of the request goes to CheckItemSaleTimeInBulck as is. This type's fields are
        /// Status and ErrorMessage, not status and errorMessage.
        /// </summary>
        [HttpPost]
        public PurchaseValidateInBulck CheckItemSaleTimeInBulck(PurchaseValidateInBulck _objInput)
        {
            PurchaseValidateInBulck _objreturn = new PurchaseValidateInBulck();
            BL_PurchaseLimitation objBL_PurchaseLimit = new BL_PurchaseLimitation();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null || _objInput.CustomerID == string.Empty || _objInput.CustomerID == null)
                {
                    _objreturn.ErrorMessage = "Please Pass Required Parameter.";
                    _objreturn.Status = "Failed";
                }
                else
                {
                    _objreturn = objBL_PurchaseLimit.CheckItemSaleTimeInBulck(_objInput);
                }
            }
            catch (Exception ex)
            {
                _objreturn.Status = "Failed";
                _objreturn.ErrorMessage = "Something went wrong.";
                CommonMethods.ErrorLogEntryPanel("CheckItemSaleTimeInBulck ", "CheckItemSaleTimeInBulck", ex.Message, "0", "", "App Side");
            }
            return _objreturn;
        }

        /// <summary>
        /// Returns recipe details for the customer app from BL_Recipe_Details. On an exception the
        /// catch sets Status "Failed" and writes no log entry.
        /// </summary>
        [HttpPost]
        public Recipe_Response Get_RecipeDetails_For_CustomerApp(Recipe_Details_Model_App _objInput)
        {
            Recipe_Response _objreturn = new Recipe_Response();
            BL_Recipe_Details objBL = new BL_Recipe_Details();
            try
            {
                if(_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    
                }
                _objreturn = objBL.Get_RecipeDetails_For_CustomerApp(_objInput);
                return _objreturn;
            }
            catch (Exception ex)
            {
                _objreturn.Status = "Failed";
                _objreturn.ErrorMessage = "ok";
                return _objreturn;
            }
        }

       
        /// <summary>
        /// Returns recipe records for a store. A StoreID that is null, empty or "0" is rejected.
        /// AppKey and AuthKey are compared with the empty string only, so a null key passes this
        /// check.
        /// </summary>
        [HttpPost]
        public Recipe_Response Get_RecipeRecord_For_CustomerApp(Recipe_Details_Model_App _objInput)
        {
            Recipe_Response _objreturn = new Recipe_Response();
            BL_Recipe_Details objBL = new BL_Recipe_Details();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty || _objInput.StoreID == null || _objInput.StoreID == string.Empty || _objInput.StoreID == "0")
                {
                    _objreturn.ErrorMessage = "Please Pass All Required Parameters.";
                    _objreturn.Status = "Failed";
                    return _objreturn;
                }
                _objreturn = objBL.Get_RecipeRecord_For_CustomerApp(_objInput);
                
            }
            catch (Exception ex)
            {
                _objreturn.Status = "Failed";
                _objreturn.ErrorMessage = "ok";
                
            }

            return _objreturn;
        }
        /// <summary>
        /// Returns a store's opening and closing time details from BL_StoreTime_Information, and
        /// the business-layer reply is returned as is. An exception gives Status "Failed" with no
        /// log entry.
        /// </summary>
        [HttpPost]
        public StoreInfo_StoreOpen_Time GetStoreOpen_ClostTime_Details(StoreInfo_StoreOpen_Time _objInput)
        {
            StoreInfo_StoreOpen_Time _objreturn = new StoreInfo_StoreOpen_Time();
            BL_StoreTime_Information objBL = new BL_StoreTime_Information();
            try
            {
                if(_objInput.StoreID == string.Empty || _objInput.StoreID == null )
                {

                }
                _objreturn = objBL.GetStoreOpen_ClostTime_Details(_objInput);
            }
            catch (Exception ex)
            {
                _objreturn.Status = "Failed";
                _objreturn.ErrorMessage = "ok";
            }
            return _objreturn;

        }

    }
}
