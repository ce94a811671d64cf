/*
 * Manages which delivery-through services each store uses and the mileage-based charges set for
 * each service. DbDeliveryThrough drives the stored procedure Sp_Store_DeliveryThrough, where an
 * action number picks the operation: 1, 2 and 3 in its writers, and 4, 6 and 7 in its readers.
 * DbDeliveryThroughCharge uses SP_DoorDashCharge the same way. Writers return ResponseConform, and
 * readers return Response<T> with rows in _objReturn. Failures are logged through
 * CommonMethods.ErrorLogEntry and reported as "Something Went Wrong" rather than the exception
 * text.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allarel.Models
{
    public class DeliveryThrough
    {
    }

    /// <summary>
    /// One entry of the service list built by GetDeliveryThroughList: the service id and its
    /// display name.
    /// </summary>
    public class DeliveryThroughMaster
    {
        public string Id { get; set; }
        public string DeliveryThrough { get; set; }
    }

    /// <summary>
    /// Links a store to a delivery-through service. DbDeliveryThrough uses it both as input to its
    /// writers and as the row shape returned by Get.
    /// </summary>
    public class StoreDeliveryThroughMaster
    {
        public string Id { get; set; }
        public string StoreId { get; set; }
        public string StoreName { get; set; }
        public string DeliveryThroughId { get; set; }
        public string DeliveryThroughName { get; set; }
    }

    /*
       Action = 1 : Insert
       Action = 2 : Update
       Action = 3 : Delete   
   */
    public class DbDeliveryThrough
    {
        /// <summary>
        /// An insert sends action 1 and forces obj.Id to "0", overwriting the caller's value on the
        /// passed object. An update sends action 2 and keys on the caller's Id. Only a procedure
        /// result of 1 is reported as success.
        /// </summary>
        public ResponseConform Add(StoreDeliveryThroughMaster obj, bool update = false)
        {
            ResponseConform resobj = new ResponseConform();
            int resultAdd;
            MySqlHelper helper = new MySqlHelper();
            try
            {
                int action = update ? 2 : 1;

                if (!update)
                    obj.Id = "0";

                List<MySqlParameter> Paramlist = new List<MySqlParameter>();
                Paramlist.Add(new MySqlParameter("Action", action));
                Paramlist.Add(new MySqlParameter("Storeid", obj.StoreId));
                // The service name goes in as DeliveryThroughType and the service id as
                // DeliveryThroughId; both are sent as the caller's strings.
                Paramlist.Add(new MySqlParameter("DeliveryThroughType", obj.DeliveryThroughName));
                Paramlist.Add(new MySqlParameter("DeliveryThroughId", obj.DeliveryThroughId));
                Paramlist.Add(new MySqlParameter("Id", obj.Id));

                resultAdd = helper.SP_Responce_return("Sp_Store_DeliveryThrough", Paramlist.ToArray());
                if (resultAdd == 1)
                {
                    resobj.errorMessage = update ? "Record Updated Successfully" : "Record Saved Successfully";
                    resobj.status = "Success";
                }
                else
                {
                    resobj.errorMessage = "Something Went Wrong";
                    resobj.status = "Error";
                }
            }
            catch (Exception ex)
            {
                resobj.errorMessage = "Something Went Wrong";
                resobj.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThrough", "Add", ex.Message, "0", "0", "Admin Panel");
            }
            return resobj;
        }

        /// <summary>
        /// Only obj.Id carries data here. The procedure receives action 3 and that id, and a result
        /// of 1 reports a deletion.
        /// </summary>
        public ResponseConform Delete(StoreDeliveryThroughMaster obj)
        {
            ResponseConform resobj = new ResponseConform();
            int resultDelete;
            MySqlHelper helper = new MySqlHelper();
            try
            {
                List<MySqlParameter> Paramlist = new List<MySqlParameter>();
                Paramlist.Add(new MySqlParameter("Action", 3));
                // These three parameters are created with a type but no value, so the call still
                // supplies every parameter name the procedure is invoked with.
                Paramlist.Add(new MySqlParameter("Storeid", MySqlDbType.Decimal));
                Paramlist.Add(new MySqlParameter("DeliveryThroughType", MySqlDbType.Decimal));
                Paramlist.Add(new MySqlParameter("DeliveryThroughId", MySqlDbType.Decimal));
                // A null Id converts to 0, while a non-numeric Id throws and returns the generic
                // error.
                Paramlist.Add(new MySqlParameter("Id", Convert.ToInt32(obj.Id)));

                resultDelete = helper.SP_Responce_return("Sp_Store_DeliveryThrough", Paramlist.ToArray());
                if (resultDelete == 1)
                {
                    resobj.errorMessage = "Record Deleted Successfully";
                    resobj.status = "Success";
                }
                else
                {
                    resobj.errorMessage = "Something Went Wrong";
                    resobj.status = "Error";
                }
            }
            catch (Exception ex)
            {
                resobj.errorMessage = "Something Went Wrong";
                resobj.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThrough", "Delete", ex.Message, "0", "0", "Admin Panel");
            }
            return resobj;
        }

        /// <summary>
        /// When all is true, action 4 runs with zeros and fetches every store's links. Otherwise
        /// action 7 filters by store and service id; for example, StoreId "12" and
        /// DeliveryThroughId "3" build "call Sp_Store_DeliveryThrough(7,12,0,3,0)". Non-numeric ids
        /// throw during the build and return Error.
        /// </summary>
        public Response<StoreDeliveryThroughMaster> Get(StoreDeliveryThroughMaster obj, bool all=false)
        {
            Response<StoreDeliveryThroughMaster> _ = new Response<StoreDeliveryThroughMaster>();
            MySqlHelper helper = new MySqlHelper();
            DataTable dt;
            string query = string.Empty;
            try
            {
                if(all)
                    query = "call Sp_Store_DeliveryThrough(4,0,0,0,0)";
                else
                    query = "call Sp_Store_DeliveryThrough(7,"+Convert.ToInt32(obj.StoreId)+",0,"+Convert.ToInt32(obj.DeliveryThroughId)+",0)";

                dt = new DataTable();
                dt = helper.DataTable_return(query);
                // Each row maps five columns into a link object. An empty result is still
                // "Success" with an empty list.
                if (dt.Rows.Count > 0)
                {
                    _._objReturn = new List<StoreDeliveryThroughMaster>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        StoreDeliveryThroughMaster _obj = new StoreDeliveryThroughMaster();
                        _obj.DeliveryThroughId = Convert.ToString(dr["Delivery_Through_Type_ID"]);
                        _obj.DeliveryThroughName = Convert.ToString(dr["Delivery_Through_Type"]);
                        _obj.Id = Convert.ToString(dr["ID"]);
                        _obj.StoreId = Convert.ToString(dr["StoreID"]);
                        _obj.StoreName = Convert.ToString(dr["StoreName"]);
                        _._objReturn.Add(_obj);
                    }
                    _.status = "Success";
                }
                else
                {
                    _._objReturn = new List<StoreDeliveryThroughMaster>();
                    _.status = "Success";
                }
            }
            catch (Exception ex)
            {
                _.errorMessage = "Something Went Wrong";
                _.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThrough", "Get", ex.Message, "0", "0", "Admin Panel");
            }
            return _;
        }

        /// <summary>
        /// Action 6 returns the master list of delivery-through services, mapping each row's ID and
        /// Delivery_Through_Type.
        /// </summary>
        public Response<DeliveryThroughMaster> GetDeliveryThroughList()
        {
            Response<DeliveryThroughMaster> _ = new Response<DeliveryThroughMaster>();
            MySqlHelper helper = new MySqlHelper();
            try
            {
                DataTable dt = new DataTable();
                dt = helper.DataTable_return("Call Sp_Store_DeliveryThrough(6,0,0,0,0)");
                if (dt.Rows.Count > 0)
                {
                    _._objReturn = new List<DeliveryThroughMaster>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        DeliveryThroughMaster _obj = new DeliveryThroughMaster();
                        _obj.Id = Convert.ToString(dr["ID"]);
                        _obj.DeliveryThrough = Convert.ToString(dr["Delivery_Through_Type"]);
                        _._objReturn.Add(_obj);
                    }
                    _.status = "Success";
                }
                else
                {
                    // With no rows, the response is replaced by a fresh object, so _objReturn
                    // keeps whatever Response<T> starts with instead of the empty list that Get
                    // returns.
                    _ = new Response<DeliveryThroughMaster>();
                    _.status = "Success";
                    _.errorMessage = "";
                }
            }
            catch (Exception ex)
            {
                _.errorMessage = "Something Went Wrong";
                _.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThrough", "GetDeliveryThroughList", ex.Message, "0", "0", "Admin Panel");
            }
            return _;
        }
    }
        
    /// <summary>
    /// Holds two charge tiers, the service's and the admin's. Each tier has a first-mile charge, an
    /// after-first-mile charge and a first-mile distance. All values are strings: Add parses them
    /// as decimals, and Get fills them with currency-formatted text.
    /// </summary>
    public class DeliveryThroughCharge
    {
        public string Id { get; set; }
        public string FirstMileCharge { get; set; }
        public string AfterFirstMileCharge { get; set; }
        public string FirstMile { get; set; }
        public string AdminFirstMileCharge { get; set; }
        public string AdminAfterFirstMileCharge { get; set; }
        public string AdminFirstMile { get; set; }
        public string DeliveryThroughId { get; set; }
        public string DeliveryThroughName { get; set; }
        public string CreateDate { get; set; }
        public string CreateBy { get; set; }
        public string CreateID { get; set; }
        public string IsActive { get; set; }
    }

    public class DbDeliveryThroughCharge
    {
        /// <summary>
        /// Inserts a charge with action 1, refusing any service id that already has a charge row.
        /// That refusal reports status "Failed", which is distinct from the "Error" used for
        /// procedure or exception failures.
        /// </summary>
        public ResponseConform Add(DeliveryThroughCharge obj)
        {
            ResponseConform resobj = new ResponseConform();
            int resultAdd;            
            MySqlHelper helper = new MySqlHelper();
            try
            {
                //Checking if charge already exists for this delivery through.
                if (GetChargeByDeliveryThroughId(Convert.ToInt32(obj.DeliveryThroughId)).Rows.Count > 0)
                {
                    resobj.status = "Failed";
                    resobj.errorMessage = "Charge for this delivery through already exists";
                    return resobj;
                }

                List<MySqlParameter> Paramlist = new List<MySqlParameter>();
                Paramlist.Add(new MySqlParameter("Action", 1));
                // Convert.ToDecimal parses with the current culture. A null string gives 0, while
                // an empty or non-numeric string throws and returns the generic error.
                Paramlist.Add(new MySqlParameter("firstMileCharge", Convert.ToDecimal(obj.FirstMileCharge)));
                Paramlist.Add(new MySqlParameter("afterFirstMileCharge", Convert.ToDecimal(obj.AfterFirstMileCharge)));
                Paramlist.Add(new MySqlParameter("firstMile", Convert.ToDecimal(obj.FirstMile)));
                Paramlist.Add(new MySqlParameter("adminFirstMileCharge", Convert.ToDecimal(obj.AdminFirstMileCharge)));
                Paramlist.Add(new MySqlParameter("adminAfterFirstMileCharge", Convert.ToDecimal(obj.AdminAfterFirstMileCharge)));
                Paramlist.Add(new MySqlParameter("adminFirstMile", Convert.ToDecimal(obj.AdminFirstMile)));
                Paramlist.Add(new MySqlParameter("deliveryThrough", obj.DeliveryThroughName));
                Paramlist.Add(new MySqlParameter("deliveryThroughId", obj.DeliveryThroughId));
                Paramlist.Add(new MySqlParameter("createId", obj.CreateID));

                resultAdd = helper.SP_Responce_return("SP_DoorDashCharge", Paramlist.ToArray());
                if (resultAdd == 1)
                {
                    resobj.errorMessage = "Record Saved Successfully";
                    resobj.status = "Success";
                }
                else
                {
                    resobj.errorMessage = "Something Went Wrong";
                    resobj.status = "Error";
                }
            }
            catch (Exception ex)
            {
                resobj.errorMessage = "Something Went Wrong";
                resobj.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThroughCharge", "Add", ex.Message, "0", "0", "Admin Panel");
            }
            return resobj;
        }

        /// <summary>
        /// Has no try/catch, so a database error thrown while Add calls it is caught by Add's
        /// handler. The service id is the ninth of the ten procedure arguments; the other arguments
        /// are zero.
        /// </summary>
        public DataTable GetChargeByDeliveryThroughId(int id)
        {
            DataTable dt;            
            MySqlHelper helper = new MySqlHelper();
            string query = string.Empty;
            //Action=2 : Get by Door Dash Type
            query = "call SP_DoorDashCharge(2,0,0,0,0,0,0,0,"+id+",0)";
            dt = helper.DataTable_return(query);
            return dt;
        }

        /// <summary>
        /// Action 3 loads every charge row. Only the charges, distances, service name and IsActive
        /// are filled; Id and DeliveryThroughId stay unset.
        /// </summary>
        public Response<DeliveryThroughCharge> Get()
        {
            Response<DeliveryThroughCharge> _ = new Response<DeliveryThroughCharge>();
            MySqlHelper helper = new MySqlHelper();
            DataTable dt;
            string query = string.Empty;
            try
            {
                //Action=3 : Get All
                query = "call SP_DoorDashCharge(3,0,0,0,0,0,0,0,0,0)";
                 
                dt = new DataTable();
                dt = helper.DataTable_return(query);
                if (dt.Rows.Count > 0)
                {                    
                    _._objReturn = new List<DeliveryThroughCharge>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        DeliveryThroughCharge _obj = new DeliveryThroughCharge();
                        // Charges are formatted with "{0:C}" in the current culture; for example,
                        // 2.5 gives "$2.50" under en-US. A NULL column becomes "" through
                        // Convert.ToString, which then makes Convert.ToDecimal throw, so the whole
                        // call returns Error.
                        _obj.FirstMileCharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Door_Dash_First_Miles_Charge"])));
                        _obj.AfterFirstMileCharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Door_Dash_After_First_miles_charge"])));
                        // Distances are passed through as raw text, with no currency formatting.
                        _obj.FirstMile = Convert.ToString(dr["Door_Dash_First_Miles_Value"]);
                        _obj.AdminFirstMileCharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_First_Miles_Charge"])));
                        _obj.AdminAfterFirstMileCharge = string.Format("{0:C}", Convert.ToDecimal(Convert.ToString(dr["Admin_After_First_miles_charge"])));
                        _obj.AdminFirstMile = Convert.ToString(dr["Admin_First_Miles_value"]);
                        _obj.DeliveryThroughName= Convert.ToString(dr["Delivery_Through_Type"]);
                        _obj.IsActive = Convert.ToString(dr["IsActive"]);
                        _._objReturn.Add(_obj);
                    }
                    _.status = "Success";
                }
                else
                {
                    _.errorMessage = "";
                    _.status = "Success";
                    _._objReturn = new List<DeliveryThroughCharge>();
                }
            }
            catch (Exception ex)
            {
                _.errorMessage = "Something Went Wrong";
                _.status = "Error";
                CommonMethods.ErrorLogEntry("DbDeliveryThroughCharge", "Get", ex.Message, "0", "0", "Admin Panel");
            }
            return _;
        }
    }
}
