using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using Allarel.Models;
using Allarel.Models.ECommerceAPIs;

namespace Allarel.Services
{
    public class AskToSellerService
    {
        /// <summary>
        /// Escapes a value for use inside a single-quoted MySQL literal. A null becomes an empty
        /// string through Convert.ToString. Every value spliced into a query in this class goes
        /// through here.
        /// </summary>
        private static string SqlValue(object value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(Convert.ToString(value));
        }

        /// <summary>
        /// Records at most one inquiry per email and product-store pair. A repeat pair returns
        /// Failed and nothing is inserted.
        /// </summary>
        public ResponseConform AskToSeller(AskToSellerRequestModel _objInput)
        {
            ResponseConform objRes = new ResponseConform();

            MySqlHelper objhelper = new MySqlHelper();
            string Query = "SELECT Email FROM ask_to_seller WHERE Email='" + SqlValue(_objInput.Email) + "' AND  ProductStoreID='" + SqlValue(_objInput.ProductStoreID) + "';";

            DataSet ds = objhelper.DataSet_return(Query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                objRes.status = "Failed";
                objRes.errorMessage = "You have already asked for this product, seller will contact you via email!";
            }
            else
            {
                Query = "INSERT INTO ask_to_seller(ProductStoreID, Email, Message, AskQty, Entrydate, Status) VALUES"
                + string.Format(" ('{0}','{1}', '{2}', '{3}', CURDATE(), 0);", SqlValue(_objInput.ProductStoreID), SqlValue(_objInput.Email), SqlValue(_objInput.Message), SqlValue(_objInput.AskQty));

                int iResult = objhelper.ExecuteNonQuery_IUD(Query);
                // A result of 2 from ExecuteNonQuery_IUD is treated as failure, and any other
                // value counts as success.
                if (iResult == 2)
                {
                    objRes.errorMessage = "Something Went Wrong , Please Try Again.";
                    objRes.status = "Failed";
                }
                else
                {
                    objRes.errorMessage = "Thank you for inquiry, seller will contact you via email!";
                    objRes.status = "Success";
                }
            }
            return objRes;
        }

        /// <summary>
        /// Lists the inquiries for one store's products. Ordering by Status puts unreplied rows (0,
        /// set on insert) before replied ones (1, set by ReplyAskToSeller).
        /// </summary>
        public List<AskToSellerViewModel> GetAskToSellerRequests(string storeId)
        {
            var asTosellerList = new List<AskToSellerViewModel>();

            MySqlHelper objhelper = new MySqlHelper();
            string Query = "SELECT ID, Email, EntryDate, Message, AskQty, StoreReply, Replydate, ATS.Status, PSM.Item_qty, PM.Upc_Code, PM.Product_Name, PM.ImagePath " +
                "FROM ask_to_seller ATS " +
                "INNER JOIN tbl_product_store_master PSM ON PSM.ProductStoreID = ATS.ProductStoreID " +
                "INNER JOIN tbl_product_master PM ON PSM.ProductID = PM.ProductID " +
                "WHERE PSM.StoreId= '" + SqlValue(storeId) + "' ORDER BY ATS.Status";

            DataSet ds = objhelper.DataSet_return(Query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    var ats = new AskToSellerViewModel();
                    ats.Id = Convert.ToString(dr["ID"]);
                    ats.Email = Convert.ToString(dr["Email"]);
                    // A DBNull date formats to an empty string instead of throwing.
                    ats.EntryDate = string.Format("{0:MM/dd/yyyy}", dr["EntryDate"]);
                    ats.Replydate = string.Format("{0:MM/dd/yyyy}", dr["Replydate"]);
                    ats.Message = Convert.ToString(dr["Message"]);
                    ats.AskQty = Convert.ToString(dr["AskQty"]);
                    ats.StoreReply = Convert.ToString(dr["StoreReply"]);
                    ats.Status = Convert.ToString(dr["Status"]);
                    ats.Item_qty = Convert.ToString(dr["Item_qty"]);
                    ats.Upc_Code = Convert.ToString(dr["Upc_Code"]);
                    ats.Product_Name = Convert.ToString(dr["Product_Name"]);
                    ats.ImagePath = Convert.ToString(dr["ImagePath"]);

                    asTosellerList.Add(ats);
                }
            }
            return asTosellerList;
        }

