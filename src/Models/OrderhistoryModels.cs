/*
 * Holds result shapes for order history figures and a small helper that runs MySQL stored
 * procedures. Returnorderhistory keeps category, brand and status totals in one row, while
 * _tempcalss and _catclass keep date, status or category counts as strings. SqlHelper reads its
 * connection string on creation, and for each call opens a new connection, runs a stored procedure
 * with no parameters and returns the result sets in a DataSet.
 */
using System.Data;
using System.Configuration;
using MySql.Data.MySqlClient;


namespace Allarel.Models
{
    public class Returnorderhistory
    {
        public int TotalCount { get; set; }
        public string CategoryName { get; set; }
        public string orderdate { get; set; }
        public double totalamount { get; set; }
        public int totalqtydelivered { get; set; }
        public int totalqtynotaccept { get; set; }
        public int totalqtycancelled { get; set; }
        public int totalcountcategory { get; set; }
        public int totalDeliveryBoyCount { get; set; }
        public string brandname { get; set; }
        public int totalBrandCount { get; set; }
        public int totalbeer { get; set; }
        public int totalspirit { get; set; }
        public int totalbeverages { get; set; }
        public int totalwine { get; set; }
        public int categoryid { get; set; }
        public int totalcategorycount { get; set; }
     
    }
    public class _tempcalss
    {
        public string date { get; set; }
        public string status { get; set; }
        public string count { get; set; }

    }
    public class _catclass
    {
        public string count { get; set; }
        public string catname { get; set; }
        public string date { get; set; }

    }
    public class SqlHelper
    {
        /// <summary>
        /// Read at construction, so a missing allarelEntities entry makes creating a SqlHelper
        /// throw a NullReferenceException before any method runs.
        /// </summary>
        string _ConStr = ConfigurationManager.ConnectionStrings["allarelEntities"].ConnectionString;
        /// <summary>
        /// Each call replaces these fields, so only the returned DataSet carries a result out of
        /// the helper.
        /// </summary>
        MySqlConnection _sqlConn;
        MySqlDataAdapter _sqlAdp;
        MySqlDataReader _sqlRdr;
        DataSet _ds;
        MySqlCommand _sqlCmd;
        public DataSet GetCategoryList()
        {
            _sqlConn = new MySqlConnection(_ConStr);
            _sqlCmd = new MySqlCommand("GetCategoryList", _sqlConn);
            _sqlCmd.CommandType = CommandType.StoredProcedure;
            _sqlCmd.Connection.Open();
            _sqlCmd.ExecuteNonQuery();

            _sqlAdp = new MySqlDataAdapter(_sqlCmd);
            _ds = new DataSet();
            // Fill finds the connection already open and leaves it open, so the Close below is
            // what releases it; each result set becomes a table named Table, Table1 and so on.
            _sqlAdp.Fill(_ds);
            _sqlConn.Close();
            return _ds;

        }
        public DataSet GetBrandList()
        {
            _sqlConn = new MySqlConnection(_ConStr);
            _sqlCmd = new MySqlCommand("GetBrandList", _sqlConn);
            _sqlCmd.CommandType = CommandType.StoredProcedure;
            _sqlCmd.Connection.Open();
            _sqlCmd.ExecuteNonQuery();

            _sqlAdp = new MySqlDataAdapter(_sqlCmd);
            _ds = new DataSet();
            _sqlAdp.Fill(_ds);
            _sqlConn.Close();
            return _ds;
        }

    }
}
