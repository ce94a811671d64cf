/*
 * Builds drop-down option lists by calling the stored procedure SP_Store_CommonSP through
 * MySqlHelper, with @_action choosing the list: 1 for states, 2 for categories, 3 for virtual
 * items and 4 for payment terms. Every method sends the same three parameters and reads the first
 * table of the returned DataSet. Each returns a list whose first item has Value "0", followed by
 * one item per row. StateList and VirtualItemList scope the query by the StoreID held in the
 * session. Each method logs any exception through CommonMethods.ErrorLogEntryPanel and then
 * rethrows it, so callers get the exception rather than a partial list.
 */
using MySql.Data.MySqlClient;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Mvc;
using Allarel.Models;

namespace Allarel.Models
{
    public class DbActionCommonMethod
    {
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// _ds and _objListParam are reassigned at the start of each method, so nothing in them
        /// passes from one call to the next.
        /// </summary>
        DataSet _ds;
        List<MySqlParameter> _objListParam;
        /// <summary>
        /// Returns the "--Select State--" item with Value "0", then one item per row using ID as
        /// value and Name as text; with no rows the list holds only that first item.
        /// </summary>
        public List<SelectListItem> StateList()
        {
            List<SelectListItem> _objreturn = new List<SelectListItem>();
            try
            {
                long Storeid = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    // A missing session key leaves Storeid at 0, which is then bound to @_storeID
                    // as an Int32; a session value that cannot convert throws into the catch
                    // below.
                    Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(Storeid)));


                // This picks the MySqlDbType overload, so @_OrderNo carries a type and no value;
                // the numeric literals above use the object overload, since only the literal 0
                // converts to an enum.
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_CommonSP", _objListParam.ToArray());
                _objreturn.Add(new SelectListItem { Value = "0", Text = "--Select State--" });
                // Tables[0] is read without checking that a table came back; if none did, the
                // index throws and the catch logs and rethrows.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreturn.Add(new SelectListItem { Value = dr["ID"].ToString(), Text = dr["Name"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->StateList", "StateList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                // throw; keeps the original stack trace for the caller.
                throw;
            }
            return _objreturn;
        }

        public List<SelectListItem> CategoryDropdown()
        {
            List<SelectListItem> _objreturn = new List<SelectListItem>();
            try
            {


                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_CommonSP", _objListParam.ToArray());
                _objreturn.Add(new SelectListItem { Value = "0", Text = "--Select Category--" });
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreturn.Add(new SelectListItem { Value = dr["CategoryID"].ToString(), Text = dr["Category_Name"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->StateList", "StateList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                throw;
            }
            return _objreturn;
        }

        /// <summary>
        /// Action 3, scoped by the session store like StateList; the option value is the row's
        /// Upc_Code rather than an ID, so a posted-back selection is that code text.
        /// </summary>
        public List<SelectListItem> VirtualItemList()
        {
            List<SelectListItem> _objreturn = new List<SelectListItem>();
            try
            {
                long Storeid = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 3));
                _objListParam.Add(new MySqlParameter("@_storeID", Convert.ToInt32(Storeid)));


                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_CommonSP", _objListParam.ToArray());
                _objreturn.Add(new SelectListItem { Value = "0", Text = "--Select Virtual Item--" });
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreturn.Add(new SelectListItem { Value = dr["Upc_Code"].ToString(), Text = dr["VirtualProductName"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->StateList", "VirtualItemList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                throw;
            }
            return _objreturn;
        }

        /// <summary>
        /// Action 4 without a store id; rows map PaymentTermID to value and PaymentTermText to
        /// text, after the "0" prompt item.
        /// </summary>
        public List<SelectListItem> PaymentTermsList()
        {
            List<SelectListItem> _objreturn = new List<SelectListItem>();
            try
            {
                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_storeID", MySqlDbType.Decimal));


                _objListParam.Add(new MySqlParameter("@_OrderNo", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_CommonSP", _objListParam.ToArray());
                _objreturn.Add(new SelectListItem { Value = "0", Text = "--Select Payment Term--" });
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objreturn.Add(new SelectListItem { Value = dr["PaymentTermID"].ToString(), Text = dr["PaymentTermText"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->PaymentTermsList", "PaymentTermsList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                throw;
            }
            return _objreturn;
        }
    }
}
