/*
 * Builds the DoorDash delivery-charge reports from one stored procedure,
 * Sp_Report_DoorDash_Charge, whose first argument picks the mode: 1 gives per-store summaries, and
 * 2 gives per-order details for one store. Both methods escape the date texts, turn each result
 * row into a model whose money fields are pre-formatted with the current culture's currency
 * format, and wrap the list in a Response with a status of "Success" or "Error". GetDetails also
 * builds an HTML totals row by parsing those formatted strings back into decimals. Any exception
 * is logged through CommonMethods and returned as a generic error message instead of being
 * rethrown.
 */
using Allarel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models.Reports
{
    /// <summary>
    /// Stateless; each call opens its own MySqlHelper and shares nothing with other calls.
    /// </summary>
    public class DBDoorDashChargeReport
    {
        /// <summary>
        /// Returns one summary row per store for the date range, or an empty list when nothing
        /// matches.
        /// </summary>
        public Response<ChargeSummary> GetSummary(string startDate, string endDate)
        {
            Response<ChargeSummary> response = new Response<ChargeSummary>();
            MySqlHelper objMySql = new MySqlHelper();
            try
            {
                DataTable OrderDt = new DataTable();
                // Mode 1 with store id 0. A null date becomes an empty string, and each date is
                // escaped and quoted before being spliced into the call text.
                OrderDt = objMySql.DataTable_return("Call Sp_Report_DoorDash_Charge(1,'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(startDate ?? "") + "','" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(endDate ?? "") + "',0)");
                // An empty result still yields an empty list, not null, so callers can iterate
                // without a check.
                if (OrderDt.Rows.Count > 0)
                {
                    response._objReturn = new List<ChargeSummary>();
                    foreach (DataRow dr in OrderDt.Rows)
                    {
                        ChargeSummary charge = new ChargeSummary();
                        charge.storeid = Convert.ToString(dr["storeid"]);
                        charge.storename = Convert.ToString(dr["storename"]);
                        charge.totaltransactions = Convert.ToString(dr["Transactions"]);
                        charge.totalmiles = Convert.ToString(dr["TotalMiles"]);
                        // The value is passed through a string before conversion; {0:C} uses the
                        // current culture, so under en-US 1234.5 becomes "$1,234.50".
                        charge.totaldoordashcharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["TotalDoorDashCharge"])));
                        charge.totaladmincharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["TotalAdminCharge"])));
                        charge.totalstorecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["TotalStoreCharge"])));
                        // A blank tips cell is shown as "$0.00" rather than being converted.
                        charge.totaltips = Convert.ToString(dr["TotalTips"]) == "" ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["TotalTips"]));
                        // Each party's subtotal is its charge plus the tips, for example a
                        // DoorDash charge of 12.50 and tips of 3.00 give "$15.50".
                        charge.doordashsubtotal = string.Format("{0:C}", Convert.ToDecimal(dr["TotalDoorDashCharge"]) + Convert.ToDecimal(dr["TotalTips"]));
                        charge.storesubtotal = string.Format("{0:C}", Convert.ToDecimal(dr["TotalStoreCharge"]) + Convert.ToDecimal(dr["TotalTips"]));
                        charge.adminsubtotal = string.Format("{0:C}", Convert.ToDecimal(dr["TotalAdminCharge"]) + Convert.ToDecimal(dr["TotalTips"]));


                        response._objReturn.Add(charge);
                    }
                }
                else
                {
                    response._objReturn = new List<ChargeSummary>();
                }
                // Success is reported whether or not any rows came back.
                response.status = "Success";
            }
            catch (Exception ex)
            {
                response.status = "Error";
                response.errorMessage = "Something Went Wrong";
                CommonMethods.ErrorLogEntry("DoorDashChargeReport", "GetSummary", ex.Message, "0", "0", "Admin");
            }
            return response;
        }

        /// <summary>
        /// Returns per-order rows for one store and date range, plus an HTML totals row in
        /// response.totalRow when there are rows.
        /// </summary>
        public Response<ChargeDetails> GetDetails(string startDate, string endDate, string storeid)
        {
            Response<ChargeDetails> response = new Response<ChargeDetails>();
            MySqlHelper objMySql = new MySqlHelper();
            try
            {
                DataTable OrderDt = new DataTable();
                // Mode 2. long.Parse throws on a null or non-numeric store id, so such input ends
                // in the catch with status "Error"; the store id is spliced in as a parsed number,
                // not as raw text.
                OrderDt = objMySql.DataTable_return("Call Sp_Report_DoorDash_Charge(2,'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(startDate ?? "") + "','" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(endDate ?? "") + "'," + long.Parse(storeid) + ")");
                if (OrderDt.Rows.Count > 0)
                {
                    response._objReturn = new List<ChargeDetails>();
                    foreach (DataRow dr in OrderDt.Rows)
                    {
                        ChargeDetails charge = new ChargeDetails();
                        charge.storeid = Convert.ToString(dr["storeid"]);
                        charge.storename = Convert.ToString(dr["storename"]);
                        charge.orderno = Convert.ToString(dr["OrderNO"]);
                        // Blank miles become "0", so the totals row can always parse this field.
                        charge.miles = Convert.ToString(dr["totalmiles"]) == "" ? "0" : Convert.ToString(dr["totalmiles"]);
                        // Each charge column swaps a blank cell for 0 before conversion, so a
                        // missing charge shows as "$0.00" instead of throwing.
                        charge.doordashfirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["ThirdParty_First_Mile_charge"]) == "" ? 0 : dr["ThirdParty_First_Mile_charge"]));
                        charge.doordashafterfirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["ThirdParty_After_First_Miles_Charge"]) == "" ? 0 : dr["ThirdParty_After_First_Miles_Charge"]));
                        // Mile values are kept as raw text and may be empty; the totals row treats
                        // empty as 0.
                        charge.doordashfirstmilevalue = Convert.ToString(dr["ThirdParty_First_Miles_Value"]);
                        charge.doordashcharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Third_party_fee_doller_value"]) == "" ? 0 : dr["Third_party_fee_doller_value"]));
                        // Subtotal is the charge plus the tips, each defaulting to 0 when blank: a
                        // charge of 8.00 with no tips gives "$8.00".
                        charge.subtotaldoordash = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Third_party_fee_doller_value"]) == "" ? 0 : dr["Third_party_fee_doller_value"]) + Convert.ToDecimal(Convert.ToString(dr["TipsAmount"]) == "" ? 0 : dr["TipsAmount"]));
                        charge.adminfirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_First_Mile_charge"]) == "" ? 0 : dr["Admin_First_Mile_charge"]));
                        charge.adminafterfirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_After_First_Miles_Charge"]) == "" ? 0 : dr["Admin_After_First_Miles_Charge"]));
                        charge.adminfirstmilevalue = Convert.ToString(dr["Admin_Miles_Value"]);
                        charge.admincharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_Total_Charge"]) == "" ? 0 : dr["Admin_Total_Charge"]));
                        charge.subtotaladmin = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_Total_Charge"]) == "" ? 0 : dr["Admin_Total_Charge"]) + Convert.ToDecimal(Convert.ToString(dr["TipsAmount"]) == "" ? 0 : dr["TipsAmount"]));
                        charge.storefirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Store_First_Mile_charge"]) == "" ? 0 : dr["Store_First_Mile_charge"]));
                        charge.storeafterfirstmilecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Store_After_First_Miles_Charge"]) == "" ? 0 : dr["Store_After_First_Miles_Charge"]));
                        charge.storefirstmilevalue = Convert.ToString(dr["Store_First_Miles_Value"]);
                        charge.storecharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Store_total_charge"]) == "" ? 0 : dr["Store_total_charge"]));
                        charge.subtotalstore = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Store_total_charge"]) == "" ? 0 : dr["Store_total_charge"]) + Convert.ToDecimal(Convert.ToString(dr["TipsAmount"]) == "" ? 0 : dr["TipsAmount"]));
                        // Tips are formatted in the same way as the charges so that the totals row
                        // can strip the "$" and sum them.
                        charge.tips = Convert.ToString(dr["TipsAmount"]) == "" ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["TipsAmount"]));

                        // Dates are rendered month first, for example "03/07/2024"; a null
                        // Entry_Date makes the conversion throw and sends the whole call to the
                        // catch.
                        charge.date = Convert.ToString(string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Entry_Date"])));

                        response._objReturn.Add(charge);
                    }
                    // The totals row is built only from the formatted strings above. Each money
                    // cell removes "$" and parses the rest, which assumes the current culture
                    // writes currency with a "$" symbol. For example "$15.50" and "$3.25" sum to
                    // 18.75.
                    string totalRow = "";
                    // Cell order is fixed: label, miles, tips, then the DoorDash, admin and store
                    // groups, each as first-mile charge, after-first-mile charge, first-mile
                    // value, charge and subtotal, then an empty closing cell.
                    totalRow += "<tr><td style='font-weight:bold;'>Total</td><td style='font-weight:bold;'>" + response._objReturn.Sum(x => Convert.ToDecimal(x.miles)).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>" + response._objReturn.Sum(x => Convert.ToDecimal(x.tips.Replace("$", ""))).ToString() + "</td>";

                    // Only the DoorDash cells carry the notforstore class, so the page can hide
                    // that group on its own.
                    totalRow += "<td class='notforstore' style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.doordashfirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td class='notforstore' style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.doordashafterfirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    // Mile-value sums skip the "$" prefix and count empty entries as 0.
                    totalRow += "<td class='notforstore' style='font-weight:bold;'>" + response._objReturn.Sum(x => x.doordashfirstmilevalue == "" ? 0 : Convert.ToDecimal(x.doordashfirstmilevalue)) + "</td>";
                    totalRow += "<td class='notforstore' style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.doordashcharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td class='notforstore' style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.subtotaldoordash.Replace("$", ""))).ToString() + "</td>";

                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.adminfirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.adminafterfirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>" + response._objReturn.Sum(x => x.adminfirstmilevalue == "" ? 0 : Convert.ToDecimal(x.adminfirstmilevalue)) + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.admincharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.subtotaladmin.Replace("$", ""))).ToString() + "</td>";

                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.storefirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.storeafterfirstmilecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>" + response._objReturn.Sum(x => x.storefirstmilevalue == "" ? 0 : Convert.ToDecimal(x.storefirstmilevalue)) + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.storecharge.Replace("$", ""))).ToString() + "</td>";
                    totalRow += "<td style='font-weight:bold;'>$" + response._objReturn.Sum(x => Convert.ToDecimal(x.subtotalstore.Replace("$", ""))).ToString() + "</td>";
                    // Trailing empty cell, left blank in the totals.
                    totalRow += "<td></td>";

                    totalRow += "</tr>";
                    // Set only when rows exist; with no rows totalRow is left unassigned.
                    response.totalRow = totalRow;

                }
                else
                {
                    // No rows returns an empty list and no totals row.
                    response._objReturn = new List<ChargeDetails>();
                }
                response.status = "Success";
            }
            catch (Exception ex)
            {
                response.status = "Error";
                response.errorMessage = "Something Went Wrong";
                CommonMethods.ErrorLogEntry("DoorDashChargeReport", "GetSummary", ex.Message, "0", "0", "Admin");
            }
            return response;
        }
    }
}
