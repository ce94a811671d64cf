/*
 * Exposes storefront endpoints over Web API POST, each wrapping its result in an envelope with
 * status and errorMessage. Most actions first reject a request whose AppKey or AuthKey is an empty
 * string, then create a service or data object and pass the request model to it. The two gift-card
 * actions also resolve a user ID from both keys and stop when it is 0. Any exception is logged
 * through CommonMethods.ErrorLogEntryPanel and turned into an "Error" envelope with a generic
 * message. Nothing is shared between actions; every call builds its own service instance.
 */
using Allarel.Models;
using Allarel.Models.ECommerceAPIs;
using Allarel.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace Allarel.Controllers.APIs
{
    public class ECommerceAPIController : ApiController
    {
    
        /// <summary>
        /// Returns the brands found by BrandService for the posted Category. When the service
        /// returns null or an empty list, no branch sets status or _objReturn, so the caller gets
        /// whatever Response&lt;T&gt; holds by default, not "Failed".
        /// </summary>
        [HttpPost]
        public Response<BrandDetails> GetAllBrands(Category _objInput)
        {
            var response = new Response<BrandDetails>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    // Reached when either key equals string.Empty; the service is never created,
                    // so an incomplete request costs no lookup.
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                BrandService bs = new BrandService();
                List<BrandDetails> brands = bs.GetAllBrands(_objInput);
                // Null and empty results take the same path: the envelope is returned without a
                // status.
                if (brands != null && brands.Count > 0)
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = brands;
                }
                return response;

            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack trace. The AppKey is passed so the
                // entry can be tied to the calling app.
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetAllBrands", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                // The exception detail stays in the log; the client only sees the fixed message
                // below.
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

      
        /// <summary>
        /// Same flow as GetAllBrands, but it reads from CategoryService. An empty or null list also
        /// leaves status unset here.
        /// </summary>
        [HttpPost]
        public Response<CategoryDetails> GetAllCategories(Category _objInput)
        {
            var response = new Response<CategoryDetails>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                CategoryService cs = new CategoryService();
                List<CategoryDetails> categories = cs.GetAllCategories(_objInput);
                if (categories != null && categories.Count > 0)
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = categories;
                }
                return response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetAllCategories", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

      
        /// <summary>
        /// Passes the whole TopSellingProductRequestModel to
        /// StoreProductService.GetTopSellingProducts. The response is marked "Success" only when at
        /// least one product comes back.
        /// </summary>
        [HttpPost]
        public Response<TopSellingProductResultModel> GetTopSellingProducts(TopSellingProductRequestModel _objInput)
        {
            var response = new Response<TopSellingProductResultModel>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                StoreProductService ss = new StoreProductService();
                List<TopSellingProductResultModel> topSellingProducts = ss.GetTopSellingProducts(_objInput);
                if (topSellingProducts != null && topSellingProducts.Count > 0)
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = topSellingProducts;
                }
                return response;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetTopSellingProducts", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

       
        /// <summary>
        /// Unlike the other list endpoints, an empty or null result is reported explicitly. It sets
        /// status "Failed" and "Record Not Found !!" and gives an empty list, so clients can always
        /// iterate _objReturn after a non-error reply.
        /// </summary>
        [HttpPost]
        public Response<Items> GetHomeFilteredProducts(HomeFilteredProductRequestModel _objInput)
        {
            var response = new Response<Items>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                StoreProductService ss = new StoreProductService();
                List<Items> products = ss.GetHomeFilteredProducts(_objInput);
                if (products != null && products.Count > 0)
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = products;
                }
                else
                {
                    response.status = "Failed";
                    response.errorMessage = "Record Not Found !!";
                    // A new empty list rather than null, so a "Failed" reply still has a usable
                    // collection.
                    response._objReturn = new List<Items>();
                }

                return response;
            }
            catch (Exception ex)
            {
                // The log source here is "ECommerceAPIController " while several other actions use
                // "ECommerceAPI ". Searches in the log must allow for both.
                CommonMethods.ErrorLogEntryPanel("ECommerceAPIController ", "GetHomeFilteredProducts", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

        /// <summary>
        /// Returns the ResponseConform built by SubscribeUserService. The envelope created above is
        /// only used for the key check and the error path.
        /// </summary>
        [HttpPost]
        public ResponseConform SubscribeUser(SubscribeUserRequestModel _objInput)
        {
            var response = new ResponseConform();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                SubscribeUserService ss = new SubscribeUserService();
                // Replaces the local envelope wholesale. Whatever status and message the service
                // sets reach the client unchanged.
                response = ss.SubscribeUser(_objInput);
                return response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPIController ", "SubscribeUser", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

        /// <summary>
        /// Reads banners straight from DbBanner by StoreID. Apart from the emptiness check, the
        /// keys play no part in the lookup.
        /// </summary>
        [System.Web.Http.HttpPost]
        public Response<BannerMaster> GetAdvertisements(Category _objInput)
        {
            var response = new Response<BannerMaster>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }

                DbBanner _DbBanner = new DbBanner();
                List<BannerMaster> _lstBanner = _DbBanner.GetBannerListForApi(_objInput.StoreID);
                // Any() on the list; an empty list gives "Failed" with "No records found." and
                // leaves _objReturn unset, unlike GetHomeFilteredProducts.
                if (_lstBanner != null && _lstBanner.Any())
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = _lstBanner;
                }
                else
                {
                    response.status = "Failed";
                    response.errorMessage = "No records found.";
                }

                return response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPIController ", "GetAdvertisements", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

        /// <summary>
        /// Same pattern as GetTopSellingProducts, with StoreProductService.GetOnSaleProducts. An
        /// empty result leaves status unset.
        /// </summary>
        [HttpPost]
        public Response<OnSaleProductResultModel> GetOnSaleProducts(OnSaleProductRequestModel _objInput)
        {
            var response = new Response<OnSaleProductResultModel>();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                StoreProductService ss = new StoreProductService();
                List<OnSaleProductResultModel> onSaleProducts = ss.GetOnSaleProducts(_objInput);
                if (onSaleProducts != null && onSaleProducts.Count > 0)
                {
                    response.status = "Success";
                    response.errorMessage = "OK";
                    response._objReturn = onSaleProducts;
                }
                return response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetOnSaleProducts", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

      
        /// <summary>
        /// Takes no input and runs no key check. It looks for a PDF in the site's
        /// ~/Images/Sale_Flyer/ folder and returns a public URL to it.
        /// </summary>
        [HttpPost]
        public SaleFlyerResponseModel GetSaleFlyer()
        {
            SaleFlyerResponseModel response = new SaleFlyerResponseModel();
            try
            {
                string filename = string.Empty;
                string path = HttpContext.Current.Server.MapPath("~/Images/Sale_Flyer/");
                // If the folder does not exist, GetFiles throws DirectoryNotFoundException. The
                // catch below reports that as "Error", not "Failed".
                var pdf_file = Directory.GetFiles(path, "*.pdf");
                // Keeps only the last name the enumeration yields. With several PDFs present,
                // which one wins depends on the order GetFiles returns, and that order is not
                // guaranteed.
                foreach (var txtfile in pdf_file)
                {
                    filename = Path.GetFileName(txtfile);
                }
                // An empty folder, or one with no .pdf files, leaves filename empty and takes the
                // "Failed" branch.
                if (string.IsNullOrEmpty(filename))
                {
                    response.status = "Failed";
                    response.errorMessage = "Sale flyer not available, please subscribe our news letter so you will be notified once sale lyer uploaded..";
                }
                else
                {
                    string serverurl = ConfigurationManager.AppSettings["ServerUrl"];
                    string imagePath = "/Images/Sale_Flyer/";
                    response.status = "Success";
                    response.SalFlyerPdfPath = serverurl + imagePath + filename;
                }

            }
            catch (Exception ex)
            {
                // There is no request, so an empty string is logged where other actions pass the
                // AppKey.
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetSaleFlyer", ex.Message, "0", "", "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
            return response;
        }

        /// <summary>
        /// Same delegation pattern as SubscribeUser, handing the request to AskToSellerService. The
        /// service's ResponseConform is returned as is.
        /// </summary>
        [HttpPost]
        public ResponseConform AskToSeller(AskToSellerRequestModel _objInput)
        {
            var response = new ResponseConform();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                AskToSellerService ss = new AskToSellerService();
                response = ss.AskToSeller(_objInput);
                return response;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPIController ", "AskToSeller", ex.Message, "0", _objInput.AppKey, "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
        }

        /// <summary>
        /// Returns the model built by StoreProductService.GetFilterLookupMaster. That result type
        /// carries status and errorMessage itself, so the failure and error paths set those fields
        /// on it directly.
        /// </summary>
        [HttpPost]
        public FilterLookupResultModel GetFilterLookupMaster(FilterLookupRequestModel _objInput)
        {
            FilterLookupResultModel response = new FilterLookupResultModel();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                StoreProductService ss = new StoreProductService();
                response = ss.GetFilterLookupMaster(_objInput);
            }
            catch (Exception ex)
            {
                // Logs with an empty string instead of the AppKey, so these entries can't be
                // matched to a caller by key.
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "GetFilterLookupMaster", ex.Message, "0", "", "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
            return response;
        }

        /// <summary>
        /// Before calling GiftCardService, it checks that the key pair resolves to a user.
        /// Customer.CheckAuthontication returns 0 when it does not, and the request then stops with
        /// "Invalid Request".
        /// </summary>
        [HttpPost]
        public GiftCardVerifyResultModel VerifyGiftCard(GiftCardVerifyRequestModel _objInput)
        {
            GiftCardVerifyResultModel response = new GiftCardVerifyResultModel();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                Customer _DbCustomer = new Customer();
                int _UserID = _DbCustomer.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);
                // 0 is the only value treated as not authenticated; any other ID lets the request
                // through to the service.
                if (_UserID == 0)
                {
                    response.status = "Failed";
                    response.errorMessage = "Invalid Request";
                    return response;
                }
                GiftCardService _giftCardService = new GiftCardService();
                // The user ID found above is not passed on. GiftCardService receives only the
                // original request model.
                response = _giftCardService.VerifyGiftCard(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "VerifyGiftCard", ex.Message, "0", "", "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
            return response;
        }

        /// <summary>
        /// Same authentication gate as VerifyGiftCard, followed by GiftCardService.RedeemGiftCard,
        /// whose result model is returned directly.
        /// </summary>
        [HttpPost]
        public GiftCardRedeemResultModel RedeemGiftCard(GiftCardRedeemRequestModel _objInput)
        {
            GiftCardRedeemResultModel response = new GiftCardRedeemResultModel();
            try
            {
                // Parameters checking ....
                if (_objInput.AppKey == string.Empty || _objInput.AuthKey == string.Empty)
                {
                    response.status = "Failed";
                    response.errorMessage = "Please Pass The Required Parametrs.";
                    return response;
                }
                Customer _DbCustomer = new Customer();
                int _UserID = _DbCustomer.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);
                if (_UserID == 0)
                {
                    response.status = "Failed";
                    response.errorMessage = "Invalid Request";
                    return response;
                }
                GiftCardService _giftCardService = new GiftCardService();
                response = _giftCardService.RedeemGiftCard(_objInput);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("ECommerceAPI ", "RedeemGiftCard", ex.Message, "0", "", "ECommerceAPI");
                response.status = "Error";
                response.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return response;
            }
            return response;
        }
    }
}
