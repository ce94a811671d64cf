/*
 * Keeps a store's time windows per weekday through the stored procedure sp_store_sale_time, with
 * OperationType 1 to save, 3 to delete and 2 to read. The save and delete calls build seven named
 * parameters in a fixed order, and the read issues a literal call with the same seven values by
 * position. Start and end times are sent both as entered and as UTC text derived from the server's
 * local time zone. Exceptions are logged under "Store Admin Panel", and the methods return 0 or
 * the rows gathered so far.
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
    public class DbStoreTimngs
    {

        /// <summary>
        /// Replaced at the start of each save or delete, so it holds only the current call's
        /// parameters.
        /// </summary>
        List<MySqlParameter> _objListParam;

        MySqlHelper objDAL = new MySqlHelper();


        /// <summary>
        /// Returns the procedure's integer result; 0 comes either from the procedure itself or from
        /// a logged exception.
        /// </summary>
        public int SaveStoreTime(SaleTimeSetting objSaleTime)
        {

            int res = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("OperationType", 1));
                _objListParam.Add(new MySqlParameter("_WeekDay", objSaleTime.weekday));
                _objListParam.Add(new MySqlParameter("_TimeStart", objSaleTime.starttime));
                _objListParam.Add(new MySqlParameter("_TimeEnd", objSaleTime.endtime));
                _objListParam.Add(new MySqlParameter("_StoreId", objSaleTime.storeid));

                DateTime Utcfromtime;
                if (objSaleTime.starttime != string.Empty && objSaleTime.starttime != string.Empty)
                {
                    // With the server at UTC-4, an entered 09:00 is read as today at 09:00 local
                    // and sent as today with T13:00:00.000Z. The quoted characters in the format
                    // string keep the separators fixed whatever the culture.
                    Utcfromtime = Convert.ToDateTime(objSaleTime.starttime);
                    Utcfromtime = Utcfromtime.ToUniversalTime();
                    _objListParam.Add(new MySqlParameter("_UtcFromTime", Utcfromtime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'")));
                }
                else
                {
                    // For an empty start time no conversion happens, and _UtcFromTime is sent as
                    // an empty string.
                    _objListParam.Add(new MySqlParameter("_UtcFromTime", ""));
                }


                // The end time follows the same rule, reusing Utcfromtime for the converted value.
                if (objSaleTime.endtime != string.Empty && objSaleTime.endtime != string.Empty)
                {
                    Utcfromtime = Convert.ToDateTime(objSaleTime.endtime);
                    Utcfromtime = Utcfromtime.ToUniversalTime();
                    _objListParam.Add(new MySqlParameter("_UtcToTime", Utcfromtime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'")));
                }
                else
                {
                    _objListParam.Add(new MySqlParameter("_UtcToTime", ""));
                }

                res = objDAL.SP_Responce_return("sp_store_sale_time", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->DbStoreTimngs", "SaveStoreTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return res;
        }


        /// <summary>
        /// Delete sends the store id as its only real value; the weekday and time parameters are
        /// "0" and the UTC ones empty, so every procedure parameter still receives an argument.
        /// </summary>
        public int DeleteStoreTime(int storeid)
        {

            int res = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("OperationType", 3));
                _objListParam.Add(new MySqlParameter("_WeekDay", "0"));
                _objListParam.Add(new MySqlParameter("_TimeStart", "0"));
                _objListParam.Add(new MySqlParameter("_TimeEnd", "0"));
                _objListParam.Add(new MySqlParameter("_StoreId", storeid));
                _objListParam.Add(new MySqlParameter("_UtcFromTime",""));
                _objListParam.Add(new MySqlParameter("_UtcToTime",""));

                res = objDAL.SP_Responce_return("sp_store_sale_time", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->StoreTimings", "DeleteStoreTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return res;
        }



        public List<SaleTimeSetting> GetStoreTime(int storeid)
        {

            List<SaleTimeSetting> objListSaleTime = new List<SaleTimeSetting>();
            try
            {
                // Operation 2 uses placeholder weekday and times, with the int store id appended
                // directly; the argument order matches the parameter lists built in SaveStoreTime
                // and DeleteStoreTime.
                string i = "call sp_store_sale_time(2,0,'','',"+ storeid + ",'','')";
                DataTable dt = new DataTable();
                dt = objDAL.DataTable_return(i);

                // With no rows the list stays empty; each row becomes its own SaleTimeSetting, and
                // the UTC columns are not read.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        SaleTimeSetting objSaleTime = new SaleTimeSetting();

                        objSaleTime.id = Convert.ToString(dr["Id"]);
                        objSaleTime.weekday = Convert.ToString(dr["Weekday"]);
                        objSaleTime.storeid = Convert.ToString(dr["StoreId"]);
                        objSaleTime.starttime = Convert.ToString(dr["TimeStart"]);
                        objSaleTime.endtime = Convert.ToString(dr["TimeEnd"]);
                        objListSaleTime.Add(objSaleTime);
                    }

                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->Storetimings", "GetStoreTime()", ex.Message, "0", "", "Store Admin Panel");

            }
            return objListSaleTime;
        }
    }
}
