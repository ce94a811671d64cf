/*
 * Serves admin screens that manage categories, brands and sizes, working directly against the
 * MySQL product tables. MergeBrandSizeAdmin builds SQL text or parameterized commands and runs
 * them through MySqlHelper, then maps the rows into response objects that carry status and
 * errorMessage strings. The brand and size merges open their own connection and wrap their updates
 * in one transaction; the other writes send several statements in a single ExecuteNonQuery_IUD
 * call. Sizes are stored on product rows as name text, not as an ID, so renaming or merging a size
 * rewrites product rows in both tbl_product_master and tbl_product_store_master. DbSizeMaster does
 * its size work through stored procedures.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    public class MergeBrandSizeAdmin
    {
        /// <summary>
        /// This shared helper serves the read methods; the update and delete methods each create a
        /// local MySqlHelper instead.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Holds the result of the most recent query on this instance; each read method replaces it
        /// before reading Tables[0], so no rows carry over from one call to the next.
        /// </summary>
        DataSet _ds = new DataSet();

        /// <summary>
        /// Turns a value into a quoted SQL literal: null becomes an empty string,
        /// MySqlHelper.EscapeString escapes the text, and single quotes are added around it, so
        /// "abc" becomes 'abc'. IDs sent through here are therefore compared as quoted text.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "") + "'";
        }

        /// <summary>
        /// Lists active categories (status = 1) sorted by name. If there are none, status is
        /// "Failed" but errorMessage is still "OK", and the list is empty rather than null, so
        /// callers can loop over it without a check.
        /// </summary>
        public ReturnCatMergeBrand GetCategorValueDropDown()
        {
                ReturnCatMergeBrand objReturn = new ReturnCatMergeBrand();
                ReturnCatMergeBrandList TempObj = new ReturnCatMergeBrandList();
                List<ReturnCatMergeBrandList> ObjList = new List<ReturnCatMergeBrandList>();
                string tempquery = "Select * from tbl_Category_master where status = 1 order by Category_Name";
                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // A new object is made for each row so every list entry is distinct; the
                        // instance created before the loop is never added.
                        TempObj = new ReturnCatMergeBrandList();
                        TempObj.categoryid = Convert.ToString(dr["CategoryID"]);
                        TempObj.categoryname = Convert.ToString(dr["Category_Name"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnCatMergeBrandList>();
                }
                return objReturn;

            
        }
        /// <summary>
        /// The input's brandid field carries the category id here: it is compared with the
        /// categoryid column to list the active brands of that category, sorted by brand name.
        /// </summary>
        public ReturnBrandMergeBrand GetBrandValueDropDown(ReturnCatMergeBrandListBrand _objInput)
        {
                ReturnBrandMergeBrand objReturn = new ReturnBrandMergeBrand();
                ReturnCatMergeBrandListBrand TempObj = new ReturnCatMergeBrandListBrand();
                List<ReturnCatMergeBrandListBrand> ObjList = new List<ReturnCatMergeBrandListBrand>();
                string tempquery = "Select * from tbl_brand_masterr where status = 1 and categoryid = " + ToSqlText(_objInput.brandid) + " order by brandname";
                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new ReturnCatMergeBrandListBrand();
                        TempObj.brandid = Convert.ToString(dr["BrandID"]);
                        TempObj.brandname = Convert.ToString(dr["BrandName"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnCatMergeBrandListBrand>();
                }
                return objReturn;

            
        }
        /// <summary>
        /// Moves every product in one category from MergeBrandID to firstBrandId in both product
        /// tables, and can also delete the merged brand's master row. All of this runs in one
        /// transaction, so the catch block rolls back any update already made. For example,
        /// categoryid 5, MergeBrandID 12 and firstBrandId 3 turn brandid 12 into 3 only for
        /// category 5 rows; the optional delete removes brand 12 by id alone, whatever the
        /// category.
        /// </summary>
        public ReturnCatMergeBrand MergeAdminBrandDetails(RequestBrandMerge _objInput)
        {
            ReturnCatMergeBrand objReturn = new ReturnCatMergeBrand();
            string connstring = CommonMethods._ConStr;
           MySql.Data.MySqlClient.MySqlConnection conn;
           MySql.Data.MySqlClient.MySqlCommand com;
        MySql.Data.MySqlClient.MySqlTransaction objTrans = null;
			 conn = new MySql.Data.MySqlClient.MySqlConnection(connstring);
			 // The connection is opened before the try, so a failure to open propagates to the
			 // caller instead of producing a "Failed" response.
			 conn.Open();
         try{
             objTrans = conn.BeginTransaction();
             string strQry1 = "Update tbl_product_master set brandid=@firstBrandId" + 
			     " where categoryid = @categoryid and brandid = @mergeBrandId";
			     com = new MySql.Data.MySqlClient.MySqlCommand(strQry1,conn);
			    // These values are bound with AddWithValue rather than spliced into the SQL text;
			    // the same three parameters are bound again for the second table's command.
			    com.Parameters.AddWithValue("@firstBrandId", _objInput.firstBrandId);
			    com.Parameters.AddWithValue("@categoryid", _objInput.categoryid);
			    com.Parameters.AddWithValue("@mergeBrandId", _objInput.MergeBrandID);
			    com.ExecuteNonQuery();

                string strQry2 = "Update tbl_product_store_master set brandid=@firstBrandId" + 
			     " where categoryid = @categoryid and brandid = @mergeBrandId";
			     com = new MySql.Data.MySqlClient.MySqlCommand(strQry2,conn);
			    com.Parameters.AddWithValue("@firstBrandId", _objInput.firstBrandId);
			    com.Parameters.AddWithValue("@categoryid", _objInput.categoryid);
			    com.Parameters.AddWithValue("@mergeBrandId", _objInput.MergeBrandID);
			    com.ExecuteNonQuery();

            // Only the exact string "1" deletes the brand row; any other value, including null,
            // keeps it.
            if (_objInput.isDeleteMergeBrand == "1")
            {
                string strQry3 = "delete from tbl_brand_masterr where brandid =@mergeBrandId";
                com = new MySql.Data.MySqlClient.MySqlCommand(strQry3, conn);
                com.Parameters.AddWithValue("@mergeBrandId", _objInput.MergeBrandID);
                com.ExecuteNonQuery();
            }
             // Status is set to "Success" only after Commit returns, so a failing commit falls
             // into the catch and is reported as "Failed".
             objTrans.Commit();
            conn.Close();
            objReturn.status = "Success";
            objReturn.errorMessage = "Brand Merged Successfully.";

         }
         catch (Exception)
         {
             // objTrans is still null when BeginTransaction itself threw, and in that case there
             // is nothing to roll back.
             if (objTrans != null)
             {
                 objTrans.Rollback();
             }
             conn.Close();
             objReturn.status = "Failed";
             objReturn.errorMessage = "Something Went Wrong, Please Try Again.";
             return objReturn;
         }
         return objReturn;
        }



        /// <summary>
        /// Lists all sizes with no status filter, sorted by SizeName. GetMergedSizeListAtLoadTime
        /// and GetSizeAdminMeregePrimar run the same query with the same mapping, so all three
        /// return the same list.
        /// </summary>
        public ReturnAdminMergeSize GetSizeAdminMerege()
        {
            
                ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();
                ReturnAdminMergeSizeList TempObj = new ReturnAdminMergeSizeList();
                List<ReturnAdminMergeSizeList> ObjList = new List<ReturnAdminMergeSizeList>();
                string tempquery = "SELECT * from tbl_size_master order by SizeName";
                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new ReturnAdminMergeSizeList();
                        // ID becomes sizeid and SizeName becomes size; callers use these values as
                        // the id and name inputs of MergeAdminSizeDetails and UpdateSizeName.
                        TempObj.sizeid = Convert.ToString(dr["ID"]);
                        TempObj.size = Convert.ToString(dr["SizeName"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnAdminMergeSizeList>();
                }
                return objReturn;
            
        }
        /// <summary>
        /// Returns every size sorted by name, mapped in the same way as GetSizeAdminMerege.
        /// </summary>
        public ReturnAdminMergeSize GetMergedSizeListAtLoadTime()
        {
                ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();
                ReturnAdminMergeSizeList TempObj = new ReturnAdminMergeSizeList();
                List<ReturnAdminMergeSizeList> ObjList = new List<ReturnAdminMergeSizeList>();
                string tempquery = "select * from tbl_size_master order by SizeName";
                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new ReturnAdminMergeSizeList();
                        TempObj.sizeid = Convert.ToString(dr["ID"]);
                        TempObj.size = Convert.ToString(dr["SizeName"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnAdminMergeSizeList>();
                }
                return objReturn;

            
        }
        /// <summary>
        /// Returns every size sorted by name, mapped in the same way as GetSizeAdminMerege.
        /// </summary>
        public ReturnAdminMergeSize GetSizeAdminMeregePrimar()
        { 
                ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();
                ReturnAdminMergeSizeList TempObj = new ReturnAdminMergeSizeList();
                List<ReturnAdminMergeSizeList> ObjList = new List<ReturnAdminMergeSizeList>();
                string tempquery = "select * from tbl_size_master order by SizeName";
                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new ReturnAdminMergeSizeList();
                        TempObj.sizeid = Convert.ToString(dr["ID"]);
                        TempObj.size = Convert.ToString(dr["SizeName"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnAdminMergeSizeList>();
                }
                return objReturn;

            
        }

        /// <summary>
        /// Finds products whose size is an empty string or NULL, optionally narrowed by category
        /// and brand. The filters are first built as " and ..." fragments and then appended after
        /// the fixed WHERE clause. Because the brand table is left-joined, a product with no
        /// matching brand row still appears, with BrandName converted from DBNull to an empty
        /// string.
        /// </summary>
        public RequestGetNonSizeDetails GetNonSizeDetails(GetNonSizeDetails _objinput)
        { 
                RequestGetNonSizeDetails objReturn = new RequestGetNonSizeDetails();
                GetNonSizeDetails TempObj = new GetNonSizeDetails();
                List<GetNonSizeDetails> ObjList = new List<GetNonSizeDetails>();
                string tempquery = "";

                // A BrandID of "0" means no brand filter, but a CategoryID of "0" is still applied
                // here. Example: CategoryID "4" with BrandID "0" gives " and pm.categoryid='4'".
                if (_objinput.CategoryID != null && _objinput.CategoryID != "")
                {
                    tempquery = " and pm.categoryid=" + ToSqlText(_objinput.CategoryID);
                }
                if (_objinput.BrandID != null && _objinput.BrandID != "" && _objinput.BrandID != "0")
                {
                    tempquery = tempquery + " and pm.brandid=" + ToSqlText(_objinput.BrandID);
                }

                // tempquery is reused: the filter fragments built above become the tail of the
                // full statement.
                tempquery = "select cm.Category_Name,bm.BrandName,pm.* from tbl_product_master pm inner join "+
				           "tbl_category_master cm on pm.CategoryID=cm.CategoryID "+
				           "left join tbl_brand_masterr bm on pm.BrandID=bm.BrandID " +
                            "where (pm.size ='' or pm.size is null) "+
				           tempquery;

                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new GetNonSizeDetails();
                        TempObj.BrandName = Convert.ToString(dr["BrandName"]);
                        TempObj.CategoryName = Convert.ToString(dr["Category_Name"]);
                        TempObj.ItemName = Convert.ToString(dr["Product_Name"]);
                        TempObj.Size = Convert.ToString(dr["Size"]);
                        TempObj.UpcCode = Convert.ToString(dr["Upc_Code"]);

                        ObjList.Add(TempObj);
                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn._objReturn = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn._objReturn = new List<GetNonSizeDetails>();
                }
                return objReturn;
        }

        /// <summary>
        /// Searches products that have no size, by category, brand and part of the item name. Each
        /// fragment ends in " and" so it can sit before the final size condition; with no filters
        /// the clause is just "where  (pm.size ='' or pm.size is null);". The brand join is an
        /// inner join, so products without a matching brand row are left out here, unlike
        /// GetNonSizeDetails.
        /// </summary>
        public RequestGetNonSizeDetails GetNonSizeSearch(GetNonSizeDetails _objinput)
        {
                
                RequestGetNonSizeDetails objReturn = new RequestGetNonSizeDetails();
                GetNonSizeDetails TempObj = new GetNonSizeDetails();
                List<GetNonSizeDetails> ObjList = new List<GetNonSizeDetails>();
                string tempquery = "";
                string tempquery1 = "";
                if (_objinput.CategoryID != null && _objinput.CategoryID != "" && _objinput.CategoryID != "0")
                {
                    // Example: CategoryID "4" and BrandID "7" give "where  pm.categoryid='4' and
                    // pm.brandid='7' and (pm.size ='' or pm.size is null);". A "0" or empty value
                    // skips that filter.
                    tempquery1 = tempquery1 + " pm.categoryid=" + ToSqlText(_objinput.CategoryID) + " and";
                }
                if (_objinput.BrandID != null && _objinput.BrandID != "" && _objinput.BrandID != "0")
                {
                    tempquery1 = tempquery1 + " pm.brandid=" + ToSqlText(_objinput.BrandID) + " and";
                }
                if (_objinput.ItemName != null && _objinput.ItemName != "")
                {
                    // Removes the listed punctuation from the name before it goes into the LIKE
                    // pattern. The double-space replace makes a single pass, so three spaces
                    // become two. Example: "Tee (XL)." becomes "Tee XL".
                    string itemname = _objinput.ItemName;
                    itemname = itemname.Replace("  ", " ");
                    itemname = itemname.Replace(";",  "");
                    itemname = itemname.Replace("'",  "");
                    itemname = itemname.Replace("(",  "");
                    itemname = itemname.Replace(")",  "");
                    itemname = itemname.Replace("\"", "");
                    itemname = itemname.Replace("/",  "");
                    itemname = itemname.Replace("\\", "");
                    itemname = itemname.Replace(",",  "");
                    itemname = itemname.Replace(".",  "");
                    itemname = itemname.Replace("[",  "");
                    itemname = itemname.Replace("]",  "");
                    itemname = itemname.Replace("&",  "");
                    itemname = itemname.Replace("*",  "");
                    itemname = itemname.Replace("@",  "");
                    itemname = itemname.Replace("#",  "");
                    itemname = itemname.Replace("!",  "");
                    itemname = itemname.Replace("$",  "");
                    itemname = itemname.Replace("%",  "");
                    itemname = itemname.Replace("^",  "");
                    // The cleaned name is written back into the caller's input object, so after
                    // the call the caller sees the modified ItemName.
                    _objinput.ItemName = itemname;

                    // The name is wrapped in % on both sides, so it matches anywhere inside
                    // product_name.
                    tempquery1 = tempquery1 + " (pm.product_name like '%" + _objinput.ItemName + "%') and";
                }


                tempquery = "select cm.Category_Name,bm.BrandName,pm.* from tbl_product_master pm inner join " +
                            "tbl_category_master cm on pm.CategoryID=cm.CategoryID "+
                            "inner join tbl_brand_masterr bm on pm.BrandID=bm.BrandID "+
                            "where " + tempquery1 +
                            " (pm.size ='' or pm.size is null);" ;

                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new GetNonSizeDetails();
                        TempObj.BrandName = Convert.ToString(dr["BrandName"]);
                        TempObj.CategoryName = Convert.ToString(dr["Category_Name"]);
                        TempObj.ItemName = Convert.ToString(dr["Product_Name"]);
                        TempObj.Size = Convert.ToString(dr["Size"]);
                        TempObj.UpcCode = Convert.ToString(dr["Upc_Code"]);

                        ObjList.Add(TempObj);
                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn._objReturn = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn._objReturn = new List<GetNonSizeDetails>();
                }
                return objReturn;
        }
        /// <summary>
        /// Sets one size on the products listed in UpcCode, a comma-separated string, in both
        /// product tables. Each code is quoted on its own and joined into an IN list, and both
        /// UPDATE statements go out in one ExecuteNonQuery_IUD call. Status is set to "Success"
        /// once that call returns; there is no catch here, so a null UpcCode throws from Split to
        /// the caller.
        /// </summary>
        public RequestGetNonSizeDetails UpdateNonSizeProducts(GetNonSizeDetails _objinput)
        {
                MySqlHelper _objMysqlHelper = new MySqlHelper();
                RequestGetNonSizeDetails objReturn = new RequestGetNonSizeDetails();

                // Codes are not trimmed: "111, 222" yields '111' and ' 222', and an empty entry
                // such as in "111,,222" yields ''.
                string[] upc = _objinput.UpcCode.Split(',');
                string ucpcodes = string.Empty;
                foreach (string code in upc)
                {
                    ucpcodes = ucpcodes + ToSqlText(code) + ",";
                }
                // Trim(',') removes the comma left after the last code, so "111,222" ends as
                // '111','222'.
                ucpcodes = ucpcodes.Trim(',');

                string tempquery = "update tbl_product_master set size=" + ToSqlText(_objinput.Size) + " where upc_code in(" + ucpcodes + ");";
                string part2 = " update tbl_product_store_master set size=" + ToSqlText(_objinput.Size) + " where upc_code in(" + ucpcodes + ");";
                tempquery = tempquery + part2;

                _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);
                objReturn.status = "Success";
                objReturn.errorMessage = "OK";

                return objReturn;

            
        }
        
        /// <summary>
        /// Because products store size as a name, this merge matches by name: every product row
        /// whose size equals secondarysizename gets primarysizename, in both tables and across all
        /// categories. One command carries both UPDATE statements, and the optional delete of the
        /// size master row uses secondaryID. It all runs in one transaction and is rolled back on
        /// any exception.
        /// </summary>
        public ReturnAdminMergeSize MergeAdminSizeDetails(ReqMergeSizeAdmin _objInput)
        {
           ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();
            string connstring = CommonMethods._ConStr;
           MySql.Data.MySqlClient.MySqlConnection conn;
           MySql.Data.MySqlClient.MySqlCommand com;
        MySql.Data.MySqlClient.MySqlTransaction objTrans = null;
			 conn = new MySql.Data.MySqlClient.MySqlConnection(connstring);
			 // Opened outside the try, so an exception here reaches the caller instead of a
			 // "Failed" response.
			 conn.Open();
            
         try{
             objTrans = conn.BeginTransaction();
             string strQry1 = "Update tbl_product_master set size=@primarySize" +
			     " where size = @secondarySize;";
			     strQry1=strQry1 + "Update tbl_product_store_master  set size=@primarySize" +
			     " where size = @secondarySize;";
			    com = new MySql.Data.MySqlClient.MySqlCommand(strQry1,conn);
			    com.Parameters.AddWithValue("@primarySize", _objInput.primarysizename);
			    com.Parameters.AddWithValue("@secondarySize", _objInput.secondarysizename);
			    com.ExecuteNonQuery();

                // Only the exact string "1" deletes the secondary size row from tbl_size_master;
                // products were already moved to the primary name above.
                if(_objInput.isDeleteSize == "1")
                {
                    string strQry2 = "delete from tbl_size_master where id = @secondaryId";
                    com = new MySql.Data.MySqlClient.MySqlCommand(strQry2,conn);
                    com.Parameters.AddWithValue("@secondaryId", _objInput.secondaryID);
                    com.ExecuteNonQuery();
                }
             objTrans.Commit();
            conn.Close();
            objReturn.status = "Success";
            objReturn.errorMessage = "Brand Merged Successfully.";
         }
         catch(Exception)
         {
             // A null objTrans means BeginTransaction failed, so no rollback is attempted.
             if (objTrans != null)
             {
                 objTrans.Rollback();
             }
             conn.Close();
             objReturn.status = "Failed";
             objReturn.errorMessage = "Something Went Wrong, Please Try Again.";
             return objReturn;
         }
         return objReturn;
        }

        /// <summary>
        /// Lists the products whose size equals the given size name. The category and brand tables
        /// are left-joined, so a product missing either one still appears with an empty name.
        /// Matching rows go into _objlist; when there are none, the empty list is assigned to
        /// objReturnList and _objlist is not assigned.
        /// </summary>
        public ReturnAdminMergeSize GetSelectedSize(ReturnAdminMergeSizeList _objinput)
        { 
                ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();
                RequestSelectedSizeDetails TempObj = new RequestSelectedSizeDetails();
                List<RequestSelectedSizeDetails> ObjList = new List<RequestSelectedSizeDetails>();
                string tempquery = "select pm.*,cm.Category_Name,bm.BrandName from tbl_product_master pm "+
						"left join tbl_category_master cm on pm.CategoryID=cm.CategoryID " +
						"left join tbl_brand_masterr bm on pm.BrandID=bm.BrandID " +
						"where size=" + ToSqlText(_objinput.size);

                _ds = _objMysqlhelper.DataSet_return(tempquery);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        TempObj = new RequestSelectedSizeDetails();
                        TempObj.brandName = Convert.ToString(dr["BrandName"]);
                        TempObj.cateogoryName = Convert.ToString(dr["Category_Name"]);
                        TempObj.itemName = Convert.ToString(dr["Product_Name"]);
                        TempObj.size = Convert.ToString(dr["Size"]);
                        TempObj.upcCode = Convert.ToString(dr["Upc_Code"]);
                        ObjList.Add(TempObj);

                    }
                    objReturn.status = "Success";
                    objReturn.errorMessage = "OK";
                    objReturn._objlist = ObjList;
                }
                else
                {
                    objReturn.status = "Failed";
                    objReturn.errorMessage = "OK";
                    objReturn.objReturnList = new List<ReturnAdminMergeSizeList>();
                }
                return objReturn;

            
        }
        /// <summary>
        /// Sets the given size on the products whose UPC codes appear in the comma-separated
        /// upcCode, in both product tables. It builds the IN list the same way as
        /// UpdateNonSizeProducts and reports "Success" once the combined statement returns.
        /// </summary>
        public ReturnAdminMergeSize UpdateSelectedSize(RequestSelectedSizeDetails _objinput)
        {
                MySqlHelper _objMysqlHelper = new MySqlHelper();
                ReturnAdminMergeSize objReturn = new ReturnAdminMergeSize();

                string[] upc = _objinput.upcCode.Split(',');
                string ucpcodes = string.Empty;
                foreach (string code in upc)
                {
                    ucpcodes = ucpcodes + ToSqlText(code) + ",";
                }
                ucpcodes = ucpcodes.Trim(',');

                string tempquery = "update tbl_product_master set size=" + ToSqlText(_objinput.size) + " where upc_code in(" + ucpcodes + ");";
                tempquery = tempquery + "update tbl_product_store_master set size=" + ToSqlText(_objinput.size) + " where upc_code in(" + ucpcodes + ");";
                _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);
                objReturn.status = "Success";
                objReturn.errorMessage = "OK";

                return objReturn;

            
        }

        /// <summary>
        /// Renames a brand by brandid. Products refer to brands by id, so no product rows need to
        /// change.
        /// </summary>
        public RequestUpdateBrand UpdateBrandNme(ReturnCatMergeBrandListBrand _objin)
        {
            MySqlHelper _objMysqlHelper = new MySqlHelper();
            RequestUpdateBrand objReturn = new RequestUpdateBrand();

            string tempquery = "update tbl_brand_masterr set BrandName=" + ToSqlText(_objin.brandname) +
            " where brandid=" + ToSqlText(_objin.brandid) + ";";
            _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);
            objReturn.status = "Success";
            objReturn.errorMessage = "OK";

            return objReturn;

        }
        /// <summary>
        /// Renames a size in the master table and carries the rename into both product tables.
        /// Those tables store the size as text, so the old name must be known to find their rows.
        /// </summary>
        public RequestUpdateSize UpdateSizeName(ReturnAdminMergeSizeList _objin)
        {
            MySqlHelper _objMysqlHelper = new MySqlHelper();
            RequestUpdateSize objReturn = new RequestUpdateSize();

            string oldSizeName = "";
            _ds = new DataSet();
            // The old name is read before any update, because once the master row is renamed the
            // old name can no longer be looked up. If the query returns several rows, the loop
            // keeps the name from the last one.
            string fetchOldquery = "Select * from tbl_size_master where ID=" + ToSqlText(_objin.sizeid) + ";"; 
            _ds = _objMysqlHelper.DataSet_return(fetchOldquery);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            oldSizeName = dr["SizeName"].ToString();
                        }
                    }


            // Three statements go out in one call. Example: ID '9' with old name "Lg" and new size
            // "Large" renames master row 9, then changes every product and store row whose Size is
            // 'Lg' to 'Large'.
            string tempquery = "update tbl_size_master set tbl_size_master.SizeName=" + ToSqlText(_objin.size) +
            " where tbl_size_master.ID=" + ToSqlText(_objin.sizeid) + ";";
            tempquery = tempquery + " update tbl_product_master set Size=" + ToSqlText(_objin.size) +
            " where Size=" + ToSqlText(oldSizeName) + ";";
            tempquery = tempquery + " update tbl_product_store_master set Size=" + ToSqlText(_objin.size) +
            " where Size=" + ToSqlText(oldSizeName) + ";";
            _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);
            objReturn.status = "Success";
            objReturn.errorMessage = "OK";

            return objReturn;

        }
        /// <summary>
        /// Removes brands that no product uses. It left-joins the brand master to the distinct
        /// brand ids in each product table and keeps only brands with no match in either. For
        /// example, a brand used only in tbl_product_store_master is kept, and a brand used in
        /// neither table is deleted.
        /// </summary>
        public RequestUpdateSize DeleteExtraBrand()
        {
            MySqlHelper _objMysqlHelper = new MySqlHelper();
            RequestUpdateSize objReturn = new RequestUpdateSize();

            // MySQL rejects a DELETE whose subquery reads the table being deleted from, so the ids
            // are first copied into a separate DelBrand table with CREATE TABLE ... SELECT.
            string tempquery = "create table DelBrand "+
                "SELECT tbl_brand_masterr.brandid FROM tbl_brand_masterr  "+
                " LEFT JOIN " +
                " (select distinct brandid from tbl_product_master) tbl_product_master "+
                "ON tbl_brand_masterr.brandid = tbl_product_master.brandid " +
                " LEFT JOIN "+
                " (select distinct brandid from tbl_product_store_master) tbl_product_store_master "+
                "ON tbl_brand_masterr.brandid = tbl_product_store_master.brandid "+
                "where  tbl_product_store_master.brandid is   null "+
                "and tbl_product_master.brandid is null;";

            _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);

            // This must run after DelBrand is created and before it is dropped. The three
            // statements are separate calls, so each step takes effect on its own.
            tempquery = " delete from tbl_brand_masterr where brandid in (select brandid from DelBrand);";
            _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);

            tempquery = " drop table DelBrand";
            _objMysqlHelper.ExecuteNonQuery_IUD(tempquery);
            objReturn.status = "Success";
            objReturn.errorMessage = "OK";

            return objReturn;

        }
        
    }
    /// <summary>
    /// Works with the size master through stored procedures instead of inline SQL.
    /// </summary>
    public class DbSizeMaster
    {
        /// <summary>
        /// Returns the sizes produced by SP_GetExtraSize, reading each row's id and sizename
        /// columns. On an exception the error is logged and the rows collected so far are returned,
        /// so a caller cannot tell a failure from an empty result.
        /// </summary>
        public List<SizeMaster> GetExtraSize()
        {
            List<SizeMaster> _objList = new List<SizeMaster>();
            try
            {
                MySqlHelper _objMySqlHelper = new MySqlHelper();
                DataTable _dt = new DataTable();
                _dt = _objMySqlHelper.DataTable_return("call SP_GetExtraSize()");
                if (_dt.Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dt.Rows)
                    {
                        SizeMaster _obj = new SizeMaster();
                        _obj.Id = Convert.ToString(_dr["id"]);
                        _obj.Size = Convert.ToString(_dr["sizename"]);
                        _objList.Add(_obj);
                    }
                }
            }
            catch (Exception _e)
            {
                // Logs under the class and method names with fixed "0", "0", "Admin" arguments;
                // the exception is not rethrown.
                CommonMethods.ErrorLogEntry("DbSizeMaster", "GetExtraSize", _e.Message, "0", "0", "Admin");
            }
            return _objList;
        }

        /// <summary>
        /// Calls SP_DeleteSize once per entry, passing its Id as the int parameter "id". An empty
        /// list returns "Failed" with "No Extra Size Found". A null list or a non-numeric Id throws
        /// inside the try and returns "Error", but any deletes already done stay done, since each
        /// call runs on its own.
        /// </summary>
        public ResponseConform DeleteExtraSize(List<SizeMaster> sizeList)
        {
            ResponseConform _obj = new ResponseConform();
            MySqlHelper _objMySqlHelper = new MySqlHelper();
            try
            {
                if (sizeList.Count > 0)
                {
                    List<MySql.Data.MySqlClient.MySqlParameter> param = new List<MySql.Data.MySqlClient.MySqlParameter>();
                    foreach (SizeMaster _obj1 in sizeList)
                    {
                        // A new parameter list is built for each call, so every procedure call
                        // receives exactly one parameter.
                        param = new List<MySql.Data.MySqlClient.MySqlParameter>();
                        param.Add(new MySql.Data.MySqlClient.MySqlParameter("id", Convert.ToInt32(_obj1.Id)));
                        _objMySqlHelper.SP_Responce_return("SP_DeleteSize", param.ToArray());
                    }
                    _obj.status = "Success";
                    _obj.errorMessage = "Extra size deleted";
                }
                else
                {
                    _obj.status = "Failed";
                    _obj.errorMessage = "No Extra Size Found";
                }
            }
            catch (Exception _e)
            {
                _obj.errorMessage = "Something Went Wrong";
                _obj.status = "Error";
                CommonMethods.ErrorLogEntry("DbSizeMaster", "DeleteExtraSize", _e.Message, "0", "0", "Admin");
            }
            return _obj;
        }
    }

    public class AppServiceDetails
    {

    }
}
