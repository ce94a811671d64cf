/*
 * Reads and writes per-store category upload settings kept in
 * tbl_store_category_ids_for_data_upload. Each call makes its own MySqlHelper and uses either
 * string-built SELECTs or stored procedures with named parameters. Writes return an
 * UploadDataConfig and list reads return a ListUploadDataConfig. Both carry responseStatus and
 * responseMessage instead of throwing; caught exceptions are logged through
 * CommonMethods.ErrorLogEntryPanel, and their message is copied into the response. DeleteConfig
 * flips a row's deleted flag and, when deleting, also runs a product cleanup for the row's store
 * and linked category.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allarel.Models
{
    public class DBUploadDataConfig
    {
        /// <summary>
        /// Inserts or updates one config row through SP_UploadDataConfig_Add, with the update flag
        /// sent as _action (false gives 0 and the "Saved" message, true gives 1 and the "Updated"
        /// message). Only a procedure result of 1 counts as success. The returned object is a new
        /// UploadDataConfig that holds only the two response fields, not the saved data.
        /// </summary>
        public UploadDataConfig SaveCofig(UploadDataConfig obj, bool update)
        {
            MySqlHelper helper = new MySqlHelper();
            UploadDataConfig obj1 = new UploadDataConfig();
            MySqlHelper helper1 = new MySqlHelper();
            try
            {
                string query = "";
                // The store's POSID from tbl_storemaster overwrites obj.PosId whenever the store
                // row exists; if no row matches, the caller's PosId is passed on unchanged. A
                // non-numeric StoreId makes Convert.ToInt32 throw, which ends in the catch block.
                query = "select POSID from tbl_storemaster where storeid="+Convert.ToInt32(obj.StoreId);
                DataSet ds = new DataSet();
                ds = helper1.DataSet_return(query);
                if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
                obj.PosId = Convert.ToString(ds.Tables[0].Rows[0]["POSID"]);
                
                 int a = update ? 1 : 0;

                List <MySqlParameter> paramlist = new List<MySqlParameter>();
                paramlist.Add(new MySqlParameter("PosId", obj.PosId));
                paramlist.Add(new MySqlParameter("StoreId", obj.StoreId));
                paramlist.Add(new MySqlParameter("CategoryId", obj.CategoryId));
                // Convert.ToBoolean needs "True" or "False" in any case, and a null string gives
                // false. A "Yes" or "No" value, as the read methods produce, throws a
                // FormatException and the call returns Error.
                paramlist.Add(new MySqlParameter("IsBuydown", Convert.ToBoolean(obj.IsBuyDown)));
                paramlist.Add(new MySqlParameter("_action", a));
                paramlist.Add(new MySqlParameter("Id", obj.Id));
                paramlist.Add(new MySqlParameter("AllaRelCatid", obj.AllaRelCatid));
                paramlist.Add(new MySqlParameter("AllaRelCategory", obj.AllaRelCategory));
                int status = helper.SP_Responce_return("SP_UploadDataConfig_Add",paramlist.ToArray());
                if (status == 1)
                {
                    if (a == 0)
                        obj1.responseMessage = "Record  Saved Successfully";
                    else
                        obj1.responseMessage = "Record Updated Sucessfully";

                    obj1.responseStatus = "Success";
                }
                else
                {
                    obj1.responseMessage = "Something Went Wrong !!";
                    obj1.responseStatus = "Error";
                }
            }
            catch (Exception ex)
            {
                // The exception text itself becomes responseMessage, so the caller sees the raw
                // error rather than the generic message used for a non-1 procedure result.
                CommonMethods.ErrorLogEntryPanel("Store->UploadDataConfig", "SaveCofig()", ex.Message, "0", "", "Store Admin Panel");
                obj1.responseStatus = "Error";
                obj1.responseMessage = ex.Message;
            }
            return obj1;
        }

        /// <summary>
        /// Returns every row for one store, with no filter on a deleted flag, mapping five columns
        /// and showing IsBuyDown as "Yes" or "No". An empty result is still "Success", with an
        /// empty list and the message "No Data Found"; only an exception gives "Error".
        /// </summary>
        public ListUploadDataConfig GetConfigs(string storeid)
        {
            ListUploadDataConfig obj = new ListUploadDataConfig();
            MySqlHelper helper = new MySqlHelper();
            try
            {
                string query = "Select * from tbl_store_category_ids_for_data_upload where storeid="+Convert.ToInt32(storeid);
                DataTable dt = new DataTable();
                dt = helper.DataTable_return(query);
                if (dt.Rows.Count > 0)
                {
                    obj.lst = new List<UploadDataConfig>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        UploadDataConfig _obj = new UploadDataConfig();
                        _obj.Id = Convert.ToString(dr["ID"]);
                        _obj.PosId = Convert.ToString(dr["POSID"]);
                        _obj.StoreId = Convert.ToString(dr["StoreID"]);
                        // A NULL IsBuyDown column makes Convert.ToBoolean throw on DBNull, so one
                        // such row turns the whole call into an Error response.
                        _obj.IsBuyDown = Convert.ToBoolean(dr["IsBuyDown"]) ? "Yes" : "No";
                        _obj.CategoryId = Convert.ToString(dr["CategoryID"]);
                        obj.lst.Add(_obj);
                    }
                    obj.responseStatus = "Success";
                    obj.responseMessage = "";
                }
                else
                {
                    obj.lst = new List<UploadDataConfig>();
                    obj.responseStatus = "Success";
                    obj.responseMessage = "No Data Found";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UploadDataConfig", "GetConfigs()", ex.Message, "0", "", "Store Admin Panel");
                obj.responseMessage = ex.Message;
                obj.responseStatus = "Error";
            }
            return obj;
        }

        /// <summary>
        /// Sends Id and isdeleted, converted to an integer, to SP_UploadDataConfig_Delete. Only
        /// that first procedure's result decides the response; "1" reports a deletion and any other
        /// accepted value reports reactivation.
        /// </summary>
        public UploadDataConfig DeleteConfig(string Id, string isdeleted)
        {
            UploadDataConfig obj = new UploadDataConfig();
            MySqlHelper helper = new MySqlHelper();
            try
            {
                List<MySqlParameter> paramlist = new List<MySqlParameter>();
                paramlist.Add(new MySqlParameter("Id", Id));
                paramlist.Add(new MySqlParameter("IsDeleted", Convert.ToInt32(isdeleted)));
                int status = helper.SP_Responce_return("SP_UploadDataConfig_Delete", paramlist.ToArray());
                DataTable dt = new DataTable();
                // The row is read after the procedure has run, so the cleanup only happens if the
                // row still exists afterward. When no row matches the Id, the cleanup is skipped
                // without an error.
                dt = helper.DataTable_return("Select storeid,allarelcatid from tbl_store_category_ids_for_data_upload where id="+Convert.ToInt32(Id));
                // The cleanup check compares the raw string, not the converted number. For
                // example, "01" reaches the procedure as 1, yet it skips the cleanup and gets the
                // "Category active" message.
                if (dt.Rows.Count > 0 && isdeleted.Equals("1"))
                {
                    int storeid = Convert.ToInt32(dt.Rows[0]["storeid"]);
                    int categoryid = Convert.ToInt32(dt.Rows[0]["allarelcatid"]);
                    paramlist = new List<MySqlParameter>();
                    paramlist.Add(new MySqlParameter("storeid", storeid));
                    paramlist.Add(new MySqlParameter("categoryid", categoryid));
                    // The return value of SP_DeleteProductStoreMaster_Items does not change the
                    // response.
                    int i = helper.SP_Responce_return("SP_DeleteProductStoreMaster_Items",paramlist.ToArray());                    
                }

                if (status == 1)
                {
                    obj.responseStatus = "Success";
                    obj.responseMessage = isdeleted == "1" ? "Record Deleted Successfully" : "Category active Successfully";
                }
                else
                {
                    obj.responseStatus = "Error";
                    obj.responseMessage = "Something Went Wrong !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UploadDataConfig", "DeleteConfig()", ex.Message, "0", "", "Store Admin Panel");
                obj.responseMessage = ex.Message;
                obj.responseStatus = "Error";
            }
            return obj;
        }

        /// <summary>
        /// Lists configs across all stores, joined to tbl_storemaster for the store name and
        /// ordered by store id. Because the join is inner, configs whose store has no master row
        /// are left out. Rows of every IsDeleted value are returned, with the flag passed through
        /// as text.
        /// </summary>
        public ListUploadDataConfig GetConfigs_Admin()
        {
            ListUploadDataConfig obj = new ListUploadDataConfig();
            MySqlHelper helper = new MySqlHelper();
            try
            {
                string query = "Select t1.id,t1.posid,t1.storeid,t2.storename,t1.categoryid,t1.isbuydown,t1.AllaRelCatId,t1.AllaRelCategory,t1.IsDeleted from tbl_store_category_ids_for_data_upload t1 inner join tbl_storemaster t2 on t2.storeid=t1.storeid order by t1.storeid";
                DataTable dt = new DataTable();
                dt = helper.DataTable_return(query);
                if (dt.Rows.Count > 0)
                {
                    obj.lst = new List<UploadDataConfig>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        UploadDataConfig _obj = new UploadDataConfig();
                        _obj.Id = Convert.ToString(dr["ID"]);
                        _obj.PosId = Convert.ToString(dr["POSID"]);
                        _obj.StoreId = Convert.ToString(dr["StoreID"]);
                        _obj.StoreName = Convert.ToString(dr["storename"]);
                        _obj.IsBuyDown = Convert.ToBoolean(dr["IsBuyDown"]) ? "Yes" : "No";
                        _obj.CategoryId = Convert.ToString(dr["CategoryID"]);
                        _obj.AllaRelCatid = Convert.ToString(dr["AllaRelCatId"]);
                        _obj.AllaRelCategory = Convert.ToString(dr["AllaRelCategory"]);
                        _obj.IsDeleted = Convert.ToString(dr["IsDeleted"]);
                        obj.lst.Add(_obj);
                    }
                    obj.responseStatus = "Success";
                    obj.responseMessage = "";
                }
                else
                {
                    obj.lst = new List<UploadDataConfig>();
                    obj.responseStatus = "Success";
                    obj.responseMessage = "No Data Found";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UploadDataConfig", "GetConfigs_Admin()", ex.Message, "0", "", "Store Admin Panel");
                obj.responseMessage = ex.Message;
                obj.responseStatus = "Error";
            }
            return obj;
        }

        /// <summary>
        /// Returns active categories whose NoDisplayInApp flag is 1. On a failure, the error is
        /// logged and an empty DataTable with no columns is returned instead of throwing.
        /// </summary>
        public DataTable GetUploadCategories()
        {
            DataTable dtbl = new DataTable();
            MySqlHelper helper = new MySqlHelper();
            try
            {
                string query = "select CategoryID,Category_Name from tbl_Category_master where status=1 and NoDisplayInApp=1";
                dtbl = new DataTable();
                dtbl = helper.DataTable_return(query);
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UploadDataConfig", "GetUploadCategories()", ex.Message, "0", "", "Store Admin Panel");
            }
            return dtbl;
        }

        //To Check if selected category is already uploaded.
        public DataTable GetUploadedCategoryById(int categoryid, int storeid)
        {
            // Has no try/catch, so database errors reach the caller. Returns every row matching
            // the store and category regardless of the deleted flag, so a row count above zero
            // means the pair is present.
            MySqlHelper helper = new MySqlHelper();
            DataTable dt = new DataTable();
            string query = "Select * from tbl_store_category_ids_for_data_upload where StoreID=" + storeid + " and CategoryID=" + categoryid + "";           
            dt = helper.DataTable_return(query);
            return dt;
        }
    }    
}
