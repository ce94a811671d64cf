/*
 * Lets a logged-in store run two bulk operations on its products: changing stock quantities, and
 * putting products on or taking them off sale with a discount. Each POST action checks the session
 * first, then either searches or writes. A search, chosen by any btnMode other than the write
 * keywords, loads the store's matching products into the model. A write keeps only ticked rows
 * whose ProductStoreId is among the ids fetched for the logged-in store, and sends the SQL through
 * StoreProductService.ExecuteQuries. On success the model is reset; every action that returns a
 * view rebuilds the same category, brand and size dropdowns, and every action logs and rethrows
 * its exceptions.
 */
#region NameSpaceReferences

using Allarel.Filters;
using Allarel.Models;
using Allarel.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Allarel.Utility;
using System.Configuration;

#endregion NameSpaceReferences

namespace Allarel.Controllers
{
    public partial class StoreController : Controller
    {
        /// <summary>
        /// Field initializers run whenever a StoreController instance is constructed, so each
        /// instance gets its own helper objects.
        /// </summary>
        private DbActionCommonMethod _Objcommonmethod = new DbActionCommonMethod();
        MySqlHelper objDAL = new MySqlHelper();
        private DbStoreProductDetails _objStoreProduct = new DbStoreProductDetails();
        /// <summary>
        /// Read at construction; if the "allarelEntities" entry is absent the indexer returns null
        /// and reading ConnectionString throws, so the controller cannot be built.
        /// </summary>
        string _ConStr = ConfigurationManager.ConnectionStrings["allarelEntities"].ConnectionString;
        private DbActionStoreSetting _objSotreSetting = new DbActionStoreSetting();
        private DbActionCouponCodeDetail _objStoreCoupon = new DbActionCouponCodeDetail();


