/*
 * Reads and changes store rows for the admin panel. Reads go through AdmingetStoreList, whose
 * string action code picks the query. GetStoreList then turns the rows into mStoreMaster objects
 * with display-ready strings. Writes go through AdminStoreAddData, whose action code picks a
 * parameterized insert, status change or delete on its own connection. CreateStore and
 * ActivateDeactivateStore supply the action code and return their success status only if the write
 * did not throw. GetUpdateDetailReocrd lists inventory update records between two dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class AdminStoreDetails
    {
        private MySqlHelper objDAL = new MySqlHelper();
        private DataSet _ds;
        /// <summary>
        /// The connection and command are fields that are replaced on every AdminStoreAddData call.
        /// </summary>
        private MySqlConnection _sqlConn;
        private MySqlCommand _sqlCmd;

        public DataSet AdmingetStoreList(mStoreMaster _objInput, string _action)
        {
            string _query = string.Empty;
            // Action "1" returns every store, active or not, with its state name from a left join,
            // so stores without a matching state still appear. Action "2" returns the state list.
            if (_action == "1")
            {
                _query = "select SM.StoreID, SM.StoreName, SM.POSID, SM.EmailId, SM.MobileNumber, SM.Address1, SM.Address2, SM.City, SM.ZipCode, SM.stateid, STM.Name," +
                         " SM.Latitude, SM.Longititude, SM.ImagePath, SM.Status, SM.CreateDate from tbl_storemaster SM left join tbl_state_master STM on STM.ID = SM.stateid order by SM.StoreName";
            }
            else if (_action == "2")
            {
                _query = "select ID, Name from tbl_state_master order by Name";
            }
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            return _ds;
        }

        public void AdminStoreAddData(mStoreMaster _objInput, string _action)
        {
            try
            {
                // Each call opens its own connection from the shared connection string, and the
                // finally block closes it.
                _sqlConn = new MySqlConnection(CommonMethods._ConStr);
                _sqlConn.Open();
                if (_action == "3")
                {
                    // Action "3" inserts a store that starts active (Status 1), with the server's
                    // current local time as CreateDate.
                    _sqlCmd = new MySqlCommand("insert into tbl_storemaster (StoreName, POSID, EmailId, MobileNumber, Address1, Address2, City, stateid, ZipCode, Latitude, Longititude, ImagePath, Status, CreateDate)" +
                        " values (@StoreName, @POSID, @EmailId, @MobileNumber, @Address1, @Address2, @City, @stateid, @ZipCode, @Latitude, @Longititude, @ImagePath, 1, @CreateDate)", _sqlConn);
                    _sqlCmd.Parameters.AddWithValue("@StoreName", _objInput.StoreName);
                    _sqlCmd.Parameters.AddWithValue("@POSID", _objInput.POSID);
                    _sqlCmd.Parameters.AddWithValue("@EmailId", _objInput.EmailID);
                    _sqlCmd.Parameters.AddWithValue("@MobileNumber", _objInput.MobileNumber);
                    _sqlCmd.Parameters.AddWithValue("@Address1", _objInput.Address1);
                    _sqlCmd.Parameters.AddWithValue("@Address2", _objInput.Address2);
                    _sqlCmd.Parameters.AddWithValue("@City", _objInput.City);
                    // State, latitude and longitude go through DbValue, so blank input is stored
                    // as NULL rather than an empty string.
                    _sqlCmd.Parameters.AddWithValue("@stateid", DbValue(_objInput.StateID));
                    _sqlCmd.Parameters.AddWithValue("@ZipCode", _objInput.ZipCode);
                    _sqlCmd.Parameters.AddWithValue("@Latitude", DbValue(_objInput.Latitude));
                    _sqlCmd.Parameters.AddWithValue("@Longititude", DbValue(_objInput.Longititude));
                    _sqlCmd.Parameters.AddWithValue("@ImagePath", _objInput.ImagePath);
                    _sqlCmd.Parameters.AddWithValue("@CreateDate", DateTime.Now);
                }
                else if (_action == "6")
                {
                    // Action "6" sets Status. Non-numeric Status or StoreID text makes Convert
                    // throw, and the error is logged and rethrown below.
                    _sqlCmd = new MySqlCommand("update tbl_storemaster set Status=@Status where StoreID=@StoreID", _sqlConn);
                    _sqlCmd.Parameters.AddWithValue("@Status", Convert.ToInt32(_objInput.Status));
                    _sqlCmd.Parameters.AddWithValue("@StoreID", Convert.ToInt64(_objInput.StoreID));
                }
                else if (_action == "9")
                {
                    // Action "9" removes the row outright rather than marking it inactive.
                    _sqlCmd = new MySqlCommand("delete from tbl_storemaster where StoreID=@StoreID", _sqlConn);
                    _sqlCmd.Parameters.AddWithValue("@StoreID", Convert.ToInt64(_objInput.StoreID));
                }
                _sqlCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The admin user ID from session is recorded with the error, and the store ID is
                // logged as "0".
                string _userID = Convert.ToString(HttpContext.Current.Session["AdminUserId"]);
                CommonMethods.ErrorLogEntryPanel("AdminStoreDetails ", "AdminStoreAddData", ex.Message, _userID, "0", "Admin Panel Side");
                // Rethrowing after the log entry stops callers such as CreateStore from returning
                // their success status.
                throw;
            }
            finally
            {
                // Closes the connection only if it is open, since the failure may have happened
                // before or during Open.
                if (_sqlConn != null && _sqlConn.State == ConnectionState.Open)
                {
                    _sqlConn.Close();
                }
            }
        }

        public List<mStoreMaster> GetStoreList()
        {
            List<mStoreMaster> objlist = new List<mStoreMaster>();
            mStoreMaster _objStore = new mStoreMaster();
            _ds = AdmingetStoreList(_objStore, "1");
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                // A fresh object per row keeps each list entry separate.
                _objStore = new mStoreMaster();
                _objStore.StoreID = Convert.ToString(dr["StoreID"]);
                _objStore.StoreName = Convert.ToString(dr["StoreName"]);
                _objStore.POSID = Convert.ToString(dr["POSID"]);
                _objStore.EmailID = Convert.ToString(dr["EmailId"]);
                _objStore.MobileNumber = Convert.ToString(dr["MobileNumber"]);
                _objStore.Address1 = Convert.ToString(dr["Address1"]);
                _objStore.Address2 = Convert.ToString(dr["Address2"]);
                _objStore.City = Convert.ToString(dr["City"]);
                _objStore.ZipCode = Convert.ToString(dr["ZipCode"]);
                // StateID holds the stored ID and State holds the joined name. With no matching
                // state the name is DBNull and converts to an empty string.
                _objStore.StateID = Convert.ToString(dr["stateid"]);
                _objStore.State = Convert.ToString(dr["Name"]);
                _objStore.Latitude = Convert.ToString(dr["Latitude"]);
                _objStore.Longititude = Convert.ToString(dr["Longititude"]);
                _objStore.ImagePath = Convert.ToString(dr["ImagePath"]);
                _objStore.Status = Convert.ToString(dr["Status"]);
                // A null CreateDate becomes an empty string. Otherwise it is shown as two-digit
                // day and month and a four-digit year, joined by the current culture's date
                // separator.
                _objStore.CreateDate = dr["CreateDate"] == DBNull.Value ? string.Empty : string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(dr["CreateDate"]));
                objlist.Add(_objStore);
            }
            return objlist;
        }

        public statusclass CreateStore(mStoreMaster _objInput)
        {
            statusclass objsc = new statusclass();
            // Exceptions from the insert propagate to the caller, so the next line is reached only
            // if the command ran without error.
            AdminStoreAddData(_objInput, "3");
            objsc._status = "Success";
            objsc.errormsg = "Store Created Successfully !!";
            return objsc;
        }

        public statusclass ActivateDeactivateStore(int _storeID, int _status)
        {
            statusclass objsc = new statusclass();
            mStoreMaster _objInput = new mStoreMaster();
            _objInput.StoreID = _storeID.ToString();
            _objInput.Status = _status.ToString();
            AdminStoreAddData(_objInput, "6");
            objsc._status = "Success";
            // Status 1 gives the activated message and any other value gives the deactivated one.
            // Either way the value is stored as given.
            objsc.errormsg = _status == 1 ? "Store Activated Successfully !!" : "Store DeActivated Successfully !!";
            return objsc;
        }

        public List<_InventoryUpdateInfo> GetUpdateDetailReocrd(DateTime _fromDate, DateTime _toDate)
        {
            List<_InventoryUpdateInfo> objlist = new List<_InventoryUpdateInfo>();
            // Reversed bounds are swapped, so the range is the same whichever date comes first.
            DateTime _start = _fromDate <= _toDate ? _fromDate : _toDate;
            DateTime _end = _fromDate <= _toDate ? _toDate : _fromDate;
            // Only the date parts are compared, so both end days are included in full. For
            // example, passing the same day twice returns all of that day's records, newest first.
            string _query = "select * from tbl_inventor_upate_detail where date(`DateTime`) between '" + string.Format("{0:yyyy-MM-dd}", _start) + "' and '" + string.Format("{0:yyyy-MM-dd}", _end) + "' order by `DateTime` desc";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                _InventoryUpdateInfo _objInfo = new _InventoryUpdateInfo();
                _objInfo.POSID = Convert.ToString(dr["POSID"]);
                _objInfo.StoreID = Convert.ToString(dr["StoreID"]);
                _objInfo.TotalNewAded = Convert.ToString(dr["TotalNewAded"]);
                _objInfo.TotalUpated = Convert.ToString(dr["TotalUpated"]);
                _objInfo.TotalRecors = Convert.ToString(dr["TotalRecors"]);
                _objInfo.TotalVirtual = Convert.ToString(dr["TotalVirtual"]);
                _objInfo.DateTime = Convert.ToString(dr["DateTime"]);
                _objInfo.TotalAded = Convert.ToString(dr["TotalAded"]);
                objlist.Add(_objInfo);
            }
            return objlist;
        }

        /// <summary>
        /// Maps null, empty or whitespace-only text to DBNull, so the parameter sends SQL NULL.
        /// Other text passes unchanged, including any surrounding spaces.
        /// </summary>
        private static object DbValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return DBNull.Value;
            }
            return value;
        }
    }
}