        /// <summary>
        /// Saves a store's reply, then emails the asker. The store comes from Session "StoreID" and
        /// stays 0 when that is absent. The subquery limits the update to rows whose product
        /// belongs to that store.
        /// </summary>
        public ResponseConform ReplyAskToSeller(AskToSellerViewModel _objInput)
        {
            bool isTest = false;
            ResponseConform objRes = new ResponseConform();
            long StoreId = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                StoreId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            MySqlHelper objhelper = new MySqlHelper();
            string Query = "UPDATE ask_to_seller SET Status = 1, Replydate = CurDate(), StoreReply='" + SqlValue(_objInput.StoreReply) + "' WHERE ID='" + SqlValue(_objInput.Id) + "'"
                + " AND ProductStoreID IN (SELECT ProductStoreID FROM tbl_product_store_master WHERE StoreId='" + SqlValue(StoreId) + "')";

            // iResult is not inspected. The email depends only on the SELECT below finding the row
            // for this store, and Success is returned either way.
            int iResult = objhelper.ExecuteNonQuery_IUD(Query);

            Query = "SELECT ID, Email, EntryDate, Message, AskQty, StoreReply, Replydate, ATS.Status " +
                "FROM ask_to_seller ATS " +
                "INNER JOIN tbl_product_store_master PSM ON PSM.ProductStoreID = ATS.ProductStoreID WHERE ID = '" + SqlValue(_objInput.Id) + "' AND PSM.StoreId = '" + SqlValue(StoreId) + "'";

            DataSet ds = objhelper.DataSet_return(Query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // Email, Message and AskQty are taken from the stored row, overwriting whatever
                // the caller passed in.
                _objInput.Email = Convert.ToString(dr["Email"]);
                _objInput.Message = Convert.ToString(dr["Message"]);
                _objInput.AskQty = Convert.ToString(dr["AskQty"]);

                #region EmailSending

                // ServerUrl is joined directly to "/Images/...". A trailing slash in the setting
                // would produce a double slash in the logo URL.
                string SeverPath = ConfigurationManager.AppSettings["ServerUrl"];
                string message = "<!DOCTYPE html><html><body bgcolor=\"#f5f5f5\" leftmargin=\"0\" topmargin=\"0\" marginwidth=\"0\" marginheight=\"0\" offset=\"0\" style=\"padding:70px 0 70px 0;\">"
                    + "<table width=\"800\" height=\"auto\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\" style=\"background-color:#fdfdfd; border:1px solid #dcdcdc; border-radius:3px !important;\">"
                    + "<tr><td width=\"600\" height=\"auto\" bgcolor=\"#990934\" border=\"0\" style=\"padding:36px 48px; margin: 0px auto;\" colspan=\"2\">"
                    + "<h1 style=\"color:#ffffff; font-family:&quot; Helvetica Neue&quot;,Helvetica,Roboto,Arial,sans-serif; font-size:30px; line-height:150%; font-weight:300; margin:0; text-align:left;\">Store Reply</h1>"
                    + "</td></tr><tr><td width=\"80%\" bgcolor=\"#fdfdfd\" border=\"0\" style=\"color:#737373; font-family:&quot;Helvetica Neue&quot;,Helvetica,Roboto,Arial,sans-serif; font-size:14px; line-height:150%; text-align:left; padding:48px;\">"
                    + "<p style=\"margin:0 0 16px;\">Please get reply from store for your ask: <br>" + _objInput.StoreReply
                    + " <br>Asked inquiry: " + _objInput.Message + " <br></p></td>"
                    + "<td width=\"20%\" border=\"0\" style=\"padding:36px 48px; margin: 0px auto;\" colspan=\"2\">"
                    + "<h1><img alt=\"\" src=\"" + SeverPath + "/Images/email_template_logo.png\" /></h1>"
                    + "</td></tr><tr><td width=\"600\" border=\"0\" style=\"padding:0 48px 48px 48px; color:#707070; font-family:Arial; font-size:12px; line-height:125%; text-align:center;\" colspan=\"2\">"
                    + "<p style=\"border-top: 1px solid #000; padding: 10px;\">E-Commerce - NEVER ENDING SHOPING</p>"
                    + "</td></tr></table></body></html>";

                if (isTest) _objInput.Email = "test.inbox@mail.example";
                string sub = "Check out store reply";
                string toEmail = _objInput.Email;
                // The mail result does not affect the returned status.
                int result = CommonMethods.SendMailTo(message, sub, toEmail, "Store Reply", "");

                #endregion
            }

            objRes.status = "Success";
            objRes.errorMessage = "Data Successfully Saved";
            return objRes;
        }
    }
}
