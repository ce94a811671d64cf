/*
 * Stores and reads DoorDash delivery summary rows in MySQL for the admin panel. AddSummary sends
 * one summary to the sp_doordash_summary procedure, and IsDataImported checks whether a start and
 * end date period already has rows. GetOrderInfo looks up an order by its DoorDash id.
 * GetDoorDashSummaryByStore joins summaries to stores, orders and per-order charge details, and
 * formats each amount as en-US currency text. It then parses that text back to build a bold HTML
 * totals row. Every public method catches all exceptions, logs them through
 * CommonMethods.ErrorLogEntryPanel and returns a fallback result instead of throwing.
 */
using Allarel.Models;
using Allarel.Models.AdminModel;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;

namespace Allarel.BL.AdminPanel
{
    public class BL_DoorDashSummary
    {
        /// <summary>
        /// Sends one summary to sp_doordash_summary as action 1 and returns the helper's integer
        /// result. It returns 0 when anything throws, including a date string that cannot be
        /// parsed.
        /// </summary>
        public int AddSummary(DoorDash_Summary objInput)
        {
            // The full namespace is needed because MySql.Data.MySqlClient also declares a
            // MySqlHelper, which EscapeSql uses.
            Allarel.Models.MySqlHelper objMysqlhelper = new Allarel.Models.MySqlHelper();
            List<MySqlParameter> _objListParam = new List<MySqlParameter>();
            int res = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_Action", 1));
                // Each date string is parsed with the current culture's rules and resent as
                // yyyy-MM-dd, so under en-US a month/day/year input becomes year-month-day. An
                // empty string sends null instead. A null string is not caught by the == "" test,
                // and Convert.ToDateTime turns it into DateTime.MinValue.
                _objListParam.Add(new MySqlParameter("_startdate",
                    objInput.Start_Date == "" ? null : string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(objInput.Start_Date))));
                _objListParam.Add(new MySqlParameter("_endate",
                   objInput.End_Date == "" ? null : string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(objInput.End_Date))));
                _objListParam.Add(new MySqlParameter("_deliverydate",
                    objInput.Delivery_Date == "" ? null : string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(objInput.Delivery_Date))));
                _objListParam.Add(new MySqlParameter("_cancellationdate",
                    objInput.Cancellation_Date == "" ? null : string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(objInput.Cancellation_Date))));
                _objListParam.Add(new MySqlParameter("_doordashid", objInput.Doordash_Id));
                _objListParam.Add(new MySqlParameter("_deliveryid", objInput.Delivery_Id));
                _objListParam.Add(new MySqlParameter("_driveorderid", objInput.Drive_Order_Id));
                _objListParam.Add(new MySqlParameter("_storeid", objInput.StoreId));
                // Among the non-date fields, only Is_Return_Delivery maps an empty string to null.
                // The ids and amounts pass through as given.
                _objListParam.Add(new MySqlParameter("_isreturndelivery", objInput.Is_Return_Delivery == "" ? null : objInput.Is_Return_Delivery));
                _objListParam.Add(new MySqlParameter("_ordertotal", objInput.Order_Total));
                _objListParam.Add(new MySqlParameter("_commisiontotal", objInput.Commision_Total));
                _objListParam.Add(new MySqlParameter("_commisiontax", objInput.Commision_Tax));
                _objListParam.Add(new MySqlParameter("_adjustment", objInput.Adjustment));
                _objListParam.Add(new MySqlParameter("_cashadjustment", objInput.Cash_Adjustment));
                _objListParam.Add(new MySqlParameter("_dashertip", objInput.Dasher_Tip));
                _objListParam.Add(new MySqlParameter("_aggregatorfee", objInput.Aggregator_Fee));
                _objListParam.Add(new MySqlParameter("_acceptanceratefee", objInput.Acceptance_Rate_Fee));
                _objListParam.Add(new MySqlParameter("_totalcharge", objInput.Total_Charge));
                _objListParam.Add(new MySqlParameter("_notes", objInput.Notes));
                _objListParam.Add(new MySqlParameter("_orderno", objInput.OrderNo));
                res = objMysqlhelper.SP_Responce_return("sp_doordash_summary", _objListParam.ToArray());
            }
            catch (Exception ex)
            {
                // Only the message is logged and res keeps 0, so callers cannot tell a parse
                // failure from a database failure.
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashSummary ", "AddSummary", ex.Message, "0", "", "MySQLHelper");
            }
            return res;
        }
        /// <summary>
        /// Returns true when tbl_doordash_summary holds at least one row whose start and end
        /// calendar days equal the given ones. MySQL date() drops any time part on both sides. Both
        /// inputs are parsed and reformatted before they go into the SQL text. An input that
        /// Convert.ToDateTime rejects is logged and yields false, the same result as "not
        /// imported".
        /// </summary>
        public bool IsDataImported(string startdate, string enddate)
        {
            bool status = false;
            Allarel.Models.MySqlHelper objMysqlhelper = new Allarel.Models.MySqlHelper();
            DataTable dtable = new DataTable();
            try
            {
                string sqlstr = "Select * from tbl_doordash_summary where date(Start_Date)=date('" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(startdate)) + "') and date(End_Date)=date('" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(enddate)) + "')";
                dtable = objMysqlhelper.DataTable_return(sqlstr);
                if (dtable.Rows.Count > 0)
                {
                    status = true;
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashSummary ", "IsDataImported", ex.Message, "0", "", "MySQLHelper");
            }
            return status;

        }

        /// <summary>
        /// Reads the tbl_order_master rows whose DoorDash_Orderid equals the escaped id. A null id
        /// concatenates as an empty string, so the query compares against ''. After an exception,
        /// the empty DataTable created first is returned.
        /// </summary>
        public DataTable GetOrderInfo(string doordashorder)
        {
            DataTable dtable = new DataTable();
            Allarel.Models.MySqlHelper objMysqlhelper = new Allarel.Models.MySqlHelper();
            try
            {
                string sqlstr = @"select * from tbl_order_master where DoorDash_Orderid='" + EscapeSql(doordashorder) + "'";
                dtable = objMysqlhelper.DataTable_return(sqlstr);

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashSummary ", "AddSummary", ex.Message, "0", "", "MySQLHelper");
            }
            return dtable;
        }
        /// <summary>
        /// Builds the per-store listing for one summary period. Because of the inner joins, a
        /// summary appears only when its store exists, its Doordash_Id matches an order's
        /// DoorDash_Orderid, and that order number has a row in the charge details table. Several
        /// matches yield several rows. With no rows the status is still Success, and _objReturn and
        /// totalRow stay unset.
        /// </summary>
        public Response<DoorDash_Summary> GetDoorDashSummaryByStore(string storeid, string startdate, string enddate)
        {
            DataTable dtable = new DataTable();
            Allarel.Models.MySqlHelper objMysqlhelper = new Allarel.Models.MySqlHelper();
            List<DoorDash_Summary> lstDDS = new List<DoorDash_Summary>();
            Response<DoorDash_Summary> resp = new Response<DoorDash_Summary>();
            try
            {
                string sqlstr = @"select tbldd.*,store.StoreName,tbladmindd.Admin_Total_Charge, tbladmindd.Store_total_charge,tbladmindd.TipsAmount ,";
                // The with-tip totals are added in SQL. If either operand is NULL, MySQL yields
                // NULL, which arrives below as an empty string and is shown as $0.00.
                sqlstr += " (tbladmindd.Admin_Total_Charge + tbladmindd.TipsAmount) AdminTotal_With_Tip, (tbladmindd.Store_total_charge + tbladmindd.TipsAmount) StoreTotalWithTip";
                sqlstr += " from tbl_doordash_summary  tbldd inner join tbl_storemaster store  on store.storeid=tbldd.storeid inner join tbl_order_master om on om.DoorDash_Orderid = tbldd.Doordash_Id";
                sqlstr = sqlstr + " inner join door_dash_admin_store_del_charge_details tbladmindd on tbladmindd.orderno = om.OrderNo where tbldd.Storeid='" + EscapeSql(storeid) +
                    "' and date(Start_Date)=date('" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(startdate)) + "') and date(End_Date)=date('" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(enddate)) + "')";
                dtable = objMysqlhelper.DataTable_return(sqlstr);
                if (dtable.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtable.Rows)
                    {
                        DoorDash_Summary objDDS = new DoorDash_Summary();
                        // Start_Date and End_Date are converted without a DBNull check, so a null
                        // value throws and the call ends with status Error.
                        objDDS.Start_Date = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Start_Date"]));
                        objDDS.End_Date = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["End_Date"]));
                        // A DBNull date converts to an empty string and stays empty rather than
                        // being parsed.
                        objDDS.Cancellation_Date = Convert.ToString(dr["Cancellation_Date"]) == "" ?
                            "" : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Cancellation_Date"]));
                        objDDS.Delivery_Date = Convert.ToString(dr["Delivery_Date"]) == "" ?
                            "" : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Delivery_Date"]));
                        objDDS.Doordash_Id = Convert.ToString(dr["Doordash_Id"]);
                        objDDS.Delivery_Id = Convert.ToString(dr["Delivery_Id"]);
                        // Amounts become en-US currency text whatever the server culture is; for
                        // example, 1234.5 becomes $1,234.50. Empty values become $0.00, so the
                        // totals below can parse every row.
                        objDDS.Order_Total = Convert.ToString(dr["Order_Total"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Order_Total"]));
                        objDDS.Commision_Total = Convert.ToString(dr["Commision_Total"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Commision_Total"]));
                        objDDS.Dasher_Tip = Convert.ToString(dr["Dasher_Tip"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Dasher_Tip"]));
                        objDDS.Total_Charge = Convert.ToString(dr["Total_Charge"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Total_Charge"]));
                        // StoreId is filled with the store's name from the join, not its id.
                        objDDS.StoreId = Convert.ToString(dr["StoreName"]);
                        objDDS.OrderNo = Convert.ToString(dr["OrderNo"]);
                        objDDS.AdminCharge = Convert.ToString(dr["Admin_Total_Charge"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Admin_Total_Charge"]));
                        objDDS.AdminTotalCharge = Convert.ToString(dr["AdminTotal_With_Tip"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["AdminTotal_With_Tip"]));
                        objDDS.StoreCharge = Convert.ToString(dr["Store_total_charge"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["Store_total_charge"]));
                        objDDS.StoreTotalCharge = Convert.ToString(dr["StoreTotalWithTip"]) == "" ? "$0.00" : string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:C}", Convert.ToDecimal(dr["StoreTotalWithTip"]));
                        lstDDS.Add(objDDS);
                    }
                    resp._objReturn = lstDDS;
                    string str = "";
                    // The totals row undoes the formatting. Stripping $ from $1,234.50 leaves
                    // 1,234.50, which ParseAmount reads as 1234.50. A blank cell spanning six
                    // columns is followed by eight sum cells in the same order as the fields
                    // above. Each decimal sum is printed with ToString() under the server's
                    // current culture.
                    str = str + "<tr><td style='font-weight:bold;' colspan='6'>"+ "" + "</td><td style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.Order_Total.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td class='' style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.Commision_Total.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td class='' style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.Dasher_Tip.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td class='' style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.Total_Charge.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td id='' style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.AdminCharge.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td id='' style='font-weight:bold;'>$" + resp._objReturn.Sum(x => ParseAmount(x.AdminTotalCharge.Replace("$", ""))).ToString() + "</td>";
                    // The two store columns carry class cmp and display:none, so they start
                    // hidden.
                    str = str + "<td id='' class='cmp' style='font-weight:bold;display:none;'>$" + resp._objReturn.Sum(x => ParseAmount(x.StoreCharge.Replace("$", ""))).ToString() + "</td>";
                    str = str + "<td id='' class='cmp' style='font-weight:bold;display:none;'>$" + resp._objReturn.Sum(x => ParseAmount(x.StoreTotalCharge.Replace("$", ""))).ToString() + "</td>";
                    str += "</tr>";
                    resp.totalRow = str;
                    resp.status = "Success";
                }
                resp.status = "Success";

            }
            catch (Exception ex)
            {
                resp.status = "Error";
                CommonMethods.ErrorLogEntryPanel("BL_DoorDashSummary ", "GetDoorDashSummaryByStore", ex.Message, "0", "", "MySQLHelper");
            }
            return resp;

        }

        /// <summary>
        /// Currency style accepts thousands separators, a leading minus and parentheses for
        /// negatives. Text it still cannot read throws a FormatException, which the caller's catch
        /// turns into status Error.
        /// </summary>
        private static decimal ParseAmount(string value)
        {
            return decimal.Parse(value, NumberStyles.Currency, CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// EscapeString escapes quotes and backslashes so the value can sit inside a single-quoted
        /// SQL literal. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

    }
}
