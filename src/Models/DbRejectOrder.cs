/*
 * Rejects an order for the logged-in store inside one MySQL transaction on a connection opened
 * here. It reads the order's amount, status and payment type, and refunds card payments through
 * DbCustomerCard, logging the refund attempt. It then restores each item's quantity through the
 * cancel procedure, marks the order "Not Accept", writes history, and looks up the customer's
 * device to send a push notification. An exception rolls the transaction back. Otherwise the
 * finally block commits, including when a failed refund returns early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BO;
using MySql.Data.MySqlClient;
using System.IO;
namespace Allarel.Models
{
    public class DbRejectOrder
    {
        private List<MySqlParameter> _objListParam = null;
        /// <summary>
        /// The settings query below goes through this helper without conn or transaction.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Returns Success when the order exists, or Failed when the order is missing, the refund
        /// is declined or an exception occurs. Only the Status and ErrorMsg fields are filled.
        /// </summary>
        public ReturnConformation RejectOrder(MsgDetail _objIn)
        {
            MySqlConnection conn;
            MySqlDataAdapter myDa;
            MySqlCommand myCommand;
            System.Data.DataSet Ds;

            string connStr = CommonMethods._ConStr; 
            // The connection and transaction are set up before the try, so an error while opening
            // throws straight to the caller without reaching the catch or the finally.
            conn = new MySqlConnection(connStr);
            conn.Open();
            MySqlTransaction transaction = null;
            transaction = conn.BeginTransaction();
            // Tells the finally block whether to commit; set only after a rollback.
            bool rolledBack = false;
            
            long loginStoreId = 0;
            ReturnOrderDetails _objOut = new ReturnOrderDetails();
            DbCustomerCard _dbCus = new DbCustomerCard();
            paymentcard log = new paymentcard();
            SaveOrder DbSave = new SaveOrder();
            paymentcard response = new paymentcard();
            StreamWriter errs = null;

            // reject order By Accepting Store...
            string strTotalAmount = string.Empty;          
          
            ReturnConformation objOut = new ReturnConformation();
            MsgDetail MsgDetail = new MsgDetail();
            // Stays 0 without a session store; it is used as the store id in the cancel, status
            // and history calls.
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                loginStoreId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            try
            {
                //Change Status..
                myCommand = new MySqlCommand("SP_Store_Change_Status", conn);
                // Action 1 returns the order row in table 0 and its item rows in table 1, which
                // the loop further down uses.
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.Parameters.AddWithValue("@_action", 1);
                myCommand.Parameters.AddWithValue("@_storeid", 0);
                myCommand.Parameters.AddWithValue("@_processstatus", string.Empty);
                myCommand.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                myCommand.Parameters.AddWithValue("@_currentdate", string.Empty);

                myDa = new MySqlDataAdapter(myCommand);
                Ds = new DataSet();
                myDa.Fill(Ds);
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    // Kept as text and inserted as-is into the rejection message.
                    strTotalAmount = Convert.ToString(Ds.Tables[0].Rows[0]["Total_Payment_Amount"]);
                    // An order already "Cancelled" skips the refund, the stock restoration and the
                    // notification, yet still ends with the Success message below.
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["ProcessStatus"]) != "Cancelled")
                    {
                        //credit Card Refund..
                        if (Convert.ToString(Ds.Tables[0].Rows[0]["Payment_Type"]) == "CARD")
                        {
                            // The first settings row supplies the environment value passed to the
                            // refund call.
                            string strSql = "SELECT * FROM tbl_app_master_setting;";
                            System.Data.DataSet ds1 = new System.Data.DataSet();
                            ds1 = objDAL.DataSet_return(strSql);
                            _objIn.envoirmentType = Convert.ToString(ds1.Tables[0].Rows[0]["EnvoirmentKeyValue"]);
                         
                            log = _dbCus.ReturnCustPaymentNodeJS(_objIn.OrderNo, Convert.ToString(Ds.Tables[0].Rows[0]["Total_Payment_Amount"]), _objIn.envoirmentType, Convert.ToString(loginStoreId));

                           
                            // Any response code other than "100" logs the attempt with action 2
                            // and returns Failed. That return still runs the finally block, which
                            // commits because rolledBack is false, so the log row is kept.
                            if (log.response_code != "100")
                            {
                                myCommand = new MySqlCommand("SP_App_SaveTransctionDetails", conn);
                                myCommand.CommandType = CommandType.StoredProcedure;
                                myCommand.Parameters.AddWithValue("_action", 2);
                                myCommand.Parameters.AddWithValue("_OrderNo", _objIn.OrderNo);
                                myCommand.Parameters.AddWithValue("_ResponseID", 0);
                                myCommand.Parameters.AddWithValue("_ResponseText", log.responsetext);
                                myCommand.Parameters.AddWithValue("_AuthCode", 0);
                                myCommand.Parameters.AddWithValue("_TransactonID", log.transactionid);
                                myCommand.Parameters.AddWithValue("_Type", "CARD");
                                myCommand.Parameters.AddWithValue("_ResponseCode", log.response_code);

                                myCommand.Parameters.AddWithValue("_CvvResponse", log.cvvresponse);
                                myCommand.Parameters.AddWithValue("_AvsResponse", log.avsresponse);
                                myCommand.Parameters.AddWithValue("Transaction_type", "REFUND");

                                myCommand.ExecuteNonQuery();

                                objOut.Status = "Failed";
                                objOut.ErrorMsg = "Failed";
                                return objOut;

                            }
                            else
                            {
                                // On a successful refund, action 1 logs it and commits right away,
                                // so the refund record survives even if later steps roll back. A
                                // new transaction then covers the remaining work.
                                myCommand = new MySqlCommand("SP_App_SaveTransctionDetails", conn);
                                myCommand.CommandType = CommandType.StoredProcedure;
                                myCommand.Parameters.AddWithValue("_action", 1);
                                myCommand.Parameters.AddWithValue("_OrderNo", _objIn.OrderNo);
                                myCommand.Parameters.AddWithValue("_ResponseID", 0);
                                myCommand.Parameters.AddWithValue("_ResponseText", log.responsetext);
                                myCommand.Parameters.AddWithValue("_AuthCode", 0);
                                myCommand.Parameters.AddWithValue("_TransactonID", log.transactionid);
                                myCommand.Parameters.AddWithValue("_Type", "CARD");
                                myCommand.Parameters.AddWithValue("_ResponseCode", log.response_code);

                                myCommand.Parameters.AddWithValue("_CvvResponse", log.cvvresponse);
                                myCommand.Parameters.AddWithValue("_AvsResponse", log.avsresponse);
                                myCommand.Parameters.AddWithValue("Transaction_type", "REFUND");

                                myCommand.ExecuteNonQuery();
                                transaction.Commit();
                                transaction = conn.BeginTransaction();

                            }

                        }
                        // For each item row, the cancel procedure receives that row's Qty and
                        // UpcCode, with the order number and delivery id passed as 0.
                        foreach (DataRow dr in Ds.Tables[1].Rows)
                        {
                            myCommand = new MySqlCommand("SP_App_CustomerCancelledOrder", conn);
                            myCommand.CommandType = CommandType.StoredProcedure;
                            myCommand.Parameters.AddWithValue("@_action", 2);
                            myCommand.Parameters.AddWithValue("@processstatus", "Cancelled");
                            myCommand.Parameters.AddWithValue("@orderno", 0);
                            myCommand.Parameters.AddWithValue("@storeid", Convert.ToString(loginStoreId));
                            myCommand.Parameters.AddWithValue("@itemqty", dr["Qty"]);
                            myCommand.Parameters.AddWithValue("@upccode", dr["UpcCode"]);
                            myCommand.Parameters.AddWithValue("@delboyid", 0);
                            myCommand.ExecuteNonQuery();
                        }

                        _objOut.Status = "Success";
                        _objOut.ErrorMessage = "OK";



                        string TOCENID = string.Empty;
                        string deviceType = string.Empty;

                        myCommand = new MySqlCommand("SP_Store_Change_Status", conn);
                        myCommand.CommandType = CommandType.StoredProcedure;
                        // Action 2 sets the order to "Not Accept" for this store.
                        myCommand.Parameters.AddWithValue("@_action", 2);
                        myCommand.Parameters.AddWithValue("@_storeid", loginStoreId);
                        myCommand.Parameters.AddWithValue("@_processstatus", "Not Accept");
                        myCommand.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                        myCommand.Parameters.AddWithValue("@_currentdate", string.Empty);
                        myCommand.ExecuteNonQuery();



                        // Adds the rejection to the order history with no delivery person and an
                        // empty reason.
                        myCommand = new MySqlCommand("SP_App_Add_Order_History_Details", conn);
                        myCommand.CommandType = CommandType.StoredProcedure;
                        myCommand.Parameters.AddWithValue("@_action", 1);
                        myCommand.Parameters.AddWithValue("@_orderNo", _objIn.OrderNo);
                        myCommand.Parameters.AddWithValue("@_dlboyID", 0);
                        myCommand.Parameters.AddWithValue("@_rejectedReason", string.Empty);
                        myCommand.Parameters.AddWithValue("@_processStatus", "Not Accept");
                        myCommand.Parameters.AddWithValue("@_storeID", loginStoreId);
                        myCommand.Parameters.AddWithValue("@_Descripation", "Order Has Been Rejected By Store");
                        myCommand.ExecuteNonQuery();
                        myCommand = new MySqlCommand("SP_Store_Change_Status", conn);
                        myCommand.CommandType = CommandType.StoredProcedure;
                        // Action 3 returns the customer's Device_Token and DeviceType for the
                        // notification.
                        myCommand.Parameters.AddWithValue("@_action", 3);
                        myCommand.Parameters.AddWithValue("@_storeid", 0);
                        myCommand.Parameters.AddWithValue("@_processstatus", string.Empty);
                        myCommand.Parameters.AddWithValue("@_orderno", _objIn.OrderNo);
                        myCommand.Parameters.AddWithValue("@_currentdate", string.Empty);

                        myDa = new MySqlDataAdapter(myCommand);
                        Ds = new DataSet();
                        myDa.Fill(Ds);
                        if (Ds.Tables[0].Rows.Count > 0)
                        {


                            // Only the first row is read.
                            TOCENID = Convert.ToString(Ds.Tables[0].Rows[0]["Device_Token"]);
                            deviceType = Convert.ToString(Ds.Tables[0].Rows[0]["DeviceType"]);

                        }
                        else
                            {
                            objOut.Status = "Failed";
                            objOut.ErrorMsg = "There Is No Order..";
                        }

                        // An empty or non-Android device type goes to the iOS branch.
                        if (deviceType == "ANDROID")
                        {
                            MsgDetail.OrderNo = _objIn.OrderNo.ToString();
                            //send Notification
                            MsgDetail.Message = "Your Order #" + _objIn.OrderNo + " Of Amount $"+ strTotalAmount + " Has Been Rejected By Store.Click Here To Know More.";
                            MsgDetail.Title = "Order Rejection.";
                            MsgDetail.ReasonForReject = _objIn.ReasonForReject;
                            MsgDetail.TokenID = Convert.ToString(TOCENID);
                            //Call Notification Method
                            string status = CommonMethods.SendNotification(MsgDetail);
                        }
                        else
                            {
                            MsgDetail.OrderNo = _objIn.OrderNo.ToString();
                            //send Notification
                           MsgDetail.Message = "Your Order #" + _objIn.OrderNo + " Of Amount $"+ strTotalAmount + " Has Been Rejected By Store.Click Here To Know More.";
                            // The iOS title repeats the full message text, and Type is set only in
                            // this branch.
                            MsgDetail.Title = "Your Order #" + _objIn.OrderNo + " Of Amount $" + strTotalAmount + " Has Been Rejected By Store.Click Here To Know More.";
                            MsgDetail.ReasonForReject = _objIn.ReasonForReject;
                            MsgDetail.TokenID = Convert.ToString(TOCENID);
                            MsgDetail.Type = "ORDER DETAILS";
                            //Call Notification Method
                            CommonMethods.IosSendNotification(MsgDetail);
                        }
                    }

                   
                    // Reached both for newly rejected orders and for orders that were already
                    // cancelled.
                    objOut.Status = "Success";
                    objOut.ErrorMsg = "Order Rejected Successfully !!";
                }
                else
                {

                    objOut.Status = "Failed";
                    objOut.ErrorMsg = "Record not found";

                }
            }
            catch (Exception ex)
            {
                // Undoes everything since the last commit; a refund log committed earlier in the
                // success branch remains.
                transaction.Rollback();
                rolledBack = true;

                objOut.Status = "Failed";
                objOut.ErrorMsg = "Something went wrong !!";
                // The finally block still runs after this return; it skips the commit and closes
                // the connection.
                return objOut;
            }
            finally
            {
                // Commits on the normal path and on the early return after a declined refund.
                if (!rolledBack)
                {
                    transaction.Commit();
                }
                // Runs for every path that entered the try, after the commit or rollback.
                conn.Close();
            }

            return objOut;



        }


    }
}
