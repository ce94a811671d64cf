/*
 * Stores and reads per-category sale time windows for a store in tbl_item_sale_setting_details,
 * one row per weekday entry. Saving builds an insert from escaped strings, deleting calls the
 * SP_DeleteSaleTime procedure with category and store, and reading selects every row for that
 * pair. Each method catches any exception, logs it through CommonMethods.ErrorLogEntryPanel and
 * returns its default: 0 for the writes, and an empty or partly filled list for the read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Newtonsoft.Json;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DbSaleTime
    {

        List<MySqlParameter> _objListParam;

        MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Null turns into an empty string before escaping, so a missing field is inserted as ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }

        /// <summary>
        /// Returns the count the helper reports for the insert, or 0 when an exception was caught
        /// and logged.
        /// </summary>
        public int SaveSaleTime(SaleTimeSetting objSaleTime)
        {

            int res = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("catid", objSaleTime.catid));
                _objListParam.Add(new MySqlParameter("weekday", objSaleTime.weekday));
                _objListParam.Add(new MySqlParameter("starttime", objSaleTime.starttime));
                _objListParam.Add(new MySqlParameter("endtime", objSaleTime.endtime));
                _objListParam.Add(new MySqlParameter("storeid", objSaleTime.storeid));
                // All five values, the ids included, are written as quoted strings after escaping;
                // times are stored as given, with no parsing or range check.
                string i = "Insert into tbl_item_sale_setting_details (cat_id,weekday,Time_Start,Time_End, StoreID) values ('" + EscapeSql(objSaleTime.catid) + "','" + EscapeSql(objSaleTime.weekday) + "','" + EscapeSql(objSaleTime.starttime) + "','" + EscapeSql(objSaleTime.endtime) + "', '" + EscapeSql(objSaleTime.storeid) + "')";
                res = objDAL.ExecuteNonQuery_IUD(i);

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->SaveSaleTime", "SaveSaleTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return res;
        }

        public int DeleteSaleTime(int catid, int storeid)
        {

            int res = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("catid", catid));
                _objListParam.Add(new MySqlParameter("StoreID", storeid));
                // Both ids are passed as procedure parameters; the result is whatever integer the
                // helper returns for the call.
                res = objDAL.SP_Responce_return("SP_DeleteSaleTime", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->DeleteSaleTime", "DeleteSaleTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return res;
        }

        public List<SaleTimeSetting> GetSaleTime(int catid, int storeid)
        {

            List<SaleTimeSetting> objListSaleTime = new List<SaleTimeSetting>();
            try
            {
                // catid and storeid are ints, so they are concatenated without quotes.
                string i = "select * from tbl_item_sale_setting_details where cat_id=" + catid + " and storeid=" + storeid + "";
                DataTable dt = new DataTable();
                dt = objDAL.DataTable_return(i);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        SaleTimeSetting objSaleTime = new SaleTimeSetting();

                        objSaleTime.id = Convert.ToString(dr["ID"]);
                        objSaleTime.weekday = Convert.ToString(dr["weekday"]);
                        objSaleTime.catid = Convert.ToString(dr["cat_id"]);
                        objSaleTime.storeid = Convert.ToString(dr["StoreID"]);
                        objSaleTime.starttime = Convert.ToString(dr["Time_Start"]);
                        // The row is read as Time_end while the insert names Time_End; DataRow
                        // column lookup falls back to a case-insensitive match, so both refer to
                        // the same column.
                        objSaleTime.endtime = Convert.ToString(dr["Time_end"]);

                        objListSaleTime.Add(objSaleTime);
                    }

                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetSaleTime", "GetSaleTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return objListSaleTime;
        }
    }
}
