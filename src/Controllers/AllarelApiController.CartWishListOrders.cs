/*
 * Exposes Web API actions that a mobile app and a website call for product sizes, item search,
 * cart and wish-list changes, store offers, order placement, cancellation and history, card and
 * EPX payments, reviews and store details. Most actions follow one shape: build an empty response,
 * return it early with status "Failed" when required strings are missing, and otherwise pass the
 * whole input to a business-layer object created for that request. Exceptions are logged through
 * CommonMethods.ErrorLogEntryPanel and answered with an error status rather than an HTTP fault. No
 * fields are shared, so the actions need no call order among themselves.
 */
using System;
using System.Web.Mvc;
using MySql.Data.MySqlClient;
using Allarel.Models;
using System.Collections.Generic;
using System.Dynamic;
using Newtonsoft.Json;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using Allarel.BL;
using Allarel.BL.AppWebApi;
using Allarel.BL.WebSiteApi;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : System.Web.Http.ApiController
    {
        /// <summary>
        /// Returns the sizes for a category, brand and store through Bl_AllarelWebSiteApi.
        /// Category, store and brand must be present, and CategoryID "0" is refused like an empty
        /// one. A request with CategoryID "0" therefore gets the Failed message, not a list.
        /// </summary>
        [System.Web.Http.HttpPost]
        public Response<ItemSizeList> GetProductSizeForWebSite(Category _objInput)
        {
            Bl_AllarelWebSiteApi _objApi = new Bl_AllarelWebSiteApi();
            Response<ItemSizeList> objRes = new Response<ItemSizeList>();
            try
            {
                // AppKey and AuthKey are compared only with string.Empty, so a null key is not
                // equal to it and passes this test. CategoryID and StoreID are checked for both
                // null and empty.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty || _objInput.CategoryID == string.Empty || _objInput.CategoryID == null || _objInput.CategoryID == "0" || _objInput.StoreID == null || _objInput.StoreID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                }
                else
                {

                    // BrandID is checked in a second step but gives the same message as the first
                    // check, so the caller cannot tell which field was missing.
                    if (_objInput.BrandID == string.Empty || _objInput.BrandID == null)
                    {
                        objRes.status = "Failed";
                        objRes.errorMessage = "Please Pass The Required Parametrs.";
                    }
                    else
                    {
                        // The business layer's response replaces objRes entirely, status and
                        // message included.
                        objRes = _objApi.GetProductSizeForWebSite(_objInput);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under the name GetProductSize with the request's AppKey. Only ex.Message
                // is recorded, not the stack trace.
                CommonMethods.ErrorLogEntryPanel("GetProductSize", "GetProductSize", ex.Message, "0", _objInput.AppKey, "AppSide");
                // This action reports exceptions as "Error", while the cart, wish-list and order
                // actions below use "Failed". Clients that branch on status must handle both
                // values.
                objRes.status = "Error";
                objRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }

            return objRes;
        }

        /// <summary>
        /// Searches items through a new Category model after checking only the two keys. No field
        /// of the search itself is required here.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCategory SearchItemByText(SearchingParameter _objInput)
        {
            ReturnCategory objRes = new ReturnCategory();
            Category _objCat = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                // SearchType "1" selects the home-screen search, and every other value goes to the
                // UPC lookup. For example, SearchType "2", an empty string or an omitted field all
                // reach AppSearchByUpcCode.
                if(_objInput.SearchType=="1")
                { objRes = _objCat.SearchItemOnHomeScreen(_objInput); }
                else
                {
                   objRes = _objCat.AppSearchByUpcCode(_objInput);
                }

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SearchItemByText ", "SearchItemByText", ex.Message, "0", _objInput.AppKey, "AppSide");
                objRes.status = "Error";
                objRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return objRes;
            }
        }

        #region CUSTOMER CART

        /// <summary>
        /// The four cart actions differ only in the code string they hand to
        /// SaveOrder.ManageCustomerCart: "1" here, "2" for the quantity update, "3" for delete and
        /// "4" for the list. Each one first requires non-empty keys, then non-empty storeID,
        /// customerID and upc_code.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerCartDetails AddItemToCustomercart(CustomerCartDetails _objInput)//this is to add single perticular item to cart at aplus level
        {
            ReturnCustomerCartDetails objRes = new ReturnCustomerCartDetails();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                // Keys are checked before the cart fields, so a key problem is reported first.
                // Both checks return the same message.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.upc_code == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                // The literal "1" is the only thing that sets this call apart from the other cart
                // actions. ManageCustomerCart's result is returned unchanged.
                objRes = _Objet.ManageCustomerCart(_objInput, "1");

                return objRes;
            }
            catch (Exception ex)
            {
                // Failures are reported as "Failed" with a generic message, and the exception text
                // goes only to the log.
                CommonMethods.ErrorLogEntryPanel("ManageCustomerCart ", "ManageCustomerCart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        /// <summary>
        /// Uses the same two-stage validation as the add action, then passes code "2" to
        /// ManageCustomerCart.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerCartDetails UpdateQtyItemToCustomercart(CustomerCartDetails _objInput)
        {
            ReturnCustomerCartDetails objRes = new ReturnCustomerCartDetails();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.upc_code == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerCart(_objInput, "2");

                return objRes;
            }
            catch (Exception ex)
            {
                // Logs under the name UpdateQtyItemToCustomercart. The delete and list actions
                // below reuse that name, so a log search by it covers all three.
                CommonMethods.ErrorLogEntryPanel("UpdateQtyItemToCustomercart ", "UpdateQtyItemToCustomercart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }



        /// <summary>
        /// Same as the quantity update except that it passes code "3".
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerCartDetails DeleteCustomerCartQty(CustomerCartDetails _objInput)
        {
            ReturnCustomerCartDetails objRes = new ReturnCustomerCartDetails();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.upc_code == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerCart(_objInput, "3");

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateQtyItemToCustomercart ", "UpdateQtyItemToCustomercart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        /// <summary>
        /// Lists the cart through code "4". The same non-empty upc_code check as the item actions
        /// applies, so a list request must still carry some upc_code value to get past validation.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerCartDetails GetCustomercartList(CustomerCartDetails _objInput)//this is to GEt Customer cart Item
        {
            ReturnCustomerCartDetails objRes = new ReturnCustomerCartDetails();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.upc_code == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerCart(_objInput, "4");

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateQtyItemToCustomercart ", "UpdateQtyItemToCustomercart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        #endregion

        #region CUSTOMER WISH_LIST

        /// <summary>
        /// The wish-list actions mirror the cart ones but call ManageCustomerWishList and identify
        /// the item by productstoreid. This one passes code "1".
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerWishList AddItemToCustomerWishList(CustomerWishList _objInput)
        {
            ReturnCustomerWishList objRes = new ReturnCustomerWishList();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                // productstoreid is required only here and in single removal. The get and
                // bulk-remove actions check storeID and customerID alone.
                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.productstoreid == string.Empty )
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerWishList(_objInput, "1");

                return objRes;
            }
            catch (Exception ex)
            {
                // All four wish-list actions log under the ManageCustomerCart name, so their
                // errors appear next to cart errors in the log.
                CommonMethods.ErrorLogEntryPanel("ManageCustomerCart ", "ManageCustomerCart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        /// <summary>
        /// Same checks as the add action, passing code "3" to ManageCustomerWishList.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerWishList RemoveItemFromCustomerWishList(CustomerWishList _objInput)
        {
            ReturnCustomerWishList objRes = new ReturnCustomerWishList();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty || _objInput.productstoreid  == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerWishList(_objInput, "3");

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ManageCustomerCart ", "ManageCustomerCart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        /// <summary>
        /// Fetches the wish list with code "4". Only the keys, storeID and customerID are required.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerWishList GetCustomerWishList(CustomerWishList _objInput)
        {
            ReturnCustomerWishList objRes = new ReturnCustomerWishList();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty )
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerWishList(_objInput, "4");
                // An empty list replaces the business layer's status with "Failed" and the message
                // "Record Not  Found .". An empty wish list and a failed lookup therefore share a
                // status, and only errorMessage tells them apart. A null _objCartList would throw
                // here and be answered by the catch below.
                if (objRes._objCartList.Count<=0)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Record Not  Found .";
                }

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ManageCustomerCart ", "ManageCustomerCart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }

        /// <summary>
        /// Passes code "5". Unlike single removal, it does not require productstoreid.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerWishList RemoveWishListItems(CustomerWishList _objInput)
        {
            ReturnCustomerWishList objRes = new ReturnCustomerWishList();
            SaveOrder _Objet = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.storeID == string.Empty || _objInput.customerID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                objRes = _Objet.ManageCustomerWishList(_objInput, "5");

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ManageCustomerCart ", "ManageCustomerCart", ex.Message, "0", _objInput.AppKey, "App Side");
                objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                objRes.status = "Failed";
                return objRes;
            }
        }


        #endregion

        #region COUPON_ISSUANCE

        /// <summary>
        /// Lists a store's coupon offers through BL_GetAppOffersList. It requires both keys and a
        /// non-null, non-empty StoreID.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnStoreOffersList GetStoreCouponOfferList(OffersListModel _objInput)
        {
            ReturnStoreOffersList objRes = new ReturnStoreOffersList();
            BL_GetAppOffersList _Objet = new BL_GetAppOffersList();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }

                if (_objInput.StoreID == null || _objInput.StoreID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }
                //if customer id not passed then pass them 0
                if (string.IsNullOrEmpty(_objInput.CustomerID))
                    _objInput.CustomerID = "0";

                // The defaulting above changes _objInput in place before the call, so the business
                // layer never receives a null or empty CustomerID from this action.
                // GetBirthdayOffer calls the same method without this defaulting.
                objRes = _Objet.GetStoreCouponOfferList(_objInput);
                return objRes;
            }
            catch (Exception ex)
            {
                // On an exception, status becomes "Failed" while errorMessage is set to "OK".
                // Clients of this action and the other offer actions must read status, not the
                // message, to detect failure.
                CommonMethods.ErrorLogEntryPanel("GetStoreCouponOfferList ", "GetStoreCouponOfferList", ex.Message, "0", "", "App Side");
                objRes.status = "Failed";
                objRes.errorMessage = "OK";
            }
            // Reached only from the catch, because every path through the try returns.
            return objRes;
        }
        /// <summary>
        /// Passes StoreID and CustomerID to BL_GetAppOffersList.ValidateFirstOrderToStore and
        /// returns the same model type it receives. Unlike most actions here, it checks neither
        /// AppKey nor AuthKey; only the two IDs must be non-null and non-empty.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ValidateCustomer ValidateFirstOrderToStore(ValidateCustomer _objInput)
        {
            ValidateCustomer objRes = new ValidateCustomer();
            BL_GetAppOffersList _Objet = new BL_GetAppOffersList();
            try

            {



                if (_objInput.StoreID == null || _objInput.StoreID == string.Empty || _objInput.CustomerID == null || _objInput.CustomerID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }


                objRes = _Objet.ValidateFirstOrderToStore(_objInput);
                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ValidateFirstOrderToStore ", "ValidateFirstOrderToStore", ex.Message, "0", "", "App Side");
                objRes.status = "Failed";
                objRes.errorMessage = "OK";
            }
            return objRes;
        }
        #endregion


        #region HAPPY HOURS
        /// <summary>
        /// Calls the same GetStoreCouponOfferList business method as the coupon action, but checks
        /// only StoreID and leaves CustomerID as sent. A missing CustomerID therefore reaches the
        /// business layer as null or empty rather than "0".
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnStoreOffersList GetBirthdayOffer(OffersListModel _objInput)
        {
            ReturnStoreOffersList objRes = new ReturnStoreOffersList();
            BL_GetAppOffersList _Objet = new BL_GetAppOffersList();
            try
            {
                if (_objInput.StoreID == null || _objInput.StoreID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }
                objRes = _Objet.GetStoreCouponOfferList(_objInput);

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreCouponOfferList ", "GetStoreCouponOfferList", ex.Message, "0", "", "App Side");
                objRes.status = "Failed";
                objRes.errorMessage = "OK";
            }
            return objRes;
        }


        /// <summary>
        /// Uses the same StoreID-only validation as GetBirthdayOffer but routes to GetBirthdayList.
        /// Its catch logs under the GetStoreCouponOfferList name.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnStoreOffersList GetBirthdayCouponOfferList(OffersListModel _objInput)
        {
            ReturnStoreOffersList objRes = new ReturnStoreOffersList();
            BL_GetAppOffersList _Objet = new BL_GetAppOffersList();
            try
            {
                if (_objInput.StoreID == null || _objInput.StoreID == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }
                objRes = _Objet.GetBirthdayList(_objInput);

                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreCouponOfferList ", "GetStoreCouponOfferList", ex.Message, "0", "", "App Side");
                objRes.status = "Failed";
                objRes.errorMessage = "OK";
            }
            return objRes;
        }


        #endregion

        #region ORDER PLACE

        /// <summary>
        /// Places an order through SaveOrder.SaveOrderWithTrans once the keys and Order_Source_Type
        /// are present.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnOrderDetails SaveOrderDetails(SaveOrderInputDetails _objInput)
        {
            ReturnOrderDetails _objRes = new ReturnOrderDetails();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }


                // A missing Order_Source_Type refuses the order with a message telling the
                // customer to update the app before ordering. Nothing reaches the business layer
                // in that case.
                if (_objInput.Order_Source_Type == null || _objInput.Order_Source_Type == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Dear Customer, Currently Yor Are Using Old Version Of  Oblalio App, First Update Your App, After That Place The Order. Thank You. ";
                    return _objRes;
                }

                // Whatever SaveOrderWithTrans returns, success or failure, is passed straight
                // through.
                _objRes = _objstore.SaveOrderWithTrans(_objInput);
                return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrderDetails ", "SaveOrderDetails", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.Status = "Failed";
                return _objRes;
            }
        }

        /// <summary>
        /// Passes the input straight to DbCustomerCard.PaymentCardWebsite without validation. It
        /// has no verb attribute, so Web API's action-selection conventions decide which requests
        /// reach it.
        /// </summary>
        public _paymentResponseDataWebsite PaymentCardWebsite(_paymentResponseDataWebsite _objin)
        {
            _paymentResponseDataWebsite _objResponse = new _paymentResponseDataWebsite();
            try
            {

                DbCustomerCard _objDbCustomerCard = new DbCustomerCard();
                    _objResponse = _objDbCustomerCard.PaymentCardWebsite(_objin);
                return _objResponse;
                
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", ex.Message, "0", "0", "Servise Side");
                // The error response sets status to lowercase "fail", not the "Failed" used by
                // most other actions.
                _objResponse.status = "fail";
                return _objResponse;
            }
        }

        #endregion

        #region CARD DETAILS
        /// <summary>
        /// Chooses the payment path from pamentType with exact, case-sensitive matches: "CARD" goes
        /// to CustPaymentCardTransNodeJs and "CASH ON DELIVERY" to CashPayment. Any other value,
        /// such as "card" or null, matches neither and returns the empty paymentcard built above.
        /// </summary>
        [System.Web.Http.HttpPost]
        public paymentcard PaymentCard(paymentcard _objin)
        {
            DbCustomerCard _objDbCustomerCard = new DbCustomerCard();
            paymentcard _objRes = new paymentcard();
            try
            {
                if (_objin.pamentType == "CARD")
                {
                    _objRes = _objDbCustomerCard.CustPaymentCardTransNodeJs(_objin);
                }
                // The two tests are separate ifs, but one string cannot equal both literals, so at
                // most one branch runs.
                if (_objin.pamentType == "CASH ON DELIVERY")
                {
                    _objRes = _objDbCustomerCard.CashPayment(_objin);
                }
                return _objRes;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("PaymentCard", "PaymentCard", ex.Message, "0", "0", "Servise Side");
                // Errors are shown by setting ResponseToken to "fail" on the otherwise empty
                // result. The exception itself goes only to the log.
                _objRes.ResponseToken = "fail";
                return _objRes;
            }
        }
        #endregion

        #region EPX
        /// <summary>
        /// Records an EPX sale through DbCustomerCard after checking the two keys. The
        /// DbCustomerCard is created inside the try, so a failure while building it is also logged
        /// and answered.
        /// </summary>
        [System.Web.Http.HttpPost]
        public EPX_Sale_Transaction EPXSaveSaleTransaction(EPX_Sale_Transaction _objInput)
        {
            EPX_Sale_Transaction _objRes = new EPX_Sale_Transaction();
            try
            {

                DbCustomerCard _objDbCustomerCard = new DbCustomerCard();

                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty )
                {
                    _objRes.status = "Failed";
                    _objRes.errorMessage = "Please Pass The Required Parameters.";
                    return _objRes;
                }
               
                _objRes = _objDbCustomerCard.EPX_Sale_Transaction(_objInput);
               
                return _objRes;

            }
            catch (Exception ex)
            {
                // Logs under the controller name AllarelApi with the method name second, not the
                // method name twice as most actions do.
                CommonMethods.ErrorLogEntryPanel("AllarelApi", "EPXSaveSaleTransaction", ex.Message, "0", "0", "Service Side");
                _objRes.status = "Error";
                _objRes.errorMessage = "Something Went Wrong !!";
                
            }
            // Reached only after the catch and returns the "Error" status set there.
            return _objRes;
        }

        /// <summary>
        /// Saves an EPX cancel record from the request body. It returns nothing, so callers see
        /// only the HTTP status.
        /// </summary>
        [System.Web.Http.HttpPost]
        public void TestEPXCancelSave(EPX_Cancel_Transaction objInput)
        {
            // Request.IsLocal() is false for calls from other machines. Those calls get 403
            // Forbidden before any DbCustomerCard work starts.
            if (!Request.IsLocal()) throw new System.Web.Http.HttpResponseException(System.Net.HttpStatusCode.Forbidden);
            DbCustomerCard _objDbCustomerCard = new DbCustomerCard();

            _objDbCustomerCard.EPX_Save_Cancel_Transaction(objInput);


        }

        /// <summary>
        /// Runs DbCustomerCard.EPX_Cancel_Transaction with three fixed literal arguments plus the
        /// request body, and returns its response as is.
        /// </summary>
        [System.Web.Http.HttpPost]
        public EPX_Cancel_Transaction_Response TestEPXCancel(EPX_Cancel_Transaction_Request objTestInput)
        {
            // Same local-only guard as above. There is no try/catch here, so an exception from the
            // cancel becomes a Web API error response rather than a status field.
            if (!Request.IsLocal()) throw new System.Web.Http.HttpResponseException(System.Net.HttpStatusCode.Forbidden);
            EPX_Cancel_Transaction_Response _objResponse = new EPX_Cancel_Transaction_Response();
            DbCustomerCard _objDbCustomerCard = new DbCustomerCard();
            _objResponse = _objDbCustomerCard.EPX_Cancel_Transaction("0", "", "1", objTestInput);
            return _objResponse;
        }


        #region
        /// <summary>
        /// Takes and returns ReturnORderDetailCheckOut2, passing it to
        /// SaveOrder.AppSaveOrderDetailsThird once both keys are present.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnORderDetailCheckOut2 SaveOrderDetailsThird(ReturnORderDetailCheckOut2 _objInput)
        {
            ReturnORderDetailCheckOut2 _objRes = new ReturnORderDetailCheckOut2();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }
                 _objRes=_objstore.AppSaveOrderDetailsThird(_objInput);
                 return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrderDetailsThird ", "SaveOrderDetailsThird()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.Status = "Failed";
                return _objRes;
            }
        }

        #endregion
        /// <summary>
        /// Cancels through SaveOrder.AppCancelCustomerOrderDetail, using a SaveOrder model as the
        /// input. Only the keys are checked here; any order identifiers in the input are passed on
        /// unchecked.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnOrderDetails CancelCustomerOrderDetail(SaveOrder _objInput)
        {
            ReturnOrderDetails _objRes = new ReturnOrderDetails();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }

                _objRes = _objstore.AppCancelCustomerOrderDetail(_objInput);
                return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("CancelCustomerOrderDetail ", "CancelCustomerOrderDetail", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.Status = "Failed";
                return _objRes;
            }
        }

        /// <summary>
        /// Same as the app cancel above but calls AppCancelCustomerOrderDetailWebsite. Both log as
        /// CancelCustomerOrderDetail from "Mobile Side", so the log alone does not show which one
        /// failed.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnOrderDetails CancelCustomerOrderDetailWebsite(SaveOrder _objInput)
        {
            ReturnOrderDetails _objRes = new ReturnOrderDetails();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }

                _objRes = _objstore.AppCancelCustomerOrderDetailWebsite(_objInput);
                return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("CancelCustomerOrderDetail ", "CancelCustomerOrderDetail", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.Status = "Failed";
                return _objRes;
            }
        }

        [System.Web.Http.HttpPost]
        public paymentcard ReturnCustomerPayment(paymentcard _objin)
        {
            DbCustomerCard _objDbCustomerCard = new DbCustomerCard();
            paymentcard _objRes = new paymentcard();
            int Status = 0;
            try
            {
                return _objRes;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ReturnCustPayment", "ReturnCustPayment", ex.Message, "0", "0", "servise Side");
                _objRes.ResponseToken = "fail";
                return _objRes;
            }
        }

        /// <summary>
        /// Returns order history detail from SaveOrder._GetOrderHostoryDetails after checking the
        /// keys. It takes the same OrderHostoryMaster input as the list action below.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnOrderHostoryMaster GetCustomerOrderHistoryDetail(OrderHostoryMaster _objInput)
        {
            ReturnOrderHostoryMaster _objRes = new ReturnOrderHostoryMaster();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.status = "Failed";
                    _objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }

                _objRes = _objstore._GetOrderHostoryDetails(_objInput);
                return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetCustoemrOrderHostoryDetail ", "GetCustoemrOrderHostoryDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.status = "Failed";
                return _objRes;
            }
        }

        /// <summary>
        /// Lists a customer's orders through SaveOrder._CutomerOrderHistory after checking the
        /// keys.
        /// </summary>
        [System.Web.Http.HttpPost]
        public ReturnCustomerORderostory GetCustomerOrderHistory(OrderHostoryMaster _objInput)
        {
            ReturnCustomerORderostory _objRes = new ReturnCustomerORderostory();
            List<OrderHostoryMaster> _objOrers = new List<OrderHostoryMaster>();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.status = "Failed";
                    _objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }

                _objRes = _objstore._CutomerOrderHistory(_objInput);

                return _objRes;
            }
            catch (Exception ex)
            {
                // Passes the request's CustomerID as the fourth log argument, where every other
                // action passes "0", so these log entries can be traced to a customer.
                CommonMethods.ErrorLogEntryPanel("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                _objRes.errorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.status = "Failed";
                return _objRes;
            }
        }

        [System.Web.Http.HttpPost]
        public ReturnORderDetailCheckOut2 SaveOrderDetailsSecond(ReturnOrderDetails _objInput)
        {
            ReturnORderDetailCheckOut2 _objRes = new ReturnORderDetailCheckOut2();
            SaveOrder _objstore = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objRes.Status = "Failed";
                    _objRes.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objRes;
                }

                return _objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveOrderDetailsSecond ", "SaveOrderDetailsSecond", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objRes.ErrorMessage = "Oppsss Something Is Going Wrong.";
                _objRes.Status = "Failed";
                return _objRes;
            }
        }

        /// <summary>
        /// Saves a review through SaveOrder.SaveReviewDetailByCustomer. No key or field checks are
        /// made before the call.
        /// </summary>
        [System.Web.Http.HttpPost]
        public Response<StoreProductDetails> ReviewByCustomer(StoreProductDetails _objin)
        {
            int Status = 0;
            Response<StoreProductDetails> _objRes = new Response<StoreProductDetails>();
            SaveOrder _objDbCustomerCard = new SaveOrder();
            try
            {
                _objRes = _objDbCustomerCard.SaveReviewDetailByCustomer(_objin);
                return _objRes;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ReviewByCustomer", "ReviewByCustomer", ex.Message, "0", _objin.AppKey, "Panel Side");
                _objRes.status = "Failed";
                _objRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                // On error, _objReturn is set to an empty list, so clients can loop over it
                // without checking for null.
                _objRes._objReturn = new List<StoreProductDetails>();
                return _objRes;
            }
        }

        /// <summary>
        /// Looks up stores through Store.GetStoreDetailsMilesWise after checking the keys. The
        /// whole input, including any location or distance fields, is passed on.
        /// </summary>
        [System.Web.Http.HttpPost]
        public Response<ReturnStoreDetails> GetStoreDetails(Store _objInput)
        {
            Response<ReturnStoreDetails> objRes = new Response<ReturnStoreDetails>();
            Store _objstore = new Store();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Please Pass The Required Parametrs.";
                    return objRes;
                }
                objRes = _objstore.GetStoreDetailsMilesWise(_objInput);
                return objRes;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetStoreDetails ", "GetStoreDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                objRes.status = "Error";
                objRes.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                // As in ReviewByCustomer, the error response carries an empty list rather than
                // null.
                objRes._objReturn = new List<ReturnStoreDetails>();
                return objRes;
            }
        }

        #endregion
    }
}
