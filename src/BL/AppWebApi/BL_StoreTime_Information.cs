/*
 * Loads a store's opening hours and delivery hours with one procedure call.
 * GetStoreOpen_ClostTime_Details sends action 1 and the store id to Sp_Get_Store_Info_Time_Details
 * and expects two result sets. It maps the first into _objStoreOpenClostTimeList and the second
 * into _objDeliveryTimeList, and reports Failed only when both are empty. Both lists use the
 * StoreInfo_StoreOpen_Time_Detail shape. StoreInfo_StoreOpen_Time is both the request, where only
 * StoreID is read, and the response.
 */
using Allarel.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;


namespace Allarel.BL.AppWebApi
{
    public class StoreInfo_StoreOpen_Time
    {
        public string StoreID { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public List<StoreInfo_StoreOpen_Time_Detail> _objStoreOpenClostTimeList { get; set; }
        public List<StoreInfo_StoreOpen_Time_Detail> _objDeliveryTimeList { get; set; }
    }
    public class StoreInfo_StoreOpen_Time_Detail
    {
        public string weekday { get; set; }
        public string starttime { get; set; }
        public string endtime { get; set; }
        public string id { get; set; }
        public string StoreId { get; set; }

    }
    public class BL_StoreTime_Information
    {
        /// <summary>
        /// Like the recipe class, these fields are replaced on each call.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();
        System.Data.DataSet _ds = new System.Data.DataSet();
        /// <summary>
        /// UC_StoreTime_Information == This method is used for get Store Info_Open or Closed Timing
        /// </summary>
        public StoreInfo_StoreOpen_Time GetStoreOpen_ClostTime_Details(StoreInfo_StoreOpen_Time _objInput)
        {
            StoreInfo_StoreOpen_Time _objResponse = new StoreInfo_StoreOpen_Time();
            StoreInfo_StoreOpen_Time_Detail _objOutputParam = new StoreInfo_StoreOpen_Time_Detail();
            List<StoreInfo_StoreOpen_Time_Detail> _objList = new List<StoreInfo_StoreOpen_Time_Detail>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_storeid", _objInput.StoreID));
            _ds = new System.Data.DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_Get_Store_Info_Time_Details", _objListParam.ToArray());
            // Rows in the first table set Status to Success and fill the opening-hours list.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objOutputParam = new StoreInfo_StoreOpen_Time_Detail();
                    _objOutputParam.weekday = Convert.ToString(_dr["weekday"]);
                    _objOutputParam.starttime = Convert.ToString(_dr["TimeStart"]);
                    _objOutputParam.endtime = Convert.ToString(_dr["TimeEnd"]);
                    _objOutputParam.id = Convert.ToString(_dr["id"]);
                    _objOutputParam.StoreId = Convert.ToString(_dr["StoreId"]);
                    _objList.Add(_objOutputParam);
                }

                _objResponse.Status = "Success";
                _objResponse.ErrorMessage = "OK";
                _objResponse._objStoreOpenClostTimeList = _objList;
                _objResponse.StoreID = _objInput.StoreID;
            }
            // Tables[1] is read unconditionally. The procedure must return a second result set, or
            // an IndexOutOfRangeException escapes because nothing here catches it.
            if (_ds.Tables[1].Rows.Count > 0)
            {
                // _objList is replaced only here. After this block it holds the delivery rows if
                // there were any, and otherwise still the opening-hours rows.
                _objList = new List<StoreInfo_StoreOpen_Time_Detail>();
                foreach (DataRow _dr in _ds.Tables[1].Rows)
                {
                    _objOutputParam = new StoreInfo_StoreOpen_Time_Detail();
                    _objOutputParam.weekday = Convert.ToString(_dr["weekday"]);
                    _objOutputParam.starttime = Convert.ToString(_dr["TimeStart"]);
                    _objOutputParam.endtime = Convert.ToString(_dr["TimeEnd"]);
                    _objOutputParam.id = Convert.ToString(_dr["id"]);
                    _objOutputParam.StoreId = Convert.ToString(_dr["StoreId"]);
                    _objList.Add(_objOutputParam);
                }

                _objResponse.Status = "Success";
                _objResponse.ErrorMessage = "OK";
                _objResponse._objDeliveryTimeList = _objList;
                _objResponse.StoreID = _objInput.StoreID;
            }
            // If hours exist but delivery times are empty, _objList keeps the hours rows, so the
            // call does not fail. If both are empty, the result is Failed with two empty lists. If
            // only delivery rows exist, the opening-hours list stays null.
            if (_objList.Count <= 0)
            {
                _objResponse.Status = "Failed";
                _objResponse.ErrorMessage = "Record Not Found.";
                _objResponse.StoreID = _objInput.StoreID;
                _objResponse._objDeliveryTimeList = new List<StoreInfo_StoreOpen_Time_Detail>();
                _objResponse._objStoreOpenClostTimeList = new List<StoreInfo_StoreOpen_Time_Detail>();
            }
            return _objResponse;
        }
    }
}
