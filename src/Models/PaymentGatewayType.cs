/*
 * Looks up, by order number, the gateway setting of the store that took the order. It joins the
 * order to its store's settings and returns the value trimmed, or an empty string when no row
 * matches or the query fails.
 */
using System;
using System.Data;

namespace Allarel.Models
{
    /// <summary>
    /// Which card gateway (CYGNUS or EPX, tbl_store_setting_details.PaymentGatewayType) the store of an order uses.
    /// </summary>
    public static class PaymentGatewayType
    {
        /// <summary>
        /// Returns string.Empty in three cases: no matching order, no settings row for its store,
        /// or a database error. A null order number is escaped as an empty string.
        /// CancelCustomerOrder treats an empty result as a reason to stop before refunding.
        /// </summary>
        public static string CheckPaymentGatewayUsed(string _orderNo)
        {
            string _gateway = string.Empty;
            try
            {
                // The order number is escaped and placed inside quotes; LIMIT 1 keeps only the
                // first row if the join matches more than one.
                string _query = "SELECT SS.PaymentGatewayType FROM tbl_order_master OM " +
                                "INNER JOIN tbl_store_setting_details SS ON SS.StoreID = OM.StoreID " +
                                "WHERE OM.OrderNo = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_orderNo ?? string.Empty) + "' LIMIT 1";
                DataSet _ds = new MySqlHelper().DataSet_return(_query);
                if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    _gateway = Convert.ToString(_ds.Tables[0].Rows[0]["PaymentGatewayType"]).Trim();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with "0" for both ids and then swallowed, so the caller gets
                // the same empty result as for an unknown order.
                CommonMethods.ErrorLogEntryPanel("PaymentGatewayType", "CheckPaymentGatewayUsed", ex.Message, "0", "0", "Service Side");
            }
            return _gateway;
        }
    }
}
