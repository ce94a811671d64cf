/*
 * Serves the merchant app's HTTP POST actions for categories, store profile and settings, delivery
 * staff, wallets, notification settings, password change, virtual items and orders. Each action
 * checks a few request fields, builds a fresh data-layer object (MrchCustOrderDetails,
 * MrchStoreDetail, MrchVirtualItems or DelivaryBoy) and returns that object's response model, or a
 * new one of the same type. Responses report their outcome in a status string: "Failed" for
 * missing parameters, "Error" for exceptions, otherwise whatever the data layer set. Exceptions
 * are caught in every action except the image upload, logged through CommonMethods.ErrorLogEntry
 * into the shared _flg field, and replaced by a generic message. The only other shared state used
 * is _objMerchantList, read under _objMerchantLock by the store-setting fetch.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Security;
using Newtonsoft.Json;
using System.Configuration;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        #region Merchant Order
        /// <summary>
        /// Fetches the category list for the request's StoreID. There is no parameter check first,
        /// so an empty StoreID goes straight to the data layer.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchCategoryMasterList MrchGetCategoryList(MrchRequestOrder _objInput)
        {
            MrchCategoryMasterList _objReturn = new MrchCategoryMasterList();
            List<MrchCategoryMaster> _objCategoryList = new List<MrchCategoryMaster>();
            MrchCustOrderDetails _objMrchCustOrderDetail = new MrchCustOrderDetails();

            try
            {
                _objCategoryList = _objMrchCustOrderDetail.MrchGetCategoryList(_objInput.StoreID);
                // The list is attached before the status is decided, so a "Failed" response still
                // carries the list that was returned, even when it is empty.
                _objReturn.list = _objCategoryList;
                // Only a non-empty list counts as success. For example, three categories give
                // status "Success" and message "Category List", while zero categories give
                // "Failed" with the generic message.
                if (_objCategoryList.Count > 0 && _objCategoryList != null)
                {
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "Category List";
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, together with the method name, "0", the caller's
                // AppKey and the source label "Mrch App". The stack trace is not logged. The log
                // call's result goes into the shared _flg field and is not read here.
                _flg = CommonMethods.ErrorLogEntry("MrchGetCategoryList ", "MrchGetCategoryList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        

        #endregion


        #region Merchant Profile And All

        /// <summary>
        /// Returns the store's details. The object built by the data layer replaces the empty
        /// response created at the top, so its fields and status reach the client unchanged.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreDetails MrchGetStoreDetail(MrchStoreDetails _objInput)
        {
            MrchStoreDetails _objReturn = new MrchStoreDetails();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                // This check rejects a key only when it equals the empty string; a null AppKey or
                // AuthKey passes through. AuthKey is only tested for presence here and is not
                // matched against anything.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetStoreDetail(_objInput);
                // An "Error" status from the data layer keeps its status, but its message is
                // swapped for the generic one. "Success" and "Failed" responses pass through with
                // the data layer's own message.
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                // Failures from this and most store actions below are logged with the source label
                // "AppSide".
                _flg = CommonMethods.ErrorLogEntry("MrchGetStoreDetail ", "MrchGetStoreDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Returns the store's settings. This is the only action here that also requires a live
        /// merchant session before calling the data layer.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreSetting MrchGetStoreSettingDetail(MrchStoreDetails _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                //Session Valid Or Not
                LoginMerchantDetails sessionvalid;
                // The shared merchant session list is searched while holding _objMerchantLock, so
                // the search does not run while other code holding the same lock is changing the
                // list. The match uses AuthToken, not the AuthKey tested above.
                lock (_objMerchantLock)
                    sessionvalid = _objMerchantList.Where(X => X.AuthToken == _objInput.AuthToken).FirstOrDefault();

                // When no session has the request's AuthToken, the action returns "Failed" with
                // the shared session-expired message and never calls the data layer.
                if (sessionvalid == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = Constant._sessionExpiredMessage;
                    return _objReturn;
                }
                // This point is reached only after both the key check and the session lookup have
                // passed.
                _objReturn = _objStoreDetail.MrchGetStoreSettingDetail(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetStoreSettingDetail ", "MrchGetStoreSettingDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Reads the store profile for the given store request and applies the same key check and
        /// "Error" message rewrite as the other store actions.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreProfileDetail MrchProfileDetail(MrchStoreDetails _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetStoreProfile(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchProfileDetail ", "MrchProfileDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Saves the user part of the profile. It takes a MrchUserProfileDetail but returns the
        /// same MrchStoreProfileDetail model as the profile read.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreProfileDetail MrchSaveUserProfileDetail(MrchUserProfileDetail _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchSaveStoreUserProfile(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                // Failures here are logged under the label MrchProfileDetail, not under this
                // method's own name, so log searches must use that label.
                _flg = CommonMethods.ErrorLogEntry("MrchProfileDetail ", "MrchProfileDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Saves the store part of the profile and returns the refreshed profile model built by the
        /// data layer.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreProfileDetail MrchSaveStoreProfileDetail(MrchStoreDetails _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchSaveStoreProfile(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSaveStoreProfileDetail ", "MrchSaveStoreProfileDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Lists delivery staff for a store. Unlike the key-based actions, this one checks StoreID
        /// and rejects it when it is either empty or null.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainReturnDeliveryBoyDetail MrchGetDeliveryBoyDetailsByStoreID(MrchDeliveryBoyDetail _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                // The empty-string test comes first. A null StoreID still reaches the null test,
                // because comparing null with string.Empty is false and does not throw.
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetDeliveryBoyDetailsByStoreID(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetDeliveryBoyDetailsByStoreID ", "MrchGetDeliveryBoyDetailsByStoreID", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Adds or updates a delivery staff record in one data-layer call. There is no parameter
        /// check and no "Error" message rewrite, so the data layer's status and message reach the
        /// client as they are.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainReturnDeliveryBoyDetail MrchAddDeliveryBoyByStoreID(MrchStoreDeliveryBoyDetails _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                _objReturn = _objStoreDetail.MrchSaveUpdateDeliveryBoyDetails(_objInput);
            }
            catch (Exception ex)
            {
                // Failures are logged under the MrchGetDeliveryBoyDetailsByStoreID label.
                _flg = CommonMethods.ErrorLogEntry("MrchGetDeliveryBoyDetailsByStoreID ", "MrchGetDeliveryBoyDetailsByStoreID", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Switches a delivery staff member's active or approved flags through the data layer. As
        /// with the add action, there is no input check, and the result is returned unchanged.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainReturnDeliveryBoyDetail MrchActiveDeactiveDeliveryBoy(MrchIsActiveIsApproveDeliveryBoy _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                _objReturn = _objStoreDetail.ActiveDeactiveDeliveryBoy(_objInput);
            }
            catch (Exception ex)
            {
                // This action uses the source label "MrchAppSide" in its log entries.
                _flg = CommonMethods.ErrorLogEntry("ActiveDeactiveDeliveryBoy ", "ActiveDeactiveDeliveryBoy", ex.Message, "0", _objInput.AppKey, "MrchAppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }


            return _objReturn;
        }

        /// <summary>
        /// Saves uploaded KYC images for a delivery staff member from the multipart request, not
        /// from a bound model. It optionally records the new file name against that staff member.
        /// No try/catch surrounds it, so an exception while saving or updating leaves the action
        /// unhandled.
        /// </summary>
        [System.Web.Http.HttpPost]
        public returnUploadImagePath UploadDeliveryboyKYCImage()
        {
            // HttpRequest.Params merges the query string, form fields, cookies and server
            // variables, so DeliveryBoyId may come from any of them. When it is absent, the value
            // is null.
            string deliveryboyid = HttpContext.Current.Request.Params.Get("DeliveryBoyId");
            DelivaryBoy _objdelivaryboy = new DelivaryBoy();
            returnUploadImagePath _objReturn = new returnUploadImagePath();
            var httpRequest = HttpContext.Current.Request;
            var filePath = "";
            var NewName = "";
            int flg = 0;

            // A request with no files gets "Failed" with a no-image message, and nothing is
            // written to disk.
            if (httpRequest.Files.Count > 0)
            {
                // The files are handled in turn and each pass overwrites the response. The client
                // therefore sees the outcome of the last file only, while earlier files stay
                // saved.
                foreach (string file in httpRequest.Files)
                {
                    var postedFile = httpRequest.Files[file];
                    var ext = Path.GetExtension(postedFile.FileName);
                    // When any file's extension is rejected, the method returns at once. Files
                    // saved in earlier passes are kept.
                    if (!IsAllowedProfileImageExtension(ext))
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = "Sorry, Only Image Files Are Allowed For Upload!";
                        return _objReturn;
                    }
                    // The stored name is a fixed-width invariant-culture timestamp (14 digits), an
                    // underscore, a 32-character hex GUID with no dashes, and the original
                    // extension. The GUID keeps two uploads in the same second from colliding.
                    var now = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    NewName = now + "_" + Guid.NewGuid().ToString("N") + ext;
                    // MapPath turns the app-relative folder into a physical path on the server.
                    // The URL returned to the client later uses the same folder, relative to the
                    // site root.
                    filePath = HttpContext.Current.Server.MapPath("~/Images/DeliveryBoyKYC/" + NewName);
                    if (!File.Exists(filePath))
                    {
                        postedFile.SaveAs(filePath);
                        var name = Path.GetFileName(filePath);
                    }
                    postedFile.SaveAs(filePath);
                    // A DeliveryBoyId of "0" means there is no record to update yet. In that case
                    // the file is saved and its path returned, and the caller must keep the path.
                    // Any other value, including null, goes to the record update.
                    if (deliveryboyid != "0")
                    {
                        // Only a return value of exactly 1 from the update counts as success. Any
                        // other value reports "Failed", even though the image file is already on
                        // disk.
                        flg = _objdelivaryboy.UpdateDeliveryBoyKYCImage(deliveryboyid, NewName);
                        if (flg == 1)
                        {
                            _objReturn.ImagePath = "/Images/DeliveryBoyKYC/" + NewName;
                            _objReturn.status = "Success";
                            _objReturn.errorMessage = "Profile Image Uploaded Successfully";
                        }
                        else
                        {
                            _objReturn.status = "Failed";
                            _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                        }
                    }
                    else if (deliveryboyid == "0")
                    {
                        _objReturn.ImagePath = "/Images/DeliveryBoyKYC/" + NewName;
                        _objReturn.status = "Success";
                        _objReturn.errorMessage = "Profile Image Uploaded Successfully";
                    }
                    else { _objReturn.status = "Failed"; _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!"; }
                }
            }
            else
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Sorry, No Image Found For Upload!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Returns the wallet list for a store's delivery staff, after the same empty-or-null
        /// StoreID check used by the other store-scoped actions.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletList(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetDeliveryBoyVoletList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetDeliveryBoyVoletList ", "MrchGetDeliveryBoyVoletList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Returns the unpaid wallet entries through the data layer's transaction-list query. This
        /// differs from the plain wallet list above.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletUnPaidList(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetDeliveryBoyVoletTransectionList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                // Failures are logged under the MrchGetDeliveryBoyVoletTransectionList label
                // rather than this action's name.
                _flg = CommonMethods.ErrorLogEntry("MrchGetDeliveryBoyVoletTransectionList ", "MrchGetDeliveryBoyVoletTransectionList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Returns the paid wallet entries through the data layer's transaction-history query.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchDeliveryboyVoletListsDetails MrchGetDeliveryBoyVoletPaidList(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetDeliveryBoyVoletTransectionhisList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetDeliveryBoyVoletPaidList ", "MrchGetDeliveryBoyVoletPaidList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        /// <summary>
        /// Records a wallet payout for a store and returns the list model the data layer produces.
        /// An "Error" status gets the generic message, as elsewhere.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchDeliveryboyVoletListsDetails MrchSavePaidVolet(MrchDeliveryBoyWalletDetail _objInput)
        {
            MrchDeliveryboyVoletListsDetails _objReturn = new MrchDeliveryboyVoletListsDetails();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchSavePaidVolet(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSavePaidVolet ", "MrchSavePaidVolet", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        #endregion

        #region Store Setting
        /// <summary>
        /// Saves store settings and then reads them back, so the client receives the stored
        /// settings rather than an echo of its input.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchStoreSetting MrchUpdateStoreSettingdetail(MrchStoreSettingDetail _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchSaveStoreSettingDetails(_objInput);
                // The read-back happens only when the save reports exactly "Success". A "Failed"
                // or "Error" save result is returned as the data layer built it.
                if (_objReturn.status == "Success")
                {
                    // The read needs only StoreID, so a new request object carries just that
                    // field. The keys and tokens are not copied into it.
                    MrchStoreDetails ss = new MrchStoreDetails();
                    ss.StoreID = _objInput.StoreID;
                    // The read's result replaces the save result, so the final status is the
                    // read's status. The success message below is set even when that read did not
                    // succeed.
                    _objReturn = _objStoreDetail.MrchGetStoreSettingDetail(ss);
                    _objReturn.errorMessage = "Store Setting Saved Successfully !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                // Store-setting and notification failures are logged with the source label
                // "MrchSide".
                _flg = CommonMethods.ErrorLogEntry("MrchUpdateStoreSettingdetail ", "MrchUpdateStoreSettingdetail", ex.Message, "0", _objInput.AppKey, "MrchSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        #endregion

        #region Store Notification Setting
        /// <summary>
        /// Saves the store's notification settings and returns the data layer's response as it is.
        /// Unlike most actions here, an "Error" status keeps the data layer's message.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchNotificationresponce MrchNotificationSettingdetail(MrchNotification _objInput)
        {
            MrchNotificationresponce _objReturn = new MrchNotificationresponce();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchNotificationSettingDetails(_objInput);
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchNotificationSettingdetail ", "MrchNotificationSettingdetail", ex.Message, "0", _objInput.AppKey, "MrchSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Reads the store's notification settings with the same key check as the save action. The
        /// data layer's response is returned without any message rewrite.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchNotificationresponce MrchGetNotificationSettingDetails(MrchNotification _objInput)
        {
            MrchNotificationresponce _objReturn = new MrchNotificationresponce();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchGetNotificationSettingDetails(_objInput);
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetNotificationSettingDetails ", "MrchGetNotificationSettingDetails", ex.Message, "0", _objInput.AppKey, "MrchSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }

        #endregion

        #region Change Password

        /// <summary>
        /// Changes the merchant password. The result is passed through, except that an "Error"
        /// status gets the generic message.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchResponceCommonCls MrchChangePassWord(MrchChangePassword _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MrchStoreDetail _objStoreDetail = new MrchStoreDetail();
            try
            {
                // The two tests cover different fields: it rejects only an empty new password or a
                // null old password. A null new password or an empty old password still reaches
                // the data layer.
                if (_objInput.newpassword == string.Empty || _objInput.oldpassword == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchChangePassWord(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchChangePassWord ", "MrchChangePassWord", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }


        #endregion

        #region Store Virtual Item
        /// <summary>
        /// Either creates or updates a virtual item, depending on ProductStoreID, after checking
        /// that StoreID is present.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainListVirtualItem MrchSaveVirtualItem(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStoreDetail = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // A ProductStoreID of "0" or "" leads to an add. Any other value leads to an
                // update, and so does null, because null differs from both "" and "0". For
                // example, "15" updates item 15, while "0" creates a new item.
                if (_objInput.ProductStoreID != string.Empty && _objInput.ProductStoreID != "0") _objReturn = _objStoreDetail.UpdateVirtualItems(_objInput);
                else _objReturn = _objStoreDetail.AddVirtualItems(_objInput);

                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSaveVirtualItem ", "MrchSaveVirtualItem", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }

        }

        /// <summary>
        /// Lists a store's virtual items. Exceptions and "Error" results both end in the generic
        /// message, and a single return at the end sends either one back.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainListVirtualItem MrchGetVirtualItemList(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStoreDetail = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // The second argument is always the string "4", produced from the integer by
                // Convert.ToString.
                _objReturn = _objStoreDetail.GetVirtualItemsList(_objInput, Convert.ToString(4));
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetVirtualItemList ", "MrchGetVirtualItemList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Switches a virtual item's active state through the data layer, using the same StoreID
        /// check and "Error" message rewrite as the list action.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchMainListVirtualItem MrchactiveDeactiveVirtualItem(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStoreDetail = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objStoreDetail.MrchactiveDeactiveVirtualItem(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the MrchRemoveVirtualItemDetail label, with the source
                // label "MrchantSide".
                _flg = CommonMethods.ErrorLogEntry("MrchRemoveVirtualItemDetail ", "MrchRemoveVirtualItemDetail", ex.Message, "0", _objInput.AppKey, "MrchantSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        #endregion

        #region Order

        /// <summary>
        /// Returns the store's new and ongoing orders. StoreID must be non-empty and non-null
        /// before the data layer is called.
        /// </summary>
        [System.Web.Http.HttpPost]
        public RetrunOnGoingMerchantOrderHistory MrchNewOnGoingOrderList(MrchRequestOrder _objInput)
        {
            RetrunOnGoingMerchantOrderHistory _objReturn = new RetrunOnGoingMerchantOrderHistory();
            MrchCustOrderDetails _objMrchCustOrderDetail = new MrchCustOrderDetails();

            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // The data layer builds the whole history object, so its lists and status replace
                // the empty response created above.
                _objReturn = _objMrchCustOrderDetail.GetNewOnGoingOrderList(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchNewOnGoingOrderList ", "MrchNewOnGoingOrderList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Returns one order's details. The lookup is keyed by OrderNumber, which must be non-empty
        /// and non-null; StoreID is not checked here.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchReturnCustomerOrderHistoryDetail MrchGetOrderDetail(MrchRequestOrder _objInput)
        {
            MrchReturnCustomerOrderHistoryDetail _objReturn = new MrchReturnCustomerOrderHistoryDetail();
            MrchCustOrderDetails _objMrchCustOrderDetail = new MrchCustOrderDetails();

            try
            {
                if (_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                _objReturn = _objMrchCustOrderDetail.MrchGetOrderDetails(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the MrchNewOnGoingOrderList label, which is shared
                // with the ongoing-order list, so the log entries do not tell the two actions
                // apart.
                _flg = CommonMethods.ErrorLogEntry("MrchNewOnGoingOrderList ", "MrchNewOnGoingOrderList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }
        
        /// <summary>
        /// Confirms an order identified by OrderNumber and returns the data layer's common
        /// response. An "Error" status is given the generic message.
        /// </summary>
        [System.Web.Http.HttpPost]
        public MrchResponceCommonCls MrchConfrimOrderDetail(MrchRequestOrder _objInput)
        {
            MrchResponceCommonCls _objReturn = new MrchResponceCommonCls();
            MrchCustOrderDetails _objMrchCustOrderDetail = new MrchCustOrderDetails();

            try
            {
                if (_objInput.OrderNumber == string.Empty || _objInput.OrderNumber == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                // Confirmation is a single data-layer call. Any status change for the order
                // happens there, and this action only relays the outcome.
                _objReturn = _objMrchCustOrderDetail.MrchOrderConfimation(_objInput);
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchConfrimOrderDetail ", "MrchConfrimOrderDetail", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }


        #endregion

    }
}
