/*
 * Looks up a store by POSID and copies its StoreID and item-update minutes into the request
 * object, which is then returned as the response. The POSID is escaped and spliced into the query
 * text. The left join still returns the store when it has no settings row. The outcome is
 * signalled only through Status and ErrorMessage on that same object.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class GetUpdateData
    {
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Holds only the latest lookup result.
        /// </summary>
        private DataSet _ds;

        public GetUpdateMinutes GetUpdateMinutesDetails(GetUpdateMinutes _objInput)
        {
            string _query = "select SM.StoreID, SS.MinutesForItemUpdate from tbl_storemaster SM left join tbl_store_setting_details SS on SS.StoreID = SM.StoreID where SM.POSID='" +
                            MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.POSID ?? string.Empty) + "'";
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used. Without a settings row,
                // MinutesForItemUpdate is NULL and becomes empty text while Status is still
                // "Success".
                _objInput.StoreID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                _objInput.TimeForItemUpdate = Convert.ToString(_ds.Tables[0].Rows[0]["MinutesForItemUpdate"]);
                _objInput.Status = "Success";
                _objInput.ErrorMessage = "OK";
            }
            else
            {
                // An unknown, null or empty POSID leaves StoreID and TimeForItemUpdate as the
                // caller sent them.
                _objInput.Status = "Failed";
                _objInput.ErrorMessage = "Please Pass Valid POSID.";
            }
            return _objInput;
        }
    }
}
