/*
 * Exposes HTTP POST endpoints on a partial Web API controller for gift cards, store recipes and
 * opening or delivery timings, store offers and their products, email sending and paged product
 * listing. Nearly every action follows the same path: it builds an empty response object and a
 * fresh business or data-layer object, checks the required request fields, and either fills an
 * error status or returns whatever the business layer produced. Exceptions are mostly caught and
 * turned into a "Failed" status. The timing endpoints replace a store's stored rows by deleting
 * them before inserting the new list. A static merchant list and a static lock object sit on the
 * class, shared by every request.
 */
using Allarel.BL.AppWebApi;
using Allarel.BL.WebSiteApi;
using Allarel.DAL.WebSiteApi;
using Allarel.Enums;
using Allarel.Models;
using Allarel.Models.StoreDetals;
using Newtonsoft.Json;
using Nexmo.Api;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Configuration = System.Configuration.ConfigurationManager;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        /// <summary>
        /// Static, so this list lives for the application domain and is shared by every controller
        /// instance and every concurrent request rather than reset per call.
        /// </summary>
        public static List<LoginMerchantDetails> _objMerchantList = new List<LoginMerchantDetails>();
        /// <summary>
        /// Static lock object kept beside the shared merchant list; being readonly, the same
        /// instance is used for the whole application lifetime.
        /// </summary>
        private static readonly object _objMerchantLock = new object();


        #region GiftCard

        /// <summary>
        /// Looks up one gift card by GiftCardID; an empty or null ID is answered with a "Failed"
        /// status without calling the business layer.
        /// </summary>
        [HttpPost]
        public Response_GiftCard GetGiftCardById(Model_GiftCard objGiftCard)
        {
            BL_GiftCard objbl = new BL_GiftCard();
            Response_GiftCard objResult = new Response_GiftCard();
            try
            {
                if (string.IsNullOrEmpty(objGiftCard.GiftCardID))
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    // The business layer's response replaces the locally created one wholesale, so
                    // status and message come from BL_GiftCard on this path.
                    objResult = objbl.GetGiftCardById_StoreApp(objGiftCard);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null request body dereferenced above, ends here; the
                // exception detail is not logged or returned.
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Lists a store's gift cards; StoreID is the only field checked before delegating to
        /// GetGiftCardList_StoreApp.
        /// </summary>
        [HttpPost]
        public Response_GiftCardList GetAllGiftCardForStore(Model_GiftCard objGiftCard)
        {
            BL_GiftCard objbl = new BL_GiftCard();
            Response_GiftCardList objResult = new Response_GiftCardList();
            try
            {
                if (string.IsNullOrEmpty(objGiftCard.StoreID))
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.GetGiftCardList_StoreApp(objGiftCard);
                }
            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Saves a gift card order; the checks run in order and each returns early, so the business
        /// layer is reached only when both keys and the order source type pass.
        /// </summary>
        [HttpPost]
        public ReturnOrderDetails SaveGiftCardOrderDetails(SaveOrderInputDetails _objInput)
        {
            ReturnOrderDetails _objOutPut = new ReturnOrderDetails();
            BL_GiftCard _objCustflg = new BL_GiftCard();
            try
            {

                // Compares with string.Empty, so only an empty key triggers this branch; a null
                // AppKey or AuthKey passes on to the next check.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objOutPut.Status = "Failed";
                    _objOutPut.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objOutPut;
                }

                // Requests without an Order_Source_Type are refused with a message telling the
                // customer to update the app before buying a gift card.
                if (_objInput.Order_Source_Type == null || _objInput.Order_Source_Type == string.Empty)
                {
                    _objOutPut.Status = "Failed";
                    _objOutPut.ErrorMessage = "Dear Customer, Currently Yor Are Using Old Version Of  Oblalio App, First Update Your App, After That Place The Gift Card. Thank You. ";
                    return _objOutPut;
                }
                // SaveGiftCarsDetails builds the whole output object, including its status and
                // message.
                _objOutPut = _objCustflg.SaveGiftCarsDetails(_objInput);
                return _objOutPut;

            }
            catch (Exception ex)
            {
                // Logs the exception message with the caller's AppKey before answering with a
                // generic failure; if _objInput itself is null this call would throw again from
                // inside the catch.
                CommonMethods.ErrorLogEntryPanel("SaveGiftCardOrderDetails ", "SaveGiftCarsDetails",
                 ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objOutPut.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objOutPut.Status = "Failed";
                return _objOutPut;
            }
        }

        /// <summary>
        /// Checks whether the gift card receiver is a known customer, keyed only by CustomerMobile.
        /// </summary>
        [HttpPost]
        public GuftCard_Customer_Details CheckReceiverExists(GuftCard_Customer_Details _objInput)
        {
            GuftCard_Customer_Details objResult = new GuftCard_Customer_Details();
            BL_GiftCard objbl = new BL_GiftCard();
            try
            {
                // An empty mobile number short-circuits with "Failed"; the business call is
                // skipped.
                if (string.IsNullOrEmpty(_objInput.CustomerMobile))
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.Check_Recciever_Customer(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Returns the gift cards received by one mobile number; Recever_Mobile_Number is the sole
        /// required field.
        /// </summary>
        [HttpPost]
        public Response_GiftCardListForReceiver GetGiftCardForReceiver(Model_GiftCard_Order_Details _objInput)
        {
            Response_GiftCardListForReceiver objResult = new Response_GiftCardListForReceiver();
            BL_GiftCard objbl = new BL_GiftCard();
            try
            {
                if (string.IsNullOrEmpty(_objInput.Recever_Mobile_Number))
                {

                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.GetGiftCardList_For_Receiver(_objInput);
                }

            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Fetches a single received gift card; all three of receiver mobile, StoreId and
        /// GiftCardId must be non-empty, otherwise the request fails before reaching the business
        /// layer.
        /// </summary>
        [HttpPost]
        public Response_GiftCardForReceiver GetGiftCardForReceiverById(Model_GiftCard_Order_Details _objInput)
        {
            Response_GiftCardForReceiver objResult = new Response_GiftCardForReceiver();
            BL_GiftCard objbl = new BL_GiftCard();
            try
            {
                if (string.IsNullOrEmpty(_objInput.Recever_Mobile_Number) || string.IsNullOrEmpty(_objInput.StoreId) || string.IsNullOrEmpty(_objInput.GiftCardId))
                {

                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.GetGiftCardById_For_Receiver(_objInput);
                }

            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Returns a store's gift card order history. Unlike the other handlers there is no
        /// try/catch, so an exception from a null request or from the business layer propagates out
        /// of the action.
        /// </summary>
        [HttpPost]
        public ResponseGiftCardOrderHistoryStoreWise GetGiftCardOrderHistoryStoreWise(RequestGiftCardOrderistoryStoreWise _objInput)
        {
            ResponseGiftCardOrderHistoryStoreWise objResult = new ResponseGiftCardOrderHistoryStoreWise();
            BL_GiftCard objbl = new BL_GiftCard();

            // This response type uses lowercase status and errorMessage members, unlike the gift
            // card responses above.
            if (string.IsNullOrEmpty(_objInput.storeid))
            {
                objResult.errorMessage = "Please Pass Required Parameter.";
                objResult.status = "Failed";
            }
            else
            {
                objResult = objbl.GetGiftCardOrderHistoryStoreWise(_objInput);
            }
            return objResult;

        }

        #endregion

        #region Store Recipe

        /// <summary>
        /// Lists recipe categories for a store; only StoreID is validated before delegating to
        /// BL_Recipe_Details.
        /// </summary>
        [HttpPost]
        public RecipeCategoryListReturn GetRecipe_CategoryList(RecipeCategoryList _objInput)
        {
            RecipeCategoryListReturn objResult = new RecipeCategoryListReturn();
            BL_Recipe_Details objbl = new BL_Recipe_Details();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID))
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.GetRecipe_CategoryList(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "ok";
            }
            return objResult;

        }

        /// <summary>
        /// Replaces a store's weekly opening timings: existing rows are deleted first, then each
        /// usable entry from objSaleTimeList is inserted one by one and the number of successful
        /// inserts decides the status.
        /// </summary>
        [HttpPost]
        public ResponseSaleTimeSetting SaveStoreTimings(RequestStoreTimings objInput)
        {
            ResponseSaleTimeSetting responseObj = new ResponseSaleTimeSetting();
            DbStoreTimngs objDb = new DbStoreTimngs();
            List<SaleTimeSetting> _lstSaltimesetting = new List<SaleTimeSetting>();
            try
            {
                // Because of &&, the request is refused only when the store ID is empty and the
                // list is also empty; a null list makes Count throw, which lands in the catch.
                if (string.IsNullOrEmpty(objInput.storeid) && objInput.objSaleTimeList.Count == 0)
                {
                    responseObj.errorMessage = "Please pass required parameters";
                    responseObj.status = "Failed";
                }
                else
                {
                    // Convert.ToInt32 returns 0 for a null string and throws FormatException for
                    // an empty or non-numeric one, which the catch turns into "Failed". A value
                    // such as "007" becomes 7.
                    int storeid = Convert.ToInt32(objInput.storeid);
                    int res = 0;
                    int tempRes = 0;
                    int tempVal = 0;

                    // Existing timings are removed before any new row is saved, so a failure
                    // partway through the loop leaves the store with only the rows inserted so
                    // far.
                    if (objDb.GetStoreTime(storeid).Count > 0)
                    {
                        objDb.DeleteStoreTime(storeid);
                    }
                    // With an empty list the old timings are still deleted above, and no status or
                    // message is set on the response in this method.
                    if (objInput.objSaleTimeList.Count > 0)
                    {
                        foreach (SaleTimeSetting _objSaleTimeSetting in objInput.objSaleTimeList)
                        {
                            // A fresh SaleTimeSetting is built so that storeid is forced to the
                            // parsed integer's text (for example "007" is saved as "7") rather
                            // than any per-entry store ID sent by the client.
                            SaleTimeSetting _objReqSaleTime = new SaleTimeSetting();
                            _objReqSaleTime.weekday = _objSaleTimeSetting.weekday;
                            _objReqSaleTime.starttime = _objSaleTimeSetting.starttime;
                            _objReqSaleTime.endtime = _objSaleTimeSetting.endtime;
                            _objReqSaleTime.storeid = storeid.ToString();

                            // Entries with a missing time or a time of exactly "00:00" are skipped
                            // and not counted; other spellings such as "0:00" are not skipped.
                            if (!string.IsNullOrEmpty(_objReqSaleTime.starttime) && !string.IsNullOrEmpty(_objReqSaleTime.endtime)
                                && !_objReqSaleTime.starttime.Equals("00:00") && !_objReqSaleTime.endtime.Equals("00:00"))
                            {
                                // SaveStoreTime returning 1 is treated as success. tempVal counts
                                // attempted inserts and tempRes successful ones.
                                res = objDb.SaveStoreTime(_objReqSaleTime);
                                tempVal++;
                                if (res == 1)
                                    tempRes++;
                            }

                        }
                        // Example: 7 entries, 2 with "00:00", gives tempVal 5; if all 5 saves
                        // return 1, tempRes is 5 and the result is Success, if one returns 0 it is
                        // 4 and the result is Failed. If every entry is skipped, 0 equals 0 and
                        // the result is Success.
                        if (tempVal == tempRes)
                        {
                            responseObj.status = "Success";
                            responseObj.errorMessage = "Store Time Updated Successfully";
                        }
                        else
                        {
                            responseObj.status = "Failed";
                            responseObj.errorMessage = "Something Went Wrong";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the exception with the raw storeid string; objInput being null would make
                // this line throw as well.
                CommonMethods.ErrorLogEntry("AllarelApi", "SaveStoreTimings", ex.Message, "0", objInput.storeid, "Mobile App");
                responseObj.status = "Failed";
                responseObj.errorMessage = "Something Went Wrong";
            }
            return responseObj;
        }

        /// <summary>
        /// Same delete-then-insert flow as SaveStoreTimings, but against the store's delivery
        /// timings through DbStoreDeliveryTimings.
        /// </summary>
        [HttpPost]
        public ResponseSaleTimeSetting SaveDeliveryTimings(RequestStoreTimings objInput)
        {
            ResponseSaleTimeSetting responseObj = new ResponseSaleTimeSetting();
            DbStoreDeliveryTimings objDb = new DbStoreDeliveryTimings();
            List<SaleTimeSetting> _lstSaltimesetting = new List<SaleTimeSetting>();
            try
            {
                if (string.IsNullOrEmpty(objInput.storeid) && objInput.objSaleTimeList.Count == 0)
                {
                    responseObj.errorMessage = "Please pass required parameters";
                    responseObj.status = "Failed";
                }
                else
                {
                    int storeid = Convert.ToInt32(objInput.storeid);
                    int res = 0;
                    int tempRes = 0;
                    int tempVal = 0;
                    // Existing delivery rows are cleared first; an empty incoming list therefore
                    // leaves the store with no delivery timings and no status set.
                    if (objDb.GetStoreDeliveryTime(storeid).Count > 0)
                    {
                        objDb.DeleteStoreDeliveryTime(storeid);
                    }
                    if (objInput.objSaleTimeList.Count > 0)
                    {
                        foreach (SaleTimeSetting _objSaleTimeSetting in objInput.objSaleTimeList)
                        {
                            SaleTimeSetting _objReqSaleTime = new SaleTimeSetting();
                            _objReqSaleTime.weekday = _objSaleTimeSetting.weekday;
                            _objReqSaleTime.starttime = _objSaleTimeSetting.starttime;
                            _objReqSaleTime.endtime = _objSaleTimeSetting.endtime;
                            _objReqSaleTime.storeid = storeid.ToString();

                            // Same skip rule as opening timings: missing times or exactly "00:00"
                            // are neither saved nor counted.
                            if (!string.IsNullOrEmpty(_objReqSaleTime.starttime) && !string.IsNullOrEmpty(_objReqSaleTime.endtime)
                                && !_objReqSaleTime.starttime.Equals("00:00") && !_objReqSaleTime.endtime.Equals("00:00"))
                            {
                                res = objDb.SaveStoreDeliveryTime(_objReqSaleTime);
                                tempVal++;
                                if (res == 1)
                                    tempRes++;
                            }

                        }
                        // Success only when every attempted insert returned 1, so skipped entries
                        // never cause failure.
                        if (tempVal == tempRes)
                        {
                            responseObj.status = "Success";
                            responseObj.errorMessage = "Delivery Time Updated Successfully";
                        }
                        else
                        {
                            responseObj.status = "Failed";
                            responseObj.errorMessage = "Something Went Wrong";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("AllarelApi", "SaveDeliveryTimings", ex.Message, "0", objInput.storeid, "Mobile App");

                responseObj.status = "Failed";
                responseObj.errorMessage = "Something Went Wrong";
            }
            return responseObj;
        }

        /// <summary>
        /// Adds a recipe to a store; StoreID must be non-empty and both keys must not equal the
        /// empty string.
        /// </summary>
        [HttpPost]
        public Recipe_Response AddStoreRecipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response objResult = new Recipe_Response();
            BL_App_Store_Recipe objbl = new BL_App_Store_Recipe();
            try
            {
                // The key checks use == string.Empty, so null keys pass; only StoreID uses
                // IsNullOrEmpty.
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.AddstoreRecipe(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "Fail";
            }
            return objResult;
        }

        /// <summary>
        /// Deletes a store recipe; only the two keys are checked here, and identifying which recipe
        /// to delete is left to DeleteStoreRecipe.
        /// </summary>
        [HttpPost]
        public Recipe_Response DeleteStoreRecipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objResponse = new Recipe_Response();
            BL_App_Store_Recipe _objCustflg = new BL_App_Store_Recipe();
            try
            {
                // Early return on an empty key; the try still covers the business call below.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objResponse.Status = "Failed";
                    _objResponse.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objResponse;
                }
                _objResponse = _objCustflg.DeleteStoreRecipe(_objInput);
                return _objResponse;


            }
            catch (Exception ex)
            {
                _objResponse.Status = "Failed";
                _objResponse.ErrorMessage = "Fail";
                return _objResponse;
            }
        }

        /// <summary>
        /// Returns a store's recipe list from BL_App_Store_Recipe once StoreID and both keys pass
        /// the same checks as AddStoreRecipe.
        /// </summary>
        [HttpPost]
        public Store_Recipe_Response GetStoreRecipeList(Recipe_Details_Model _objInput)
        {
            Store_Recipe_Response objResult = new Store_Recipe_Response();
            BL_App_Store_Recipe objbl = new BL_App_Store_Recipe();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.ErrorMessage = "Please Pass Required Parameter.";
                    objResult.Status = "Failed";
                }
                else
                {
                    objResult = objbl.StoreGet_RecipeList(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.Status = "Failed";
                objResult.ErrorMessage = "Fail";
            }
            return objResult;
        }

        #endregion

        #region OffersRaltetia

        /// <summary>
        /// Creates a new offer for a store; this response type reports through status and errormsg
        /// rather than Status and ErrorMessage.
        /// </summary>
        [HttpPost]
        public Responseofferdetails CreateNewOffer(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                // StoreID must be non-empty and neither key may be the empty string before
                // AddOfferDetails is called.
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    objResult = objbl.AddOfferDetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Returns offer templates; no StoreID is needed because GetTemplteDetails is called
        /// without the request object.
        /// </summary>
        [HttpPost]
        public Responseofferdetails GetTemplateList(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    // The request is used only for its key check; nothing from it reaches the
                    // business call.
                    objResult = objbl.GetTemplteDetails();
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Returns all offers for one store through GetofferDetails, after the usual StoreID and
        /// key checks.
        /// </summary>
        [HttpPost]
        public Responseofferdetails GetStoreOfferList(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    objResult = objbl.GetofferDetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "Fail";
            }
            return objResult;
        }

        /// <summary>
        /// Date-wise variant of the store offer list; any date fields in the request are passed
        /// through to GetofferDetailsDatewise without being checked here.
        /// </summary>
        [HttpPost]
        public Responseofferdetails GetStoreOfferListDatewise(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    // The business response replaces the local object, so its status and message
                    // are returned as set by BL_RaltetiaOffers.
                    objResult = objbl.GetofferDetailsDatewise(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "Fail";
            }
            return objResult;
        }

        /// <summary>
        /// Updates an existing offer; validation matches CreateNewOffer and the whole request goes
        /// to UpdateOfferDetails.
        /// </summary>
        [HttpPost]
        public Responseofferdetails UpdateOffer(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    objResult = objbl.UpdateOfferDetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// Toggles an offer between active and inactive via ActiveDeactiveOfferDetails after the
        /// standard StoreID and key checks.
        /// </summary>
        [HttpPost]
        public Responseofferdetails ActiveDeactiveOffer(Returnoffer _objInput)
        {
            Responseofferdetails objResult = new Responseofferdetails();
            BL_RaltetiaOffers objbl = new BL_RaltetiaOffers();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objResult.errormsg = "Please Pass Required Parameter.";
                    objResult.status = "Failed";
                }
                else
                {
                    objResult = objbl.ActiveDeactiveOfferDetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                objResult.status = "Failed";
                objResult.errormsg = "ok";
            }
            return objResult;
        }

        /// <summary>
        /// On Mobile offer products add/removed
        /// </summary>
        [HttpPost]
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AddProductInOffer(ReturnStoreProductDetails _objInput)
        {
            // Output wraps a list of store products plus a _flg code that the add call sets and
            // this method branches on.
            ReturnPrdocutdetaill<ReturnStoreProductDetails> __objOutPut = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            StoreItemDetails _objflg = new StoreItemDetails();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    __objOutPut.errorMessage = "Please Pass Required Parameter.";
                    __objOutPut.status = "Failed";
                }
                else
                {
                    int val;
                    // AppAddItemInOffers reports its outcome through _flg: "2" error, "1" added,
                    // anything else not added.
                    __objOutPut = _objflg.AppAddItemInOffers(_objInput);
                    // On "2" the status is "Error", distinct from the "Failed" used for validation
                    // and exceptions.
                    if (__objOutPut._flg == "2")
                    {
                        __objOutPut.status = "Error";
                        __objOutPut.errorMessage = "Request Could't Completed Successfully, Please Try Again.";
                    }
                    else if (__objOutPut._flg == "1")
                    {
                        // After a successful add the output is replaced by a fresh read of the
                        // offer's items, so the client receives the updated product list.
                        __objOutPut = _objflg.AppGetOfferItemDetails(_objInput);
                        __objOutPut.errorMessage = "Item Added In Offer";
                        __objOutPut.status = "Success";
                    }
                    else
                    {
                        // Any other flag value still reports "Success" but clears the product
                        // list, so the client sees an empty list with a not-added message.
                        __objOutPut.errorMessage = "Item not Added in offer";
                        __objOutPut.status = "Success";
                        __objOutPut._objStorePRoductList = new List<ReturnStoreProductDetails>();
                    }
                }
            }
            catch (Exception ex)
            {
                __objOutPut.status = "Failed";
                __objOutPut.errorMessage = "Fail";
            }
            return __objOutPut;
        }

        /// <summary>
        /// On Mobile offer products add/removed
        /// </summary>
        [HttpPost]
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> RemoveProductInOffer(ReturnStoreProductDetails _objInput)
        {
            // Mirror of AddProductInOffer for removal, using the same _flg convention and the same
            // three outcomes.
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objOutPut = new
            ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            StoreItemDetails _objflg = new StoreItemDetails();
            try
            {
                int val;
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objOutPut.errorMessage = "Please Pass Required Parameter.";
                    _objOutPut.status = "Failed";
                }
                else
                {

                    // AppRemoveItemFromOffers sets _flg: "2" error, "1" removed, anything else
                    // means the item was not in the offer.
                    _objOutPut = _objflg.AppRemoveItemFromOffers(_objInput);
                    if (_objOutPut._flg == "2")
                    {
                        _objOutPut.status = "Error";
                        _objOutPut.errorMessage = "Request Could't Completed Successfully, Please Try Again.";
                    }
                    else if (_objOutPut._flg == "1")
                    {

                        // On removal the list is re-read with AppGetOfferItemDetailsRemoved rather
                        // than the add-side reader.
                        _objOutPut = _objflg.AppGetOfferItemDetailsRemoved(_objInput);
                        _objOutPut.errorMessage = "Item Removed From  Offer";
                        _objOutPut.status = "Success";
                    }
                    else
                    {
                        // Not-found is still reported as "Success" with an empty product list.
                        _objOutPut.errorMessage = "Item not found in offer";
                        _objOutPut.status = "Success";
                        _objOutPut._objStorePRoductList = new List<ReturnStoreProductDetails>();
                    }
                }
            }
            catch (Exception ex)
            {
                _objOutPut.status = "Failed";
                _objOutPut.errorMessage = "Fail";
            }
            return _objOutPut;
        }

        #endregion

        #region Send email

        /// <summary>
        /// Sends an email on behalf of a store after the StoreID and key checks, delegating to
        /// Customer.SendEMail.
        /// </summary>
        [HttpPost]
        public ResponseSendEmail SendMailFrom(SendEmail _objInput)
        {
            ResponseSendEmail _objOutPut = new ResponseSendEmail();
            Customer _objCustflg = new Customer();
            try
            {
                int val;
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objOutPut.errorMessage = "Please Pass Required Parameter.";
                    _objOutPut.status = "Failed";
                }
                else
                {
                    // Whatever status or message SendEMail placed on the output is overwritten on
                    // the next two lines, so any call that returns without throwing is reported as
                    // "Success" with "OK".
                    _objOutPut = _objCustflg.SendEMail(_objInput);
                    _objOutPut.errorMessage = "OK";
                    _objOutPut.status = "Success";

                }
            }
            catch (Exception ex)
            {
                _objOutPut.status = "Failed";
                _objOutPut.errorMessage = "Fail";
            }
            return _objOutPut;
        }
        #endregion

        #region NewProductListing

        /// <summary>
        /// Returns a page of products in one category for the website; three checks run in order,
        /// each returning early with its own message.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetProductListNewForSite(Category _objInput)
        {
            ReturnCategory _objReturnCategory = new ReturnCategory();
            Category _objCategoryFlg = new Category();
            try
            {
                // Key check first, so a request with an empty key is refused before the category
                // or page is looked at.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturnCategory.status = "Failed";
                    _objReturnCategory.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCategory;
                }
                // A CategoryID of "0" is treated the same as missing.
                if (_objInput.CategoryID == null || _objInput.CategoryID == string.Empty || _objInput.CategoryID == "0")
                {
                    _objReturnCategory.status = "Failed";
                    _objReturnCategory.errorMessage = "Please Pass The Required Parametrs For CategoryID";
                    return _objReturnCategory;
                }
                // PageNo is only checked for presence; it is not parsed or range-checked here.
                if (_objInput.PageNo == null || _objInput.PageNo == string.Empty)
                {
                    _objReturnCategory.status = "Failed";
                    _objReturnCategory.errorMessage = "Please Pass The Required Parametrs For PageNo";
                    return _objReturnCategory;
                }
                Bl_AllarelWebSiteApi objBlSite = new Bl_AllarelWebSiteApi();
                // Bl_AllarelWebSiteApi builds the full response, including status and message, for
                // the requested page.
                _objReturnCategory = objBlSite.GetProductListNEwForWebsite(_objInput);
                return _objReturnCategory;
            }
            catch (Exception ex)
            {
                // Logs under the name "GetProductList" with the caller's AppKey and source
                // "AppSide", then returns status "Error" rather than "Failed".
                CommonMethods.ErrorLogEntryPanel("GetProductList ", "GetProductList",
                          ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCategory.status = "Error";
                _objReturnCategory.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCategory;
            }
        }

        #endregion

        #region Temp

        private int _flg = 0;

        /// <summary>
        /// Passes the request straight to Customer.UpdateData with no field or key checks; success
        /// is reported whenever that call does not throw.
        /// </summary>
        [HttpPost]
        public ReturnCategory UpdateData(Category _objReqJson)
        {
            ReturnCategory _objOutput = new ReturnCategory();
            Customer cust = new Customer();

            try
            {
                cust.UpdateData(_objReqJson);
                _objOutput.status = "Success";
            }
            catch (Exception ex)
            {
                _objOutput.status = "Error";
                // Unlike the other actions, the raw exception message is returned to the caller in
                // errorMessage.
                _objOutput.errorMessage = ex.Message;
            }
            return _objOutput;
        }

        #endregion



    }
}
