/*
 * Serves the admin panel's product search, the bulk move of products to another category and
 * brand, and the category and brand dropdown lists these screens use. The class filters guard
 * every action before it runs. Actions that change or read product data also check
 * Session["UserName"] themselves and return a session-expired status when it is missing. The
 * dropdown helpers run raw SQL through MySqlHelper.DataSet_return and share the _ds field, each
 * overwriting it on every query. Their failures are logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;
using System.Net.Mail;
using System.Web.Script.Serialization;
using Allarel.Models;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;
using Allarel.Filters;
using PagedList;
using System.Web.Http;
using System.Net.Http;

namespace Allarel.Controllers.Common
{
    [SessionExpireFilter]
    [NoCacheFilter]
    [OpenDirectURLFilter]
    public class ProductSearchController : Controller
    {
        /// <summary>
        /// Holds the result of the latest query; every helper replaces it, so its content is only
        /// valid right after the query that filled it.
        /// </summary>
        private List<MySqlParameter> _objListParam;
        private DataSet _ds;
        MySqlCommand _sqlCmd;
        Allarel.Models.MySqlHelper objDAL = new Allarel.Models.MySqlHelper();

        #region Search Action

        /// <summary>
        /// Method for get all product upc code
        /// </summary>
        /// <returns></returns>
        public ActionResult Search()
        {
            return PartialView("Search");
        }

        /// <summary>
        /// Product table 
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult ProductTable(string name)
        {
            DbActionProduct _dbAction = new DbActionProduct();

            Response<_AdminProduct> response = new Response<_AdminProduct>();
            try
            {
                // This session check runs in addition to the class filters. Without it, a request
                // reaching here with no UserName gets a session-expired status instead of data.
                if (HttpContext.Session["UserName"] != null)
                {
                    response = _dbAction.GetProductListByName(name);
                }
                else
                {
                    response.errorMessage = Constant._sessionExpiredMessage;
                    response.status = Constant.sessionExpired;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown. The view still renders with whatever
                // the response held, which is empty if the lookup failed.
                CommonMethods.ErrorLogEntry("ProductSearchController", "Search", ex.Message, "0", "0", "AdminPanel");
            }
            // Always renders the full ProductTable view, even for the session-expired case. The
            // view must handle that status itself.
            return View("ProductTable", response);
        }
        #endregion

        #region Move Item
        /// <summary>
        /// /for get all class/subclass/brand list
        /// </summary>
        /// <returns></returns>
        public ActionResult MoveItemModal()
        {
            // Passing 0 produces the "--Select Category--" placeholder, selected, followed by
            // every active category.
            ViewBag.ddlCategory = new SelectList(GetCatList(0), "Value", "Text");
            // With a category of 0, the brand list holds a placeholder plus every brand, not yet
            // narrowed to a category.
            ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");

            return PartialView("MoveItemModal");
        }


        /// <summary>
        /// Method for move products
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public JsonResult MoveProducts(string categoryid, string brandid, string upccode)
        {
            ResponseConform result = new ResponseConform();
            DbActionProduct _DbActionProduct = new DbActionProduct();
            if (HttpContext.Session["UserName"] != null)
            {
                result = _DbActionProduct.UpdateProductsCategoryBrand(categoryid, brandid, upccode);

            }
            else
            {
                result.errorMessage = Constant._sessionExpiredMessage;
                result.status = Constant.sessionExpired;
            }

            return Json(result);
        }
        #endregion

        #region Ajax Bind dropdown
        /// <summary>
        /// Builds the category dropdown with the requested category first and selected, then every
        /// other active category by name. For example, id = 5 gives category 5 selected, then all
        /// the others except 5. id = 0 gives a "--Select Category--" placeholder with value "0",
        /// then all active categories.
        /// </summary>
        public List<SelectListItem> GetCatList(long id)
        {
            long _ActualCategoryID = 0;
            List<SelectListItem> _CategoryList = new List<SelectListItem>();
            string StrSQL = "";
            int UserId = 0;
            try
            {
                if (id != 0)
                {
                    // id is a long, so concatenation produces a numeric literal. If no active row
                    // has this ID, Rows[0] throws, and the catch logs and rethrows.
                    StrSQL = "select * from tbl_category_master where Status=1 and CategoryID=" + id + " order by  Category_Name";
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrSQL);
                    _CategoryList.Add(new SelectListItem
                    {
                        Value = _ds.Tables[0].Rows[0]["CategoryID"].ToString(),
                        Text = _ds.Tables[0].Rows[0]["Category_Name"].ToString(),
                        Selected = true
                    });
                    // Remembered so that the full list below skips this category instead of
                    // listing it twice.
                    _ActualCategoryID = Convert.ToInt32(_ds.Tables[0].Rows[0]["CategoryID"].ToString());
                }
                else
                {
                    _CategoryList.Add(new SelectListItem
                    {
                        Value = "0",
                        Text = "--Select Category--",
                        Selected = true
                    });
                }
                StrSQL = "select * from tbl_category_master where Status=1  order by  Category_Name";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(StrSQL);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // With id = 0 this stays 0, so every category is added; only a category
                        // whose ID equals the selected one is skipped.
                        if (!(_ActualCategoryID == Convert.ToInt32(dr["CategoryID"].ToString())))
                        {
                            _CategoryList.Add(new SelectListItem
                            {
                                Value = dr["CategoryID"].ToString(),
                                Text = dr["Category_Name"].ToString()
                            });
                        }
                    }
                }

                return _CategoryList;
            }
            catch (Exception ex)
            {
                // Session values are read through System.Web.HttpContext.Current because this
                // helper is also called outside an action. The logged user name comes from
                // Session["UserId"].
                string UserName = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                UserId = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetCatList(long)", ex.Message, UserName, StoreID, "Panel Side");
                // Rethrows after logging, so MoveItemModal or any other caller receives the
                // original exception.
                throw;
            }

        }

        /// <summary>
        /// Returns brands as a JSON array of objects with brandID and brandName string properties.
        /// For example, [{"brandID":"3","brandName":"..."}]. With _id = 0 it lists every brand in
        /// the order the query sorts them. Otherwise it lists only that category's brands with a
        /// non-empty name, sorted by name.
        /// </summary>
        public string GetBrandList(long _id)
        {
            string StrSQL = "";
            string ReturnValue = string.Empty;
            int UserId = 0;
            try
            {
                #region set dynamic data
                DropDownBrand _DropDownBrand = new DropDownBrand();
                List<DropDownBrand> _lstDropDownBrand = new List<DropDownBrand>();
                System.Web.Script.Serialization.JavaScriptSerializer oSerializer =
                    new System.Web.Script.Serialization.JavaScriptSerializer();
                List<SelectListItem> _lstCommonreason1 = new List<SelectListItem>();
                #endregion

                #region Brand List
                if (_id == 0)
                {
                    StrSQL = "select * from tbl_brand_masterr order by BrandName";

                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrSQL);

                    // This placeholder goes into a list that is not serialized, so the returned
                    // JSON has no "--Select Brand--" entry.
                    _lstCommonreason1.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    //Add from the dataset
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _lstDropDownBrand.Add(new DropDownBrand { brandID = item["BrandID"].ToString(), brandName = item["BrandName"].ToString() });

                    }
                }
                else
                {
                    StrSQL = "select * from tbl_brand_masterr where CategoryID=" + _id + " order by BrandName";

                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrSQL);

                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        {

                            // Rows with a null or empty BrandName are dropped only in the
                            // per-category branch; the _id = 0 branch keeps them.
                            if (!string.IsNullOrEmpty(Convert.ToString(item["BrandName"])))
                                _lstDropDownBrand.Add(new DropDownBrand { brandID = item["BrandID"].ToString(), brandName = item["BrandName"].ToString() });
                        }

                    }

                    // The category query has its own ORDER BY; this in-memory sort orders by
                    // brandName again.
                    _lstDropDownBrand = _lstDropDownBrand.OrderBy(x => x.brandName).ToList();
                }


                ReturnValue = oSerializer.Serialize(_lstDropDownBrand);
                #endregion

                return ReturnValue;
            }

            catch (Exception ex)
            {
                // Unlike GetCatList, this logs Session["AdminUserId"] and a fixed "0" for the
                // store.
                string AdminUserName = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);

                UserId = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList(long)", ex.Message, AdminUserName, "0", "Panel Side");
                throw;
            }
        }


        /// <summary>
        /// Builds the brand dropdown for a category, optionally with one brand first and selected.
        /// With _id = 0, it gives a placeholder followed by all brands, and _brandID is ignored.
        /// With _id = 4 and _brandID = 9, it gives brand 9 selected, then the other brands of
        /// category 4. With _id = 4 and _brandID = 0, it gives a placeholder, then all of category
        /// 4's brands.
        /// </summary>
        public List<SelectListItem> GetBrandList1(long _id, long _brandID)
        {
            string StrSQL = "";
            int UserId = 0;
            List<SelectListItem> _lstCommonreason1 = new List<SelectListItem>();
            try
            {
                #region Brand List
                if (_id == 0)
                {
                    StrSQL = "select * from tbl_brand_masterr order by BrandName";

                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrSQL);

                    _lstCommonreason1.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
                    //Add from the dataset
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _lstCommonreason1.Add(new SelectListItem { Value = item["BrandID"].ToString(), Text = item["BrandName"].ToString() });

                    }
                }
                else
                {
                    long _ActualBrandID = 0;
                    if (_brandID != 0)
                    {
                        // Both IDs must match one row. If brand 9 does not belong to category 4,
                        // Rows[0] throws and the catch logs and rethrows.
                        StrSQL = "select * from tbl_brand_masterr where CategoryID=" + _id + " and  BrandID=" + _brandID;
                        _ds = new DataSet();
                        _ds = objDAL.DataSet_return(StrSQL);

                        _lstCommonreason1.Add(new SelectListItem
                        {
                            Value = _ds.Tables[0].Rows[0]["BrandID"].ToString(),
                            Text = _ds.Tables[0].Rows[0]["BrandName"].ToString(),
                            Selected = true
                        });
                        _ActualBrandID = Convert.ToInt32(_ds.Tables[0].Rows[0]["BrandID"].ToString());
                    }
                    else
                    {
                        _lstCommonreason1.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });


                    }
                    // This query has no ORDER BY, so the per-category brands come back in the
                    // database's order, unlike the _id = 0 branch.
                    StrSQL = "select * from tbl_brand_masterr  where CategoryID=" + _id;

                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(StrSQL);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            // Compares IDs as strings so the already-selected brand is not added a
                            // second time. When no brand was preselected, every row is added.
                            if (_ActualBrandID == 0 || dr["BrandID"].ToString() != _ActualBrandID.ToString())
                                _lstCommonreason1.Add(new SelectListItem { Value = dr["BrandID"].ToString(), Text = dr["BrandName"].ToString() });
                        }
                    }

                }
                return _lstCommonreason1;
                #endregion
            }

            catch (Exception ex)
            {
                string AdminUserName = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);

                UserId = CommonMethods.ErrorLogEntry("AdminAreaController ", "GetBrandList1", ex.Message, AdminUserName, "0", "Panel Side");
                throw;
            }
        }

        #endregion
    }
}
