/*
 * Supplies dropdown data and product listings for an admin screen that reassigns products to other
 * categories, brands and sizes, and carries out those reassignments. Lookups fill a
 * DropDownResponse whose list is never null, and the listing methods build a filtered product
 * query from optional AssignProductSize fields. The two update methods match products by a
 * comma-separated UPC list and rewrite tbl_product_master; when category or brand changes they
 * also rewrite tbl_product_store_master. They then call the matching listing method with the same
 * input to return a refreshed list. Only the store-based variant runs both updates in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models.AdminModel
{
    public class StoreWiseMOveItesdetails
    {
        /// <summary>
        /// Every read overwrites this field, so it holds only the most recent result.
        /// </summary>
        DataSet _ds = new DataSet();
        MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Lists all sizes ordered by SizeName. On success errorMessage stays null, unlike
        /// GetStoreList, which sets "ok", so status rather than the message is what tells the
        /// outcomes apart.
        /// </summary>
        public DropDownResponse<ReturnSize> GetSizeList()
        {
            DropDownResponse<ReturnSize> objret = new DropDownResponse<ReturnSize>();
            ReturnSize _objrootsize = new ReturnSize();
            List<ReturnSize> _objreturnsize = new List<ReturnSize>();
            string sqlquery = "SELECT * from tbl_size_master order by SizeName";
            _ds = _objMysqlhelper.DataSet_return(sqlquery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objrootsize = new ReturnSize();
                    _objrootsize.sizeid = Convert.ToString(dt["ID"]);
                    _objrootsize.sizename = Convert.ToString(dt["SizeName"]);
                    _objreturnsize.Add(_objrootsize);
                }
                objret.status = "Success";
                objret._objDrpDownItems = _objreturnsize;
            }
            else
            {
                objret.status = "Failed";
                objret.errorMessage = "Records Not Found.";
                objret._objDrpDownItems = new List<ReturnSize>();
            }
            return objret;
        }
        /// <summary>
        /// Lists only stores with status = 1, ordered by name, mapping StoreID and StoreName onto
        /// the id/name pair.
        /// </summary>
        public DropDownResponse<ReturnStoreList> GetStoreList()
        {
            DropDownResponse<ReturnStoreList> objret = new DropDownResponse<ReturnStoreList>();
            ReturnStoreList _objrootsize = new ReturnStoreList();
            List<ReturnStoreList> _objreturnsize = new List<ReturnStoreList>();

            string sqlquery = "SELECT * from tbl_storemaster where status = 1 order by StoreName";
            _ds = _objMysqlhelper.DataSet_return(sqlquery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objrootsize = new ReturnStoreList();
                    _objrootsize.storeid = Convert.ToString(dt["StoreID"]);
                    _objrootsize.storename = Convert.ToString(dt["StoreName"]);
                    _objreturnsize.Add(_objrootsize);
                }
                objret.status = "Success";
                objret.errorMessage = "ok";
                objret._objDrpDownItems = _objreturnsize;
            }
            else
            {
                objret.status = "Failed";
                objret.errorMessage = "Records Not Found.";
                objret._objDrpDownItems = new List<ReturnStoreList>();
            }
            return objret;
        }

        /// <summary>
        /// Lists every category ordered by category_name, with no status filter.
        /// </summary>
        public DropDownResponse<ReturnCategoryList> GetCategoryList()
        {
            DropDownResponse<ReturnCategoryList> objret = new DropDownResponse<ReturnCategoryList>();
            ReturnCategoryList _objrootsize = new ReturnCategoryList();
            List<ReturnCategoryList> _objreturnsize = new List<ReturnCategoryList>();

            string sqlquery = "select * from tbl_Category_master order by category_name";
            _ds = _objMysqlhelper.DataSet_return(sqlquery);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objrootsize = new ReturnCategoryList();
                    _objrootsize.categoryid = Convert.ToString(dt["CategoryID"]);
                    _objrootsize.categoryname = Convert.ToString(dt["Category_Name"]);
                    _objreturnsize.Add(_objrootsize);
                }
                objret.status = "Success";
                objret._objDrpDownItems = _objreturnsize;
            }
            else
            {
                objret.status = "Failed";
                objret.errorMessage = "Records Not Found.";
                objret._objDrpDownItems = new List<ReturnCategoryList>();
            }
            return objret;
        }

        public DropDownResponse<ReturnBrandList> GetBrandList(AssignProductSize _objinput)
        {
            DropDownResponse<ReturnBrandList> objret = new DropDownResponse<ReturnBrandList>();
            ReturnBrandList _objrootsize = new ReturnBrandList();
            List<ReturnBrandList> _objreturnsize = new List<ReturnBrandList>();

            string sqlquery = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@storeId", _objinput.StoreId);
            parameters.Add("@categoryID", _objinput.categoryID);

            // StoreId is compared as a string, so only the exact text "0" selects the
            // category-only branch; a null or empty StoreId takes the store branch.
            if (_objinput.StoreId != "0")
                sqlquery = "select brandid,BrandName from tbl_brand_masterr where brandid in (select distinct(brandid) from tbl_product_store_master where  storeid = @storeId and  CategoryID = @categoryID) and brandname is not null and brandname != '' order by  BrandName";
            else
                sqlquery = "select  * from tbl_brand_masterr where categoryid = @categoryID and brandname is not null and brandname != '' order by brandname";

            _ds = DataSetParameterized(sqlquery, parameters);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objrootsize = new ReturnBrandList();
                    _objrootsize.brandid = Convert.ToString(dt["BrandID"]);
                    _objrootsize.brandname = Convert.ToString(dt["BrandName"]);
                    _objreturnsize.Add(_objrootsize);
                }
                objret.status = "Success";
                objret._objDrpDownItems = _objreturnsize;
            }
            else
            {
                objret.status = "Failed";
                objret.errorMessage = "Records Not Found.";
                objret._objDrpDownItems = new List<ReturnBrandList>();
            }
            return objret;
        }

        /// <summary>
        /// Returns a category's brands without the store filter or the empty-name exclusion of
        /// GetBrandList. Brands with a blank or null name therefore still appear, as empty strings.
        /// On success errorMessage is "ok".
        /// </summary>
        public DropDownResponse<ReturnBrandList> GetBrandListforUplodImage(AssignProductSize _objinput)
        {
            DropDownResponse<ReturnBrandList> objret = new DropDownResponse<ReturnBrandList>();
            ReturnBrandList _objrootsize = new ReturnBrandList();
            List<ReturnBrandList> _objreturnsize = new List<ReturnBrandList>();

            string sqlquery = string.Empty;

            sqlquery = "select  * from tbl_brand_masterr where categoryid = @categoryID  order by brandname";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@categoryID", _objinput.categoryID);

            _ds = DataSetParameterized(sqlquery, parameters);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objrootsize = new ReturnBrandList();
                    _objrootsize.brandid = Convert.ToString(dt["BrandID"]);
                    _objrootsize.brandname = Convert.ToString(dt["BrandName"]);
                    _objreturnsize.Add(_objrootsize);
                }
                objret.status = "Success";
                objret.errorMessage = "ok";
                objret._objDrpDownItems = _objreturnsize;
            }
            else
            {
                objret.status = "Failed";
                objret.errorMessage = "Records Not Found.";
                objret._objDrpDownItems = new List<ReturnBrandList>();
            }
            return objret;
        }
        /// <summary>
        /// Searches the master product table with optional filters and returns the rows sorted by
        /// product name. The store-specific fields are filled with fixed values whatever the row
        /// holds: description empty, stockQty "0" and salePrice "$0.00".
        /// </summary>
        public List<AssignProductSize> GetProductDetailsNameWise(AssignProductSize _objin)
        {
            AssignProductSize _objout = new AssignProductSize();
            List<AssignProductSize> _objretlist = new List<AssignProductSize>();
            string sqlquery = "";
            string sqlquery1 = string.Empty;
            string sqlquery2 = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Any non-empty category value filters, including "0", which then matches only
            // products whose CategoryID is 0. The store-based search treats "0" as no filter
            // instead.
            if (_objin.categoryID != string.Empty && _objin.categoryID != null)
            {
                sqlquery1 = sqlquery1 + " and pm.CategoryID = @categoryID ";
                parameters.Add("@categoryID", _objin.categoryID);
            }
            if (_objin.brandid != string.Empty && _objin.brandid != null && _objin.brandid != "0")
            {
                sqlquery1 = sqlquery1 + " and pm.BrandID = @brandid ";
                parameters.Add("@brandid", _objin.brandid);
            }
            // This condition is ANDed with the brand filter, so with a nonzero brandid as well, no
            // row can satisfy both and the result is empty.
            if (_objin.IsnonBrandItem == "1")
            {
                sqlquery1 += " and (pm.BrandID = 0 or pm.BrandID is null) ";
            }
            // Replace works once over non-overlapping pairs, so three spaces become two rather
            // than one. The listed punctuation is removed, including %, so the user cannot add
            // that wildcard, though _ is kept. For example, "Dr. Pepper (2L)" becomes "Dr Pepper
            // 2L".
            if (_objin.ProductName != string.Empty && _objin.ProductName != null)
            {
                string proName = _objin.ProductName;
                proName = proName.Replace("  ", " ");
                proName = proName.Replace(";", "");
                proName = proName.Replace("'", "");
                proName = proName.Replace("(", "");
                proName = proName.Replace(")", "");
                proName = proName.Replace("\"", "");
                proName = proName.Replace("/", "");
                proName = proName.Replace("\\", "");
                proName = proName.Replace(",", "");
                proName = proName.Replace(".", "");
                proName = proName.Replace("[", "");
                proName = proName.Replace("]", "");
                proName = proName.Replace("&", "");
                proName = proName.Replace("*", "");
                proName = proName.Replace("@", "");
                proName = proName.Replace("#", "");
                proName = proName.Replace("!", "");
                proName = proName.Replace("$", "");
                proName = proName.Replace("%", "");
                proName = proName.Replace("^", "");
                // The cleaned name is written back into the caller's object, so later uses of
                // _objin, such as the reload in UpdateAssignSizeDetails, see the cleaned text.
                _objin.ProductName = proName;
                // One parameter matches a substring of either the product name or the UPC code.
                sqlquery2 = sqlquery2 + " and (pm.Product_Name like @productName or pm.upc_code like @productName)";
                parameters.Add("@productName", "%" + _objin.ProductName + "%");
            }
            // "where 1=1" lets every optional filter be appended with a leading "and" without
            // tracking which one comes first. The left joins keep products that have no matching
            // category or brand row; their names come back as empty strings because
            // DBNull.ToString() returns "".
            sqlquery = "select cm.category_name,bm.brandname, pm.* from tbl_product_master as pm left join tbl_category_master as cm on pm.CategoryID=cm.CategoryID left join tbl_brand_masterr as bm on pm.BrandID=bm.BrandID where 1=1 " + sqlquery1 +" "+ sqlquery2;
            _ds = new DataSet();
            _ds = DataSetParameterized(sqlquery, parameters);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objout = new AssignProductSize();
                    _objout.ProductID = dt["ProductID"].ToString();
                    _objout.UpcCode = dt["Upc_Code"].ToString();
                    _objout.ProductName = dt["Product_Name"].ToString();
                    _objout.CategoryName = dt["Category_Name"].ToString();
                    _objout.BrandName = dt["BrandName"].ToString();
                    _objout.Size = dt["Size"].ToString();
                    _objout.description = string.Empty;
                    _objout.stockQty = "0";
                    _objout.salePrice = "$0.00";
                    _objretlist.Add(_objout);
                }
            }
            // Sorting happens in memory with the default string comparer, since this query has no
            // ORDER BY.
            _objretlist = _objretlist.OrderBy(x => x.ProductName).ToList();
            return _objretlist;
        }
        /// <summary>
        /// Same search as GetProductDetailsNameWise, but over one store's product rows joined to
        /// the master table, so StoreId is always bound. Category and brand filters test the store
        /// row's columns, while the name and UPC term tests the master row. Stock and price come
        /// from the store row.
        /// </summary>
        public List<AssignProductSize> GetProductDetailsNameWiseStoreBased(AssignProductSize _objin)
        {
            AssignProductSize _objout = new AssignProductSize();
            List<AssignProductSize> _objretlist = new List<AssignProductSize>();
            string sqlquery = "";
            string sqlquery1 = string.Empty;
            string sqlquery2 = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@storeId", _objin.StoreId);


            // Here a category of "0" means no category filter.
            if (_objin.categoryID != string.Empty && _objin.categoryID != null && _objin.categoryID != "0")
            {
                sqlquery1 = sqlquery1 + " and tblstoreprod.CategoryID = @categoryID ";
                parameters.Add("@categoryID", _objin.categoryID);
            }
            if (_objin.brandid != string.Empty && _objin.brandid != null && _objin.brandid != "0")
            {
                sqlquery1 = sqlquery1 + " and tblstoreprod.BrandID = @brandid ";
                parameters.Add("@brandid", _objin.brandid);
            }

            if (_objin.IsnonBrandItem == "1")
            {
                sqlquery1 += " and (tblstoreprod.BrandID = 0 or tblstoreprod.BrandID is null) ";

            }

            if (_objin.ProductName != string.Empty && _objin.ProductName != null)
            {
                string proName = _objin.ProductName;
                proName = proName.Replace("  ", " ");
                proName = proName.Replace(";", "");
                proName = proName.Replace("'", "");
                proName = proName.Replace("(", "");
                proName = proName.Replace(")", "");
                proName = proName.Replace("\"", "");
                proName = proName.Replace("/", "");
                proName = proName.Replace("\\", "");
                proName = proName.Replace(",", "");
                proName = proName.Replace(".", "");
                proName = proName.Replace("[", "");
                proName = proName.Replace("]", "");
                proName = proName.Replace("&", "");
                proName = proName.Replace("*", "");
                proName = proName.Replace("@", "");
                proName = proName.Replace("#", "");
                proName = proName.Replace("!", "");
                proName = proName.Replace("$", "");
                proName = proName.Replace("%", "");
                proName = proName.Replace("^", "");
                _objin.ProductName = proName;
                sqlquery2 = sqlquery2 + " and (tblprod.Product_Name like @productName or tblprod.upc_code like @productName)";
                parameters.Add("@productName", "%" + _objin.ProductName + "%");
            }

            // Category uses an inner join, so a store product whose CategoryID has no row in
            // tbl_category_master is left out. Brand uses a left join and may be empty. Size is
            // read through the itemsize alias, which comes from the master row.
            sqlquery = "select tblstoreprod.*,tblcat.Category_Name,tblbrand.BrandName,tblprod.Product_Name,tblprod.Description_Detail, tblstoreprod.Upc_Code,tblstoreprod.Item_Qty,tblstoreprod.SalePrice,tblprod.Size as itemsize from tbl_product_store_master as tblstoreprod  inner join tbl_product_master as tblprod on tblstoreprod.ProductID = tblprod.ProductID     inner join tbl_category_master as tblcat on tblstoreprod.CategoryID = tblcat.CategoryID   left join tbl_brand_masterr as tblbrand on tblstoreprod.BrandID = tblbrand.BrandID   where tblstoreprod.StoreID = @storeId " + sqlquery1 + " " + sqlquery2 + " order by tblprod.Product_Name ";
            _ds = new DataSet();
            _ds = DataSetParameterized(sqlquery, parameters);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dt in _ds.Tables[0].Rows)
                {
                    _objout = new AssignProductSize();
                    _objout.ProductID = dt["ProductID"].ToString();
                    _objout.UpcCode = dt["Upc_Code"].ToString();
                    _objout.ProductName = dt["Product_Name"].ToString();
                    _objout.CategoryName = Convert.ToString(dt["Category_Name"]);
                    _objout.BrandName = Convert.ToString(dt["BrandName"]);
                    _objout.Size = Convert.ToString(dt["itemsize"]);
                    _objout.description = string.Empty;
                    _objout.stockQty = Convert.ToString(dt["Item_Qty"]);
                    // An empty SalePrice, including DBNull, yields "$0.00". Otherwise {0:C}
                    // formats with the current culture, so 12.5 becomes "$12.50" under en-US. A
                    // non-numeric value throws from Convert.ToDecimal and aborts the whole call.
                    if (Convert.ToString(dt["SalePrice"]) != string.Empty)
                    {
                        _objout.salePrice = string.Format("{0:C}", Convert.ToDecimal(dt["SalePrice"]));
                    }
                    else
                    {
                        _objout.salePrice = "$0.00";
                    }

                    _objretlist.Add(_objout);
                }
            }
            // The SQL already orders by product name. This re-sort uses the .NET string comparer,
            // which can order some names differently from MySQL's collation.
            _objretlist = _objretlist.OrderBy(x => x.ProductName).ToList();
            return _objretlist;
        }
        /// <summary>
        /// Changes category, brand and size of the master products matched by UPC, and category and
        /// brand of those UPCs in the store product table, then returns
        /// GetProductDetailsNameWise(_objin). The two updates run as separate statements on
        /// separate connections with no transaction, so if the second fails the first stays applied
        /// while the result says Failed. Any exception, including one from a null UpcCode, is
        /// caught and reported with a generic message.
        /// </summary>
        public ReturnResponseAssignProductSize UpdateAssignSizeDetails(AssignProductSize _objin)
        {
            AssignProductSize _objout = new AssignProductSize();
            List<AssignProductSize> _objretlist = new List<AssignProductSize>();
            ReturnResponseAssignProductSize _objroot = new ReturnResponseAssignProductSize();
            string sqlquery = string.Empty;
            string sqlquery1 = string.Empty;
            try
            {
                // Each UPC gets its own numbered placeholder. "111,222" builds "@upc0,@upc1," with
                // @upc0="111" and @upc1="222", and the Remove after the loop drops the trailing
                // comma. An empty UpcCode still yields one placeholder bound to "". Spaces around
                // values are kept, so "111, 222" binds " 222".
                string[] strUpcid = _objin.UpcCode.Split(',');
                string strUpcCode = string.Empty;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                int upcIndex = 0;
                foreach (string upc in strUpcid)
                {
                    strUpcCode += "@upc" + upcIndex + ",";
                    parameters.Add("@upc" + upcIndex, upc);
                    upcIndex++;
                }
                strUpcCode = strUpcCode.Remove(strUpcCode.Length - 1);
                string fquery = "";
                // Two SET clauses are built side by side: sqlquery for tbl_product_master takes
                // category, brand and size, and sqlquery1 for tbl_product_store_master takes only
                // category and brand.
                sqlquery = sqlquery1 = " set ";
                // A category of "0" keeps the current category. A brand of "0", by contrast, is
                // applied, which puts products into the group that the IsnonBrandItem filter
                // selects.
                if (_objin.mergeCategoryID != string.Empty && _objin.mergeCategoryID != null && _objin.mergeCategoryID != "0")
                {
                    sqlquery = sqlquery + " CategoryID = @mergeCategoryID,";
                    sqlquery1 = sqlquery1 + " CategoryID = @mergeCategoryID,";
                    parameters.Add("@mergeCategoryID", _objin.mergeCategoryID);
                }

                if (_objin.mereBrandid != string.Empty && _objin.mereBrandid != null)
                {
                    sqlquery = sqlquery + " BrandID = @mereBrandid,";
                    // No trailing comma here, because brand is the last item of the store clause;
                    // Trim(',') below covers the category-only case.
                    sqlquery1 = sqlquery1 + " BrandID = @mereBrandid";
                    parameters.Add("@mereBrandid", _objin.mereBrandid);

                }
                if (_objin.mergesize != string.Empty && _objin.mergesize != null)
                {
                    sqlquery = sqlquery + " Size = @mergesize,";
                    parameters.Add("@mergesize", _objin.mergesize);
                }
                // Trim(',') drops the comma left by whichever field was appended last. If none of
                // the three fields was given, the clause stays " set " and the UPDATE has no
                // assignments. MySQL rejects that statement, so the call ends in the catch with
                // Failed.
                sqlquery = sqlquery.Trim(',');
                sqlquery1 = sqlquery1.Trim(',');
                fquery = "update tbl_product_master " + sqlquery + " where Upc_Code in (" + strUpcCode + ")";

                ExecuteParameterized(fquery, parameters);

                // The store table is updated only when category or brand was added. A size-only
                // change leaves sqlquery1 as " set ", which trims to "set", so the update is
                // skipped.
                if (sqlquery1.Trim() != "set")
                {
                    fquery = "Update tbl_product_store_master " + sqlquery1 + " where  Upc_Code in (" + strUpcCode + ")";
                    ExecuteParameterized(fquery, parameters);
                }

                // The reload reuses the caller's filters, so products whose category or brand just
                // changed may no longer match them and drop out of the returned list.
                _objretlist = GetProductDetailsNameWise(_objin);
                _objroot.status = "Success";
                _objroot.errorMessage = "Records Moved Successfully.";
                _objroot._objReturnList = _objretlist;
            }
            catch (Exception ex)
            {
                // The exception detail is discarded; the caller sees only the generic message and
                // an empty list.
                _objroot.status = "Failed";
                _objroot.errorMessage = "Opps Something Went Wrong, Please Try Again.";
                _objroot._objReturnList = new List<AssignProductSize>();
            }
            return _objroot;
        }
        /// <summary>
        /// Overwrites the name and description of every master row with this UPC. An unmatched UPC
        /// still returns Success because the row count is ignored. There is no catch, so exceptions
        /// propagate.
        /// </summary>
        public ReturnResponseAssignProductSize UpdateProductName(AssignProductSize _objin)
        {
            AssignProductSize _objout = new AssignProductSize();
            ReturnResponseAssignProductSize _objroot = new ReturnResponseAssignProductSize();
            string sqlquery = "";
            sqlquery = "update tbl_product_master set Product_Name=@ProductName, Description_Detail=@description where Upc_Code =@UpcCode";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@ProductName", _objin.ProductName);
            parameters.Add("@description", _objin.description);
            parameters.Add("@UpcCode", _objin.UpcCode);

            ExecuteParameterized(sqlquery, parameters);

            _objroot.status = "Success";
            _objroot.errorMessage = "Record Updated successfully !!";
            return _objroot;
        }

        /// <summary>
        /// Sets imagepath to an empty string on the master rows for the UPC; store product rows are
        /// left as they are.
        /// </summary>
        public ReturnResponseAssignProductSize DeleteStoreProductImage(AssignProductSize _objin)
        {
            AssignProductSize _objout = new AssignProductSize();
            ReturnResponseAssignProductSize _objroot = new ReturnResponseAssignProductSize();
            string sqlquery = "";
            sqlquery = "update tbl_product_master set imagepath='' where Upc_Code =@UpcCode";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@UpcCode", _objin.UpcCode);

            ExecuteParameterized(sqlquery, parameters);
            _objroot.status = "Success";
            _objroot.errorMessage = "Image Updated successfully !!";
            return _objroot;
        }

        /// <summary>
        /// Store-page counterpart of UpdateAssignSizeDetails, with the same placeholder and SET
        /// building. Both UPDATE statements run on one opened connection after BeginTransaction,
        /// and Commit comes only after both succeed. The reload uses
        /// GetProductDetailsNameWiseStoreBased. On any exception, the transaction is rolled back if
        /// it was started, and the connection is closed before Failed is returned.
        /// </summary>
        public ReturnResponseAssignProductSize UpdateAssignSizeDetailsStoreBased(AssignProductSize _objin)
        {
            string connectionString = CommonMethods._ConStr;
            AssignProductSize _objout = new AssignProductSize();
            List<AssignProductSize> _objretlist = new List<AssignProductSize>();
            MySql.Data.MySqlClient.MySqlConnection con;
            MySql.Data.MySqlClient.MySqlDataAdapter da;
            MySql.Data.MySqlClient.MySqlCommand cmd;
            DataSet ds;
            MySql.Data.MySqlClient.MySqlTransaction tr = null;
            ReturnResponseAssignProductSize _objroot = new ReturnResponseAssignProductSize();
            con = new MySql.Data.MySqlClient.MySqlConnection(connectionString);
            try
            {
                string sqlquery = string.Empty;
                string sqlquery1 = string.Empty;

                string[] strUpcid = _objin.UpcCode.Split(',');
                string strUpcCode = string.Empty;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                int upcIndex = 0;
                foreach (string upc in strUpcid)
                {
                    strUpcCode += "@upc" + upcIndex + ",";
                    parameters.Add("@upc" + upcIndex, upc);
                    upcIndex++;
                }
                strUpcCode = strUpcCode.Remove(strUpcCode.Length - 1);
                string query = "";
                string sqlqueryprd = " set ";
                // " set" has no trailing space, and every clause added to it ends with a comma. An
                // unchanged clause therefore trims to "set" for the check below.
                string sqlqueryprd1 = " set";
                if (_objin.mergeCategoryID != string.Empty && _objin.mergeCategoryID != null && _objin.mergeCategoryID != "0")
                {
                    sqlqueryprd = sqlqueryprd + " CategoryID = @mergeCategoryID,";
                    sqlqueryprd1 = sqlqueryprd1 + " CategoryID = @mergeCategoryID,";
                    parameters.Add("@mergeCategoryID", _objin.mergeCategoryID);
                }

                if (_objin.mereBrandid != string.Empty && _objin.mereBrandid != null)
                {
                    sqlqueryprd = sqlqueryprd + " BrandID = @mereBrandid,";
                    sqlqueryprd1 = sqlqueryprd1 + " BrandID = @mereBrandid,";
                    parameters.Add("@mereBrandid", _objin.mereBrandid);

                }
                if (_objin.mergesize != string.Empty && _objin.mergesize != null)
                {
                    sqlqueryprd = sqlqueryprd + " Size = @mergesize,";
                    parameters.Add("@mergesize", _objin.mergesize);
                }

                sqlqueryprd = sqlqueryprd.Trim(',');
                sqlqueryprd1 = sqlqueryprd1.Trim(',');
                query = "update tbl_product_master " + sqlqueryprd + " where Upc_Code in (" + strUpcCode + ")";
                // The connection opens only after all SQL text is built. A null UpcCode therefore
                // fails before Open, tr stays null, and the catch skips Rollback.
                con.Open();
                tr = con.BeginTransaction();
                cmd = new MySql.Data.MySqlClient.MySqlCommand(query, con);
                // The full parameter set is bound to each command, including @mergesize, which the
                // store statement does not use.
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                cmd.ExecuteNonQuery();

                if (sqlqueryprd1.Trim() != "set")
                {
                    query = "Update tbl_product_store_master " + sqlqueryprd1 + " where  Upc_Code in (" + strUpcCode + ")";

                    cmd = new MySql.Data.MySqlClient.MySqlCommand(query, con);
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    }
                    cmd.ExecuteNonQuery();
                }

                tr.Commit();

                // The connection is closed before the reload, because the listing method opens its
                // own connection.
                con.Close();
                _objretlist = GetProductDetailsNameWiseStoreBased(_objin);
                _objroot.status = "Success";
                _objroot.errorMessage = "Records Moved Successfully.";
                _objroot._objReturnList = _objretlist;
            }
            catch (Exception ex)
            {
                // tr is still null when the failure happened before BeginTransaction, such as a
                // null UpcCode or a failed Open.
                if (tr != null)
                {
                    tr.Rollback();
                }
                con.Close();
                _objroot.status = "Failed";
                _objroot.errorMessage = "Opps Something Went Wrong, Please Try Again.";
                _objroot._objReturnList = new List<AssignProductSize>();
            }
            return _objroot;
        }

        /// <summary>
        /// Same fill helper as in Adminfaq: a fresh connection per call that the adapter opens and
        /// closes, with values bound through AddWithValue.
        /// </summary>
        private DataSet DataSetParameterized(string query, Dictionary<string, object> parameters)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
            }
            return ds;
        }

        /// <summary>
        /// Non-query helper on its own connection. Each call runs as its own statement, which is
        /// why the two calls in UpdateAssignSizeDetails are not applied together as one unit.
        /// </summary>
        private void ExecuteParameterized(string query, Dictionary<string, object> parameters)
        {
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
