/*
 * Serves the app's and website's POST calls for customer accounts, shipping addresses, device
 * tokens, coupons, home-page categories, brands, products, wish-list refresh and item sizes. Each
 * action follows the same path: it checks that AppKey and AuthKey are not empty, hands the input
 * to a model object (Customer, SaveOrder or Category), and returns that model's reply or one it
 * builds itself with status "Success", "Failed" or "Error" and an errorMessage. Many model methods
 * take a string code that picks the operation, and several actions chain a save with a mode "3"
 * reload. Exceptions are logged through CommonMethods with the action name and AppKey, and the
 * client gets a generic Error reply. Each call builds its own model instances and response object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Allarel.Models;
using System.Web;
using System.Net.Http.Headers;
using MySql.Data.MySqlClient;
using System.Data;
using Newtonsoft.Json;

namespace Allarel.Controllers
{
    public partial class AllarelApiController : ApiController
    {
        #region " Customer Details "
        /// <summary>
        /// Registers a customer. After the key check it asks Customer.CustomerValidation with mode
        /// "1" whether the email or phone is already used. It saves through AppSaveCustomerDetails
        /// with mode "1" only when that check does not return 1.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> SaveCustomerDetails(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            // Customer serves here both as the request model and as the object whose methods do
            // the work.
            Customer _objReturn = new Customer();
            try
            {
                // Keys are compared with String.Empty only, so a null AppKey or AuthKey passes
                // this check. Most actions below open with the same test.
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass All Required Parameter.";
                    return _objReturnCommon;
                }

                // The code treats a return of 1 as a duplicate, and any other value, including 0,
                // lets the save run. For example, a return of 1 gives a Failed reply with "Email
                // or Mobile Number Already Exist", and nothing is saved.
                int flag = _objReturn.CustomerValidation("1", _objInput.Email, _objInput.Phone);

                if (flag == 1)
                {
                    _objReturnCommon.errorMessage = "Email or Mobile Number Already Exist";
                    _objReturnCommon.status = "Failed";
                }
                else
                {
                    // The model's response replaces the local one entirely, so status, message and
                    // list all come from AppSaveCustomerDetails.
                    _objReturnCommon = _objReturn.AppSaveCustomerDetails(_objInput, "1");
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                // The reply carries an empty list, so clients that loop over _objReturn get zero
                // items instead of null.
                CommonMethods.ErrorLogEntryPanel("AppSaveCustomerDetails ", "AppSaveCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Signs a customer in by handing the whole input to Customer.AppLogin after the key check.
        /// The response the model builds, including its status, is returned unchanged.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> CustomerLogin(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturnCommon;
                }

                return _objReturn.AppLogin(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("CustomerLogin ", "CustomerLogin", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Saves a shipping address through one model method whose mode string picks the operation:
        /// "1" when no ShippingID is given and "2" when one is. DeleteShippingAddressDetails reuses
        /// the same method with "4", and reads go through AppGetShippingAddressDetails with "3".
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> SaveShippingAddressDetails(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturnCommon = new Response<ShhippingAddress>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ShhippingAddress>();
                    return _objReturnCommon;
                }

                // Empty and null IDs both select mode "1", and any other value, even whitespace,
                // selects "2". For example, ShippingID "12" goes to mode "2" with that ID still on
                // the input.
                if (_objInput.ShippingID == string.Empty || _objInput.ShippingID == null)
                {
                    return _objReturn.AppSaveShippingAddressDetails(_objInput, "1");
                }
                else
                {
                    return _objReturn.AppSaveShippingAddressDetails(_objInput, "2");
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SaveShippingAddressDetails ", "SaveShippingAddressDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ShhippingAddress>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Returns the addresses the model yields for mode "3" as they are, with no filtering by
        /// ShippingID in this method.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> GetShippingAddressDetail(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturnCommon = new Response<ShhippingAddress>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ShhippingAddress>();
                    return _objReturnCommon;
                }

                return _objReturn.AppGetShippingAddressDetails(_objInput, "3");
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetShippingAddressDetail ", "GetShippingAddressDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ShhippingAddress>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Website form of the address lookup. It loads the same mode "3" list, then narrows it in
        /// memory to the entries whose ShippingID equals the requested one.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> GetShippingAddressDetailWebSiteApi(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturnCommon = new Response<ShhippingAddress>();
            Customer _objReturn = new Customer();
            List<ShhippingAddress> _OB = new List<ShhippingAddress>();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ShhippingAddress>();
                    return _objReturnCommon;
                }

                // The model's response object is reused, so its status and message stay as the
                // model set them, and only the list is swapped for the filtered one.
                _objReturnCommon = _objReturn.AppGetShippingAddressDetails(_objInput, "3");
                _OB = _objReturnCommon._objReturn;
                // Ordinal string equality picks the matches. For example, addresses with IDs "5",
                // "7" and "9" and a request for "7" leave one item. A request for an ID not in the
                // list leaves an empty list, while the status stays whatever the model returned. A
                // null list from the model makes Where throw, which lands in the catch.
                _OB = _OB.Where(x => x.ShippingID == _objInput.ShippingID).ToList();
                _objReturnCommon._objReturn = _OB;
                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                // Logged under the GetShippingAddressDetail name, so entries from both address
                // lookups share one label.
                CommonMethods.ErrorLogEntryPanel("GetShippingAddressDetail ", "GetShippingAddressDetail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ShhippingAddress>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Removes an address by passing the input to AppSaveShippingAddressDetails with mode "4".
        /// ShippingID is not checked here, so the model receives whatever the client sent.
        /// </summary>
        [HttpPost]
        public Response<ShhippingAddress> DeleteShippingAddressDetails(ShhippingAddress _objInput)
        {
            Response<ShhippingAddress> _objReturnCommon = new Response<ShhippingAddress>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ShhippingAddress>();
                    return _objReturnCommon;
                }

                return _objReturn.AppSaveShippingAddressDetails(_objInput, "4");
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DeleteShippingAddressDetails ", "DeleteShippingAddressDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ShhippingAddress>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Stores a device token for one of three account kinds chosen by TokenType. It calls
        /// CommonMethods.UpdateDeviceToken with the kind code, the account ID, the new token and
        /// the device type.
        /// </summary>
        [HttpPost]
        public Response<Customer> UpdateUsersTokenId(Customer _objInput)
        {
            Response<Customer> _objReturnCommon = new Response<Customer>();
            Customer _objReturn = new Customer();
            Response<ReturnCustomerDetails> _objReturnCommon1 = new Response<ReturnCustomerDetails>();
            CommonMethods _objCommonMethods = new CommonMethods();
            int flag = 0;
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<Customer>();
                    return _objReturnCommon;
                }

                // TokenType is matched case-sensitively against three fixed strings:
                // "CUSTOMERTOKEN" gives kind "1", "DELBOYTOKEN" gives "2" and "MERCHANTTOKEN"
                // gives "3". The tests are separate ifs, but the strings differ, so at most one of
                // them runs.
                if (_objInput.TokenType == "CUSTOMERTOKEN")
                {
                    flag = _objCommonMethods.UpdateDeviceToken("1", _objInput.ID, _objInput.UpdateToken, _objInput.DeviceType);
                }
                if (_objInput.TokenType == "DELBOYTOKEN")
                {
                    flag = _objCommonMethods.UpdateDeviceToken("2", _objInput.ID, _objInput.UpdateToken, _objInput.DeviceType);
                }
                if (_objInput.TokenType == "MERCHANTTOKEN")
                {
                    flag = _objCommonMethods.UpdateDeviceToken("3", _objInput.ID, _objInput.UpdateToken, _objInput.DeviceType);
                }

                // flag starts at 0, so an unknown TokenType, or any return other than 1 from
                // UpdateDeviceToken, ends as Failed. For example, "customertoken" in lower case
                // matches none of the tests, flag stays 0, and the reply is Failed.
                if (flag == 1)
                {
                    _objReturnCommon.status = "Success";
                    _objReturnCommon.errorMessage = "Token Updated Successfully !!";
                }
                else
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Something Went Wrong !!";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateUsersTokenId ", "UpdateUsersTokenId", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<Customer>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Changes a customer's notification setting by saving with mode "4". Only if that save
        /// reports "Success" does it reload the customer with AppGetCustomerDetails mode "3", so
        /// the reply carries the stored record.
        /// </summary>
        [HttpPost]
        public Response<Customer> UpdateUsersNotification(Customer _objInput)
        {
            Response<Customer> _objReturnCommon = new Response<Customer>();
            Customer _objReturn = new Customer();
            Response<ReturnCustomerDetails> _objReturnCommon1 = new Response<ReturnCustomerDetails>();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<Customer>();
                    return _objReturnCommon;
                }

                // The save returns a Response<ReturnCustomerDetails>, which differs from this
                // action's Response<Customer>. It is therefore kept in a separate variable, and
                // only its status is read.
                _objReturnCommon1 = _objReturn.AppSaveCustomerDetails(_objInput, "4");

                if (_objReturnCommon1.status == "Success")
                {
                    _objReturnCommon = _objReturn.AppGetCustomerDetails(_objInput, "3");
                }
                else
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Record Not Updated !!";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateUsersNotification ", "UpdateUsersNotification", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<Customer>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Edits a customer's profile in three steps. ValidateCustomerAtUpdateTimeCustomer with
        /// mode "9" checks for clashes first, then the save runs with mode "5", and a successful
        /// save is followed by a mode "3" reload that becomes the reply.
        /// </summary>
        [HttpPost]
        public Response<Customer> UpdateCustomerDetails(Customer _objInput)
        {
            Response<Customer> _objReturnCommon = new Response<Customer>();
            Response<ReturnCustomerDetails> _objReturnCommon1 = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<Customer>();
                    return _objReturnCommon;
                }

                // The code reads 1 as an email clash and 2 as a phone clash, and each ends the
                // request as Failed before anything is saved. Any other value goes on to the save.
                int flag = _objReturn.ValidateCustomerAtUpdateTimeCustomer(_objInput, "9");

                if (flag == 1)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Emaiid Exist !!";
                    return _objReturnCommon;
                }

                if (flag == 2)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Phone Number Exist !!";
                    return _objReturnCommon;
                }

                _objReturnCommon1 = _objReturn.AppSaveCustomerDetails(_objInput, "5");

                // When the save status is not "Success", the reply is the response built at the
                // top of the method, with no status or message set here.
                if (_objReturnCommon1.status == "Success")
                {
                    _objReturnCommon = _objReturn.AppGetCustomerDetails(_objInput, "3");
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("UpdateCustomerDetails ", "UpdateCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Deletes a customer by saving with mode "6". The success text written afterwards replaces
        /// whatever message the model set, while the status is left as the model returned it.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> DeleteCustomerDetails(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppSaveCustomerDetails(_objInput, "6");
                _objReturnCommon.errorMessage = "Customer Detail Deleted Successfully";
                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DeleteCustomerDetails ", "DeleteCustomerDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Changes a password only when the supplied current password matches the stored one. The
        /// record is read with mode "3", compared, and then saved with mode "7".
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> ChangePassword(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            Response<Customer> _objReturnCommon1 = new Response<Customer>();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturnCommon;
                }

                // The comparison uses the first record of the reload. An empty list makes the
                // index throw, which ends in the catch as Error instead of as a wrong-password
                // reply.
                _objReturnCommon1 = _objReturn.AppGetCustomerDetails(_objInput, "3");

                if (_objReturnCommon1._objReturn[0].Password == _objInput.Password)
                {
                    // The input's Password is overwritten with NewPassword before the save, so the
                    // object passed to mode "7" carries the new value in Password. For example,
                    // Password "old1", NewPassword "new2" and a stored "old1" send "new2" to the
                    // save.
                    _objInput.Password = _objInput.NewPassword;
                    _objReturnCommon = _objReturn.AppSaveCustomerDetails(_objInput, "7");
                    _objReturnCommon.errorMessage = "Password Changed Successfully.";
                }
                else
                {
                    _objReturnCommon.errorMessage = "Your Old Password Is Wrong.";
                    _objReturnCommon.status = "Failed";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ChangePassword ", "ChangePassword", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Moves a customer to another store by saving with mode "8". As with deletion, the fixed
        /// success text overwrites the model's message while its status is kept.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> ChangeStore(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppSaveCustomerDetails(_objInput, "8");
                _objReturnCommon.errorMessage = "Store Changed Successfully.";
                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ChangeStore ", "ChangeStore", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Hands the input to Customer.SendPasswordToMail after the key check and returns the
        /// model's response unchanged.
        /// </summary>
        [HttpPost]
        public Response<ReturnCustomerDetails> SendPasswordToMail(Customer _objInput)
        {
            Response<ReturnCustomerDetails> _objReturnCommon = new Response<ReturnCustomerDetails>();
            Customer _objReturn = new Customer();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs";
                    _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                    return _objReturnCommon;
                }

                return _objReturn.SendPasswordToMail(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SendPasswordToMail ", "SendPasswordToMail", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objReturnCommon._objReturn = new List<ReturnCustomerDetails>();
                return _objReturnCommon;
            }
        }
        #endregion

        #region " Offer Code Related Details "

        /// <summary>
        /// Looks up coupon codes for a store through SaveOrder.AppGetCouponCodeDetails.
        /// </summary>
        [HttpPost]
        public Response<CouponCodeDetails> GetCouponCodeDetails(CouponCodeDetails _objInput)
        {
            Response<CouponCodeDetails> _objReturnCommon = new Response<CouponCodeDetails>();
            List<CouponCodeDetails> _objarlist = new List<CouponCodeDetails>();
            DelivaryChargeDetail _objdeliver = new DelivaryChargeDetail();
            SaveOrder _objM = new SaveOrder();
            try
            {
                // This check, unlike the key checks elsewhere in the file, also rejects null keys.
                if (_objInput.AppKey == String.Empty || _objInput.AppKey == null || _objInput.AuthKey == String.Empty
                    || _objInput.AuthKey == null)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                // StoreID is compared only with String.Empty, so a null StoreID passes to the
                // model, and an empty one gets the Failed reply.
                if (_objInput.StoreID != String.Empty)
                {
                    _objReturnCommon = _objM.AppGetCouponCodeDetails(_objInput);
                }
                else
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "StoreID Should Not Be a Null.";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                // Logged with the "Mobile Side" label and a method name that carries parentheses,
                // so these entries differ in form from the rest of the file.
                CommonMethods.ErrorLogEntryPanel("GetCouponCodeDetails", "GetCouponCodeDetails()", ex.Message, "0", _objInput.AppKey, "Mobile Side");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        #endregion

        #region " HomePageDetails "

        /// <summary>
        /// Returns the home-page category data from Category.AppGetCategoryDetails. ReturnCategory
        /// carries status and errorMessage directly instead of through Response&lt;T&gt;.
        /// </summary>
        [HttpPost]
        public ReturnCategory HomePageDetails(Category _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppGetCategoryDetails(_objInput);

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("HomePageDetails ", "HomePageDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        #endregion

        #region " Get Item List "

        /// <summary>
        /// Returns the offer items for one store. Unlike the other catalog actions, it also
        /// requires StoreID and rejects empty, null and "0". For example, StoreID "0" ends as
        /// Failed without calling the model.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetOffersItemDetails(Category _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty
                    || _objInput.StoreID == String.Empty || _objInput.StoreID == null || _objInput.StoreID == "0")
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                // Both this path and the catch fall through to the single return after the try
                // block.
                _objReturnCommon = _objReturn.GetOffersItemDetails(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetOffersItemDetails ", "GetOffersItemDetails", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturnCommon;
        }

        /// <summary>
        /// Returns the brand list from AppGetBrandList after the key check, with no other input
        /// checks in this method.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetBrandList(Category _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppGetBrandList(_objInput);

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetBrandList ", "GetBrandList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Returns brands together with their items from AppGetBrandListWithItems. Its catch logs
        /// under the GetBrandList name, and both paths reach the one return after the try.
        /// </summary>
        [HttpPost]
        public ReturnCategory GetBrandListWithItems(Category _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppGetBrandListWithItems(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetBrandList ", "GetBrandList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturnCommon;
        }

        /// <summary>
        /// Picks one of three Category loaders from two flags, each compared with "1".
        /// </summary>
        [HttpPost]
        public ReturnCategory GetProductList(Category _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                // IsFileltring "1" always selects AppGetProductListFiltering, whatever
                // NonBrandCount holds, so only the unfiltered case depends on NonBrandCount. For
                // example, NonBrandCount "1" with IsFileltring "0" calls AppGetNonProductList, and
                // NonBrandCount "2" with IsFileltring "0" calls AppGetProductList. A null flag
                // counts as not "1".
                if (_objInput.NonBrandCount == "1")
                {
                    if (_objInput.IsFileltring == "1")
                    {
                        _objReturnCommon = _objReturn.AppGetProductListFiltering(_objInput);
                    }
                    else
                    {
                        _objReturnCommon = _objReturn.AppGetNonProductList(_objInput);
                    }
                }
                else
                {
                    if (_objInput.IsFileltring == "1")
                    {
                        _objReturnCommon = _objReturn.AppGetProductListFiltering(_objInput);
                    }
                    else
                    {
                        _objReturnCommon = _objReturn.AppGetProductList(_objInput);
                    }
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetProductList ", "GetProductList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Refreshes the items a client holds in its wish list. It passes the whole ReturnCategory
        /// input, with its _objProductList, to Category.AppItemRefreshwishList.
        /// </summary>
        [HttpPost]
        public ReturnCategory RefreshWishList(ReturnCategory _objInput)
        {
            ReturnCategory _objReturnCommon = new ReturnCategory();
            Category _objReturn = new Category();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                // An empty list ends as Failed before the model is called. A null _objProductList
                // throws on Count and is handled by the catch.
                if (!(_objInput._objProductList.Count > 0))
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "No Any Item Found for Reresh In You List.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.AppItemRefreshwishList(_objInput);

                // A model status of "Error" is kept, but its message is replaced with the same
                // generic text the catch blocks use.
                if (_objReturnCommon.status == "Error")
                {
                    _objReturnCommon.status = "Error";
                    _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                // This handler logs through ErrorLogEntry and stores its result in _flg, whereas
                // the other handlers call ErrorLogEntryPanel.
                _flg = CommonMethods.ErrorLogEntry("RefreshWishList ", "RefreshWishList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Returns the size options for a product from Category.GetProductSize, with the same
        /// Error-message replacement as RefreshWishList.
        /// </summary>
        [HttpPost]
        public Response<ItemSizeList> GetProductSize(Category _objInput)
        {
            Category _objReturn = new Category();
            Response<ItemSizeList> _objReturnCommon = new Response<ItemSizeList>();

            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.GetProductSize(_objInput);

                if (_objReturnCommon.status == "Error")
                {
                    _objReturnCommon.status = "Error";
                    _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetProductSize", "GetProductSize", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }

        /// <summary>
        /// Same flow as GetProductSize but backed by Category.GetMrchProductSize. Its catch logs
        /// under the GetProductSize name, so both actions share one log label.
        /// </summary>
        [HttpPost]
        public Response<ItemSizeList> MrchGetProductSize(Category _objInput)
        {
            Category _objReturn = new Category();
            Response<ItemSizeList> _objReturnCommon = new Response<ItemSizeList>();
            try
            {
                if (_objInput.AppKey == String.Empty || _objInput.AuthKey == String.Empty)
                {
                    _objReturnCommon.status = "Failed";
                    _objReturnCommon.errorMessage = "Please Pass The Required Parametrs.";
                    return _objReturnCommon;
                }

                _objReturnCommon = _objReturn.GetMrchProductSize(_objInput);

                if (_objReturnCommon.status == "Error")
                {
                    _objReturnCommon.status = "Error";
                    _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                }

                return _objReturnCommon;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("GetProductSize", "GetProductSize", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCommon.status = "Error";
                _objReturnCommon.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objReturnCommon;
            }
        }
        #endregion
    }
}
