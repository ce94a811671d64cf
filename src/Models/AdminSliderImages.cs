/*
 * Admin management of slider images stored in MySQL. Every operation sends a SliderImage's eight
 * fields plus a numeric @_action code to the SP_Admin_Slider stored procedure. AdminSliderData
 * performs writes and reports 1 or 0. AdmingetSliderList returns a DataSet and, on failure, one
 * holding a single empty table, so callers can always index Tables[0]. Listing uses action 1 and
 * counting action 6. Create, update and delete use 2, 3 or 7, and 4, with the 1/0 result wrapped
 * into a Response<SliderImage> status and message.
 */
using System;
using System.Web;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data;

namespace Allarel.Models
{
    public class SliderDetails
    {
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Scratch fields for the latest result set and parameter list; the methods reassign them
        /// on each call.
        /// </summary>
        private DataSet _ds;
        private List<MySqlParameter> _objListParam;
        /// <summary>
        /// Passes every slider field with the action code to SP_Admin_Slider and ignores any
        /// result. It returns 1 if the call completes and 0 on any exception, including a
        /// non-numeric _action.
        /// </summary>
        public int AdminSliderData(SliderImage _objInput,string _action)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(_action)));
                _objListParam.Add(new MySqlParameter("@brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@categoryid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@displayorder", _objInput.DisplayOrder));
                _objListParam.Add(new MySqlParameter("@link", _objInput.Link));
                _objListParam.Add(new MySqlParameter("@imagepath", _objInput.ImagePath));
                _objListParam.Add(new MySqlParameter("@imageid", _objInput.ImageID));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@itemcode", _objInput.ItemCode));
                objDAL.SP_Responce_return("SP_Admin_Slider", _objListParam.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                // The error is logged with the session user id and swallowed; callers see only the
                // 0.
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("AdmingetCategoryList ", "AdmingetCategoryList", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                return 0;
            }
        }

        public DataSet AdmingetSliderList(SliderImage _objInput, string _action)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(_action)));
                _objListParam.Add(new MySqlParameter("@brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@categoryid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@displayorder", _objInput.DisplayOrder));
                _objListParam.Add(new MySqlParameter("@link", _objInput.Link));
                _objListParam.Add(new MySqlParameter("@imagepath", _objInput.ImagePath));
                _objListParam.Add(new MySqlParameter("@imageid", _objInput.ImageID));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@itemcode", _objInput.ItemCode));
                
                // Read path: same parameter set as the write path, but the procedure's result set
                // is returned.
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Admin_Slider", _objListParam.ToArray());
                return _ds;
            }
            catch (Exception ex)
            {
                string UserType = Convert.ToString(HttpContext.Current.Session["UserId"]);
                string StoreID = Convert.ToString(HttpContext.Current.Session["StoreID"]);
                CommonMethods.ErrorLogEntryPanel("Admin Slider ", "Amin Slider", ex.Message.ToString(), UserType, "0", "Admin Panel Side");
                // On failure a DataSet with one empty DataTable is returned instead of rethrowing.
                // GetSliderList then yields an empty list and CheckCount yields 0, rather than
                // either throwing on Tables[0].
                _ds = new DataSet();
                _ds.Tables.Add(new DataTable());
                return _ds;
            }
        }
        /// <summary>
        /// Lists all sliders via action 1 with a blank input. Each row becomes a new SliderImage,
        /// with its fields copied as text, including category and brand names read from the
        /// Category_Name and BrandName columns.
        /// </summary>
        public List<SliderImage> GetSliderList()
        {
            List<SliderImage> objlist = new List<SliderImage>();
            SliderImage _objCategory = new SliderImage();
            _ds = AdmingetSliderList(_objCategory, "1");
            // An empty table already gives an empty list; this check only skips the loop.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in _ds.Tables[0].Rows)
                {
                    _objCategory = new SliderImage();
                    _objCategory.DisplayOrder = Convert.ToString(item["Display_Order"]);
                    _objCategory.ImageID = Convert.ToString(item["ImageID"]);
                    _objCategory.ImagePath = Convert.ToString(item["ImagePath"]);
                    _objCategory.Status = Convert.ToString(item["Status"]);
                    _objCategory.BrandID = Convert.ToString(item["BrandID"]);
                    _objCategory.CategoryID = Convert.ToString(item["CategoryID"]);
                    _objCategory.ItemCode = Convert.ToString(item["ItemCode"]);
                    _objCategory.Link = Convert.ToString(item["Link"]);
                    _objCategory.CategoryName = Convert.ToString(item["Category_Name"]);
                    _objCategory.BrandName = Convert.ToString(item["BrandName"]);
                    objlist.Add(_objCategory);

                }
            }
            return objlist;
        }
        /// <summary>
        /// Action 6 is expected to return a row with a totalslider column, and its first row's
        /// value is the count. No rows, or a failed query, give 0. A DBNull in that column makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int CheckCount()
        {
            int Total_slider = 0;
            SliderImage _objCategory = new SliderImage();
            _ds = new DataSet();
            _ds = AdmingetSliderList(_objCategory, "6");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                Total_slider = Convert.ToInt32(_ds.Tables[0].Rows[0]["totalslider"]);
            }
            return Total_slider;
        }
        /// <summary>
        /// Inserts with action 2; success is reported with the message "OK".
        /// </summary>
        public Response<SliderImage> CreateSlider(SliderImage _objslider)
        {
            Response<SliderImage> _objresonse = new Response<SliderImage>();
            int _return = 0;
            _return = AdminSliderData(_objslider,"2");
            if (_return == 1)
            {
                _objresonse.status = "Success";
                _objresonse.errorMessage = "OK";
            }
            else
            {
                _objresonse.status = "Error";
                _objresonse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objresonse;
        }
        public Response<SliderImage> UpdateSlider(SliderImage _objslider)
        {
            Response<SliderImage> _objresonse = new Response<SliderImage>();
            int _return = 0;
            // Blank CategoryID, BrandID, ImageID and Status are replaced with "0" on the caller's
            // own object before the write. For example, CategoryID "" is sent as "0".
            if (_objslider.CategoryID == string.Empty || _objslider.CategoryID == null)
            {
                _objslider.CategoryID = "0";
            }
            if (_objslider.BrandID == string.Empty || _objslider.BrandID == null)
            {
                _objslider.BrandID = "0";
            }

            if (_objslider.ImageID == string.Empty || _objslider.ImageID == null)
            {
                _objslider.ImageID = "0";
            }
            if (_objslider.Status == string.Empty || _objslider.Status == null)
            {
                _objslider.Status = "0";
            }
            // An empty ImagePath selects action 7 and a non-empty one action 3, so the procedure
            // can tell edits without a new image apart.
            if (_objslider.ImagePath == string.Empty || _objslider.ImagePath == null)
            {
                _return = AdminSliderData(_objslider, "7");
            }
            else
            {
                _return = AdminSliderData(_objslider, "3");
            }
            if (_return == 1)
            {
                _objresonse.status = "Success";
                _objresonse.errorMessage = "OK";
            }
            else
            {
                _objresonse.status = "Error";
                _objresonse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objresonse;
        }
        /// <summary>
        /// Deletes with action 4, passing the caller's object as is; unlike UpdateSlider, blank ids
        /// are not defaulted to "0".
        /// </summary>
        public Response<SliderImage> DeleteSlider(SliderImage _objslider)
        {

            Response<SliderImage> _objresonse = new Response<SliderImage>();
            int _return = 0;
            _return = AdminSliderData(_objslider, "4");
            if (_return == 1)
            {
                _objresonse.status = "Success";
                _objresonse.errorMessage = "Record Deleted Successfully !!";
            }
            else
            {
                _objresonse.status = "Error";
                _objresonse.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objresonse;
        }
    }
}
