/*
 * Lists, creates, edits and soft-deletes product categories for the admin panel. Each method
 * builds a SQL string, escaping text through the MySQL library and writing display order and IDs
 * as bare numbers. It runs the string through objDAL and returns a ReturnAdminCategory with status
 * and message. Categories are not removed here: deleting sets Status to 0, and both the list and
 * the duplicate-name check consider only rows with Status=1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class CategoryMasterDetail
    {
        private MySqlHelper objDAL = new MySqlHelper();
        private DataSet _ds;

        public ReturnAdminCategory GetCategoryList()
        {
            ReturnAdminCategory _objReturn = new ReturnAdminCategory();
            _objReturn._objCatList = new List<_AdminCategory>();
            // Display_Order is cast to an unsigned number so "10" sorts after "2" instead of
            // before it. Ties are ordered by name.
            string _query = "select CategoryID, Category_Name, Title, Small_Description, Display_Order, ImagePath from tbl_category_master where Status=1 order by CAST(Display_Order AS UNSIGNED), Category_Name";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                _AdminCategory _objCategory = new _AdminCategory();
                _objCategory.CategoryID = Convert.ToString(dr["CategoryID"]);
                _objCategory.CategoryName = Convert.ToString(dr["Category_Name"]);
                _objCategory.Title = Convert.ToString(dr["Title"]);
                _objCategory.Descripation = Convert.ToString(dr["Small_Description"]);
                _objCategory.DisplayOrder = Convert.ToString(dr["Display_Order"]);
                _objCategory.ImagePath = Convert.ToString(dr["ImagePath"]);
                _objReturn._objCatList.Add(_objCategory);
            }
            // Reported as Success even when no categories exist, giving an empty list.
            _objReturn.status = "Success";
            _objReturn.errorMessage = "OK";
            return _objReturn;
        }

        public ReturnAdminCategory CreateNewCategory(_AdminCategory _objInput)
        {
            ReturnAdminCategory _objReturn = new ReturnAdminCategory();
            _ds = new DataSet();
            // Duplicate names are checked only among active categories, so the name of a deleted
            // category can be used again.
            _ds = objDAL.DataSet_return("select CategoryID from tbl_category_master where Status=1 and Category_Name='" + EscapeSql(_objInput.CategoryName) + "'");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Another Category With Same Name is Exist !!";
                return _objReturn;
            }
            // New categories start active, and the display order is inserted unquoted as a number
            // or NULL.
            string _query = "insert into tbl_category_master (Category_Name, Title, Small_Description, Display_Order, ImagePath, Status) values ('" +
                            EscapeSql(_objInput.CategoryName) + "','" + EscapeSql(_objInput.Title) + "','" + EscapeSql(_objInput.Descripation) + "'," +
                            DisplayOrderValue(_objInput.DisplayOrder) + ",'" + EscapeSql(_objInput.ImagePath) + "',1)";
            int _result = objDAL.ExecuteNonQuery_IUD(_query);
            // Here only a result of 1 counts as success; anything else, including 2, reports
            // Error.
            if (_result == 1)
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Saved Successfully !!";
            }
            else
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objReturn;
        }

        public ReturnAdminCategory UpdateCategory(_AdminCategory _objInput)
        {
            ReturnAdminCategory _objReturn = new ReturnAdminCategory();
            // CategoryID is converted to a number first, so non-numeric text throws before any
            // query is built.
            long _catID = Convert.ToInt64(_objInput.CategoryID);
            string _query = "update tbl_category_master set Category_Name='" + EscapeSql(_objInput.CategoryName) + "', Title='" + EscapeSql(_objInput.Title) +
                            "', Small_Description='" + EscapeSql(_objInput.Descripation) + "', Display_Order=" + DisplayOrderValue(_objInput.DisplayOrder);
            // The image path changes only when a new one is supplied, so an edit without an image
            // path keeps the current image.
            if (!string.IsNullOrEmpty(_objInput.ImagePath))
            {
                _query += ", ImagePath='" + EscapeSql(_objInput.ImagePath) + "'";
            }
            _query += " where CategoryID=" + _catID.ToString();
            int _result = objDAL.ExecuteNonQuery_IUD(_query);
            if (_result == 2)
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            else
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Updated Successfully !!";
            }
            return _objReturn;
        }

        public ReturnAdminCategory DeleteCategory(int _catID, int _status)
        {
            ReturnAdminCategory _objReturn = new ReturnAdminCategory();
            // The status is written as given, so this one call both deletes (0) and reactivates
            // (1). Both values are ints, so concatenation cannot change the query's structure.
            int _result = objDAL.ExecuteNonQuery_IUD("update tbl_category_master set Status=" + _status.ToString() + " where CategoryID=" + _catID.ToString());
            if (_result == 2)
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            else
            {
                _objReturn.status = "Success";
                // Status 0 reports a deletion; any other status reports an update.
                _objReturn.errorMessage = _status == 0 ? "Record Deleted Successfully !!" : "Record Updated Successfully !!";
            }
            return _objReturn;
        }

        private static string DisplayOrderValue(string value)
        {
            int _order;
            // Text that parses as an int, with surrounding whitespace allowed, is written as that
            // number, e.g. " 3 " gives 3. Blank or non-numeric text gives an unquoted NULL.
            return int.TryParse(value, out _order) ? _order.ToString() : "NULL";
        }

        private static string EscapeSql(string value)
        {
            // Null becomes an empty string before escaping, so a missing field is stored as empty
            // text.
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }
    }
}
