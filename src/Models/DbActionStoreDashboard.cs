/*
 * Store dashboard counts, all scoped to the store ID held in the ASP.NET session. CountCustomer
 * gets four totals from one call to the CountStoreDashBoard procedure and reports failures through
 * the object it returns. The three int methods each run their own count query through
 * DataSet_return and let exceptions propagate to the caller. Every method needs a live HttpContext
 * with session state and overwrites the shared _ds field.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;


namespace Allarel.Models
{
    public class DbActionStoreDashboard
    {

        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Replaced by every method, so it only ever holds the latest result.
        /// </summary>
        DataSet _ds;
        List<MySqlParameter> _objListParam;

        #region Count Dashboard Data Function
        /// <summary>
        /// This function is used for retriving all count on Store Admin Panel dashboard
        /// </summary>
        /// <returns></returns>
        public StoreDashboardCount CountCustomer()
        {
            // On success Status and ErrorMsg keep whatever a new StoreDashboardCount holds; only
            // the catch block sets them.
            StoreDashboardCount obj = new StoreDashboardCount();
            try
            {
                Int64 StoreID = 0;
                // A missing StoreID leaves the value at 0, and the procedure is still called with
                // @SID 0.
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@SID", StoreID));

                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("CountStoreDashBoard", _objListParam.ToArray());
                // All four counts are read as strings from the first row of the first table; an
                // empty result throws here and lands in the catch block.
                obj.CountCustomer = Convert.ToString(_ds.Tables[0].Rows[0]["countCustomer"]);
                obj.CountCategory = Convert.ToString(_ds.Tables[0].Rows[0]["countCatagory"]);
                obj.CountBrand = Convert.ToString(_ds.Tables[0].Rows[0]["countBrand"]);
                obj.CountItems = Convert.ToString(_ds.Tables[0].Rows[0]["countItems"]);

                return obj;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing HttpContext or session, is logged with
                // ex.Message and turned into an Error status instead of being rethrown.
                CommonMethods.ErrorLogEntryPanel("Store->CountCustomer", "CountCustomer()", ex.Message, "0", "", "Store Admin Panel");

                obj.Status = "Error";
                obj.ErrorMsg = "Something went wrong, Please try again !!";
                return obj;
            }
        }


        public int CountStoreCatagory()
        {
            int UserID = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            // Convert.ToInt32 turns a missing session value into 0, while a non-numeric value
            // throws and nothing here catches it.
            int StoreID = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
            long Stid = StoreID;
            // Counts distinct categories among the store's Status 1 rows; an aggregate without
            // grouping returns one row, so a store with no matching rows gives 0 rather than an
            // empty table.
            string _Query = "select count(distinct(CategoryID)) as totalcategory from tbl_product_store_master where Status=1 and StoreID=" + Stid.ToString();
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_Query);
          
            int count = Convert.ToInt32(_ds.Tables[0].Rows[0]["totalcategory"].ToString());
            return count;
        }

        public int CountStoreItem()
        {
            int UserID = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            int StoreID = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
            long Stid = StoreID;
            // Same pattern as CountStoreCatagory, counting distinct ProductID values.
            string _Query = "select count(distinct(ProductID)) as totalproduct  from tbl_product_store_master where Status=1 and StoreID=" + Stid.ToString();

            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_Query);
          
            int count = Convert.ToInt32(_ds.Tables[0].Rows[0]["totalproduct"].ToString());
            return count;
        }

        public int CountStoreSubCatagory()
        {

            int UserID = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            int StoreID = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);
            long Stid = StoreID;
            // Counts distinct BrandID values for the store's Status 1 rows.
            string _Query = "select count(distinct(BrandID)) as count_brand from tbl_product_store_master where Status=1 and StoreID=" + Stid.ToString();


            _ds = new DataSet();
            _ds = objDAL.DataSet_return(_Query);
        
            int count = Convert.ToInt32(_ds.Tables[0].Rows[0]["count_brand"].ToString());
            return count;
        }

        #endregion
    }
}
