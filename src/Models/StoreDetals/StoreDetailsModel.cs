/*
 * Holds the request and response shapes for store products, drop-down lists and store settings,
 * plus the code that reads and saves one store's settings row.
 * StoreSettingDetailsNew.GetStoreSetting turns raw columns into display text: currency amounts,
 * percentages with " %" and 12-hour delivery times. SaveUpdateStoreSettingDetils takes that same
 * text back and strips the marks before converting. It then issues an UPDATE or an INSERT,
 * depending on whether a row exists for the StoreID held in the web session. TimeZone converts the
 * local delivery window to UTC for storage, and GetAllTimeZonesList supplies the zone ids that
 * conversion accepts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Collections.ObjectModel;

namespace Allarel.Models.StoreDetals
{
    #region " Confirm Adddelete Response"
    /// <summary>
    /// Outcome envelope holding only status and errorMessage, the same pair the other response
    /// classes here carry.
    /// </summary>
    public class StoreItemConfirm
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
    }
    #endregion


    #region " Request Data for Get Store Details"
    /// <summary>
    /// Carries category, brand and store selections as strings; nothing here parses or validates
    /// the ids.
    /// </summary>
    public class ReqDataStoreDetails
    {

        public string CategroryID { get; set; }
        public string BrandID { get; set; }
        public string CategoryNAme { get; set; }
        public string BrandNAme { get; set; }
        public string StoreID { get; set; }

    }
    #endregion

    #region " Drop Down List"
    /// <summary>
    /// Generic drop-down reply. The item list is a public field, not a property, and nothing in
    /// this class creates it, so it is null until the producer assigns it.
    /// </summary>
    public class DropDownResponse<T>
    {
        public List<T> _objDrpDownItems;
        public string status { get; set; }
        public string errorMessage { get; set; }
    }


    /// <summary>
    /// This class and the three after it each hold one id/name pair for a drop-down option, both
    /// kept as text.
    /// </summary>
    public class ReturnSize
    {
        public string sizeid { get; set; }
        public string sizename { get; set; }
    }

    public class ReturnStoreList
    {
        public string storeid { get; set; }
        public string storename { get; set; }
    }

    public class ReturnCategoryList
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
    }
    public class ReturnBrandList
    {
        public string brandid { get; set; }
        public string brandname { get; set; }
    }
    #endregion

    #region " Store Productdetails"
    /// <summary>
    /// Same envelope as DropDownResponse plus _flg; the product list is again a public field left
    /// null until assigned.
    /// </summary>
    public class ReturnPrdocutdetaill<T>

    {
        public List<T> _objStorePRoductList;
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string _flg { get; set; }
    }
    /// <summary>
    /// One product as it appears in a store. It mixes catalog data, store pricing and stock, review
    /// data, form-state values (chk*, hdn*, dropSize, updatesize), purchase limits and sale
    /// settings. Every member is a string except Is_VirtualItem and Is_In_Sale.
    /// </summary>
    public class ReturnStoreProductDetails
    {
        public int Is_VirtualItem { get; set; }


        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }

        public string ProductID { get; set; }
        public string UpcCode { get; set; }
        public string ProductName { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string ShortDesc { get; set; }
        public string DetailDesc { get; set; }
        /// <summary>
        /// Prices, discount, deposit, tax and stock are text, so any arithmetic must parse them and
        /// cope with empty values.
        /// </summary>
        public string RegularPrice { get; set; }
        public string SalesPrice { get; set; }
        public string Discount { get; set; }
        public string Deposit { get; set; }
        public string Tax { get; set; }
        public string StockQty { get; set; }
        public string IsAddInStore { get; set; }
        public string Status { get; set; }
        public string ImagePath { get; set; }
        public string Size { get; set; }
        public string ProductStoreID { get; set; }
        public string ReviewByName { get; set; }
        public string Rating { get; set; }
        public string ReviewDetail { get; set; }
        public string Flag { get; set; }
        public string Is_Top_Pic { get; set; }
        public string NonBrndItem { get; set; }
        public string updatesize { get; set; }
        public string dropSize { get; set; }
        public string chksize { get; set; }
        public string chkimage { get; set; }
        public string chktoppic { get; set; }
        public string hdnstsId { get; set; }
        public string hdntoppic { get; set; }
        public string chkofferrItem { get; set; }
        public string chkDective { get; set; }
        public string Is_In_Offers { get; set; }
        /// <summary>
        /// Purchase limit settings: a quantity cap and three once-per flags, all held as text.
        /// </summary>
        public string PurQtyLimit { get; set; }
        public string OnceAtAddress { get; set; }
        public string OnceInday { get; set; }
        public string OnceInLife { get; set; }
        public string StoreID { get; set; }

        /// <summary>
        /// These sale members share names with ProductOnSaleModel, so values can be copied between
        /// the two by name.
        /// </summary>
        public Boolean Is_In_Sale { get; set; }
        public string Discount_Flat { get; set; }
        public string Discount_Percentage { get; set; }
        /// <summary>
        /// The sale date range is plain text; no format is enforced by these classes.
        /// </summary>
        public string Exp_Date_From { get; set; }
        public string Exp_Date_To { get; set; }
        public string Is_In_Feature { get; set; }
    }
    /// <summary>
    /// Sale-only subset of ReturnStoreProductDetails (ProductStoreID, StoreID, flag, discounts,
    /// dates) plus a PascalCase Status/ErrorMessage pair instead of the lower-case pair used
    /// elsewhere here.
    /// </summary>
    public class ProductOnSaleModel
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string ProductStoreID { get; set; }
        public Boolean Is_In_Sale { get; set; }
        public string Discount_Flat { get; set; }
        public string Discount_Percentage { get; set; }
        public string Exp_Date_From { get; set; }
        public string Exp_Date_To { get; set; }
        public string StoreID { get; set; }

    }
    #endregion

    #region " Store Setting Details"
    /// <summary>
    /// Reads and writes the tbl_store_setting_details row of one store. Reads produce formatted
    /// display strings, and saves accept those strings back and strip the formatting before numeric
    /// conversion.
    /// </summary>
    public class StoreSettingDetailsNew
    {

        /// <summary>
        /// Query helper used by GetStoreSetting; SaveUpdateStoreSettingDetils creates its own
        /// instance instead.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Escapes text for use inside single-quoted SQL literals and maps null to an empty string.
        /// It is qualified with global:: because plain MySqlHelper resolves to the instance helper
        /// type used for queries in this class.
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? string.Empty : global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        #region " Get Store Setting Details"
        /// <summary>
        /// Returns display-ready strings for the store's row, or blanks when there is no row;
        /// Status is Success in both cases.
        /// </summary>
        public ReturnStoreSettingDetail GetStoreSetting(Int64 _StoreID)
        {
            ReturnStoreSettingDetail objStoreSettingDetail = new ReturnStoreSettingDetail();

            // _StoreID is Int64, so its text is only digits and an optional minus sign.
            string Query = " Select * from tbl_store_setting_details where StoreID=" + _StoreID.ToString();
            System.Data.DataSet _ds = new System.Data.DataSet();
            _ds = _objMysqlhelper.DataSet_return(Query);
            // With no matching row the else branch fills blanks, so callers get empty text instead
            // of formatted values.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Every row overwrites the same object, so if several rows matched, the last one
                // returned wins.
                foreach (DataRow drw in _ds.Tables[0].Rows)
                {
                    objStoreSettingDetail.StoreDetailsID = Convert.ToString(drw["StoreDetailsID"].ToString());
                    objStoreSettingDetail.StoreID = Convert.ToString(drw["StoreID"].ToString());
                    // An empty or NULL column (DBNull.ToString() is empty) becomes 0 before
                    // formatting. {0:C} follows the current culture; under en-US, 5 shows as
                    // $5.00. The save path strips $ and , to read it back.
                    objStoreSettingDetail.delivery_charge_constant = string.Format("{0:C}", Convert.ToDouble((drw["delivery_charge_constant"].ToString() == "") ? ("0") : drw["delivery_charge_constant"].ToString()));
                    objStoreSettingDetail.purchase_limit = string.Format("{0:C}", Convert.ToDouble((drw["purchase_limit"].ToString() == "") ? ("0") : drw["purchase_limit"].ToString()));

                    // Percentages are shown as the decimal plus " %", e.g. 7.5 becomes "7.5 %".
                    // The save path removes % and leaves a trailing space, which Convert.ToDecimal
                    // accepts.
                    objStoreSettingDetail.delivery_charge_percent = Convert.ToDecimal((drw["delivery_charge_percent"].ToString() == "") ? ("0") : drw["delivery_charge_percent"].ToString()).ToString() + " %";
                    objStoreSettingDetail.delivery_miles_allowed = Convert.ToString(drw["delivery_miles_allowed"].ToString());

                    objStoreSettingDetail.total_item_quantity_limit = Convert.ToString(drw["total_item_quantity_limit"].ToString());
                    objStoreSettingDetail.single_item_quantity_limit = Convert.ToString(drw["single_item_quantity_limit"].ToString());
                    // Converted directly from the raw value, with no empty-value fallback like the
                    // money fields above.
                    objStoreSettingDetail.Is_For_Next_Day = Convert.ToBoolean(drw["Is_For_Next_Day"]);

                    objStoreSettingDetail.ncust_discount_percent = Convert.ToDecimal((drw["ncust_discount_percent"].ToString() == "") ? ("0") : drw["ncust_discount_percent"].ToString()).ToString() + " %";
                    objStoreSettingDetail.ncust_discount_constant = string.Format("{0:C}", Convert.ToDouble((drw["ncust_discount_constant"].ToString() == "") ? ("0") : drw["ncust_discount_constant"].ToString()));
                    objStoreSettingDetail.ncust_min_order_amount = string.Format("{0:C}", Convert.ToDouble((drw["ncust_min_order_amount"].ToString() == "") ? ("0") : drw["ncust_min_order_amount"].ToString()));
                    objStoreSettingDetail.cs_phone_number = drw["cs_phone_number"].ToString();
                    objStoreSettingDetail.cs_email_address = drw["cs_email_address"].ToString();
                    objStoreSettingDetail.cs_contact_name = drw["cs_contact_name"].ToString();

                    objStoreSettingDetail.Store_Order_Terms = drw["Store_Order_Terms"].ToString();
                    objStoreSettingDetail.smtp_user_name = drw["smtp_user_name"].ToString();
                    objStoreSettingDetail.smtp_password = drw["smtp_password"].ToString();
                    objStoreSettingDetail.smtp_server_name = drw["smtp_server_name"].ToString();
                    objStoreSettingDetail.smtp_server_port = drw["smtp_server_port"].ToString();
                    objStoreSettingDetail.smtp_email_address = drw["smtp_email_address"].ToString();
                    // Column names differ from property names here (IsVertualshow to
                    // isVertualllowed, IsCoupenAllowed to isCoupenallowed), so renaming either
                    // side must keep this mapping.
                    objStoreSettingDetail.isVertualllowed = drw["IsVertualshow"].ToString();
                    objStoreSettingDetail.isCoupenallowed = drw["IsCoupenAllowed"].ToString();
                    objStoreSettingDetail.isNotificationallowed = drw["IsNotificationAllowed"].ToString();

                    objStoreSettingDetail.PaymentGatewayUsername = drw["PaymentGatewayUsername"].ToString();
                    objStoreSettingDetail.PaymentGatewayPassword = drw["PaymentGatewayPassword"].ToString();
                    objStoreSettingDetail.Is_Recipe_Allowed = drw["Is_Recipe_Allowed"].ToString();
                    
                    // A stored datetime is reduced to a 12-hour clock time, e.g. 14:30 shows as
                    // 02:30 PM, and the date part is dropped. An empty column gives an empty
                    // string.
                    if ((drw["delivey_allowed_time_from"].ToString()) != "" && (drw["delivey_allowed_time_from"].ToString()) != null)
                    {
                        objStoreSettingDetail.delivey_allowed_time_from = string.Format("{0:hh:mm tt}", Convert.ToDateTime(drw["delivey_allowed_time_from"]));
                    }
                    else
                    {
                        objStoreSettingDetail.delivey_allowed_time_from = string.Empty;
                    }
                    if (drw["delivey_allowed_time_to"].ToString() != "" && drw["delivey_allowed_time_to"].ToString() != null)
                    {
                        objStoreSettingDetail.delivey_allowed_time_to = string.Format("{0:hh:mm tt}", Convert.ToDateTime(drw["delivey_allowed_time_to"]));
                    }
                    else
                    {

                        objStoreSettingDetail.delivey_allowed_time_to = string.Empty;

                    }
                    objStoreSettingDetail.iscodallowed = drw["IsCodAllowed"].ToString();
                    objStoreSettingDetail.isselfpickupallowed = drw["IsSelfpickupAllowed"].ToString();
                    objStoreSettingDetail.delivery_setup_minutes = Convert.ToString(drw["delivery_setup_minutes"].ToString());

                    // Convert.ToString on the raw value turns DBNull into an empty string, the
                    // same as ToString above.
                    objStoreSettingDetail.StorePaymentKey = Convert.ToString(drw["PaymentGetwayKey"]);

                    objStoreSettingDetail.TimeForItemUpdate = Convert.ToString(drw["MinutesForItemUpdate"]);
                    objStoreSettingDetail.selfpicup_service_charge = Convert.ToString(drw["selfpicup_service_charge"]);
                    objStoreSettingDetail.IsGiftCardAllowed = Convert.ToString(drw["IsGiftCardAllowed"]);
                      objStoreSettingDetail.Terminal_Nbr = Convert.ToString(drw["TERMINAL_NBR"]);
                        objStoreSettingDetail.Dba_Nbr = Convert.ToString(drw["DBA_NBR"]);
                        objStoreSettingDetail.Cust_Nbr = Convert.ToString(drw["CUST_NBR"]);
                        objStoreSettingDetail.Merch_Nbr = Convert.ToString(drw["MERCH_NBR"]);
                        objStoreSettingDetail.Mac_Address = Convert.ToString(drw["MAC_ADDRESS"]);
                        objStoreSettingDetail.PaymentGatewayType = Convert.ToString(drw["PaymentGatewayType"]);
                        // Holds the system time-zone id that GetUtcTimeFromTimeZone uses during a
                        // save.
                        objStoreSettingDetail.TimeZone = Convert.ToString(drw["Time_Zone"]);
                }
            }
            else
            {
                // Blank defaults for a store with no settings row yet.
                objStoreSettingDetail.StoreDetailsID = string.Empty;
                objStoreSettingDetail.StoreID = string.Empty;
                objStoreSettingDetail.delivery_charge_constant = string.Empty;
                objStoreSettingDetail.delivery_charge_percent = string.Empty;
                objStoreSettingDetail.delivery_miles_allowed = string.Empty;
                objStoreSettingDetail.ncust_discount_percent = string.Empty;
                objStoreSettingDetail.ncust_discount_constant = string.Empty;
                objStoreSettingDetail.ncust_min_order_amount = string.Empty; ;
                objStoreSettingDetail.cs_phone_number = string.Empty;
                objStoreSettingDetail.cs_email_address = string.Empty;
                objStoreSettingDetail.cs_contact_name = string.Empty;
                objStoreSettingDetail.Store_Order_Terms = string.Empty;
                objStoreSettingDetail.smtp_user_name = string.Empty;
                objStoreSettingDetail.smtp_password = string.Empty;
                objStoreSettingDetail.smtp_server_name = string.Empty;
                objStoreSettingDetail.smtp_server_port = string.Empty;
                objStoreSettingDetail.smtp_email_address = string.Empty;
                objStoreSettingDetail.delivey_allowed_time_from = string.Empty;
                objStoreSettingDetail.delivey_allowed_time_to = string.Empty;
                objStoreSettingDetail.delivery_setup_minutes = string.Empty;
                objStoreSettingDetail.purchase_limit = string.Empty;
                objStoreSettingDetail.single_item_quantity_limit = string.Empty;
                objStoreSettingDetail.total_item_quantity_limit = string.Empty;
                // Convert.ToBoolean(null) yields false.
                objStoreSettingDetail.Is_For_Next_Day = Convert.ToBoolean(null);
                objStoreSettingDetail.PaymentGatewayUsername = string.Empty; 
                objStoreSettingDetail.PaymentGatewayPassword = string.Empty;
                objStoreSettingDetail.Is_Recipe_Allowed = string.Empty;

                 objStoreSettingDetail.Terminal_Nbr = string.Empty;
                        objStoreSettingDetail.Dba_Nbr =string.Empty ;
                        objStoreSettingDetail.Cust_Nbr = string.Empty;
                        objStoreSettingDetail.Merch_Nbr = string.Empty;
                        objStoreSettingDetail.Mac_Address = string.Empty;
                        objStoreSettingDetail.PaymentGatewayType = string.Empty;
                        // TimeZone alone is set to "0" instead of empty. Fields not assigned in
                        // this branch, such as iscodallowed, isselfpickupallowed, StorePaymentKey,
                        // selfpicup_service_charge and IsGiftCardAllowed, stay null.
                        objStoreSettingDetail.TimeZone ="0";  
            }
            // These three are set on both paths, so Status is Success even when no row existed; an
            // empty StoreDetailsID marks that case.
            objStoreSettingDetail.isCoupenallowedYes = "yes";
            objStoreSettingDetail.Status = "Success";
            objStoreSettingDetail.errorMessage = "Record Get Successfully !!";


            return objStoreSettingDetail;
        }
        #endregion

        #region " Save and  Update Store Setting Details"
        /// <summary>
        /// Normalizes the edited settings, then updates the existing row for the session's store or
        /// inserts a new one. Only status and errorMessage are set on the result; its list stays
        /// null.
        /// </summary>
        public ResponseStoreSettingDetail<ReturnStoreSettingDetail> SaveUpdateStoreSettingDetils(ReturnStoreSettingDetail _objInput)
        {
            ResponseStoreSettingDetail<ReturnStoreSettingDetail> _objReturn = new ResponseStoreSettingDetail<ReturnStoreSettingDetail>();
            MySqlHelper _objmysql = new MySqlHelper();
            Int64 StoreId = 0;
            try
            {
                // The store comes from the web session, not from _objInput.StoreID; without a
                // session value StoreId stays 0.
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreId = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                int StoreDetailExistanceCount = 0;

                // Counts existing rows so the branch below can choose between update and insert.
                System.Data.DataSet _ds = _objmysql.DataSet_return("select count(*) as  cnt from tbl_store_setting_details where StoreID=" + StoreId.ToString());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    StoreDetailExistanceCount = Convert.ToInt32(_ds.Tables[0].Rows[0][0]);
                }

                // Only this field gets a default of "0"; other strings are dereferenced or
                // converted as they arrive.
                if (_objInput.selfpicup_service_charge == String.Empty || _objInput.selfpicup_service_charge == null)
                {
                    _objInput.selfpicup_service_charge = "0";
                }
                // Strips currency and percent marks and thousands separators from values
                // GetStoreSetting formatted, e.g. "$1,250.00" becomes "1250.00". The constant,
                // purchase limit and minimum order fields call Replace directly, so a null there
                // throws and ends in the catch below.
                _objInput.delivery_charge_constant = _objInput.delivery_charge_constant.Replace("$", "").Replace("%", "").Replace(",", "");
                _objInput.selfpicup_service_charge = _objInput.selfpicup_service_charge.Replace("$", "").Replace("%", "").Replace(",", "");
                _objInput.purchase_limit = _objInput.purchase_limit.Replace("$", "").Replace("%", "").Replace(",", "");
                _objInput.ncust_min_order_amount = _objInput.ncust_min_order_amount.Replace("$", "").Replace("%", "").Replace(",", "");
                // These three may be null: null stays null, and the later Convert.ToDecimal turns
                // it into 0 in the SQL.
                _objInput.delivery_charge_percent = _objInput.delivery_charge_percent == null ? null : _objInput.delivery_charge_percent.Replace("$", "").Replace("%", "").Replace(",", "");
                _objInput.ncust_discount_percent = _objInput.ncust_discount_percent == null ? null : _objInput.ncust_discount_percent.Replace("$", "").Replace("%", "").Replace(",", "");
                _objInput.ncust_discount_constant = _objInput.ncust_discount_constant == null ? null : _objInput.ncust_discount_constant.Replace("$", "").Replace("%", "").Replace(",", "");

                // A code of "1" becomes the first gateway name and any other non-empty value
                // except "0" becomes the second; empty and "0" pass through unchanged.
                if (!string.IsNullOrEmpty(_objInput.PaymentGatewayType) && _objInput.PaymentGatewayType != "0")
                    _objInput.PaymentGatewayType = (_objInput.PaymentGatewayType == "1") ? "CYGNUS" : "EPX";
                   

                // Converts the local delivery window to UTC text in the store's zone before
                // branching, so update and insert store the same values.
                _objInput.UTC_From_Time =     TimeZone.GetUtcTimeFromTimeZone(_objInput.delivey_allowed_time_from, _objInput.TimeZone);
                _objInput.UTC_To_Time=          TimeZone.GetUtcTimeFromTimeZone(_objInput.delivey_allowed_time_to, _objInput.TimeZone);




                // Updates only when a session store exists and already has a row; otherwise it
                // inserts, which with no session store means inserting StoreID 0.
                if (StoreId > 0 && StoreDetailExistanceCount > 0)
                {
                    // Convert.ToDateTime on a time-only string such as "02:30 PM" gives today's
                    // date at 14:30, and a null string gives DateTime.MinValue.
                    DateTime dtfrom = Convert.ToDateTime(_objInput.delivey_allowed_time_from);
                    DateTime dtto = Convert.ToDateTime(_objInput.delivey_allowed_time_to);
                    String _update = String.Empty;

                    // Numeric fields pass through Convert.ToDecimal or Convert.ToInt32 first, so
                    // non-numeric text throws here before anything is written. Text fields are
                    // escaped with SqlSafe and quoted. SMTP columns are written empty,
                    // Is_For_Next_Day as 0 and IsNotificationAllowed as 1, whatever the input
                    // holds.
                    _update = "UPDATE tbl_store_setting_details SET " +
                        "delivery_charge_constant =" + Convert.ToDecimal(_objInput.delivery_charge_constant).ToString() + " ," +
                        "delivery_charge_percent=" + Convert.ToDecimal(_objInput.delivery_charge_percent).ToString() + " ," +
                        "delivery_miles_allowed=" + Convert.ToInt32(_objInput.delivery_miles_allowed).ToString() + " ," +
                        "ncust_discount_percent=" + Convert.ToDecimal(_objInput.ncust_discount_percent).ToString() + " ," +
                        "ncust_discount_constant=" + Convert.ToDecimal(_objInput.ncust_discount_constant).ToString() + " ," +
                        "ncust_min_order_amount=" + Convert.ToDecimal(_objInput.ncust_min_order_amount).ToString() + " ," +
                        "cs_phone_number='" + SqlSafe(_objInput.cs_phone_number) + "' ," +
                        "cs_email_address='" + SqlSafe(_objInput.cs_email_address) + "' ,cs_contact_name='" + SqlSafe(_objInput.cs_contact_name) + "' ,Store_Order_Terms='" + SqlSafe(_objInput.Store_Order_Terms) + "' ,smtp_user_name='" + string.Empty + "' ,smtp_password='" + string.Empty + "' ,smtp_server_name='" + string.Empty + "' ,smtp_email_address='" + string.Empty + "',smtp_server_port='" + string.Empty + "' ,delivey_allowed_time_from='" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtfrom) + "' ,delivey_allowed_time_to='" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtto) + "' ,delivery_setup_minutes=" + Convert.ToDecimal(_objInput.delivery_setup_minutes).ToString() + " ,IsCodAllowed=" + Convert.ToInt32(_objInput.iscodallowed).ToString() + " ,IsSelfPickupAllowed='" + SqlSafe(_objInput.isselfpickupallowed) + "' ,IsCoupenAllowed=" + Convert.ToInt32(_objInput.isCoupenallowed).ToString() + " ,IsVertualshow=" + Convert.ToInt32(_objInput.isVertualllowed).ToString() + " ,PaymentGetwayKey='" + SqlSafe(_objInput.StorePaymentKey) + "' ,IsNotificationAllowed='1' ,purchase_limit=" + Convert.ToDecimal(_objInput.purchase_limit).ToString() + " ,single_item_quantity_limit=" + Convert.ToInt32(_objInput.single_item_quantity_limit).ToString() + " ,total_item_quantity_limit=" + Convert.ToInt32(_objInput.total_item_quantity_limit).ToString() + " ,Is_For_Next_Day=0 " +
                        ",PaymentGatewayUsername='" + SqlSafe(_objInput.PaymentGatewayUsername) + "', PaymentGatewayPassword='" + SqlSafe(_objInput.PaymentGatewayPassword) + "', MinutesForItemUpdate='" + SqlSafe(_objInput.TimeForItemUpdate) + "' ,selfpicup_service_charge=" + Convert.ToDecimal(_objInput.selfpicup_service_charge).ToString() + ", Is_Recipe_Allowed='" + SqlSafe(_objInput.Is_Recipe_Allowed) + "', IsGiftCardAllowed='" + SqlSafe(_objInput.IsGiftCardAllowed) + "'" +
                                   ",TERMINAL_NBR='" + SqlSafe(_objInput.Terminal_Nbr) + "' , DBA_NBR='" + SqlSafe(_objInput.Dba_Nbr) + "' ," +
                                     "CUST_NBR='" + SqlSafe(_objInput.Cust_Nbr) + "' , MERCH_NBR='" + SqlSafe(_objInput.Merch_Nbr) + "' ," +
                                     "MAC_ADDRESS='" + SqlSafe(_objInput.Mac_Address) + "' , PaymentGatewayType='" + _objInput.PaymentGatewayType + "', " +
                                    "UTC_From_Time ='" + _objInput.UTC_From_Time +"', "+
                                    "UTC_To_TIme ='" + _objInput.UTC_To_Time +"', "+
                                      "Time_Zone='" +_objInput.TimeZone+"' " +
                        "where storeid=" + StoreId.ToString() + ";";




                    // status and message are set only after the statement runs without throwing.
                    int _result = _objmysql.ExecuteNonQuery_IUD(_update);
                    _objReturn.status = "Success";
                    _objReturn.errorMessage = "Record Updated Successfully !!";


                }
                else
                {

                    // Same time parsing as the update branch.
                    DateTime dtfrom = Convert.ToDateTime(_objInput.delivey_allowed_time_from);
                    DateTime dtto = Convert.ToDateTime(_objInput.delivey_allowed_time_to);
                    // The values list must stay in the same order as the column list, so a new
                    // column needs its value at the matching position. Here Is_Recipe_Allowed goes
                    // through Convert.ToInt32, so it must be numeric text or null (null gives 0);
                    // the update writes it as quoted text instead.
                    String _insert = " Insert Into tbl_store_setting_details" +
                                     "(" +
                                         "StoreID,delivery_charge_constant,purchase_limit," +
                                        "total_item_quantity_limit,single_item_quantity_limit,Is_For_Next_Day,delivery_charge_percent,delivery_miles_allowed," +
                                        "ncust_discount_percent,ncust_discount_constant,ncust_min_order_amount," +
                                        "cs_phone_number,cs_email_address,cs_contact_name,Store_Order_Terms,smtp_user_name,smtp_password,smtp_server_name,smtp_server_port,smtp_email_address," +
                                        "delivey_allowed_time_from,delivey_allowed_time_to,delivery_setup_minutes," +
                                        "IsCodAllowed,IsSelfpickupAllowed,IsCoupenAllowed,IsVertualshow,PaymentGetwayKey,PaymentGatewayUsername,PaymentGatewayPassword,IsNotificationAllowed,MinutesForItemUpdate,selfpicup_service_charge,Is_Recipe_Allowed,IsGiftCardAllowed,TERMINAL_NBR,DBA_NBR,CUST_NBR,MERCH_NBR,MAC_ADDRESS,PaymentGatewayType,UTC_From_Time,UTC_To_TIme,Time_Zone)" +
                                        " values(" +
                                        StoreId.ToString() + "," +
                                        Convert.ToDecimal(_objInput.delivery_charge_constant).ToString() + "," +
                                        Convert.ToDecimal(_objInput.purchase_limit).ToString() + "," +
                                        Convert.ToInt32(_objInput.total_item_quantity_limit).ToString() + "," +
                                        Convert.ToInt32(_objInput.single_item_quantity_limit).ToString() + "," +
                                        "0," +
                                        Convert.ToDecimal(_objInput.delivery_charge_percent).ToString() + "," +
                                        Convert.ToInt32(_objInput.delivery_miles_allowed).ToString() + "," +
                                        Convert.ToDecimal(_objInput.ncust_discount_percent).ToString() + "," +
                                        Convert.ToDecimal(_objInput.ncust_discount_constant).ToString() + "," +
                                        Convert.ToDecimal(_objInput.ncust_min_order_amount).ToString() + "," +
                                        "'" + SqlSafe(_objInput.cs_phone_number) + "'," +
                                        "'" + SqlSafe(_objInput.cs_email_address) + "'," +
                                        "'" + SqlSafe(_objInput.cs_contact_name) + "'," +
                                        "'" + SqlSafe(_objInput.Store_Order_Terms) + "'," +
                                        "'" + string.Empty + "'," +
                                        "'" + string.Empty + "'," +
                                        "'" + string.Empty + "'," +
                                        "'" + string.Empty + "'," +
                                        "'" + string.Empty + "'," +
                                        "'" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtfrom) + "'," +
                                        "'" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dtto) + "'," +
                                        "'" + Convert.ToDecimal(_objInput.delivery_setup_minutes).ToString() + "'," +
                                        Convert.ToInt32(_objInput.iscodallowed).ToString() + "," +
                                        "'" + SqlSafe(_objInput.isselfpickupallowed) + "'," +
                                        "'" + Convert.ToInt32(_objInput.isCoupenallowed).ToString() + "'," +
                                        Convert.ToInt32(_objInput.isVertualllowed).ToString() + " ," +
                                        "'" + SqlSafe(_objInput.StorePaymentKey) + "'," +
                                        "'" + SqlSafe(_objInput.PaymentGatewayUsername) + "'," +
                                        "'" + SqlSafe(_objInput.PaymentGatewayPassword) + "'," +
                                        "'1'," +
                                        "'" + SqlSafe(_objInput.TimeForItemUpdate) + "'," +
                                        "'" + Convert.ToDecimal(_objInput.selfpicup_service_charge).ToString() + "'," +
                                        Convert.ToInt32(_objInput.Is_Recipe_Allowed).ToString() + "," +
                                        "'" + SqlSafe(_objInput.IsGiftCardAllowed) + "' ," +
                                          "'" + SqlSafe(_objInput.Terminal_Nbr) + "' ," +
                                          "'" + SqlSafe(_objInput.Dba_Nbr) + "' ," +
                                        "'" + SqlSafe(_objInput.Cust_Nbr) + "' ," +
                                        "'" + SqlSafe(_objInput.Merch_Nbr) + "' ," +
                                        "'" + SqlSafe(_objInput.Mac_Address) + "' ,"+
                                        "'" + _objInput.PaymentGatewayType + "' ,  "+
                                          "'" + _objInput.UTC_From_Time  + "',"+
                                         "'" + _objInput.UTC_To_Time +"','"+_objInput.TimeZone+"')";

                    int _result = _objmysql.ExecuteNonQuery_IUD(_insert);
                    _objReturn.status = "Success";
                    // The insert reports the same message as the update.
                    _objReturn.errorMessage = "Record Updated Successfully !!";

                }

            }

            catch (Exception ex)
            {
                // The exception message goes to the error log and is not rethrown. status and
                // errorMessage stay null, which is how callers can tell a save failed.
                CommonMethods.ErrorLogEntryPanel("SaveUpdateStoreSettingDetils ", "SaveUpdateStoreSettingDetils", ex.Message, "0", "", "StoreSettingDetails.cs");
            }

            return _objReturn;

        }


        #endregion


        #region " Get All Time Zones List"
        /// <summary>
        /// Lists every time zone the host knows as DisplayName/Id pairs. An Id from this list is
        /// what GetUtcTimeFromTimeZone expects, so a zone picked here works when the settings are
        /// saved.
        /// </summary>
        public Response<TimeZone> GetAllTimeZonesList()
        {
            Response<TimeZone> _objReturn = new Response<TimeZone>();

            

            ReadOnlyCollection<TimeZoneInfo> tzCollection;
            tzCollection = TimeZoneInfo.GetSystemTimeZones();

           

           // Projects each TimeZoneInfo into this file's TimeZone class, keeping only the display
           // name and id.
           _objReturn._objReturn = (from s in tzCollection select new TimeZone{DisplayName=s.DisplayName,Id=s.Id}).ToList();

           

            _objReturn.status = "Success";
            _objReturn.errorMessage = "";


            return _objReturn;

        }


        #endregion

    }
    /// <summary>
    /// Settings response envelope; SaveUpdateStoreSettingDetils fills only status and errorMessage,
    /// so the list field stays null there.
    /// </summary>
    public class ResponseStoreSettingDetail<T>
    {
        public List<T> _objStoreSettingDetail;
        public string status { get; set; }
        public string errorMessage { get; set; }
    }


    /// <summary>
    /// All settings travel as strings except Is_For_Next_Day. Money and percent fields carry
    /// GetStoreSetting's formatted text on the way out and may carry formatted or plain numbers on
    /// the way in.
    /// </summary>
    public class ReturnStoreSettingDetail
    {
        public string StoreDetailsID { get; set; }
        public string StoreID { get; set; }
        public string delivery_charge_constant { get; set; }
        public string selfpicup_service_charge { get; set; }
        public string delivery_charge_percent { get; set; }
        public string delivery_miles_allowed { get; set; }
        public string ncust_discount_percent { get; set; }
        public string ncust_discount_constant { get; set; }
        public string ncust_min_order_amount { get; set; }
        public string cs_phone_number { get; set; }
        public string cs_email_address { get; set; }
        public string cs_contact_name { get; set; }
        public string Store_Order_Terms { get; set; }
        public string smtp_user_name { get; set; }
        public string smtp_password { get; set; }
        public string smtp_server_name { get; set; }
        public string smtp_server_port { get; set; }
        public string purchase_limit { get; set; }
        public string single_item_quantity_limit { get; set; }
        public string total_item_quantity_limit { get; set; }
        public bool Is_For_Next_Day { get; set; }
        public string smtp_email_address { get; set; }
        public string delivey_allowed_time_from { get; set; }
        public string delivey_allowed_time_to { get; set; }
        public string delivery_setup_minutes { get; set; }
        public string iscodallowed { get; set; }
        public string isselfpickupallowed { get; set; }
        public string Status { get; set; }
        public string isCoupenallowed { get; set; }
        public string isVertualllowed { get; set; }
        public string isCoupenallowedYes { get; set; }
        public string StorePaymentKey { get; set; }
        public string isNotificationallowed { get; set; }
        public string PaymentGatewayUsername { get; set; }
        public string PaymentGatewayPassword { get; set; }
        public string TimeForItemUpdate { get; set; }
        public string errorMessage { get; set; }
        public string Is_Recipe_Allowed { get; set; }
        public string IsGiftCardAllowed { get; set; }
          public string Terminal_Nbr { get; set; }
        public string Dba_Nbr { get; set; }
        public string Cust_Nbr { get; set; }
        public string Merch_Nbr { get; set; }
        public string Mac_Address { get; set; }
        public string PaymentGatewayType { get; set; }
        /// <summary>
        /// Both UTC fields are filled by SaveUpdateStoreSettingDetils from the local times and
        /// TimeZone; GetStoreSetting does not read them back.
        /// </summary>
        public string UTC_From_Time { get; set; }
        public string UTC_To_Time { get; set; }
        public string TimeZone { get; set; }
    }
    /// <summary>
    /// Inside this namespace the name resolves to this class before System.TimeZone, which is why
    /// the save code can call TimeZone.GetUtcTimeFromTimeZone unqualified.
    /// </summary>
    public  class TimeZone
    {
        #region " Get Time From Time Zone"
        public string DisplayName { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Parses timestring as a wall-clock time in the given zone id and returns UTC text in the
        /// form yyyy-MM-ddTHH:mm:ss.fffZ. For example, "02:30 PM" while the zone is at UTC-5 gives
        /// today's date followed by T19:30:00.000Z.
        /// </summary>
        public static string GetUtcTimeFromTimeZone(string timestring, string timezone)
        {
            string convertedUtcTime = string.Empty;

            TimeZoneInfo timeZoneInfo = null;

            // An empty id falls back to Central Standard Time; an id the host does not know makes
            // FindSystemTimeZoneById throw, which ends a save in its catch.
            if (!string.IsNullOrEmpty(timezone))
                timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timezone);
            else
                timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");


            // The parsed value has unspecified kind, so ConvertTimeToUtc reads it as a time in
            // timeZoneInfo, not in the server's local zone.
            var dateTime = Convert.ToDateTime(timestring);
            // Quoted literals keep the separators fixed whatever the current culture.
            convertedUtcTime = TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZoneInfo).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
           
            return convertedUtcTime;
        }
        #endregion
    }
    #endregion

}