        /// <summary>
        /// Either searches for products or applies one quantity change to every ticked product
        /// owned by the logged-in store, then re-renders the same view.
        /// </summary>
        [HttpPost]
        public ActionResult BulkStockUpdate(BulkStockUpdateModel model, string btnMode)
        {
            try
            {
                // A status of 0 sends the user to the login page before any data is read or
                // written.
                int status = CheckSessionValue();
                if (status == 0)
                {
                    ReturnConformation objR = new ReturnConformation();
                    objR.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                else
                {
                    ResponseConform responseConform = new ResponseConform();



                    StoreProductService _objStoreProductService = new StoreProductService();

                    // Only the exact string "update" writes; any other value, including null, runs
                    // the search branch below.
                    if (btnMode == "update")
                    {
                        // A null model or empty list in update mode writes nothing and leaves
                        // responseConform as constructed, so the view gets its default status and
                        // message.
                        if (model != null)
                        {
                            //Execute only if product list is not null and any checkbox selected
                            if (model.ProductList != null && model.ProductList.Any())
                            {
                                if (model.ProductList.Any(x => x.IsSelected == true))
                                {
                                    StringBuilder builder = new StringBuilder();
                                    // Falls back to "0" when the session holds no store id.
                                    string loggedStoreId = "0";
                                    if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                                        loggedStoreId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                                    // Zeroed criteria, the same values the success reset writes
                                    // back, fetch the store's product list; its ids form the set
                                    // of rows this update may touch.
                                    var ownedList = _objStoreProductService.FetchBulkStockUpdate(new BulkStockUpdateModel { CategoryId = 0, BrandId = 0, Size = "0" }, loggedStoreId);
                                    // A HashSet gives constant-time membership checks inside the
                                    // loop over posted rows.
                                    HashSet<long> ownedIds = new HashSet<long>();
                                    foreach (var owned in (ownedList ?? Enumerable.Empty<BulkStockUpdateProductModel>()))
                                    {
                                        long ownedId;
                                        if (long.TryParse(Convert.ToString(owned.ProductStoreId), out ownedId))
                                            ownedIds.Add(ownedId);
                                    }
                                    //loop only using selected checkbox
                                    foreach (var item in model.ProductList.Where(x => x.IsSelected == true))
                                    {
                                        long productStoreId;
                                        // Rows whose posted id is not numeric, or is not in the
                                        // owned set, are skipped without any message; the parsed
                                        // long, not the posted string, goes into the SQL.
                                        if (!long.TryParse(Convert.ToString(item.ProductStoreId), out productStoreId))
                                            continue;
                                        if (!ownedIds.Contains(productStoreId))
                                            continue;

                                        // With flat calculation UpdateQty is used unchanged as the
                                        // amount.
                                        int updateValue = model.UpdateQty;
                                        //if calculation type is %
                                        if (model.CalculationType == 1)
                                        {
                                            // Percentage of the current quantity, with the
                                            // quantity floored at 1 so a zero-stock item still
                                            // changes; Qty 0 at 10% gives 1*10/100 = 0.1, ceiling
                                            // 1, and Qty 45 at 10% gives 4.5, ceiling 5.
                                            decimal val = (Math.Max(item.Qty, 1) * model.UpdateQty) / 100m;
                                            updateValue = (int)Math.Ceiling(val);
                                        }

                                        //if calculation method is add
                                        if (model.CalculationMethod == 0)
                                        {
                                            item.Qty = item.Qty + updateValue;
                                        }
                                        //if calculation method is less
                                        else if (model.CalculationMethod == 1)
                                        {
                                            // Subtraction is clamped at zero, so Qty 3 minus 5
                                            // stores 0 rather than -2.
                                            item.Qty = item.Qty - updateValue;
                                            if (item.Qty < 0)
                                                item.Qty = 0;
                                        }
                                        //if calculation method if set
                                        else if (model.CalculationMethod == 2)
                                        {
                                            // Set mode uses UpdateQty directly, so the percentage
                                            // option has no effect here; a CalculationMethod
                                            // outside 0–2 leaves Qty as posted, and that value is
                                            // still written below.
                                            item.Qty = model.UpdateQty;
                                        }
                                        // One UPDATE statement per qualifying row, concatenated
                                        // with semicolons into a single batch.
                                        builder.Append(string.Format("UPDATE tbl_product_store_master SET Item_Qty={0} WHERE ProductStoreId={1};", item.Qty, productStoreId));

                                    }
                                    // Empty when every ticked row failed the id or ownership
                                    // check.
                                    string strQry = builder.ToString();
                                    responseConform = _objStoreProductService.ExecuteQuries(strQry);
                                    if (responseConform.status == "Success")
                                    {
                                        // After success the list and all filters are cleared so
                                        // the page returns to an empty search form; on failure the
                                        // posted model is kept so the user's selection stays
                                        // visible.
                                        model.ProductList = new List<BulkStockUpdateProductModel>();
                                        model.CalculationMethod = 0;
                                        model.CalculationType = 0;
                                        model.UpdateQty = 0;
                                        model.CategoryId = 0;
                                        model.BrandId = 0;
                                        model.Size = "0";
                                        model.LessQty = 0;
                                    }
                                }
                                else
                                {
                                    // Reached only when the list has rows but none is ticked.
                                    responseConform.status = "Error";
                                    responseConform.errorMessage = "Please select at least one product.";
                                }
                            }
                        }
                    }
                    else
                    {

                        string loggedUserId = "0";
                        if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                            loggedUserId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                        // The posted filters are passed as criteria, scoped to the session's store
                        // id.
                        var list = _objStoreProductService.FetchBulkStockUpdate(model, loggedUserId);
                        // Replaced even when nothing is found, so results from an earlier search
                        // are not shown again.
                        model.ProductList = new List<BulkStockUpdateProductModel>();
                        if (list != null && list.Any())
                        {
                            model.ProductList.AddRange(list);
                        }
                        else
                        {
                            responseConform.status = "Failed";
                            responseConform.errorMessage = "No records found!";
                        }

                    }

                    // Status is "Success" or whatever the service returns after a write, or
                    // "Error"/"Failed" from the checks above.
                    ViewBag.Status = responseConform.status;
                    ViewBag.Message = responseConform.errorMessage;
                    // ViewBag does not carry over between requests, so the dropdowns are rebuilt
                    // on every render.
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                    ViewBag.Size = new SelectList(GetSize(), "Value", "Text");

                    return View(model);

                }
            }
            catch (Exception ex)
            {
                // Logs only the message text, then rethrows with throw; so the original stack
                // trace is kept.
                Allarel.Models.CommonMethods.ErrorLogEntryPanel("Store ", "BulkStockUpdate", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = ex.Message;
                throw;
            }
        }


        /// <summary>
        /// Shows an empty filter form with the dropdowns filled in, ready for a search post.
        /// </summary>
        public ActionResult BulkOnSaleApply()
        {
            try
            {
                int status = CheckSessionValue();
                if (status == 0)
                {
                    ReturnConformation objR = new ReturnConformation();
                    objR.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                ViewBag.Size = new SelectList(GetSize(), "Value", "Text");
                BulkOnSaleApplyModel model = new BulkOnSaleApplyModel();
                return View(model);

            }
            catch (Exception ex)
            {
                Allarel.Models.CommonMethods.ErrorLogEntryPanel("Store ", "BulkStockUpdate", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Searches, or sets or clears the sale flag, discount and expiry dates on the ticked
        /// products owned by the logged-in store, then re-renders the view.
        /// </summary>
        [HttpPost]
        public ActionResult BulkOnSaleApply(BulkOnSaleApplyModel model, string btnMode)
        {
            try
            {
                int status = CheckSessionValue();
                if (status == 0)
                {
                    ReturnConformation objR = new ReturnConformation();
                    objR.Status = Constant._sessionExpiredMessage;
                    return RedirectToAction("Login", "Home");
                }
                else
                {
                    ResponseConform responseConform = new ResponseConform();

                    StoreProductService objService = new StoreProductService();
                    //if add/remove clicked in On sale Apply
                    if (btnMode == "add" || btnMode == "remove")
                    {
                        #region "add to sale or remove from sale button click"

                        if (model != null)
                        {
                            //Execute only if product list is not null and any product found.
                            if (model.ProductList != null && model.ProductList.Any())
                            {
                                //select all items checkbox selected.
                                long parsedId;
                                // Reads the same session key through the controller's Session
                                // property.
                                string loggedStoreId = "0";
                                if (Session["StoreID"] != null)
                                    loggedStoreId = Convert.ToString(Session["StoreID"]);
                                // As in the stock update, the ids returned by this zero-criteria
                                // fetch are the only rows the write may touch.
                                var ownedList = objService.FetchBulkOnSaleApply(new BulkOnSaleApplyModel { CategoryId = 0, BrandId = 0, Size = "0" }, loggedStoreId);
                                HashSet<long> ownedIds = new HashSet<long>();
                                foreach (var owned in (ownedList ?? Enumerable.Empty<BulkOnSaleApplyProductModel>()))
                                {
                                    long ownedId;
                                    if (long.TryParse(Convert.ToString(owned.ProductStoreId), out ownedId))
                                        ownedIds.Add(ownedId);
                                }
                                // Keeps ticked rows whose id parses and is owned, then joins the
                                // posted id strings with commas, such as "12,40,41", for the IN
                                // clause below.
                                string strProductStoreId = string.Join(",", model.ProductList.Where(x => x.IsSelected == true && long.TryParse(x.ProductStoreId, out parsedId) && ownedIds.Contains(parsedId)).Select(x => x.ProductStoreId).ToList());
                                // Empty when nothing was ticked or no ticked row passed the
                                // ownership check; both cases report the same "select" message.
                                if (!string.IsNullOrEmpty(strProductStoreId))
                                {
                                    // Maps the button to the sale flag: add gives 1, remove gives
                                    // 0.
                                    int isInSale = btnMode == "add" ? 1 : 0;


                                    decimal flatAmt = 0;
                                    decimal perAmt = 0;
                                    // Type 0 puts Value into the flat column and any other type
                                    // into the percentage column; the unused column is written as
                                    // 0, so one discount kind replaces the other, and this applies
                                    // in remove mode as well.
                                    if (model.CalculationType == 0)
                                    {
                                        flatAmt = Convert.ToDecimal(model.Value);
                                    }
                                    else
                                    {
                                        perAmt = Convert.ToDecimal(model.Value);
                                    }
                                    // These MinValue starting values only serve as out targets; a
                                    // date is written only when it parses.
                                    DateTime expDateFrom = DateTime.MinValue;
                                    DateTime expDateTo = DateTime.MinValue;

                                    string strQueryStock = "UPDATE tbl_product_store_master SET";
                                    // The SET clause is built step by step: sale flag, then both
                                    // discount columns, then the dates chosen by mode.
                                    strQueryStock = string.Format("{0} Is_In_Sale ={1}", strQueryStock, isInSale);
                                    strQueryStock = string.Format("{0} ,Discount_Flat ='{1}'", strQueryStock, flatAmt);
                                    strQueryStock = string.Format("{0} ,Discount_Percentage ='{1}'", strQueryStock, perAmt);
                                    //IS in APPLY
                                    if (btnMode == "add")
                                    {
                                        // An empty or unparsable From or To date adds no
                                        // assignment, so that column keeps its stored value;
                                        // parsed dates are written in yyyy-MM-dd HH:mm:ss form.
                                        if (DateTime.TryParse(model.ExpDateFrom, out expDateFrom))
                                        {
                                            string str = expDateFrom.ToString("yyyy-MM-dd HH:mm:ss");
                                            strQueryStock = strQueryStock + " ,Exp_Date_From ='" + str + "'";
                                        }
                                        if (DateTime.TryParse(model.ExpDateTo, out expDateTo))
                                        {
                                            string str = expDateTo.ToString("yyyy-MM-dd HH:mm:ss");

                                            strQueryStock = strQueryStock + " ,Exp_Date_To ='" + str + "'";
                                        }
                                    }
                                    //IS in Remove
                                    else
                                    {
                                        // Removing from sale clears both expiry dates to NULL.
                                        strQueryStock = strQueryStock + " ,Exp_Date_From =NULL";
                                        strQueryStock = strQueryStock + " ,Exp_Date_To =NULL";
                                    }

                                    // A single UPDATE covers all selected ids through the IN list.
                                    strQueryStock = strQueryStock + " WHERE ProductStoreId IN (" + strProductStoreId + ");";
                                    responseConform = objService.ExecuteQuries(strQueryStock);
                                    if (responseConform.status == "Success")
                                    {
                                        // On success the list, discount fields, filters and dates
                                        // are reset so the page starts over with an empty form.
                                        model.ProductList = new List<BulkOnSaleApplyProductModel>();
                                        model.CalculationType = 0;
                                        model.Value = 0;
                                        model.CategoryId = 0;
                                        model.BrandId = 0;
                                        model.Size = "0";
                                        model.ExpDateFrom = "";
                                        model.ExpDateTo = "";
                                    }

                                }
                                else
                                {
                                    // Shown when no ticked row passed the checks above.
                                    responseConform.status = "Error";
                                    responseConform.errorMessage = "Please select at least one product.";
                                }
                            }
                        }

                        #endregion "add to sale or remove from sale button click"
                    }
                    else
                    {
                        #region "search button click"
                        string loggedUserId = "0";
                        if (Session["StoreID"] != null)
                            loggedUserId = Convert.ToString(Session["StoreID"]);

                        // Posted filters are passed as criteria, scoped to the session's store id.
                        var list = objService.FetchBulkOnSaleApply(model, loggedUserId);
                        // Cleared even on an empty result, so stale rows from an earlier post do
                        // not reappear.
                        model.ProductList = new List<BulkOnSaleApplyProductModel>();
                        if (list != null && list.Any())
                        {
                            model.ProductList.AddRange(list);
                        }
                        else
                        {
                            responseConform.status = "Failed";
                            responseConform.errorMessage = "No records found!";
                        }

                        #endregion "search button click"
                    }

                    // Status and message reach the view in every branch, including the defaults
                    // when neither was set.
                    ViewBag.Status = responseConform.status;
                    ViewBag.Message = responseConform.errorMessage;
                    ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
                    ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
                    ViewBag.Size = new SelectList(GetSize(), "Value", "Text");

                    return View(model);
                }

            }
            catch (Exception ex)
            {
                // Logs the message under this action's name and rethrows, so the error still
                // reaches the normal MVC error handling.
                Allarel.Models.CommonMethods.ErrorLogEntryPanel("Store ", "BulkOnSaleApply", ex.Message, "0", "0", "Panel Side");
                ViewBag.errorMessage = ex.Message;
                throw;
            }
        }
    }
}
