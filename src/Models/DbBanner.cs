/*
 * Reads and writes rows of tbl_banner_master through the MySqlHelper instance in objDAL, building
 * every SQL statement as text. Store IDs pass through ToStoreID and free-text values through
 * EscapeSql before being spliced in, while BannerId and Status go through Convert. Both readers
 * share ReadBanners and differ only in their filter and in whether ImagePath is expanded to a full
 * URL. The write methods wrap the integer from ExecuteNonQuery_IUD in a Response with a status and
 * a message; Create treats only 1 as success, while the other writes treat only 2 as failure.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DbBanner
    {
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Holds only the result of the latest ReadBanners call, and nothing else in the class
        /// reads it.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// This folder goes between the ServerUrl setting and the stored file name when ReadBanners
        /// is asked for full image URLs.
        /// </summary>
        private string _imagePath = "/Images/Banner/";

        public List<BannerMaster> GetBanner(string _storeID)
        {
            // A missing or non-numeric store ID becomes 0 through ToStoreID, so the query then
            // matches StoreId=0 instead of failing. Active and inactive banners both come back,
            // newest ID first, with ImagePath as stored.
            string _query = "select BannerId, BannerURL, ImagePath, Status, StoreId from tbl_banner_master where StoreId=" + ToStoreID(_storeID).ToString() + " order by BannerId desc";
            return ReadBanners(_query, false);
        }

        public List<BannerMaster> GetBannerListForApi(string _storeID)
        {
            // Unlike GetBanner, only Status=1 rows are returned, and ReadBanners is asked to turn
            // ImagePath into a full URL.
            string _query = "select BannerId, BannerURL, ImagePath, Status, StoreId from tbl_banner_master where Status=1 and StoreId=" + ToStoreID(_storeID).ToString() + " order by BannerId desc";
            return ReadBanners(_query, true);
        }

        public Response<BannerMaster> Create(BannerMaster _objInput)
        {
            Response<BannerMaster> _objReturn = new Response<BannerMaster>();
            // New banners always start with Status 1 and take the database's now() as CreateDate;
            // a null URL or path is stored as empty text.
            string _query = "insert into tbl_banner_master (BannerURL, ImagePath, Status, StoreId, CreateDate) values ('" + EscapeSql(_objInput.BannerURL) + "','" +
                            EscapeSql(_objInput.ImagePath) + "',1," + ToStoreID(_objInput.StoreId).ToString() + ",now())";
            int _result = objDAL.ExecuteNonQuery_IUD(_query);
            // Exactly one affected row counts as success; any other result, including 0, gives the
            // generic error message.
            if (_result == 1)
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Saved Successfully !!";
            }
            else
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objReturn;
        }

        public Response<BannerMaster> UpdateBanner(BannerMaster _objInput)
        {
            Response<BannerMaster> _objReturn = new Response<BannerMaster>();
            // BannerURL is always rewritten, and it is set to empty text when null.
            string _query = "update tbl_banner_master set BannerURL='" + EscapeSql(_objInput.BannerURL) + "'";
            // A null or empty ImagePath leaves the stored image column untouched.
            if (!string.IsNullOrEmpty(_objInput.ImagePath))
            {
                _query += ", ImagePath='" + EscapeSql(_objInput.ImagePath) + "'";
            }
            // Convert.ToInt64 turns a null BannerId into 0 and throws FormatException for
            // non-numeric text, before any statement runs.
            _query += " where BannerId=" + Convert.ToInt64(_objInput.BannerId).ToString();
            int _result = objDAL.ExecuteNonQuery_IUD(_query);
            // Only a result of 2 is reported as an error; every other value, including 0 affected
            // rows, is reported as success.
            if (_result == 2)
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            else
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Updated Successfully !!";
            }
            return _objReturn;
        }

        public Response<BannerMaster> ActiveDeactiveBanner(BannerMaster _objInput)
        {
            Response<BannerMaster> _objReturn = new Response<BannerMaster>();
            // Status arrives as text; Convert.ToInt32 turns null into 0, so a missing status
            // writes Status=0.
            int _status = Convert.ToInt32(_objInput.Status);
            int _result = objDAL.ExecuteNonQuery_IUD("update tbl_banner_master set Status=" + _status.ToString() + " where BannerId=" + Convert.ToInt64(_objInput.BannerId).ToString());
            if (_result == 2)
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            else
            {
                _objReturn.status = "Success";
                // Any status other than 1, such as 0 or 2, gets the deactivated message.
                _objReturn.errorMessage = _status == 1 ? "Banner Activated Successfully !!" : "Banner DeActivated Successfully !!";
            }
            return _objReturn;
        }

        public Response<BannerMaster> deleteBanner(BannerMaster _objInput)
        {
            Response<BannerMaster> _objReturn = new Response<BannerMaster>();
            // The row is removed outright, and the response uses the same rule as UpdateBanner:
            // only 2 means error.
            int _result = objDAL.ExecuteNonQuery_IUD("delete from tbl_banner_master where BannerId=" + Convert.ToInt64(_objInput.BannerId).ToString());
            if (_result == 2)
            {
                _objReturn.status = "Error";
                _objReturn.errorMessage = "Something went wrong, Please try again !!";
            }
            else
            {
                _objReturn.status = "Success";
                _objReturn.errorMessage = "Record Deleted Successfully !!";
            }
            return _objReturn;
        }

        /// <summary>
        /// Runs the query and maps each row of the first table to a BannerMaster, with every column
        /// as text. When _fullImageUrl is true, ImagePath gets the ServerUrl setting and _imagePath
        /// in front; a stored b1.jpg becomes that setting followed by /Images/Banner/b1.jpg. No
        /// rows gives an empty list.
        /// </summary>
        private List<BannerMaster> ReadBanners(string _query, bool _fullImageUrl)
        {
            List<BannerMaster> objlist = new List<BannerMaster>();
            // A missing ServerUrl setting yields null, which the concatenation treats as empty,
            // leaving a relative /Images/Banner/ path.
            string _serverUrl = ConfigurationManager.AppSettings["ServerUrl"];
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_query);
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                BannerMaster _objBanner = new BannerMaster();
                _objBanner.BannerId = Convert.ToString(dr["BannerId"]);
                _objBanner.BannerURL = Convert.ToString(dr["BannerURL"]);
                _objBanner.ImagePath = _fullImageUrl ? _serverUrl + _imagePath + Convert.ToString(dr["ImagePath"]) : Convert.ToString(dr["ImagePath"]);
                _objBanner.Status = Convert.ToString(dr["Status"]);
                _objBanner.StoreId = Convert.ToString(dr["StoreId"]);
                objlist.Add(_objBanner);
            }
            return objlist;
        }

        /// <summary>
        /// Returns 0 for null, empty, non-numeric or out-of-range text, because TryParse leaves its
        /// out value at 0 on failure.
        /// </summary>
        private static long ToStoreID(string _storeID)
        {
            long _id;
            long.TryParse(_storeID, out _id);
            return _id;
        }

        /// <summary>
        /// Null becomes empty text, and then quote and backslash characters are escaped so the
        /// value can sit inside a single-quoted SQL literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }
    }
}
