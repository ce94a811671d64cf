/*
 * Builds and sends messages about a store's orders: an HTML cancellation email to the customer, a
 * push notification to the store's device, a support request email, and a gift card delivery email
 * to the sender. The email methods fetch rows through the class's MySQL helper, concatenate
 * inline-styled HTML by hand, and pass the finished string with a subject and recipient to
 * CommonMethods.SendMailTo. The cancellation and gift card methods overwrite the shared
 * _objListParam and _ds fields, so after a call those fields hold that call's parameters and
 * results. The notification method instead creates its own MySqlHelper and keeps its dataset
 * local.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Configuration;
using Allarel.Models.Common;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public partial class DbCustomerCard
    {
       /// <summary>
       /// Builds the cancellation email in one pass over the SP_GetStoreOrderdetail result set,
       /// choosing between a gift card layout and a regular order layout by the Order_Detail_Type
       /// of the first row in table 4. The layout is address block, logo, customer heading, order
       /// meta table, item and totals table, then footer. The source argument is passed unchanged
       /// to SendMailTo.
       /// </summary>
       public void SendMail_CancelledOrderToCustomer(string OrderNo, string StoreId,string source="")
        {
            string strBodyMsg = "";
            string strEmail = "";

            // StoreId is converted with Convert.ToInt32, so a non-numeric string throws
            // FormatException before any query runs, and a null string becomes 0.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_orderno", OrderNo));
            _objListParam.Add(new MySqlParameter("_storeID", Convert.ToInt32(StoreId)));
            // This parameter is built from a name and a type only, so no value is set on it.
            _objListParam.Add(new MySqlParameter("_CustID", MySqlDbType.Decimal));

            _ds = new DataSet();
            // The sections below read these tables from the result: 0 for the recipient address, 1
            // for customer name, phone and email, 3 for item lines, and 4 for the order summary
            // (type, delivery, payment and totals).
            _ds = _objMysqlhelper.SP_DataSet_return("SP_GetStoreOrderdetail", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Each row overwrites strEmail, so the last row's EmailID becomes the recipient.
                // With no rows it stays empty and is passed to SendMailTo as it is.
                foreach (DataRow getemail in _ds.Tables[0].Rows)
                {
                    strEmail = Convert.ToString(getemail["EmailID"]);
                }
            }
            strBodyMsg = "<!DOCTYPE html><html><head><title></title></head><body>";
            strBodyMsg += "<div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #990934;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #990934;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>Order Cancellation</div>";

            strBodyMsg += "<div id='address' style='height: 150px;float: left;'>";
            strBodyMsg += "Hello,<br/>Your order has been Cancelled with below details : <br> ";
            // The address block is written once for every summary row. The gift card test reads
            // row 0 each time, while the shipping fields come from the current row.
            if (_ds.Tables[4].Rows.Count > 0)
            {
                foreach (DataRow customerdetail in _ds.Tables[4].Rows)
                {
                    if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                    {
                        // For gift cards, the sender is taken from the first customer row in table
                        // 1, and a blank line separates it from the receiver block.
                        if (_ds.Tables[1].Rows.Count > 0)
                        {
                            strBodyMsg += "<h3>Sender Details:</h3>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Name</b>: " + Convert.ToString(_ds.Tables[1].Rows[0]["First_Name"]).ToUpper() + " " + Convert.ToString(_ds.Tables[1].Rows[0]["Last_Name"]).ToUpper() + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Mobile</b>: " + Convert.ToString(_ds.Tables[1].Rows[0]["Phone"]) + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Email</b>: " + Convert.ToString(_ds.Tables[1].Rows[0]["Email"]) + "</p>";
                            strBodyMsg +="<br/>";
                        }
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        _objListParam.Add(new MySqlParameter("_OrderNo", OrderNo));
                        // A local DataSet holds the gift card query so that _ds still holds the
                        // order detail tables that the rest of the method reads.
                        System.Data.DataSet _dt = new DataSet();
                        _dt = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
                        // The receiver block is written only when the gift card procedure returns
                        // at least one table with a row. Otherwise the sender details stand alone.
                        if (_dt.Tables.Count > 0 && _dt.Tables[0].Rows.Count > 0)
                        {
                            strBodyMsg += "<h3>Receiver Details:</h3>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Name</b>: " + Convert.ToString(_dt.Tables[0].Rows[0]["receiverfirstname"]).ToUpper() + " " + Convert.ToString(_dt.Tables[0].Rows[0]["receiverlastname"]).ToUpper() + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Mobile</b>: " + Convert.ToString(_dt.Tables[0].Rows[0]["receiverphone"]) + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Email</b>: " + Convert.ToString(_dt.Tables[0].Rows[0]["receiveremail"]) + "</p>";

                        }
                    }
                    else
                    {
                        // The comparison is exact and case-sensitive. Only the literal "SELF
                        // PICKUP" suppresses the shipping block, and any other delivery type,
                        // including an empty one, shows it.
                        if (Convert.ToString(_ds.Tables[4].Rows[0]["order_delivary_type"]) != "SELF PICKUP")
                        {
                            strBodyMsg += "<h3>Shipping Details:</h3>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Name</b>: ";
                            strBodyMsg += Convert.ToString(customerdetail["Shipping_First_name"]).ToUpper() + " " + Convert.ToString(customerdetail["Shipping_Last_name"]).ToUpper() + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'><b>Address</b>: " + Convert.ToString(customerdetail["Shipping_Address1"]).ToUpper() + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'>" + Convert.ToString(customerdetail["Shipping_Address2"]).ToUpper() + "</p>";
                            strBodyMsg += "<p style='padding: 0;margin: 0;'>" + Convert.ToString(customerdetail["Shipping_City"]).ToUpper() + "</p>";
                        }
                    }
                }
            }
            strBodyMsg += "</div>";
            // The image URLs are built from the ServerUrl app setting. If the key is missing,
            // concatenating null gives relative paths such as "/Images/login_logo.png".
            strBodyMsg += "<div id='logo' style='text-align: right; padding: 10px; float: right; position: relative; margin-right: 40px; border: 1px solid #fff; background-image: url(" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/splash_bg.jpg); background-repeat: no-repeat; background-position: center; border-radius: 25px; max-height: 100px; overflow: hidden;'>";
            strBodyMsg += "    <img id='image' src='" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
            strBodyMsg += " <div style='clear:both'></div>";

            // Only regular orders get the bold customer heading, one for each row in table 1. Gift
            // card mails already named the sender in the address block.
            if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) != "GIFTCARD")
            {
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow customer in _ds.Tables[1].Rows)
                    {
                        strBodyMsg += "<div id='customer' style='margin-top: 10px;overflow:hidden;'><div id='customer-title' style='font-size: 20px;font-weight: bold;float: left;'>" + Convert.ToString(customer["First_Name"]).ToUpper() + " " + Convert.ToString(customer["Last_Name"]).ToUpper() + "<br/> (" + Convert.ToString(customer["Email"]) + ")</div>";
                    }
                }
            }
            if (_ds.Tables[4].Rows.Count > 0)
            {
                // The meta table always shows the order number and date from the first summary
                // row. Gift card orders add an Order Type row below them.
                strBodyMsg += "<table id='meta' style='margin-top: 1px;width: 300px;float: right;display: table;border-collapse: separate;border-spacing: 2px;border-color: grey;border-collapse: collapse;'><tbody style='border: 1px solid #990934;'><tr><td class='meta-head' style='color: white;text-align: left;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>Order No</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label>" + Convert.ToString(_ds.Tables[4].Rows[0]["OrderNo"]) + "</label></td></tr>";
                strBodyMsg += "<tr><td class='meta-head' style='text-align: left;color: white;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>";
                strBodyMsg += "Order Date</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label id='date'>";

                // The date is shown as a zero-padded month, day and four-digit year joined by
                // hyphens.
                strBodyMsg += String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_ds.Tables[4].Rows[0]["Order_Date"])) + "</label></td></tr>";
                if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                {
                    strBodyMsg += "<tr><td class='meta-head' style='text-align: left;color: white;background: #990934;border-bottom: 1px solid #fff;padding: 5px;'>";
                    strBodyMsg += "Order Type</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><label id='ordertype'>";

                    strBodyMsg += Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) + "</label></td></tr>";    
                }


                strBodyMsg += "<tr><td class='meta-head' style='text-align: left;background: #990934;color: white;border-bottom: 1px solid #fff;padding: 5px;'>";
                strBodyMsg += "Delivery Method</td><td style='text-align: right;border-bottom: 1px solid #990934;padding: 5px;'><div class='due'>";

                strBodyMsg += Convert.ToString(_ds.Tables[4].Rows[0]["Order_Delivary_Type"]) + "</div></td></tr>";
                // Gift card orders show the payment in one cell. Other orders show a header
                // spanning two columns above two cells: the payment type with the paid amount, and
                // the gift card amount redeemed.
                if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) == "GIFTCARD")
                {
                    strBodyMsg += "<tr><td class='meta-head' style='-align: left;color: white;background: #990934;padding: 5px;'>";
                    strBodyMsg += "Payment Type</td><td style='text-align: right;padding: 5px;'><div class='due'>";
                    strBodyMsg += Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"]) + " (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_Payment_Amount"]) + ") </div></td></tr>";
                }
                else
                {
                    strBodyMsg += " <tr><td class='meta-head' style='-align: left; color: white; background: #990934; padding: 5px;text-align:center' colspan='2'  >Payment Type</td></tr>";
                    // An empty Payment_Type is shown as "CARD". For example, "" with
                    // Total_Payment_Amount 25 renders as "CARD  ($25.00)" under an en-US culture,
                    // because {0:C} follows the current culture.
                    strBodyMsg += "<tr><td style='text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934; '> <div class='due'>" + (Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"]) == "" ? "CARD" : Convert.ToString(_ds.Tables[4].Rows[0]["Payment_Type"])) + "  (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_Payment_Amount"]) + ") </div></td>";
                    strBodyMsg += "<td style='text-align: center; padding: 5px;border-right: 0;  border: 1px solid #990934; '> <div class='due'>GIFTCARD  (" + String.Format("{0:C}", _ds.Tables[4].Rows[0]["Total_GiftCard_Reddem_value"]) + ") </div></td></tr>";
                }
                strBodyMsg += "</tbody></table>";
            }
            // Only regular orders get the item and totals table. Gift card mails go straight to
            // the footer.
            if (Convert.ToString(_ds.Tables[4].Rows[0]["Order_Detail_Type"]) != "GIFTCARD")
            {
                strBodyMsg += "<table id='items' style='clear: both;width: 100%;margin: 30px 0 0 0;border: 1px solid #990934;border-collapse: collapse;'><tbody style='border: 1px solid #990934;'><tr style='color: white;'><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Item Name</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Item Quantity</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Unit Price</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Tax Amount</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Deposit Amount</th><th style='background: #990934;border-right: 1px solid white;padding: 5px;'>Discount</th><th style='background: #990934;padding: 5px;'>Total Amount</th></tr>";
                if (_ds.Tables[3].Rows.Count > 0)
                {
                    foreach (DataRow orderdetail in _ds.Tables[3].Rows)
                    {
                        // The row total is UnitPrice + Tax_Amount + Deposit_Amount − Discount,
                        // with Qty displayed but not part of the sum. For example, 10 + 1 + 0.5 −
                        // 2 shows as $9.50.
                        strBodyMsg += "<tr class='item-row' style='border-bottom: 1px solid #990934;'><td class='item-name' style='width: 175px;border: 0;vertical-align: top;padding: 5px;'><div class='delete-wpr'><span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + Convert.ToString(orderdetail["Product_Name"]) + "</span></div></td><td class='description' style='text-align: right;'><span style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + Convert.ToString(orderdetail["Qty"]) + "</span></td><td style='text-align: right;'><span class='cost' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + String.Format("{0:C}", orderdetail["UnitPrice"]) + "</span></td><td style='text-align: right;'><span class='qty' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + String.Format("{0:C}", orderdetail["Tax_Amount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + String.Format("{0:C}", orderdetail["Deposit_Amount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + String.Format("{0:C}", orderdetail["Discount"]) + "</span></td><td style='text-align: right;'><span class='price' style='width: 100%;height: 50px;border: 0;overflow: hidden;resize: none;'>" + String.Format("{0:C}", Convert.ToDouble(orderdetail["UnitPrice"]) + Convert.ToDouble(orderdetail["Tax_Amount"]) + Convert.ToDouble(orderdetail["Deposit_Amount"]) - Convert.ToDouble(orderdetail["Discount"])) + "</span></td></tr>";
                    }
                }

                if (_ds.Tables[4].Rows.Count > 0)
                {
                    // The running total is built from the summary columns rather than read from a
                    // stored grand total. It starts at 0 and is not reset, so with several summary
                    // rows each later Total Amount row includes the amounts of the earlier rows.
                    double? subtotal = 0;
                    foreach (DataRow totalamount in _ds.Tables[4].Rows)
                    {
                        // The unit price subtotal row is always written and always added. Every
                        // other charge row appears only when its value is present and non-zero.
                        strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Unit Price</td>";
                        strBodyMsg += "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'><div id='subtotal'>" + String.Format("{0:C}", totalamount["Total_Unit_Price"]) + "</div></td></tr>";
                        subtotal = subtotal + Convert.ToDouble(totalamount["Total_Unit_Price"]);

                        // Going through Convert.ToString first turns DBNull into an empty string,
                        // which IsNullOrEmpty catches before the decimal conversion. A value of 0
                        // fails the second test, so zero charges produce neither a row nor a
                        // change to the running total.
                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Total_Tax_Amount"])) && Convert.ToDecimal(Convert.ToString(totalamount["Total_Tax_Amount"])) != Decimal.Zero)
                        {
                            subtotal = subtotal + Convert.ToDouble(totalamount["Total_Tax_Amount"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Tax Amount</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + String.Format("{0:C}", totalamount["Total_Tax_Amount"]) + "</div></td></tr>";
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Total_Delivery_Charge"])) && Convert.ToDecimal(Convert.ToString(totalamount["Total_Delivery_Charge"])) != Decimal.Zero)
                        {
                            subtotal = subtotal + Convert.ToDouble(totalamount["Total_Delivery_Charge"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Delivery Charge</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + String.Format("{0:C}", totalamount["Total_Delivery_Charge"]) + "</div></td></tr>";
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Self_Pickup_Charge"])) && Convert.ToDecimal(Convert.ToString(totalamount["Self_Pickup_Charge"])) != Decimal.Zero)
                        {
                            // Self_Pickup_Charge is shown under the label "Extra Charge" and added
                            // to the running total like the other charges.
                            subtotal = subtotal + Convert.ToDouble(totalamount["Self_Pickup_Charge"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Extra Charge</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + String.Format("{0:C}", Convert.ToDecimal(totalamount["Self_Pickup_Charge"])) + "</div></td></tr>";
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Total_Discount"])) && Convert.ToDecimal(Convert.ToString(totalamount["Total_Discount"])) != Decimal.Zero)
                        {
                            // Discount is the only summary amount that is subtracted. For example,
                            // unit price 20, tax 2, delivery 5 and discount 3 give a Total Amount
                            // of 24.
                            subtotal = subtotal - Convert.ToDouble(totalamount["Total_Discount"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Discount</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + String.Format("{0:C}", totalamount["Total_Discount"]) + "</div></td></tr>";
                        }

                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Order_Tip_Amount"])) && Convert.ToDecimal(Convert.ToString(totalamount["Order_Tip_Amount"])) != Decimal.Zero)
                        {
                            subtotal = subtotal + Convert.ToDouble(totalamount["Order_Tip_Amount"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Tip Amount</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;border: 1px solid #990934;text-align: right;'><div id='total'>" + String.Format("{0:C}", Convert.ToDecimal(totalamount["Order_Tip_Amount"])) + "</div></td></tr>";
                        }

                        if (!string.IsNullOrEmpty(Convert.ToString(totalamount["Total_Deposit_Amount"])) && Convert.ToDecimal(Convert.ToString(totalamount["Total_Deposit_Amount"])) != Decimal.Zero)
                        {
                            subtotal = subtotal + Convert.ToDouble(totalamount["Total_Deposit_Amount"]);
                            strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line' style='border-right: 0;text-align: right;border: 1px solid #990934;padding: 5px;'>Total Deposit Amount</td>";
                            strBodyMsg += "<td class='total-value' style='border-left: 0;text-align: right;border: 1px solid #990934;'>" + string.Format("{0:C}", totalamount["Total_Deposit_Amount"]) + "</td></tr>";
                        }

                        // The highlighted Total Amount row shows the accumulated subtotal for this
                        // summary row, formatted with the current culture's currency format.
                        strBodyMsg += "<tr><td colspan='4' class='blank'> </td><td colspan='2' class='total-line balance' style='text-align: right;color: white;border-right: 1px solid white;padding: 5px;background: #990934;text-align: right;padding: 5px;'>Total Amount</td>";
                        strBodyMsg += "<td class='total-value balance' style='background: #990934;color: white;text-align: right;'><div class='due'>" + string.Format("{0:C}", subtotal) + "</div></td></tr>";
                    }
                }
                strBodyMsg += "</tbody></table>";
                // The footer's top margin depends on the layout: 20px after the items table, and
                // 170px in the gift card layout, which has no items table.
                strBodyMsg += "<div id='terms' style='text-align: center;margin: 20px 0 0 0;'>";
            }
            else
            {
                strBodyMsg += "<div id='terms' style='text-align: center;margin: 170px 0 0 0;'>";
            }

            strBodyMsg += "<h5 style='text-transform: uppercase;font: 13px Helvetica, Sans-Serif;letter-spacing: 10px;border-bottom: 1px solid #990934;padding: 0 0 8px 0;margin: 0 0 8px 0;'>";
            strBodyMsg += "</h5><span style='width: 100%;text-align: center;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>";
            strBodyMsg += "SPIRITLANE - NEVER ENDING CHEER</span></div></div>";
            strBodyMsg += "</body></html>";

            string strsubject = " Spirit Lane - Order Cancellation Details.";
            // The send result is stored locally, and the method itself returns nothing to its
            // caller.
            int Result = CommonMethods.SendMailTo(strBodyMsg, strsubject, strEmail, source, "");
        }

        /// <summary>
        /// Sends a cancellation push notification to the device registered for the store, provided
        /// the store has notifications enabled. Android devices go through SendNotification, and
        /// every other device type goes through IosSendNotificationMerchantApp.
        /// </summary>
        public void SendNotification_CancelledOrderToStore(string orderno, string storeid)
        {
            System.Data.DataSet _tempds;
            MySqlHelper Objmysqlhelper = new MySqlHelper();
            string DeviceToken = "";
            string DeviceType = "";
            string IsNotificationAllowed = "";

            _tempds = new DataSet();
            // Only the first returned row is used. With no rows, all three values stay empty and
            // no notification is sent.
            _tempds = Objmysqlhelper.DataSet_return(StrQuery._query13(storeid));
            if (_tempds.Tables[0].Rows.Count > 0)
            {
                DeviceToken = Convert.ToString(_tempds.Tables[0].Rows[0]["DeivceTokenID"]);
                DeviceType = Convert.ToString(_tempds.Tables[0].Rows[0]["DeviceType"]);
                IsNotificationAllowed = Convert.ToString(_tempds.Tables[0].Rows[0]["IsNotificationAllowed"]);
            }

            // Notifications are sent only when the flag reads exactly "1". Any other value, or a
            // missing row, skips both branches.
            if (IsNotificationAllowed == "1")
            {
                MsgDetail objmsgdtl = new MsgDetail();
                // Only the exact string "ANDROID" takes this branch. Any other DeviceType,
                // including an empty one, falls through to the other sender.
                if (DeviceType == "ANDROID")
                {
                    objmsgdtl.Title = "Order Cancelled !!";
                    objmsgdtl.TokenID = DeviceToken;
                    objmsgdtl.OrderNo = orderno;
                    objmsgdtl.Message = "Your Order Has Been Cancelled.";
                    objmsgdtl.AcceptOrderMessage = "Your Order Has Been Cancelled.";
                    // The Android payload marks itself with IsNewOrder = "1", while the other
                    // branch sets Type = "NEWORDER" instead. Each sender receives only the fields
                    // set in its own branch.
                    objmsgdtl.IsNewOrder = "1";
                    string status = CommonMethods.SendNotification(objmsgdtl);
                }
                else
                {
                    objmsgdtl.Title = "Order Cancelled.";
                    objmsgdtl.TokenID = DeviceToken;
                    objmsgdtl.OrderNo = orderno;
                    objmsgdtl.Message = "Your Order Has Been Cancelled.";
                    objmsgdtl.AcceptOrderMessage = "Your Order Has Been Cancelled.";
                    objmsgdtl.Type = "NEWORDER";
                    CommonMethods.IosSendNotificationMerchantApp(objmsgdtl);
                }
            }
        
        }

     
        /// <summary>
        /// Emails a support request built from the caller's form fields. It always goes to the
        /// fixed address in toemail, not to the person asking for help.
        /// </summary>
        public void SendSupportMail(string name, string email, string address, string phoneno, string problem)
        {
            string strBodyMsg = string.Empty;
            string toemail=string.Empty;
            toemail = "spiritlanenoreply@mail.example";
            strBodyMsg = " <!DOCTYPE html><body><div id='page-wrap' style='width: 800px;padding: 5px 20px;border: 1px solid #F9A61A;margin: 0 auto;'><div id='header' style='height: 15px;width: 100%;margin: 20px 0;background: #F9A61A;text-align: center;color: white;font: bold 15px Helvetica, Sans-Serif;text-decoration: uppercase;letter-spacing: 20px;padding: 8px 0px;border: 0;font: 14px Georgia, Serif;overflow: hidden;resize: none;'>";
            strBodyMsg += "Support</div>";
            // Each user-supplied field goes through HtmlEncode, so characters such as < or & in a
            // name or problem text appear as literal text instead of becoming part of the email
            // markup.
            strBodyMsg += "Hello,<br/> " + HttpUtility.HtmlEncode(name) + " has contacted you for support.<br/>";
            strBodyMsg += "Name : " + HttpUtility.HtmlEncode(name) + " <br/>";
            strBodyMsg += "Email : " + HttpUtility.HtmlEncode(email) + " <br/>";
            strBodyMsg += "Address : " + HttpUtility.HtmlEncode(address) + " <br/>";
            strBodyMsg += "Phone Number : " + HttpUtility.HtmlEncode(phoneno) + " <br/>";
            strBodyMsg += "Problem : " + HttpUtility.HtmlEncode(problem) + " <br/>";
            strBodyMsg += "</body></html>";
            string strsubject = "Support";
            // "Support" is passed as the source argument, which the cancellation mail otherwise
            // takes from its caller.
            int Result = CommonMethods.SendMailTo(strBodyMsg, strsubject, toemail, "Support", "");
        }

        /// <summary>
        /// Tells the buyer of a gift card that it was delivered. The mail names the receiver and
        /// shows the order number, date and payment. It goes to the sender email stored with the
        /// gift card order.
        /// </summary>
        public void GiftCardEmailConfirmationToSender(string orderno)
        {
            string strBodyMsg = "";
            string SenderEmail = "";
            string receiverEmail="";
            string ReceiverName="";
            string ReceiverPhone="";
            string GiftOrderdate="";
            string PaymentType = "";

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_orderno", orderno));

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
            // Everything, including sending, happens inside this check, so an order with no gift
            // card row produces no email and no error.
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                SenderEmail = Convert.ToString(_ds.Tables[0].Rows[0]["senderemail"]);
                ReceiverName = Convert.ToString(_ds.Tables[0].Rows[0]["receiverfirstname"]) + " " + Convert.ToString(_ds.Tables[0].Rows[0]["receiverlastname"]);
                receiverEmail = Convert.ToString(_ds.Tables[0].Rows[0]["receiveremail"]);
                ReceiverPhone = Convert.ToString(_ds.Tables[0].Rows[0]["receiverphone"]);
                GiftOrderdate = String.Format("{0:MM-dd-yyyy}", Convert.ToDateTime(_ds.Tables[0].Rows[0]["Gift_Order_Date"]));
                // The payment text combines the type and the card amount, for example "CARD
                // ($50.00)" for type CARD and amount 50 under an en-US culture. A null amount
                // would make Convert.ToDecimal throw here before any mail is built.
                PaymentType = Convert.ToString(_ds.Tables[0].Rows[0]["Payment_Type"]) + " (" + String.Format("{0:C}", Convert.ToDecimal(_ds.Tables[0].Rows[0]["GiftCard_Amout"])) + ")";
                strBodyMsg = "<!DOCTYPE html><html><body>";
                strBodyMsg += "<div id='page-wrap' style='width: 800px; padding: 5px 20px; border: 1px solid #990934; margin: 0 auto;'>";
                strBodyMsg += "<div id='header' style='height: 15px; width: 100%; margin: 20px 0; background: #990934; text-align: center; color: white; font: bold 15px Helvetica, Sans-Serif; text-decoration: uppercase; letter-spacing: 20px; padding: 8px 0px; border: 0; font: 14px Georgia, Serif; overflow: hidden; resize: none;'>Order Detail</div>";
                strBodyMsg += "<div id='address' style='float: left;'>";
                strBodyMsg += "<p>Hello,<br />Your Gift Card Order is delivered to";
                strBodyMsg += " " + ReceiverName;
                strBodyMsg += " (Mobile : " + ReceiverPhone + ")";
                // The receiver's email is appended only when it is present. The phone is always
                // printed, even when empty.
                if (!string.IsNullOrEmpty(receiverEmail))
                {
                    strBodyMsg += " (Email : " + receiverEmail + ") ";
                }
                strBodyMsg += "</p></div>";
                strBodyMsg += "<div id='logo' style='text-align: right; padding: 10px; float: right; position: relative; margin-right: 40px; border: 1px solid #fff; background-image: url(" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/splash_bg.jpg); background-repeat: no-repeat; background-position: center; border-radius: 25px; max-height: 100px; overflow: hidden;'>";
                strBodyMsg += "    <img id='image' src='" + ConfigurationManager.AppSettings["ServerUrl"] + "/Images/login_logo.png' alt='logo' style='height: 100px;'></div>";
                strBodyMsg += "<div style='clear: both'></div>";
                strBodyMsg += "<div id='customer' style='margin-top: 10px; overflow: hidden;'>";
                strBodyMsg += "<table id='meta' style='margin-top: 1px; width: 300px; float: right; display: table; border-collapse: separate; border-spacing: 2px; border-color: grey; border-collapse: collapse;'>";
                strBodyMsg += "<tbody style='border: 1px solid #990934;'>";
                strBodyMsg += "<tr>";
                strBodyMsg += "<td class='meta-head' style='color: white; text-align: left; background: #990934; border-bottom: 1px solid #fff; padding: 5px;'>Order no</td>";
                strBodyMsg += "<td style='text-align: right; border-bottom: 1px solid #990934; padding: 5px;'>";
                // The order number shown is the argument passed in, not a value read from the
                // query result.
                strBodyMsg += "<label>" + orderno + "</label></td>";
                strBodyMsg += "</tr>";
                strBodyMsg += "<tr>";
                strBodyMsg += "<td class='meta-head' style='text-align: left; color: white; background: #990934; border-bottom: 1px solid #fff; padding: 5px;'>Order Date</td>";
                strBodyMsg += "<td style='text-align: right; border-bottom: 1px solid #990934; padding: 5px;'>";
                strBodyMsg += "<label id='date'>" + GiftOrderdate + "</label></td>";
                strBodyMsg += "</tr>";
                strBodyMsg += "<tr>";
                strBodyMsg += "<td class='meta-head' style='-align: left; color: white; background: #990934; padding: 5px;'>Payment Type</td>";
                strBodyMsg += "<td style='text-align: right; padding: 5px;'>";
                strBodyMsg += "<div class='due'>" + PaymentType + " </div>";
                strBodyMsg += "</td>";
                strBodyMsg += "</tr>";
                strBodyMsg += "</tbody>";
                strBodyMsg += "</table>";
                strBodyMsg += "</div>";
                strBodyMsg += "<div id='terms' style='text-align: center; margin: 20px 0 0 0;'>";
                strBodyMsg += "<h5 style='text-transform: uppercase; font: 13px Helvetica, Sans-Serif; letter-spacing: 10px; border-bottom: 1px solid #990934; padding: 0 0 8px 0; margin: 0 0 8px 0;'></h5>";
                strBodyMsg += "<span style='width: 100%; text-align: center; border: 0; font: 14px Georgia, Serif; overflow: hidden; resize: none;'>SPIRITLANE - NEVER ENDING CHEER</span>";
                strBodyMsg += "</div>";
                strBodyMsg += "</div>";
                strBodyMsg += "</body>";
                strBodyMsg += "</html>";
                // The method name is passed as the source argument, so whatever SendMailTo does
                // with that argument identifies this method.
                int Result = CommonMethods.SendMailTo(strBodyMsg, "Gift Card Order Delivered",SenderEmail , "GiftCardEmailConfirmationToSender()", "");
            }
        }
    }
}
