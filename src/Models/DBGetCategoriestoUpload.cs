/*
 * Looks up which categories a store has set up for data upload, with the store given by its POS
 * id. GetCategories first turns the POSID into a StoreID through tbl_storemaster and stops with a
 * Failed response when no store matches. It then reads that store's non-deleted category rows and
 * returns one item per row, each carrying the caller's POSID. The status is Success when the list
 * holds at least one category and Failed otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DBGetCategoriestoUpload
    {
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        private DataSet _ds;

        public Response<GetCategoriesToUpload> GetCategories(GetCategoriesToUpload _objInput)
        {
            Response<GetCategoriesToUpload> _objReturn = new Response<GetCategoriesToUpload>();
            _objReturn._objReturn = new List<GetCategoriesToUpload>();
            string _storeID = "0";
            _ds = new DataSet();
            // A null POSID is treated as empty text before escaping, and only the first matching
            // row's StoreID is used.
            _ds = _objMysqlhelper.DataSet_return("select StoreID from tbl_storemaster where POSID='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.POSID ?? string.Empty) + "'");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _storeID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
            }
            else
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Please Pass Valid POSID.";
                return _objReturn;
            }
            _ds = new DataSet();
            // The StoreID text is parsed back into a number before it goes into the SQL. A value
            // that isn't numeric throws a FormatException here, and this method does not catch it.
            _ds = _objMysqlhelper.DataSet_return("select CategoryID from tbl_store_category_ids_for_data_upload where storeid=" + Convert.ToInt64(_storeID).ToString() + " and IsDeleted=0");
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                GetCategoriesToUpload _objCategory = new GetCategoriesToUpload();
                _objCategory.POSID = _objInput.POSID;
                _objCategory.CategoryID = Convert.ToString(dr["CategoryID"]);
                _objReturn._objReturn.Add(_objCategory);
            }
            // An empty list means the store exists but has no active upload category, so the
            // caller gets Failed with an empty list rather than null.
            if (_objReturn._objReturn.Count > 0)
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
            }
            else
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Category Not Found For This Store.";
            }
            return _objReturn;
        }
    }
}
