/*
 * Reads and changes brand records for the admin side through a MySQL helper, mostly by calling the
 * stored procedure SP_Admin_Brand with a numeric action code and one fixed set of brand
 * parameters. The public methods build on two primitives: AdminBrandAddData, which runs a write
 * and reduces the outcome to 1 or 0, and AdmingetBrandList, which returns a DataSet. Create and
 * deactivate first run a read and stop with a Failed response if it returns rows, and only then
 * run the write. The helper, the last DataSet and the parameter list are instance fields that
 * every call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using MySql.Data.MySqlClient;
using System.Linq;

namespace Allarel.Models
{
  
    public class AdminBrandDetails
    {
        /// <summary>
        /// One helper instance is shared by every method of this object for both stored-procedure
        /// calls and plain SQL text.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Holds whichever DataSet the most recent read produced; each call replaces it.
        /// </summary>
        private DataSet _ds;
        private List<MySqlParameter> _objListParam;
        /// <summary>
        /// Any write that returns without throwing counts as success (1), whatever the procedure
        /// did. Any exception becomes 0, including a FormatException from a non-numeric action,
        /// because the conversion sits inside the try.
        /// </summary>
        public int AdminBrandAddData(_AdminBrand _objInput,string _action)
        {
            try {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(_action)));
                _objListParam.Add(new MySqlParameter("@categoryname", _objInput.CategoryName));
                _objListParam.Add(new MySqlParameter("@categoryid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@smalldescription", _objInput.Descripation));
                _objListParam.Add(new MySqlParameter("@displayorder", _objInput.DisplayOrder));
                _objListParam.Add(new MySqlParameter("@title", _objInput.Title));
                _objListParam.Add(new MySqlParameter("@imagepath", _objInput.ImagePath));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@brandname", _objInput.BrandName));
                // The procedure's result is not read, so a call that changes no rows still yields
                // 1.
                objDAL.SP_Responce_return("SP_Admin_Brand", _objListParam.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                // The session user id is passed to the error log as the user value.
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("UpdateUserDetail ", "UpdateUserDetail", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                return 0;
            }
        }
        /// <summary>
        /// Action "8" bypasses the stored procedure and queries products directly. Every other code
        /// goes to SP_Admin_Brand with the same parameter set that writes use. Unlike the write
        /// path, errors are logged and then rethrown, so callers see the exception.
        /// </summary>
        public DataSet AdmingetBrandList(_AdminBrand _objInput, string _action)
        {                        
            try {
                if (_action == "8")
                {
                    long brandId;
                    // If BrandID does not parse, TryParse leaves brandId at 0 and the query
                    // filters on BrandID = 0. For example, "42" gives "... where BrandID = 42".
                    long.TryParse(_objInput.BrandID, out brandId);
                    string strQuery = "select * from tbl_product_master where BrandID = " + brandId.ToString();
                    _ds = new DataSet();
                    _ds = objDAL.DataSet_return(strQuery);
                    return _ds;
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(_action)));
                _objListParam.Add(new MySqlParameter("@categoryname", _objInput.CategoryName));
                _objListParam.Add(new MySqlParameter("@categoryid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@smalldescription", _objInput.Descripation));
                _objListParam.Add(new MySqlParameter("@displayorder", _objInput.DisplayOrder));
                _objListParam.Add(new MySqlParameter("@title", _objInput.Title));
                _objListParam.Add(new MySqlParameter("@imagepath", _objInput.ImagePath));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@brandname", _objInput.BrandName));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Admin_Brand", _objListParam.ToArray());
                return _ds;
            }
            catch (Exception ex)
            {
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("CountAdminDashboarData ", "CountAdminDashboarData", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                _ds = new DataSet();
                throw;
            }
        }
        /// <summary>
        /// The name check must run before the insert. If action "2" returns any row, the method
        /// returns Failed without inserting. Otherwise action "3" inserts and its 1 or 0 picks
        /// Success or Error.
        /// </summary>
        public ResponseConform CreateBrandDetails(_AdminBrand _objInput)
        {            
            ResponseConform _objresonse = new ResponseConform();
            int _return = 0;

            _ds = AdmingetBrandList(_objInput, "2");
            // Any row at all counts as a clash; the rows' contents are not checked.
            if(_ds.Tables[0].Rows.Count > 0)
            {
                _objresonse.status = "Failed";
                _objresonse.errorMessage = "Another Brand WIth Same Name is Exist !!";
                return _objresonse;
            }
            else
            { 
                
            _return = AdminBrandAddData(_objInput, "3");
            if (_return == 1)
            {
                _objresonse.status = "Success";
                _objresonse.errorMessage = "Record Saved Successfully !!";
            }
            else
            {
                _objresonse.status = "Error";
                _objresonse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objresonse;
            }
        }
        /// <summary>
        /// There is no duplicate check on update. A null or empty ImagePath sends action "4" and
        /// any other value sends "5", so the image path decides which update runs.
        /// </summary>
        public ResponseConform UpdateBrandDetails(_AdminBrand _objInput)
        {            
            ResponseConform _objresonse = new ResponseConform();
            int _return = 0;
            if (_objInput.ImagePath == null || _objInput.ImagePath == string.Empty)
            {
                _return = AdminBrandAddData(_objInput, "4");
            }
            else
            {
                _return = AdminBrandAddData(_objInput, "5");
            }
            if (_return == 1)
            {
                _objresonse.status = "Success";
                _objresonse.errorMessage = "Record Updated Successfully !!";
            }
            else
            {
                _objresonse.status = "Error";
                _objresonse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objresonse;
        }
        /// <summary>
        /// The product check runs only when _Status is 0. For example, status 0 on a brand with
        /// three product rows returns Failed before any write. Status 1 or any other value goes
        /// straight to action "6".
        /// </summary>
        public ResponseConform ActiveDeative(long _BrandID,int _Status)
        {            
            ResponseConform _objresonse = new ResponseConform();
            _AdminBrand _objInput = new _AdminBrand();
            int _return = 0;
            // The numeric arguments are stored as strings because the input model carries them
            // that way, and the "8" path parses BrandID back to a long.
            _objInput.BrandID = _BrandID.ToString();
            _objInput.Status  = _Status.ToString();
            if(_Status == 0)
            {
                _ds = new DataSet();
                _ds = AdmingetBrandList(_objInput, "8");
                if(_ds.Tables[0].Rows.Count > 0)
                {
                    _objresonse.errorMessage = "Sorry, This Brand Can Not Be De- Activate";
                    _objresonse.status = "Failed";
                    return _objresonse;
                }
            }
            _return = AdminBrandAddData(_objInput, "6");
            if (_return == 1)
            {
                _objresonse.errorMessage = "Record Updated Successfully !!";
                _objresonse.status = "Success";
            }
            else
            {
                _objresonse.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                _objresonse.status = "Error";
            }
            return _objresonse;
        }
        /// <summary>
        /// An empty input with action "1" fetches the list, and each row becomes a new model
        /// object. Column names must match the ones used here or the indexer throws.
        /// </summary>
        public List<_AdminBrand> GetAllBrand()
        {
            List<_AdminBrand> objlist = new List<_AdminBrand>();
            _AdminBrand _objInput = new _AdminBrand();
            _ds = AdmingetBrandList(_objInput, "1");
            foreach(DataRow item in _ds.Tables[0].Rows)
            {
                _objInput = new _AdminBrand();
                _objInput.CategoryID = Convert.ToString(item["catid"]);
                _objInput.BrandID = Convert.ToString(item["brandid"]);
                _objInput.CategoryName = Convert.ToString(item["catname"]);
                _objInput.BrandName = Convert.ToString(item["brandname"]);
                _objInput.Title = Convert.ToString(item["title"]);
                _objInput.Status = Convert.ToString(item["status"]);
                _objInput.Descripation = Convert.ToString(item["smalldescription"]);
                // Pads numeric display orders to two digits, so 7 becomes "07" while 12 stays
                // "12".
                _objInput.DisplayOrder = string.Format("{0:00}",item["disporder"]);
                _objInput.ImagePath = Convert.ToString(item["imgpath"]);
                objlist.Add(_objInput);
            }
            // Sorting by brand name is done in memory after loading and replaces any order the
            // procedure returned.
            objlist = objlist.OrderBy(x => x.BrandName).ToList();
            return objlist;
        }
        /// <summary>
        /// Deletes by direct SQL and reports Success only when exactly one row is affected. Zero
        /// rows, or more than one, gives Failed.
        /// </summary>
        public ResponseConform DeleteBrandPhy(long _BrandID)
        {            
            ResponseConform _objresonse = new ResponseConform();
            _AdminBrand _objInput = new _AdminBrand();
            _objInput.BrandID = _BrandID.ToString();
            int _return = objDAL.ExecuteNonQuery_IUD("delete from tbl_brand_masterr where BrandID=" + _BrandID.ToString());
            if (_return == 1)
            {
                _objresonse.errorMessage = "Record Deleted Successfully !!";
                _objresonse.status = "Success";
            }
            else
            {
                _objresonse.errorMessage = "Record Not Deleted Successfully !!";
                _objresonse.status = "Failed";
            }
            return _objresonse;
        }
    }
 }
