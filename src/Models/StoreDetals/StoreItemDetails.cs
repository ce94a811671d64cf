/*
 * Reads and updates a store's product catalogue in MySQL for an admin panel and an app. The lookup
 * methods return size, category and brand lists wrapped in DropDownResponse. The listing methods
 * turn joined product rows into ReturnStoreProductDetails objects with currency-formatted prices.
 * The update methods save items, change status or size, and mark items as featured, top picks or
 * offers. The admin methods take the store id from the web session key "StoreID", or 0 when it is
 * missing, while the App-prefixed methods, GetCategoryList and GetBrandList take it from their
 * arguments. Most queries are built as SQL text quoted through SqlValue; top picks and offers go
 * through stored procedures that take a fixed set of seven parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using System.Security.Claims;
using MySql.Data.MySqlClient;
namespace Allarel.Models.StoreDetals
{
    /// <summary>
    /// Holds no per-request state of its own beyond the two fields below, so one instance can serve
    /// several calls in sequence; each method builds its own result object and returns it.
    /// </summary>
    public class StoreItemDetails
    {
        /// <summary>
        /// Holds the result of the most recent query made through the field helper; every method
        /// that uses it replaces it first. Because it is an instance field, two overlapping calls
        /// on the same instance would read each other's results. GetStoreItemsDetailsByBrand and
        /// GettopPicItem declare a local _ds that hides this field.
        /// </summary>
        DataSet _ds = new DataSet();
        /// <summary>
        /// This unqualified MySqlHelper offers instance methods (DataSet_return,
        /// ExecuteNonQuery_IUD, SP_Responce_return, SP_DataSet_return) that every method here uses
        /// to reach the database.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Turns any value into a quoted SQL string literal: it converts the value with
        /// Convert.ToString, escapes it with the connector's EscapeString and wraps it in single
        /// quotes. For example, a store id of 12 becomes '12'. Every user-supplied value that goes
        /// into SQL text in this class, except the cleaned product-name search, passes through
        /// here.
        /// </summary>
        private static string SqlValue(object value)
        {
            // The full global:: path selects the connector's static helper for EscapeString. The
            // short name MySqlHelper is needed for the instance helper used elsewhere in the
            // class.
            return "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(Convert.ToString(value)) + "'";
        }

        /// <summary>
        /// Loads every size, sorted by name, for a drop-down list. It needs no store id.
        /// </summary>
        public DropDownResponse<ReturnSize> GetSizeList()
        {
            DropDownResponse<ReturnSize> objRes = new DropDownResponse<ReturnSize>();
            // Only a placeholder; the loop replaces it with a fresh object for each row.
            Allarel.Models.StoreDetals.ReturnSize objne = new Allarel.Models.StoreDetals.ReturnSize();
            List<Allarel.Models.StoreDetals.ReturnSize> lstNewItemData = new List<Allarel.Models.StoreDetals.ReturnSize>();


            string sqlQuery = "SELECT * from tbl_size_master order by SizeName";

            // Assumes DataSet_return always returns at least one table, since Tables[0] is read
            // without a check.
            _ds = _objMysqlhelper.DataSet_return(sqlQuery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // A new object per row is required. Reusing a single instance would leave
                    // every list entry pointing at the same object, which would hold the values of
                    // the last row.
                    objne = new Allarel.Models.StoreDetals.ReturnSize();

                    objne.sizeid = Convert.ToString(dr["ID"]);

                    objne.sizename = Convert.ToString(dr["SizeName"]);

                    lstNewItemData.Add(objne);
                }

                objRes.status = "Success";
                objRes.errorMessage = "OK";
                objRes._objDrpDownItems = lstNewItemData;
            }
            else
            {
                objRes.status = "Failed";
                objRes.errorMessage = "Records Not Found.";
                objRes._objDrpDownItems = new List<Allarel.Models.StoreDetals.ReturnSize>();
            }

            return objRes;
        }
        /// <summary>
        /// Returns the categories that have at least one product in the given store and whose
        /// NoDisplayInApp flag equals 1, sorted by category name. Only the id and name are copied,
        /// although the query selects more columns.
        /// </summary>
        public DropDownResponse<ReturnCategoryList> GetCategoryList(string _storeid)
        {
            DropDownResponse<ReturnCategoryList> objRes = new DropDownResponse<ReturnCategoryList>();
            Allarel.Models.StoreDetals.ReturnCategoryList objne = new Allarel.Models.StoreDetals.ReturnCategoryList();
            List<Allarel.Models.StoreDetals. ReturnCategoryList > lstNewItemData = new List<Allarel.Models.StoreDetals. ReturnCategoryList>();

            // DISTINCT applies to the whole selected row. Every selected column is a category
            // column, or STP.categoryID, which the join makes equal to it. So a category that has,
            // say, 40 products in the store still yields exactly one row.
            string sqlQuery = " select distinct(STP.categoryID),CTM.CategoryID as CategoryID,CTM.Category_Name,CTM.ImagePath,CTM.TaxID,CTM.Title,CTM.Small_Description,CTM.Display_Order" +
                                " from tbl_product_store_master STP " +
                                " inner join tbl_Category_master as  CTM on  CTM.categoryID = STP.categoryID " +
                                " where STP.StoreID = " + SqlValue(_storeid) + "  and CTM.NoDisplayInApp = 1 order by CTM.Category_Name;";

            
            _ds = _objMysqlhelper.DataSet_return(sqlQuery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    objne = new Allarel.Models.StoreDetals. ReturnCategoryList();

                    // The query yields two columns that differ only in case (STP.categoryID and
                    // the alias CategoryID). They always hold the same value because of the join
                    // condition, so whichever one the lookup matches gives the same id.
                    objne.categoryid = Convert.ToString(dr["CategoryID"]);

                    objne.categoryname = Convert.ToString(dr["Category_Name"]);    

                    lstNewItemData.Add(objne);
                }



                objRes.status = "Success";
                objRes.errorMessage = "OK";
                objRes._objDrpDownItems = lstNewItemData;
            }
            else
            {
                objRes.status = "Failed";
                objRes.errorMessage = "Records Not Found.";
                objRes._objDrpDownItems = new List<Allarel.Models.StoreDetals.ReturnCategoryList>();
            }

            return objRes;

        }

        /// <summary>
        /// Returns the brands that have products in the store and category given by the input,
        /// sorted by brand name. The subquery keeps it to one row per brand, however many products
        /// share it.
        /// </summary>
        public DropDownResponse<ReturnBrandList> GetBrandList(ReqDataStoreDetails _objinput)
        {
            DropDownResponse<ReturnBrandList> objRes = new DropDownResponse<ReturnBrandList>();

            Allarel.Models.StoreDetals.ReturnBrandList objne = new Allarel.Models.StoreDetals.ReturnBrandList();
            List<Allarel.Models.StoreDetals.ReturnBrandList> lstNewItemData = new List<Allarel.Models.StoreDetals.ReturnBrandList>();

            string sqlQuery = string.Empty;

            // StoreID and CategroryID are both quoted with SqlValue. A null input property
            // therefore turns into an empty quoted value instead of throwing.
            sqlQuery = "select brandid,BrandName from tbl_brand_masterr where brandid in (select distinct(brandid) from tbl_product_store_master where  storeid = " + SqlValue(_objinput.StoreID) + " and  CategoryID = " + SqlValue(_objinput.CategroryID) + ")order by  BrandName";
            

            _ds = _objMysqlhelper.DataSet_return(sqlQuery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    objne = new Allarel.Models.StoreDetals.ReturnBrandList();

                    // The query returns the column as brandid. DataTable column lookup falls back
                    // to a case-insensitive match, so "BrandID" still finds it.
                    objne.brandid = Convert.ToString(dr["BrandID"]);

                    objne.brandname = Convert.ToString(dr["BrandName"]);

                    lstNewItemData.Add(objne);
                }



                objRes.status = "Success";
                objRes.errorMessage = "ok";
                objRes._objDrpDownItems = lstNewItemData;
            }
            else
            {
                objRes.status = "Failed";
                objRes.errorMessage = "Records Not Found.";
                objRes._objDrpDownItems = new List<Allarel.Models.StoreDetals.ReturnBrandList>();
            }

            return objRes;

        }
        /// <summary>
        /// Lists the session store's products in one of two modes. When chktoppic is "1" it reads
        /// the store's top-pick table. Otherwise it filters the store's products by category,
        /// brand, size, status and a name or UPC search built from the input flags. Each row is
        /// mapped to a ReturnStoreProductDetails and the list is sorted by product name. When no
        /// rows come back, status is "Failed" and the list is not set.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> GetStoreItemsDetailsByBrand(ReturnStoreProductDetails _objIn)
        {
            long _storeid = 0;
            DataSet _ds;
            List<MySqlParameter> myParams;
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            MySqlHelper _objMysqlhelper1 = new MySqlHelper();
            // HttpContext.Current is only available inside a web request. When the session has no
            // StoreID, the store id stays 0 and the queries look for store 0.
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }



            ReturnStoreProductDetails _objStor = new ReturnStoreProductDetails();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objSRes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            List<ReturnStoreProductDetails> lstStoreItems = new List<ReturnStoreProductDetails>();
            
            try
            {
                string sqlQueryStore = "";
                string _cndtn = string.Empty;
                string _propsearchcndt = string.Empty;


                if (_objIn.chktoppic == "1")
                {
                    // Top-pick mode ignores every other filter in the input. The brand uses a left
                    // join, so top picks with no brand still appear with an empty BrandName, while
                    // category, product and store-product rows must all exist because of the inner
                    // joins.
                    sqlQueryStore = "select BZOFF.itemcode as Upc_Code,BZOFF.categoryid, BZOFF.brandid,BZOFF.productid,CAT.Category_Name,BRND.BrandName,  tblprd.Product_Name, tblprd.Description_Small,tblprd.Description_Detail,  tblprd.Size, tblprd.ImagePath,tblprdMst.RegularPrice,   tblprdMst.SalePrice, tblprdMst.Deposit_Amount,tblprdMst.Tax_Amount,  tblprdMst.Item_Qty, tblprdMst.Discount,tblprdMst.ProductStoreID,   tblprdMst.Status, tblprdMst.Is_VirtualItem,tblprdMst.Is_Top_Pic,  tblprdMst.Is_In_Offers, tblprdMst.Is_VirtualItem,tblprdMst.Is_Top_Pic,tblprdMst.PurQtyLimit, tblprdMst.is_once_inday,  tblprdMst.Is_once_inlife,  tblprdMst.Is_once_on_Address, tblprdMst.Is_In_Sale, tblprdMst.Discount_Flat, tblprdMst.Discount_Percentage, tblprdMst.Exp_Date_From, tblprdMst.Exp_Date_To, tblprdMst.Is_In_Feature  from tbl_itemtoppick_detail as BZOFF  inner join tbl_Category_master as CAT  on BZOFF.categoryid = CAT. categoryid  left join tbl_brand_masterr as BRND on BZOFF.brandid = BRND.brandid   inner join tbl_product_master as tblprd on BZOFF.ProductID =  tblprd.ProductID  inner join tbl_product_store_master  as tblprdMst on  BZOFF. ProductStoreID = tblprdMst.ProductStoreID  where BZOFF.storeid = " + _storeid.ToString() + " order by tblprd.Product_Name ";
                }
                else
                {
                    // Each condition below is appended to _cndtn with a leading " and ", so the
                    // conditions can be combined in any order after the fixed StoreID condition. A
                    // category of null, empty or "0" means all categories.
                    if (_objIn.CategoryID != string.Empty && _objIn.CategoryID != null && _objIn.CategoryID != "0")
                    {
                        _cndtn = _cndtn + " and tblstoreprod.CategoryID = " + SqlValue(_objIn.CategoryID) + " ";
                    }

                    // NonBrndItem decides how the brand is filtered. With "0", a brand is filtered
                    // only when a real BrandID is supplied. With "1", only products with BrandID 0
                    // are kept. Any other value adds no brand condition at all, even when BrandID
                    // is set.
                    if (_objIn.NonBrndItem == "0")
                    {
                        if (_objIn.BrandID != string.Empty && _objIn.BrandID != null && _objIn.BrandID != "0")
                        {
                            _cndtn = _cndtn + " and tblstoreprod.BrandID = " + SqlValue(_objIn.BrandID) + " ";
                        }
                    }

                    if (_objIn.NonBrndItem == "1")
                    {
                        _cndtn = _cndtn + " and tblstoreprod.BrandID = 0";
                    }
                    
                    // chksize "1" keeps only products with no recorded size, either NULL or an
                    // empty string.
                    if (_objIn.chksize == "1")
                    {
                        _cndtn += " and (tblprod.size is null or tblprod.size = '')";
                    }
                    // chkDective "1" keeps only products whose store status is 0.
                    if (_objIn.chkDective == "1")
                    {
                        _cndtn += " and tblstoreprod.status=0";
                    }
                    if (_objIn.ProductName != string.Empty && _objIn.ProductName != null)
                    {
                        // The search text is cleaned by deleting characters rather than quoting
                        // them, because it goes straight into a LIKE pattern. For example, "Cola
                        // (2 L)" becomes "Cola 2 L". Underscore is not removed, so it still
                        // matches any single character in LIKE.
                        var addressRegex = _objIn.ProductName;
                        // Runs once, before the deletions below. "a    b" (four spaces) becomes "a
                        // b", and deleting characters later can create new double spaces.
                        addressRegex = addressRegex.Replace("  ", " ");
                        addressRegex = addressRegex.Replace(";", "");
                        addressRegex = addressRegex.Replace("'", "");
                        addressRegex = addressRegex.Replace("(", "");
                        addressRegex = addressRegex.Replace(")", "");
                        addressRegex = addressRegex.Replace("\"", "");
                        addressRegex = addressRegex.Replace("/", "");
                        addressRegex = addressRegex.Replace("\\", "");
                        addressRegex = addressRegex.Replace(",", "");
                        addressRegex = addressRegex.Replace(".", "");
                        addressRegex = addressRegex.Replace("[", "");
                        addressRegex = addressRegex.Replace("]", "");
                        addressRegex = addressRegex.Replace("&", "");
                        addressRegex = addressRegex.Replace("*", "");
                        addressRegex = addressRegex.Replace("@", "");
                        addressRegex = addressRegex.Replace("#", "");
                        addressRegex = addressRegex.Replace("!", "");
                        addressRegex = addressRegex.Replace("$", "");
                        addressRegex = addressRegex.Replace("%", "");
                        addressRegex = addressRegex.Replace("^", "");

                        // Writes the cleaned text back into the caller's input object, so the
                        // caller sees the stripped name after the call.
                        _objIn.ProductName = addressRegex;

                        // Matches the cleaned text anywhere in either the product name or the UPC
                        // code. For example, "123" matches a product named "Pack 123" and also any
                        // UPC that contains 123.
                        _propsearchcndt = _propsearchcndt + " and (tblprod.Product_Name like '%" + _objIn.ProductName + "%' or tblprod.upc_code like '%" + _objIn.ProductName + "%' )";
                    }

                    // Category and brand are left-joined, so products with a missing category or
                    // brand still come back, with empty names. The explicit columns are listed in
                    // addition to tblstoreprod.* and tblprod.*.
                    sqlQueryStore = "select tblcat.Category_Name,tblbrand.BrandName,tblprod.Product_Name, tblstoreprod.Upc_Code, tblprod.Size,tblstoreprod.*,tblprod.* from tbl_product_store_master as tblstoreprod  inner join tbl_product_master as tblprod on tblprod.ProductID = tblstoreprod.ProductID   left join tbl_category_master as tblcat on tblcat.CategoryID = tblstoreprod.CategoryID  left join tbl_brand_masterr as tblbrand on tblbrand.BrandID = tblstoreprod.BrandID  where tblstoreprod.StoreID = " + _storeid + " " + _cndtn + " " + _propsearchcndt + " order by tblprod.Product_Name ";
                }





                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(sqlQueryStore);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // The mapping below reads columns by name. A column missing from the chosen
                    // query raises an ArgumentException, which the catch logs and rethrows.
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStor.Is_Top_Pic = Convert.ToString(dr["Is_Top_Pic"]);
                        _objStor.Is_In_Offers = Convert.ToString(dr["Is_In_Offers"]);
                        _objStor.ProductID = Convert.ToString(dr["ProductID"].ToString());
                        _objStor.CategoryID = Convert.ToString(dr["CategoryID"].ToString());
                        _objStor.BrandID = Convert.ToString(dr["BrandID"].ToString());
                        _objStor.CategoryName = dr["Category_Name"].ToString();
                        _objStor.BrandName = dr["BrandName"].ToString();
                        _objStor.ProductName = dr["Product_Name"].ToString();
                        _objStor.UpcCode = dr["Upc_Code"].ToString();
                        _objStor.ShortDesc = dr["Description_Small"].ToString();
                        _objStor.DetailDesc = dr["Description_Detail"].ToString();
                        _objStor.Size = dr["Size"].ToString();
                        _objStor.PurQtyLimit = dr["PurQtyLimit"].ToString();
                        _objStor.OnceInday = Convert.ToString(dr["is_once_inday"]);
                        _objStor.OnceInLife = Convert.ToString(dr["Is_once_inlife"]);
                        _objStor.OnceAtAddress = Convert.ToString(dr["Is_once_on_Address"]);

                        // chkimage "1" includes the image path; any other value returns an empty
                        // path, so callers that don't show images get a smaller payload.
                        if(_objIn.chkimage == "1")
                        {
                            _objStor.ImagePath = dr["ImagePath"].ToString();
                        }
                        else
                        {
                            _objStor.ImagePath = string.Empty;
                        }

                        // {0:C} formats with the current culture's currency rules, so 4.5 becomes
                        // "$4.50" under en-US. A NULL column reads back as DBNull, whose text is
                        // empty, so the fixed fallback "$0.0" is used instead; it is not
                        // culture-formatted.
                        if (dr["RegularPrice"].ToString() != "") _objStor.RegularPrice = string.Format("{0:C}", dr["RegularPrice"]);
                        else _objStor.RegularPrice =  "$0.0";

                        if (dr["SalePrice"].ToString() != "") _objStor.SalesPrice = string.Format("{0:C}", dr["SalePrice"]);
                        else _objStor.SalesPrice =  "$0.0";

                        if (dr["Deposit_Amount"].ToString() != "") _objStor.Deposit = string.Format("{0:C}", dr["Deposit_Amount"]);
                        else _objStor.Deposit =  "$0.0";

                        if (dr["Tax_Amount"].ToString() != "") _objStor.Tax = string.Format("{0:C}", dr["Tax_Amount"]);
                        else _objStor.Tax =  "$0.0";

                        // Stock quantity is returned as plain text, without currency formatting;
                        // NULL becomes "0".
                        if (dr["Item_Qty"].ToString() != "") _objStor.StockQty = dr["Item_Qty"].ToString();
                        else _objStor.StockQty = "0";

                        if (dr["Discount"].ToString() != "") _objStor.Discount = string.Format("{0:C}", dr["Discount"]);
                        else _objStor.Discount = "$0.0";

                        // A non-empty ProductStoreID marks the item as already added to the store.
                        // With the queries above it is always present, because both join the
                        // store-product table.
                        if (dr["ProductStoreID"].ToString() != "")
                        {
                            _objStor.ProductStoreID = dr["ProductStoreID"].ToString();
                            _objStor.IsAddInStore = "1";
                        }
                        else
                        {
                            _objStor.ProductStoreID = "0";
                            _objStor.IsAddInStore = "0";
                        }
                        if (dr["Status"].ToString() != "") _objStor.Status = dr["Status"].ToString();
                        else _objStor.Status = "0";

                        // An empty value, which is what a NULL column reads back as, is treated as
                        // "0" before conversion. Any other non-numeric text makes Convert.ToInt32
                        // throw a FormatException.
                        _objStor.Is_VirtualItem = Convert.ToInt32(((dr["Is_VirtualItem"].ToString() == "") ||(dr["Is_VirtualItem"] == null ))  ? "0" : dr["Is_VirtualItem"].ToString());

                        // Unlike the fields above, this one has no empty check. A NULL Is_In_Sale
                        // makes Convert.ToBoolean throw InvalidCastException on DBNull, which ends
                        // the whole call in the catch block.
                        _objStor.Is_In_Sale = Convert.ToBoolean(dr["Is_In_Sale"]);
                        _objStor.Discount_Flat = dr["Discount_Flat"].ToString();
                        _objStor.Discount_Percentage = dr["Discount_Percentage"].ToString();
                        _objStor.Exp_Date_From = dr["Exp_Date_From"].ToString();
                        _objStor.Exp_Date_To = dr["Exp_Date_To"].ToString();
                        _objStor.Is_In_Feature = dr["Is_In_Feature"].ToString();

                        
                        lstStoreItems.Add(_objStor);
                        // A fresh object is needed for the next row, because the one just added is
                        // now referenced by the list.
                        _objStor = new ReturnStoreProductDetails();
                    }

                    // Re-sorts in memory with the default culture-aware string comparer. The
                    // result can differ from the SQL ORDER BY, which uses the database collation.
                    lstStoreItems = lstStoreItems.OrderBy(x => x.ProductName).ToList();
                    _objSRes._objStorePRoductList = lstStoreItems;

                }
                else
                {
                    // On success this method sets no status; the result keeps whatever status
                    // ReturnPrdocutdetaill starts with.
                    _objSRes.status = "Failed";
                }

            }
            catch (Exception ex)
            {
                // Logs only the message, then uses a bare throw so the caller receives the
                // original exception and stack trace.
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objSRes;
        }


        /// <summary>
        /// Chooses one of three writes. A non-empty updatesize other than "0" updates only the
        /// product's size. Otherwise, a missing ProductStoreID inserts the item into the session
        /// store, creating the shared product row by UPC if needed. An existing ProductStoreID
        /// updates the price, quantity and limit of that store row. Success is reported without
        /// checking the affected-row counts.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> SaveItemToStore(ReturnStoreProductDetails _objInput)
        {
            long _storeid = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objres = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();




            if (_objInput.updatesize == "0" || string.IsNullOrEmpty(_objInput.updatesize))
            {
                if (((_objInput.ProductStoreID == "0") || (_objInput.ProductStoreID == string.Empty)) || (_objInput.ProductStoreID == null))
                {

                    // A missing brand is stored as 0, which GetStoreItemsDetailsByBrand treats as
                    // an item with no brand when NonBrndItem is "1".
                    if (_objInput.BrandID == "" || _objInput.BrandID == null)
                    {
                        _objInput.BrandID = "0";
                    }


                    // Only the first '$' and the first ',' are removed from each amount.
                    // "$1,234.50" becomes "1234.50", but "$1,234,567.00" becomes "1234,567.00".
                    // SalesPrice, Discount and Deposit must not be null here, because IndexOf is
                    // called on them.
                    int _idx = _objInput.SalesPrice.IndexOf('$');

                    if (_idx >= 0)
                        _objInput.SalesPrice = _objInput.SalesPrice.Remove(_idx, 1);

                    int _comma = _objInput.SalesPrice.IndexOf(',');
                    if (_comma >= 0)
                        _objInput.SalesPrice = _objInput.SalesPrice.Remove(_comma, 1);

                    _idx = _objInput.Discount.IndexOf('$');
                    if (_idx >= 0)
                        _objInput.Discount = _objInput.Discount.Remove(_idx, 1);

                    _comma = _objInput.Discount.IndexOf(',');
                    if (_comma >= 0)
                        _objInput.Discount = _objInput.Discount.Remove(_comma, 1);

                    _idx = _objInput.Deposit.IndexOf('$');
                    if (_idx >= 0)
                        _objInput.Deposit = _objInput.Deposit.Remove(_idx, 1);

                    _comma = _objInput.Deposit.IndexOf(',');
                    if (_comma >= 0)
                        _objInput.Deposit = _objInput.Deposit.Remove(_comma, 1);



                    // The product row is looked up by UPC alone, with no store condition, so
                    // stores that sell the same UPC share one product row and its productid.
                    string Query = "Select * from tbl_product_master where upc_code = " + SqlValue(_objInput.UpcCode);
                    _ds = new DataSet();
                    _ds = _objMysqlhelper.DataSet_return(Query);

                    string _productid = "0";
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _productid = Convert.ToString(_ds.Tables[0].Rows[0]["productid"]);
                    }
                    else
                    {
                        // A new product row takes its store, category, brand, name and UPC from
                        // the input, with status 1.
                        string sqlquery = "insert into tbl_product_master(StoreID,CategoryID,BrandID,Product_Name,Upc_Code,Status) values (" + _storeid.ToString() + "," + SqlValue(_objInput.CategoryID) + "," + SqlValue(_objInput.BrandID) + "," + SqlValue(_objInput.ProductName) + "," + SqlValue(_objInput.UpcCode) + ",1)";
                        int _res1 = _objMysqlhelper.ExecuteNonQuery_IUD(sqlquery);

                        // Reads the row back by UPC to get the id the database generated. If this
                        // lookup still finds nothing, _productid stays "0" and the store row is
                        // inserted pointing at product 0.
                        Query = "Select * from tbl_product_master where upc_code = " + SqlValue(_objInput.UpcCode);
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.DataSet_return(Query);
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            _productid = Convert.ToString(_ds.Tables[0].Rows[0]["productid"]);
                        }
                    }



                    // The store row gets RegularPrice 0, Tax_Amount 0 and Status 1, together with
                    // the cleaned sale price, discount and deposit. _productid comes from the
                    // database or is "0", so it is written without quotes.
                    string sqlQuery = "Insert into tbl_product_store_master(StoreID,CategoryID,BrandID,ProductID,Upc_Code,RegularPrice,SalePrice,Discount,Deposit_Amount,Tax_Amount,Item_Qty,Status,PurQtyLimit) values(" + _storeid.ToString() + "," + SqlValue(_objInput.CategoryID) + "," + SqlValue(_objInput.BrandID) + "," + _productid + "," + SqlValue(_objInput.UpcCode) + "," + 0.ToString() + "," + SqlValue(_objInput.SalesPrice) + "," + SqlValue(_objInput.Discount) + "," + SqlValue(_objInput.Deposit) + "," + 0.ToString() + "," + SqlValue(_objInput.StockQty) + ",1," + SqlValue(_objInput.PurQtyLimit) + ")";
                    int _res = _objMysqlhelper.ExecuteNonQuery_IUD(sqlQuery);
                    _objres.status = "Success";
                    _objres.errorMessage = "Product Detail Successfully Saved !!"; 
                }
                else
                {
                    // Converting to long makes a non-numeric ProductStoreID throw a
                    // FormatException before any SQL runs, and lets the id be written unquoted.
                    long _new = Convert.ToInt64(_objInput.ProductStoreID);

                    // Only the sale price is cleaned on this path, because the incoming Discount
                    // and Deposit are not used: the update below forces them, RegularPrice and
                    // Tax_Amount to 0.
                    int _idx = _objInput.SalesPrice.IndexOf('$');

                    if (_idx >= 0)
                        _objInput.SalesPrice = _objInput.SalesPrice.Remove(_idx, 1);

                    int _comma = _objInput.SalesPrice.IndexOf(',');
                    if (_comma >= 0)
                        _objInput.SalesPrice = _objInput.SalesPrice.Remove(_comma, 1);

                    // The StoreID condition limits the update to the session store. A
                    // ProductStoreID that belongs to another store changes nothing but is still
                    // reported as updated.
                    string sqlQuery = "Update tbl_product_store_master set RegularPrice=" + 0.ToString() + ",SalePrice=" + SqlValue(_objInput.SalesPrice) + ",Discount=0,Deposit_Amount='0',Tax_Amount=" + 0.ToString() + ",Item_Qty=" + SqlValue(_objInput.StockQty) + ",PurQtyLimit=" + SqlValue(_objInput.PurQtyLimit) + " where ProductStoreID=" + _new.ToString() + " and StoreID=" + _storeid.ToString();

                    int _res = _objMysqlhelper.ExecuteNonQuery_IUD(sqlQuery);

                    _objres.status = "Success";
                    _objres.errorMessage = "Product Detail Updated Successfully.";
                }




            }
            else
            {
                // Changes the size on the shared product row found by ProductID, so the new size
                // shows up for every store that lists that product.
                string sqlQuery = "Update tbl_product_master set Size=" + SqlValue(_objInput.updatesize) + " where productid=" + SqlValue(_objInput.ProductID);
                int _res = _objMysqlhelper.ExecuteNonQuery_IUD(sqlQuery);
                _objres.status = "Success";
                _objres.errorMessage = "Size Updated Successfully.";

            }
           
            return _objres;
        }

        /// <summary>
        /// Lists the session store's products that have a top-pick entry, ordered by
        /// ProductStoreID. Unlike GetStoreItemsDetailsByBrand, it always includes the image path
        /// and maps no offer, limit or feature fields.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> GettopPicItem(ReturnStoreProductDetails _objInput)
        {
            long _storeid = 0;
            DataSet _ds;
            List<MySqlParameter> myParams;
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            MySqlHelper _objMysqlhelper1 = new MySqlHelper();
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }



            ReturnStoreProductDetails _objStor = new ReturnStoreProductDetails();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objSRes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            List<ReturnStoreProductDetails> lstStoreItems = new List<ReturnStoreProductDetails>();
            try
            {

                string sqlQueryStore = "";
                string _cndtn = string.Empty;
                string _propsearchcndt = string.Empty;
                // Every join here is an inner join, so products with no matching category, brand
                // or top-pick row are left out. Top-pick rows are matched on product id only, so a
                // product with two top-pick rows appears twice.
                sqlQueryStore = "select tblcat.CategoryID, tblcat.Category_Name, tblbrand.BrandID,tblbrand.BrandName,tblprod.Product_Name, tblstoreprod.Upc_Code,tblstoreprod.Is_Top_Pic,tblstoreprod.Is_In_Offers,tblprod.Description_Small, tblprod.Description_Detail,tblprod.Size," +
                                                    "tblprod.ImagePath,tblstoreprod.RegularPrice,tblstoreprod.SalePrice, " +
                                                    "tblstoreprod.Deposit_Amount,tblstoreprod.Tax_Amount,tblstoreprod.Item_Qty,tblstoreprod.Discount, tblstoreprod.ProductStoreID,tblstoreprod.Status ,tblstoreprod.Is_VirtualItem,tblprod.ProductID" +
                                                    " from tbl_product_store_master as tblstoreprod "+
                                                    "inner join tbl_product_master as tblprod on tblprod.ProductID = tblstoreprod.ProductID "+
                                                    "inner join tbl_category_master as tblcat on tblcat.CategoryID = tblstoreprod.CategoryID "+
                                                    "inner join tbl_brand_masterr as tblbrand on tblbrand.BrandID = tblstoreprod.BrandID "+
                                                    "inner join tbl_itemtoppick_detail tp on tp.productid=tblprod.ProductID "+
                                                    "where tblstoreprod.StoreID =" + _storeid.ToString() + " order by tblstoreprod.ProductStoreID ;";



                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(sqlQueryStore);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStor.Is_Top_Pic = Convert.ToString(dr["Is_Top_Pic"]);
                        _objStor.Is_In_Offers = Convert.ToString(dr["Is_In_Offers"]);
                        _objStor.ProductID = Convert.ToString(dr["ProductID"].ToString());
                        _objStor.CategoryID = Convert.ToString(dr["CategoryID"].ToString());
                        _objStor.BrandID = Convert.ToString(dr["BrandID"].ToString());
                        _objStor.CategoryName = dr["Category_Name"].ToString();
                        _objStor.BrandName = dr["BrandName"].ToString();
                        _objStor.ProductName = dr["Product_Name"].ToString();
                        _objStor.UpcCode = dr["Upc_Code"].ToString();
                        _objStor.ShortDesc = dr["Description_Small"].ToString();
                        _objStor.DetailDesc = dr["Description_Detail"].ToString();
                        _objStor.Size = dr["Size"].ToString();
                        _objStor.ImagePath = dr["ImagePath"].ToString();

                        if (dr["RegularPrice"].ToString() != "") _objStor.RegularPrice = string.Format("{0:C}", dr["RegularPrice"]);
                        else _objStor.RegularPrice = "$0.0";

                        if (dr["SalePrice"].ToString() != "") _objStor.SalesPrice = string.Format("{0:C}", dr["SalePrice"]);
                        else _objStor.SalesPrice = "$0.0";

                        if (dr["Deposit_Amount"].ToString() != "") _objStor.Deposit = string.Format("{0:C}", dr["Deposit_Amount"]);
                        else _objStor.Deposit = "$0.0";

                        if (dr["Tax_Amount"].ToString() != "") _objStor.Tax = string.Format("{0:C}", dr["Tax_Amount"]);
                        else _objStor.Tax = "$0.0";

                        if (dr["Item_Qty"].ToString() != "") _objStor.StockQty = dr["Item_Qty"].ToString();
                        else _objStor.StockQty = "0";

                        if (dr["Discount"].ToString() != "") _objStor.Discount = string.Format("{0:C}", dr["Discount"]);
                        else _objStor.Discount = "$0.0";

                        if (dr["ProductStoreID"].ToString() != "")
                        {
                            _objStor.ProductStoreID = dr["ProductStoreID"].ToString();
                            _objStor.IsAddInStore = "1";
                        }
                        else
                        {
                            _objStor.ProductStoreID = "0";
                            _objStor.IsAddInStore = "0";
                        }
                        if (dr["Status"].ToString() != "") _objStor.Status = dr["Status"].ToString();
                        else _objStor.Status = "0";
                        _objStor.Is_VirtualItem = Convert.ToInt32(((dr["Is_VirtualItem"].ToString() == "") || (dr["Is_VirtualItem"] == null)) ? "0" : dr["Is_VirtualItem"].ToString());
                        lstStoreItems.Add(_objStor);
                        // Assigning the list on every iteration gives the same result as assigning
                        // it once after the loop. When there are no rows, the list is never set
                        // and the status is left unchanged.
                        _objSRes._objStorePRoductList = lstStoreItems;
                        _objStor = new ReturnStoreProductDetails();


                    }


                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objSRes;
        }
        /// <summary>
        /// hdntoppic "1" adds the UPC to the session store's top picks; any other value removes it.
        /// Both call the same top-pick stored procedure, with action 1 to add and action 2 to
        /// remove, and treat a return of 2 as failure.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AddndRemoveTopPickItem(ReturnStoreProductDetails _objInput)
        {
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objRFes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();

            long _storeid = 0;
            int q;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            List<MySqlParameter> myParams = new List<MySqlParameter>();
            try
            {
                if (_objInput.hdntoppic == "1")
                {

                    // The add path first needs the store-product row for this UPC in the session
                    // store, because its category, brand, product and store-product ids are what
                    // the procedure receives.
                    string sqlQuery = "select * from tbl_product_store_master where  upc_code = " + SqlValue(_objInput.UpcCode) +
                                    " and storeid = "+_storeid.ToString() +" ";
                    _ds = _objMysqlhelper.DataSet_return(sqlQuery);

                    if (_ds.Tables[0].Rows.Count > 0)
                    {

                        
                        myParams = new List<MySqlParameter>();
                        myParams.Add(new MySqlParameter("@_action", 1));
                        myParams.Add(new MySqlParameter("@_StoreID", _storeid));
                        // Only the first matching row is used; further rows with the same UPC in
                        // the store are ignored.
                        myParams.Add(new MySqlParameter("@_CategoryID", Convert.ToString(_ds.Tables[0].Rows[0]["CategoryID"])));
                        myParams.Add(new MySqlParameter("@_BrandID", Convert.ToString(_ds.Tables[0].Rows[0]["BrandID"])));
                        myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                        myParams.Add(new MySqlParameter("@_ProductID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductID"])));
                        myParams.Add(new MySqlParameter("@_ProductStoreID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductStoreID"])));
                        int _res = _objMysqlhelper.SP_Responce_return("Item_Top_Pick_Details", myParams.ToArray());

                        if (_res == 2)
                        {
                            _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                            _objRFes.status = "Failed";
                        }
                        else
                        {
                            _objRFes.errorMessage = "Item Added as Top Pick";
                            _objRFes.status = "Success";
                        }
                    }
                    else
                    {
                        // The status is "Success" on this path too, so only errorMessage shows
                        // that nothing was added.
                        _objRFes.errorMessage = "Item Could't Add In ToPics.";
                        _objRFes.status = "Success";
                    }
                }
                else
                {

                    myParams = new List<MySqlParameter>();
                    myParams.Add(new MySqlParameter("@_action", 2));
                    myParams.Add(new MySqlParameter("@_StoreID", _storeid));
                    // MySqlParameter(string, MySqlDbType) sets only the type and leaves the value
                    // unset. On the remove path, only action, store and UPC carry data.
                    myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                    myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                    myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                    myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                    myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
                    q = _objMysqlhelper.SP_Responce_return("Item_Top_Pick_Details", myParams.ToArray());

                    if (q == 2)
                    {
                        _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                        _objRFes.status = "Failed";
                    }
                    else
                    {
                        _objRFes.errorMessage = "Product Detail Successfully Removed as Top Pick";
                        _objRFes.status = "Success";
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _objRFes;

        }

        /// <summary>
        /// Toggles the featured flag of one store-product row. The new value is the opposite of the
        /// Is_In_Feature value sent by the caller: "0" gives 1 and "Item Added As Featured.", while
        /// any other value, such as "1", gives 0 and "Item Removed As Featured.". The session store
        /// id is read but not used, so the update matches on ProductStoreID alone.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AddRemoveToFeatureProduct(ReturnStoreProductDetails _objInput)
        {
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objRFes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();

            long _storeid = 0;
            int q;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            List<MySqlParameter> myParams = new List<MySqlParameter>();
            try
            {

                MySqlHelper objMysqlHelper = new MySqlHelper();
                int value = _objInput.Is_In_Feature == "0" ? 1 : 0;
                string query = "UPDATE tbl_product_store_master SET";
                query = string.Format("{0} Is_In_Feature ={1}", query, value);
                query = query + " WHERE ProductStoreID=" + SqlValue(_objInput.ProductStoreID);
                int _res = objMysqlHelper.ExecuteNonQuery_IUD(query);

                // A return value of 2 counts as failure; any other value reports success.
                if (_res == 2)
                {
                    _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                    _objRFes.status = "Failed";
                }
                else
                {
                    _objRFes.errorMessage = "Item Added As Featured.";
                    if (value == 0) _objRFes.errorMessage = "Item Removed As Featured.";
                    _objRFes.status = "Success";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _objRFes;

        }
        /// <summary>
        /// Sets the store status of the session store's rows to hdnstsId. The rows are matched by
        /// Upc_Code against the input's ProductStoreID property, so callers put the UPC in that
        /// property. Success is reported however many rows change.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> ActiveDectiveproduct(ReturnStoreProductDetails _objInput)
        {
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objRFes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            long _storeid = 0;
            int _reRes;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            
            try
            {
                string sqlquery = "Update tbl_product_store_master set Status=" + SqlValue(_objInput.hdnstsId) + " where Upc_Code=" + SqlValue(_objInput.ProductStoreID) + " and StoreID=" + _storeid.ToString() +";";
                _reRes = _objMysqlhelper.ExecuteNonQuery_IUD(sqlquery);
                _objRFes.status = "Success";
                _objRFes.errorMessage = "Record Updated Successfully !!";

            }
            catch(Exception ex)
            {
                throw ex;
            }
            return _objRFes;

        }

        /// <summary>
        /// Adds a UPC of the session store to offers through the offer stored procedure with action
        /// 1. Here the store id stays a string: "0" when there is no session, and it is placed in
        /// the SQL unquoted. When the UPC is not in the store, the status is still "Success", with
        /// a "couldn't add" message.
        /// </summary>
        public StoreItemConfirm AddItemInOffers(ReturnStoreProductDetails _objInput)
        {
            
            List<MySqlParameter> myParams = new List<MySqlParameter>();
            StoreItemConfirm _objRFes = new StoreItemConfirm();
            string _storeid = "0";
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            string sqlQuery = "select * from tbl_product_store_master where  upc_code = " + SqlValue(_objInput.UpcCode) + " and storeid = "+_storeid+" ";
            // Unlike the top-pick methods, there is no try/catch here, so database errors reach
            // the caller without being logged.
            _ds = _objMysqlhelper.DataSet_return(sqlQuery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 1));
                myParams.Add(new MySqlParameter("@_StoreID", _storeid));
                myParams.Add(new MySqlParameter("@_CategoryID", Convert.ToString(_ds.Tables[0].Rows[0]["CategoryID"])));
                myParams.Add(new MySqlParameter("@_BrandID", Convert.ToString(_ds.Tables[0].Rows[0]["BrandID"])));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductID"])));
                myParams.Add(new MySqlParameter("@_ProductStoreID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductStoreID"])));
                int _res = _objMysqlhelper.SP_Responce_return("Sp_Allarel_OfferDetail", myParams.ToArray());

                if (_res == 2)
                {
                    _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                    _objRFes.status = "Failed";
                }
                else
                {
                    _objRFes.errorMessage = "Item Added In Offerrs.";
                    _objRFes.status = "Success";
                }
            }
            else
            {
                _objRFes.errorMessage = "Item Could't Add In Offerrs.";
                _objRFes.status = "Success";
            }
            
            return _objRFes;
        }

        /// <summary>
        /// Removes a UPC from the session store's offers with action 2, without first checking that
        /// it is in offers. Only a procedure return of 2 is reported as failure.
        /// </summary>
        public StoreItemConfirm RemoveItemFromOffers(ReturnStoreProductDetails _objInput)
        {

            List<MySqlParameter> myParams = new List<MySqlParameter>();
            StoreItemConfirm _objRFes = new StoreItemConfirm();
            string _storeid = "0";
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            myParams = new List<MySqlParameter>();
            myParams.Add(new MySqlParameter("@_action", 2));
            myParams.Add(new MySqlParameter("@_StoreID", _storeid));
            myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
            myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
            myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
            myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
            myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
            int _res = _objMysqlhelper.SP_Responce_return("Sp_Allarel_OfferDetail", myParams.ToArray());

            if (_res == 2)
            {
                _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                _objRFes.status = "Failed";
            }
            else
            {
                _objRFes.errorMessage = "Item Removed From Offers.";
                _objRFes.status = "Success";
            }

            return _objRFes;
        }


        /// <summary>
        /// Fetches the session store's offer items through the offer stored procedure with action 4
        /// and maps them the same way GetStoreItemsDetailsByBrand does, including the sale,
        /// discount, expiry and feature fields. The list is then sorted by product name.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> GetOfferItemDetails(ReturnStoreProductDetails _objInput)
        {
            long _storeid = 0;
          
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }



            ReturnStoreProductDetails _objStor = new ReturnStoreProductDetails();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objSRes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            List<ReturnStoreProductDetails> lstStoreItems = new List<ReturnStoreProductDetails>();
            List<MySqlParameter> myParams;
            try
            {
                myParams = new List<MySqlParameter>();
                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 4));
                myParams.Add(new MySqlParameter("@_StoreID", _storeid));
                myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
                _ds = new DataSet();
                // The procedure's result set must contain every column read below, including
                // Is_In_Sale, which throws on NULL just as it does in GetStoreItemsDetailsByBrand.
                _ds = _objMysqlhelper.SP_DataSet_return("Sp_Allarel_OfferDetail", myParams.ToArray());
                




                // When there are no rows, neither the list nor the status is set, so callers see
                // the result object's defaults.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStor.Is_Top_Pic = Convert.ToString(dr["Is_Top_Pic"]);
                        _objStor.Is_In_Offers = Convert.ToString(dr["Is_In_Offers"]);
                        _objStor.ProductID = Convert.ToString(dr["ProductID"].ToString());
                        _objStor.CategoryID = Convert.ToString(dr["CategoryID"].ToString());
                        _objStor.BrandID = Convert.ToString(dr["BrandID"].ToString());
                        _objStor.CategoryName = dr["Category_Name"].ToString();
                        _objStor.BrandName = dr["BrandName"].ToString();
                        _objStor.ProductName = dr["Product_Name"].ToString();
                        _objStor.UpcCode = dr["Upc_Code"].ToString();
                        _objStor.ShortDesc = dr["Description_Small"].ToString();
                        _objStor.DetailDesc = dr["Description_Detail"].ToString();
                        _objStor.Size = dr["Size"].ToString();
                        _objStor.PurQtyLimit = dr["PurQtyLimit"].ToString();
                        _objStor.OnceInday = Convert.ToString(dr["is_once_inday"]);
                        _objStor.OnceInLife = Convert.ToString(dr["Is_once_inlife"]);
                        _objStor.OnceAtAddress = Convert.ToString(dr["Is_once_on_Address"]);

                        if (_objInput.chkimage == "1")
                        {
                            _objStor.ImagePath = dr["ImagePath"].ToString();
                        }
                        else
                        {
                            _objStor.ImagePath = string.Empty;
                        }

                        if (dr["RegularPrice"].ToString() != "") _objStor.RegularPrice = string.Format("{0:C}", dr["RegularPrice"]);
                        else _objStor.RegularPrice = "$0.0";

                        if (dr["SalePrice"].ToString() != "") _objStor.SalesPrice = string.Format("{0:C}", dr["SalePrice"]);
                        else _objStor.SalesPrice = "$0.0";

                        if (dr["Deposit_Amount"].ToString() != "") _objStor.Deposit = string.Format("{0:C}", dr["Deposit_Amount"]);
                        else _objStor.Deposit = "$0.0";

                        if (dr["Tax_Amount"].ToString() != "") _objStor.Tax = string.Format("{0:C}", dr["Tax_Amount"]);
                        else _objStor.Tax = "$0.0";

                        if (dr["Item_Qty"].ToString() != "") _objStor.StockQty = dr["Item_Qty"].ToString();
                        else _objStor.StockQty = "0";

                        if (dr["Discount"].ToString() != "") _objStor.Discount = string.Format("{0:C}", dr["Discount"]);
                        else _objStor.Discount = "$0.0";

                        if (dr["ProductStoreID"].ToString() != "")
                        {
                            _objStor.ProductStoreID = dr["ProductStoreID"].ToString();
                            _objStor.IsAddInStore = "1";
                        }
                        else
                        {
                            _objStor.ProductStoreID = "0";
                            _objStor.IsAddInStore = "0";
                        }
                        if (dr["Status"].ToString() != "") _objStor.Status = dr["Status"].ToString();
                        else _objStor.Status = "0";

                        _objStor.Is_VirtualItem = Convert.ToInt32(((dr["Is_VirtualItem"].ToString() == "") || (dr["Is_VirtualItem"] == null)) ? "0" : dr["Is_VirtualItem"].ToString());


                        _objStor.Is_In_Sale = Convert.ToBoolean(dr["Is_In_Sale"]);
                        _objStor.Discount_Flat = dr["Discount_Flat"].ToString();
                        _objStor.Discount_Percentage = dr["Discount_Percentage"].ToString();
                        _objStor.Exp_Date_From = dr["Exp_Date_From"].ToString();
                        _objStor.Exp_Date_To = dr["Exp_Date_To"].ToString();
                        _objStor.Is_In_Feature = dr["Is_In_Feature"].ToString();



                        lstStoreItems.Add(_objStor);
                        _objStor = new ReturnStoreProductDetails();
                    }

                    lstStoreItems = lstStoreItems.OrderBy(x => x.ProductName).ToList();
                    _objSRes._objStorePRoductList = lstStoreItems;

                }



            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objSRes;
        }

        /// <summary>
        /// App version of the offer listing. The store comes from the input's StoreID instead of
        /// the session, and the procedure is called with action 5. It maps the same fields as the
        /// admin listing, except the sale, discount, expiry and feature fields, then sorts by
        /// product name.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AppGetOfferItemDetails(ReturnStoreProductDetails _objInput)
        {
            ReturnStoreProductDetails _objStor = new ReturnStoreProductDetails();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objSRes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            List<ReturnStoreProductDetails> lstStoreItems = new List<ReturnStoreProductDetails>();
            List<MySqlParameter> myParams;
            try
            {
                myParams = new List<MySqlParameter>();
                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 5));
                myParams.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Sp_Allarel_OfferDetail", myParams.ToArray());





                // No rows leaves the list unset and the status unchanged; exceptions are logged
                // and then rethrown.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStor.Is_Top_Pic = Convert.ToString(dr["Is_Top_Pic"]);
                        _objStor.Is_In_Offers = Convert.ToString(dr["Is_In_Offers"]);
                        _objStor.ProductID = Convert.ToString(dr["ProductID"].ToString());
                        _objStor.CategoryID = Convert.ToString(dr["CategoryID"].ToString());
                        _objStor.BrandID = Convert.ToString(dr["BrandID"].ToString());
                        _objStor.CategoryName = dr["Category_Name"].ToString();
                        _objStor.BrandName = dr["BrandName"].ToString();
                        _objStor.ProductName = dr["Product_Name"].ToString();
                        _objStor.UpcCode = dr["Upc_Code"].ToString();
                        _objStor.ShortDesc = dr["Description_Small"].ToString();
                        _objStor.DetailDesc = dr["Description_Detail"].ToString();
                        _objStor.Size = dr["Size"].ToString();
                        _objStor.PurQtyLimit = dr["PurQtyLimit"].ToString();
                        _objStor.OnceInday = Convert.ToString(dr["is_once_inday"]);
                        _objStor.OnceInLife = Convert.ToString(dr["Is_once_inlife"]);
                        _objStor.OnceAtAddress = Convert.ToString(dr["Is_once_on_Address"]);

                        if (_objInput.chkimage == "1")
                        {
                            _objStor.ImagePath = dr["ImagePath"].ToString();
                        }
                        else
                        {
                            _objStor.ImagePath = string.Empty;
                        }

                        if (dr["RegularPrice"].ToString() != "") _objStor.RegularPrice = string.Format("{0:C}", dr["RegularPrice"]);
                        else _objStor.RegularPrice = "$0.0";

                        if (dr["SalePrice"].ToString() != "") _objStor.SalesPrice = string.Format("{0:C}", dr["SalePrice"]);
                        else _objStor.SalesPrice = "$0.0";

                        if (dr["Deposit_Amount"].ToString() != "") _objStor.Deposit = string.Format("{0:C}", dr["Deposit_Amount"]);
                        else _objStor.Deposit = "$0.0";

                        if (dr["Tax_Amount"].ToString() != "") _objStor.Tax = string.Format("{0:C}", dr["Tax_Amount"]);
                        else _objStor.Tax = "$0.0";

                        if (dr["Item_Qty"].ToString() != "") _objStor.StockQty = dr["Item_Qty"].ToString();
                        else _objStor.StockQty = "0";

                        if (dr["Discount"].ToString() != "") _objStor.Discount = string.Format("{0:C}", dr["Discount"]);
                        else _objStor.Discount = "$0.0";

                        if (dr["ProductStoreID"].ToString() != "")
                        {
                            _objStor.ProductStoreID = dr["ProductStoreID"].ToString();
                            _objStor.IsAddInStore = "1";
                        }
                        else
                        {
                            _objStor.ProductStoreID = "0";
                            _objStor.IsAddInStore = "0";
                        }
                        if (dr["Status"].ToString() != "") _objStor.Status = dr["Status"].ToString();
                        else _objStor.Status = "0";

                        _objStor.Is_VirtualItem = Convert.ToInt32(((dr["Is_VirtualItem"].ToString() == "") || (dr["Is_VirtualItem"] == null)) ? "0" : dr["Is_VirtualItem"].ToString());



                        lstStoreItems.Add(_objStor);
                        _objStor = new ReturnStoreProductDetails();
                    }

                    lstStoreItems = lstStoreItems.OrderBy(x => x.ProductName).ToList();
                    _objSRes._objStorePRoductList = lstStoreItems;

                }



            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objSRes;
        }

        /// <summary>
        /// Same as AppGetOfferItemDetails, but it calls the offer procedure with action 6. The
        /// store id comes from the input, and the rows are mapped and sorted by product name the
        /// same way.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AppGetOfferItemDetailsRemoved(ReturnStoreProductDetails _objInput)
        {
           

            ReturnStoreProductDetails _objStor = new ReturnStoreProductDetails();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objSRes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
            List<ReturnStoreProductDetails> lstStoreItems = new List<ReturnStoreProductDetails>();
            List<MySqlParameter> myParams;
            try
            {
                myParams = new List<MySqlParameter>();
                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 6));
                myParams.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Sp_Allarel_OfferDetail", myParams.ToArray());





                // The mapping skips the sale, discount, expiry and feature fields, so those stay
                // at their defaults in the returned objects.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStor.Is_Top_Pic = Convert.ToString(dr["Is_Top_Pic"]);
                        _objStor.Is_In_Offers = Convert.ToString(dr["Is_In_Offers"]);
                        _objStor.ProductID = Convert.ToString(dr["ProductID"].ToString());
                        _objStor.CategoryID = Convert.ToString(dr["CategoryID"].ToString());
                        _objStor.BrandID = Convert.ToString(dr["BrandID"].ToString());
                        _objStor.CategoryName = dr["Category_Name"].ToString();
                        _objStor.BrandName = dr["BrandName"].ToString();
                        _objStor.ProductName = dr["Product_Name"].ToString();
                        _objStor.UpcCode = dr["Upc_Code"].ToString();
                        _objStor.ShortDesc = dr["Description_Small"].ToString();
                        _objStor.DetailDesc = dr["Description_Detail"].ToString();
                        _objStor.Size = dr["Size"].ToString();
                        _objStor.PurQtyLimit = dr["PurQtyLimit"].ToString();
                        _objStor.OnceInday = Convert.ToString(dr["is_once_inday"]);
                        _objStor.OnceInLife = Convert.ToString(dr["Is_once_inlife"]);
                        _objStor.OnceAtAddress = Convert.ToString(dr["Is_once_on_Address"]);

                        if (_objInput.chkimage == "1")
                        {
                            _objStor.ImagePath = dr["ImagePath"].ToString();
                        }
                        else
                        {
                            _objStor.ImagePath = string.Empty;
                        }

                        if (dr["RegularPrice"].ToString() != "") _objStor.RegularPrice = string.Format("{0:C}", dr["RegularPrice"]);
                        else _objStor.RegularPrice = "$0.0";

                        if (dr["SalePrice"].ToString() != "") _objStor.SalesPrice = string.Format("{0:C}", dr["SalePrice"]);
                        else _objStor.SalesPrice = "$0.0";

                        if (dr["Deposit_Amount"].ToString() != "") _objStor.Deposit = string.Format("{0:C}", dr["Deposit_Amount"]);
                        else _objStor.Deposit = "$0.0";

                        if (dr["Tax_Amount"].ToString() != "") _objStor.Tax = string.Format("{0:C}", dr["Tax_Amount"]);
                        else _objStor.Tax = "$0.0";

                        if (dr["Item_Qty"].ToString() != "") _objStor.StockQty = dr["Item_Qty"].ToString();
                        else _objStor.StockQty = "0";

                        if (dr["Discount"].ToString() != "") _objStor.Discount = string.Format("{0:C}", dr["Discount"]);
                        else _objStor.Discount = "$0.0";

                        if (dr["ProductStoreID"].ToString() != "")
                        {
                            _objStor.ProductStoreID = dr["ProductStoreID"].ToString();
                            _objStor.IsAddInStore = "1";
                        }
                        else
                        {
                            _objStor.ProductStoreID = "0";
                            _objStor.IsAddInStore = "0";
                        }
                        if (dr["Status"].ToString() != "") _objStor.Status = dr["Status"].ToString();
                        else _objStor.Status = "0";

                        _objStor.Is_VirtualItem = Convert.ToInt32(((dr["Is_VirtualItem"].ToString() == "") || (dr["Is_VirtualItem"] == null)) ? "0" : dr["Is_VirtualItem"].ToString());



                        lstStoreItems.Add(_objStor);
                        _objStor = new ReturnStoreProductDetails();
                    }

                    lstStoreItems = lstStoreItems.OrderBy(x => x.ProductName).ToList();
                    _objSRes._objStorePRoductList = lstStoreItems;

                }



            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objSRes;
        }
        /// <summary>
        /// App version of adding to offers. The store comes from the input and is quoted, and _flg
        /// gives a code the app can check: "1" for added, "2" when the procedure returned 2, and
        /// "3" when the UPC is not in the store. Unlike AddItemInOffers, the not-found case reports
        /// "Failed".
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AppAddItemInOffers(ReturnStoreProductDetails _objInput)
        {
           

            List<MySqlParameter> myParams = new List<MySqlParameter>();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objRFes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
           

            // The store-product row supplies the category, brand, product and store-product ids
            // that the procedure needs; only the first matching row is used.
            string sqlQuery = "select * from tbl_product_store_master where  upc_code = " + SqlValue(_objInput.UpcCode) + " and storeid = " + SqlValue(_objInput.StoreID) + " ";
            _ds = _objMysqlhelper.DataSet_return(sqlQuery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 1));
                myParams.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                myParams.Add(new MySqlParameter("@_CategoryID", Convert.ToString(_ds.Tables[0].Rows[0]["CategoryID"])));
                myParams.Add(new MySqlParameter("@_BrandID", Convert.ToString(_ds.Tables[0].Rows[0]["BrandID"])));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductID"])));
                myParams.Add(new MySqlParameter("@_ProductStoreID", Convert.ToString(_ds.Tables[0].Rows[0]["ProductStoreID"])));
                int _res = _objMysqlhelper.SP_Responce_return("Sp_Allarel_OfferDetail", myParams.ToArray());

                if (_res == 2)
                {
                    _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                    _objRFes.status = "Failed";
                    _objRFes._flg = "2";
                }
                else
                {
                    _objRFes.errorMessage = "Item Added In Offerrs.";
                    _objRFes.status = "Success";
                    _objRFes._flg = "1";
                }
            }
            else
            {
                _objRFes.errorMessage = "Item Could't Add In Offerrs.";
                _objRFes.status = "Failed";
                _objRFes._flg = "3";
            }


            return _objRFes;
        }

        /// <summary>
        /// App version of removal. It first checks the app offer table for this UPC and store, and
        /// returns _flg "3" with "Failed" when the UPC is not there. Otherwise it calls the offer
        /// procedure with action 2: "2" means the procedure returned 2, and "1" means removed.
        /// </summary>
        public ReturnPrdocutdetaill<ReturnStoreProductDetails> AppRemoveItemFromOffers(ReturnStoreProductDetails _objInput)
        {

            List<MySqlParameter> myParams = new List<MySqlParameter>();
            ReturnPrdocutdetaill<ReturnStoreProductDetails> _objRFes = new ReturnPrdocutdetaill<ReturnStoreProductDetails>();
           

            string sqlQuery = "select * from allarel_app_offer_details where  upc_code = " + SqlValue(_objInput.UpcCode) + " and storeid = " + SqlValue(_objInput.StoreID) + " ";
            _ds = _objMysqlhelper.DataSet_return(sqlQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {

                myParams = new List<MySqlParameter>();
                myParams.Add(new MySqlParameter("@_action", 2));
                myParams.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                // These parameters carry only a type with no value; removal is identified by
                // action, store and UPC.
                myParams.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_Upc_Code", _objInput.UpcCode));
                myParams.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                myParams.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));
                int _res = _objMysqlhelper.SP_Responce_return("Sp_Allarel_OfferDetail", myParams.ToArray());

                if (_res == 2)
                {
                    _objRFes.errorMessage = "Something Went Wrong , Please Try Again.";
                    _objRFes.status = "Failed";
                    _objRFes._flg = "2";
                }
                else
                {
                    _objRFes.errorMessage = "Item Removed From Offers.";
                    _objRFes.status = "Success";
                    _objRFes._flg = "1";
                }
            }
            else
            {
                _objRFes.errorMessage = "Item Not Found In Offers.";
                _objRFes.status = "Failed";
                _objRFes._flg = "3";
            }
            return _objRFes;
        }

    }
}
