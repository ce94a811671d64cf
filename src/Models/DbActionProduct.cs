/*
 * Reads and changes the product catalog, which has three parts: master products, per-store
 * products and the pending new items that stores add. Read methods append where clauses to the
 * shared select constants and map each row through ReadProduct or inline field copies. Single
 * updates go through ExecuteInTransaction, which runs its statements on a fresh connection inside
 * one transaction. MoveNewItems copies pending items into the master and store product tables with
 * parameterized commands in a single transaction and then marks each item as moved. The public
 * write methods catch exceptions raised in their body, log them with a session id taken through
 * SessionValue, and return a status and message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DbActionProduct
    {
        /// <summary>
        /// Helper used for the read queries. Write paths open their own MySqlConnection on
        /// CommonMethods._ConStr instead, so their transactions stay on that one connection.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Holds the last result set, and each read replaces it.
        /// </summary>
        private DataSet _ds;

        /// <summary>
        /// Ends with a space so callers can append a where clause directly. The left joins keep
        /// products whose category or brand row is missing; Category_Name and BrandName then come
        /// back as DBNull, and ToString turns that into empty text. IFNULL maps a null CategoryID
        /// or BrandID to 0, so a filter on 0 finds products without one.
        /// </summary>
        private const string _productSelect = "select tbl_product_master.ProductID, tbl_product_master.Upc_Code, IFNULL(tbl_product_master.CategoryID,0) as CategoryID, "
            + "IFNULL(tbl_product_master.BrandID,0) as BrandID, tbl_product_master.Product_Name, tbl_product_master.Description_Small, tbl_product_master.Description_Detail, "
            + "tbl_product_master.Size, tbl_product_master.Status, tbl_product_master.ImagePath, tbl_product_master.GalleryFolder, tbl_product_master.VerifyFlag, "
            + "tbl_category_master.Category_Name, tbl_brand_masterr.BrandName from tbl_product_master "
            + "left join tbl_category_master on tbl_category_master.CategoryID = tbl_product_master.CategoryID "
            + "left join tbl_brand_masterr on tbl_brand_masterr.BrandID = tbl_product_master.BrandID ";

        /// <summary>
        /// Built the same way for pending store items, adding store name, sale price and quantity.
        /// Callers add their own Status and store filters after the trailing space.
        /// </summary>
        private const string _newItemSelect = "select N.ProductID, N.StoreID, S.StoreName, N.upc_code as Upc_Code, IFNULL(N.categoryid,0) as CategoryID, IFNULL(N.brandid,0) as BrandID, "
            + "N.Product_Name, N.Size, N.Status, N.saleprice, N.Item_Qty, C.Category_Name, B.BrandName from tbl_product_master_newitems N "
            + "left join tbl_storemaster S on S.StoreID = N.StoreID "
            + "left join tbl_category_master C on C.CategoryID = N.categoryid "
            + "left join tbl_brand_masterr B on B.BrandID = N.brandid ";

        #region helpers
        /// <summary>
        /// Escapes text that goes inside single quotes in the built SQL; null becomes empty text
        /// first.
        /// </summary>
        private static string SqlValue(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// Keeps only the numeric entries of a comma separated id list
        /// </summary>
        private static string SqlIdList(string ids)
        {
            // For example " 12, abc,7,,-3" gives "12,7,-3". Each entry is trimmed, non-numbers are
            // dropped, and each number is written back out by long.ToString, so the result holds
            // only digits, minus signs and commas. Input with no valid entry gives empty text, and
            // callers check for that before building an IN list.
            List<string> parts = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                long value;
                if (long.TryParse(part.Trim(), out value))
                    parts.Add(value.ToString());
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// tinyint(1) columns come back as bool; keep the "1"/"0" text the callers compare with
        /// </summary>
        private static string Flag(object value)
        {
            // Null, DBNull and an empty string all map to "0", so callers comparing with "1" never
            // meet a null.
            if (value == null || value == DBNull.Value) return "0";
            if (value is bool) return (bool)value ? "1" : "0";
            // Other types pass through as text; a numeric 1, for example, becomes "1".
            string text = Convert.ToString(value);
            return text == string.Empty ? "0" : text;
        }

        private static string SessionValue(string key)
        {
            // Returns "0" when there is no current request, no session or no value under the key,
            // so logging calls and numeric parsing always receive a value.
            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session[key] != null)
                return Convert.ToString(HttpContext.Current.Session[key]);
            return "0";
        }

        private _AdminProduct ReadProduct(DataRow dr)
        {
            // Needs every column named in _productSelect. A row from a query that lacks one of
            // them throws an ArgumentException at the indexer.
            _AdminProduct ObjRe = new _AdminProduct();
            ObjRe.ProductID = dr["ProductID"].ToString();
            ObjRe.Upc_Code = dr["Upc_Code"].ToString();
            ObjRe.CategoryID = dr["CategoryID"].ToString();
            ObjRe.BrandID = dr["BrandID"].ToString();
            ObjRe.CategoryName = dr["Category_Name"].ToString();
            ObjRe.BrandName = dr["BrandName"].ToString();
            ObjRe.ProductName = dr["Product_Name"].ToString();
            ObjRe.SmallDesc = dr["Description_Small"].ToString();
            ObjRe.DetailDesc = dr["Description_Detail"].ToString();
            ObjRe.Size = dr["Size"].ToString();
            ObjRe.Status = dr["Status"].ToString();
            ObjRe.ImagePath = dr["ImagePath"].ToString();
            ObjRe.GalleryFolder = dr["GalleryFolder"].ToString();
            // VerifyFlag goes through Flag so the field holds "1" or "0" whether the driver
            // returns bool, a number or null.
            ObjRe.VerifiedFlag = Flag(dr["VerifyFlag"]);
            return ObjRe;
        }

        private List<_AdminProduct> ReadProductList(string Query)
        {
            var myList = new List<_AdminProduct>();
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            // A result with no tables or no rows gives an empty list rather than null, so callers
            // can check Count directly.
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    myList.Add(ReadProduct(dr));
                }
            }
            return myList;
        }
        #endregion

        #region Product move
        /// <summary>
        /// GET ACTIVE PRODUCT LIST OF A CATEGORY (0 = PRODUCTS WITHOUT CATEGORY)
        /// </summary>
        public List<_AdminProduct> GetProductList(long id)
        {
            // id is a long and is written into the SQL as digits. Because of the IFNULL, id 0
            // matches products whose CategoryID is null or 0.
            string Query = _productSelect + " where tbl_product_master.Status=1 and IFNULL(tbl_product_master.CategoryID,0)=" + id.ToString()
                + " order by tbl_product_master.Product_Name";
            return ReadProductList(Query);
        }

        /// <summary>
        /// GET ACTIVE PRODUCT LIST OF A CATEGORY AND BRAND, OPTIONALLY FILTERED BY NAME / UPC
        /// </summary>
        public List<_AdminProduct> GetItemListForMovePRoduct(long _catID, long _brandID, int isNewItem, string searchText)
        {
            // Brand 0 likewise matches products with a null or zero BrandID.
            string Query = _productSelect + " where tbl_product_master.Status=1 and IFNULL(tbl_product_master.CategoryID,0)=" + _catID.ToString()
                + " and IFNULL(tbl_product_master.BrandID,0)=" + _brandID.ToString();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                string _search = SqlValue(searchText.Trim());
                // The same escaped, trimmed text is matched as a substring of both the name and
                // the UPC.
                Query += " and (tbl_product_master.Product_Name like '%" + _search + "%' or tbl_product_master.Upc_Code like '%" + _search + "%')";
            }
            Query += " order by tbl_product_master.Product_Name";
            return ReadProductList(Query);
        }

        /// <summary>
        /// MOVE ONE PRODUCT TO ANOTHER CATEGORY / BRAND (MASTER AND STORE PRODUCTS)
        /// </summary>
        public ResponseConform MoveProduct(int _ProductID, int cat, int brand)
        {
            ResponseConform objRetuen = new ResponseConform();
            try
            {
                // Both statements share one command text. The store update joins the master, so it
                // only touches store rows whose master product is active. When the product isn't
                // active, neither table changes, yet Success is still returned because the
                // affected row count is not read.
                string Query = "Update tbl_product_master set BrandID=" + brand.ToString() + ",CategoryID=" + cat.ToString()
                    + " where ProductID=" + _ProductID.ToString() + " and Status=1;"
                    + " Update tbl_product_store_master SM inner join tbl_product_master PM on PM.ProductID = SM.ProductID"
                    + " set SM.BrandID=" + brand.ToString() + ",SM.CategoryID=" + cat.ToString()
                    + " where PM.ProductID=" + _ProductID.ToString() + " and PM.Status=1;";
                // Runs inside one transaction, so the master and store updates commit or roll back
                // together.
                ExecuteInTransaction(new List<string> { Query });
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                // Logs the exception message with the admin id from the session, or "0" when there
                // is none; the caller only sees a generic message.
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "MoveProduct", ex.Message, SessionValue("AdminUserId"), "0", "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// MOVE THE SELECTED PRODUCTS (ids, cat, brand OF THE INPUT MODEL) TO ANOTHER CATEGORY / BRAND
        /// </summary>
        public responseMoveProduct MoveProductNew(responseMoveProduct _objinput)
        {
            responseMoveProduct objRetuen = new responseMoveProduct();
            try
            {
                // ids is cut down to its numeric entries, so "5,x,9" becomes "5,9". cat and brand
                // stay 0 when their text isn't numeric.
                string ids = SqlIdList(_objinput.ids);
                int cat = 0, brand = 0;
                int.TryParse(_objinput.cat, out cat);
                int.TryParse(_objinput.brand, out brand);
                if (ids == string.Empty)
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Select Product !!";
                    return objRetuen;
                }
                // A category is required, but brand may stay 0, which stores the products with
                // BrandID 0.
                if (cat <= 0)
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Selet The Category !!";
                    return objRetuen;
                }
                // The same IN list and Status=1 filter apply to both tables, with the store rows
                // reached through the join on ProductID.
                string Query = "Update tbl_product_master set BrandID=" + brand.ToString() + ",CategoryID=" + cat.ToString()
                    + " where ProductID in (" + ids + ") and Status=1;"
                    + " Update tbl_product_store_master SM inner join tbl_product_master PM on PM.ProductID = SM.ProductID"
                    + " set SM.BrandID=" + brand.ToString() + ",SM.CategoryID=" + cat.ToString()
                    + " where PM.ProductID in (" + ids + ") and PM.Status=1;";
                ExecuteInTransaction(new List<string> { Query });
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "MoveProductNew", ex.Message, SessionValue("AdminUserId"), "0", "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// UPDATE PRODUCT NAME AND SIZE
        /// </summary>
        public ResponseConform UpdateProductName(int _ProductID, string Proname, string size)
        {
            ResponseConform objRetuen = new ResponseConform();
            try
            {
                // Name and size are escaped and stored as given, including empty text; only an
                // active product is updated.
                string Query = "Update tbl_product_master set Product_Name='" + SqlValue(Proname) + "', Size='" + SqlValue(size)
                    + "' where ProductID=" + _ProductID.ToString() + " and Status=1";
                ExecuteInTransaction(new List<string> { Query });
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "UpdateProductName", ex.Message, SessionValue("AdminUserId"), "0", "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// MOVE THE PRODUCTS OF THE GIVEN UPC LIST (COMMA SEPARATED) TO A CATEGORY / BRAND
        /// </summary>
        public ResponseConform UpdateProductsCategoryBrand(string categoryid, string brandid, string upccode)
        {
            ResponseConform objRetuen = new ResponseConform();
            try
            {
                long _catID = 0, _brandID = 0;
                // Non-numeric category or brand text leaves 0, which is written as is.
                long.TryParse(Convert.ToString(categoryid).Trim(), out _catID);
                long.TryParse(Convert.ToString(brandid).Trim(), out _brandID);
                // For example " A1, ,B2,A1" becomes 'A1','B2'. Blank entries are dropped, each
                // value is escaped and quoted, and duplicates are removed after quoting.
                List<string> _upcList = (upccode ?? "").Split(',').Select(x => x.Trim()).Where(x => x != string.Empty)
                    .Select(x => "'" + SqlValue(x) + "'").Distinct().ToList();
                if (_upcList.Count == 0)
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Select Product !!";
                    return objRetuen;
                }
                string _upcIn = string.Join(",", _upcList);
                // This method matches rows by UPC with no Status filter, and the store table is
                // matched on its own Upc_Code column rather than through a join on ProductID.
                string Query = "Update tbl_product_master set CategoryID=" + _catID.ToString() + ", BrandID=" + _brandID.ToString() + " where Upc_Code in (" + _upcIn + ");"
                    + " Update tbl_product_store_master set CategoryID=" + _catID.ToString() + ", BrandID=" + _brandID.ToString() + " where Upc_Code in (" + _upcIn + ");";
                ExecuteInTransaction(new List<string> { Query });
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Products Moved Successfully !!";
            }
            catch (Exception ex)
            {
                // The log entry uses the store user's UserId from the session, not AdminUserId.
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "UpdateProductsCategoryBrand", ex.Message, SessionValue("UserId"), "0", "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }
        #endregion

        #region Product search
        /// <summary>
        /// GET PRODUCT BY UPC
        /// </summary>
        public _AdminProduct GetProductListbyupc(string id)
        {
            _AdminProduct ObjRe = new _AdminProduct();
            // Finds at most one active product whose UPC equals the trimmed input exactly.
            string Query = _productSelect + " where tbl_product_master.Status=1 and tbl_product_master.Upc_Code='" + SqlValue((id ?? "").Trim()) + "' limit 1";
            List<_AdminProduct> _lst = ReadProductList(Query);
            if (_lst.Count > 0)
            {
                ObjRe = _lst[0];
                // Status is overwritten with Success or Failed, so the product's own Status value
                // does not reach the caller.
                ObjRe.Status = "Success";
            }
            else
            {
                ObjRe.Status = "Failed";
            }
            return ObjRe;
        }

        /// <summary>
        /// SEARCH PRODUCTS BY NAME OR UPC
        /// </summary>
        public Response<_AdminProduct> GetProductListByName(string name)
        {
            Response<_AdminProduct> _objResponse = new Response<_AdminProduct>();
            try
            {
                // With a blank name the query keeps only where 1=1, so every product, active or
                // not, is returned.
                string Query = _productSelect + " where 1=1";
                if (!string.IsNullOrWhiteSpace(name))
                {
                    // Double spaces are collapsed in a single pass before escaping, so four spaces
                    // become two, not one.
                    string _search = SqlValue(name.Trim().Replace("  ", " "));
                    Query += " and (tbl_product_master.Product_Name like '%" + _search + "%' or tbl_product_master.Upc_Code like '%" + _search + "%')";
                }
                Query += " order by tbl_product_master.Product_Name";
                _objResponse._objReturn = ReadProductList(Query);
                if (_objResponse._objReturn.Count > 0)
                {
                    _objResponse.status = "Success";
                    _objResponse.errorMessage = "OK";
                }
                else
                {
                    _objResponse.status = "Failed";
                    _objResponse.errorMessage = "Record Not Found !!";
                }
                // totalRow is the number of rows returned; the query has no paging.
                _objResponse.totalRow = _objResponse._objReturn.Count.ToString();
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "GetProductListByName", ex.Message, SessionValue("UserId"), "0", "Panel Side");
                _objResponse._objReturn = new List<_AdminProduct>();
                _objResponse.status = "Error";
                _objResponse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objResponse;
        }
        #endregion

        #region New items added by stores
        /// <summary>
        /// GET PENDING NEW ITEMS OF ALL STORES
        /// </summary>
        public List<_AdminGetNewAddedItems> GetNewAddItemDetailList()
        {
            var myList = new List<_AdminGetNewAddedItems>();
            // Status=1 marks an item still pending. MoveNewItems sets it to 2 after moving, and
            // DeleteProduct removes only rows still at 1.
            string Query = _newItemSelect + " where N.Status=1 order by S.StoreName, N.Product_Name";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _AdminGetNewAddedItems ObjRe = new _AdminGetNewAddedItems();
                    long _storeID = 0;
                    // TryParse is used so a null StoreID gives 0 instead of throwing.
                    long.TryParse(Convert.ToString(dr["StoreID"]), out _storeID);
                    ObjRe.StoreID = _storeID;
                    ObjRe.StoreNAme = dr["StoreName"].ToString();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    // The new-item query has no description or image columns, so these are set to
                    // empty text.
                    ObjRe.SmallDesc = string.Empty;
                    ObjRe.DetailDesc = string.Empty;
                    ObjRe.ImagePath = string.Empty;
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET PENDING NEW ITEMS OF ONE STORE
        /// </summary>
        public List<_StoreGetNewAddedItems> GetNewAddedItem(_StoreGetNewAddedItems model)
        {
            var myList = new List<_StoreGetNewAddedItems>();
            // Only this store's pending items, sorted by product name.
            string Query = _newItemSelect + " where N.Status=1 and N.StoreID=" + model.StoreID.ToString() + " order by N.Product_Name";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _StoreGetNewAddedItems ObjRe = new _StoreGetNewAddedItems();
                    // StoreID is parsed into an int here, while the admin list parses it as a
                    // long.
                    int _storeID = 0;
                    int.TryParse(Convert.ToString(dr["StoreID"]), out _storeID);
                    ObjRe.StoreID = _storeID;
                    ObjRe.ProductID = Convert.ToString(dr["ProductID"]);
                    ObjRe.Upc_Code = Convert.ToString(dr["Upc_Code"]);
                    ObjRe.ProductName = Convert.ToString(dr["Product_Name"]);
                    ObjRe.Size = Convert.ToString(dr["Size"]);
                    ObjRe.CategoryID = Convert.ToString(dr["CategoryID"]);
                    ObjRe.CategoryName = Convert.ToString(dr["Category_Name"]);
                    ObjRe.BrandID = Convert.ToString(dr["BrandID"]);
                    ObjRe.BrandName = Convert.ToString(dr["BrandName"]);
                    ObjRe.SalePrice = Convert.ToString(dr["saleprice"]);
                    ObjRe.Item_Qty = Convert.ToString(dr["Item_Qty"]);
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// ADMIN: MOVE NEW ITEMS INTO THE PRODUCT MASTER (AND THE STORE'S PRODUCTS)
        /// </summary>
        public ResponseConform MoveProducttoProductMaster(string ids, int cat, int brand, string size, string upc)
        {
            ResponseConform objRetuen = new ResponseConform();
            try
            {
                // Store id 0 lets MoveNewItems take pending items from any store, and the upc
                // argument can replace the UPC when exactly one item is moved.
                int _moved = MoveNewItems(ids, cat, brand, size, upc, 0);
                // Zero moved covers both an id list with no valid entry and ids with no pending
                // rows, and both are reported the same way.
                if (_moved > 0)
                {
                    objRetuen.status = "Success";
                    objRetuen.errorMessage = "Record Updated Successfully !!";
                }
                else
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Select Product !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "MoveProducttoProductMaster", ex.Message, SessionValue("AdminUserId"), SessionValue("StoreID"), "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// STORE: MOVE THE STORE'S OWN NEW ITEMS INTO THE PRODUCT MASTER
        /// </summary>
        public _ResponseStoreGetNewAddedItems MoveProducttoProductMasterStore(string ids, int cat, int brand, string size)
        {
            _ResponseStoreGetNewAddedItems objRetuen = new _ResponseStoreGetNewAddedItems();
            long _storeid = 0;
            // The store comes from the session. Without a StoreID, SessionValue gives "0", and
            // MoveNewItems then applies no store filter.
            long.TryParse(SessionValue("StoreID"), out _storeid);
            try
            {
                // The store path passes no UPC override, so each item keeps its own upc_code.
                int _moved = MoveNewItems(ids, cat, brand, size, "", _storeid);
                if (_moved > 0)
                {
                    objRetuen.status = "Success";
                    objRetuen.errorMessage = "Record Updated Successfully !!";
                }
                else
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Select Product !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "MoveProducttoProductMasterStore", ex.Message, SessionValue("UserId"), _storeid.ToString(), "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// DELETE NEW ITEMS (NOT MOVED INTO THE PRODUCT MASTER)
        /// </summary>
        public ResponseConform DeleteProduct(string ids, int cat, int brand, string size, string upc)
        {
            ResponseConform objRetuen = new ResponseConform();
            try
            {
                string _ids = SqlIdList(ids);
                if (_ids == string.Empty)
                {
                    objRetuen.status = "Failed";
                    objRetuen.errorMessage = "Please Select Product !!";
                    return objRetuen;
                }
                // Only pending (Status=1) rows are deleted; items already moved have Status=2 and
                // stay.
                ExecuteInTransaction(new List<string> { "Delete from tbl_product_master_newitems where ProductID in (" + _ids + ") and Status=1" });
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Record Deleted Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DbActionProduct", "DeleteProduct", ex.Message, SessionValue("AdminUserId"), "0", "Panel Side");
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
            }
            return objRetuen;
        }

        /// <summary>
        /// Moves pending new items into tbl_product_master (reusing a master product with the same UPC)
        /// and into the store's products; the new item is then marked as moved (Status=2).
        /// _storeid 0 = any store. Returns the number of items moved.
        /// </summary>
        private int MoveNewItems(string ids, int cat, int brand, string size, string upc, long _storeid)
        {
            // An id list with no numeric entry returns 0 before any query runs.
            string _ids = SqlIdList(ids);
            if (_ids == string.Empty)
                return 0;
            // Pending rows are read first, outside the transaction, through the shared helper; the
            // store filter is added only for a positive store id.
            string Query = "select * from tbl_product_master_newitems where ProductID in (" + _ids + ") and Status=1";
            if (_storeid > 0)
                Query += " and StoreID=" + _storeid.ToString();
            DataTable _dtNew = objDAL.DataTable_return(Query);
            if (_dtNew == null || _dtNew.Rows.Count == 0)
                return 0;

            // A size of "0" counts as no size, so each item then keeps its own Size.
            string _size = (size ?? "").Trim();
            if (_size == "0")
                _size = string.Empty;
            string _upc = (upc ?? "").Trim();
            // The creator is the store user when a store id is given, otherwise the admin.
            string _createBy = SessionValue(_storeid > 0 ? "UserId" : "AdminUserId");

            int _moved = 0;
            // Every insert and update for all items shares this connection and transaction, so a
            // failure on any item also rolls back the items already processed.
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                con.Open();
                MySqlTransaction tr = con.BeginTransaction();
                try
                {
                    foreach (DataRow dr in _dtNew.Rows)
                    {
                        // The upc override applies only when exactly one pending row was found.
                        // With ids "4,9" and upc "123", for example, "123" is ignored and each
                        // item uses its own upc_code.
                        string _itemUpc = (_upc != string.Empty && _dtNew.Rows.Count == 1) ? _upc : Convert.ToString(dr["upc_code"]).Trim();
                        // The size given by the caller wins over the item's own Size, unless a
                        // matching master product supplies one below.
                        object _itemSize = _size != string.Empty ? _size : dr["Size"];
                        string _itemStore = Convert.ToString(dr["StoreID"]);
                        decimal _salePrice = 0;
                        decimal.TryParse(Convert.ToString(dr["saleprice"]), out _salePrice);
                        int _qty = 0;
                        int.TryParse(Convert.ToString(dr["Item_Qty"]), out _qty);

                        // Start from the caller's category and brand; a matching master product
                        // may replace them.
                        int _itemCat = cat, _itemBrand = brand;
                        long _productID = 0;
                        // When several master rows share the UPC, the one with the lowest
                        // ProductID is used, whatever its Status.
                        MySqlCommand cmd = new MySqlCommand("select ProductID, IFNULL(CategoryID,0) as CategoryID, IFNULL(BrandID,0) as BrandID, Size from tbl_product_master where Upc_Code=@upc order by ProductID limit 1", con, tr);
                        cmd.Parameters.AddWithValue("@upc", _itemUpc);
                        using (MySqlDataReader rd = cmd.ExecuteReader())
                        {
                            // a product already in the master keeps its own category / brand / size
                            if (rd.Read())
                            {
                                _productID = Convert.ToInt64(rd["ProductID"]);
                                // The master's category and brand are taken only when it has a
                                // category. For example, a master with category 7 and brand 3,
                                // given input category 5 and brand 2, gives 7 and 3 for the store
                                // row; a master with category 0 gives 5 and 2.
                                if (Convert.ToInt32(rd["CategoryID"]) > 0)
                                {
                                    _itemCat = Convert.ToInt32(rd["CategoryID"]);
                                    _itemBrand = Convert.ToInt32(rd["BrandID"]);
                                }
                                // A non-empty master size wins over both the caller's size and the
                                // item's own size.
                                if (Convert.ToString(rd["Size"]) != string.Empty)
                                    _itemSize = rd["Size"];
                            }
                        }
                        // With no master match, a new master product is inserted from the item's
                        // store and name, the caller's category and brand, and the resolved UPC
                        // and size.
                        if (_productID == 0)
                        {
                            cmd = new MySqlCommand("insert into tbl_product_master (StoreID, CategoryID, BrandID, Upc_Code, Product_Name, Size, Status, Create_date, Create_ip, Create_by) "
                                + "values (@storeid, @cat, @brand, @upc, @name, @size, 1, @date, @ip, @by)", con, tr);
                            cmd.Parameters.AddWithValue("@storeid", _itemStore);
                            cmd.Parameters.AddWithValue("@cat", cat);
                            cmd.Parameters.AddWithValue("@brand", brand);
                            cmd.Parameters.AddWithValue("@upc", _itemUpc);
                            cmd.Parameters.AddWithValue("@name", Convert.ToString(dr["Product_Name"]));
                            cmd.Parameters.AddWithValue("@size", _itemSize);
                            cmd.Parameters.AddWithValue("@date", DateTime.Now);
                            cmd.Parameters.AddWithValue("@ip", CommonMethods.GetLocalIPAddress());
                            cmd.Parameters.AddWithValue("@by", _createBy);
                            cmd.ExecuteNonQuery();
                            // The new auto-increment key links the store row written below.
                            _productID = cmd.LastInsertedId;
                        }

                        // A store row is found by store and UPC, not by ProductID, so one already
                        // created for the same UPC is reused.
                        cmd = new MySqlCommand("select ProductStoreID from tbl_product_store_master where StoreID=@storeid and Upc_Code=@upc limit 1", con, tr);
                        cmd.Parameters.AddWithValue("@storeid", _itemStore);
                        cmd.Parameters.AddWithValue("@upc", _itemUpc);
                        object _storeProduct = cmd.ExecuteScalar();
                        if (_storeProduct != null && _storeProduct != DBNull.Value)
                        {
                            // An existing store row keeps its sale price and quantity; only its
                            // product link, category, brand and size change.
                            cmd = new MySqlCommand("update tbl_product_store_master set ProductID=@productid, CategoryID=@cat, BrandID=@brand, Size=@size where ProductStoreID=@id", con, tr);
                            cmd.Parameters.AddWithValue("@id", Convert.ToInt64(_storeProduct));
                        }
                        else
                        {
                            // A new store row takes the pending item's sale price and quantity,
                            // which are parsed to 0 when missing.
                            cmd = new MySqlCommand("insert into tbl_product_store_master (StoreID, CategoryID, BrandID, ProductID, Upc_Code, SalePrice, Item_Qty, Size, Status) "
                                + "values (@storeid, @cat, @brand, @productid, @upc, @price, @qty, @size, 1)", con, tr);
                            cmd.Parameters.AddWithValue("@storeid", _itemStore);
                            cmd.Parameters.AddWithValue("@upc", _itemUpc);
                            cmd.Parameters.AddWithValue("@price", _salePrice);
                            cmd.Parameters.AddWithValue("@qty", _qty);
                        }
                        // Both command texts use these four parameters, so they are added after
                        // either command has been chosen.
                        cmd.Parameters.AddWithValue("@productid", _productID);
                        cmd.Parameters.AddWithValue("@cat", _itemCat);
                        cmd.Parameters.AddWithValue("@brand", _itemBrand);
                        cmd.Parameters.AddWithValue("@size", _itemSize);
                        cmd.ExecuteNonQuery();

                        // Status 2 takes the item out of both pending lists, which filter on
                        // Status=1.
                        cmd = new MySqlCommand("update tbl_product_master_newitems set Status=2 where ProductID=@id", con, tr);
                        cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["ProductID"]));
                        cmd.ExecuteNonQuery();
                        _moved++;
                    }
                    tr.Commit();
                }
                catch
                {
                    // Rolls back, then rethrows so the public caller logs the error and returns an
                    // Error status.
                    tr.Rollback();
                    throw;
                }
            }
            return _moved;
        }

        /// <summary>
        /// Runs the statements in list order on a new connection inside one transaction. The first
        /// failure rolls back every earlier statement and rethrows to the caller.
        /// </summary>
        private void ExecuteInTransaction(List<string> _queries)
        {
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                con.Open();
                MySqlTransaction tr = con.BeginTransaction();
                try
                {
                    foreach (string _query in _queries)
                    {
                        MySqlCommand cmd = new MySqlCommand(_query, con, tr);
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                catch
                {
                    tr.Rollback();
                    throw;
                }
            }
        }
        #endregion
    }
}
