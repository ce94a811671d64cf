/*
 * Searches products by optional category, brand, name, UPC and size filters, and returns the
 * matches as RequestSearchProduct rows. GetProductList builds two SQL fragments: exact id filters,
 * and text conditions joined by "and". It appends both after "where 1=1" and runs the query
 * through the class's MySqlHelper. Each row, in product-name order, is copied into a result
 * object. No exceptions are caught, so database and date-conversion errors reach the caller.
 */
using Allarel.Models.AdminModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Allarel.Models;
using MySql.Data.MySqlClient;


namespace Allarel.BL.AdminPanel
{
    public class BL_Searching_Product
    {
        /// <summary>
        /// Overwritten on every call, so it holds only the latest result set.
        /// </summary>
        private DataSet _ds;
        private List<MySqlParameter> _objListParam;
        private Allarel.Models.MySqlHelper objDAL = new Allarel.Models.MySqlHelper();
        public ResponseSearchProduct GetProductList(RequestSearchProduct _objin)
        {
            RequestSearchProduct _objRequest = new RequestSearchProduct();
            ResponseSearchProduct _objResponse = new ResponseSearchProduct();
            List<RequestSearchProduct> _ObjectList = new List<RequestSearchProduct>();

            string str1 = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            // Category and brand filters are skipped when the value is empty, null or "0", so "0"
            // means any.
            if (_objin.CategoryID != string.Empty && _objin.CategoryID != null && _objin.CategoryID != "0")
            {
                str1 += " and tbl_product_master.CategoryID = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objin.CategoryID) + "'";
            }
            if (_objin.BrandID != string.Empty && _objin.BrandID != null && _objin.BrandID!="0")
            {
                str1 += " and tbl_product_master.BrandID = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objin.BrandID) + "'";
            }
            if (_objin.ItemName != string.Empty && _objin.ItemName != null)
            {
                // Listed punctuation is removed, including quotes, % and *. Double spaces collapse
                // in one pass, so four spaces become two. The cleaned text is written back into
                // _objin.ItemName, which changes the caller's request object. Underscore is kept
                // and still matches any single character in LIKE.
                string finalstr = _objin.ItemName;
               
                    finalstr = finalstr.Replace("  ", " ");
                    finalstr = finalstr.Replace(";", "");
                    finalstr = finalstr.Replace("'", "");
                    finalstr = finalstr.Replace("(", "");
                    finalstr = finalstr.Replace(")", "");
                    finalstr = finalstr.Replace("\"", "");
                    finalstr = finalstr.Replace("/", "");
                    finalstr = finalstr.Replace("\\", "");
                    finalstr = finalstr.Replace(",", "");
                    finalstr = finalstr.Replace(".", "");
                    finalstr = finalstr.Replace("[", "");
                    finalstr = finalstr.Replace("]", "");
                    finalstr = finalstr.Replace("&", "");
                    finalstr = finalstr.Replace("*", "");
                    finalstr = finalstr.Replace("@", "");
                    finalstr = finalstr.Replace("#", "");
                    finalstr = finalstr.Replace("!", "");
                    finalstr = finalstr.Replace("$", "");
                    finalstr = finalstr.Replace("%", "");
                    finalstr = finalstr.Replace("^", "");
                    _objin.ItemName  = finalstr;
                
                // The name matches anywhere in Product_Name. "and" is appended only when a UPC or
                // size condition follows. Because && binds tighter than ||, the test reads as "UPC
                // present, or size non-empty".
                str2 += "  tbl_product_master.Product_Name like '%" + _objin.ItemName + "%' " ;
                if ( !string.IsNullOrEmpty(_objin.UpcCode) || _objin.Size != string.Empty && _objin.Size != null)
                {
                    str2 += "and";
                }
            }
            if ( !string.IsNullOrEmpty(_objin.UpcCode))
            {
                string st = _objin.UpcCode;

                st = st.Replace("  ", " ");
                st = st.Replace(";", "");
                st = st.Replace("'", "");
                st = st.Replace("(", "");
                st = st.Replace(")", "");
                st = st.Replace("\"", "");
                st = st.Replace("/", "");
                st = st.Replace("\\", "");
                st = st.Replace(",", "");
                st = st.Replace(".", "");
                st = st.Replace("[", "");
                st = st.Replace("]", "");
                st = st.Replace("&", "");
                st = st.Replace("*", "");
                st = st.Replace("@", "");
                st = st.Replace("#", "");
                st = st.Replace("!", "");
                st = st.Replace("$", "");
                st = st.Replace("%", "");
                st = st.Replace("^", "");
                _objin.UpcCode = st;
                // A UPC matches as a substring of either Upc_Code or LUpc_Code. The parentheses
                // keep the "or" from mixing with the surrounding "and" conditions.
                str2 += " (tbl_product_master.Upc_Code like '%" + _objin.UpcCode + "%' or tbl_product_master.LUpc_Code like '%" + _objin.UpcCode + "%') ";
                if (_objin.Size != string.Empty && _objin.Size != null)
                {
                    str2 += "and";
                }
            }
            if (_objin.Size != string.Empty && _objin.Size != null)
            {
                // LIKE is used here with no added wildcards, so plain text must match the whole
                // stored size.
                str2 += " tbl_product_master.Size like '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objin.Size) + "'";
            }
            string sqlstr = string.Empty;
            sqlstr = "";
            // The inner join drops products whose CategoryID has no category row. A missing brand
            // only leaves brandname NULL, which becomes an empty BrandName. For example, name milk
            // with size 1L gives "where 1=1 and Product_Name like '%milk%' and Size like '1L'".
            sqlstr = "select  tbl_category_master.Category_Name , tbl_brand_masterr.brandname, tbl_product_master.* from tbl_product_master " +
            " inner join tbl_category_master " +
             " on tbl_category_master.CategoryID = tbl_product_master.CategoryID " +
            " left join tbl_brand_masterr " +
            " on tbl_brand_masterr.BrandID =  tbl_product_master.BrandID " +
            " where 1=1 " + str1 + (str2 == string.Empty ? "" : " and " + str2) + " ";
            sqlstr += " order by tbl_product_master.Product_Name";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(sqlstr);
            // Tables[0] must exist. When it has no rows the list stays empty and the response
            // still reports Success.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objRequest = new RequestSearchProduct();
                    _objRequest.ProductID = _dr["ProductID"].ToString();
                    _objRequest.UpcCode = _dr["Upc_Code"].ToString();
                    _objRequest.BrandID = _dr["BrandID"].ToString();
                    _objRequest.CategoryID = _dr["CategoryID"].ToString();
                    _objRequest.ItemName = _dr["Product_Name"].ToString();
                    _objRequest.Image = _dr["ImagePath"].ToString();
                    _objRequest.CategoryName = _dr["Category_Name"].ToString();
                    _objRequest.BrandName = _dr["BrandName"].ToString();
                    _objRequest.Size = _dr["Size"].ToString();
                    // Create_date is shown as MM/dd/yyyy when present and left empty otherwise.
                    _objRequest.Date = string.IsNullOrEmpty(Convert.ToString(_dr["Create_date"])) ?
                        "" : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(Convert.ToString(_dr["Create_date"])));
                    _ObjectList.Add(_objRequest);
                }
            }
            _objResponse.status = "Success";
            _objResponse.errorMessage = "OK";
            _objResponse._objReturn = _ObjectList;
            return _objResponse;
        }
    }

}
