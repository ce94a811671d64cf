/*
 * Subscribes an email address in tbl_subscriber. It rejects a blank email, then looks for an
 * active (Status=1) row with the same trimmed email, and inserts a new active row stamped with the
 * database's current time only if none exists. Each outcome is reported through the status and
 * errorMessage of ResponseConform rather than by throwing.
 */
using System;
using System.Data;
using Allarel.Models.ECommerceAPIs;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class SubscribeUserService
    {
        private MySqlHelper objDAL = new MySqlHelper();
        private DataSet _ds;

        public ResponseConform SubscribeUser(SubscribeUserRequestModel _objInput)
        {
            ResponseConform _objReturn = new ResponseConform();
            // A null, empty or whitespace-only Email fails here before any database call, while
            // StoreID is not checked at all.
            if (string.IsNullOrWhiteSpace(_objInput.Email))
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Please Pass The Required Parametrs.";
                return _objReturn;
            }
            string _email = MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.Email.Trim());
            _ds = new DataSet();
            _ds = objDAL.DataSet_return("select Email from tbl_subscriber where Status=1 and Email='" + _email + "'");
            // Only rows with Status=1 count, so an email whose earlier row has another status is
            // inserted again as a new row.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "This Email Is Already Subscribed.";
                return _objReturn;
            }
            long _storeID;
            // TryParse leaves _storeID at 0 when StoreID is null, empty or not a whole number, so
            // input like "abc" stores StoreID 0 instead of failing.
            long.TryParse(_objInput.StoreID, out _storeID);
            int _result = objDAL.ExecuteNonQuery_IUD("insert into tbl_subscriber (Email, StoreID, Status, Create_Date) values ('" + _email + "'," + _storeID.ToString() + ",1,now())");
            // Success requires exactly one affected row, and any other count returned by
            // ExecuteNonQuery_IUD is reported as Error.
            if (_result == 1)
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Subscribed Successfully.";
            }
            else
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            return _objReturn;
        }
    }
}
