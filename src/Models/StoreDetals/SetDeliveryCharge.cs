/*
 * Reads and writes per-store delivery charge settings in MySQL by building SQL text and passing it
 * to a MySqlHelper, which returns a DataSet for selects and runs the other statements. Each read
 * method turns the rows of the first result table into objects with only string fields. It wraps
 * them in a ResponseDeliveryCharge whose status is "Success", or "Failed" with an empty list when
 * there are no rows. AddchargeDetails deactivates the store's existing charge rows before
 * inserting a new active one. Charges are formatted as currency when read and stripped back to
 * plain numbers when written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Allarel.BL.BL_Store;
namespace Allarel.Models.StoreDetals
{
    public class SetDeliveryCharge
    {
        /// <summary>
        /// Holds the result of the latest query; every read method overwrites it, so its contents
        /// reflect only the last call on this instance.
        /// </summary>
        DataSet _ds = new DataSet();
        /// <summary>
        /// Shared by the read methods; AddchargeDetails and DeleteRecord also create their own
        /// helper instances for their write statements.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Escapes characters that have special meaning inside a MySQL string literal, turning null
        /// into an empty string; callers still add the surrounding quotes themselves.
        /// </summary>
        private static string SqlText(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }

        /// <summary>
        /// Returns the delivery types configured for a store; storeid is a long, so it is put into
        /// the query without quotes or escaping.
        /// </summary>
        public ResponseDeliveryCharge<RequestSetDeliveryCharge> GetChargeDetails(long storeid)
        {
            ResponseDeliveryCharge<RequestSetDeliveryCharge> response = new ResponseDeliveryCharge<RequestSetDeliveryCharge>();
            RequestSetDeliveryCharge _objresponse = new RequestSetDeliveryCharge();
            List<RequestSetDeliveryCharge> templst = new List<RequestSetDeliveryCharge>();
            string _query = string.Empty;
            _query = "select * from tbl_store_delivery_through_master where StoreID=" + storeid.ToString();
            _ds = _objMysqlhelper.DataSet_return(_query);
            // Assumes the helper always returns at least one table; only row count decides between
            // the success and failure responses.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    _objresponse = new RequestSetDeliveryCharge();
                    _objresponse.Delivery_Dhrough_Type = Convert.ToString(row["Delivery_Through_Type"]);
                    _objresponse.Delivery_Dhrough_Type_ID = Convert.ToString(row["Delivery_Through_Type_ID"]);
                    templst.Add(_objresponse);
                }
                response.status = "Success";
                response.errorMessage = "Records Found SuccessFully !!";
                response._objrequestdeliverychrge = templst;
            }
            else
            {
                response.status = "Failed";
                response.errorMessage = "Records Not Found.";
                response._objrequestdeliverychrge = new List<RequestSetDeliveryCharge>();
            }
            return response;
        }
        /// <summary>
        /// Saves a new charge setting for a store, making it the active one by deactivating the
        /// store's earlier rows first.
        /// </summary>
        public ResponseDeliveryCharge<RequestSetDeliveryCharge> AddchargeDetails(RequestSetDeliveryCharge _objInput)
        {
            MySqlHelper _objhelper = new MySqlHelper();
            ResponseDeliveryCharge<RequestSetDeliveryCharge> response = new ResponseDeliveryCharge<RequestSetDeliveryCharge>();
            _objInput.Store_AfterFirstCharge = _objInput.Store_AfterFirstCharge.Replace("$", "").Replace("%", "").Replace(",","");
            _objInput.Store_FirstMilesCharge = _objInput.Store_FirstMilesCharge.Replace("$", "").Replace("%", "").Replace(",", "");

            // Built before any statement runs, so a non-numeric StoreID, charge, type ID, miles
            // value or UserID throws a FormatException here and nothing is deactivated; charge
            // type is fixed to 'CHARGE ON MILES', IsActive to 1 and Entry_Date to today as
            // yyyy-MM-dd.
            string _objinsert = "Insert into tbl_store_delivery_through_charge_details (StoreID ,Delivery_Dhrough_Type,Store_FirstMilesCharge, Store_AfterFirstCharge,Store_ChargeType,Delivery_Dhrough_Type_ID,First_Miles_value,IsActive,UserID,Entry_Date)values(" + Convert.ToInt32(_objInput.StoreID).ToString() + ",'" + SqlText(_objInput.Delivery_Dhrough_Type) + "','" + Convert.ToDouble(_objInput.Store_FirstMilesCharge) + "','" + Convert.ToDouble(_objInput.Store_AfterFirstCharge).ToString() + "','CHARGE ON MILES','" + Convert.ToInt32(_objInput.Delivery_Dhrough_Type_ID) + "','" + Convert.ToDouble(_objInput.First_Miles_value).ToString() + "','1','" + Convert.ToInt32(_objInput.UserID) + "','" + string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "')";
            string _query = " select * from tbl_store_delivery_through_charge_details where StoreID ='" + SqlText(_objInput.StoreID) + "' and IsActive=1";
            DataSet _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_query);
            // The update clears IsActive on every row for the store, not only the active ones
            // found by this check.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _query = "Update tbl_store_delivery_through_charge_details set IsActive=0 where StoreID ='" + SqlText(_objInput.StoreID) + "'";
                _objhelper.ExecuteNonQuery_IUD(_query);
            }
            // Runs after the deactivation so the new row is not itself set to IsActive=0.
            _objhelper.ExecuteNonQuery_IUD(_objinsert);

            // The status does not depend on any result of the two statements.
            response.status = "Success";
            response.errorMessage = "Record Saved Successfully !!";
            return response;

        }
        /// <summary>
        /// Lists every charge row for the store, active and inactive, newest first by ID.
        /// </summary>
        public ResponseDeliveryCharge<RequestSetDeliveryCharge> GetDeliveryTypeTbleDetails(RequestSetDeliveryCharge _objin)
        {
            ResponseDeliveryCharge<RequestSetDeliveryCharge> response = new ResponseDeliveryCharge<RequestSetDeliveryCharge>();
            RequestSetDeliveryCharge _objresponse = new RequestSetDeliveryCharge();
            List<RequestSetDeliveryCharge> templst = new List<RequestSetDeliveryCharge>();
            string _query = string.Empty;
            _query = "select * from tbl_store_delivery_through_charge_details where StoreID='" + SqlText(_objin.StoreID) + "' order by ID desc";
            _ds = _objMysqlhelper.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    _objresponse = new RequestSetDeliveryCharge();
                    _objresponse.ID = Convert.ToString(row["ID"]);
                    _objresponse.StoreID = Convert.ToString(row["StoreID"]);
                    _objresponse.Delivery_Dhrough_Type = Convert.ToString(row["Delivery_Dhrough_Type"]);
                    // The C format uses the current culture, e.g. 5 becomes "$5.00" under en-US;
                    // AddchargeDetails strips these symbols when such a value comes back.
                    _objresponse.Store_FirstMilesCharge =  string.Format("{0:C}", row["Store_FirstMilesCharge"]);
                    _objresponse.Store_AfterFirstCharge = string.Format("{0:C}", row["Store_AfterFirstCharge"]);
                    _objresponse.Store_ChargeType = Convert.ToString(row["Store_ChargeType"]);
                    _objresponse.First_Miles_value = Convert.ToString(row["First_Miles_value"]);
                    _objresponse.IsActive = Convert.ToString(row["IsActive"]);
                    // Shown as dd-MM-yyyy, while AddchargeDetails stores the date as yyyy-MM-dd.
                    _objresponse.Entry_Date = string.Format("{0:dd-MM-yyyy}", row["Entry_Date"]);
                    templst.Add(_objresponse);
                }
                response.status = "Success";
                response.errorMessage = "Records Found SuccessFully !!";
                response._objrequestdeliverychrge = templst;
            }
            else
            {
                response.status = "Failed";
                response.errorMessage = "Records Not Found.";
                response._objrequestdeliverychrge = new List<RequestSetDeliveryCharge>();
            }
            return response;
        }
        /// <summary>
        /// Reads every row of the admin charge table but fills only the three Admin_ fields of each
        /// AdminDElChrge, leaving the others null.
        /// </summary>
        public ResponseDeliveryCharge<AdminDElChrge> GetChargeAdmin()
        {
            ResponseDeliveryCharge<AdminDElChrge> response = new ResponseDeliveryCharge<AdminDElChrge>();
            AdminDElChrge _objresponse = new AdminDElChrge();
            List<AdminDElChrge> templst = new List<AdminDElChrge>();
            string _query = string.Empty;
            _query = "select * from door_dash_charge_admin_master";
            _ds = _objMysqlhelper.DataSet_return(_query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    _objresponse = new AdminDElChrge();
                    // Both charges are currency-formatted in the current culture, like the store
                    // charges in GetDeliveryTypeTbleDetails.
                    _objresponse.Admin_First_Miles_Charge = string.Format("{0:C}", row["Admin_First_Miles_Charge"]);
                    _objresponse.Admin_After_First_miles_charge = string.Format("{0:C}", row["Admin_After_First_miles_charge"]);
                    _objresponse.Admin_First_Miles_value = Convert.ToString(row["Admin_First_Miles_value"]); 
                    templst.Add(_objresponse);
                }
                response.status = "Success";
                response.errorMessage = "Records Found SuccessFully !!";
                response._objrequestdeliverychrge = templst;
            }
            else
            {
                response.status = "Failed";
                response.errorMessage = "Records Not Found.";
                response._objrequestdeliverychrge = new List<AdminDElChrge>();
            }
            return response;
        }
        /// <summary>
        /// Deletes one charge row only when both its ID and StoreID match, so an ID belonging to
        /// another store removes nothing.
        /// </summary>
        public ResponseDeliveryCharge<RequestSetDeliveryCharge> DeleteRecord(RequestSetDeliveryCharge _objinput)
        {
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ResponseDeliveryCharge<RequestSetDeliveryCharge> response = new ResponseDeliveryCharge<RequestSetDeliveryCharge>();
            RequestSetDeliveryCharge _objresponse = new RequestSetDeliveryCharge();
            List<RequestSetDeliveryCharge> templst = new List<RequestSetDeliveryCharge>();


            string _query = string.Empty;
            _query = "Delete From tbl_store_delivery_through_charge_details where ID='" + SqlText(_objinput.ID) + "' and storeid='" + SqlText(_objinput.StoreID) + "'";
            _objMysqlhelper.ExecuteNonQuery_IUD(_query);

            // The response is the same whether or not a row was deleted, and its list is always
            // empty.
            response.status = "Success";
            response.errorMessage = "Records Found SuccessFully !!";
            response._objrequestdeliverychrge = templst;

            return response;
        }
    }
    /// <summary>
    /// Common reply shape: status holds "Success" or "Failed", errorMessage a text for either
    /// outcome, and the list the rows read, which is never null after the read methods.
    /// </summary>
    public class ResponseDeliveryCharge<T>
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<T> _objrequestdeliverychrge;
    }
    /// <summary>
    /// Carries both input and output as strings; AddchargeDetails converts the numeric ones with
    /// Convert, and reads fill them from database columns.
    /// </summary>
    public class RequestSetDeliveryCharge
    {
        public string ID { get; set; }
        public string StoreID { get; set; }
        public string Delivery_Dhrough_Type { get; set; }
        public string Store_FirstMilesCharge { get; set; }
        public string Store_AfterFirstCharge { get; set; }
        public string Store_FlateCharge { get; set; }
        public string Store_Percentage_Charge { get; set; }
        public string Store_ChargeType { get; set; }
        public string Delivery_Dhrough_Type_ID { get; set; }
        public string First_Miles_value { get; set; }
        public string IsActive { get; set; }
        public string UserID { get; set; }
        public string Entry_Date { get; set; }
        public string showallrecord { get; set; }
        
    }
    /// <summary>
    /// Row shape for the admin charge table; GetChargeAdmin sets only Admin_First_Miles_Charge,
    /// Admin_After_First_miles_charge and Admin_First_Miles_value.
    /// </summary>
    public class AdminDElChrge
    {
        public string ID { get; set; }
        public string Door_Dash_First_Miles_Charge { get; set; }
        public string Door_Dash_After_First_miles_charge { get; set; }
        public string Door_Dash_First_Miles_Value { get; set; }
        public string Admin_First_Miles_Charge { get; set; }
        public string Admin_After_First_miles_charge { get; set; }
        public string Admin_First_Miles_value { get; set; }
        public string Delivery_Through_Type { get; set; }
        public string Delivery_Through_Type_ID { get; set; }
        public string Create_Date { get; set; }
        public string CreateId { get; set; }
        public string IsActive { get; set; }

    }
}
