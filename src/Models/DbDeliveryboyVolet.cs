/*
 * Reads and settles delivery-charge and tip records per delivery boy for the store held in the
 * session. Every method calls the stored procedure SP_Store_DeliveryboyVolet through MySqlHelper
 * with the same six parameters, and @_action chooses the operation. Actions 2, 1 and 4 read lists:
 * per-delivery-boy amounts formatted as currency, one delivery boy's records, and those records
 * with a paid date. Actions 3 and 5 write: SavePaidVolet makes one call per comma-separated id,
 * and AllSavePaidVolet makes one call with the whole string. Errors raised inside the try blocks
 * are logged and reported through status and errorMessage instead of being thrown.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Allarel.Models;
using PagedList;
using System.Net.Mail;
namespace Allarel.Models
{
    public class DbDeliveryboyVolet
    {
        MySqlHelper objDAL = new MySqlHelper();
        DataSet _ds;
        List<MySqlParameter> _objListParam;
        /// <summary>
        /// _objReturnModel and _objReturnList are created once per instance and never cleared, so
        /// every list method on one instance adds rows to the same list and returns the same model
        /// object. A second call also returns the first call's rows.
        /// </summary>
        DeliveryboyVoletListsDetails _objReturnModel = new DeliveryboyVoletListsDetails();
        DeliveryboyVoletDetalis _objReturn = new DeliveryboyVoletDetalis();
        List<DeliveryboyVoletDetalis> _objReturnList = new List<DeliveryboyVoletDetalis>();
        /// <summary>
        /// Each save method replaces _responce with a new object before it begins, so one save's
        /// result does not carry into the next.
        /// </summary>
        ResponseConform _responce = new ResponseConform();

        /// <summary>
        /// Action 2 returns one row per delivery boy with delivery, tip, paid, unpaid and total
        /// amounts. Storeid is read before the try, so a session value that cannot convert throws
        /// to the caller instead of producing a Failed status.
        /// </summary>
        public DeliveryboyVoletListsDetails GetDeliveryBoyVoletList()
        {
            long Storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            try
            {

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_StoreID", Storeid));
                _objListParam.Add(new MySqlParameter("@_deliveryBoyID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_voletIDs", MySqlDbType.Decimal));
                // Read actions still send @_paidDate and @PaidBy because every call passes the
                // same parameter set; @PaidBy here has a type and no value.
                _objListParam.Add(new MySqlParameter("@_paidDate", System.DateTime.Now));
                _objListParam.Add(new MySqlParameter("@PaidBy", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_DeliveryboyVolet", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReturn = new DeliveryboyVoletDetalis();

                        _objReturn.DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"].ToString());
                        // First and last name are joined with no space: "A" and "B" give "AB".
                        _objReturn.DeliveryBoyName = Convert.ToString(dr["FirstName"].ToString()+dr["LastName"].ToString());
                        // {0:C} uses the current culture's currency pattern, for example 12.5
                        // becomes "$12.50" under en-US. A DBNull column is not formattable and
                        // becomes an empty string.
                        _objReturn.Del_Charge_Amount = String.Format("{0:C}", dr["delamount"]);
                        _objReturn.Tip_Amount = String.Format("{0:C}", dr["tipamount"]);
                        // An empty formatted result, which a DBNull total produces, is replaced by
                        // the fixed text "$0.00" whatever the culture. The delivery, tip and total
                        // amounts have no such fallback and stay empty.
                        _objReturn.Total_PaidAmount = String.Format("{0:C}", dr["totalpaidamount"]) == "" ? "$0.00" : String.Format("{0:C}", dr["totalpaidamount"]);
                        _objReturn.Total_UnpaidAmount = String.Format("{0:C}", dr["totalunpaidamount"]) == "" ? "$0.00" : String.Format("{0:C}", dr["totalunpaidamount"]); ;
                        _objReturn.Total_Amount = String.Format("{0:C}", dr["totalamount"]);
                        _objReturnList.Add(_objReturn);
                    }
                }
                // Success is set even when no rows came back, leaving the shared list empty or
                // holding earlier rows.
                _objReturnModel.status = "Success";
                _objReturnModel.errorMessage = "get Details successfully";
                _objReturnModel.DeliveryboyVoletList = _objReturnList;

            }
            catch (Exception ex)
            {
                // On failure only status and errorMessage change; the model keeps whatever list it
                // already referenced.
                CommonMethods.ErrorLogEntryPanel("Store->SaveUserDetails", "SaveUserDetails()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                _objReturnModel.status = "Failed";
                _objReturnModel.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objReturnModel;
        }


        /// <summary>
        /// Action 1 lists one delivery boy's records, copying amounts as raw column text with no
        /// currency formatting. Convert.ToInt64 gives 0 for a null id and throws on text such as
        /// "abc", which ends in a Failed status.
        /// </summary>
        public DeliveryboyVoletListsDetails GetDeliveryBoyVoletTransectionList(string deliveryboyid)
        {

            try
            {
                long Storeid = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_StoreID", Storeid));
                _objListParam.Add(new MySqlParameter("@_deliveryBoyID", Convert.ToInt64(deliveryboyid)));
                _objListParam.Add(new MySqlParameter("@_voletIDs", MySqlDbType.Decimal));

                _objListParam.Add(new MySqlParameter("@_paidDate", System.DateTime.Now));
                _objListParam.Add(new MySqlParameter("@PaidBy", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_DeliveryboyVolet", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReturn = new DeliveryboyVoletDetalis();
                        // Convert.ToString of DBNull gives an empty string, the same result
                        // ToString gives on the other columns.
                        _objReturn.VoletID = Convert.ToString(dr["VoletID"]);
                        _objReturn.DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"].ToString());
                        _objReturn.DeliveryBoyName = Convert.ToString(dr["FirstName"].ToString()+ dr["LastName"].ToString());
                        _objReturn.Del_Charge_Amount = Convert.ToString(dr["Del_Charge_Amount"]);
                        _objReturn.Tip_Amount = dr["Tip_Amount"].ToString();
                        _objReturn.Total_Amount = dr["Total_Amount"].ToString();
                        _objReturn.OrderNo = dr["OrderNo"].ToString();
                        _objReturn.EntryDate = dr["EntryDate"].ToString();
                        _objReturnList.Add(_objReturn);
                    }
                }
                _objReturnModel.status = "Success";
                _objReturnModel.errorMessage = "get tansection Details successfully";
                // The rows go in TrnsectionList rather than DeliveryboyVoletList; on one instance
                // both end up referring to the same shared list.
                _objReturnModel.TrnsectionList = _objReturnList;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetDeliveryBoyVoletTransectionList", "GetDeliveryBoyVoletTransectionList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                _objReturnModel.status = "Failed";
                _objReturnModel.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objReturnModel;
        }
        /// <summary>
        /// Action 4 takes the same inputs and mapping as the method above, plus PaidDate. If
        /// EntryDate and PaidDate come back as dates, their ToString text follows the current
        /// culture's date format.
        /// </summary>
        public DeliveryboyVoletListsDetails GetDeliveryBoyVoletTransectionhisList(string deliveryboyid)
        {

            try
            {
                long Storeid = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                long storeid = Convert.ToInt32(Storeid);
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_StoreID", Storeid));
                _objListParam.Add(new MySqlParameter("@_deliveryBoyID", Convert.ToInt64(deliveryboyid)));
                _objListParam.Add(new MySqlParameter("@_voletIDs", MySqlDbType.Decimal));

                _objListParam.Add(new MySqlParameter("@_paidDate", System.DateTime.Now));
                _objListParam.Add(new MySqlParameter("@PaidBy", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_DeliveryboyVolet", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReturn = new DeliveryboyVoletDetalis();
                        _objReturn.VoletID= Convert.ToString(dr["VoletID"]);
                        _objReturn.DeliveryBoyID = Convert.ToString(dr["DeliveryBoyID"].ToString());
                        _objReturn.DeliveryBoyName = Convert.ToString(dr["FirstName"].ToString() + dr["LastName"].ToString());
                        _objReturn.Del_Charge_Amount = Convert.ToString(dr["Del_Charge_Amount"]);
                        _objReturn.Tip_Amount = dr["Tip_Amount"].ToString();
                        _objReturn.Total_Amount = dr["Total_Amount"].ToString();
                        _objReturn.OrderNo = dr["OrderNo"].ToString();
                        _objReturn.EntryDate = dr["EntryDate"].ToString();
                        _objReturn.PaidDate = dr["PaidDate"].ToString();
                        _objReturnList.Add(_objReturn);
                    }
                }
                _objReturnModel.status = "Success";
                _objReturnModel.errorMessage = "get tansection history Details successfully";
                _objReturnModel.TrnsectionList = _objReturnList;

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->GetDeliveryBoyVoletTransectionhisList", "GetDeliveryBoyVoletTransectionhisList()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                _objReturnModel.status = "Failed";
                _objReturnModel.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objReturnModel;
        }

        public ResponseConform SavePaidVolet(string VoletIds)
        {
            long Storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            _responce = new ResponseConform();
            string tiptext = string.Empty;
            try
            {
                
                // Split keeps empty entries, so an empty string or a trailing comma yields an
                // empty id whose conversion throws. Ids handled before it have already been sent,
                // yet the method reports Error. A null VoletIds throws here too.
                List<string> list = VoletIds.Split(',').ToList();
                foreach(string id in list)
                {

                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 3));
                    _objListParam.Add(new MySqlParameter("@_StoreID", Storeid));
                    _objListParam.Add(new MySqlParameter("@_deliveryBoyID", MySqlDbType.Decimal));
                    // Convert.ToInt64 accepts leading and trailing whitespace, so "4, 7" still
                    // gives 4 and 7.
                    _objListParam.Add(new MySqlParameter("@_voletIDs", Convert.ToInt64(id)));

                    _objListParam.Add(new MySqlParameter("@_paidDate", System.DateTime.Now));
                    _objListParam.Add(new MySqlParameter("@PaidBy", Convert.ToInt32(UserId)));
                    objDAL.SP_Responce_return("SP_Store_DeliveryboyVolet", _objListParam.ToArray());
                }
                // Success is reached only after every id's call returned without throwing; the
                // value SP_Responce_return returns is not inspected.
                _responce.status = "Success";
                _responce.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->SavePaidVolet", "SavePaidVolet()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                _responce.status = "Error";
                _responce.errorMessage = "Something went wrong, Please try again !!";
            }
            return _responce;
        }


        public ResponseConform AllSavePaidVolet(string VoletIds)
        {
            long Storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                Storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
            _responce = new ResponseConform();
            string tiptext = string.Empty;
            try
            {

                _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 5));
                    _objListParam.Add(new MySqlParameter("@_StoreID", Storeid));
                    _objListParam.Add(new MySqlParameter("@_deliveryBoyID", VoletIds));
                    _objListParam.Add(new MySqlParameter("@_voletIDs", MySqlDbType.Decimal));

                    _objListParam.Add(new MySqlParameter("@_paidDate", System.DateTime.Now));
                    _objListParam.Add(new MySqlParameter("@PaidBy", Convert.ToInt32(UserId)));
                    objDAL.SP_Responce_return("SP_Store_DeliveryboyVolet", _objListParam.ToArray());
                
                _responce.status = "Success";
                _responce.errorMessage = "Record Updated Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->SavePaidVolet", "SavePaidVolet()", ex.Message.ToString(), "0", "", "Store Admin Panel");
                _responce.status = "Error";
                _responce.errorMessage = "Something went wrong, Please try again !!";
            }
            return _responce;
        }

    }
}
