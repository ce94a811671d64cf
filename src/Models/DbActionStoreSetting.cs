/*
 * Reads, writes and formats a store's settings row in tbl_store_setting_details, and also reads
 * and saves its bulk price update settings, for the store admin panel. GetStoreSetting turns raw
 * columns into display strings: currency, percent and 12-hour times. SaveStoreSettingDetails
 * strips those same symbols off again before writing, so values can round-trip through a form.
 * Saving and both bulk price methods take the store id from the StoreID session value, so they
 * need a current HTTP context with a session. The bulk price save first runs the detail lookup,
 * then a _Type 2 stored procedure call, then an insert procedure carrying the store's POSID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Web.Mvc;
using System.Text;
using System.Security.Cryptography;
using System.Net.Mail;

namespace Allarel.Models {
    public class DbActionStoreSetting {
        /// <summary>
        /// Holds the result set of the most recent read by GetStoreSetting or BulkPriceDetailByID.
        /// Each of those calls replaces it, so nothing carries over from one call to the next.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Instance helper that runs the SQL text and stored procedures used below.
        /// SaveStoreSettingDetails declares its own local helper of the same name instead of using
        /// this one.
        /// </summary>
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Rebuilt as a new list before every stored procedure call, so parameters added for one
        /// call never reach the next.
        /// </summary>
        private List<MySqlParameter> _objListParam;

        /// <summary>
        /// Backslash-escapes quotes and other special characters with the MySQL connector's static
        /// EscapeString, so text can sit inside single-quoted SQL literals. The global:: prefix
        /// names the connector's class explicitly, because the helper type used by the fields is a
        /// different class that offers DataSet_return and similar methods. Null is passed back
        /// unchanged, and string concatenation or AppendFormat then prints it as nothing, giving
        /// ''.
        /// </summary>
        private static string Escape(string value) {
            return value == null ? value : global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        #region Get Store Setting Details By ID
        /// <summary>
        /// Builds the display model for one store. The query reads every matching row and the loop
        /// overwrites the same object on each pass, so if there are several rows the last one wins.
        /// Numeric columns that come back empty, or as DBNull (whose ToString is empty), are
        /// replaced by "0" before conversion. With no row at all, the fields listed in the else
        /// branch become empty strings and Is_For_Next_Day becomes false. Fields not listed there
        /// keep whatever a new _StoreSettingDetail starts with.
        /// </summary>
        public _StoreSettingDetail GetStoreSetting(long _StoreID) {
            _StoreSettingDetail _objOutput = new _StoreSettingDetail();
             // _StoreID is a long, so its ToString puts only digits into the SQL text.
             string strSQL = " Select * from tbl_store_setting_details where StoreID=" + _StoreID.ToString();
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(strSQL);
            if (_ds.Tables[0].Rows.Count > 0) {
                foreach (DataRow row in _ds.Tables[0].Rows) {
                    _objOutput.StoreDetailsID = Convert.ToString(row["StoreDetailsID"].ToString());
                    _objOutput.StoreID = Convert.ToString(row["StoreID"].ToString());
                    // Currency formatting follows the current culture. Under en-US a stored 12.5
                    // becomes "$12.50" and 1250 becomes "$1,250.00". SaveStoreSettingDetails later
                    // removes "$" and "," to get the number back.
                    _objOutput.delivery_charge_constant = String.Format("{0:C}", Convert.ToDouble(row["delivery_charge_constant"].ToString() == "" ? "0" : row["delivery_charge_constant"].ToString()));
                    _objOutput.purchase_limit = String.Format("{0:C}", Convert.ToDouble(row["purchase_limit"].ToString() == "" ? "0" : row["purchase_limit"].ToString()));
                    // Percent fields keep the decimal's stored scale and add a suffix, so 2.50
                    // becomes "2.50 %" and an empty column becomes "0 %".
                    _objOutput.delivery_charge_percent = (Convert.ToDecimal(row["delivery_charge_percent"].ToString() == "" ? "0" : row["delivery_charge_percent"].ToString())).ToString() + " %";
                    _objOutput.delivery_miles_allowed = Convert.ToString(row["delivery_miles_allowed"].ToString());
                    _objOutput.total_item_quantity_limit = Convert.ToString(row["total_item_quantity_limit"].ToString());
                    _objOutput.single_item_quantity_limit = Convert.ToString(row["single_item_quantity_limit"].ToString());
                    _objOutput.Is_For_Next_Day = Convert.ToBoolean(row["Is_For_Next_Day"]);
                    _objOutput.ncust_discount_percent = (Convert.ToDecimal(row["ncust_discount_percent"].ToString() == "" ? "0" : row["ncust_discount_percent"].ToString())).ToString() + " %";
                    _objOutput.ncust_discount_constant = String.Format("{0:C}", Convert.ToDouble(row["ncust_discount_constant"].ToString() == "" ? "0" : row["ncust_discount_constant"].ToString()));
                    _objOutput.ncust_min_order_amount = String.Format("{0:C}", Convert.ToDouble(row["ncust_min_order_amount"].ToString() == "" ? "0" : row["ncust_min_order_amount"].ToString()));
                    _objOutput.cs_phone_number = row["cs_phone_number"].ToString(); ;
                    _objOutput.cs_email_address = row["cs_email_address"].ToString();
                    _objOutput.cs_contact_name = row["cs_contact_name"].ToString();
                    _objOutput.Store_Order_Terms = row["Store_Order_Terms"].ToString();
                    _objOutput.smtp_user_name = row["smtp_user_name"].ToString();
                    _objOutput.smtp_password = row["smtp_password"].ToString();
                    _objOutput.smtp_server_name = row["smtp_server_name"].ToString();
                    _objOutput.smtp_server_port = row["smtp_server_port"].ToString();
                    _objOutput.smtp_email_address = row["smtp_email_address"].ToString();
                    // The flag columns are copied as their raw column text with no conversion. The
                    // save path writes whatever text comes back in these fields.
                    _objOutput.isVertualllowed = row["IsVertualshow"].ToString();
                    _objOutput.isCoupenallowed = row["IsCoupenAllowed"].ToString();
                    _objOutput.isNotificationallowed = row["IsNotificationAllowed"].ToString();
                    _objOutput.PaymentGatewayUsername = row["PaymentGatewayUsername"].ToString();
                    _objOutput.PaymentGatewayPassword = row["PaymentGatewayPassword"].ToString();
                    // Only the time of day is shown, on a 12-hour clock: a stored time of 14:30
                    // becomes "02:30:00 PM". The date part that SaveStoreSettingDetails writes is
                    // dropped here.
                    if (row["delivey_allowed_time_from"].ToString() != "" && row["delivey_allowed_time_from"].ToString() != null) {
                        _objOutput.delivey_allowed_time_from = String.Format("{0:hh:mm:ss tt}", Convert.ToDateTime(row["delivey_allowed_time_from"]));
                    } else {
                        _objOutput.delivey_allowed_time_from = String.Empty;
                    }
                    if (row["delivey_allowed_time_to"].ToString() != "" && row["delivey_allowed_time_to"].ToString() != null) {
                        _objOutput.delivey_allowed_time_to = String.Format("{0:hh:mm:ss tt}", Convert.ToDateTime(row["delivey_allowed_time_to"]));
                    } else {
                        _objOutput.delivey_allowed_time_to = String.Empty;
                    }
                    _objOutput.iscodallowed = row["IsCodAllowed"].ToString();
                    _objOutput.isselfpickupallowed = row["IsSelfpickupAllowed"].ToString();
                    _objOutput.delivery_setup_minutes = Convert.ToString(row["delivery_setup_minutes"].ToString());
                    // Convert.ToString on the raw object maps DBNull to an empty string, the same
                    // result the ToString calls above give.
                    _objOutput.StorePaymentKey = Convert.ToString(row["PaymentGetwayKey"]);
                    _objOutput.TimeForItemUpdate = Convert.ToString(row["MinutesForItemUpdate"]);
                    _objOutput.selfpicup_service_charge = Convert.ToString(row["selfpicup_service_charge"]);
                }
            } else {
                _objOutput.StoreDetailsID = string.Empty;
                _objOutput.StoreID = string.Empty;
                _objOutput.delivery_charge_constant = string.Empty;
                _objOutput.delivery_charge_percent = string.Empty;
                _objOutput.delivery_miles_allowed = string.Empty;
                _objOutput.ncust_discount_percent = string.Empty;
                _objOutput.ncust_discount_constant = string.Empty;
                _objOutput.ncust_min_order_amount = string.Empty;
                _objOutput.cs_phone_number = string.Empty;
                _objOutput.cs_email_address = string.Empty;
                _objOutput.cs_contact_name = string.Empty;
                _objOutput.Store_Order_Terms = string.Empty;
                _objOutput.smtp_user_name = string.Empty;
                _objOutput.smtp_password = string.Empty;
                _objOutput.smtp_server_name = string.Empty;
                _objOutput.smtp_server_port = string.Empty;
                _objOutput.smtp_email_address = string.Empty;
                _objOutput.delivey_allowed_time_from = string.Empty;
                _objOutput.delivey_allowed_time_to = string.Empty;
                _objOutput.delivery_setup_minutes = string.Empty;
                _objOutput.purchase_limit = string.Empty;
                _objOutput.single_item_quantity_limit = string.Empty;
                _objOutput.total_item_quantity_limit = string.Empty;
                // Convert.ToBoolean(null) returns false, so a store with no settings row reads as
                // not next-day.
                _objOutput.Is_For_Next_Day = Convert.ToBoolean(null);
                _objOutput.PaymentGatewayUsername = string.Empty;
                _objOutput.PaymentGatewayPassword = string.Empty;

            }
            // Set on both paths, whether or not a row was found.
            _objOutput.isCoupenallowedYes = "yes";
            return _objOutput;
        }
        #endregion

        #region Save Store Apps Setting Details
        /// <summary>
        /// Writes the form model for the session's store. It counts the store's existing rows, then
        /// runs either an UPDATE or an INSERT built as SQL text. Numeric-looking fields have "%",
        /// "$" and "," removed, so "$1,250.00" is stored as "1250.00", which undoes
        /// GetStoreSetting's formatting. Text fields left empty are stored as the quoted
        /// four-letter text 'NULL', not as a database NULL. Only ncust_min_order_amount and
        /// cs_phone_number emit an unquoted SQL NULL when empty.
        /// </summary>
        public void SaveStoreSettingDetails(_StoreSettingDetail _objInput) {
            long stid = 0;
            // This local helper, and the local _ds below, shadow the fields of the same names, so
            // this method leaves the class's _ds untouched.
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            // Without a StoreID in session, stid stays 0. Because the update branch needs stid >
            // 0, the insert branch then writes a row with StoreID 0.
            if (System.Web.HttpContext.Current.Session["StoreID"] != null) {
                stid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            // Defaults for the insert branch; DateTime.Parse overwrites both before they are used.
            DateTime fdt = System.DateTime.Today;
            DateTime ftt = System.DateTime.Today;
            string spickupcharge = "";
            string cuppenCoudition = "";
            int recordcount = 0;
            // COUNT(*) always returns one row, so recordcount is the number of settings rows for
            // this store. Any value above 0 selects the update.
            DataSet _ds = _objMysqlhelper.DataSet_return("select count(*) as  cnt from tbl_store_setting_details where StoreID=" + stid.ToString());
            if (_ds.Tables[0].Rows.Count > 0) {
                recordcount = Convert.ToInt32(_ds.Tables[0].Rows[0][0]);
            }
            // An empty pickup charge becomes "0" here. Both branches then write "0" for a missing
            // charge, and the insert can call Replace on it without a null check.
            if (_objInput.selfpicup_service_charge == string.Empty || _objInput.selfpicup_service_charge == null) {
                _objInput.selfpicup_service_charge = "0";
            }
            // Update only when a session store exists and already has a row; every other case
            // inserts.
            if (stid > 0 && recordcount > 0) {
                // Update
                DateTime dtfrom = DateTime.Parse(_objInput.delivey_allowed_time_from);
                // Both times arrive from the form as text such as "02:30:00 PM", the format
                // GetStoreSetting produces. DateTime.Parse uses the current culture and attaches
                // today's date. An empty, null or unreadable value throws before the UPDATE is
                // built.
                DateTime dtto = DateTime.Parse(_objInput.delivey_allowed_time_to);
                StringBuilder _sbSQLquery = new StringBuilder();
                // Each AppendFormat adds one "column=value," pair. The last pair,
                // MinutesForItemUpdate, has no trailing comma so the WHERE clause can follow it
                // directly. Any added column has to keep that comma pattern.
                _sbSQLquery.AppendFormat("Update tbl_store_setting_details set StoreID={0},", stid);
                _sbSQLquery.AppendFormat("delivery_charge_constant='{0}',", Escape(string.IsNullOrEmpty(_objInput.delivery_charge_constant) ? Convert.ToString("0.00") : Convert.ToString(_objInput.delivery_charge_constant.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("selfpicup_service_charge='{0}',", Escape(string.IsNullOrEmpty(_objInput.selfpicup_service_charge) ? Convert.ToString("0.00") : Convert.ToString(_objInput.selfpicup_service_charge.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // Percent input drops only "%" and ",", so "2.50 %" from GetStoreSetting is
                // written without its sign.
                _sbSQLquery.AppendFormat("delivery_charge_percent='{0}',", Escape(string.IsNullOrEmpty(_objInput.delivery_charge_percent) ? Convert.ToString("0.00") : Convert.ToString(_objInput.delivery_charge_percent.Replace("%", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("delivery_miles_allowed='{0}',", Escape(string.IsNullOrEmpty(_objInput.delivery_miles_allowed) ? "0" : Convert.ToString(_objInput.delivery_miles_allowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("ncust_discount_percent='{0}',", Escape(string.IsNullOrEmpty(_objInput.ncust_discount_percent) ? "0.00" : Convert.ToString(_objInput.ncust_discount_percent.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("ncust_discount_constant='{0}',", Escape(string.IsNullOrEmpty(_objInput.ncust_discount_constant) ? "0.00" : Convert.ToString(_objInput.ncust_discount_constant.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // Unlike its neighbours, an empty value here emits a bare SQL NULL. For that
                // reason the quotes are added around the escaped value only when it is not empty.
                _sbSQLquery.AppendFormat("ncust_min_order_amount={0},", string.IsNullOrEmpty(_objInput.ncust_min_order_amount) ? "NULL" : "'" + Escape(Convert.ToString(_objInput.ncust_min_order_amount.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'");
                _sbSQLquery.AppendFormat("cs_phone_number={0},", string.IsNullOrEmpty(_objInput.cs_phone_number) ? "NULL" : "'" + Escape(Convert.ToString(_objInput.cs_phone_number.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'");
                // Empty text becomes Escape("NULL") inside quotes, which stores the string 'NULL'
                // rather than a database NULL.
                _sbSQLquery.AppendFormat("cs_email_address='{0}',", Escape(string.IsNullOrEmpty(_objInput.cs_email_address) ? "NULL" : Convert.ToString(_objInput.cs_email_address.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("cs_contact_name='{0}',", Escape(string.IsNullOrEmpty(_objInput.cs_contact_name) ? "NULL" : Convert.ToString(_objInput.cs_contact_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // Order terms and both passwords are escaped but not stripped, so "%", "$" and ","
                // inside them are kept as typed.
                _sbSQLquery.AppendFormat("Store_Order_Terms='{0}',", Escape(string.IsNullOrEmpty(_objInput.Store_Order_Terms) ? "NULL" : Convert.ToString(_objInput.Store_Order_Terms)));
                _sbSQLquery.AppendFormat("smtp_user_name='{0}',", Escape(string.IsNullOrEmpty(_objInput.smtp_user_name) ? "NULL" : Convert.ToString(_objInput.smtp_user_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("smtp_password='{0}',", Escape(string.IsNullOrEmpty(_objInput.smtp_password) ? "NULL" : Convert.ToString(_objInput.smtp_password)));
                _sbSQLquery.AppendFormat("smtp_server_name='{0}',", Escape(string.IsNullOrEmpty(_objInput.smtp_server_name) ? "NULL" : Convert.ToString(_objInput.smtp_server_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("smtp_server_port='{0}',", Escape(string.IsNullOrEmpty(_objInput.smtp_server_port) ? "NULL" : Convert.ToString(_objInput.smtp_server_port.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("smtp_email_address='{0}',", Escape(string.IsNullOrEmpty(_objInput.smtp_email_address) ? "NULL" : Convert.ToString(_objInput.smtp_email_address.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // Stored as full datetimes in 24-hour form, so 02:30:00 PM becomes today's date
                // followed by 14:30:00.
                _sbSQLquery.AppendFormat("delivey_allowed_time_from='{0}',", String.Format("{0:yyyy-MM-dd HH:mm:ss}", dtfrom));
                _sbSQLquery.AppendFormat("delivey_allowed_time_to='{0}',", String.Format("{0:yyyy-MM-dd HH:mm:ss}", dtto));

                // Count-like fields are stripped of symbols as well, so "1,000" is written as
                // "1000".
                _sbSQLquery.AppendFormat("delivery_setup_minutes='{0}',", Escape(string.IsNullOrEmpty(_objInput.delivery_setup_minutes) ? "NULL" : Convert.ToString(_objInput.delivery_setup_minutes.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("IsCodAllowed='{0}',", Escape(string.IsNullOrEmpty(_objInput.iscodallowed) ? "0" : Convert.ToString(_objInput.iscodallowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // The flag fields default to "0" when empty and otherwise store whatever text the
                // form sent.
                _sbSQLquery.AppendFormat("IsCoupenAllowed='{0}',", Escape(string.IsNullOrEmpty(_objInput.isCoupenallowed) ? Convert.ToString("0") : Convert.ToString(_objInput.isCoupenallowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("IsVertualshow='{0}',", Escape(string.IsNullOrEmpty(_objInput.isVertualllowed) ? Convert.ToString("0") : Convert.ToString(_objInput.isVertualllowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // IsSelfpickupAllowed is written as a number, not as escaped text. The inner
                // string.Empty.Replace("$", string.Empty) is just an empty string, so only "%" and
                // "," are removed. Input such as "1" becomes 1, while anything Convert.ToDecimal
                // cannot read, "$" included, throws FormatException.
                _sbSQLquery.AppendFormat("IsSelfpickupAllowed='{0}',", string.IsNullOrEmpty(_objInput.isselfpickupallowed) ? Convert.ToDecimal("0") : Convert.ToDecimal(_objInput.isselfpickupallowed.Replace("%", string.Empty.Replace("$", string.Empty)).Replace(",", string.Empty)));
                // The key is escaped as given. A null key becomes '' because AppendFormat prints a
                // null argument as nothing.
                _sbSQLquery.AppendFormat("PaymentGetwayKey='{0}',", Escape(_objInput.StorePaymentKey));
                // Quantity and purchase limits default to "0" or "0.00" when empty, so a blank
                // form field stores zero rather than 'NULL'.
                _sbSQLquery.AppendFormat("purchase_limit='{0}',", Escape(string.IsNullOrEmpty(_objInput.purchase_limit) ? Convert.ToString("0.00") : Convert.ToString(_objInput.purchase_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("total_item_quantity_limit='{0}',", Escape(string.IsNullOrEmpty(_objInput.total_item_quantity_limit) ? Convert.ToString("0") : Convert.ToString(_objInput.total_item_quantity_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                _sbSQLquery.AppendFormat("single_item_quantity_limit='{0}',", Escape(string.IsNullOrEmpty(_objInput.single_item_quantity_limit) ? Convert.ToString("0") : Convert.ToString(_objInput.single_item_quantity_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))));
                // The boolean goes in unquoted as 1 or 0 through Convert.ToInt32.
                _sbSQLquery.AppendFormat("Is_For_Next_Day={0},", Convert.ToInt32(_objInput.Is_For_Next_Day));
                _sbSQLquery.AppendFormat("PaymentGatewayPassword='{0}',", Escape(string.IsNullOrEmpty(_objInput.PaymentGatewayPassword) ? "NULL" : Convert.ToString(_objInput.PaymentGatewayPassword)));
                _sbSQLquery.AppendFormat("PaymentGatewayUsername='{0}',", Escape(string.IsNullOrEmpty(_objInput.PaymentGatewayUsername) ? "NULL" : Convert.ToString(_objInput.PaymentGatewayUsername)));
                _sbSQLquery.AppendFormat("MinutesForItemUpdate='{0}'", Escape(string.IsNullOrEmpty(_objInput.TimeForItemUpdate) ? "NULL" : Convert.ToString(_objInput.TimeForItemUpdate)));
                // The WHERE clause uses the session store, matching the StoreID set at the start
                // of the statement.
                _sbSQLquery.AppendFormat(" where StoreID={0}", stid);
               
                string _sqlQuery = _sbSQLquery.ToString();
                int _result = _objMysqlhelper.ExecuteNonQuery_IUD(_sqlQuery);
            } else {
                // Insert
                fdt = DateTime.Parse(_objInput.delivey_allowed_time_from);
                // Same parsing as the update path: today's date plus the entered time, with an
                // unreadable value throwing before the INSERT runs.
                ftt = DateTime.Parse(_objInput.delivey_allowed_time_to);
                // The column list and the values list pair up by position and must stay in the
                // same order. Values follow the same cleaning and defaults as the update, with
                // these differences. Is_For_Next_Day goes in through bool.ToString as an unquoted
                // True or False, which MySQL reads as 1 or 0. IsNotificationAllowed is always '1'.
                // cs_phone_number strips "(", ")" and "," instead of "%" and "$".
                // TimeForItemUpdate is escaped as given, so null becomes '' rather than 'NULL'.
                string _sqlQuery = " Insert Into tbl_store_setting_details(StoreID," +
                                                                          "delivery_charge_constant," +
                                                                          "purchase_limit," +
                                                                          "total_item_quantity_limit," +
                                                                          "single_item_quantity_limit," +
                                                                          "Is_For_Next_Day," +
                                                                          "delivery_charge_percent," +
                                                                          "delivery_miles_allowed," +
                                                                          "ncust_discount_percent," +
                                                                          "ncust_discount_constant," +
                                                                          "ncust_min_order_amount," +
                                                                          "cs_phone_number," +
                                                                          "cs_email_address," +
                                                                          "cs_contact_name," +
                                                                          "Store_Order_Terms," +
                                                                          "smtp_user_name," +
                                                                          "smtp_password," +
                                                                          "smtp_server_name," +
                                                                          "smtp_server_port," +
                                                                          "smtp_email_address," +
                                                                          "delivey_allowed_time_from," +
                                                                          "delivey_allowed_time_to," +
                                                                          "delivery_setup_minutes," +
                                                                          "IsCodAllowed," +
                                                                          "IsSelfpickupAllowed," +
                                                                          "IsCoupenAllowed," +
                                                                          "IsVertualshow," +
                                                                          "PaymentGetwayKey," +
                                                                          "PaymentGatewayUsername," +
                                                                          "PaymentGatewayPassword," +
                                                                          "IsNotificationAllowed," +
                                                                          "MinutesForItemUpdate," +"selfpicup_service_charge)"
                                                                          +

                                                              " values(" + stid.ToString() + ",'" +
                                                                          Escape(string.IsNullOrEmpty(_objInput.delivery_charge_constant) ? Convert.ToString("0.00") : Convert.ToString(_objInput.delivery_charge_constant.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.purchase_limit) ? Convert.ToString("0.00") : Convert.ToString(_objInput.purchase_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.total_item_quantity_limit) ? Convert.ToString("0") : Convert.ToString(_objInput.total_item_quantity_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                        Escape(string.IsNullOrEmpty(_objInput.single_item_quantity_limit) ? Convert.ToString("0") : Convert.ToString(_objInput.single_item_quantity_limit.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'," +
                                                                          _objInput.Is_For_Next_Day.ToString() + ",'" +
                                                                        Escape(string.IsNullOrEmpty(_objInput.delivery_charge_percent) ? Convert.ToString("0.00") : Convert.ToString(_objInput.delivery_charge_percent.Replace("%", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                          Escape(string.IsNullOrEmpty(_objInput.delivery_miles_allowed) ? "0" : Convert.ToString(_objInput.delivery_miles_allowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                        Escape(string.IsNullOrEmpty(_objInput.ncust_discount_percent) ? "0.00" : Convert.ToString(_objInput.ncust_discount_percent.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                        Escape(string.IsNullOrEmpty(_objInput.ncust_discount_constant) ? "0.00" : Convert.ToString(_objInput.ncust_discount_constant.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'," +
                                                                         (string.IsNullOrEmpty(_objInput.ncust_min_order_amount) ? "NULL" : "'" + Escape(Convert.ToString(_objInput.ncust_min_order_amount.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'") + "," +
                                                                         (string.IsNullOrEmpty(_objInput.cs_phone_number) ? "NULL" : "'" + Escape(Convert.ToString(_objInput.cs_phone_number.Replace("(", string.Empty).Replace(")", string.Empty).Replace(",", string.Empty))) + "'") + ",'" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.cs_email_address) ? "NULL" : Convert.ToString(_objInput.cs_email_address.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.cs_contact_name) ? "NULL" : Convert.ToString(_objInput.cs_contact_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.Store_Order_Terms) ? "NULL" : Convert.ToString(_objInput.Store_Order_Terms)) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.smtp_user_name) ? "NULL" : Convert.ToString(_objInput.smtp_user_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.smtp_password) ? "NULL" : Convert.ToString(_objInput.smtp_password)) + "','" +

                                                                         Escape(string.IsNullOrEmpty(_objInput.smtp_server_name) ? "NULL" : Convert.ToString(_objInput.smtp_server_name.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.smtp_server_port) ? "NULL" : Convert.ToString(_objInput.smtp_server_port.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.smtp_email_address) ? "NULL": Convert.ToString(_objInput.smtp_email_address.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         String.Format("{0:yyyy-MM-dd HH:mm:ss}", fdt) + "','" +
                                                                          String.Format("{0:yyyy-MM-dd HH:mm:ss}", ftt) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.delivery_setup_minutes) ? "NULL" : Convert.ToString(_objInput.delivery_setup_minutes.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.iscodallowed) ? "0" : Convert.ToString(_objInput.iscodallowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                          Escape(string.IsNullOrEmpty(_objInput.isCoupenallowed) ? Convert.ToString("0") : Convert.ToString(_objInput.isCoupenallowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.isVertualllowed) ? Convert.ToString("0") : Convert.ToString(_objInput.isVertualllowed.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty))) + "'," +
                                                                         (string.IsNullOrEmpty(_objInput.isselfpickupallowed) ? Convert.ToDecimal("0") : Convert.ToDecimal( _objInput.isselfpickupallowed.Replace("%", string.Empty.Replace("$", string.Empty)).Replace(",", string.Empty))).ToString()+ " ,'" +
                                                                          Escape(_objInput.StorePaymentKey) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.PaymentGatewayUsername) ? "NULL" : Convert.ToString(_objInput.PaymentGatewayUsername)) + "','" +
                                                                         Escape(string.IsNullOrEmpty(_objInput.PaymentGatewayPassword) ? "NULL" : Convert.ToString(_objInput.PaymentGatewayPassword)) + "','1','" +
                                                                          Escape(_objInput.TimeForItemUpdate) + "','" +
                                                                         Escape(Convert.ToString(_objInput.selfpicup_service_charge.Replace("%", string.Empty).Replace("$", string.Empty).Replace(",", string.Empty)))+"')";
                // Runs the INSERT on the same local helper the count query used.
                int _result = _objMysqlhelper.ExecuteNonQuery_IUD(_sqlQuery);
            }
        }
        #endregion

        #region BulkPriceUpdateSettings
        /// <summary>
        /// Returns the bulk price settings for the session's store through
        /// SP_BulkPriceUpdateSetting_GetDetails with _Type 1. Each row builds a fresh object, and
        /// the one returned is the last row read. With no row, a blank object whose ID is "0" comes
        /// back. The method never returns null: on any exception it logs the error and rethrows
        /// with throw;, which keeps the original stack trace.
        /// </summary>
        public BulkPriceUpdateSetting BulkPriceDetailByID(long id) {
            BulkPriceUpdateSetting _objOutput = new BulkPriceUpdateSetting();
            List<BulkPriceUpdateSetting> _objvarList = new List<BulkPriceUpdateSetting>();
            _objListParam = new List<MySqlParameter>();
            string Query = string.Empty;
            try {

                long stid = 0;
                // The store comes from the session, and is 0 when none is set.
                if (System.Web.HttpContext.Current.Session["StoreID"] != null) {
                    stid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                _objListParam.Add(new MySqlParameter("StoreID", stid));
                _objListParam.Add(new MySqlParameter("_Type", 1));     // 1=getdetails,2=update
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_BulkPriceUpdateSetting_GetDetails", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0) {
                    foreach (DataRow row in _ds.Tables[0].Rows) {
                        // A new object per row keeps each list entry separate; _objOutput ends up
                        // pointing at the last one.
                        _objOutput = new BulkPriceUpdateSetting();
                        _objOutput.StoreID = row["StoreID"].ToString();
                        _objOutput.POSID = row["POSID"].ToString();
                        _objOutput.Price = row["PriceValue"].ToString();
                        _objOutput.Type = row["Type"].ToString();
                        _objOutput.EndWithValure = row["Endwithvalue"].ToString();
                        _objOutput.ID = row["ID"].ToString();
                        _objOutput.PercentageType = (row["PercentageType"] == null ? "0" : row["PercentageType"]).ToString();
                        _objOutput.OprationType = (row["OprationType"] == null ? "0" : row["OprationType"]).ToString();


                        _objvarList.Add(_objOutput);

                    }
                } else {
                    _objOutput = new BulkPriceUpdateSetting();
                    _objOutput.StoreID = string.Empty;
                    _objOutput.POSID = string.Empty;
                    _objOutput.Price = string.Empty;
                    _objOutput.Type = string.Empty;
                    _objOutput.EndWithValure = string.Empty;
                    // ID "0" marks that no settings exist yet. PercentageType and OprationType are
                    // not set in this branch.
                    _objOutput.ID = "0";
                }



            } catch (Exception ex) {
                // Logged with the store admin panel source before rethrowing. When called from
                // BulkPriceUpdateSettingSave, that method's own catch logs the same failure a
                // second time and returns Failed.
                CommonMethods.ErrorLogEntryPanel("Store->BulkPriceDetailByID", "BulkPriceDetailByID()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }

            return _objOutput;
        }
        /// <summary>
        /// Saves the session store's bulk price settings in four steps. It calls
        /// BulkPriceDetailByID, runs the same procedure with _Type 2, looks up the store's POSID,
        /// then inserts the new values through SP_BulkPriceUpdateSetting_Insert. Any exception
        /// along the way is logged and turned into a ResponseConform with status "Failed" and a
        /// generic message instead of propagating. Success returns status "Success".
        /// </summary>
        public ResponseConform BulkPriceUpdateSettingSave(BulkPriceUpdateSetting objInput) {
            ResponseConform _objOutput = new ResponseConform();
            TaxCodeMaster _Taxobj = new TaxCodeMaster();
            List<TaxCodeMaster> _objTaxList = new List<TaxCodeMaster>();
            string Query = string.Empty;
            try {

                long stid = 0;
                _objListParam = new List<MySqlParameter>();
                if (System.Web.HttpContext.Current.Session["StoreID"] != null) {
                    stid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                BulkPriceUpdateSetting obj = new BulkPriceUpdateSetting();
                // BulkPriceDetailByID reads the session store itself and either returns an object
                // or throws. The null check below therefore always passes, and the _Type 2 call
                // runs on every save.
                obj = BulkPriceDetailByID(stid);

                if (obj != null) {
                    // update 
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("StoreID", stid));
                    _objListParam.Add(new MySqlParameter("_Type", 2));     // 1=getdetails,2=update
                   // _Type 2, labelled update in the comment above, runs before the new settings
                   // are inserted further down.
                   int cb_result = _objMysqlhelper.SP_Responce_return("SP_BulkPriceUpdateSetting_GetDetails", _objListParam.ToArray());

                }
                //POS ID
                long POSID = 0;
                // stid is a long, so the concatenated SQL holds only digits.
                string strQR2 = "SELECT POSID from tbl_storemaster where storeid=" + stid;
                DataTable _dtb2 = new DataTable();
                _dtb2 = _objMysqlhelper.DataTable_return(strQR2);

                // No store row, an empty value or DBNull leaves POSID at 0. A non-numeric value
                // makes long.Parse throw, which ends in the Failed response.
                if (_dtb2.Rows.Count > 0) {
                    string PosID = Convert.ToString(_dtb2.Rows[0][0]);
                    if (!String.IsNullOrEmpty(PosID))
                        POSID = long.Parse(PosID);
                }
                //Save New Settings

                _objListParam = new List<MySqlParameter>();
                // Values are passed as the form's strings; only storeid and posid are numbers.
                _objListParam.Add(new MySqlParameter("storeid", stid));
                _objListParam.Add(new MySqlParameter("posid", POSID));
                _objListParam.Add(new MySqlParameter("type", objInput.Type));
                _objListParam.Add(new MySqlParameter("pricevalue", objInput.Price));
                _objListParam.Add(new MySqlParameter("endwithvalue", objInput.EndWithValure));
                _objListParam.Add(new MySqlParameter("_PercentageType", objInput.PercentageType));
                _objListParam.Add(new MySqlParameter("_OprationType", objInput.OprationType));






                // Success is reported once this call returns without an exception.
                int cb1_result = _objMysqlhelper.SP_Responce_return("SP_BulkPriceUpdateSetting_Insert", _objListParam.ToArray());
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Record Saved Successfully !!";


            } catch (Exception ex) {
                // Failures are logged, then reported to the caller in the response object rather
                // than rethrown.
                CommonMethods.ErrorLogEntryPanel("Store->getUserDetails", "getUserDetails()", ex.Message, "0", "", "Store Admin Panel");
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, Please try again !!";
            }

            return _objOutput;
        }

        #endregion

    }
}
