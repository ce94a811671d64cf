/*
 * Serves store data to API callers. Each public method except GetAppMasterSettingDetails first
 * passes the request's AppKey and AuthKey to Customer.CheckAuthontication, and a result of 0 ends
 * the call with a "Failed" / "Invalid Request" response and an empty list. The store listings read
 * active stores, turn each row into a ReturnStoreDetails, add a distance and duration from
 * FindDistanceBetweenTwoPoints measured from the caller's coordinates, and look up each store's
 * delivery-through type. The settings lookup merges the result tables of
 * SP_Store_GetStoreSettingDetails (action 1, then action 2) and sp_store_delivery_time into one
 * StoreSettingDetails. Every method writes to the shared fields _ds, _objMysqlhelper and
 * _objListParam, so a result held in them only lasts until the next query on the same instance.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Configuration;
using Newtonsoft.Json;
using System.Net.Mail;
using Nexmo.Api;

namespace Allarel.Models
{
    /// <summary>
    /// Serves as both the request model and the service. The public properties carry a caller's
    /// input, but the methods read that input from the Store passed in as _objInput, not from this
    /// instance.
    /// </summary>
    public class Store
    {
        #region Local Variable

        /// <summary>
        /// Holds the result of the most recent query. Every method replaces it, including
        /// GetDeliveryThroughType, which runs inside the listing loops. Those loops are not
        /// disturbed because a foreach evaluates its Rows collection once, before the first pass,
        /// so it keeps walking the earlier table after _ds has moved on.
        /// </summary>
        private DataSet _ds = null;
        /// <summary>
        /// Runs the queries through DataSet_return, SP_DataSet_return and DataTable_return. The
        /// MySql.Data library's own MySqlHelper is reached separately, through a global::-qualified
        /// name, and only for EscapeString. Both listing methods replace this field with a new
        /// instance when they start.
        /// </summary>
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Parameter list for stored-procedure calls. It is replaced with a new list before each
        /// call, so parameters from an earlier call never pile up into a later one.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
      

        #endregion

        #region Public Property
        /// <summary>
        /// AppKey and AuthKey are the pair passed to CheckAuthontication. A return of 0 rejects the
        /// request before any store query runs.
        /// </summary>
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string ZipCode { get; set; }
        public string Latitude { get; set; }
        public string LongiTiude { get; set; }
        /// <summary>
        /// Read only by GetStoreDetailsMilesWise. When the text parses as a positive Int32, such as
        /// "5", the query gets a random ordering and a LIMIT 5. Other text, and values of 0 or
        /// below, leave the query unlimited.
        /// </summary>
        public string Limit { get; set; }
        /// <summary>
        /// Read only by GetStoreDetailsMilesWise. A non-empty value switches that method to a
        /// product-name search that returns the stores stocking the matching products.
        /// </summary>
        public string SearchText { get; set; }


        /// <summary>
        /// Lists every active store joined to its state row, with the distance and duration from
        /// the caller's point, sorted by store name. Compared with GetStoreDetailsMilesWise, this
        /// method has no search text, no limit and no image path, does not leave out StoreID 52,
        /// and does not sort by distance.
        /// </summary>
        public Response<ReturnStoreDetails> GetStoreDetailsMilesWiseDevTeam(Store _objInput)
        {
            Response<ReturnStoreDetails> _objReturnDetails = new Response<ReturnStoreDetails>();
            List<ReturnStoreDetails> _objList = new List<ReturnStoreDetails>();
            ReturnStoreDetails _objStore = new ReturnStoreDetails();
            ReturnDetailStoreDistanceMiles _objResult = new ReturnDetailStoreDistanceMiles();
            Customer _objrsult = new Customer();
            _objMysqlhelper = new MySqlHelper();


            #region Miles Distance

            int _distance = 0;
            String _query19 = String.Empty;
            Double _lat1 = 0.0, _long1 = 0.0, _lat2 = 0.0, _long2 = 0.0;

            // These defaults change the caller's object. After a call made with a null Latitude,
            // _objInput.Latitude reads "0", and the distance is then measured from coordinate 0,0.
            if ((_objInput.Latitude == null) || _objInput.Latitude == String.Empty)
            {
                _objInput.Latitude = "0";

            }
            if ((_objInput.LongiTiude == null) || _objInput.LongiTiude == String.Empty)
            {
                _objInput.LongiTiude = "0";
            }

            _lat1 = Convert.ToDouble(_objInput.Latitude);
            _long1 = Convert.ToDouble(_objInput.LongiTiude);
            #endregion

            // Authentication happens after the coordinates are parsed. A malformed latitude
            // therefore throws before the keys are even checked.
            int result = _objrsult.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);

            if (result == 0)
            {
                _objReturnDetails.status = "Failed";
                _objReturnDetails.errorMessage = "Invalid Request";
                _objReturnDetails._objReturn = new List<ReturnStoreDetails>();
                return _objReturnDetails;
            }
            else
            {
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(StrQuery._qury20());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _distance = Convert.ToInt32(_ds.Tables[0].Rows[0]["MilsDistance_For_StoreSearch"]);
                }
                // The inner join drops any active store that has no matching tbl_state_master row.
                // Because the query uses select *, columns from both tables arrive in one row, and
                // the mapping below reads Name and ShortName as the state's names.
                String _query = "select * from tbl_storemaster SM" +
                                " inner join tbl_state_master STM" +
                                " on  SM.stateid = STM.ID " +
                                " where SM.status = 1";

                _ds
                     = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_query);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStore = new ReturnStoreDetails();
                        _objStore.StoreName = Convert.ToString(dr["StoreName"]);
                        // StoreNo and POID both take the POSID column, so the two fields always
                        // hold the same text.
                        _objStore.StoreNo = Convert.ToString(dr["POSID"]);
                        _objStore.POID = Convert.ToString(dr["POSID"]);
                        _objStore.Address1 = Convert.ToString(dr["Address1"]);
                        _objStore.Address2 = Convert.ToString(dr["Address2"]);
                        _objStore.City = Convert.ToString(dr["City"]);
                        _objStore.ZipCode = Convert.ToString(dr["ZipCode"]);
                        _objStore.StoreID = Convert.ToString(dr["StoreID"]);
                        _objStore.StoreLatitue = Convert.ToString(dr["Latitude"]);
                        _objStore.State_name = Convert.ToString(dr["Name"]);
                        _objStore.ShortState_name = Convert.ToString(dr["ShortName"]);
                        _objStore.StoreLongititue = Convert.ToString(dr["Longititude"]);
                        _objStore.StoreRating = Convert.ToString(dr["Total_Rating"]);
                        _objStore.StoreNumberOfRation = Convert.ToString(dr["No_Of_Rating"]);
                        _objStore.storePhoneNumber = Convert.ToString(dr["MobileNumber"]);
                        _objStore.StoreLongititue = Convert.ToString(dr["Longititude"]);
                        _objStore.State = "";
                        _objStore.Distance = "0.0";
                        // The count is normalised only when a rating is present. The rating is
                        // rounded to two places with banker's rounding, so a stored 4.125 becomes
                        // "4.12" (412.5 rounds to the even 412), and a count of "007" becomes "7".
                        if ((_objStore.StoreRating != null) && _objStore.StoreRating != String.Empty)
                        {
                            _objStore.StoreRating = Convert.ToString(Math.Round(Convert.ToDouble(_objStore.StoreRating), 2, MidpointRounding.ToEven));
                            _objStore.StoreNumberOfRation = Convert.ToString(Convert.ToInt32(_objStore.StoreNumberOfRation));
                        }
                        _lat2 = Convert.ToDouble(_objStore.StoreLatitue);
                        _long2 = Convert.ToDouble(_objStore.StoreLongititue);
                        _objStore.Distance = "0";
                        _objStore.Duration = "0";
                        // The store's point goes first and the caller's point second. A null
                        // result still keeps the store in the list, with Distance and Duration
                        // both "0".
                        _objResult = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_lat2, _long2, _lat1, _long1);
                        if (_objResult != null)
                        {
                            // Passing the distance through double normalises its text, so "3.50"
                            // is returned as "3.5". A distance that is not numeric throws here.
                            Double _distfor_mile_compare = Convert.ToDouble(_objResult.Distance);
                            _objStore.Distance = _objResult.Distance;
                            _objStore.Duration = _objResult.Duration;
                            Boolean _isvalid = true;



                            // Runs one extra query per store, so a listing of n stores costs n + 2
                            // queries in total.
                            _objStore.delivery_throgh_type = GetDeliveryThroughType(_objStore.StoreID);
                                _objStore.Distance = Convert.ToString(_distfor_mile_compare);
                                _objList.Add(_objStore);
                            

                        }
                        else
                        {
                            _objStore.Distance = "0";
                            _objStore.Duration = "0";
                            _objList.Add(_objStore);
                        }
                    }


                    if (_objList.Count > 0)
                    {
                        // The ordering is by name only, so a nearer store can appear after a
                        // farther one.
                        _objList = _objList.OrderBy(x => x.StoreName).ToList();
                    }




                }

                // Success is reported even when no store rows came back; the caller then receives
                // an empty list.
                _objReturnDetails.status = "Success";
                _objReturnDetails.errorMessage = "OK";
                _objReturnDetails._objReturn = _objList;

                return _objReturnDetails;
            }
        }
        
         
        /// <summary>
        /// Lists active stores other than StoreID 52, with distance, duration, image URL and
        /// delivery-through type. SearchText narrows the list to stores carrying a matching
        /// product, and Limit takes a random subset. The result is sorted by distance, then by
        /// store name.
        /// </summary>
        public Response<ReturnStoreDetails> GetStoreDetailsMilesWise(Store _objInput)
        {
            Response<ReturnStoreDetails> _objReturnDetails = new Response<ReturnStoreDetails>();
            List<ReturnStoreDetails> _objStoreLIst = new List<ReturnStoreDetails>();
            ReturnStoreDetails _objStore = new ReturnStoreDetails();
            ReturnDetailStoreDistanceMiles _objResult = new ReturnDetailStoreDistanceMiles();
            Customer _objrsult = new Customer();
            _objMysqlhelper = new MySqlHelper();
            
            
            #region Miles Distance
            // Each store's image URL is built as ServerUrl + "/Images/Store/" + ImagePath. If the
            // ServerUrl setting is missing, C# concatenation treats the null as empty, so the URL
            // starts at "/Images/Store/".
            String _ImageServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            String _StoreImageFolder = "/Images/Store/";

            int _distance = 0;
            String _query19 = String.Empty;
            Double _lat1 = 0.0, _long1 = 0.0, _lat2 = 0.0, _long2 = 0.0;

            if ((_objInput.Latitude == null) || _objInput.Latitude == String.Empty)
            {
                _objInput.Latitude = "0";

            }
            if ((_objInput.LongiTiude == null) || _objInput.LongiTiude == String.Empty)
            {
                _objInput.LongiTiude = "0";
            }

            _lat1 = Convert.ToDouble(_objInput.Latitude);
            _long1 = Convert.ToDouble(_objInput.LongiTiude);
            #endregion

            int result = _objrsult.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);

            if (result == 0)
            {
                _objReturnDetails.status = "Failed";
                _objReturnDetails.errorMessage = "Invalid Request";
                _objReturnDetails._objReturn = new List<ReturnStoreDetails>();
                return _objReturnDetails;
            }
            else
            {
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(StrQuery._qury20());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _distance = Convert.ToInt32(_ds.Tables[0].Rows[0]["MilsDistance_For_StoreSearch"]);
                }
                // This query and the search query below must both supply every column the mapping
                // loop reads, including ImagePath. The select * here gets ImagePath from
                // tbl_storemaster.
                String _query = String.Format("select * from tbl_storemaster SM" +
                                " inner join tbl_state_master STM" +
                                " on  SM.stateid = STM.ID " +
                                " where SM.status = 1 and SM.StoreID!=52");

                if (!String.IsNullOrEmpty(_objInput.SearchText))
                {

                    // Matches products with an active store-product link (Status 1), Is_Top_Pic
                    // set, and an active category, brand and store. Requiring CM.Status and
                    // BM.Status in the WHERE clause makes those LEFT JOINs behave like inner
                    // joins. GROUP BY yields one row per store however many products match.
                    // EscapeString handles quotes for the string literal, but a % or _ in the
                    // search text still acts as a LIKE wildcard.
                    _query = "SELECT SM.StoreID, StoreName, POSID, Address1, Address2, City, ZipCode, Latitude, Longititude, STM.Name, ShortName, Total_Rating, No_Of_Rating, MobileNumber, SM.ImagePath FROM tbl_product_store_master PSM INNER JOIN tbl_product_master PM ON PM.ProductID = PSM.ProductID LEFT JOIN tbl_category_master CM ON CM.CategoryID = PSM.CategoryID LEFT JOIN tbl_brand_masterr BM ON BM.BrandID = PSM.BrandID LEFT JOIN tbl_storemaster SM ON SM.StoreID = PSM.StoreID INNER JOIN tbl_state_master STM ON SM.stateid = STM.ID WHERE PSM.Status = 1 AND Is_Top_Pic = 1 AND CM.Status = 1 AND BM.Status = 1 AND SM.Status = 1 AND SM.StoreID != 52 AND PM.Product_Name LIKE '%" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.SearchText) + "%' GROUP BY SM.StoreID, StoreName, POSID, Address1, Address2, City, ZipCode, Latitude, Longititude, STM.Name, ShortName, Total_Rating, No_Of_Rating, MobileNumber, SM.ImagePath";
                }

                if (!String.IsNullOrEmpty(_objInput.Limit))
                {
                    Int32 _limit = 0;
                    if (Int32.TryParse(_objInput.Limit, out _limit))
                    {
                        // The clause is appended after GROUP BY when searching. A Limit of "3"
                        // therefore picks 3 random stores, and the sort by distance below reorders
                        // those 3; it does not select the 3 nearest stores.
                        if (_limit>0)
                            _query = String.Format("{0} ORDER BY RAND() LIMIT {1}", _query, _limit);
                    }
                }

                _ds
                     = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_query);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objStore = new ReturnStoreDetails();
                        _objStore.StoreName = Convert.ToString(dr["StoreName"]);
                        _objStore.StoreNo = Convert.ToString(dr["POSID"]);
                        _objStore.POID = Convert.ToString(dr["POSID"]);
                        _objStore.Address1 = Convert.ToString(dr["Address1"]);
                        _objStore.Address2 = Convert.ToString(dr["Address2"]);
                        _objStore.City = Convert.ToString(dr["City"]);
                        _objStore.ZipCode = Convert.ToString(dr["ZipCode"]);
                        _objStore.StoreID = Convert.ToString(dr["StoreID"]);
                        _objStore.StoreLatitue = Convert.ToString(dr["Latitude"]);
                        _objStore.State_name = Convert.ToString(dr["Name"]);
                        _objStore.ShortState_name = Convert.ToString(dr["ShortName"]);
                        _objStore.StoreLongititue = Convert.ToString(dr["Longititude"]);
                        _objStore.StoreRating = Convert.ToString(dr["Total_Rating"]);
                        _objStore.StoreNumberOfRation = Convert.ToString(dr["No_Of_Rating"]);
                        _objStore.storePhoneNumber = Convert.ToString(dr["MobileNumber"]);
                        _objStore.storeImagePath = _ImageServerUrl + _StoreImageFolder + Convert.ToString(dr["ImagePath"]);
                        _objStore.StoreLongititue = Convert.ToString(dr["Longititude"]);
                        _objStore.State = "";
                        _objStore.Distance = "0.0";
                        if ((_objStore.StoreRating != null) && _objStore.StoreRating != String.Empty)
                        {
                            _objStore.StoreRating = Convert.ToString(Math.Round(Convert.ToDouble(_objStore.StoreRating), 2, MidpointRounding.ToEven));
                            _objStore.StoreNumberOfRation = Convert.ToString(Convert.ToInt32(_objStore.StoreNumberOfRation));
                        }
                        _lat2 = Convert.ToDouble(_objStore.StoreLatitue);
                        _long2 = Convert.ToDouble(_objStore.StoreLongititue);
                        _objStore.Distance = "0";
                        _objStore.Duration = "0";
                        _objResult = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_lat2, _long2, _lat1, _long1);
                        if (_objResult != null)
                        {
                            Double _distfor_mile_compare = Convert.ToDouble(_objResult.Distance);
                            _objStore.Distance = _objResult.Distance;
                            _objStore.Duration = _objResult.Duration;
                            Boolean _isvalid = true;

                                // Runs one delivery-type query per listed store.
                                _objStore.delivery_throgh_type = GetDeliveryThroughType(_objStore.StoreID);

                                // Normalises the distance text, for example "2.50" becomes "2.5",
                                // so the numeric sort below parses the same value that the client
                                // receives.
                                _objStore.Distance = Convert.ToString(_distfor_mile_compare);
                                _objStoreLIst.Add(_objStore);

                        }
                        else
                        {
                            _objStore.Distance = "0";
                            _objStore.Duration = "0";
                            _objStoreLIst.Add(_objStore);
                        }
                    }


                    if (_objStoreLIst.Count > 0)
                    {
                        // Distances are parsed again for sorting, and ties fall back to the store
                        // name. Stores that got no distance result hold "0" and come first: "2.4",
                        // "0", "1.1" sort as "0", "1.1", "2.4".
                        _objStoreLIst = _objStoreLIst.OrderBy(x => Convert.ToDouble(x.Distance)).ThenBy(x => x.StoreName).ToList();
                    }




                }

                _objReturnDetails.status = "Success";
                _objReturnDetails.errorMessage = "OK";
                _objReturnDetails._objReturn = _objStoreLIst;

                return _objReturnDetails;
            }
        }


        /// <summary>
        /// Returns the Delivery_Through_Type of the first row for the store, or an empty string
        /// when there is none. A null store ID is escaped as an empty string, so it matches only
        /// rows whose storeid is empty. This method overwrites the shared _ds.
        /// </summary>
        public String GetDeliveryThroughType(string _storeid)
        {
            String _deliverythrough = string.Empty;
            String _query = "select * from tbl_store_delivery_through_master where storeid = '" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_storeid ?? string.Empty) + "' ";


            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count>0)
            {
                _deliverythrough = Convert.ToString(_ds.Tables[0].Rows[0]["Delivery_Through_Type"]);
            }
            return _deliverythrough;
        }


        /// <summary>
        /// Lists active stores from tbl_storemaster, with no state join, keeping only those for
        /// which Sp_App_GetStore_List (action 2) reports returnval "1". The returned items have no
        /// state names, phone, image, distance lookup or delivery type; Distance stays "0.0". No
        /// ORDER BY is applied, so the order is whatever the database returns.
        /// </summary>
        public Response<ReturnStoreDetails> StoreDetails(Store _objInput)
        {
            Response<ReturnStoreDetails> _objReturnDetails = new Response<ReturnStoreDetails>();
            List<ReturnStoreDetails> _objList = new List<ReturnStoreDetails>();
            ReturnStoreDetails _objStore = new ReturnStoreDetails();
            Customer _objrsult = new Customer();

            String _returnval = string.Empty;

            #region Miles Distance


            Double _lat1 = 0.0, _long1 = 0.0, _lat2 = 0.0, _long2 = 0.0;

            if ((_objInput.Latitude == null) || _objInput.Latitude == String.Empty)
            {
                _objInput.Latitude = "0";

            }
            if ((_objInput.LongiTiude == null) || _objInput.LongiTiude == String.Empty)
            {
                _objInput.LongiTiude = "0";
            }

            _lat1 = Convert.ToDouble(_objInput.Latitude);
            _long1 = Convert.ToDouble(_objInput.LongiTiude);
            #endregion

            int result = _objrsult.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);

            if (result == 0)
            {
                _objReturnDetails.status = "Failed";
                _objReturnDetails.errorMessage = "Invalid Request";
                _objReturnDetails._objReturn = new List<ReturnStoreDetails>();
                return _objReturnDetails;
            }
            else
            {
                String _query = "Select * from tbl_storemaster where status = 1  ";

                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_query);
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // A new parameter list per store keeps earlier stores' parameters out of
                        // the call. The store ID is sent as text taken from the row.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", "2"));
                        _objListParam.Add(new MySqlParameter("_storeID", Convert.ToString(dr["StoreID"])));
                        DataSet _ds2 = new DataSet();
                        _ds2 = _objMysqlhelper.SP_DataSet_return("Sp_App_GetStore_List", _objListParam.ToArray());
                        // Each included store costs one procedure call, on top of the single store
                        // query.
                        if (_ds2.Tables[0].Rows.Count > 0)
                        {
                            _returnval = Convert.ToString(_ds2.Tables[0].Rows[0]["returnval"]);

                        }
                        if (_returnval == "1")
                        {
                           

                            _objStore = new ReturnStoreDetails();
                            _objStore.StoreName = Convert.ToString(dr["StoreName"]);
                            _objStore.StoreNo = Convert.ToString(dr["POSID"]);
                            _objStore.POID = Convert.ToString(dr["POSID"]);
                            _objStore.Address1 = Convert.ToString(dr["Address1"]);
                            _objStore.Address2 = Convert.ToString(dr["Address2"]);
                            _objStore.City = Convert.ToString(dr["City"]);
                            _objStore.ZipCode = Convert.ToString(dr["ZipCode"]);
                            _objStore.StoreID = Convert.ToString(dr["StoreID"]);
                            _objStore.StoreLatitue = Convert.ToString(dr["Latitude"]);
                            _objStore.StoreLongititue = Convert.ToString(dr["Longititude"]);
                            _objStore.StoreRating = Convert.ToString(dr["Total_Rating"]);
                            _objStore.StoreNumberOfRation = Convert.ToString(dr["No_Of_Rating"]);
                            _objStore.State = "";
                            _objStore.Distance = "0.0";
                            if ((_objStore.StoreRating != null) && _objStore.StoreRating != String.Empty)
                            {
                                _objStore.StoreRating = Convert.ToString(Math.Round(Convert.ToDouble(_objStore.StoreRating), 2, MidpointRounding.ToEven));
                                _objStore.StoreNumberOfRation = Convert.ToString(Convert.ToInt32(_objStore.StoreNumberOfRation));
                            }

                            _objList.Add(_objStore);

                        }

                    }


                }

                _objReturnDetails.status = "Success";
                _objReturnDetails.errorMessage = "OK";
                _objReturnDetails._objReturn = _objList;

                return _objReturnDetails;
            }
        }


        /// <summary>
        /// Builds one store's full settings from the tables returned by
        /// SP_Store_GetStoreSettingDetails. With action 1: table 0 holds the settings, table 1 the
        /// address, table 2 the delivery charge, table 3 the delivery-through type, and the
        /// optional table 4 the EPX return path. Action 2 adds coupon and offer counts, and
        /// sp_store_delivery_time adds the weekday delivery hours. Every later step writes into
        /// _objSettings, which is the same object placed in _objList, so their values appear in the
        /// returned item.
        /// </summary>
        public Response<StoreSettingDetails> GetStoreSettingDetail(StoreSettingDetails _objInput)
        {
            Response<StoreSettingDetails> _objReturnDetails = new Response<StoreSettingDetails>();
            StoreSettingDetails _objSettings = new StoreSettingDetails();
            List<StoreSettingDetails> _objList = new List<StoreSettingDetails>();
            DeiveryTimeDetail _objDeiveryTimeDetail = new DeiveryTimeDetail();
            List<DeiveryTimeDetail> _objDeliveryTimeList = new List<DeiveryTimeDetail>();
            Customer _objrsult = new Customer();

            int result = _objrsult.CheckAuthontication(_objInput.AppKey, _objInput.AuthKey);
            if (result == 0)
            {
                _objReturnDetails.status = "Failed";
                _objReturnDetails.errorMessage = "Invalid Request";
                _objReturnDetails._objReturn = new List<StoreSettingDetails>();
                return _objReturnDetails;
            }
            
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            // Action 1 must return at least four tables whenever table 0 has rows, because tables
            // 1 to 3 are read without checking how many tables came back. Table 2 is read even
            // when table 0 is empty.
            _objListParam.Add(new MySqlParameter("_action", 1));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreSettingDetails", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                   

                    _objSettings.StoreID = Convert.ToString(dr["StoreID"]);
                    // The request's keys are blanked in the returned settings instead of being
                    // copied from the row.
                    _objSettings.AppKey = string.Empty;
                    _objSettings.AuthKey = string.Empty;
                    _objSettings.StoreDetailsID = Convert.ToString(dr["StoreDetailsID"]);
                    _objSettings.delivery_charge_constant = Convert.ToString(dr["delivery_charge_constant"]);
                    _objSettings.delivery_charge_percent = Convert.ToString(dr["delivery_charge_percent"]);
                    _objSettings.delivery_miles_allowed = Convert.ToString(dr["delivery_miles_allowed"]);
                    _objSettings.Status = Convert.ToString(dr["Status"]);
                    _objSettings.ncust_discount_percent = Convert.ToString(dr["ncust_discount_percent"]);
                    _objSettings.ncust_discount_constant = Convert.ToString(dr["ncust_discount_constant"]);
                    _objSettings.ncust_min_order_amount = Convert.ToString(dr["ncust_min_order_amount"]);
                    _objSettings.cs_phone_number = Convert.ToString(dr["cs_phone_number"]);
                    _objSettings.cs_email_address = Convert.ToString(dr["cs_email_address"]);
                    _objSettings.cs_contact_name = Convert.ToString(dr["cs_contact_name"]);
                    _objSettings.Store_Order_Terms = Convert.ToString(dr["Store_Order_Terms"]);
                    _objSettings.smtp_user_name = Convert.ToString(dr["smtp_user_name"]);
                    _objSettings.smtp_password = Convert.ToString(dr["smtp_password"]);
                    _objSettings.smtp_server_name = Convert.ToString(dr["smtp_server_name"]);
                    _objSettings.smtp_server_port = Convert.ToString(dr["smtp_server_port"]);
                    _objSettings.smtp_email_address = Convert.ToString(dr["smtp_email_address"]);
                    _objSettings.delivey_allowed_time_from = Convert.ToString(dr["delivey_allowed_time_from"]);
                    _objSettings.delivey_allowed_time_to = Convert.ToString(dr["delivey_allowed_time_to"]);
                    // Non-empty times are re-parsed with Convert.ToDateTime under the current
                    // culture and re-rendered as MM/dd/yyyy HH:mm:ss, so an afternoon
                    // half-past-two becomes 14:30:00. The "/" and ":" in that format print the
                    // current culture's separators. The UTC copies are set only when the local
                    // time is present; otherwise they are left unset.
                    if ((_objSettings.delivey_allowed_time_from != null) && _objSettings.delivey_allowed_time_from != string.Empty)
                    {
                        _objSettings.delivey_allowed_time_from = String.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(_objSettings.delivey_allowed_time_from));
                        _objSettings.delivey_allowed_UTC_time_from = Convert.ToString(dr["UTC_From_Time"])
 ;
                    }
                    if ((_objSettings.delivey_allowed_time_to != null) && _objSettings.delivey_allowed_time_to != string.Empty)
                    {
                        _objSettings.delivey_allowed_time_to = String.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(_objSettings.delivey_allowed_time_to));

                        _objSettings.delivey_allowed_UTC_time_to = Convert.ToString(dr["UTC_To_TIme"]);
                    }
                    _objSettings.Is_Recipe_Allowed = Convert.ToString(dr["Is_Recipe_Allowed"]);
                    _objSettings.delivery_setup_minutes = Convert.ToString(dr["delivery_setup_minutes"]);
                    _objSettings.iscodallowed = Convert.ToString(dr["IsCodAllowed"]);
                    _objSettings.isselfpickupallowed = Convert.ToString(dr["IsSelfPickupAllowed"]);
                    _objSettings.IsCoupenAllowed = Convert.ToString(dr["IsCoupenAllowed"]);
                    _objSettings.IsVertualshow = Convert.ToString(dr["IsVertualshow"]);
                    _objSettings.StorePaymentKey = Convert.ToString(dr["PaymentGetwayKey"]);
                    _objSettings.purchase_limit = Convert.ToString(dr["purchase_limit"]);
                    _objSettings.single_item_quantity_limit = Convert.ToString(dr["single_item_quantity_limit"]);
                    _objSettings.total_item_quantity_limit = Convert.ToString(dr["total_item_quantity_limit"]);
                    _objSettings.Is_For_Next_Day = Convert.ToString(dr["Is_For_Next_Day"]);
                    _objSettings.PaymentGatewayPassword = Convert.ToString(dr["PaymentGatewayPassword"]);
                    _objSettings.PaymentGatewayUsername = Convert.ToString(dr["PaymentGatewayUsername"]);
                    _objSettings.TimeForItemUpdate = Convert.ToString(dr["MinutesForItemUpdate"]);
                    _objSettings.SelfPickup_ServiceCharge = Convert.ToString(dr["selfpicup_service_charge"]);
                    // The help PDF link is a fixed string, not read from the settings row.
                    _objSettings.Mobile_Pdf_Link = "https://admin.storeapp.example/Help/PDF/Mobile_Help.pdf";
                    _objSettings.IsGiftCardAllowed = Convert.ToString(dr["IsGiftCardAllowed"]);

                    _objSettings.TERMINAL_NBR = Convert.ToString(dr["TERMINAL_NBR"]);
                    _objSettings.DBA_NBR = Convert.ToString(dr["DBA_NBR"]);
                    _objSettings.CUST_NBR = Convert.ToString(dr["CUST_NBR"]);
                    _objSettings.MERCH_NBR = Convert.ToString(dr["MERCH_NBR"]);
                    _objSettings.MAC_ADDRESS = Convert.ToString(dr["MAC_ADDRESS"]);
                    // TimeZone from the first settings row is used below to convert every weekday
                    // delivery time.
                    _objSettings.TimeZone = Convert.ToString(dr["Time_Zone"]);



                    // Table 4 is optional. When it has a row, the return URL is the ServerUrl
                    // setting followed by the stored path; otherwise it is an empty string.
                    if (_ds.Tables.Count > 4 && _ds.Tables[4].Rows.Count > 0)
                        _objSettings.EPX_Return_Url = ConfigurationManager.AppSettings["ServerUrl"] + Convert.ToString(_ds.Tables[4].Rows[0]["EPX_Return_Url"]);
                    else
                        _objSettings.EPX_Return_Url = string.Empty;

                    _objSettings.PaymentGatewayType  = Convert.ToString(dr["PaymentGatewayType"]);


                    // Address fields come from table 1. With several rows, the last row's values
                    // win.
                    foreach (DataRow dr1 in _ds.Tables[1].Rows)
                    {
                        _objSettings.Address1 = Convert.ToString(dr1["Address1"]);
                        _objSettings.Address2 = Convert.ToString(dr1["Address2"]);
                        _objSettings.City = Convert.ToString(dr1["City"]);
                        _objSettings.State = Convert.ToString(dr1["Name"]);
                        _objSettings.StoreName = Convert.ToString(dr1["StoreName"]);
                        _objSettings.StoreNo = Convert.ToString(dr1["StoreNo"]);
                        _objSettings.ZipCode = Convert.ToString(dr1["ZipCode"]);
                        _objSettings.POID = Convert.ToString(dr1["POSID"]);
                        _objSettings.Latitude = Convert.ToString(dr1["Latitude"]);
                        _objSettings.Longititude = Convert.ToString(dr1["Longititude"]);
                    }


                   if (_ds.Tables[3].Rows.Count > 0)
                    {
                        // Only the first row of table 3 is used.
                        _objSettings.Delivery_Through_Type = Convert.ToString(_ds.Tables[3].Rows[0]["Delivery_Through_Type"]);
                        _objSettings.Delivery_Through_Type_ID = Convert.ToString(_ds.Tables[3].Rows[0]["Delivery_Through_Type_ID"]);
                    }


                    
                    _objList.Add(_objSettings);
                }


            }

            // Charge details come from the first row of table 2. Its columns are spelled
            // Delivery_Dhrough_Type and Delivery_Dhrough_Type_ID in the result set, so those exact
            // names must stay in step with the procedure.
            if (_ds.Tables[2].Rows.Count > 0)
            {
                StoreDeliveryTypechargeDetails _objStoreDelivery = new StoreDeliveryTypechargeDetails();
                _objStoreDelivery.ID = Convert.ToString(_ds.Tables[2].Rows[0]["ID"]);
                _objStoreDelivery.StoreID = Convert.ToString(_ds.Tables[2].Rows[0]["StoreID"]);
                _objStoreDelivery.Delivery_Through_Type = Convert.ToString(_ds.Tables[2].Rows[0]["Delivery_Dhrough_Type"]);
                _objStoreDelivery.Store_FirstMilesCharge = Convert.ToString(_ds.Tables[2].Rows[0]["Store_FirstMilesCharge"]);
                _objStoreDelivery.Store_AfterFirstCharge = Convert.ToString(_ds.Tables[2].Rows[0]["Store_AfterFirstCharge"]);
                _objStoreDelivery.Store_FlateCharge = Convert.ToString(_ds.Tables[2].Rows[0]["Store_FlateCharge"]);
                _objStoreDelivery.Store_Percentage_Charge = Convert.ToString(_ds.Tables[2].Rows[0]["Store_Percentage_Charge"]);
                _objStoreDelivery.Store_ChargeType = Convert.ToString(_ds.Tables[2].Rows[0]["Store_ChargeType"]);
                _objStoreDelivery.Delivery_Through_Type_ID = Convert.ToString(_ds.Tables[2].Rows[0]["Delivery_Dhrough_Type_ID"]);
                _objStoreDelivery.First_Miles_Value = Convert.ToString(_ds.Tables[2].Rows[0]["First_Miles_value"]);
                _objSettings._objStoreDeliveryTypechargeDetails = _objStoreDelivery;


            }



            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            // Action 2 must return two tables: the first with _cpnCount and the second with
            // _cpnOffer. Table 1 is indexed without checking the table count.
            _objListParam.Add(new MySqlParameter("_action", 2));
             _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_GetStoreSettingDetails", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {               
                _objSettings.TotalCouponCount = Convert.ToString(_ds.Tables[0].Rows[0]["_cpnCount"]);
            }
            if (_ds.Tables[1].Rows.Count > 0)
            {              
                _objSettings.TotalOfferCount = Convert.ToString(_ds.Tables[1].Rows[0]["_cpnOffer"]);
            }



            // The procedure is called with literal arguments and the escaped store ID in fifth
            // position. A null StoreID is sent as an empty string.
            String _weekdayQuery = "call sp_store_delivery_time(2,0,'','','" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.StoreID ?? string.Empty) + "','','')";

            DataTable _dt = new DataTable();
            _dt = _objMysqlhelper.DataTable_return(_weekdayQuery);
            if (_dt.Rows.Count > 0)
            {
                // Weekday "1" through "7" map to SUNDAY through SATURDAY. Both times are converted
                // by StoreDetals.TimeZone.GetUtcTimeFromTimeZone using _objList[0].TimeZone, so at
                // least one settings row must exist; with no settings row, any weekday row makes
                // _objList[0] throw ArgumentOutOfRangeException. A row with any other Weekday
                // value is still added, with only day set.
                foreach (DataRow dr in _dt.Rows)
                {
                    _objDeiveryTimeDetail = new DeiveryTimeDetail();
                    _objDeiveryTimeDetail.day = Convert.ToString(dr["Weekday"]);
                    if (_objDeiveryTimeDetail.day == "1")
                    {

                        _objDeiveryTimeDetail.dayname = "SUNDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "2")
                    {
                        _objDeiveryTimeDetail.dayname = "MONDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "3")
                    {
                        _objDeiveryTimeDetail.dayname = "TUESDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "4")
                    {
                        _objDeiveryTimeDetail.dayname = "WEDNESDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "5")
                    {
                        _objDeiveryTimeDetail.dayname = "THURSDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "6")
                    {
                        _objDeiveryTimeDetail.dayname = "FRIDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    if (_objDeiveryTimeDetail.day == "7")
                    {
                        _objDeiveryTimeDetail.dayname = "SATURDAY";
                        _objDeiveryTimeDetail.fromtime = Convert.ToString(dr["TimeStart"]);
                        _objDeiveryTimeDetail.totime = Convert.ToString(dr["TimeEnd"]);
                        _objDeiveryTimeDetail.fromtime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.fromtime, _objList[0].TimeZone);
                        _objDeiveryTimeDetail.totime = StoreDetals.TimeZone.GetUtcTimeFromTimeZone(_objDeiveryTimeDetail.totime, _objList[0].TimeZone);

                    }
                    _objDeliveryTimeList.Add(_objDeiveryTimeDetail);

                }



            }


            // The delivery times are attached only when a settings row was found. With no settings
            // row, the status is "Failed" even though errorMessage reads "OK", and the returned
            // list is empty.
            if (_objList.Count > 0)
            {
                _objSettings._objDeliveryTime = _objDeliveryTimeList;
                _objReturnDetails.status = "Success";
                _objReturnDetails.errorMessage = "OK";
                _objReturnDetails._objReturn = _objList;
            }
            else
            {
                _objReturnDetails.status = "Failed";
                _objReturnDetails.errorMessage = "OK";
                _objReturnDetails._objReturn = new List<StoreSettingDetails>();
            }



            return _objReturnDetails;
        }

        /// <summary>
        /// Copies app-wide settings from the rows of StrQuery._query9 into a new AppMasterDetails.
        /// This method performs no key check, unlike the store methods. With several rows, the last
        /// row's values win. When no row comes back, status and errorMessage are left at whatever
        /// default AppMasterDetails has.
        /// </summary>
        public AppMasterDetails GetAppMasterSettingDetails(AppMasterDetails _objinInput)
        {
            AppMasterDetails _objReturn = new AppMasterDetails();
            try
            {


                 _ds = new DataSet();
                 _ds = _objMysqlhelper.DataSet_return(StrQuery._query9());
                  if (_ds.Tables[0].Rows.Count > 0)
                     {
                         foreach (DataRow dr in _ds.Tables[0].Rows)
                         {
                             _objReturn.EnvoirmentKeyValue = Convert.ToString(dr["EnvoirmentKeyValue"]);
                             _objReturn.Baseurl = Convert.ToString(dr["Baseurl"]);
                             _objReturn.LocalPaymentKeyValue = Convert.ToString(dr["LocalPaymentKeyValue"]);
                             _objReturn.Testpassword = Convert.ToString(dr["Testpassword"]);
                             _objReturn.Testusername = Convert.ToString(dr["Testusername"]);
                             _objReturn.TermsofService = Convert.ToString(dr["TermsofService"]);
                             _objReturn.HelpFAQ = Convert.ToString(dr["HelpFAQ"]);
                             _objReturn.PrivacyPolicy = Convert.ToString(dr["PrivacyPolicy"]);
                             _objReturn.TermsofUse = Convert.ToString(dr["TermsofUse"]);
                             _objReturn.DevelopmentBasedUrl = Convert.ToString(dr["DevelopmentBasedUrl"]);
                         }
                         _objReturn.status = "Success";
                         _objReturn.errorMessage = "OK";

                     }


            }
            catch (Exception)
            {
                // The bare throw rethrows the same exception with its original stack trace, so a
                // query failure reaches the caller unchanged.
                throw;
            }


            return _objReturn;


        }


        #endregion


    }
}
