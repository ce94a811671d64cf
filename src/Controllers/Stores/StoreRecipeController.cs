/*
 * Serves the store recipe page and three JSON POST endpoints that fetch, add and delete store
 * recipes through BL_StoreRecipe. Each endpoint checks Session["UserId"] before calling the
 * business layer. When that key is missing, the business layer is never called and the response
 * carries Models.Constant.sessionExpired with a "Session Expired" message. Exceptions are logged
 * through ErrorLogEntryPanel and turned into a "Failed" status with a generic message, so the
 * client receives the same response type on success, expiry or error.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Allarel.BL.AppWebApi;
using static Allarel.Models.CommonMethods;
using static Allarel.BL.AppWebApi.BL_StoreRecipe;

namespace Allarel.Controllers.Stores
{
    public class StoreRecipeController : Controller
    {
        // GET: /StoreRecipe/
        public ActionResult StoreRecipeDetails()
        {
            return View();
        }

        [HttpPost]
        public JsonResult StoreGetRecipeDetails()
        {
            // A new business object and an empty response are created per request, so the expiry
            // and catch branches can fill in the default response without sharing state between
            // calls.
            BL_StoreRecipe wc = new BL_StoreRecipe();
            Store_Recipe_Response obj = new Store_Recipe_Response();
            try
            {
                // The session is checked here inside the action rather than by a filter attribute,
                // so an expired session produces a JSON status the client can read instead of a
                // redirect.
                if (System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    obj = wc.StoreGet_RecipeDetails();
                }
                else
                {
                    obj.Status = Models.Constant.sessionExpired;
                    obj.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged along with the controller and action names and a
                // fixed panel label before the client sees the generic message.
                ErrorLogEntryPanel("StoreRecipe", "StoreGetRecipeDetails", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                obj.Status = "Failed";
                obj.ErrorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(obj);
        }
        
        [HttpPost]
        public JsonResult AddRecipeDetails(Recipe_Details_Model _objinput)
        {
            BL_StoreRecipe wc = new BL_StoreRecipe();
            Recipe_Response obj = new Recipe_Response();

            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    // RecipesID is read from the raw form field and trimmed, replacing whatever
                    // model binding set; if the field is absent, Trim throws on null and the catch
                    // block reports "Failed".
                    _objinput.RecipesID = Request.Form["RecipesID"].Trim();
                    obj = wc.Add_store_Recipe(_objinput);
                }
                else
                {
                    obj.Status = Models.Constant.sessionExpired;
                    obj.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {
                ErrorLogEntryPanel("Recipe", "GetNonSizeDetails", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                obj.Status = "Failed";
                obj.ErrorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(obj);
        }

        [HttpPost]
        public JsonResult DeleteRecipeDetails(Recipe_Details_Model _objinput)
        {
            BL_StoreRecipe wc = new BL_StoreRecipe();
            Recipe_Response obj = new Recipe_Response();

            try
            {
                if (System.Web.HttpContext.Current.Session["UserId"] != null)
                {
                    // The same form override as in AddRecipeDetails applies, so the id to delete
                    // comes from Request.Form rather than from the bound model.
                    _objinput.RecipesID = Request.Form["RecipesID"].Trim();
                    obj = wc.Delete_Recipe(_objinput);
                }
                else
                {
                    obj.Status = Models.Constant.sessionExpired;
                    obj.ErrorMessage = "Session Expired";
                }
            }
            catch (Exception ex)
            {
                ErrorLogEntryPanel("Recipe", "GetNonSizeDetails", ex.Message.ToString(), "0", "0", "Admin Panel Side");
                ViewBag.errorMessage = "Oppss Something Is Going Wrong.";
                obj.Status = "Failed";
                obj.ErrorMessage = "Oppss Something Is Going Wrong.";
            }
            return Json(obj);
        }
    }
}
