/*
 * Exposes store offer management as JSON endpoints: create, list, list by date, fetch templates,
 * update, and switch active state. Each endpoint hands its work to a shared OfferDetails instance
 * and returns its Responseofferdetails. The class-level filters apply to every action, and each
 * JSON action also checks Session["UserId"] itself. All JSON actions share one shape: a null
 * UserId gives status "TimeOut", an exception gives status "Error", and otherwise the
 * business-layer result is returned unchanged.
 */
using System;
using System.Web;
using System.Web.Mvc;

using Allarel.BL.AppWebApi;
using Allarel.Models.StoreDetals;
using Allarel.Filters;

namespace Allarel.Controllers.Stores
{
    [OpenDirectURLFilter]
    [NoCacheFilter]
    [SessionExpireFilter]
    public class RaltetiaOffersController : Controller
    {
        /// <summary>
        /// Business-layer object created with each controller instance; every action calls into it.
        /// </summary>
        private OfferDetails _obj = new OfferDetails();
        // GET: RaltetiaOffers
        public ActionResult RaltetiaOffer()
        {
            return View();
        }

        /// <summary>
        /// Posts the bound Returnoffer to InsertOfferDetils and returns its response as is.
        /// </summary>
        [HttpPost]
        public JsonResult CreateOffer(Returnoffer _objInput)
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            // Convert.ToInt32 turns a null session value into 0, so these reads do not throw when
            // no user is in session; the null test below is what detects the timeout.
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                // Both non-success branches set errormsg to "OK", so callers can tell the outcomes
                // apart only by status.
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.InsertOfferDetils(_objInput);
                }
            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);
        }
        /// <summary>
        /// Takes no input and returns whatever GetofferDetails loads, under the same session and
        /// error handling as CreateOffer.
        /// </summary>
        [HttpPost]
        public JsonResult GetOfferDetails()
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.GetofferDetails();
                }
            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);
        }
        /// <summary>
        /// Same flow as GetOfferDetails, except that the bound Returnoffer is passed on to
        /// GetofferDetailsdtewise.
        /// </summary>
        [HttpPost]
        public JsonResult GetOfferDetailsDatewise(Returnoffer _objInput)
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.GetofferDetailsdtewise(_objInput);
                }
            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);
        }
        
        /// <summary>
        /// Takes no input, like GetOfferDetails, and returns the result of gettempdetail.
        /// </summary>
        [HttpPost]
        public JsonResult GetTempletedetils()
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.gettempdetail();
                }

            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);
        }


        /// <summary>
        /// Sends the bound Returnoffer to UpdteOfferDetils; no field is checked here before the
        /// call, only the session.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateOffer(Returnoffer _objInput)
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.UpdteOfferDetils(_objInput);
                }
            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);

        }


        /// <summary>
        /// Forwards the bound Returnoffer to activedeactivedetails. Unlike ActiveGiftCard in the
        /// gift card controller, it does not branch on the input, so one business-layer call
        /// handles both directions.
        /// </summary>
        [HttpPost]
        public JsonResult activedeactive(Returnoffer _objInput)
        {
            Responseofferdetails _obj1 = new Responseofferdetails();
            int userid = Convert.ToInt32(System.Web.HttpContext.Current.Session["UserId"]);
            int storeid = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] == null)
                {
                    _obj1.status = "TimeOut";
                    _obj1.errormsg = "OK";
                }
                else
                {
                    _obj1 = _obj.activedeactivedetails(_objInput);
                }
            }
            catch (Exception ex)
            {
                _obj1.status = "Error";
                _obj1.errormsg = "OK";
            }
            return Json(_obj1);

        }



    }
}
