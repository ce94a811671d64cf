/*
 * HTTP POST endpoints for stores, delivery charges, delivery boys, customer cards, app logs, stock
 * data, ratings and Mrch login, nearly all built the same way. Most first reject an empty AppKey
 * or AuthKey, create a model object, hand the request body to one of its methods and return that
 * method's response unchanged. An exception is logged through CommonMethods and turned into a
 * status and errorMessage pair. UploadDeliveryboyProImage and GetfilePath instead read uploaded
 * files straight from HttpContext and write allowed image types under
 * ~/Images/DeliveryBoyProfile/. MrchLogin and MrchlogOut also keep the in-memory _objMerchantList
 * of LoginMerchantDetails, touched only under _objMerchantLock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Http;
using Allarel.Models;
using System.Configuration;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        #region ListDetail

        /// <summary>
        /// Returns the result of Store.GetStoreDetailsMilesWise for the posted Store after the key
        /// check. On an exception the response is marked "Error" with a generic message and an
        /// empty list.
        /// </summary>
        [HttpPost]
        public Response<ReturnStoreDetails> GetStoreDetailsDevTeam(Store _objInput)
        {
            var Response = new Response<ReturnStoreDetails>();
            var ObjStore = new Store();
            try
            {
                // Only a key that is exactly string.Empty is rejected here, because a null AppKey
                // or AuthKey does not compare equal to string.Empty. The same comparison is used
                // by most endpoints below.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs.";
                    return Response;
                }
                // The local Response is replaced by the object that Store builds, so its status,
                // message and list come entirely from that call.
                Response = ObjStore.GetStoreDetailsMilesWise(_objInput);
                return Response;
            }
            catch (Exception ex)
            {
                // The log entry records the caller's AppKey, so reaching _objInput.AppKey here
                // assumes the request body was bound to a non-null object.
                CommonMethods.ErrorLogEntryPanel("GetStoreDetails ", "GetStoreDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                Response.status = "Error";
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                // The catch path sets _objReturn to a new empty list, so a client reading the list
                // after an error gets an empty collection.
                Response._objReturn = new List<ReturnStoreDetails>();
            }
           
            return Response;
        }

        /// <summary>
        /// Returns the delivery charge data from SaveOrder.GetDelivaryChargeDetails. Its early
        /// rejection, unlike the one in GetStoreDetailsDevTeam, also sets an empty _objReturn list.
        /// </summary>
        [HttpPost]
        public Response<DelivaryChargeDetail> GetDelivaryChargeDetails(DelivaryChargeDetail _objInput)
        {
            var Response = new Response<DelivaryChargeDetail>();
            var ObjReturn = new DelivaryChargeDetail();
            var ObjOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs.";
                    Response._objReturn = new List<DelivaryChargeDetail>();
                    return Response;
                }
                Response = ObjOrder.GetDelivaryChargeDetails(_objInput);
                return Response;

            }
            catch (Exception ex)
            {
                // On an exception _objReturn is left as the new Response created it, and only
                // status and errorMessage are set.
                CommonMethods.ErrorLogEntryPanel("GetDelivaryChargeDetails", "GetDelivaryChargeDetails()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                Response.status = "Error";
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return Response;
        }

        #endregion

        #region Delivery Boy

        /// <summary>
        /// Hands the message detail to DelivaryBoy.ChangeOrderStatusByDeliveryBoy with no key check
        /// at all and returns its ResponseConform.
        /// </summary>
        [HttpPost]
        public ResponseConform DeliveryBoyAcceptOrder(MsgDetail _objInput)
        {
            var Response = new ResponseConform();
            var ObjDelivaryBoy = new DelivaryBoy();

            var row2 = new Response<MsgDetail>();
            try
            {
                Response = ObjDelivaryBoy.ChangeOrderStatusByDeliveryBoy(_objInput);
                return Response;

            }
            catch (Exception ex)
            {
                // Unlike most endpoints, this one logs and then rethrows with a bare throw, which
                // keeps the original stack trace. The error therefore reaches the Web API pipeline
                // and is not turned into a status field.
                CommonMethods.ErrorLogEntryPanel("DeliveryBoySendNotification", "DeliveryBoySendNotification()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                throw;
            }
        }

        /// <summary>
        /// Saves each uploaded file under ~/Images/DeliveryBoyProfile/ with a generated name and,
        /// when DeliveryBoyId is not "0", records the name against that delivery boy. Files are
        /// read from the raw request, not from a bound parameter.
        /// </summary>
        [HttpPost]
        public returnUploadImagePath UploadDeliveryboyProImage()
        {
            // If the ServerUrl app setting is missing this is null, and C# string concatenation
            // treats null as empty, so ImagePath would then hold just the relative
            // "/Images/DeliveryBoyProfile/..." part.
            string ServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            // Request.Params also covers query string, form fields, cookies and server variables,
            // so DeliveryBoyId may arrive in any of them. The value is null when it is absent.
            string DeliveryBoyIdID = HttpContext.Current.Request.Params.Get("DeliveryBoyId");
            DelivaryBoy _Del = new DelivaryBoy();
            returnUploadImagePath _ret = new returnUploadImagePath();
            var httpRequest = HttpContext.Current.Request;
            string tempPath = "";
            string tempFileName = "";
            int delivaryBosUpDateResult = 0;
            // With several files, each pass overwrites _ret, so the returned status and ImagePath
            // describe the last file processed. A rejected file is skipped, but a later accepted
            // one still sets Success.
            if (httpRequest.Files.Count > 0)
            {
                foreach (string file in httpRequest.Files)
                {
                    var postedFile = httpRequest.Files[file];                   
                    string fileExtension = Path.GetExtension(postedFile.FileName);
                    // The extension check is done before anything is written to disk, and a
                    // rejected file is simply skipped with a Failed status.
                    if (!IsAllowedProfileImageExtension(fileExtension))
                    {
                        _ret.status = "Failed";
                        _ret.errorMessage = "Sorry, Only Image Files Are Allowed !!";
                        continue;
                    }
                    // The stored name is this timestamp, then a GUID in "N" format (32 hex digits,
                    // no hyphens), then the uploaded extension in its original case. For example,
                    // a file called "me.PNG" passes the lowercase check but is saved ending in
                    // ".PNG". The GUID makes names unique within the same second.
                    string sFileName = DateTime.Now.ToString("yyyyMMddmmss", CultureInfo.InvariantCulture);                    
                    tempFileName = sFileName + Guid.NewGuid().ToString("N") + fileExtension;
                    tempPath = HttpContext.Current.Server.MapPath("~/Images/DeliveryBoyProfile/" + tempFileName);
                    if (!File.Exists(tempPath))
                    {
                        postedFile.SaveAs(tempPath);
                        var saveFileName = Path.GetFileName(tempPath);
                    }

                    postedFile.SaveAs(tempPath);
                    // Any value other than "0", including null when the parameter is missing,
                    // takes this branch and triggers a database update with the new file name.
                    if (DeliveryBoyIdID != "0")
                    {
                        delivaryBosUpDateResult = _Del.UpdateDeliveryBoyProfileImage(DeliveryBoyIdID, tempFileName);
                        // Only a return value of exactly 1 from UpdateDeliveryBoyProfileImage
                        // counts as success. Any other value reports Failed, although the file has
                        // already been saved.
                        if (delivaryBosUpDateResult == 1)
                        {
                            _ret.ImagePath = ServerUrl + "/Images/DeliveryBoyProfile/" + tempFileName;
                            _ret.status = "Success";
                            _ret.errorMessage = "Image Uploaded Successfully";
                        }
                        else
                        {
                            _ret.status = "Failed";
                            _ret.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                        }
                    }

                    else if (DeliveryBoyIdID == "0")
                    {
                        _ret.ImagePath = ServerUrl + "/Images/DeliveryBoyProfile/" + tempFileName;
                        _ret.status = "Success";
                        _ret.errorMessage = "Image Uploaded Successfully";
                    }

                    else
                    {
                        _ret.status = "Failed";
                        _ret.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                    }
                }
            }
            else
            {
                // When no files were posted at all, this is the only status set.
                _ret.status = "Failed";
                _ret.errorMessage = "Sorry, No Image Found For Upload !!";
            }
            return _ret;
        }
        #endregion

        #region App Related

        /// <summary>
        /// Saves or updates a customer card through DbCustomerCard, depending on whether the input
        /// already carries a CardID.
        /// </summary>
        [HttpPost]
        public Response<CardType> SaveCustomerCardDetail(CardType _objInput)
        {
            var Response = new Response<CardType>();
            var ObjCustomerCard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parameters";
                    Response._objReturn = new List<CardType>();
                    return Response;
                }

                // A null or empty CardID means the card is new and goes to SaveCustomerCard. Any
                // other value is treated as an existing card and goes to UpdateCustomerCard.
                if (_objInput.CardID == string.Empty || _objInput.CardID == null)
                    Response = ObjCustomerCard.SaveCustomerCard(_objInput);
                else
                    Response = ObjCustomerCard.UpdateCustomerCard(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                // The catch writes only a log entry. The caller then receives the Response created
                // at the start, with no status or message set by this method.
                CommonMethods.ErrorLogEntryPanel("SaveCustomerCardDetail", "SaveCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                
            }
            return Response;
        }

        /// <summary>
        /// Stores an app log record through DbCustomerCard.SaveAppLogdetail, after the usual key
        /// check.
        /// </summary>
        [HttpPost]
        public Response<AppLogDetail> SaveAppLogDetail(AppLogDetail _objInput)
        {
            var Response = new Response<AppLogDetail>();
            var ObjCustomerCard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parameters";
                    Response._objReturn = new List<AppLogDetail>();
                    return Response;
                }
                Response = ObjCustomerCard.SaveAppLogdetail(_objInput);
                return Response;
            }
            catch (Exception ex)
            {
                // As with the card endpoints, an exception is only logged, and the returned
                // Response carries no status set here.
                CommonMethods.ErrorLogEntryPanel("SaveAppLogDetail", "SaveAppLogDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
            }
            return Response;

        }


        /// <summary>
        /// Removes a card through DbCustomerCard.RemoveCustomerCard. The card to remove is
        /// identified by whatever fields the posted CardType holds.
        /// </summary>
        [HttpPost]
        public Response<CardType> DeleteCustomerCardDetail(CardType _objInput)
        {
            var Response = new Response<CardType>();
            var ObjCustomerCard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs";
                    Response._objReturn = new List<CardType>();
                    return Response;
                }
                Response = ObjCustomerCard.RemoveCustomerCard(_objInput);
                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DeleteCustomerCardDetail", "DeleteCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                
            }
            return Response;
        }

        /// <summary>
        /// Reads the stored card details through DbCustomerCard.GetCustomerCard. The empty list on
        /// the rejection path gives the client a collection to read even when nothing was fetched.
        /// </summary>
        [HttpPost]
        public Response<CardType> GetCustomerCardDetail(CardType _objInput)
        {
            var Response = new Response<CardType>();
            var ObjCustomerCard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs";
                    Response._objReturn = new List<CardType>();
                    return Response;
                }
                Response = ObjCustomerCard.GetCustomerCard(_objInput);
                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetCustomerCardDetail", "GetCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
            }
            return Response;
        }
        #endregion

        #region  Delivary

        /// <summary>
        /// Checks delivery boy login through DelivaryBoy.AppDelivaryBoyLogIN and returns its
        /// response.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> DelivaryBoyLogIN(DelivaryBoyclass _objInput)
        {
            var Response = new Response<DelivaryBoyclass>();
            var ObjDelivaryBoy = new DelivaryBoy();

            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parameters.";
                    return Response;
                }
                Response = ObjDelivaryBoy.AppDelivaryBoyLogIN(_objInput);
                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "DelivaryBoyLogin()", ex.Message, "0", _objInput.AppKey, "service Side");
                // This group reports exceptions as "Failed" rather than "Error", so clients of
                // this controller must handle both values.
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }

        /// <summary>
        /// Requires a non-null, non-empty DeliveryBoyID instead of the AppKey and AuthKey, then
        /// loads the record through DelivaryBoy.GetDelivaryBoyDetails.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> GetDelivaryBoyDetails(DelivaryBoyclass _objInput)
        {
            var Response = new Response<DelivaryBoyclass>();
            var ObjDelivaryBoy = new DelivaryBoy();
            try
            {
                if (_objInput.DeliveryBoyID == string.Empty || _objInput.DeliveryBoyID == null)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass All Required Parameter.";
                    return Response;

                }

                Response = ObjDelivaryBoy.GetDelivaryBoyDetails(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApiController", "GetDelivaryBoyDetails()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Error";
            }
            return Response;
        }

        /// <summary>
        /// Saves only the first uploaded file and returns its saved file name, not a URL. An empty
        /// string is returned when no file was posted or when the extension is not allowed.
        /// </summary>
        [HttpPost]
        public string GetfilePath()
        {
            string path = string.Empty;
            {
                // AllKeys.Any() being true ensures that index 0 exists before Files[0] is read.
                if (HttpContext.Current.Request.Files.AllKeys.Any())
                {
                    var httpPostedFile = HttpContext.Current.Request.Files[0];
                    if (httpPostedFile != null)
                    {
                        var fileSavePath = string.Empty;
                        // Names here use a 16-character timestamp down to hundredths of a second,
                        // with no GUID. Two uploads in the same hundredth with the same extension
                        // would therefore map to the same path.
                        var savefileName = DateTime.Now.ToString("yyyyMMddHHmmssff", CultureInfo.InvariantCulture);

                        
                        var ext = Path.GetExtension(httpPostedFile.FileName);
                        if (!IsAllowedProfileImageExtension(ext))
                        {
                            return string.Empty;
                        }

                        savefileName = savefileName + ext;

                        path = savefileName;

                        // The path is built with Path.Combine on the mapped folder, and the same
                        // bare name is what the method returns.
                        fileSavePath = Path.Combine(HttpContext.Current.Server.MapPath("~/Images/DeliveryBoyProfile/"), savefileName); httpPostedFile.SaveAs(fileSavePath);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Compares the extension case-insensitively against five image types. Path.GetExtension
        /// keeps the leading dot, so "photo.JPG" gives ".JPG", lowercased to ".jpg" and accepted.
        /// "report.tar.gz" gives ".gz" and is rejected. A name without an extension gives an empty
        /// string, which IsNullOrEmpty rejects.
        /// </summary>
        private static bool IsAllowedProfileImageExtension(string extension)
        {
            var allowed = new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
            return !string.IsNullOrEmpty(extension) && allowed.Contains(extension.ToLowerInvariant());
        }

       /// <summary>
       /// Updates a delivery boy record through DelivaryBoy.Update after the key check.
       /// </summary>
       [HttpPost]
        public Response<DelivaryBoyclass> DelivaryBoyUpdate(DelivaryBoyclass _objInput)
        {
            var Response = new Response<DelivaryBoyclass>();
            var ObjDelivaryBoy = new DelivaryBoy();
            var ObjOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parameters.";
                    return Response;
                }
                Response = ObjDelivaryBoy.Update(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }

        /// <summary>
        /// Returns the DelivaryBoyclass itself rather than a Response wrapper, so status and
        /// errorMessage sit directly on the returned object.
        /// </summary>
        [HttpPost]
        public DelivaryBoyclass DelivaryBoyChangePassword(DelivaryBoyclass _objInput)
        {
            var ObjReturn = new DelivaryBoyclass();
            var ObjDelivaryBoy = new DelivaryBoy();
            var ObjOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    ObjReturn.status = "Failed";
                    ObjReturn.errorMessage = "Please Pass The Required Parameters.";
                    return ObjReturn;
                }
                // ObjReturn is replaced by the object that ChangePassword returns, so the outcome
                // reported to the client comes entirely from that call.
                ObjReturn = ObjDelivaryBoy.ChangePassword(_objInput);

                return ObjReturn;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                ObjReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                ObjReturn.status = "Failed";
            }
            return ObjReturn;
        }

        /// <summary>
        /// Builds the delivery boy dashboard through _GetDevlivaryBoaydashBoardDetails with no key
        /// check. Its log entry uses "0" in place of an AppKey.
        /// </summary>
        [HttpPost]
        public ReturnDeliveryBoyDashBoard GetDeliverryBoyDashBoard(ReturnDeliveryBoyDashBoard _objInput)
        {
            var _objDelvr = new DelivaryBoy();
            var dashBoard = new ReturnDeliveryBoyDashBoard();
            var row = new List<_StoreOrderDetails>();
            try
            {
                dashBoard = _objDelvr._GetDevlivaryBoaydashBoardDetails(_objInput);
                return dashBoard;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "GetDeliverryBoyDashBoard", ex.Message, "0", "0", "Mobile Side");
                // This type exposes a Status property spelled with a capital S, unlike status on
                // the Response types.
                dashBoard.Status = "Failed";
                dashBoard.errorMessage = "Opps Something went wrong, Please try again.";
            }
            return dashBoard;
        }

        /// <summary>
        /// Returns the delivery boy order history from _GetDevlivaryBoayOrderHostory. On an
        /// exception it sets Status to "Error" with the generic message.
        /// </summary>
        [HttpPost]
        public ReturnDeliveryBoyDashBoardOrerHistory GetDeliveryBoyOrderHistory(ReturnDeliveryBoyDashBoardOrerHistory _objInput)
        {
            var ObjOrderHistory = new DelivaryBoy();
            var Response = new ReturnDeliveryBoyDashBoardOrerHistory();
            try
            {
                Response = ObjOrderHistory._GetDevlivaryBoayOrderHostory(_objInput);
                return Response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "GetDeliveryBoyOrderHistory", ex.Message, "0", "0", "Mobile Side");
                Response.Status = "Error";
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return Response;
        }

        /// <summary>
        /// Records the final delivery of an order through AppFinalDeliveryOfOrder and returns that
        /// order's details object, which carries status and errorMessage itself.
        /// </summary>
        [HttpPost]
        public _StoreOrderDetails FinalDelivery(DelivaryBoyclass _objInput)
        {
            var Response = new _StoreOrderDetails();
            var ObjDelivaryBoy = new DelivaryBoy();
            var ObjOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parameters.";
                    return Response;
                }
                Response = ObjDelivaryBoy.AppFinalDeliveryOfOrder(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }


        #endregion



             #region Lat Long Delivery Boy
        /// <summary>
        /// Stores a delivery boy's latitude and longitude through updateDeliverylatlong after the
        /// key check.
        /// </summary>
        [HttpPost]
        public Response<DeliveryBoyLatLong> DeliveryBoyLatLongUpdate(DeliveryBoyLatLong _objInput)
        {
            var Response = new Response<DeliveryBoyLatLong>();
            var ObjDelivaryBoy = new DelivaryBoy();
            
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs.";
                    return Response;
                }
                Response = ObjDelivaryBoy.updateDeliverylatlong(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }

        /// <summary>
        /// Reads the stored latitude and longitude back through Getlatlong. It uses the same
        /// rejection and error handling as the update above.
        /// </summary>
        [HttpPost]
        public Response<DeliveryBoyLatLong> GetDeliveryBoyLatLong(DeliveryBoyLatLong _objInput)
        {
            var Response = new Response<DeliveryBoyLatLong>();
            var ObjDelivaryBoy = new DelivaryBoy();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs.";
                    return Response;
                }
                Response = ObjDelivaryBoy.Getlatlong(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }

        #endregion



        #region OrderSideMethod

        /// <summary>
        /// Loads the store settings through Store.GetStoreSettingDetail after the key check.
        /// </summary>
        [HttpPost]
        public Response<StoreSettingDetails> GetStoreSettingDetail(StoreSettingDetails _objInput)
        {
            var Response = new Response<StoreSettingDetails>();
            var ObjStore = new Store();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Please Pass The Required Parametrs.";
                    return Response;
                }
                Response = ObjStore.GetStoreSettingDetail(_objInput);

                return Response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }
        #endregion

        #region Up Data Files

        /// <summary>
        /// Appends the message followed at once by DateTime.Now in the server's default culture
        /// format to a file named LastUpdate_DateTime in the application base directory. Append
        /// mode creates the file if needed. No separator or newline is written, so successive
        /// entries run together.
        /// </summary>
        public void AppCheckTableAtInitialTime(string _reqmessage)
        {
            var writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "LastUpdate_DateTime", true);
            writer.Write(_reqmessage + DateTime.Now);
            writer.Flush();
            writer.Close();
        }


        /// <summary>
        /// Needs a non-null, non-empty POSID and then hands the request to
        /// UploaInvData.UpdateStockQtyZero. POSID is the only field checked.
        /// </summary>
        [HttpPost]
        public ReturnUploaInvDataIputist UpdateStockQtyZero(GetUpdateMinutes _objInput)
        {
            var Response = new ReturnUploaInvDataIputist();
            var ObjPos = new UploaInvData();
            try
            {
                if (_objInput.POSID != string.Empty && _objInput.POSID != null)
                {

                    Response = ObjPos.UpdateStockQtyZero(_objInput);
                }
                else
                {
                    Response.errorMessage = "Please Pass All Required Parameter.";
                    Response.status = "Failed";

                }
            }
            catch (Exception ex)
            {
                // No AppKey is available on this input, so the log entry passes an empty string in
                // its place.
                CommonMethods.ErrorLogEntryPanel("UpdateStockQtyZero", "UpdateStockQtyZero", ex.Message, "0", "", "Mrch App");
                Response.status = "Error";
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return Response;
        }

        /// <summary>
        /// Passes inventory data to UploaInvData.UploaData when POSID is present, otherwise returns
        /// Failed. Exceptions are logged and reported as "Failed".
        /// </summary>
        public ReturnUploaInvDataIputist UploaData(UploaInvDataInput _objInput)
        {
            var Response = new ReturnUploaInvDataIputist();
            try
            {
                var ObjPOs = new UploaInvData();
                if (_objInput.POSID != string.Empty && _objInput.POSID != null)
                {

                    Response = ObjPOs.UploaData(_objInput);

                }
                else
                {
                    Response.errorMessage = "Please Pass All Required Parameter.";
                    Response.status = "Failed";
                }
                return Response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "UploaData()", ex.Message, "0", "", "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.status = "Failed";
            }
            return Response;
        }
        #endregion
        #region Rating Details
        /// <summary>
        /// Hands the rating to DelivaryBoy.RatingDetails and ignores any result it returns. Success
        /// is therefore reported whenever that call does not throw.
        /// </summary>
        public RatingDetail RatingDetails(RatingDetail objInput)
        {
            var ObjOrder = new DelivaryBoy();
            var Response = new RatingDetail();

            try
            {
                ObjOrder.RatingDetails(objInput);
                Response.Status = "Success";
                Response.errorMessage = "Rating Gived Successfully. ";
                return Response;
            }
            catch (Exception ex)
            {
                // The StoreID of the rating is logged in the position that other endpoints use for
                // the AppKey.
                CommonMethods.ErrorLogEntryPanel("RatingData", "RatingData", ex.Message, "0", objInput.StoreID, "service Side");
                Response.errorMessage = "Oppsss Something Is Going Wrong.";
                Response.Status = "Failed";
            }
            return Response;
        }
        #endregion
        #region Delivery Boy Volet Amount

        /// <summary>
        /// Returns the wallet-style amount details from DelivaryBoy.GetDelevaryBoyVoletDetail.
        /// There is no input check, and exceptions are reported as "Error".
        /// </summary>
        [HttpPost]
        public ReturnDelivaryBoyVoletAmount GetDelevaryBoyVoletDetail(ReturnDelivaryBoyVoletAmount objInput)
        {
            var objOrder = new DelivaryBoy();
            var Response = new ReturnDelivaryBoyVoletAmount();

            try
            {
                Response = objOrder.GetDelevaryBoyVoletDetail(objInput);
                return Response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("RatingData", "RatingData", ex.Message, "0", "", "App Side");
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                Response.status = "Error";
            }
            return Response;
        }
        #endregion

        #region Merchant Mobile Related

        /// <summary>
        /// Logs a Mrch store in through MrchStoreDetail.MrchLogin and records the returned
        /// AuthToken, DeviceToken and StoreID in _objMerchantList.
        /// </summary>
        [HttpPost]
        public MrchProfileDetail MrchLogin(MrchStoreDetails _objInput)
        {
            var _objReturn = new MrchProfileDetail();
            var _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // This rejects the request only when both EmailID and Password are null or empty.
                // A request carrying just one of them goes on to MrchLogin.
                if ((_objInput.EmailID == string.Empty || _objInput.EmailID == null) && (_objInput.Password == string.Empty || _objInput.Password == null))
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "EmailID and Password are Required.";
                    return _objReturn;
                }


                var row = new LoginMerchantDetails();
                _objReturn = _objStore.MrchLogin(_objInput);

                row.AuthToken = _objReturn.AuthToken;
                row.DeviceToken = _objReturn.DeviceToken;
                row.StoreID = _objReturn.StoreID;

                // Under the lock, any existing entry for the same StoreID is removed before the
                // new one is added. A repeated login from one store therefore replaces its token
                // in the list instead of adding a second entry.
                lock (_objMerchantLock)
                {
                    var objremove = (from X in _objMerchantList where X.StoreID == _objReturn.StoreID select X).FirstOrDefault();
                    if (objremove != null)
                    {
                        _objMerchantList.Remove(objremove);
                    }
                    _objMerchantList.Add(row);
                }

                // An "Error" result from MrchLogin keeps its status, but its message is replaced
                // by the generic text, so the client does not see the lower-layer message.
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

                return _objReturn;
            }
            catch (Exception ex)
            {
                // This group logs through CommonMethods.ErrorLogEntry rather than
                // ErrorLogEntryPanel, and keeps its return value in _flg.
                _flg = CommonMethods.ErrorLogEntry("MrchLogin ", "MrchLogin", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;

            }
        }

        /// <summary>
        /// Logs a Mrch store out through MrchStoreDetail.MrchLogout and drops its entry from
        /// _objMerchantList. The entry must match both StoreID and AuthToken.
        /// </summary>
        [HttpPost]
        public MrchProfileDetail MrchlogOut(MrchStoreDetails _objInput)
        {
            var _objReturn = new MrchProfileDetail();
            var _objStore = new MrchStoreDetail();
            try
            {
                LoginMerchantDetails objremove;
                // The lookup and the later removal each take the lock briefly, and the MrchLogout
                // call runs between them without the lock held.
                lock (_objMerchantLock)
                    objremove = (from X in _objMerchantList where X.StoreID == _objInput.StoreID && X.AuthToken == _objInput.AuthToken select X).FirstOrDefault();

                _objReturn = _objStore.MrchLogout(_objInput);
                lock (_objMerchantLock)
                    _objMerchantList.Remove(objremove);


                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchLogin ", "MrchLogin", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Fetches the state list and the payment term list in one call sequence and returns both
        /// together.
        /// </summary>
        [HttpPost]
        public MrchStateMasterList MrchGetStateList(MrchRequestOrder _objInput)
        {
            var Response = new MrchStateMasterList();
            var ObjState = new List<MrchStateMaster>();
            var ObjTermlst = new List<MrchPaymentTermMaster>();
            var ObjProfMS = new MrchStoreDetail();
            try
            {
                ObjState = ObjProfMS.MrchGetStateList();
                ObjTermlst = ObjProfMS.MrchGetPaymentTermList();
                // Success depends only on the state list being non-null. The payment term list is
                // attached as returned, even when it is null.
                if (ObjState == null)
                {
                    Response.status = "Failed";
                    Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                else
                {
                    Response.status = "Success";
                    Response.errorMessage = "Get List Successfully";
                }
                Response.list = ObjState;
                Response.PaymentTermlist = ObjTermlst;
                if (Response.status == "Error")
                {
                    Response.status = "Error";
                    Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // The AppKey of the request is logged here, so a null request body would throw
                // inside this catch block.
                _flg = CommonMethods.ErrorLogEntry("MrchGetStateList ", "MrchGetStateList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                Response.status = "Error";
                Response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return Response;
        }

        #endregion
    }
}
