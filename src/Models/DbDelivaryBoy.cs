/*
 * Reads, inserts, updates and deletes delivery boy records in tbl_deliveryboy_detail for the store
 * whose ID is held in the web session. The two read methods call the SP_Store_Change_OrderStatus
 * procedure with different action codes and map each returned row into a StoreDeliveryBoyDetails.
 * Save and update both call CheckDeliveryBoyDuplication first and stop with its "Error" response
 * if the phone or email is already in use. Writes are built as SQL text with every string value
 * passed through SqlText, then run through the shared helper, whose return value decides the
 * Failed or Success response.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    public class DbDeliveryBoy
    {
        /// <summary>
        /// Shared by every method in this class; it runs the stored procedure reads, the plain
        /// SELECT queries and the insert, update and delete statements.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        DataSet _ds;
        List<MySqlParameter> _objListParam;
        /// <summary>
        /// Created once per instance; both read methods add rows to this same list and return it,
        /// so the list keeps whatever earlier calls on the same instance added.
        /// </summary>
        List<StoreDeliveryBoyDetails> _objdeliverBoyList = new List<StoreDeliveryBoyDetails>();
        StoreDeliveryBoyDetails _objdeliveryBoy = new StoreDeliveryBoyDetails();

        /// <summary>
        /// Loads the current store's delivery boys with action code 7 and returns the instance's
        /// list with one entry per returned row.
        /// </summary>
        public List<StoreDeliveryBoyDetails> getDeliveryBoyDetails()
        {
            try
            {
                long storId = 0;
                // With no StoreID in the session the procedure is called with store 0 instead of
                // failing.
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    storId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                // Get Delivary boy Details
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 7));
                _objListParam.Add(new MySqlParameter("_storeID", storId));
                // The procedure takes all five parameters on every call, so the ones this action
                // does not use are sent as empty strings or zero.
                _objListParam.Add(new MySqlParameter("_proccessstatus", String.Empty));
                _objListParam.Add(new MySqlParameter("_OrderNo", 0));
                _objListParam.Add(new MySqlParameter("_currentdate", String.Empty));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                // Only the first table of the result is read; if the DataSet has no tables at all,
                // this line throws and the catch block logs the error and rethrows it.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objdeliveryBoy = new StoreDeliveryBoyDetails();

                        _objdeliveryBoy.DeliveryBoyID = Convert.ToString(item["DeliveryBoyID"].ToString());
                        _objdeliveryBoy.StoreID = Convert.ToString(item["StoreID"]);
                        _objdeliveryBoy.FirstName = item["FirstName"].ToString();
                        _objdeliveryBoy.LastName = item["LastName"].ToString();
                        _objdeliveryBoy.Address = item["Address"].ToString();
                        _objdeliveryBoy.City = item["City"].ToString();
                        _objdeliveryBoy.State = item["State"].ToString();
                        _objdeliveryBoy.Email = item["Email_address"].ToString();
                        _objdeliveryBoy.PhoneNo = item["PhoneNo"].ToString();
                        // Convert.ToString turns a DBNull column into an empty string, while the
                        // ToString calls above give the same result for DBNull.
                        _objdeliveryBoy.IsActive = Convert.ToString(item["IsActive"]);
                        _objdeliveryBoy.IsApproved = Convert.ToString(item["IsAproved"]);
                        _objdeliveryBoy.ProfileImagePath = Convert.ToString(item["ProfileImagePath"]);
                        _objdeliveryBoy.KYCImagePath = Convert.ToString(item["KYCImagePath"]);
                        // When CreateDate holds a DateTime it comes out as month/day/year, for
                        // example 03/07/2021; a DBNull value formats as an empty string.
                        _objdeliveryBoy.CreateDate = String.Format("{0:MM/dd/yyyy}", item["CreateDate"]);
                        _objdeliveryBoy.PaymentTermID = Convert.ToString((item["PaymentTermID"] == null) ? 0 : item["PaymentTermID"]);
                        _objdeliverBoyList.Add(_objdeliveryBoy);

                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the message only, and the bare throw that follows
                // rethrows the exception with its original stack trace.
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objdeliverBoyList;
        }

        /// <summary>
        /// Same row mapping as getDeliveryBoyDetails, but it calls the procedure with action code
        /// 11 and with parameter names that carry the @ prefix.
        /// </summary>
        public List<StoreDeliveryBoyDetails> getDeliveryBoyDDList()
        {
            try
            {
                long storId = 0;
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    storId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                // Get Delivary boy Details
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 11));
                _objListParam.Add(new MySqlParameter("@_storeID", storId));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", String.Empty));
                _objListParam.Add(new MySqlParameter("@_OrderNo", 0));
                _objListParam.Add(new MySqlParameter("@_currentdate", String.Empty));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_Change_OrderStatus", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow item in _ds.Tables[0].Rows)
                    {
                        _objdeliveryBoy = new StoreDeliveryBoyDetails();

                        _objdeliveryBoy.DeliveryBoyID = Convert.ToString(item["DeliveryBoyID"].ToString());
                        _objdeliveryBoy.StoreID = Convert.ToString(item["StoreID"]);
                        _objdeliveryBoy.FirstName = item["FirstName"].ToString();
                        _objdeliveryBoy.LastName = item["LastName"].ToString();
                        _objdeliveryBoy.Address = item["Address"].ToString();
                        _objdeliveryBoy.City = item["City"].ToString();
                        _objdeliveryBoy.State = item["State"].ToString();
                        _objdeliveryBoy.Email = item["Email_address"].ToString();
                        _objdeliveryBoy.PhoneNo = item["PhoneNo"].ToString();
                        _objdeliveryBoy.IsActive = Convert.ToString(item["IsActive"]);
                        _objdeliveryBoy.IsApproved = Convert.ToString(item["IsAproved"]);
                        _objdeliveryBoy.ProfileImagePath = Convert.ToString(item["ProfileImagePath"]);
                        _objdeliveryBoy.KYCImagePath = Convert.ToString(item["KYCImagePath"]);
                        _objdeliveryBoy.CreateDate = String.Format("{0:MM/dd/yyyy}", item["CreateDate"]);
                        _objdeliveryBoy.PaymentTermID = Convert.ToString((item["PaymentTermID"] == null) ? 0 : item["PaymentTermID"]);
                        _objdeliverBoyList.Add(_objdeliveryBoy);

                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getCustomerOrderDetails", "getCustomerOrderDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objdeliverBoyList;
        }

        /// <summary>
        /// Updates an existing record after the duplicate check, returning the check's response
        /// unchanged when it reports "Error".
        /// </summary>
        public ResponseConform UpdateDeliveryBoy(StoreDeliveryBoyDetails _objin)
        {
            ResponseConform objret = CheckDeliveryBoyDuplication(_objin);
            if (objret.status == "Error")
                return objret;

            // Throws on an ID that is not numeric; the parsed number is written into the WHERE
            // clause without quotes.
            long did = Convert.ToInt32(_objin.DeliveryBoyID);
            string _strQuery = String.Empty;
            // The image columns are written only when a new path is supplied: both paths empty
            // updates neither, both set updates both, and otherwise only the non-empty one is
            // written. A null path is not equal to String.Empty, so it counts as supplied and
            // SqlText writes it as an empty string.
            if (_objin.ProfileImagePath == String.Empty && _objin.KYCImagePath == String.Empty)
                _strQuery = "Update tbl_deliveryboy_detail set FirstName='" + SqlText(_objin.FirstName) + "',LastName='" + SqlText(_objin.LastName) + "',PhoneNo='" + SqlText(_objin.PhoneNo) + "',Email_address='" + SqlText(_objin.Email) + "',Address='" + SqlText(_objin.Address) + "' ,City='" + SqlText(_objin.City) + "',State='" + SqlText(_objin.State) + "',PaymentTermID='" + SqlText(_objin.PaymentTermID) + "' where DeliveryBoyID=" + did.ToString();
            else if (_objin.ProfileImagePath != String.Empty && _objin.KYCImagePath != String.Empty)
                _strQuery = "Update tbl_deliveryboy_detail set ProfileImagePath='" + SqlText(_objin.ProfileImagePath) + "', KYCImagePath='" + SqlText(_objin.KYCImagePath) + "', FirstName='" + SqlText(_objin.FirstName) + "',LastName='" + SqlText(_objin.LastName) + "',PhoneNo='" + SqlText(_objin.PhoneNo) + "',Email_address='" + SqlText(_objin.Email) + "',Address='" + SqlText(_objin.Address) + "' ,City='" + SqlText(_objin.City) + "',State='" + SqlText(_objin.State) + "', PaymentTermID='" + SqlText(_objin.PaymentTermID) + "' where DeliveryBoyID=" + did.ToString();
            else if (_objin.ProfileImagePath != String.Empty)
                _strQuery = "Update tbl_deliveryboy_detail set ProfileImagePath='" + SqlText(_objin.ProfileImagePath) + "', FirstName='" + SqlText(_objin.FirstName) + "',LastName='" + SqlText(_objin.LastName) + "',PhoneNo='" + SqlText(_objin.PhoneNo) + "',Email_address='" + SqlText(_objin.Email) + "',Address='" + SqlText(_objin.Address) + "' ,City='" + SqlText(_objin.City) + "',State='" + SqlText(_objin.State) + "', PaymentTermID='" + SqlText(_objin.PaymentTermID) + "' where DeliveryBoyID=" + did.ToString();
            else if (_objin.KYCImagePath != String.Empty)
                _strQuery = "Update tbl_deliveryboy_detail set KYCImagePath='" + SqlText(_objin.KYCImagePath) + "', FirstName='" + SqlText(_objin.FirstName) + "',LastName='" + SqlText(_objin.LastName) + "',PhoneNo='" + SqlText(_objin.PhoneNo) + "',Email_address='" + SqlText(_objin.Email) + "',Address='" + SqlText(_objin.Address) + "' ,City='" + SqlText(_objin.City) + "',State='" + SqlText(_objin.State) + "', PaymentTermID='" + SqlText(_objin.PaymentTermID) + "' where DeliveryBoyID=" + did.ToString();

            // A return value of 2 is reported as Failed; any other value, 0 included, is reported
            // as Success.
            int retval = _objMysqlhelper.ExecuteNonQuery_IUD(_strQuery);
            if (retval == 2)
            {
                objret.status = "Failed";
                objret.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            else
            {
                objret.status = "Success";
                objret.errorMessage = "Record Updated Successfully !!";
            }


            return objret;
        }

        /// <summary>
        /// Inserts a new record for the session's store, which is 0 when the session has none.
        /// </summary>
        public ResponseConform SaveDeliveryBoyDetails(StoreDeliveryBoyDetails _objin)
        {

            long storId = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                storId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            // This check runs with whatever DeliveryBoyID the caller passed; only the value "0"
            // checks against every existing record.
            ResponseConform objret = CheckDeliveryBoyDuplication(_objin);
            if (objret.status == "Error")
                return objret;

            // New records always start active and approved, dated today in yyyy-MM-dd form, with a
            // fixed initial password value; the store ID is a number and is inserted without
            // quotes.
            string _strQuery = "Insert Into tbl_deliveryboy_detail (StoreID,FirstName,LastName,Address,City,State,Email_address,PhoneNo,IsActive,IsAproved,CreateDate,password,ProfileImagePath,KYCImagePath,PaymentTermID)  Values (" + storId.ToString() + ",'" + SqlText(_objin.FirstName) + "','" + SqlText(_objin.LastName) + "','" + SqlText(_objin.Address) + "','" + SqlText(_objin.City) + "','" + SqlText(_objin.State) + "','" + SqlText(_objin.Email) + "','" + SqlText(_objin.PhoneNo) + "',1,1,'" + string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date) + "','123456','" + SqlText(_objin.ProfileImagePath) + "','" + SqlText(_objin.KYCImagePath) + "','" + SqlText(_objin.PaymentTermID) + "')";

            // Same result rule as the update: 2 is Failed, anything else is Success.
            int retval = _objMysqlhelper.ExecuteNonQuery_IUD(_strQuery);
            if (retval == 2)
            {
                objret.status = "Failed";
                objret.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            else
            {
                objret.status = "Success";
                objret.errorMessage = "Record Updated Successfully !!";
            }

            return objret;
        }

        /// <summary>
        /// Returns Success with message "ok" unless another record already uses this phone number
        /// or, after that, this email address.
        /// </summary>
        public ResponseConform CheckDeliveryBoyDuplication(StoreDeliveryBoyDetails _objin)
        {
            ResponseConform objret = new ResponseConform
            {
                status = "Success",
                errorMessage = "ok"
            };
            // When DeliveryBoyID is "0", every record is counted; for any other ID the record
            // itself is excluded, so an update can keep its own phone and email.
            string _strQuery = "SELECT COUNT(*) AS Records FROM tbl_deliveryboy_detail WHERE PhoneNo='" + SqlText(_objin.PhoneNo) + "'";
            if (_objin.DeliveryBoyID != "0")
                _strQuery = _strQuery + " AND DeliveryBoyID != '" + SqlText(_objin.DeliveryBoyID) + "';";

            DataSet _ds;
            _ds = _objMysqlhelper.DataSet_return(_strQuery);
            if (_ds.Tables != null && _ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = _ds.Tables[0].Rows[0];
                string srec = dr["Records"].ToString();

                // COUNT(*) comes back as text here, so "0" means no conflict; for example, "1"
                // stops the check with the phone message and the email query is not run.
                if (srec != "0")
                {
                    objret.status = "Error";
                    objret.errorMessage = "Delivery boy phone number already exists";
                }
                else
                {
                    // The email is checked only when the phone check found no match.
                    _strQuery = "SELECT COUNT(*) AS Records FROM tbl_deliveryboy_detail WHERE Email_address='" + SqlText(_objin.Email) + "'";
                    if (_objin.DeliveryBoyID != "0")
                        _strQuery = _strQuery + " AND DeliveryBoyID != '" + SqlText(_objin.DeliveryBoyID) + "';";

                    _ds = _objMysqlhelper.DataSet_return(_strQuery);
                    if (_ds.Tables != null && _ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                    {
                        dr = _ds.Tables[0].Rows[0];
                        srec = dr["Records"].ToString();

                        if (srec != "0")
                        {
                            objret.status = "Error";
                            objret.errorMessage = "Delivery boy email address already exists";
                        }
                    }
                }
            }
            // If either query returns no table or no rows, no conflict is reported for that query
            // and the status stays Success.
            return objret;
        }

        /// <summary>
        /// Deletes by ID without the duplicate check; because the ID is a long, it goes into the
        /// query as plain digits.
        /// </summary>
        public ResponseConform DeleteDeliveryBoy(long id)
        {
            ResponseConform objret = new ResponseConform();

            string _strQuery = "Delete From tbl_deliveryboy_detail where DeliveryBoyID =" + id.ToString();
            // Same result rule as the writes above: 2 is Failed, anything else is Success.
            int retval = _objMysqlhelper.ExecuteNonQuery_IUD(_strQuery);
            if (retval == 2)
            {
                objret.status = "Failed";
                objret.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
            }
            else
            {
                objret.status = "Success";
                objret.errorMessage = "Record Deleted Successfully !!";
            }

            return objret;
        }

        /// <summary>
        /// Every string value in this class's SQL text goes through this method: null becomes an
        /// empty string, and other text is escaped by the MySQL connector's EscapeString. The full
        /// type name is used so that it refers to the connector's static helper and not to the type
        /// of _objMysqlhelper.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? String.Empty : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }
    }
}
