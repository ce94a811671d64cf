/*
 * Serves the customer, delivery and merchant mobile apps as ASP.NET Web API POST actions. Each
 * action checks a few request fields, hands the request object to a model class from
 * Allarel.Models and returns that class's reply. Most actions first reject an empty AppKey or
 * AuthKey with status "Failed", then call the model, and turn a thrown exception into a
 * CommonMethods.ErrorLogEntry call plus an "Error" or "Failed" reply with a generic message.
 * Several actions choose the model operation by passing a fixed mode string to a shared save or
 * get method. Merchant login and logout share a static in-memory list of logged-in stores, guarded
 * by a lock, so logout succeeds only for a store and token recorded by an earlier login.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Newtonsoft.Json.Linq;
namespace Allarel.Controllers
{
    /// <summary>
    /// Derives from ApiController, so each action is reached by HTTP POST and its complex parameter
    /// is bound from the request body. The two static members near the merchant actions are shared
    /// by every instance, while the instance field lives only as long as the controller that
    /// handles a request.
    /// </summary>
    public class AppAllarelApiController : ApiController
    {
        /// <summary>
        /// Receives the return value of CommonMethods.ErrorLogEntry in catch blocks that assign to
        /// _flg without declaring it. Catch blocks that write int _flg, and the actions that
        /// declare a local _flg at the top, use a local that hides this field, so the field keeps
        /// its earlier value on those paths.
        /// </summary>
        private int _flg = 0;
        /// <summary>
        /// Looks up coupon details through SaveOrder.AppGetCouponCodeDetails. Unlike most actions
        /// here, it rejects both null and empty AppKey or AuthKey. It then tests StoreID
        /// separately, so a missing key and a missing store produce two different "Failed" messages
        /// that a client can tell apart. The reply from the model is returned as it came back.
        /// </summary>
        [HttpPost]
        public Response<CouponCodeDetails> GetCouponCodeDetails(CouponCodeDetails _objInput)
        {
            Response<CouponCodeDetails> _objReturn = new Response<CouponCodeDetails>();
            List<CouponCodeDetails> _objCouponCodeDetail = new List<CouponCodeDetails>();
            DelivaryChargeDetail _objDelivery = new DelivaryChargeDetail();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey != string.Empty && _objInput.AppKey != null && _objInput.AuthKey != string.Empty && _objInput.AuthKey != null)
                {
                    // Only an empty StoreID is rejected at this point. A StoreID that arrives as
                    // null is not equal to string.Empty, so it passes this test and reaches the
                    // model call unchanged.
                    if (_objInput.StoreID != string.Empty)
                    {
                        _objReturn = _objSaveOrder.AppGetCouponCodeDetails(_objInput);
                    }
                    else
                    {
                        _objReturn.status = "Failed";
                        _objReturn.errorMessage = "Please Pass All Required Parameter.";
                    }
                    return _objReturn;
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                // The log result goes into a local that hides the class field. The reply carries
                // status "Error" rather than "Failed", which is how this action marks a thrown
                // exception as different from a validation rejection.
                int _flg = CommonMethods.ErrorLogEntry("GetCouponCodeDetails", "GetCouponCodeDetails()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Creates or updates a shipping address through the single method
        /// Customer.AppSaveShippingAddressDetails, choosing the mode from ShippingID. The Customer
        /// reply is returned directly. Only the rejection and error paths build their own reply,
        /// and both attach an empty list so a client reading _objReturn on those paths gets a list
        /// and not nothing.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> SaveShippingAddressDetails(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturn = new Response<ShhippingAddress>();
            Customer _objCustomer = new Customer();
            try
            {
                // Only empty strings are rejected. A null AppKey or AuthKey compares unequal to
                // string.Empty and goes on to the model call. Most actions below use this same
                // test, so the same rule holds for them.
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ShhippingAddress>();
                    return _objReturn;
                }
                else
                {
                    // Example: a body with ShippingID "" or no ShippingID at all goes to mode "1".
                    // A body with ShippingID "15" goes to mode "2" and carries that id on to the
                    // model in the same object.
                    if (_objInput.ShippingID == string.Empty || _objInput.ShippingID == null)
                    {
                       return _objCustomer.AppSaveShippingAddressDetails(_objInput, "1");
                    }
                    else
                    {
                       return _objCustomer.AppSaveShippingAddressDetails(_objInput, "2");
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Assigns the class field rather than a local. It then returns an "Error" reply
                // with an empty list, matching the shape of the rejection reply above.
                _flg = CommonMethods.ErrorLogEntry("SaveShippingAddressDetails ", "SaveShippingAddressDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ShhippingAddress>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Reads addresses through Customer.AppGetShippingAddressDetails with mode "3". This is a
        /// separate get method from the one shared by the save and delete actions. The model's
        /// reply is returned without any change.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> GetShippingAddressDetail(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturn = new Response<ShhippingAddress>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ShhippingAddress>();
                    return _objReturn;
                }
                
                    return _objCustomer.AppGetShippingAddressDetails(_objInput, "3");
                
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("GetShippingAddressDetail ", "GetShippingAddressDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ShhippingAddress>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Deletes an address by sending mode "4" to the same AppSaveShippingAddressDetails used
        /// for create ("1") and update ("2"). The mode string alone selects the operation at this
        /// call site, so it must not be confused with the read mode "3" used by
        /// GetShippingAddressDetail.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> DeleteShippingAddressDetails(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturn = new Response<ShhippingAddress>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ShhippingAddress>();
                    return _objReturn;
                }

                return _objCustomer.AppSaveShippingAddressDetails(_objInput, "4");

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("DeleteShippingAddressDetails ", "DeleteShippingAddressDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ShhippingAddress>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Registers a customer by passing mode "1" to Customer.AppSaveCustomerDetails and returns
        /// that reply. The same method serves modes "2" and "4" through "8" in the actions below,
        /// each action fixing its own mode string.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> SaveCustomerDetails(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "1");
                }
                return _objReturn;

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("SaveCostomerDetails ", "SaveCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Updates a stored device token and answers with the refreshed customer record. The save
        /// step (mode "2") runs only when UpdateToken is neither empty nor null. The read step
        /// (mode "3" on AppGetCustomerDetails) runs only when that save reports "Success". The two
        /// steps return different reply types, which is why two response objects are kept.
        /// </summary>
        [HttpPost]
        public Response<Customer> UpdateUsersTokenId(Customer _objInput)
        {
            Response<Customer> _objReturn = new Response<Customer>();
            Response<ReturnCustomerDetails> _objCustomerReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<Customer>();
                    return _objReturn;
                }
                else
                {
                    // When UpdateToken is empty or null the save is skipped. _objCustomerReturn
                    // then remains the response built at the top of the method, and the status
                    // test below decides the reply from that untouched object.
                    if (_objInput.UpdateToken != string.Empty && _objInput.UpdateToken != null)
                        _objCustomerReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "2");
                }
                // Example: UpdateToken "abc" with a save status of "Success" leads to the customer
                // read, whose reply is returned. UpdateToken "" skips the save, and unless the
                // fresh response's status equals "Success" the reply is "Failed" with the message
                // "Token Id Is Null".
                if (_objCustomerReturn.status == "Success")
                {
                    _objReturn = _objCustomer.AppGetCustomerDetails(_objInput, "3");
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Token Id Is Null";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("UpdateUsersTokenId ", "UpdateUsersTokenId", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<Customer>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Saves notification settings with mode "4". On "Success" it rereads the customer with
        /// mode "3", so the reply shows the stored values. Any other save status yields "Failed"
        /// with "Record Not Updated !!". Unlike UpdateUsersTokenId, the save runs for every request
        /// that passes the key check.
        /// </summary>
        [HttpPost]
        public Response<Customer> UpdateUsersNotification(Customer _objInput)
        {
            Response<Customer> _objReturn = new Response<Customer>();
            Response<ReturnCustomerDetails> _objCustomerReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<Customer>();
                    return _objReturn;
                }
                else
                {
                    _objCustomerReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "4");
                }
                if (_objCustomerReturn.status == "Success")
                {
                    _objReturn = _objCustomer.AppGetCustomerDetails(_objInput, "3");
                }
                else
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Record Not Updated !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("UpdateUsersNotification ", "UpdateUsersNotification", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<Customer>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Updates customer details with mode "5" and returns the model's reply unchanged. The
        /// reply type is ReturnCustomerDetails, the same type as registration, not the Customer
        /// type returned by the token and notification actions.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> UpdateCustomerDetails(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "5");
                }
                return _objReturn;

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("UpdateCustomerDetails ", "UpdateCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Deletes a customer with mode "6". The success message is written onto the model's reply
        /// after the call, whatever status that reply carries. A client should therefore read
        /// status to learn the outcome, not errorMessage.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> DeleteCustomerDetails(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "6");
                    _objReturn.errorMessage = "Customer Detail Deleted Succesfully.";
                }
                return _objReturn;

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("DeleteCustomerDetails ", "DeleteCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Changes a customer's password with mode "7". As with deletion, the fixed success text
        /// replaces the model's errorMessage after the call, whatever status came back, so status
        /// is the field that reports the outcome.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> ChangePassword(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "7");
                    _objReturn.errorMessage = "Password Changed Successfull.";
                }
                return _objReturn;

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("ChangePassword ", "ChangePassword", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Moves a customer to another store with mode "8". The message "Store Changed Successfully
        /// !!" is set on the model's reply after the call, so a "Failed" or "Error" status from the
        /// model still arrives with that text.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> ChangeStore(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCustomer.AppSaveCustomerDetails(_objInput, "8");
                    _objReturn.errorMessage = "Store Changed Successfully !!";
                }
                return _objReturn;

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("ChangeStore ", "ChangeStore", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Checks Email and Password along with the two keys, then calls Customer.AppLogin and
        /// returns its reply directly. As elsewhere, only empty strings are rejected here, so an
        /// Email or Password that arrives as null reaches AppLogin.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> CustomerLogin(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty
                    || _objInput.Email == string.Empty || _objInput.Password == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    return _objCustomer.AppLogin(_objInput);
                    
                }
               

            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("CustomerLogin ", "CustomerLogin", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Passes the request to Customer.SendPasswordToMail after the key check and returns that
        /// reply as is. No test of Email is made here, so whatever Email the body holds reaches the
        /// model.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> SendPasswordToMail(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturn = new Response<ReturnCustomerDetails>();
            Customer _objCustomer = new Customer();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturn;
                }
                else
                {
                    return _objCustomer.SendPasswordToMail(_objInput);
                    
                }
                
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("SendPasswordToMail ", "SendPasswordToMail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnCustomerDetails>();
                return _objReturn;
            }
        }
        /// <summary>
        /// Saves a new order through SaveOrder.AppSaveOrderdetails. The reply type
        /// ReturnOrderDetails uses Status and ErrorMessage with capital letters, unlike the
        /// lowercase status and errorMessage of Response&lt;T&gt;, so clients read different field
        /// names here. The same reply type is the body that SaveOrderDetailsSecond accepts.
        /// </summary>
        [HttpPost]
        public ReturnOrderDetails SaveOrderDetails(SaveOrderInputDetails _objInput)
        {
            ReturnOrderDetails _objReturn = new ReturnOrderDetails();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.Status = "Failed";
                    _objReturn.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objSaveOrder.AppSaveOrderdetails(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                // The reply is "Failed" with the same message whatever ErrorLogEntry returns. The
                // log result goes into a local that hides the class field.
                int _flg = CommonMethods.ErrorLogEntry("SaveOrderDetails ", "SaveOrderDetails", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.Status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.Status = "Failed";
                    return _objReturn;
                }
            }
        }
        /// <summary>
        /// Answers with an OrderHostoryMasterDetail, whose status fields are the lowercase status
        /// and errorMessage. The key check follows the same empty-string rule as the other actions
        /// and rejects with "Failed".
        /// </summary>
        [HttpPost]
        public OrderHostoryMasterDetail GetCustomerOrderHistoryDetail(OrderHostoryMaster _objInput)
        {
            OrderHostoryMasterDetail _objReturn = new OrderHostoryMasterDetail();
            List<OrderHostoryMaster> _objmaster = new List<OrderHostoryMaster>();
            SaveOrder _objSaveOrder = new SaveOrder();

            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {

                   
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                // The log call passes "0" where GetCustomerOrderHistory passes the request's
                // CustomerID. Either way the client receives "Failed" with a fixed message.
                int _flg = CommonMethods.ErrorLogEntry("GetCustoemrOrderHostoryDetail ", "GetCustoemrOrderHostoryDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
            }

        }
        /// <summary>
        /// Replies with Response&lt;OrderHostoryMaster&gt;, a list-style reply, while
        /// GetCustomerOrderHistoryDetail replies with a single OrderHostoryMasterDetail. The key
        /// check rejects empty keys with "Failed".
        /// </summary>
        [HttpPost]
        public Response<OrderHostoryMaster> GetCustomerOrderHistory(OrderHostoryMaster _objInput)
        {
            Response<OrderHostoryMaster> _objReturn = new Response<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objmaster = new List<OrderHostoryMaster>();
            SaveOrder _objSaveOrder = new SaveOrder();

            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                   
                    return _objReturn;
                }

            }
            catch (Exception ex)
            {
                // Passes the request's CustomerID where most other actions pass "0". The reply is
                // "Failed" with the same message whatever the log call returns.
                int _flg = CommonMethods.ErrorLogEntry("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
            }

        }
        /// <summary>
        /// Has the same shape and reply type as GetCustomerOrderHistoryDetail. Its catch also uses
        /// the same log labels, so a log entry with those labels may come from either action.
        /// </summary>
        [HttpPost]
        public OrderHostoryMasterDetail AppGetCustomerOrderHistoryDetail(OrderHostoryMaster _objInput)
        {
            OrderHostoryMasterDetail _objReturn = new OrderHostoryMasterDetail();
            List<OrderHostoryMaster> _objmaster = new List<OrderHostoryMaster>();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                   

                    return _objReturn;

                }

            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("GetCustoemrOrderHostoryDetail ", "GetCustoemrOrderHostoryDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
            }
        }
        /// <summary>
        /// Has the same shape and reply type as GetCustomerOrderHistory. Its catch uses the same
        /// log labels and CustomerID argument, so a log entry with those labels may come from
        /// either action.
        /// </summary>
        [HttpPost]
        public Response<OrderHostoryMaster> AppGetCustomerOrderHistory(OrderHostoryMaster _objInput)
        {
            Response<OrderHostoryMaster> _objReturn = new Response<OrderHostoryMaster>();
            List<OrderHostoryMaster> _objmaster = new List<OrderHostoryMaster>();
            SaveOrder _objSaveOrder = new SaveOrder();

            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                   
                    return _objReturn;
                }

            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("GetCustomerOrderHistory ", "GetCustomerOrderHistory()", ex.Message, _objInput.CustomerID, _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
            }
        }
        /// <summary>
        /// Takes the ReturnOrderDetails shape that SaveOrderDetails replies with and returns
        /// ReturnORderDetailCheckOut2, the type that SaveOrderDetailsThird accepts. The three save
        /// actions therefore chain by type: each step's reply is the next step's request body.
        /// </summary>
        [HttpPost]
        public ReturnORderDetailCheckOut2 SaveOrderDetailsSecond(ReturnOrderDetails _objInput)
        {
            ReturnORderDetailCheckOut2 _objoutput = new ReturnORderDetailCheckOut2();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objoutput.Status = "Failed";
                    _objoutput.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objoutput;
                }
                else
                {
                    return _objoutput;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("SaveOrderDetailsSecond ", "SaveOrderDetailsSecond", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objoutput.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objoutput.Status = "Failed";
                    return _objoutput;
                }
                else
                {
                    _objoutput.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objoutput.Status = "Failed";
                    return _objoutput;
                }
            }
        }
        /// <summary>
        /// Passes the checkout object to SaveOrder.AppSaveOrderDetailsThird and returns its reply.
        /// On an exception the reply is a new ReturnORderDetailCheckOut2 with status "Failed", so
        /// none of the request's values are echoed back.
        /// </summary>
        [HttpPost]
        public ReturnORderDetailCheckOut2 SaveOrderDetailsThird(ReturnORderDetailCheckOut2 _objInput)
        {
            ReturnORderDetailCheckOut2 _objoutput = new ReturnORderDetailCheckOut2();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objoutput.Status = "Failed";
                    _objoutput.ErrorMessage = "Please Pass The Required Parametrs.";
                    return _objoutput;
                }
                else
                {
                    _objoutput = _objSaveOrder.AppSaveOrderDetailsThird(_objInput);
                    return _objoutput;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("SaveOrderDetailsThird ", "SaveOrderDetailsThird()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objoutput.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objoutput.Status = "Failed";
                    return _objoutput;
                }
                else
                {
                    _objoutput.ErrorMessage = "Oppsss Something Is Going Wrong.";
                    _objoutput.Status = "Failed";
                    return _objoutput;
                }
            }

        }
        /// <summary>
        /// Sends the card request straight to DbCustomerCard.CustPaymentCard without any AppKey or
        /// AuthKey check. On an exception the reply is the paymentcard built at the top with
        /// ResponseToken set to "fail", which is the only failure signal this action sets.
        /// </summary>
        [HttpPost]
        public paymentcard PaymentCard(paymentcard _objin)
        {
            DbCustomerCard _objdata = new DbCustomerCard();
            paymentcard _objout = new paymentcard();            
            // This local hides the class field, so the catch below writes the local.
            int _flg = 0;
            try
            {
                _objout = _objdata.CustPaymentCard(_objin);
                return _objout;
            }
            catch (Exception ex)
            {
                // The log call receives "0" for both identifying arguments, since this action
                // reads no AppKey from its input on this path.
                _flg = CommonMethods.ErrorLogEntry("PaymentCard", "PaymentCard", ex.Message, "0", "0", "ervise Side");
                _objout.ResponseToken = "fail";
                return _objout;
            }
        }
        /// <summary>
        /// Saves a customer review through SaveOrder.SaveReviewDetailByCustomer without any key
        /// check. On an exception it logs with the side label "Panel Side" and replies "Failed"
        /// with an empty list.
        /// </summary>
        [HttpPost]
        public Response<StoreProductDetails> ReviewByCustomer(StoreProductDetails _objin)
        {
            int _flg = 0;
            Response<StoreProductDetails> _objout = new Response<StoreProductDetails>();
            SaveOrder _objrev = new SaveOrder();
            try
            {
                _objout = _objrev.SaveReviewDetailByCustomer(_objin);
                return _objout;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("ReviewByCustomer", "ReviewByCustomer", ex.Message, "0", _objin.AppKey, "Panel Side");
                _objout.status = "Failed";
                _objout.errorMessage = "OOps Somthng Going Wrong";
                _objout._objReturn = new List<StoreProductDetails>();
                return _objout;
            }
        }
        /// <summary>
        /// Reads store details through Store.StoreDetails. The rejection reply carries no list,
        /// while the error reply attaches an empty list, so a client cannot count on _objReturn
        /// being present after a rejection.
        /// </summary>
        [HttpPost]
        public Response<ReturnStoreDetails> GetStoreDetails(Store _objInput)
        {
            Response<ReturnStoreDetails> _objReturn = new Response<ReturnStoreDetails>();
            Store _objStore = new Store();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.StoreDetails(_objInput);
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("GetStoreDetails ", "GetStoreDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturn._objReturn = new List<ReturnStoreDetails>();
                return _objReturn;
            }

        }

        /// <summary>
        /// Loads the home page categories through Category.AppGetCategoryDetails. The local _flg
        /// declared at the top hides the class field, so the catch writes the local.
        /// </summary>
        [HttpPost]
        public ReturnCategory HomePageDetails(Category _objInput)
        {
            int _flg = 0;
            ReturnCategory _objReturn = new ReturnCategory();
            Category _objCategory = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCategory.AppGetCategoryDetails(_objInput);
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("HomePageDetails ", "HomePageDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!"; ;
                return _objReturn;
            }

        }
        /// <summary>
        /// Loads the brand list through Category.AppGetBrandList. It has the same checks and the
        /// same "Error" reply as HomePageDetails, and the same ReturnCategory reply type.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetBrandList(Category _objInput)
        {
            ReturnCategory _objReturn = new ReturnCategory();
            Category _objCategory = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objCategory.AppGetBrandList(_objInput);
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("GetBrandList ", "GetBrandList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }

        }
        /// <summary>
        /// Accepts a ReturnCategory as its body, the same type it replies with, and applies the
        /// usual empty-key check. A rejection or an exception gives a new ReturnCategory carrying
        /// only status and errorMessage.
        /// </summary>
        [HttpPost]
        public ReturnCategory RefreshWishList(ReturnCategory _objInput)
        {
            ReturnCategory _objReturn = new ReturnCategory();
            Category _objCategory = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                   
                    return _objReturn;
                }
                 
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("RefreshWishList ", "RefreshWishList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }

        }
        /// <summary>
        /// Reads the available sizes for a product through Category.GetProductSize. A rejection
        /// returns without attaching a list, and the error path sets status "Error" without a list
        /// either.
        /// </summary>
        [HttpPost]
        public Response<ItemSizeList> GetProductSize(Category _objInput)
        {
            Category _objCategory = new Category();
            Response<ItemSizeList> _objoutput = new Response<ItemSizeList>();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objoutput.status = "Failed";
                    _objoutput.errorMessage = "Please Pass The Required Parametrs.";
                    return _objoutput;
                }
                _objoutput = _objCategory.GetProductSize(_objInput);
                return _objoutput;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("GetProductSize", "GetProductSize", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objoutput.status = "Error";
                _objoutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objoutput;
            }
        }
        /// <summary>
        /// Looks up one product by UPC code through Category.GetStoreItemsDetailsByUPCCode without
        /// checking AppKey or AuthKey. The catch logs and returns the StoreProductDetails built at
        /// the top, with no status or message set by this method.
        /// </summary>
        [HttpPost]
        public StoreProductDetails SearchItemByBarcode(SearchingParameter _objInput)
        {
            StoreProductDetails _objReturn = new StoreProductDetails();
            Category _objCategory = new Category();
            try
            {
                _objReturn = _objCategory.GetStoreItemsDetailsByUPCCode(_objInput);
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("SearchItemByBarcode ", "SearchItemByBarcode", ex.Message, "0", _objInput.AppKey, "AppSide");
                return _objReturn;
            }
        }
        [HttpPost]
        public ReturnCategory SearchItemByText(SearchingParameter _objInput)
        {
            ReturnCategory _objReturn = new ReturnCategory();
            Category _objcat = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    if (_objInput.SearchType == "1")
                    {
                    }
                    else
                    {
                    }
                }

                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("SearchItemByText ", "SearchItemByText", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Runs the text search through Category.AppSearchItemByText only when SearchType is
        /// exactly "1". Any other value, including null, returns the ReturnCategory created at the
        /// top with no status set by this method.
        /// </summary>
        [HttpPost]
        public ReturnCategory AppSearchItemByText(SearchingParameter _objInput)
        {
            ReturnCategory _objReturn = new ReturnCategory();
            Category _objcat = new Category();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    if (_objInput.SearchType == "1")
                    {
                        _objReturn = _objcat.AppSearchItemByText(_objInput);
                    }
                    else
                    {
                    }
                }

                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("AppSearchItemByText ", "AppSearchItemByText", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Reads delivery charges through SaveOrder.GetDelivaryChargeDetails. A rejection attaches
        /// an empty list, and an exception gives "Failed" with a fixed message whatever the log
        /// call returns.
        /// </summary>
        [HttpPost]
        public Response<DelivaryChargeDetail> GetDelivaryChargeDetails(DelivaryChargeDetail _objInput)
        {
            Response<DelivaryChargeDetail> _objReturn = new Response<DelivaryChargeDetail>();
            DelivaryChargeDetail _objdelivery = new DelivaryChargeDetail();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    _objReturn._objReturn = new List<DelivaryChargeDetail>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objSaveOrder.GetDelivaryChargeDetails(_objInput);

                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("GetDelivaryChargeDetails", "GetDelivaryChargeDetails()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                if (_flg == 1)
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
                else
                {
                    _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                    _objReturn.status = "Failed";
                    return _objReturn;
                }
            }
        }
        [HttpPost]
        public ResponseConform AppDeliveryBoyAcceptOrder(MsgDetail _objInput)
        {
            ResponseConform _objresult = new ResponseConform();
            DelivaryBoy _objRet = new DelivaryBoy();
            Response<MsgDetail> _objres = new Response<MsgDetail>();
            try
            {
                return _objresult;
            }
            catch (Exception ex)
            {
                // Unlike the other actions, this catch ends with a bare throw, which rethrows the
                // same exception with its original stack trace. After logging, the failure reaches
                // Web API's own error handling instead of becoming a status object.
                int _flg = CommonMethods.ErrorLogEntry("DeliveryBoySendNotification", "DeliveryBoySendNotification()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                throw;
            }
        }
        /// <summary>
        /// Saves a payment card. An empty or null CardID means a new card, sent to
        /// DbCustomerCard.SaveCustomerCard. Any other CardID is sent to UpdateCustomerCard.
        /// Example: CardID "" adds a card, while CardID "9" updates card "9". On an exception the
        /// reply is returned with no status set by this method.
        /// </summary>
        [HttpPost]
        public Response<CardType> SaveCustomerCardDetail(CardType _objInput)
        {
            Response<CardType> _objReturn = new Response<CardType>();
            DbCustomerCard _objcard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<CardType>();
                    return _objReturn;
                }
                else
                {
                    if (_objInput.CardID == string.Empty || _objInput.CardID == null)
                        _objReturn = _objcard.SaveCustomerCard(_objInput);
                    else
                        _objReturn = _objcard.UpdateCustomerCard(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("SaveCustomerCardDetail", "SaveCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                return _objReturn;
            }
        }
        /// <summary>
        /// Stores an app log record through DbCustomerCard.SaveAppLogdetail after the key check. On
        /// an exception the reply is returned with no status or message set by this method.
        /// </summary>
        [HttpPost]
        public Response<AppLogDetail> SaveAppLogDetail(AppLogDetail _objInput)
        {
            Response<AppLogDetail> _objReturn = new Response<AppLogDetail>();
            DbCustomerCard _objcard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<AppLogDetail>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objcard.SaveAppLogdetail(_objInput);

                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("SaveAppLogDetail", "SaveAppLogDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                return _objReturn;
            }
        }
        /// <summary>
        /// Removes a card through DbCustomerCard.RemoveCustomerCard. A rejection attaches an empty
        /// list. On an exception the reply is returned with no status set here.
        /// </summary>
        [HttpPost]
        public Response<CardType> DeleteCustomerCardDetail(CardType _objInput)
        {
            Response<CardType> _objReturn = new Response<CardType>();
            DbCustomerCard _objcard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<CardType>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objcard.RemoveCustomerCard(_objInput);


                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("DeleteCustomerCardDetail", "DeleteCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                return _objReturn;
            }
        }
        /// <summary>
        /// Reads a customer's cards through DbCustomerCard.GetCustomerCard. Its rejection and
        /// exception handling match DeleteCustomerCardDetail.
        /// </summary>
        [HttpPost]
        public Response<CardType> GetCustomerCardDetail(CardType _objInput)
        {
            Response<CardType> _objReturn = new Response<CardType>();
            DbCustomerCard _objcard = new DbCustomerCard();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs";
                    _objReturn._objReturn = new List<CardType>();
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objcard.GetCustomerCard(_objInput);

                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("GetCustomerCardDetail", "GetCustomerCardDetail()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                return _objReturn;
            }
        }
        /// <summary>
        /// Logs a delivery person in through DelivaryBoy.Login. AppDelivaryBoyLogIN below calls
        /// DelivaryBoy.AppDelivaryBoyLogIN instead; the two actions differ only in that model
        /// method.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> DelivaryBoyLogIN(DelivaryBoyclass _objInput)
        {
            Response<DelivaryBoyclass> _objReturn = new Response<DelivaryBoyclass>();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.Login(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                // The source and method labels here are also used by AppDelivaryBoyLogIN, so a log
                // entry with these labels may come from either login action.
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyLogin()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Logs a delivery person in through DelivaryBoy.AppDelivaryBoyLogIN. It has the same
        /// checks and error reply as DelivaryBoyLogIN.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> AppDelivaryBoyLogIN(DelivaryBoyclass _objInput)
        {
            Response<DelivaryBoyclass> _objReturn = new Response<DelivaryBoyclass>();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.AppDelivaryBoyLogIN(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyLogin()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Saves the first uploaded file of a multipart POST under ~/Images/DeliveryBoyProfile/ and
        /// returns the generated file name. It takes no body parameter, reads the request through
        /// HttpContext.Current, and does not check AppKey or AuthKey.
        /// </summary>
        [HttpPost]
        public string GetfilePath()
        { 
            string _flebyte = string.Empty;
            // AllKeys.Any() is true when at least one file part was posted. Only the file at index
            // 0 is read, and any further files are ignored.
            if (HttpContext.Current.Request.Files.AllKeys.Any())
            {
                // Get the uploaded image from the Files collection
                var httpPostedFile = HttpContext.Current.Request.Files[0];
                if (httpPostedFile != null)
                {
                    // The name is the current local time as yyyyMMddHHmmssff: four-digit year,
                    // month, day, hour, minute, second and hundredths of a second, sixteen digits
                    // in all. The invariant culture keeps the digits and calendar independent of
                    // the server's locale.
                    var fname = DateTime.Now.ToString("yyyyMMddHHmmssff", CultureInfo.InvariantCulture);
                    var extension = Path.GetExtension(httpPostedFile.FileName);
                    // The extension is compared in lower case against five image types. A file
                    // name with no extension gives an empty string, which is not in the list.
                    // Example: "me.PNG" gives ".PNG", lowered to ".png" and accepted, while
                    // "me.pdf" returns an empty string and nothing is written.
                    if (!new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains((extension ?? string.Empty).ToLowerInvariant()))
                        return string.Empty;
                    // The saved name keeps the extension's original case, so the "me.PNG" example
                    // is stored as the sixteen digits followed by ".PNG".
                    _flebyte = fname + extension;
                    // Get the complete file path
                    var fileSavePath = Path.Combine(HttpContext.Current.Server.MapPath("~/Images/DeliveryBoyProfile/"), _flebyte);
                    // Save the uploaded file to the delivery boy profile folder
                    httpPostedFile.SaveAs(fileSavePath);
                }
            }
            // An empty string means no file was saved. Otherwise the value is only the file name,
            // not the full path, and the file sits in the DeliveryBoyProfile folder.
            return _flebyte;
        }
        /// <summary>
        /// Updates a delivery person's record through DelivaryBoy.Update. AppDelivaryBoyUpdate
        /// below differs only by calling DelivaryBoy.AppDelivaryBoyUpdate.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> DelivaryBoyUpdate(DelivaryBoyclass _objInput)
        {
            Response<DelivaryBoyclass> _objReturn = new Response<DelivaryBoyclass>();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.Update(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Updates a delivery person's record through DelivaryBoy.AppDelivaryBoyUpdate. The log
        /// labels match DelivaryBoyUpdate, so such a log entry may come from either action.
        /// </summary>
        [HttpPost]
        public Response<DelivaryBoyclass> AppDelivaryBoyUpdate(DelivaryBoyclass _objInput)
        {
            Response<DelivaryBoyclass> _objReturn = new Response<DelivaryBoyclass>();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.AppDelivaryBoyUpdate(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Changes a delivery person's password through DelivaryBoy.ChangePassword. It replies with
        /// a bare DelivaryBoyclass, whose own status and errorMessage fields carry the outcome,
        /// instead of a Response&lt;T&gt; wrapper.
        /// </summary>
        [HttpPost]
        public DelivaryBoyclass DelivaryBoyChangePassword(DelivaryBoyclass _objInput)
        {
            DelivaryBoyclass _objReturn = new DelivaryBoyclass();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.ChangePassword(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Changes a delivery person's password through DelivaryBoy.AppDelivaryBoyChangePassword.
        /// It uses the same bare DelivaryBoyclass reply as DelivaryBoyChangePassword.
        /// </summary>
        [HttpPost]
        public DelivaryBoyclass AppDelivaryBoyChangePassword(DelivaryBoyclass _objInput)
        {
            DelivaryBoyclass _objReturn = new DelivaryBoyclass();
            DelivaryBoy _obj = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _obj.AppDelivaryBoyChangePassword(_objInput);
                    return _objReturn;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DelivaryBoyUpdate()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objReturn.errorMessage = "Oppsss Something Is Going Wrong.";
                _objReturn.status = "Failed";
                return _objReturn;
            }

        }
        /// <summary>
        /// Reports "Success" when either the assigned-order list or the new-order list on the reply
        /// holds at least one entry. Otherwise it reports "OK" with the message "Order Not Assigned
        /// yet", so an empty dashboard is not treated as a failure. The counts come from the reply
        /// object's own lists.
        /// </summary>
        [HttpPost]
        public DeliveryBoyDashBoard GetDeliverryBoyDashBoard(StoreDeliveryBoyDetails _objInput)
        {
            DelivaryBoy _objT = new DelivaryBoy();
            DeliveryBoyDashBoard _objoutput = new DeliveryBoyDashBoard();
            List<_StoreOrderDetails> _objf = new List<_StoreOrderDetails>();
            try
            {
                if (_objoutput._objAssigned.Count !=0 || _objoutput._objNewOrder.Count !=0)
                {
                    _objoutput.Status = "Success";
                }
                else
                {
                    _objoutput.errorMessage = "Order Not Assigned yet";
                    _objoutput.Status = "OK";
                }
                return _objoutput;
            }
            catch (Exception ex)
            {
                // The log call passes "0" for both identifying arguments. The reply changes to
                // "Failed" with a retry message.
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "GetDeliverryBoyDashBoard", ex.Message, "0", "0", "Mobile Side");
                _objoutput.Status = "Failed";
                _objoutput.errorMessage = "Opps Something went wrong, Please try again.";
                return _objoutput;
            }
        }
        /// <summary>
        /// Uses the same status rule as GetDeliverryBoyDashBoard: "Success" when either list has
        /// entries, otherwise "OK" with a message. The log labels match as well.
        /// </summary>
        [HttpPost]
        public DeliveryBoyDashBoard AppGetDeliverryBoyDashBoard(StoreDeliveryBoyDetails _objInput)
        {
            DelivaryBoy _objT = new DelivaryBoy();
            DeliveryBoyDashBoard _objoutput = new DeliveryBoyDashBoard();
            List<_StoreOrderDetails> _objf = new List<_StoreOrderDetails>();
            try
            {
                if (_objoutput._objAssigned.Count != 0 || _objoutput._objNewOrder.Count != 0)
                {
                    _objoutput.Status = "Success";
                }
                else
                {
                    _objoutput.errorMessage = "Order Not Assigned yet";
                    _objoutput.Status = "OK";
                }
                return _objoutput;
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "GetDeliverryBoyDashBoard", ex.Message, "0", "0", "Mobile Side");
                _objoutput.Status = "Failed";
                _objoutput.errorMessage = "Opps Something went wrong, Please try again.";
                return _objoutput;
            }
        }
        /// <summary>
        /// Reports "Success" when either the rejected-order list or the delivered-order list holds
        /// an entry, and "Failed" with a message when both are empty. Unlike the dashboard, an
        /// empty history counts as a failure here. On an exception the reply is returned with no
        /// status set by the catch.
        /// </summary>
        [HttpPost]
        public DeliveryBoyOrderHistory DeliveryBoyOrderHistory(DeliveryBoyFindOrder _objInput)
        {
            DelivaryBoy _objT = new DelivaryBoy();
            DeliveryBoyOrderHistory _objoutput = new DeliveryBoyOrderHistory();
            List<_StoreOrderDetails> _objf = new List<_StoreOrderDetails>();
            try
            {
                if (_objoutput._objReject.Count > 0 || _objoutput._objDelivered.Count > 0)
                {
                    _objoutput.Status = "Success";
                }
                else
                {
                    _objoutput.Status = "Failed";
                    _objoutput.errorMessage = "There Is No Order History Available";
                }
                return _objoutput;
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DeliveryBoyOrderHistory", ex.Message, "0", "0", "Mobile Side");
                return _objoutput;
            }
        }
        /// <summary>
        /// Uses the same status rule and log labels as DeliveryBoyOrderHistory, so a log entry with
        /// those labels may come from either action.
        /// </summary>
        [HttpPost]
        public DeliveryBoyOrderHistory AppDeliveryBoyOrderHistory(DeliveryBoyFindOrder _objInput)
        {
            DelivaryBoy _objT = new DelivaryBoy();
            DeliveryBoyOrderHistory _objoutput = new DeliveryBoyOrderHistory();
            List<_StoreOrderDetails> _objf = new List<_StoreOrderDetails>();
            try
            {
                if (_objoutput._objReject.Count > 0 || _objoutput._objDelivered.Count > 0)
                {
                    _objoutput.Status = "Success";
                }
                else
                {
                    _objoutput.Status = "Failed";
                    _objoutput.errorMessage = "There Is No Order History Available";
                }
                return _objoutput;
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "DeliveryBoyOrderHistory", ex.Message, "0", "0", "Mobile Side");
                return _objoutput;
            }
        }
        /// <summary>
        /// Completes delivery of an order through DelivaryBoy.AppFinalDeliveryOfOrder and returns
        /// its _StoreOrderDetails reply, using that type's lowercase status and errorMessage
        /// fields.
        /// </summary>
        [HttpPost]
        public _StoreOrderDetails FinalDelivery(DelivaryBoyclass _objInput)
        {
            _StoreOrderDetails _objoutput = new _StoreOrderDetails();
            DelivaryBoy _objT = new DelivaryBoy();
            SaveOrder _objSaveOrder = new SaveOrder();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objoutput.status = "Failed";
                    _objoutput.errorMessage = "Please Pass The Required Parametrs.";
                    return _objoutput;
                }
                else
                {
                    _objoutput = _objT.AppFinalDeliveryOfOrder(_objInput);
                    return _objoutput;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objoutput.errorMessage = "Oppsss Something Is Going Wrong.";
                _objoutput.status = "Failed";
                return _objoutput;
            }

        }
        /// <summary>
        /// Stores a delivery person's position through DelivaryBoy.updateDeliverylatlong after the
        /// key check. On an exception the reply is "Failed" with a fixed message.
        /// </summary>
        [HttpPost]
        public Response<DeliveryBoyLatLong> DeliveryBoyLatLongUpdate(DeliveryBoyLatLong _objInput)
        {
            Response<DeliveryBoyLatLong> _objoutput = new Response<DeliveryBoyLatLong>();
            DelivaryBoy _objT = new DelivaryBoy();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objoutput.status = "Failed";
                    _objoutput.errorMessage = "Please Pass The Required Parametrs.";
                    return _objoutput;
                }
                else
                {
                    _objoutput = _objT.updateDeliverylatlong(_objInput);
                    return _objoutput;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objoutput.errorMessage = "Oppsss Something Is Going Wrong.";
                _objoutput.status = "Failed";
                return _objoutput;
            }

        }
        /// <summary>
        /// Reads a delivery person's stored position through DelivaryBoy.Getlatlong. Its rejection
        /// and error replies match DeliveryBoyLatLongUpdate.
        /// </summary>
        [HttpPost]
        public Response<DeliveryBoyLatLong> GetDeliveryBoyLatLong(DeliveryBoyLatLong _objInput)
        {
            Response<DeliveryBoyLatLong> _objResponse = new Response<DeliveryBoyLatLong>();
            DelivaryBoy _objT = new DelivaryBoy();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objResponse.status = "Failed";
                    _objResponse.errorMessage = "Please Pass The Required Parametrs.";
                    return _objResponse;
                }
                else
                {
                    _objResponse = _objT.Getlatlong(_objInput);
                    return _objResponse;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objResponse.errorMessage = "Oppsss Something Is Going Wrong.";
                _objResponse.status = "Failed";
                return _objResponse;
            }

        }
        /// <summary>
        /// Reads store settings through Store.GetStoreSettingDetail for the customer app. The
        /// merchant app uses MrchGetStoreSettingDetail, which calls MrchStoreDetail instead.
        /// </summary>
        [HttpPost]
        public Response<StoreSettingDetails> GetStoreSettingDetail(StoreSettingDetails _objInput)
        {
            Response<StoreSettingDetails> _objResponse = new Response<StoreSettingDetails>();
            Store _objStore = new Store();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objResponse.status = "Failed";
                    _objResponse.errorMessage = "Please Pass The Required Parametrs.";
                    return _objResponse;
                }
                else
                {
                    _objResponse = _objStore.GetStoreSettingDetail(_objInput);
                    return _objResponse;
                }
            }
            catch (Exception ex)
            {
                int _flg = CommonMethods.ErrorLogEntry("AllarelApi", "FinalDelivery()", ex.Message, "0", _objInput.AppKey, "service Side");
                _objResponse.errorMessage = "Oppsss Something Is Going Wrong.";
                _objResponse.status = "Failed";
                return _objResponse;
            }

        }
        /// <summary>
        /// Holds the logged-in merchant stores. MrchLogin keeps at most one entry per StoreID in
        /// it, and MrchlogOut removes entries. It lives in process memory and is shared by every
        /// controller instance, so its contents are lost when the application restarts and are not
        /// shared between separate server processes.
        /// </summary>
        public static List<LoginMerchantDetails> _objMerchantList = new List<LoginMerchantDetails>();
        /// <summary>
        /// Guards every read and write of _objMerchantList in this class. List&lt;T&gt; is not
        /// built for concurrent use, and Web API can run several requests on different threads at
        /// once.
        /// </summary>
        private static readonly object _objMerchantLock = new object();
        /// <summary>
        /// Logs a merchant in through MrchStoreDetail.MrchLogin and records the returned StoreID,
        /// AuthToken and DeviceToken in the shared list. MrchlogOut later looks the store up by
        /// StoreID and AuthToken, so it only succeeds for tokens recorded here.
        /// </summary>
        [HttpPost]
        public MrchProfileDetail MrchLogin(MrchStoreDetails _objInput)
        {
            MrchProfileDetail _objReturn = new MrchProfileDetail();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }

                // Rejects only when both EmailID and Password are missing. With either one present
                // the request goes on to the model login. Example: EmailID set and Password null
                // passes this test.
                if ((_objInput.EmailID == string.Empty || _objInput.EmailID == null) && (_objInput.Password == string.Empty || _objInput.Password == null))
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "EmailID and Password are Required.";
                    return _objReturn;
                }

                LoginMerchantDetails _objLogin = new LoginMerchantDetails();

                _objReturn = _objStore.MrchLogin(_objInput);

                // The entry is filled from the model's reply, not from the request, so the StoreID
                // and tokens recorded are those MrchLogin returned. This happens before the status
                // check below.
                _objLogin.AuthToken = _objReturn.AuthToken;
                _objLogin.DeviceToken = _objReturn.DeviceToken;
                _objLogin.StoreID = _objReturn.StoreID;

                // The remove and add run together under the lock, so two logins for the same store
                // cannot both add. Example: a store logs in with token A, then again with token B;
                // the entry with A is removed and one with B added, so a later logout with A finds
                // nothing. When the store has no entry, FirstOrDefault gives null and
                // List.Remove(null) returns false without changing the list.
                lock (_objMerchantLock)
                {
                    LoginMerchantDetails _objChk = _objMerchantList.Where(X => X.StoreID == _objReturn.StoreID).FirstOrDefault();
                    _objMerchantList.Remove(_objChk);
                    _objMerchantList.Add(_objLogin);
                }

                // An "Error" status from the model keeps that status but replaces the model's
                // message with the generic one, so the model's own text is not sent to the client.
                // The same rewrite appears in several merchant actions below.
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
        /// Logs a merchant out, but only when the shared list holds an entry that matches both
        /// StoreID and AuthToken. It then calls MrchStoreDetail.MrchLogout and drops the entry. A
        /// missing entry gives the same "Failed" message as missing parameters.
        /// </summary>
        [HttpPost]
        public MrchProfileDetail MrchlogOut(MrchStoreDetails _objInput)
        {
            MrchProfileDetail _objReturn = new MrchProfileDetail();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                // Operator precedence groups the middle pair. A request is rejected when StoreID
                // is empty, when AuthToken is null, or when StoreID is null and AuthToken is
                // empty. A null StoreID with a non-empty token passes and then matches only list
                // entries whose StoreID is null.
                if (_objInput.StoreID == string.Empty || (_objInput.StoreID == null && _objInput.AuthToken == string.Empty) || _objInput.AuthToken == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass All Required Parameters !!";
                    return _objReturn;
                }

                LoginMerchantDetails _objLogin;

                // The lookup reads the list under the lock. The lock is released before the model
                // call below.
                lock (_objMerchantLock)
                {
                    _objLogin = _objMerchantList.Where(X => X.StoreID == _objInput.StoreID && X.AuthToken == _objInput.AuthToken).FirstOrDefault();
                }

                if (_objLogin ==null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass All Required Parameters !!";
                    return _objReturn;
                }

                // Running the model logout outside the lock keeps other logins and logouts from
                // waiting on it.
                _objReturn = _objStore.MrchLogout(_objInput);


                // The entry found above is removed whatever status the model logout returned.
                // Removal uses the object found earlier, not a fresh search by StoreID.
                lock (_objMerchantLock)
                {
                    _objMerchantList.Remove(_objLogin);
                }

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
        /// Reads store details through MrchStoreDetail.MrchGetStoreDetail. An "Error" status gets
        /// the generic message in place of the model's text.
        /// </summary>
        [HttpPost]
        public MrchStoreDetails MrchGetStoreDetail(MrchStoreDetails _objInput)
        {
            MrchStoreDetails _objReturn = new MrchStoreDetails();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchGetStoreDetail(_objInput);
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetStoreDetail ", "MrchGetStoreDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }

        }
        /// <summary>
        /// Reads store settings through MrchStoreDetail.MrchGetStoreSettingDetail, with the same
        /// "Error" message rewrite. MrchUpdateStoreSettingdetail calls this same model method after
        /// a successful save.
        /// </summary>
        [HttpPost]
        public MrchStoreSetting MrchGetStoreSettingDetail(MrchStoreDetails _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchGetStoreSettingDetail(_objInput);
                }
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
        /// Reads the store profile through MrchStoreDetail.MrchGetStoreProfile. The action shares
        /// its name with the MrchProfileDetail type that MrchLogin returns, but its own reply type
        /// is MrchStoreProfileDetail.
        /// </summary>
        [HttpPost]
        public MrchStoreProfileDetail MrchProfileDetail(MrchStoreDetails _objInput)
        {
            MrchStoreProfileDetail _objReturn = new MrchStoreProfileDetail();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchGetStoreProfile(_objInput);
                }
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
        /// Lists a store's delivery people through
        /// MrchStoreDetail.MrchGetDeliveryBoyDetailsByStoreID. This action checks StoreID for null
        /// or empty instead of AppKey and AuthKey.
        /// </summary>
        [HttpPost]
        public MrchMainReturnDeliveryBoyDetail MrchGetDeliveryBoyDetailsByStoreID(MrchDeliveryBoyDetail _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchGetDeliveryBoyDetailsByStoreID(_objInput);
                }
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
        /// Adds or updates a store's delivery person through
        /// MrchStoreDetail.MrchSaveUpdateDeliveryBoyDetails. It answers with the same list type as
        /// MrchGetDeliveryBoyDetailsByStoreID and applies the same "Error" message rewrite.
        /// </summary>
        [HttpPost]
        public MrchMainReturnDeliveryBoyDetail MrchAddDeliveryBoyByStoreID(MrchStoreDeliveryBoyDetails _objInput)
        {
            MrchMainReturnDeliveryBoyDetail _objReturn = new MrchMainReturnDeliveryBoyDetail();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchSaveUpdateDeliveryBoyDetails(_objInput);
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetStoreDetail ", "MrchGetStoreDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }

        }
        /// <summary>
        /// Saves store settings through MrchStoreDetail.MrchSaveStoreSettingDetails. On "Success"
        /// it rereads the settings, so the client receives the stored values instead of the save
        /// reply. Any other status returns the save reply as is, without the "Error" message
        /// rewrite used elsewhere.
        /// </summary>
        [HttpPost]
        public MrchStoreSetting MrchUpdateStoreSettingdetail(MrchStoreSettingDetail _objInput)
        {
            MrchStoreSetting _objReturn = new MrchStoreSetting();
            MrchStoreDetail _objStore = new MrchStoreDetail();
            try
            {
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.MrchSaveStoreSettingDetails(_objInput);

                    if (_objReturn.status == "Success")
                    {
                        // The reread request carries only StoreID. AppKey, AuthKey and the other
                        // input fields are not copied into it.
                        MrchStoreDetails _objRet = new MrchStoreDetails();
                        _objRet.StoreID = _objInput.StoreID;
                        _objReturn = _objStore.MrchGetStoreSettingDetail(_objRet);
                    }
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchUpdateStoreSettingdetail ", "MrchUpdateStoreSettingdetail", ex.Message, "0", _objInput.AppKey, "MrchSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Saves a virtual item. A non-empty ProductStoreID sends the request to
        /// MrchVirtualItems.UpdateVirtualItems, while an empty or null one sends it to
        /// AddVirtualItems. Example: ProductStoreID "42" updates that item, and "" adds a new one.
        /// This action checks StoreID only and does not rewrite an "Error" message.
        /// </summary>
        [HttpPost]
        public MrchMainListVirtualItem MrchSaveVirtualItem(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    if (!string.IsNullOrEmpty(_objInput.ProductStoreID))
                        _objReturn = _objStore.UpdateVirtualItems(_objInput);
                    else
                        _objReturn = _objStore.AddVirtualItems(_objInput);
                }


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
        /// Lists a store's virtual items through MrchVirtualItems.GetVirtualItemsList. Unlike most
        /// actions, the success and error paths both fall through to the single return at the end.
        /// </summary>
        [HttpPost]
        public MrchMainListVirtualItem MrchGetVirtualItemList(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    // The enum member is cast to int and then turned into its decimal text, so the
                    // model receives a numeric string rather than the member's name.
                    // MrchGetAssignVirtualItemsList passes the same value.
                    _objReturn = _objStore.GetVirtualItemsList(_objInput, Convert.ToString((int)ItemListType.CategoryWiseItemRemoveScreenFood));
                }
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
        /// Removes a virtual item through MrchVirtualItems.RemoveVirtualItems after the StoreID
        /// check. The "Error" message is rewritten, and control ends at the single return below.
        /// </summary>
        [HttpPost]
        public MrchMainListVirtualItem MrchRemoveVirtualItemDetail(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objReturn = new MrchMainListVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.RemoveVirtualItems(_objInput);
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchRemoveVirtualItemDetail ", "MrchRemoveVirtualItemDetail", ex.Message, "0", _objInput.AppKey, "MrchantSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }
        /// <summary>
        /// Lists assigned virtual items through MrchVirtualItems.GetAssignVirtualItemsList, passing
        /// the same list-type value as MrchGetVirtualItemList.
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchGetAssignVirtualItemsList(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objReturn = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.GetAssignVirtualItemsList(_objInput, Convert.ToString((int)ItemListType.CategoryWiseItemRemoveScreenFood));
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchGetAssignVirtualItemsList ", "MrchGetAssignVirtualItemsList", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }
        /// <summary>
        /// Assigns virtual items through MrchVirtualItems.AddAssignVirtualItems and returns that
        /// reply directly, without the "Error" message rewrite.
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchSaveAssignVirtualItem(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objReturn = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.AddAssignVirtualItems(_objInput);
                }
                return _objReturn;
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchSaveAssignVirtualItem ", "MrchSaveAssignVirtualItem", ex.Message, "0", _objInput.AppKey, "Mrch App");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturn;
            }
        }
        /// <summary>
        /// Removes an assignment through MrchVirtualItems.RemoveAssignVirtualItems. The "Error"
        /// message is rewritten, and the catch uses the same log labels as
        /// MrchRemoveVirtualItemDetail.
        /// </summary>
        [HttpPost]
        public MrchMainListAssignVirtualItem MrchRemoveAssignVirtualItemDetail(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objReturn = new MrchMainListAssignVirtualItem();
            MrchVirtualItems _objStore = new MrchVirtualItems();
            try
            {
                if (_objInput.StoreID == string.Empty || _objInput.StoreID == null)
                {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturn;
                }
                else
                {
                    _objReturn = _objStore.RemoveAssignVirtualItems(_objInput);
                }
                if (_objReturn.status == "Error")
                {
                    _objReturn.status = "Error";
                    _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }
            }
            catch (Exception ex)
            {
                _flg = CommonMethods.ErrorLogEntry("MrchRemoveVirtualItemDetail ", "MrchRemoveVirtualItemDetail", ex.Message, "0", _objInput.AppKey, "MrchantSide");
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }
    }
}
