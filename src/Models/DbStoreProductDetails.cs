/*
 * Reads and writes one store's product catalogue in MySQL for the store admin panel. The current
 * store comes from the web session key StoreID, and stays 0 when that key is absent. Most list
 * methods run either an inline SQL string or a stored procedure, then turn each row of the first
 * result table into a fresh StoreProductDetails. In that object, money fields become
 * currency-formatted strings and missing values fall back to "$0.0", "0" or IsAddInStore "0". The
 * save, top-pick, review and delete methods build SQL text with values passed through SqlEscape
 * and report a fixed success message once the statement runs without throwing. ItemBulckUpdate
 * adds or updates one imported item, using category and brand lists cached in static fields.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;


namespace Allarel.Models
{
    /// <summary>
    /// Each method reads the store id from session on its own, so an instance holds no store of its
    /// own; only _ds and _objListParam carry state from one call into the next.
    /// </summary>
    public class DbStoreProductDetails
    {
        /// <summary>
        /// Holds the result of whichever query ran last; every method assigns a new DataSet before
        /// filling it, so nothing read by one call survives into the next.
        /// </summary>
        private DataSet _ds { get; set; }
        /// <summary>
        /// Parameter list for stored-procedure calls, rebuilt from an empty list in each method
        /// that uses it so parameters from an earlier call are never sent again.
        /// </summary>
        private List<MySqlParameter> _objListParam;
        /// <summary>
        /// Helper used only by GetBrandBAsedOnCatAndSotre.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Helper that runs the inline SQL, the stored procedures and the write statements of all
        /// other methods in this class.
        /// </summary>
        MySqlHelper _objMySqlHelper = new MySqlHelper();

        /// <summary>
        /// Turns any value into escaped text for splicing between single quotes in the SQL strings
        /// built below; null and DBNull both give an empty string through Convert.ToString, so they
        /// reach the query as ''.
        /// </summary>
        private static string SqlEscape(object value)
        {
            string text = Convert.ToString(value);
            // Fully qualified so the call reaches the connector library's static EscapeString and
            // not the instance helper type this class otherwise refers to as MySqlHelper; the
            // library escapes quote and backslash characters so the value stays inside its quotes.
            return string.IsNullOrEmpty(text) ? string.Empty : global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(text);
        }
        
        //return all store item list with parameter action id 
        public List<StoreProductDetails> GetAddeddStoreItemDetail(string _action,string _CatID,string _brandID,string _upccode,string _limit,string _offset)
        {
            // With no StoreID in session the id stays 0, and every filter below then runs against
            // store 0.
            long _storeid = 0;
            // One detail object is filled per row and replaced after it is added, so each list
            // entry is a distinct instance.
            StoreProductDetails objstoredetail = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();

            List<System.Web.Mvc.SelectListItem> _lstselectListitem = new List<System.Web.Mvc.SelectListItem>();

            
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                // Convert.ToInt64 throws if the session value is not numeric text or a number.
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            try
            {


                // The session store id plus all six arguments are sent as given to
                // SP_Store_GetAddedItemDetails; how action, category, brand, UPC, offset and limit
                // filter the rows is decided inside that procedure.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", _action));
                _objListParam.Add(new MySqlParameter("_storeID", _storeid));
                _objListParam.Add(new MySqlParameter("_catID", _CatID));
                _objListParam.Add(new MySqlParameter("_brandID", _brandID));
                _objListParam.Add(new MySqlParameter("_UPC_Code", _upccode));
                _objListParam.Add(new MySqlParameter("_offset", _offset));
                _objListParam.Add(new MySqlParameter("_limit", _limit));

                _ds = new DataSet();

                string strQuery;
                // Action "5" bypasses the stored procedure and the parameter list built above: it
                // lists only this store's rows flagged Is_Top_Pic = 1, ordered by ProductStoreID,
                // and ignores category, brand, UPC, limit and offset.
                if (_action=="5")
                {
                     // Left joins keep a store row even when its product, category or brand record
                     // is missing; those columns then come back as DBNull and map to empty strings
                     // below.
                     strQuery =
                          "select tblcat.CategoryID, tblcat.Category_Name, tblbrand.BrandID,tblbrand.BrandName,tblprod.Product_Name,  tblstoreprod.Upc_Code,tblstoreprod.Is_Top_Pic,tblprod.Description_Small,  tblprod.Description_Detail,tblprod.Size,tblprod.ImagePath,tblstoreprod.RegularPrice,tblstoreprod.SalePrice,  tblstoreprod.Deposit_Amount,tblstoreprod.Tax_Amount,tblstoreprod.Item_Qty,tblstoreprod.Discount,  tblstoreprod.ProductStoreID,tblstoreprod.Status ,tblstoreprod.Is_VirtualItem,tblprod.ProductID   from tbl_product_store_master as tblstoreprod  left join tbl_product_master as tblprod on tblprod.ProductID = tblstoreprod.ProductID  left join tbl_category_master as tblcat on tblcat.CategoryID = tblstoreprod.CategoryID  left join tbl_brand_masterr as tblbrand on tblbrand.BrandID = tblstoreprod.BrandID  where tblstoreprod.StoreID = " + _storeid + "  and tblstoreprod.Is_Top_Pic = 1  order by tblstoreprod.ProductStoreID ";
                    _ds = _objMySqlHelper.DataSet_return(strQuery);   
                }
                else
                {
                // Every action other than "5", including null or empty, goes to the stored
                // procedure.
                _ds = _objMySqlHelper.SP_DataSet_return("SP_Store_GetAddedItemDetails", _objListParam.ToArray());                 
                }
                // The result must contain at least one table, since Tables[0] is read
                // unconditionally; with zero rows the loop is skipped and an empty list is
                // returned.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                   
                    foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                    {

                        // Convert.ToString maps DBNull to an empty string, so a missing Is_Top_Pic
                        // becomes "".
                        objstoredetail.Is_Top_Pic = Convert.ToString(row["Is_Top_Pic"]);
                        objstoredetail.ProductID = Convert.ToString(row["ProductID"].ToString());
                        objstoredetail.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                        objstoredetail.BrandID = Convert.ToString(row["BrandID"].ToString());
                        objstoredetail.CategoryName = row["Category_Name"].ToString();
                        objstoredetail.BrandName = row["BrandName"].ToString();
                        objstoredetail.ProductName = row["Product_Name"].ToString();
                        objstoredetail.UpcCode = row["Upc_Code"].ToString();
                        objstoredetail.ShortDesc = row["Description_Small"].ToString();
                        objstoredetail.DetailDesc = row["Description_Detail"].ToString();
                        objstoredetail.Size = row["Size"].ToString();
                        objstoredetail.ImagePath = row["ImagePath"].ToString();
                        // {0:C} formats a numeric cell with the current culture's currency symbol
                        // and two decimals, e.g. 3.5 becomes "$3.50" under en-US; a DBNull cell
                        // prints as empty text and takes the literal "$0.0" fallback instead.
                        if (row["RegularPrice"].ToString() != "")
                            objstoredetail.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                        else
                            objstoredetail.RegularPrice = "$0.0";

                        if (row["SalePrice"].ToString() != "")
                            objstoredetail.SalesPrice = String.Format("{0:C}", row["SalePrice"]);
                        else
                            objstoredetail.SalesPrice = "$0.0";

                        if (row["Deposit_Amount"].ToString() != "")
                            objstoredetail.Deposit = String.Format("{0:C}", row["Deposit_Amount"]);
                        else
                            objstoredetail.Deposit = "$0.0";


                        if (row["Tax_Amount"].ToString() != "")
                            objstoredetail.Tax = String.Format("{0:C}", row["Tax_Amount"]);
                        else
                            objstoredetail.Tax = "$0.0";

                        // Quantity is copied as raw text and is not currency-formatted; an empty
                        // cell becomes "0".
                        if (row["Item_Qty"].ToString() != "")
                            objstoredetail.StockQty = row["Item_Qty"].ToString();
                        else
                            objstoredetail.StockQty = "0";

                        if (row["Discount"].ToString() != "")
                            objstoredetail.Discount = String.Format("{0:C}", row["Discount"]);
                        else
                            objstoredetail.Discount = "$0.0";
                        // A non-empty ProductStoreID means the product has a row in this store, so
                        // IsAddInStore is "1"; an empty one gives ProductStoreID "0" and
                        // IsAddInStore "0".
                        if (row["ProductStoreID"].ToString() != "")
                        {
                            objstoredetail.ProductStoreID = row["ProductStoreID"].ToString();
                            objstoredetail.IsAddInStore = "1";
                        }
                        else
                        {
                            objstoredetail.ProductStoreID = "0";
                            objstoredetail.IsAddInStore = "0";
                        }
                        if (row["Status"].ToString() != "")
                            objstoredetail.Status = row["Status"].ToString();
                        else
                            objstoredetail.Status = "0";


                        // DBNull's text is empty, so a missing flag becomes 0; any other text must
                        // parse as an integer or Convert.ToInt32 throws, which the catch below
                        // logs and rethrows.
                        objstoredetail.Is_VirtualItem = Convert.ToInt32((row["Is_VirtualItem"].ToString() == "" || row["Is_VirtualItem"] == null) ? "0" : row["Is_VirtualItem"].ToString());


                        _lst.Add(objstoredetail);

                        // A new object for the next row; reusing the one just added would make
                        // every list entry point at the same, last-filled object.
                        objstoredetail = new StoreProductDetails();




                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is written to the error log with these labels and the exception
                // message, then rethrown with a bare throw, which keeps the original stack trace.
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            // Entries are re-sorted ascending by ProductName with the default culture-aware
            // comparison, replacing the query's order; OrderBy is stable, so equal names keep
            // their query order. For example "Cola", "apple", "Beer" end up as "apple", "Beer",
            // "Cola".
            _lst = _lst.OrderBy(x => x.ProductName).ToList();
            var result = _lst;
            return result;


        }
        //End
        
        #region START COMMON DETAIL SECTION
        //Store All Item List
        public List<StoreProductDetails> GetStoreItemsDetails()
        {
            // Same row-to-object mapping as above, without Is_Top_Pic and Is_VirtualItem.
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            _ds = new DataSet();
            // SP_GetProductList is called without parameters; each row of its first table becomes
            // one entry, in the order the procedure returns them.
            _ds = _objMySqlHelper.GetDataSetWithouParameter("SP_GetProductList");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                {
                    objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                    objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                    objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                    objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                    objbiilinginfo.BrandName = row["BrandName"].ToString();
                    objbiilinginfo.ProductName = row["Product_Name"].ToString();
                    objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                    objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                    objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                    objbiilinginfo.Size = row["Size"].ToString();
                    objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                    // RegularPrice and Discount are formatted from the raw cell, so a numeric
                    // value gets the currency format.
                    if (row["RegularPrice"].ToString() != "")
                        objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                    else
                        objbiilinginfo.RegularPrice = "$0.0";

                    // SalePrice is turned into a string before formatting, and {0:C} only affects
                    // numeric values, so the text is copied as it is: 3.5 stays "3.5" while
                    // RegularPrice above becomes "$3.50". Deposit and Tax below behave the same
                    // way.
                    if (row["SalePrice"].ToString() != "")
                        objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"].ToString());
                    else
                        objbiilinginfo.SalesPrice = "$0.0";

                    if (row["Deposit_Amount"].ToString() != "")
                        objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"].ToString());
                    else
                        objbiilinginfo.Deposit = "$0.0";


                    if (row["Tax_Amount"].ToString() != "")
                        objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"].ToString());
                    else
                        objbiilinginfo.Tax = "$0.0";

                    if (row["Item_Qty"].ToString() != "")
                        objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                    else
                        objbiilinginfo.StockQty = "0";

                    if (row["Discount"].ToString() != "")
                        objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                    else
                        objbiilinginfo.Discount = "$0.0";

                    // ProductStoreID decides IsAddInStore exactly as in GetAddeddStoreItemDetail.
                    if (row["ProductStoreID"].ToString() != "")
                    {
                        objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                        objbiilinginfo.IsAddInStore = "1";
                    }
                    else
                    {
                        objbiilinginfo.ProductStoreID = "0";
                        objbiilinginfo.IsAddInStore = "0";
                    }
                    if (row["Status"].ToString() != "")
                        objbiilinginfo.Status = row["Status"].ToString();
                    else
                        objbiilinginfo.Status = "0";


                    // The finished object is stored, then replaced on the next line so the list
                    // holds one instance per row.
                    _lst.Add(objbiilinginfo);
                    objbiilinginfo = new StoreProductDetails();

                }
            }
            return _lst;
        }
        //End


        //Start
        //Store item detail By UPC Code
        public StoreProductDetails GetStoreItemsDetailsByUPC(string ID)
        {
            // The store id is needed for the WHERE clause below; without session it stays 0.
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            // A single object is returned; if no row matches it keeps its default values and Flag
            // is not set to "Success".
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            // The store filter and UPC sit in the WHERE clause, so even though
            // tbl_product_store_master is left-joined, only products already stocked in this store
            // and active in the master table (Status=1) come back. The category join is inner, so
            // products without a category record are excluded.
            string strQuery =
                "Select prod_store.RegularPrice,prod_store.SalePrice,prod_store.Deposit_Amount,prod_store.Tax_Amount,prod_store.Item_Qty,prod_store.Discount,prod_store.ProductStoreID,prod.Status,prod.ProductID,cat.CategoryID,prod.Size,brand.BrandID,cat.Category_Name,"
                +
                "brand.BrandName,prod.Product_Name,prod.Upc_Code,prod.Description_Small,prod.Description_Detail,prod.ImagePath from tbl_product_master as prod inner join tbl_category_master as cat "
                +
                "on prod.CategoryID=cat.CategoryID left join  tbl_brand_masterr as brand on prod.BrandID=brand.BrandID left join tbl_product_store_master as prod_store on prod.Upc_Code=prod_store.Upc_Code "
                +
                "where prod.Status=1 and prod_store.Upc_Code='" + SqlEscape(ID) + "' and prod_store.StoreID=" + _storeid.ToString();
            
            _ds = new DataSet();
            // The UPC reaches the query only through SqlEscape, quoted as a string.
            _ds = _objMySqlHelper.DataSet_return(strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Every matching row is written into the same object, so with several matches the
                // last row's values win.
                foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                {
                    objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                    objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                    objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                    objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                    objbiilinginfo.BrandName = row["BrandName"].ToString();
                    objbiilinginfo.ProductName = row["Product_Name"].ToString();
                    objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                    objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                    objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                    objbiilinginfo.Size = row["Size"].ToString();
                    objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                    if (row["RegularPrice"].ToString() != "")
                        objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                    else
                        objbiilinginfo.RegularPrice = "$0.0";

                    // As in GetStoreItemsDetails, sale price, deposit and tax are formatted from
                    // their text and so keep the database's plain number form.
                    if (row["SalePrice"].ToString() != "")
                        objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"].ToString());
                    else
                        objbiilinginfo.SalesPrice = "$0.0";

                    if (row["Deposit_Amount"].ToString() != "")
                        objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"].ToString());
                    else
                        objbiilinginfo.Deposit = "$0.0";


                    if (row["Tax_Amount"].ToString() != "")
                        objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"].ToString());
                    else
                        objbiilinginfo.Tax = "$0.0";

                    if (row["Item_Qty"].ToString() != "")
                        objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                    else
                        objbiilinginfo.StockQty = "0";

                    if (row["Discount"].ToString() != "")
                        objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                    else
                        objbiilinginfo.Discount = "$0.0";

                    // Because the WHERE clause requires a store row, ProductStoreID is normally
                    // present here and IsAddInStore ends up "1".
                    if (row["ProductStoreID"].ToString() != "")
                    {
                        objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                        objbiilinginfo.IsAddInStore = "1";
                    }
                    else
                    {
                        objbiilinginfo.ProductStoreID = "0";
                        objbiilinginfo.IsAddInStore = "0";
                    }
                    if (row["Status"].ToString() != "")
                        objbiilinginfo.Status = row["Status"].ToString();
                    else
                        objbiilinginfo.Status = "0";


                }
                // Set only when at least one row was found, so it tells a hit apart from an empty
                // result.
                objbiilinginfo.Flag = "Success";
            }

            return objbiilinginfo;

        }
        //End



        //Start
        //Get Item List based on parameter

        public List<StoreProductDetails> GetStoreItemsDetailsByCategory(long _catid)
        {
            // One object per row, replaced after each add so list entries stay separate.
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();
            long _storeid =0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            // The store id sits in the LEFT JOIN condition, not in WHERE, so every active product
            // of the category is listed. Products this store has not added get DBNull store
            // columns, which become ProductStoreID "0", IsAddInStore "0" and "$0.0" prices below.
            // For category 7 with product A in the store and product B not, A gets IsAddInStore
            // "1" and B gets "0". The brand join is inner, so products without a matching brand
            // row are left out.
            string strQuery =
                "Select prod_store.RegularPrice,prod_store.SalePrice,prod_store.Deposit_Amount,prod_store.Tax_Amount,prod_store.Item_Qty,prod_store.Discount,prod_store.ProductStoreID,prod.Status,prod.ProductID,cat.CategoryID,prod.Size,brand.BrandID,cat.Category_Name,"
                +
                "brand.BrandName,prod.Product_Name,prod.Upc_Code,prod.Description_Small,prod.Description_Detail,prod.ImagePath from tbl_product_master as prod inner join tbl_category_master as cat "
                +
                "on prod.CategoryID=cat.CategoryID inner join  tbl_brand_masterr as brand on prod.BrandID=brand.BrandID left join tbl_product_store_master as prod_store on prod.Upc_Code=prod_store.Upc_Code and prod_store.StoreID=" + _storeid.ToString() + " "
                + "where prod.Status=1 and cat.CategoryID=" + _catid.ToString() + "";

            _ds = new DataSet();
            // _catid is a long, so it is concatenated as plain digits without quoting.
            _ds = _objMySqlHelper.DataSet_return(strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                {
                    objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                    objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                    objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                    objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                    objbiilinginfo.BrandName = row["BrandName"].ToString();
                    objbiilinginfo.ProductName = row["Product_Name"].ToString();
                    objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                    objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                    objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                    objbiilinginfo.Size = row["Size"].ToString();
                    objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                    if (row["RegularPrice"].ToString() != "")
                        objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                    else
                        objbiilinginfo.RegularPrice = "$0.0";

                    if (row["SalePrice"].ToString() != "")
                        objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"].ToString());
                    else
                        objbiilinginfo.SalesPrice = "$0.0";

                    if (row["Deposit_Amount"].ToString() != "")
                        objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"].ToString());
                    else
                        objbiilinginfo.Deposit = "$0.0";


                    if (row["Tax_Amount"].ToString() != "")
                        objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"].ToString());
                    else
                        objbiilinginfo.Tax = "$0.0";

                    if (row["Item_Qty"].ToString() != "")
                        objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                    else
                        objbiilinginfo.StockQty = "0";

                    if (row["Discount"].ToString() != "")
                        objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                    else
                        objbiilinginfo.Discount = "$0.0";

                    // This is where the left join's missing store row shows up: DBNull text is
                    // empty, so the product is marked as not yet added.
                    if (row["ProductStoreID"].ToString() != "")
                    {
                        objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                        objbiilinginfo.IsAddInStore = "1";
                    }
                    else
                    {
                        objbiilinginfo.ProductStoreID = "0";
                        objbiilinginfo.IsAddInStore = "0";
                    }
                    if (row["Status"].ToString() != "")
                        objbiilinginfo.Status = row["Status"].ToString();
                    else
                        objbiilinginfo.Status = "0";


                    // The entry is added, then a new object is created for the next row.
                    _lst.Add(objbiilinginfo);
                    objbiilinginfo = new StoreProductDetails();




                }
            }
            return _lst;
        }
        //End



        //Start
        //Get Item List based on upc code
        public List<StoreProductDetails> GetStoreItemsDetailsByUPCCode(string Upc_Code)
        {
            // The session store id is passed to the stored procedure as _storeID.
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();
            try
            {
                // Action 2 of SP_Store_Get_StoreProducts looks up by UPC; the category and brand
                // parameters are created with only a type and no value set, so only the UPC and
                // store id carry data.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("_storeID", _storeid));
                _objListParam.Add(new MySqlParameter("_CID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_BID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_UPC_Code", Upc_Code));
                _ds = new DataSet();
                // Unlike the inline queries, the UPC travels as a parameter value and is not
                // spliced into SQL text.
                _ds = _objMySqlHelper.SP_DataSet_return("SP_Store_Get_StoreProducts", _objListParam.ToArray());
             
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                    {
                        // The same column names are read as in the other procedure-based lists, so
                        // the procedure must return Is_Top_Pic, Category_Name, BrandName and the
                        // price columns for this action too.
                        objbiilinginfo.Is_Top_Pic = Convert.ToString(row["Is_Top_Pic"]);
                        objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                        objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                        objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                        objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                        objbiilinginfo.BrandName = row["BrandName"].ToString();
                        objbiilinginfo.ProductName = row["Product_Name"].ToString();
                        objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                        objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                        objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                        objbiilinginfo.Size = row["Size"].ToString();
                        objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                        if (row["RegularPrice"].ToString() != "")
                            objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                        else
                            objbiilinginfo.RegularPrice = "$0.0";

                        if (row["SalePrice"].ToString() != "")
                            objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"].ToString());
                        else
                            objbiilinginfo.SalesPrice = "$0.0";

                        if (row["Deposit_Amount"].ToString() != "")
                            objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"].ToString());
                        else
                            objbiilinginfo.Deposit = "$0.0";


                        if (row["Tax_Amount"].ToString() != "")
                            objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"].ToString());
                        else
                            objbiilinginfo.Tax = "$0.0";

                        if (row["Item_Qty"].ToString() != "")
                            objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                        else
                            objbiilinginfo.StockQty = "0";

                        if (row["Discount"].ToString() != "")
                            objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                        else
                            objbiilinginfo.Discount = "$0.0";

                        if (row["ProductStoreID"].ToString() != "")
                        {
                            objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                            objbiilinginfo.IsAddInStore = "1";
                        }
                        else
                        {
                            objbiilinginfo.ProductStoreID = "0";
                            objbiilinginfo.IsAddInStore = "0";
                        }
                        if (row["Status"].ToString() != "")
                            objbiilinginfo.Status = row["Status"].ToString();
                        else
                            objbiilinginfo.Status = "0";


                        // One entry per returned row; a new object follows for the next row.
                        _lst.Add(objbiilinginfo);
                        objbiilinginfo = new StoreProductDetails();

                    }
                }
                
            }
            catch (Exception ex)
            {
                // Failures are logged under this label with the exception message and rethrown
                // with the original stack trace.
                CommonMethods.ErrorLogEntryPanel("Store->getAsignVirtualItemDetails", "getAsignVirtualItemDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _lst;

        }
        //End
        #endregion
 
        #region START BRAND RELATED SECTION

        //Start
        //Get Item List based on category id 
        public List<StoreProductDetails> GetStoreItemsDetailsBynonBrand(long _catid)
        {
            // With no StoreID in session the procedure receives store 0.
            long _storeid = 0;
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();

            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            try
            {
                _objListParam = new List<MySqlParameter>();
                // Action 3 filters by category only: the brand parameter has a type but no value
                // and the UPC is an empty string.
                _objListParam.Add(new MySqlParameter("_action", 3));
                _objListParam.Add(new MySqlParameter("_storeID", _storeid));
                _objListParam.Add(new MySqlParameter("_CID", _catid));
                _objListParam.Add(new MySqlParameter("_BID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_UPC_Code", string.Empty));
                _ds = new DataSet();
                _ds = _objMySqlHelper.SP_DataSet_return("SP_Store_Get_StoreProducts", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                    {

                        // This mapping reads no BrandID or BrandName, so those fields keep their
                        // default values in every entry.
                        objbiilinginfo.Is_Top_Pic = Convert.ToString(row["Is_Top_Pic"]);
                        objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                        objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                        objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                        objbiilinginfo.ProductName = row["Product_Name"].ToString();
                        objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                        objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                        objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                        objbiilinginfo.Size = row["Size"].ToString();
                        objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                        // Here every money column is formatted from the raw cell, so numeric
                        // prices come out in currency form, e.g. 12 becomes "$12.00" under en-US.
                        if (row["RegularPrice"].ToString() != "")
                            objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                        else
                            objbiilinginfo.RegularPrice = "$0.0";

                        if (row["SalePrice"].ToString() != "")
                            objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"]);
                        else
                            objbiilinginfo.SalesPrice = "$0.0";

                        if (row["Deposit_Amount"].ToString() != "")
                            objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"]);
                        else
                            objbiilinginfo.Deposit = "$0.0";


                        if (row["Tax_Amount"].ToString() != "")
                            objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"]);
                        else
                            objbiilinginfo.Tax = "$0.0";

                        if (row["Item_Qty"].ToString() != "")
                            objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                        else
                            objbiilinginfo.StockQty = "0";

                        if (row["Discount"].ToString() != "")
                            objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                        else
                            objbiilinginfo.Discount = "$0.0";

                        if (row["ProductStoreID"].ToString() != "")
                        {
                            objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                            objbiilinginfo.IsAddInStore = "1";
                        }
                        else
                        {
                            objbiilinginfo.ProductStoreID = "0";
                            objbiilinginfo.IsAddInStore = "0";
                        }
                        if (row["Status"].ToString() != "")
                            objbiilinginfo.Status = row["Status"].ToString();
                        else
                            objbiilinginfo.Status = "0";

                        // A missing flag becomes 0; non-numeric text throws and is logged and
                        // rethrown by the catch below.
                        objbiilinginfo.Is_VirtualItem = Convert.ToInt32((row["Is_VirtualItem"].ToString() == "" || row["Is_VirtualItem"] == null) ? "0" : row["Is_VirtualItem"].ToString());

                        _lst.Add(objbiilinginfo);

                        objbiilinginfo = new StoreProductDetails();




                    }
                }
                    
            }
            catch( Exception ex)
            {
                // The error is logged with these labels and the exception message and then
                // rethrown unchanged.
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            


            return _lst;

        }
        //End

        //This fuction is used for fetching the Brand name
        public List<SelectListItem> GetBrandBAsedOnCatAndSotre(string _catID,string _storeID)
        {
            // Builds a dropdown list for brands; values are brand ids as text.
            List<System.Web.Mvc.SelectListItem> _lstselectListitem = new List<System.Web.Mvc.SelectListItem>();
            _ds = new DataSet();
            // The query text comes from StrQuery._query7 with the store and category ids as passed
            // in, not the session store.
            _ds = objDAL.DataSet_return(StrQuery._query7(_storeID,_catID));
            // The placeholder with value "0" is always the first item, so the list has at least
            // one entry even when no brand rows come back.
            _lstselectListitem.Add(new SelectListItem { Value = "0", Text = "--Select Brand--" });
            foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
            {
                // Rows are added in query order after the placeholder; DBNull ids or names become
                // empty strings.
                _lstselectListitem.Add(new SelectListItem { Value = row["BrandID"].ToString(), Text = row["BrandName"].ToString() });
            }
            return _lstselectListitem;
        }
            //Start
        //Get storeitem list based on category and brand
        public List<StoreProductDetails> GetStoreItemsDetailsByBrand(long _catid, long _brandid)
        {
            // The session store id is sent as _storeID; it stays 0 when absent.
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();

            try
            {
                _objListParam = new List<MySqlParameter>();
                // Action 1 filters by both the category and the brand id.
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_storeID", _storeid));
                _objListParam.Add(new MySqlParameter("_CID", _catid));
                _objListParam.Add(new MySqlParameter("_BID", _brandid));
                _objListParam.Add(new MySqlParameter("_UPC_Code", string.Empty));
                _ds = new DataSet();
                _ds = _objMySqlHelper.SP_DataSet_return("SP_Store_Get_StoreProducts", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                    {
                        objbiilinginfo.Is_Top_Pic = Convert.ToString(row["Is_Top_Pic"]);
                        objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                        objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                        objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                        objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                        objbiilinginfo.BrandName = row["BrandName"].ToString();
                        objbiilinginfo.ProductName = row["Product_Name"].ToString();
                        objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                        objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                        objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                        objbiilinginfo.Size = row["Size"].ToString();
                        objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                        // Money columns are formatted from the raw cell here, as in
                        // GetStoreItemsDetailsBynonBrand.
                        if (row["RegularPrice"].ToString() != "")
                            objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                        else
                            objbiilinginfo.RegularPrice = "$0.0";

                        if (row["SalePrice"].ToString() != "")
                            objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"]);
                        else
                            objbiilinginfo.SalesPrice = "$0.0";

                        if (row["Deposit_Amount"].ToString() != "")
                            objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"]);
                        else
                            objbiilinginfo.Deposit = "$0.0";


                        if (row["Tax_Amount"].ToString() != "")
                            objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"]);
                        else
                            objbiilinginfo.Tax = "$0.0";

                        if (row["Item_Qty"].ToString() != "")
                            objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                        else
                            objbiilinginfo.StockQty = "0";

                        if (row["Discount"].ToString() != "")
                            objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                        else
                            objbiilinginfo.Discount = "$0.0";

                        if (row["ProductStoreID"].ToString() != "")
                        {
                            objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                            objbiilinginfo.IsAddInStore = "1";
                        }
                        else
                        {
                            objbiilinginfo.ProductStoreID = "0";
                            objbiilinginfo.IsAddInStore = "0";
                        }
                        if (row["Status"].ToString() != "")
                            objbiilinginfo.Status = row["Status"].ToString();
                        else
                            objbiilinginfo.Status = "0";

                        // DBNull becomes 0; any value that does not parse as an integer throws
                        // into the catch below.
                        objbiilinginfo.Is_VirtualItem = Convert.ToInt32((row["Is_VirtualItem"].ToString() == "" || row["Is_VirtualItem"] == null) ? "0" : row["Is_VirtualItem"].ToString());

                        _lst.Add(objbiilinginfo);

                        objbiilinginfo = new StoreProductDetails();




                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with these labels and rethrown with its stack trace intact.
                CommonMethods.ErrorLogEntryPanel("Store->GetStoreItemsDetailsByBrand", "GetStoreItemsDetailsByBrand()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _lst;


        }
        #endregion
        #region START STORE VIRTUAL PRODUCT RELATED SECTION

        //Start
        //Get List of virtual store item on the basis of Store
        public List<StoreProductDetails> GetStorevirtualItemdetailss()
        {

            // The store id is spliced into the WHERE clause; with no session value only store 0
            // matches.
            long _storeid = 0;
            StoreProductDetails objbiilinginfo = new StoreProductDetails();
            List<StoreProductDetails> _lst = new List<StoreProductDetails>();
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            string strQuery = string.Empty;
            
            // Only active products with Is_VirtualItem=1 in this store are returned; the storeid
            // test in WHERE drops the rows the left join would otherwise keep with DBNull store
            // columns. The left join to tbl_sizedetails matches on item code, so a product with
            // several size rows appears once per size row.
            strQuery =
                 "Select prod_store.RegularPrice,prod_store.SalePrice,prod_store.Deposit_Amount,prod_store.Tax_Amount,prod_store.Item_Qty,prod_store.Discount,prod_store.ProductStoreID,"
                 + "prod.Status,prod.ProductID,cat.CategoryID,prod.Size,brand.BrandID,cat.Category_Name,"
                 + "brand.BrandName,prod.Product_Name,prod.Upc_Code,prod.Description_Small,prod.Description_Detail,prod.ImagePath,prod_store.NonInventory,"
                 + "prod_store.Is_VirtualItem,tbl_sizedetails.Size as sSize from tbl_product_master as prod inner join tbl_category_master as cat "
                 + "on prod.CategoryID=cat.CategoryID inner join  tbl_brand_masterr as brand on prod.BrandID=brand.BrandID left join tbl_product_store_master as prod_store "
                 + "on prod.Upc_Code=prod_store.Upc_Code left join tbl_sizedetails on prod.Upc_Code=tbl_sizedetails.Item_Code "
                + "where prod.Status=1 and Is_VirtualItem=1 and prod_store.storeid = " + _storeid + "";
            _ds = new DataSet();
            // This method has no try/catch, so a database or conversion error reaches the caller
            // without an error log entry.
            _ds = _objMySqlHelper.DataSet_return(strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                {
                    objbiilinginfo.ProductID = Convert.ToString(row["ProductID"].ToString());
                    objbiilinginfo.CategoryID = Convert.ToString(row["CategoryID"].ToString());
                    objbiilinginfo.BrandID = Convert.ToString(row["BrandID"].ToString());
                    objbiilinginfo.CategoryName = row["Category_Name"].ToString();
                    objbiilinginfo.BrandName = row["BrandName"].ToString();
                    objbiilinginfo.ProductName = row["Product_Name"].ToString();
                    objbiilinginfo.UpcCode = row["Upc_Code"].ToString();
                    objbiilinginfo.ShortDesc = row["Description_Small"].ToString();
                    objbiilinginfo.DetailDesc = row["Description_Detail"].ToString();
                    objbiilinginfo.Size = row["Size"].ToString();
                    objbiilinginfo.ImagePath = row["ImagePath"].ToString();
                    if (row["RegularPrice"].ToString() != "")
                        objbiilinginfo.RegularPrice = String.Format("{0:C}", row["RegularPrice"]);
                    else
                        objbiilinginfo.RegularPrice = "$0.0";

                    // Sale price, deposit and tax are formatted from their text form and keep the
                    // database's number format.
                    if (row["SalePrice"].ToString() != "")
                        objbiilinginfo.SalesPrice = String.Format("{0:C}", row["SalePrice"].ToString());
                    else
                        objbiilinginfo.SalesPrice = "$0.0";

                    if (row["Deposit_Amount"].ToString() != "")
                        objbiilinginfo.Deposit = String.Format("{0:C}", row["Deposit_Amount"].ToString());
                    else
                        objbiilinginfo.Deposit = "$0.0";


                    if (row["Tax_Amount"].ToString() != "")
                        objbiilinginfo.Tax = String.Format("{0:C}", row["Tax_Amount"].ToString());
                    else
                        objbiilinginfo.Tax = "$0.0";

                    if (row["Item_Qty"].ToString() != "")
                        objbiilinginfo.StockQty = row["Item_Qty"].ToString();
                    else
                        objbiilinginfo.StockQty = "0";

                    if (row["Discount"].ToString() != "")
                        objbiilinginfo.Discount = String.Format("{0:C}", row["Discount"]);
                    else
                        objbiilinginfo.Discount = "$0.0";

                    if (row["ProductStoreID"].ToString() != "")
                    {
                        objbiilinginfo.ProductStoreID = row["ProductStoreID"].ToString();
                        objbiilinginfo.IsAddInStore = "1";
                    }
                    else
                    {
                        objbiilinginfo.ProductStoreID = "0";
                        objbiilinginfo.IsAddInStore = "0";
                    }
                    if (row["Status"].ToString() != "")
                        objbiilinginfo.Status = row["Status"].ToString();
                    else
                        objbiilinginfo.Status = "0";

                    // Is_VirtualItem is selected from the store row; rows reaching here passed the
                    // Is_VirtualItem=1 test, so this normally yields 1.
                    objbiilinginfo.Is_VirtualItem = Convert.ToInt32((row["Is_VirtualItem"].ToString() == "" || row["Is_VirtualItem"] == null) ? "0" : row["Is_VirtualItem"].ToString());

                    // A new object follows for the next row so entries do not share one instance.
                    _lst.Add(objbiilinginfo);

                    objbiilinginfo = new StoreProductDetails();




                }
            }
            return _lst;
        }
        //End

        #endregion

        #region START ADD PRODUCT RELATED DETAIL

        //Start
        //Save item as top item in store and it will be display on store home page
        public ReturnConformation TopPickItem(string UpcCode, string ProductID, string tpID)
        {
            // The result reports success whenever no exception is thrown; the affected row counts
            // are not inspected.
            ReturnConformation objres = new ReturnConformation();
            long _storeid = 0;
            int res = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            try
            {
                // tpID "1" marks the item as a top pick; any other value, including null, removes
                // it.
                if (tpID == "1")
                {
                    // Records the pick with today's server date formatted as yyyy-MM-dd, creator 0
                    // and status 1; this insert runs first, then the store row's Is_Top_Pic flag
                    // is set for the same UPC and store.
                    string strQuery = "Insert into tbl_itemtoppick_detail(CreateBy,CreateDate,ItemCode,ProductID,Status,StoreID) "
                                      +
                                      "values(0,'" + string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "','" + SqlEscape(UpcCode) + "','"
                                      + SqlEscape(ProductID) + "',1," + _storeid.ToString() + ") ";
                    // Each call's row count overwrites res and does not change the reported
                    // result.
                    res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery);
                    // The flag update matches on both UPC and the session store, so other stores'
                    // rows for the same UPC keep their flag.
                    string strQuery1 = "UPDATE tbl_product_store_master SET Is_Top_Pic=1 WHERE Upc_Code='" + SqlEscape(UpcCode) + "' and StoreID ='" + _storeid.ToString() + "' ;";
                    res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery1);
                    objres.Status = "Success";
                    objres.ErrorMsg = "Product Detail Successfully Saved as Top Pick";
                }
                else
                {
                    // Both statements travel in one command string separated by a semicolon: first
                    // clear the flag on this store's row, then delete every pick record for this
                    // UPC and store.
                    string strQuery1 = "UPDATE tbl_product_store_master SET Is_Top_Pic=0 WHERE Upc_Code='" + SqlEscape(UpcCode) + "' and StoreID ='" + _storeid.ToString() + "';"
                        + "DELETE FROM tbl_itemtoppick_detail WHERE ItemCode='" + SqlEscape(UpcCode) + "' and StoreID ='" + _storeid.ToString() + "' ;";
                    res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery1);
                    objres.Status = "Success";
                    objres.ErrorMsg = "Product Detail Successfully Removed as Top Pick";
                }
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception object; throw ex restarts the stack trace at this
                // line.
                throw ex;
            }

            return objres;
        }
        //End

        //Start
        //Save review and given Rating detail for Storetem
        public ReturnConformation SaveReviewDetail(StoreProductDetails _objin)
        {
            // The review is filed under the session store, or store 0 when none is set.
            long _storeid = 0;
            ReturnConformation objres = new ReturnConformation();

            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            // All four review values, including Rating, are inserted as quoted strings; the column
            // types decide how MySQL converts them.
            string strQuery = " Insert into tbl_store_item_review_detail(StoreID,ReviewByName,ItemCode,Rating,ReviewDetail) values("
            + _storeid.ToString() + ",'" + SqlEscape(_objin.ReviewByName) + "','" + SqlEscape(_objin.UpcCode) + "','" + SqlEscape(_objin.Rating) + "','" + SqlEscape(_objin.ReviewDetail) + "')";

            int res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery);

            // Success is reported as soon as the insert returns; res is not checked.
            objres.Status = "Success";
            objres.ErrorMsg = "Product Review Detail Successfully Saved";
            return objres;
        }
        //End


        public ResponseConform SaveItemToStore(StoreProductDetails _objInput)
        {
            // Inserts and updates are scoped to the session store id; without it they use store 0.
            long _storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            ResponseConform objres = new ResponseConform();
            
            // Three paths: a non-empty updatesize other than "0" only changes the product's size;
            // otherwise an empty, null or "0" ProductStoreID inserts a new store row, and any
            // other value updates that row.
            if (_objInput.updatesize == "0" || string.IsNullOrEmpty(_objInput.updatesize))
            {
                if ((_objInput.ProductStoreID == "0" || _objInput.ProductStoreID == string.Empty) || _objInput.ProductStoreID == null)
                {
                    // A missing brand is stored as "0" so the quoted BrandID value is never empty.
                    if (_objInput.BrandID == "" || _objInput.BrandID == null)
                        _objInput.BrandID = "0";

                    // New rows always get RegularPrice 0, Tax_Amount 0 and Status 1; sale price,
                    // discount, deposit and quantity are stored as the text received, without the
                    // $ and comma stripping done in the update branch.
                    string strQuery = "Insert into tbl_product_store_master(StoreID,CategoryID,BrandID,ProductID,Upc_Code,RegularPrice,SalePrice,Discount,Deposit_Amount,Tax_Amount,Item_Qty,Status) values(" + _storeid.ToString() + ",'" + SqlEscape(_objInput.CategoryID) + "','" + SqlEscape(_objInput.BrandID) + "','" + SqlEscape(_objInput.ProductID) + "','" + SqlEscape(_objInput.UpcCode) + "'," + (0).ToString() + ",'" + SqlEscape(_objInput.SalesPrice) + "','" + SqlEscape(_objInput.Discount) + "','" + SqlEscape(_objInput.Deposit) + "'," + (0).ToString() + ",'" + SqlEscape(_objInput.StockQty) + "',1)";

                    
                    int res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery);

                    // Success is reported without checking the inserted row count in res.
                    objres.status = "Success";
                    objres.errorMessage = "Product Detail Successfully Saved !!";


                }
                else
                {
                    // ProductStoreID must be numeric text here or Convert.ToInt64 throws.
                    long _id = Convert.ToInt64(_objInput.ProductStoreID);
                    // Currency text shown to the user is turned back into a plain number by
                    // dropping the first '$' and then the first ','. For example "$1,234.50"
                    // becomes "1234.50", but only one comma is removed, so "$1,234,567.00" becomes
                    // "1234,567.00". SalesPrice, Discount and Deposit must be non-null in this
                    // branch, since IndexOf on null throws.
                    int indexOf = _objInput.SalesPrice.IndexOf('$');
                    if (indexOf >= 0) _objInput.SalesPrice = _objInput.SalesPrice.Remove(indexOf, 1);

                    int index1 = _objInput.SalesPrice.IndexOf(',');
                    if (index1 >= 0) _objInput.SalesPrice = _objInput.SalesPrice.Remove(index1, 1);
                    indexOf = _objInput.Discount.IndexOf('$');
                    if (indexOf >= 0) _objInput.Discount = _objInput.Discount.Remove(indexOf, 1);
                    index1 = _objInput.Discount.IndexOf(',');
                    if (index1 >= 0) _objInput.Discount = _objInput.Discount.Remove(index1, 1);

                    indexOf = _objInput.Deposit.IndexOf('$');
                    if (indexOf >= 0) _objInput.Deposit = _objInput.Deposit.Remove(indexOf, 1);
                    index1 = _objInput.Deposit.IndexOf(',');
                    if (index1 >= 0) _objInput.Deposit = _objInput.Deposit.Remove(index1, 1);
                    // The update is keyed by both ProductStoreID and the session store, so a row
                    // belonging to another store is left unchanged; RegularPrice and Tax_Amount
                    // are reset to 0 on every update.
                    string strQuery =
                        "Update tbl_product_store_master set RegularPrice=" + (0).ToString() + ",SalePrice='" + SqlEscape(_objInput.SalesPrice) + "',Discount='"
                        + SqlEscape(_objInput.Discount) + "',Deposit_Amount='" + SqlEscape(_objInput.Deposit) + "',Tax_Amount=" + (0).ToString() + ",Item_Qty='"
                        + SqlEscape(_objInput.StockQty) + "' where ProductStoreID=" + _id.ToString() + " and StoreID=" + _storeid.ToString();

                    int res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery);

                    objres.status = "Success";
                    objres.errorMessage = "Product Detail Updated Successfully.";

                }
            }
            else
            {
               // Size lives on tbl_product_master and this update is keyed only by productid, so
               // the change is not limited to the session store's row.
               string strQueery = " Update tbl_product_master set Size='" + SqlEscape(_objInput.dropSize) + "' where productid='" + SqlEscape(_objInput.ProductID) + "'";
                int res = _objMySqlHelper.ExecuteNonQuery_IUD(strQueery);

                // Success is reported whatever row count res holds.
                objres.status = "Success";
                objres.errorMessage = "Size Updated Successfully.";
            }

            return objres;
        }


        //Start
        //Delete Item from store 
        public ReturnConformation DeleteItemFromStore(long _ProductStoreID)
        {
            // The session store id is part of the delete condition.
            long _storeid = 0;
            ReturnConformation objres = new ReturnConformation();
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            // Both ids must match, so an id that belongs to another store deletes nothing; success
            // is still reported because the row count in res is not checked.
            string strQuery = " Delete From tbl_product_store_master where ProductStoreID=" + _ProductStoreID.ToString() + " and StoreID=" + _storeid.ToString();
            int res = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery);

            objres.Status = "Success";
            objres.ErrorMsg = "Successfully Remove Item...";
            return objres;
        }
        //End

        #endregion

        #region START BULLK UPDATE
        public static List<TempCat> _CatList = new List<TempCat>();
        /// <summary>
        /// Static caches of categories and brands, shared by every instance of this class in the
        /// application. Each list is loaded by the first call that finds it empty and is not
        /// reloaded by this class afterwards, so categories or brands added later are not seen
        /// until a list is emptied again.
        /// </summary>
        public static List<TempBrand> _BrandList = new List<TempBrand>(); 
        
        /// <summary>
        /// Returns 1 when an existing master product was added to this store, 2 when this store's
        /// row for the product was updated, and 3 when no master product had this UPC and the
        /// stored procedure was called.
        /// </summary>
        public int ItemBulckUpdate(string _CatName, string _brandName, string _itemCode, string _itemName, string _itemPrice,string _stockQty)
        {
            string _catID = string.Empty;
            string _brandID = string.Empty;

            int response = 0;
            SqlHelper objSqlHelper = new SqlHelper();
            DataSet _dsCatList = new DataSet();
            DataSet _dsBrandList = new DataSet();
            // Count <= 0 is the load-once test; if GetCategoryList returns no rows the cache stays
            // empty and the load is tried again on the next call.
            if (_CatList.Count <= 0)
            {
                _dsCatList = objSqlHelper.GetCategoryList();
                // Each category row becomes a TempCat holding id and name as strings, read from
                // columns CategoryID and category_name.
                _CatList = _dsCatList.Tables[0].AsEnumerable().Select(DataRow => new TempCat { catID = Convert.ToString(DataRow["CategoryID"]), catName = Convert.ToString(DataRow["category_name"]) }).ToList<TempCat>();
            }

            if (_BrandList.Count <= 0)
            {
                _dsBrandList = new DataSet();
                _dsBrandList = objSqlHelper.GetBrandList();
                // Each brand row keeps its category id as well as brand id and name; the name
                // lookup further down ignores the category.
                _BrandList = _dsBrandList.Tables[0].AsEnumerable().Select(DataRow => new TempBrand { catID = Convert.ToString(DataRow["CategoryID"]), brandID = Convert.ToString(DataRow["brandid"]), brandName = Convert.ToString(DataRow["brandname"]) }).ToList<TempBrand>();
            }

            // Convert.ToInt32 turns a missing session value into 0 instead of throwing.
            int _storeid = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
            string _storeidst = Convert.ToString(_storeid);

            int _flag = 0;

            // The UPC decides the branch: a master product with this code is linked to or updated
            // in the store, and no master product means a new product is created through the
            // stored procedure.
            string strQueryst = " Select * from tbl_product_master where upc_code = '" + SqlEscape(_itemCode) + "'";
            _ds = new DataSet();
            _ds = _objMySqlHelper.DataSet_return(strQueryst);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Runs once per master row with this UPC; with two such rows, the first iteration
                // inserts the store row and the second finds it and updates it, leaving _flag at
                // 2.
                foreach (System.Data.DataRow row in _ds.Tables[0].Rows)
                {


                    // The store-row check is repeated on each iteration, so a row inserted earlier
                    // in this loop is found here.
                    string strQuery = "Select * from tbl_product_store_master where storeid = " + _storeidst + " and upc_code = '" + SqlEscape(_itemCode) + "'";

                    DataSet dsty = new DataSet();
                    dsty = _objMySqlHelper.DataSet_return(strQuery);

                    if (dsty.Tables[0].Rows.Count > 0)
                    {
                        // update
                        string strQuery2 = "update  tbl_product_store_master set Item_Qty = '" + SqlEscape(_stockQty) + "', SalePrice = '" + SqlEscape(_itemPrice) + "' where upc_code = '" + SqlEscape(_itemCode) + "' and storeid = " + _storeidst + "";
                        // Only quantity and sale price change; category, brand and size of the
                        // existing store row are kept.
                        response = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery2);
                        _flag = 2;
                    }
                    else
                    {
                        //insert


                        _catID = string.Empty;
                        _brandID = string.Empty;

                        // Category and brand ids come from the master row; DBNull gives an empty
                        // string, which is then replaced by "0" so the unquoted values in the
                        // INSERT below stay valid SQL.
                        _catID = Convert.ToString(row["CategoryID"]);
                        _brandID = Convert.ToString(row["BrandID"]);

                        if (_catID == string.Empty || _catID == null)
                        {
                            _catID = "0";
                        }

                        if (_brandID == string.Empty || _brandID == null)
                        {
                            _brandID = "0";
                        }

                        // ProductID, category and brand are inserted unquoted, while the UPC and
                        // size are copied from the master row rather than from the imported
                        // values; status is set to 1.
                        string strQuery1 = "insert into tbl_product_store_master (StoreID,CategoryID,BrandID,ProductID,Upc_Code,SalePrice,Size,Item_Qty, status) values (" + _storeidst + ", " + _catID + "," + _brandID + "," + Convert.ToString(row["ProductID"]) + ", '" + SqlEscape(row["Upc_Code"]) + "', '" + SqlEscape(_itemPrice) + "','" + SqlEscape(row["Size"]) + "', '" + SqlEscape(_stockQty) + "',1)";


                        response = _objMySqlHelper.ExecuteNonQuery_IUD(strQuery1);
                        // Marks that a new store row was created for an existing master product.
                        _flag = 1;
                    }


                }

            }
            else
            {

                // Name matches are exact and case-sensitive; FirstOrDefault gives null when no
                // entry matches, and only an empty id, not null, is replaced by "0" below.
                _catID = _CatList.Where(x => x.catName == _CatName).Select(x => x.catID).FirstOrDefault();

                _brandID = _BrandList.Where(x => x.brandName == _brandName).Select(x => x.brandID).FirstOrDefault();

                if (_brandID == string.Empty)
                {
                    _brandID = "0";
                }
                if (_catID == string.Empty)
                {
                    _catID = "0";
                }


                // The stored procedure receives category and brand by name; the two id parameters
                // and the size parameter are created with a type but no value.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_catID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_brandid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_upc", _itemCode));
                _objListParam.Add(new MySqlParameter("_prodcutName", _itemName));
                // _isnewitem is always 1 on this branch, since it runs only when no master product
                // had the UPC.
                _objListParam.Add(new MySqlParameter("_isnewitem", 1));
                _objListParam.Add(new MySqlParameter("_storeID", _storeidst));
                _objListParam.Add(new MySqlParameter("_itemPrice", _itemPrice));
                _objListParam.Add(new MySqlParameter("_item_qty", _stockQty));
                _objListParam.Add(new MySqlParameter("_categorName", _CatName));
                _objListParam.Add(new MySqlParameter("_brandname", _brandName));
                _objListParam.Add(new MySqlParameter("_size", MySqlDbType.VarChar));

                // The procedure's response is kept in response, but the method returns the branch
                // flag, which is 3 here.
                response = _objMySqlHelper.SP_Responce_return("Add_New_Item_In_tbl_Prodcut_Mast", _objListParam.ToArray());

                _flag = 3;


            }
            // 0 is returned only if neither branch sets the flag, which cannot happen when the
            // master query succeeds; any exception propagates unlogged.
            return _flag;
        }
        #endregion

    }
}
