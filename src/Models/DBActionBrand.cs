/*
 * Wraps brand records around one stored procedure, SP_Admin_Brand, and picks the operation by an
 * action code: 1 lists, 2 looks for a name clash, 3 inserts, 4 and 5 update, and 6 sets a status.
 * AdminBrandAddData runs a call without reading results, and AdmingetBrandList runs one and
 * returns the DataSet. Both send the same ten parameters every time, so fields a caller leaves
 * unset still go to the procedure. The public methods build an _AdminBrand, pick a code, and wrap
 * the result in a ResponseConform. DeleteBrandPhy is the only method that bypasses the procedure
 * and runs a delete through ExecuteNonQuery_IUD.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Allarel.Models
{
    public class DBActionBrand
    {
        MySqlHelper objDAL = new MySqlHelper();
        string _query = "";
        /// <summary>
        /// Holds the last DataSet fetched and is replaced on each list call, so a caller should use
        /// the returned value rather than rely on this field.
        /// </summary>
        DataSet _ds;
        /// <summary>
        /// Rebuilt from scratch at the start of each procedure call, so parameters from one call
        /// never carry into the next.
        /// </summary>
        List<MySqlParameter> _objListParam;

        #region Functions without crud
        public void AdminBrandAddData(_AdminBrand _objInput, string _action)
        {
            _objListParam = new List<MySqlParameter>();
            // Convert.ToInt32 throws a FormatException if the action string is not numeric, before
            // any database work starts.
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
            objDAL.SP_Responce_return("SP_Admin_Brand", _objListParam.ToArray());
        }
        public DataSet AdmingetBrandList(_AdminBrand _objInput, string _action)
        {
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
            // The procedure's result replaces the empty DataSet created just above, and the caller
            // receives that same object, which is also kept in _ds.
            _ds = objDAL.SP_DataSet_return("SP_Admin_Brand", _objListParam.ToArray());
            return _ds;
        }
        #endregion

        #region For Brand
        /// <summary>
        /// This function is used for retriving all list of Brands
        /// </summary>
        /// <returns></returns>
        public List<_AdminBrand> GetAllBrand()
        {
            List<_AdminBrand> lst = new List<_AdminBrand>();
            // This blank object only supplies parameter values for action 1, and its property
            // defaults are what reach the procedure.
            _AdminBrand _obj = new _AdminBrand();

            _ds = AdmingetBrandList(_obj, "1");
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                // A new object for each row keeps every list entry separate, so later rows don't
                // overwrite earlier ones.
                _obj = new _AdminBrand();
                // Convert.ToString turns a DBNull column into an empty string instead of throwing.
                _obj.CategoryID = Convert.ToString(dr["catid"]);
                _obj.BrandID = Convert.ToString(dr["brandid"]);
                _obj.CategoryName = Convert.ToString(dr["catname"]);
                _obj.BrandName = Convert.ToString(dr["brandname"]);
                _obj.Title = Convert.ToString(dr["title"]);
                _obj.Status = Convert.ToString(dr["status"]);
                _obj.Descripation = Convert.ToString(dr["smalldescription"]);
                // The format pads the display order to at least two digits, so 7 becomes "07"
                // while 123 stays "123".
                _obj.DisplayOrder = string.Format("{0:00}", dr["disporder"]);
                _obj.ImagePath = Convert.ToString(dr["imgpath"]);
                lst.Add(_obj);
            }

            return lst;
        }

        /// <summary>
        /// This function is used for creating new Brand
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform CreateBrandDetails(_AdminBrand _objInput)
        {
            ResponseConform _resp = new ResponseConform();

            // Action 2 sends the whole input, and any returned row counts as a clash, so an insert
            // only happens when table 0 comes back empty.
            _ds = AdmingetBrandList(_objInput, "2");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _resp.status = "Failed";
                _resp.errorMessage = "Another Brand WIth Same Name is Exist !!";
                return _resp;
            }
            else
            {
                // The lookup DataSet is disposed before the insert, because only its row count was
                // needed.
                _ds.Dispose();

                AdminBrandAddData(_objInput, "3");
                // Resp is set to 1 here, so the Success branch runs whenever the insert call
                // returns without throwing.
                int Resp = 1;
                if (Resp == 1)
                {
                    _resp.status = "Success";
                    _resp.errorMessage = "Record Saved Successfully !!";
                }
                else
                {
                    _resp.status = "Failed";
                    _resp.errorMessage = "Record Not Saved Successfully !!";
                }
                return _resp;
            }
        }
        /// <summary>
        /// This function is used for updating Brand
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform UpdateBrandDetails(_AdminBrand _objInput)
        {
            ResponseConform _resp = new ResponseConform();
            // Convert.ToInt64 throws a FormatException on a non-numeric BrandID, which stops the
            // update before any procedure call; a null BrandID gives 0.
            Int64 BrandID = Convert.ToInt64(_objInput.BrandID);
            // A null or empty ImagePath selects action 4 and any other value selects action 5, so
            // the image choice decides which procedure branch runs.
            if (_objInput.ImagePath == null || _objInput.ImagePath == string.Empty)
            {
                AdminBrandAddData(_objInput, "4");
            }
            else
            {
                AdminBrandAddData(_objInput, "5");
            }
            int Resp = 1;
            if (Resp == 1)
            {
                _resp.status = "Success";
                _resp.errorMessage = "Record Updated Successfully !!";
            }
            else
            {
                _resp.status = "Success";
                _resp.errorMessage = "Record Not Updated Successfully !!";
            }
            return _resp;
        }

        /// <summary>
        /// This function is used for updating the status of Brand By ID
        /// </summary>
        /// <param name="_BrandID"></param>
        /// <returns></returns>
        public ResponseConform DeleteBrand(Int64 _BrandID, int _Status)
        {
            ResponseConform _resp = new ResponseConform();
            // Only BrandID and Status are filled in for action 6, and the other eight parameters
            // carry the new object's defaults.
            _AdminBrand _objInput = new _AdminBrand();
            _objInput.BrandID = _BrandID.ToString();
            _objInput.Status = _Status.ToString();
            AdminBrandAddData(_objInput, "6");

            int Resp = 1;
            if (Resp == 1)
            {
                _resp.errorMessage = "Record Updated Successfully !!";
                _resp.status = "Success";
            }
            else
            {
                _resp.errorMessage = "Record Not Updated Successfully !!";
                _resp.status = "Failed";
            }
            return _resp;
        }

        /// <summary>
        /// This function is used for deleting physical Brand By ID
        /// </summary>
        /// <param name="_BrandID"></param>
        /// <returns></returns>
        public ResponseConform DeleteBrandPhy(Int64 _BrandID)
        {
            ResponseConform _resp = new ResponseConform();
            // The numeric ID is appended straight into the SQL text, so the statement targets
            // exactly one BrandID value.
            _query = "delete from tbl_brand_masterr where BrandID=" + _BrandID.ToString();
            _AdminBrand _objInput = new _AdminBrand();
            _objInput.BrandID = _BrandID.ToString();
            int Resp = objDAL.ExecuteNonQuery_IUD(_query);
            // Only a return of exactly 1 counts as success; any other value, such as 0 or 2, gives
            // the Failed response.
            if (Resp == 1)
            {
                _resp.errorMessage = "Record Deleted Successfully !!";
                _resp.status = "Success";
            }
            else
            {
                _resp.errorMessage = "Record Not Deleted Successfully !!";
                _resp.status = "Failed";
            }
            return _resp;
        }

        #endregion
    }
}
