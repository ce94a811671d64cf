using System;
using System.Collections.Generic;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DBActionCategory
    {
        private MySqlHelper objDAL = new MySqlHelper();
        private List<MySqlParameter> _objListParam;

        public void AdminSliderData(SliderImage _objInput, string catid)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(catid)));
                _objListParam.Add(new MySqlParameter("@brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@categoryid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@displayorder", _objInput.DisplayOrder));
                _objListParam.Add(new MySqlParameter("@link", _objInput.Link));
                _objListParam.Add(new MySqlParameter("@imagepath", _objInput.ImagePath));
                _objListParam.Add(new MySqlParameter("@imageid", _objInput.ImageID));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@itemcode", _objInput.ItemCode));
                objDAL.SP_Responce_return("SP_Admin_Slider", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                string _userID = Convert.ToString(HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("DBActionCategory ", "AdminSliderData", ex.Message.ToString(), _userID, "0", "Admin Panel Side");
            }
        }
    }
}
