/*
 * Business logic for gift cards backed by MySQL stored procedures. It covers four areas:
 * maintaining the card catalogue, listing cards for a store app, placing a gift card purchase as
 * an order, and reporting what a receiver holds and has redeemed. Catalogue methods all call
 * GiftCard_Operation_Details with the same ten named parameters and choose the operation by an
 * _action number. Receiver methods do the same with the fourteen-parameter
 * GiftCard_Order_Details_Operation. In both cases unused slots are filled with typed parameters
 * that carry no value. The fields _objListParam and _ds are shared scratch state that each method
 * replaces before use, and nested calls replace them again. Most methods catch every exception and
 * turn it into a failed response, usually logged through CommonMethods.ErrorLogEntry, and money is
 * returned as currency text made with "{0:C}".
 */
using Allarel.BL;
using Allarel.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allarel.BL.AppWebApi
{
    public class BL_GiftCard
    {
        /// <summary>
        /// Scratch parameter list shared by all methods. Each query assigns a new list before
        /// adding parameters, so nothing from an earlier call on this instance is sent again.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Stored-procedure runner used by the catalogue and receiver methods. SP_DataSet_return
        /// yields result tables and SP_Responce_return yields an integer outcome that callers
        /// compare with 1.
        /// </summary>
        Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();
        /// <summary>
        /// Holds the most recent result set. Every query replaces it, including queries made inside
        /// nested calls such as GetGiftCardOrderList.
        /// </summary>
        DataSet _ds = new DataSet();
        DataTable dt = new DataTable();

        /// <summary>
        /// Base URL read from the ServerUrl app setting when the instance is created, and prefixed
        /// to image file names in store-app and receiver results. If the setting is absent the
        /// value is null, which string concatenation treats as empty, leaving only the relative
        /// path.
        /// </summary>
        string _serverurl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"];
        /// <summary>
        /// Folder placed between _serverurl and the stored file name. For example, a stored
        /// "card.png" becomes ServerUrl + "/Images/GiftCardImages/card.png".
        /// </summary>
        string ImgPath = "/Images/GiftCardImages/";

        /// <summary>
        /// Admin catalogue list: sends action 3 with every other slot empty and maps each row to a
        /// Model_GiftCard. Image stays as the bare stored file name, unlike the store-app methods.
        /// A query with no rows still returns Status "Success", with "Record Not Found" and an
        /// empty list, so callers must look at the list rather than at Status.
        /// </summary>
        public Response_GiftCardList GetGiftCardList()
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            Model_GiftCard objGiftCard = new Model_GiftCard();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 3));
                // Each unused slot uses the MySqlDbType overload, so it carries a type but no
                // value. The procedure still receives all ten named parameters it expects.
                _objListParam.Add(new MySqlParameter("_giftcardid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_title", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_desc", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_img", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));


                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("GiftCard_Operation_Details", _objListParam.ToArray());

                // Tables[0] is read without checking the table count. A DataSet with no table
                // throws here, and the catch then reports Error.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    Response.objGiftCardList = new List<Model_GiftCard>();
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objGiftCard = new Model_GiftCard();
                        objGiftCard.GiftCardID = Convert.ToString(dr["GiftCardID"]);
                        objGiftCard.Title = Convert.ToString(dr["Title"]);
                        objGiftCard.Description = Convert.ToString(dr["Descriptaion"]);
                        objGiftCard.Image = Convert.ToString(dr["Image"]);
                        // An empty or NULL Amount becomes "$0.00"; NULL reaches that branch
                        // because Convert.ToString turns DBNull into empty text. Other values are
                        // formatted with "{0:C}" in the current culture, so 25 becomes "$25.00"
                        // under en-US.
                        objGiftCard.Amount = string.IsNullOrEmpty(Convert.ToString(dr["Amount"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["Amount"]));
                        objGiftCard.StoreID = Convert.ToString(dr["StoreID"]);
                        objGiftCard.ExpireDay = Convert.ToString(dr["ExpireDay"]);
                        // CreateDate is passed through as raw text here, whereas the store-app
                        // methods reformat it as MM/dd/yyyy.
                        objGiftCard.CreateDate = Convert.ToString(dr["Create_Date"]);
                        objGiftCard.IsActive = Convert.ToString(dr["IsActive"]);
                        objGiftCard.IsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                        objGiftCard.IsExpire = Convert.ToString(dr["IsExpire"]);

                        Response.objGiftCardList.Add(objGiftCard);
                    }
                    Response.Status = "Success";
                    Response.ErrorMessage = "";
                }
                else
                {
                    Response.Status = "Success";
                    Response.ErrorMessage = "Record Not Found";
                    Response.objGiftCardList = new List<Model_GiftCard>();
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                // The log entry uses fixed "0" identifiers and "Admin" as the source, so it does
                // not identify which store hit the error.
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardList", ex.Message, "0", "0", "Admin");

            }
            return Response;
        }
        /// <summary>
        /// Inserts a catalogue card by sending action 1 with the card's title, description, image,
        /// amount and expiry fields. The id and store slots stay empty. Only a helper result of
        /// exactly 1 is reported as "Record Saved Successfully"; any other result, or any
        /// exception, yields Status "Error".
        /// </summary>
        public Response_GiftCardList AddGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_giftcardid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_title", objGiftCard.Title));
                _objListParam.Add(new MySqlParameter("_desc", objGiftCard.Description));
                _objListParam.Add(new MySqlParameter("_img", objGiftCard.Image));
                _objListParam.Add(new MySqlParameter("_amount", Convert.ToDouble(objGiftCard.Amount)));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", objGiftCard.ExpireDay));
                _objListParam.Add(new MySqlParameter("_islifetime", objGiftCard.IsLifeTime));
                _objListParam.Add(new MySqlParameter("_isexpire", objGiftCard.IsExpire));

                // Zero, negative or any other non-1 result from the helper falls into the else
                // branch and is reported as an error.
                int result = _objMysqlhelper.SP_Responce_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (result == 1)
                {
                    Response.ErrorMessage = "Record Saved Successfully";
                    Response.Status = "Success";
                }
                else
                {
                    Response.ErrorMessage = "Something Went Wrong";
                    Response.Status = "Error";
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "AddGiftCard", ex.Message, "0", "0", "Admin");
            }
            return Response;
        }
        /// <summary>
        /// Edits a card by sending action 2 with its id and edited fields. _img is sent as an empty
        /// string; image changes are sent separately by UpdateGiftCardImage with action 7. Amount
        /// follows the same parsing rules as AddGiftCard, and only a result of 1 counts as success.
        /// </summary>
        public Response_GiftCardList UpdateGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("_giftcardid", objGiftCard.GiftCardID));
                _objListParam.Add(new MySqlParameter("_title", objGiftCard.Title));
                _objListParam.Add(new MySqlParameter("_desc", objGiftCard.Description));
                // Same conversion as AddGiftCard: null Amount is sent as 0, and currency-formatted
                // text throws into the catch.
                _objListParam.Add(new MySqlParameter("_amount", Convert.ToDouble(objGiftCard.Amount)));
                _objListParam.Add(new MySqlParameter("_img", ""));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", objGiftCard.ExpireDay));
                _objListParam.Add(new MySqlParameter("_islifetime", objGiftCard.IsLifeTime));
                _objListParam.Add(new MySqlParameter("_isexpire", objGiftCard.IsExpire));

                int result = _objMysqlhelper.SP_Responce_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (result == 1)
                {
                    Response.ErrorMessage = "Record Updated Successfully";
                    Response.Status = "Success";
                }
                else
                {
                    Response.ErrorMessage = "Something Went Wrong";
                    Response.Status = "Error";
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "UpdateGiftCard", ex.Message, "0", "0", "Admin");
            }
            return Response;
        }
        /// <summary>
        /// Changes only a card's image by sending action 7 with the card id and the new file name.
        /// Title and description go as empty strings and the numeric slots as typed empties. "Image
        /// Updated Successfully" is reported only for a helper result of 1.
        /// </summary>
        public Response_GiftCardList UpdateGiftCardImage(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 7));
                _objListParam.Add(new MySqlParameter("_giftcardid", objGiftCard.GiftCardID));
                _objListParam.Add(new MySqlParameter("_title", ""));
                _objListParam.Add(new MySqlParameter("_desc", ""));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                // The file name is sent as given. Read methods later prefix it with _serverurl and
                // ImgPath, so it should hold just the name, not a URL.
                _objListParam.Add(new MySqlParameter("_img", objGiftCard.Image));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));

                int result = _objMysqlhelper.SP_Responce_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (result == 1)
                {
                    Response.ErrorMessage = "Image Updated Successfully";
                    Response.Status = "Success";
                }
                else
                {
                    Response.ErrorMessage = "Something Went Wrong";
                    Response.Status = "Error";
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "UpdateGiftCardImage", ex.Message, "0", "0", "Admin");
            }
            return Response;
        }

        /// <summary>
        /// Sends action 5 with only the card id; every other slot is blank or valueless. On a
        /// helper result of 1 it reports the same "Record Updated Successfully" text that an edit
        /// produces.
        /// </summary>
        public Response_GiftCardList ActiveGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 5));
                _objListParam.Add(new MySqlParameter("_giftcardid", objGiftCard.GiftCardID));
                _objListParam.Add(new MySqlParameter("_title", ""));
                _objListParam.Add(new MySqlParameter("_desc", ""));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_img", ""));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));

                int result = _objMysqlhelper.SP_Responce_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (result == 1)
                {
                    Response.ErrorMessage = "Record Updated Successfully";
                    Response.Status = "Success";
                }
                else
                {
                    Response.ErrorMessage = "Something Went Wrong";
                    Response.Status = "Error";
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "ActiveGiftCard", ex.Message, "0", "0", "Admin");
            }
            return Response;
        }
        /// <summary>
        /// Counterpart of ActiveGiftCard: same parameter shape but action 6, with the same success
        /// rule of a helper result equal to 1.
        /// </summary>
        public Response_GiftCardList InActiveGiftCard(Model_GiftCard objGiftCard)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            int StoreId = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 6));
                _objListParam.Add(new MySqlParameter("_giftcardid", objGiftCard.GiftCardID));
                _objListParam.Add(new MySqlParameter("_title", ""));
                _objListParam.Add(new MySqlParameter("_desc", ""));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_img", ""));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));

                int result = _objMysqlhelper.SP_Responce_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (result == 1)
                {
                    Response.ErrorMessage = "Record Updated Successfully";
                    Response.Status = "Success";
                }
                else
                {
                    Response.ErrorMessage = "Something Went Wrong";
                    Response.Status = "Error";
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "InActiveGiftCard", ex.Message, "0", "0", "Admin");
            }
            return Response;
        }

        /// <summary>
        /// Lists the catalogue of one store for the store app by sending action 8 with that store
        /// id. Each row is shaped for the app: full image URL, currency amount, MM/dd/yyyy creation
        /// date and a computed ExpireDate. No rows yields Status "Failed", unlike the admin list
        /// which reports Success.
        /// </summary>
        public Response_GiftCardList GetGiftCardList_StoreApp(Model_GiftCard objInput)
        {
            Response_GiftCardList Response = new Response_GiftCardList();
            Model_GiftCard objGiftCard = new Model_GiftCard();
            // Converted before the try block. A null StoreID gives store 0, but non-numeric text
            // throws straight to the caller instead of becoming an error response.
            int StoreId = Convert.ToInt32(objInput.StoreID);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 8));
                _objListParam.Add(new MySqlParameter("_giftcardid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_title", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_desc", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_img", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                // The only slot carrying a value besides the action, so the store filter depends
                // entirely on objInput.StoreID.
                _objListParam.Add(new MySqlParameter("_storeid", StoreId));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));


                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    Response.objGiftCardList = new List<Model_GiftCard>();
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objGiftCard = new Model_GiftCard();
                        objGiftCard.GiftCardID = Convert.ToString(dr["GiftCardID"]);
                        objGiftCard.Title = Convert.ToString(dr["Title"]);
                        objGiftCard.Description = Convert.ToString(dr["Descriptaion"]);
                        // Builds an absolute image address from the configured server URL, the
                        // fixed folder and the stored file name.
                        objGiftCard.Image = _serverurl + ImgPath + Convert.ToString(dr["Image"]);
                        objGiftCard.Amount = string.IsNullOrEmpty(Convert.ToString(dr["Amount"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["Amount"]));
                        objGiftCard.StoreID = Convert.ToString(dr["StoreID"]);
                        objGiftCard.ExpireDay = Convert.ToString(dr["ExpireDay"]);
                        // Create_Date is turned into text, parsed back with Convert.ToDateTime in
                        // the current culture, and reformatted as MM/dd/yyyy. A value that cannot
                        // be parsed throws, and the whole list call reports Error.
                        objGiftCard.CreateDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(Convert.ToString(dr["Create_Date"])));
                        objGiftCard.IsActive = Convert.ToString(dr["IsActive"]);
                        objGiftCard.IsExpire = Convert.ToString(dr["IsExpire"]);
                        objGiftCard.IsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                        // A card with IsLifeTime "0" expires ExpireDay days after CreateDate; for
                        // example, ExpireDay "30" gives the date thirty days after creation. Any
                        // other IsLifeTime text leaves ExpireDate empty. An empty or non-numeric
                        // ExpireDay on a non-lifetime card throws in Convert.ToInt32, and the
                        // whole call reports Error.
                        if (objGiftCard.IsLifeTime == "0")
                            objGiftCard.ExpireDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(objGiftCard.CreateDate).AddDays(Convert.ToInt32(objGiftCard.ExpireDay)));
                        else
                            objGiftCard.ExpireDate = "";
                        // refresh model implimentation 
                        objGiftCard.AppKey = string.Empty;
                        // Both keys are blanked on every item, so the app always receives empty
                        // AppKey and AuthKey values in this list.
                        objGiftCard.AuthKey = string.Empty;
                        // refresh model implimentation 

                        Response.objGiftCardList.Add(objGiftCard);
                    }
                    Response.Status = "Success";
                    Response.ErrorMessage = "";
                }
                else
                {
                    // Store-app callers get "Failed" for an empty store catalogue, with an empty
                    // list rather than null.
                    Response.Status = "Failed";
                    Response.ErrorMessage = "Record Not Found";
                    Response.objGiftCardList = new List<Model_GiftCard>();
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                // Unlike the admin methods, this log entry carries the store id and "Store" as the
                // source.
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardList_StoreApp", ex.Message, "0", StoreId.ToString(), "Store");

            }
            return Response;
        }
        /// <summary>
        /// Fetches one card for the store app by sending action 4 with the requested id. Rows are
        /// mapped onto a single object, so if several rows come back, the last row's values are
        /// returned. Image URL, date format and expiry rules match GetGiftCardList_StoreApp. A
        /// missing card yields "Failed" with an empty Model_GiftCard.
        /// </summary>
        public Response_GiftCard GetGiftCardById_StoreApp(Model_GiftCard objInput)
        {
            Response_GiftCard Response = new Response_GiftCard();
            Model_GiftCard objGiftCard = new Model_GiftCard();
            // Parsed before the try block. Null becomes id 0, while non-numeric text throws to the
            // caller rather than producing an error response.
            int giftcardid = Convert.ToInt32(objInput.GiftCardID);
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 4));
                _objListParam.Add(new MySqlParameter("_giftcardid", giftcardid));
                _objListParam.Add(new MySqlParameter("_title", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_desc", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_img", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_amount", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_expireday", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_islifetime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_isexpire", MySqlDbType.Decimal));


                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("GiftCard_Operation_Details", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    objGiftCard = new Model_GiftCard();
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {

                        objGiftCard.GiftCardID = Convert.ToString(dr["GiftCardID"]);
                        objGiftCard.Title = Convert.ToString(dr["Title"]);
                        objGiftCard.Description = Convert.ToString(dr["Descriptaion"]);
                        objGiftCard.Image = _serverurl + ImgPath + Convert.ToString(dr["Image"]);
                        objGiftCard.Amount = string.IsNullOrEmpty(Convert.ToString(dr["Amount"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["Amount"]));
                        objGiftCard.StoreID = Convert.ToString(dr["StoreID"]);
                        objGiftCard.ExpireDay = Convert.ToString(dr["ExpireDay"]);
                        objGiftCard.CreateDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(Convert.ToString(dr["Create_Date"])));
                        objGiftCard.IsActive = Convert.ToString(dr["IsActive"]);
                        objGiftCard.IsExpire = Convert.ToString(dr["IsExpire"]);
                        objGiftCard.IsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                        // Same expiry rule as the list: the date is computed only when IsLifeTime
                        // is "0", and a non-numeric ExpireDay makes the call report Error.
                        if (objGiftCard.IsLifeTime == "0")
                            objGiftCard.ExpireDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(objGiftCard.CreateDate).AddDays(Convert.ToInt32(objGiftCard.ExpireDay)));
                        else
                            objGiftCard.ExpireDate = "";
                        // refresh model implimentation 
                        objGiftCard.AppKey = string.Empty;
                        objGiftCard.AuthKey = string.Empty;
                        // refresh model implimentation 
                    }
                    // The object filled by the loop is returned only after every row has been
                    // read, so it reflects the last row.
                    Response.objGiftCard = objGiftCard;
                    Response.Status = "Success";
                    Response.ErrorMessage = "";
                }
                else
                {
                    Response.Status = "Failed";
                    Response.ErrorMessage = "Record Not Found";
                    Response.objGiftCard = new Model_GiftCard();
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardById_StoreApp", ex.Message, "0", "0", "Store");

            }
            return Response;
        }

        /// <summary>
        /// Places a gift card purchase on one connection and transaction. It confirms the store,
        /// rejects blocked customers, assigns an order number and a transaction number, writes the
        /// order header with type GIFTCARD, writes the gift card line, then records the device
        /// token. The transaction commits only when UpdateDeviceToken returns 1; otherwise, or on
        /// any exception, it rolls back with Status "Failed". Opening the connection happens before
        /// the try, so an open failure reaches the caller.
        /// </summary>
        public ReturnOrderDetails SaveGiftCarsDetails(SaveOrderInputDetails _objInput)
        {
            string constr = CommonMethods._ConStr;
            MySqlConnection cn = new MySqlConnection(constr);
            // The connection opens and the transaction starts before the try block. The finally
            // block closes the connection on every later path, including the early returns that
            // end without a commit.
            cn.Open();
            MySqlTransaction trans = null;
            trans = cn.BeginTransaction();

            SaveOrderStoreInput _objStoreDetail = new SaveOrderStoreInput();

            ReturnOrderDetails _objReturn = new ReturnOrderDetails();
            OrderDetailInput _objOrderDetail = new OrderDetailInput();

            CommonMethods commonMethod = new CommonMethods();

            double Total_Payment_Amout = 0;
            try
            {
                // A missing order number is sent as the text "0" to the lookup procedures rather
                // than as empty or NULL.
                if (_objInput.orderNo == string.Empty || _objInput.orderNo == null)
                {
                    _objInput.orderNo = "0";
                }

                // Action 3 of SP_App_CountOrderNo returns the store row: POSID, names, address,
                // coordinates and the comma-separated list of blocked customers.
                MySqlCommand cmd = new MySqlCommand("SP_App_CountOrderNo", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_Action", 3);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", _objInput.orderNo);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                da.Fill(ds);
                // _objStoreDetail is assigned only when rows come back; with several rows, the
                // last row's values are kept.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    cmd.Dispose();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        _objStoreDetail.StoreID = Convert.ToString(dr["StoreID"]);
                        _objStoreDetail.POSID = Convert.ToString(dr["POSID"]);
                        _objStoreDetail.StoreName = Convert.ToString(dr["StoreName"]);
                        _objStoreDetail.Address1 = Convert.ToString(dr["Address1"]);
                        _objStoreDetail.Address2 = Convert.ToString(dr["Address2"]);
                        _objStoreDetail.City = Convert.ToString(dr["City"]);
                        _objStoreDetail.Latitude = Convert.ToString(dr["Latitude"]);
                        _objStoreDetail.LongiTitue = Convert.ToString(dr["Longititude"]);
                        _objStoreDetail.BlockCustomerList = Convert.ToString(dr["BlkCustList"]);
                        _objInput._objStoreDetail = _objStoreDetail;
                    }
                }

                // With no store row, _objStoreDetail stays as it came in. When that is null, the
                // method returns "Failed" before any write.
                if (_objInput._objStoreDetail == null)
                {
                    _objReturn.ErrorMessage = "Currently Store Is UnServiceable !!";
                    _objReturn.Status = "Failed";
                    return _objReturn;
                }
                // Blocking is an exact string match of CustomerID against each comma-separated
                // entry. A list "5,12" blocks "12", but "5, 12" does not, because its second entry
                // is " 12" with a leading space. A match returns Status "BLOCKED" with no write.
                string[] separator = _objInput._objStoreDetail.BlockCustomerList.Split(',');
                int IsBlokced = 0;
                foreach (string item in separator)
                {
                    if (item == _objInput.CustomerID)
                    {
                        IsBlokced = 1;
                        break;
                    }
                }
                if (IsBlokced == 1)
                {
                    _objReturn.ErrorMessage = "Currently Store Is UnServiceable !!";
                    _objReturn.Status = "BLOCKED";
                    return _objReturn;
                }
                // Action 1 returns cntOrder. The candidate order number is POSID, then today's
                // date as yyyyMMdd, then cntOrder plus one; for example, POSID "7" and cntOrder
                // "4" give "7", the eight date digits and "5". A missing row or a non-numeric
                // count throws, and the transaction is rolled back.
                cmd = new MySqlCommand("SP_App_CountOrderNo", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_action", 1);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", _objInput.orderNo);
                da = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                da.Fill(ds);
                string cntOrder = Convert.ToString(ds.Tables[0].Rows[0]["cntOrder"]);
                string newOrderNo = _objInput._objStoreDetail.POSID + DateTime.Now.ToString("yyyyMMdd") + Convert.ToString((Convert.ToInt32(cntOrder) + 1));

                // Action 4 is sent the candidate order number. If it returns an OrderNo row, that
                // value replaces _objInput.orderNo; otherwise the earlier value, possibly "0", is
                // kept.
                cmd = new MySqlCommand("SP_App_CountOrderNo", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_Action", 4);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_orderNo", (newOrderNo));
                da = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                da.Fill(ds);
                if (ds.Tables.Count > 0)
                    if (ds.Tables[0].Rows.Count > 0)
                        _objInput.orderNo = Convert.ToString(ds.Tables[0].Rows[0]["OrderNo"]);

                // sp_Count_Transaction_Number yields the latest transaction_no, which supplies the
                // next running counter.
                cmd = new MySqlCommand("sp_Count_Transaction_Number", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                da = new MySqlDataAdapter(cmd);
                ds = new DataSet();
                da.Fill(ds);
                string transaction_no = string.Empty;
                int cnt_Trans_No;

                int id = 100;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The first two characters are dropped and the rest incremented, so "xx157"
                    // gives 158. A stored value shorter than three characters, or one whose
                    // remainder is not numeric, throws into the catch.
                    if (!string.IsNullOrEmpty(Convert.ToString(ds.Tables[0].Rows[0]["transaction_no"])))
                    {
                        transaction_no = Convert.ToString(ds.Tables[0].Rows[0]["transaction_no"]);
                        cnt_Trans_No = Convert.ToInt32(transaction_no.Substring(2)) + 1;
                    }
                    else
                    {
                        // With an empty value or no row, the counter starts at 101, from the base
                        // of 100 plus one.
                        cnt_Trans_No = id + 1;
                    }
                }
                else
                {
                    cnt_Trans_No = id + 1;
                }

                // The transaction number is the current two-digit year followed by the counter,
                // such as those two digits then "158".
                string Trans_No = string.Format("{0:yy}", DateTime.Now) + Convert.ToString(cnt_Trans_No);


                // Repeats the "0" default so the header and line writes never receive an empty or
                // null order number, even if action 4 returned an empty OrderNo.
                if (_objInput.orderNo == string.Empty || _objInput.orderNo == null)
                {
                    _objInput.orderNo = "0";
                }

                int commonResult = 0;
                cmd.Dispose();
                // Action 2 of SP_SaveGiftCardOrderDetails writes the order header. It takes the
                // unit and payment totals from the input and zero deposit, discount, delivery, tax
                // and coupon amounts. Shipping and delivery fields are sent empty or "0", with
                // status "In Queue" and the transaction number.
                cmd = new MySqlCommand("SP_SaveGiftCardOrderDetails", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_action", 2);
                cmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                cmd.Parameters.AddWithValue("_orderdate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
                cmd.Parameters.AddWithValue("_custID", _objInput.CustomerID);
                cmd.Parameters.AddWithValue("_totalUnitPRice", _objInput.total_Unit_Price);
                cmd.Parameters.AddWithValue("_total_Deposit_Amount", "0.0");
                cmd.Parameters.AddWithValue("_Total_Discount_Amount", "0.0");
                cmd.Parameters.AddWithValue("_Total_Delivery_Charge", "0.0");
                cmd.Parameters.AddWithValue("_Total_Tax_Amount", "0.0");
                // Both _TotalAmount and _Total_Payment_Amount receive total_Payment_Amount, since
                // a gift card order carries no tax or charges on top.
                cmd.Parameters.AddWithValue("_TotalAmount", _objInput.total_Payment_Amount);
                cmd.Parameters.AddWithValue("_Total_Payment_Amount", _objInput.total_Payment_Amount);
                // _objCustDetail must be non-null, because phone, email and names are read from
                // it; a null object throws and rolls back.
                cmd.Parameters.AddWithValue("_phone_number", _objInput._objCustDetail.Phone);
                cmd.Parameters.AddWithValue("_email", _objInput._objCustDetail.Email);
                cmd.Parameters.AddWithValue("_Shipping_First_name", _objInput._objCustDetail.Firstname);
                cmd.Parameters.AddWithValue("_Shipping_Last_name", _objInput._objCustDetail.Lastname);
                cmd.Parameters.AddWithValue("_Shipping_Address1", string.Empty);
                cmd.Parameters.AddWithValue("Address2", string.Empty);
                cmd.Parameters.AddWithValue("_Shipping_City", string.Empty);
                cmd.Parameters.AddWithValue("_Shipping_State", string.Empty);
                cmd.Parameters.AddWithValue("_Shipping_Zip", string.Empty);
                cmd.Parameters.AddWithValue("ShippingAddID", "0");
                cmd.Parameters.AddWithValue("_Latitude", "0.0");
                cmd.Parameters.AddWithValue("_Longitude", "0.0");
                cmd.Parameters.AddWithValue("_orderNo", _objInput.orderNo);
                cmd.Parameters.AddWithValue("_ProcessStatus", "In Queue");
                cmd.Parameters.AddWithValue("_Order_Delivary_Type", string.Empty);
                cmd.Parameters.AddWithValue("totCpnAmt", "0.0");
                cmd.Parameters.AddWithValue("totDiscount", "0.0");
                cmd.Parameters.AddWithValue("_totDiscount", "0.0");
                cmd.Parameters.AddWithValue("_totMiles", "0.0");
                cmd.Parameters.AddWithValue("_Self_Picup_Charge", "0.0");
                cmd.Parameters.AddWithValue("_Self_Pickup_Time", string.Empty);
                // Marks the order as a gift card purchase. The dashboard and history reads later
                // list these orders by that order data.
                cmd.Parameters.AddWithValue("Order_Detail_Type", "GIFTCARD");
                cmd.Parameters.AddWithValue("_deliveryDate", string.Format("{0:yyyy-MM-dd}", DateTime.Now.Date));
                cmd.Parameters.AddWithValue("_order_source_type", _objInput.Order_Source_Type);
                cmd.Parameters.AddWithValue("_delivery_Through_Type", string.Empty);
                cmd.Parameters.AddWithValue("_delivery_Through_Type_id", "0");
                cmd.Parameters.AddWithValue("_tp_pickuptime", string.Empty);
                cmd.Parameters.AddWithValue("_tp_del_time", string.Empty);
                cmd.Parameters.AddWithValue("_OfferAmountTotal", "0.0");
                cmd.Parameters.AddWithValue("_TransactionNo", Trans_No);
                cmd.ExecuteNonQuery();

                // Action 1 of GiftCard_Order_Details_Operation writes the gift card line under the
                // same order number: sender, receiver, amount, card id and store. IsRedeemed and
                // _is_Payment_Done are both sent as 0. _objGiftCardOrderDetail must be non-null.
                cmd = new MySqlCommand("GiftCard_Order_Details_Operation", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("_action", 1);
                cmd.Parameters.AddWithValue("_OrderNo", _objInput.orderNo);
                cmd.Parameters.AddWithValue("_SendCustomerId", _objInput._objGiftCardOrderDetail.SendCustomerID);
                cmd.Parameters.AddWithValue("_GiftCard_Amout", _objInput._objGiftCardOrderDetail.GiftCard_Amout);
                cmd.Parameters.AddWithValue("_Reciever_CustomerID", _objInput._objGiftCardOrderDetail.CustomerRecvID);
                cmd.Parameters.AddWithValue("_Receiver_Mobile_Number", _objInput._objGiftCardOrderDetail.Recever_Mobile_Number);
                cmd.Parameters.AddWithValue("_Gift_Order_Date", string.Format("{0:yyyy-MM-dd hh:mm:ss}", DateTime.Now.Date));
                // A lifetime card (IsLifeTime "1") has its ExpireDay forced to "0" before the
                // expiry parameter is chosen.
                if (_objInput._objGiftCardOrderDetail.IsLifeTime == "1")
                    _objInput._objGiftCardOrderDetail.ExpireDay = "0";

                // Expiry_Day takes precedence when it holds text. Otherwise ExpireDay is sent,
                // defaulting to "0" when empty, so a lifetime card with no Expiry_Day is stored
                // with expiry "0".
                if (_objInput._objGiftCardOrderDetail.Expiry_Day != null && _objInput._objGiftCardOrderDetail.Expiry_Day != string.Empty)
                {
                    if (_objInput._objGiftCardOrderDetail.Expiry_Day == null || _objInput._objGiftCardOrderDetail.Expiry_Day == string.Empty)
                    {
                        _objInput._objGiftCardOrderDetail.Expiry_Day = "0";
                    }
                    cmd.Parameters.AddWithValue("Expiry_Day", _objInput._objGiftCardOrderDetail.Expiry_Day);
                }
                else
                {
                    if (_objInput._objGiftCardOrderDetail.ExpireDay == null || _objInput._objGiftCardOrderDetail.ExpireDay == string.Empty)
                    {
                        _objInput._objGiftCardOrderDetail.ExpireDay = "0";
                    }
                    cmd.Parameters.AddWithValue("Expiry_Day", _objInput._objGiftCardOrderDetail.ExpireDay);
                }
                cmd.Parameters.AddWithValue("_IsLifeTime", _objInput._objGiftCardOrderDetail.IsLifeTime);
                // The store id comes from the store row looked up earlier, not from
                // _objInput.StoreID directly.
                cmd.Parameters.AddWithValue("_StoreId", _objInput._objStoreDetail.StoreID);
                cmd.Parameters.AddWithValue("IsRedeemed", 0);
                cmd.Parameters.AddWithValue("_GiftCardId", _objInput._objGiftCardOrderDetail.GiftCardId);
                cmd.Parameters.AddWithValue("_SOrderNo", 0);
                cmd.Parameters.AddWithValue("_is_Payment_Done", 0);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                // Recording the device token is the last step and decides the outcome: only a
                // result of 1 commits the header and line written above.
                commonResult = commonMethod.UpdateDeviceToken("1", _objInput.CustomerID, _objInput.DeivceToken, _objInput.DeviceType);
                if (commonResult == 1)
                {
                    // Commits, then closes the connection; the finally block closes it again,
                    // which a closed MySqlConnection accepts.
                    trans.Commit();
                    cn.Close();

                    _objReturn.ErrorMessage = "OK";
                    _objReturn.Status = "Success";
                    // On success the caller receives the final order number, which may differ from
                    // the candidate built from the count, plus the payment total and the
                    // transaction number.
                    _objReturn.OrderNumber = _objInput.orderNo;
                    _objReturn.PaymentAmountTotal = _objInput.total_Payment_Amount;
                    _objReturn.Transaction_Number = Trans_No;
                }
                else
                {
                    // A device-token result other than 1 undoes both order writes and returns
                    // "Failed" with the customer-facing retry message.
                    trans.Rollback();
                    _objReturn.Status = "Failed";
                    _objReturn.ErrorMessage = "Dear Customer Your Gift Card Did't Placed, Please Try Again, Sorry For Intruupation. Thank You.";
                }

            }
            catch (Exception ex)
            {
                // Any exception after the transaction began rolls it back. The log records
                // customer and store ids with "Service" as the source.
                trans.Rollback();
                _objReturn.Status = "Failed";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "SaveGiftCarsDetails", ex.Message, _objInput.CustomerID, _objInput.StoreID, "Service");
                _objReturn.ErrorMessage = "Dear Customer Your Gift Card Did't Placed, Please Try Again, Sorry For Intruupation. Thank You.";

            }
            finally
            {
                cn.Close();
            }
            return _objReturn;
        }

        /// <summary>
        /// Looks up a customer by phone with a parameterised equality query and returns the first
        /// row's name, phone, email and id. No match returns Status "Failed", empty strings and
        /// CustomerRecvID "0", which callers can treat as not found. With no try/catch, database
        /// errors reach the caller.
        /// </summary>
        public GuftCard_Customer_Details Check_Recciever_Customer(GuftCard_Customer_Details _objInput)
        {
            GuftCard_Customer_Details _objCustomer = new GuftCard_Customer_Details();
            string sqlQuery = @"select CustomerID,First_Name,Last_Name,Phone,Email from tbl_customer_master where Phone = @phone";
            _ds = new DataSet();
            using (MySqlConnection cn = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(sqlQuery, cn))
            {
                // DataAdapter.Fill opens and closes the connection itself, which is why there is
                // no explicit Open; the using blocks dispose the command and connection after the
                // fill.
                cmd.Parameters.AddWithValue("@phone", _objInput.CustomerMobile);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                da.Fill(_ds);
            }

            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objCustomer = new GuftCard_Customer_Details();
                // When several customers share a phone number, only the first returned row is
                // used. First and last names are joined with a single space.
                _objCustomer.CustomerName = Convert.ToString(_ds.Tables[0].Rows[0]["First_Name"]) + " " + Convert.ToString(_ds.Tables[0].Rows[0]["Last_Name"]);
                _objCustomer.CustomerMobile = Convert.ToString(_ds.Tables[0].Rows[0]["Phone"]);
                _objCustomer.CustomerEmailID = Convert.ToString(_ds.Tables[0].Rows[0]["Email"]);
                _objCustomer.CustomerRecvID = Convert.ToString(_ds.Tables[0].Rows[0]["CustomerID"]);
                _objCustomer.Status = "Success";
                _objCustomer.ErrorMessage = "OK";

            }
            else
            {
                _objCustomer.CustomerName = "";
                _objCustomer.CustomerMobile = "";
                _objCustomer.CustomerEmailID = "";
                _objCustomer.CustomerRecvID = "0";
                _objCustomer.Status = "Failed";
                _objCustomer.ErrorMessage = "Receiver Does Not Exists !!";
            }
            return _objCustomer;
        }

        /// <summary>
        /// Lists gift cards received by a mobile number at a store and works out the wallet
        /// balance. Action 3 returns one row per received card, and for each one action 4 fetches
        /// its redemptions by card id and sender order number. The wallet is all card amounts minus
        /// all redemptions, floored at zero: cards of $50 and $25 with $30 redeemed give 45, and
        /// $80 redeemed gives 0.
        /// </summary>
        public Response_GiftCardListForReceiver GetGiftCardList_For_Receiver(Model_GiftCard_Order_Details _objInput)
        {
            Response_GiftCardListForReceiver Response = new Response_GiftCardListForReceiver();
            Model_GiftCard_Receiver _objReceiver = new Model_GiftCard_Receiver();
            double TotalRedeemAmount = 0;
            double GiftCardAmt = 0;
            double redeemvalueTotal = 0;
            double GiftCardBalAmount = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 3));
                _objListParam.Add(new MySqlParameter("_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_SendCustomerId", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_GiftCard_Amout", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_Reciever_CustomerID", MySqlDbType.Decimal));
                // Only the receiver's mobile number and the store id are given values for action
                // 3, so they alone select which received cards come back.
                _objListParam.Add(new MySqlParameter("_Receiver_Mobile_Number", _objInput.Recever_Mobile_Number));
                _objListParam.Add(new MySqlParameter("_Gift_Order_Date", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_IsLifeTime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("Expiry_Day", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_StoreId", _objInput.StoreId));
                _objListParam.Add(new MySqlParameter("IsRedeemed", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_GiftCardId", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_SOrderNo", _objReceiver.SenderOrderNo));
                _objListParam.Add(new MySqlParameter("_is_Payment_Done", MySqlDbType.Decimal));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("GiftCard_Order_Details_Operation", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    Response.objGiftCardList = new List<Model_GiftCard_Receiver>();
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReceiver = new Model_GiftCard_Receiver();
                        _objReceiver.GiftCardID = Convert.ToString(dr["GiftCardID"]);
                        _objReceiver.Title = Convert.ToString(dr["Title"]);
                        _objReceiver.Description = Convert.ToString(dr["Descriptaion"]);
                        _objReceiver.Image = _serverurl + ImgPath + Convert.ToString(dr["Image"]);
                        // The amount is taken from OrderAmount, the purchased value, not the
                        // catalogue Amount, and is formatted as currency, with "$0.00" when empty.
                        _objReceiver.Amount = string.IsNullOrEmpty(Convert.ToString(dr["OrderAmount"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["OrderAmount"]));
                        _objReceiver.StoreID = Convert.ToString(dr["StoreID"]);
                        _objReceiver.CreateDate = string.Format("{0:MM/dd/yyyy}", dr["Create_Date"]);
                        _objReceiver.ExpireDay = Convert.ToString(dr["ExpireDay"]);
                        _objReceiver.IsExpire = Convert.ToString(dr["IsExpire"]);
                        _objReceiver.IsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                        // A card with IsLifeTime "0" expires ExpireDay days after CreateDate,
                        // computed while CreateDate still holds slash-separated text; any other
                        // IsLifeTime leaves ExpireDate empty.
                        if (_objReceiver.IsLifeTime == "0")
                            _objReceiver.ExpireDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objReceiver.CreateDate).AddDays(Convert.ToInt32(_objReceiver.ExpireDay)));
                        else
                            _objReceiver.ExpireDate = "";
                        // CreateDate is rewritten to the colon-separated MM:dd:yyyy form returned
                        // to the caller. This happens only after the expiry calculation; moving it
                        // earlier would feed the colon form into Convert.ToDateTime.
                        _objReceiver.CreateDate = string.Format("{0:MM:dd:yyyy}", dr["Create_Date"]);
                        _objReceiver.IsActive = Convert.ToString(dr["IsActive"]);
                        _objReceiver.SenderName = Convert.ToString(dr["First_Name"]) + " " + Convert.ToString(dr["Last_Name"]);
                        _objReceiver.SenderPhone = Convert.ToString(dr["Phone"]);
                        _objReceiver.SenderEmail = Convert.ToString(dr["Email"]);
                        _objReceiver.SenderOrderNo = Convert.ToString(dr["OrderNo"]);
                        GiftCardAmt = GiftCardAmt + Convert.ToDouble(_objReceiver.Amount.Replace("$", ""));



                        #region GiftCard Redeem Info
                        // Action 4 returns the redemption rows for this card. It is keyed by the
                        // card id and the sender's order number taken from the row just mapped.
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_OrderNo", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_SendCustomerId", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_GiftCard_Amout", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_Reciever_CustomerID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_Receiver_Mobile_Number", _objInput.Recever_Mobile_Number));
                        _objListParam.Add(new MySqlParameter("_Gift_Order_Date", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_IsLifeTime", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("Expiry_Day", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_StoreId", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("IsRedeemed", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_GiftCardId", _objReceiver.GiftCardID));
                        _objListParam.Add(new MySqlParameter("_SOrderNo", _objReceiver.SenderOrderNo));
                        _objListParam.Add(new MySqlParameter("_is_Payment_Done", MySqlDbType.Decimal));

                        DataSet receiverDataSet = new DataSet();
                        // A separate DataSet is used here so the outer loop's _ds rows are not
                        // replaced while they are being enumerated.
                        receiverDataSet = _objMysqlhelper.SP_DataSet_return("GiftCard_Order_Details_Operation", _objListParam.ToArray());

                        if (receiverDataSet.Tables[0].Rows.Count > 0)
                        {
                            _objReceiver.objRedeem = new List<Model_GiftCard_Redeem>();
                            foreach (DataRow rr in receiverDataSet.Tables[0].Rows)
                            {
                                Model_GiftCard_Redeem objReedeem = new Model_GiftCard_Redeem();
                                objReedeem.OrderNo = Convert.ToString(rr["OrderNo"]);
                                objReedeem.RedeemAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["RedeemAmount"])));
                                objReedeem.BalanceAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["BalanceAmount"])));

                                // RedeemDate is set only when the column holds text; otherwise it
                                // keeps the model's default.
                                if (Convert.ToString(rr["RedeemDate"]) != null && Convert.ToString(rr["RedeemDate"]) != string.Empty)
                                {
                                    objReedeem.RedeemDate = string.Format("{0:MM/dd/yyyy}", rr["RedeemDate"]);
                                }

                                objReedeem.GiftCardAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["GiftCardAmount"])));
                                objReedeem.Id = string.Empty;
                                objReedeem.GiftCardId = string.Empty;
                                objReedeem.RedeemByCustomerId = string.Empty;
                                objReedeem.Status = string.Empty;
                                _objReceiver.objRedeem.Add(objReedeem);
                                // Adds this redemption to the card's running sum, again by
                                // stripping "$" from the formatted text and parsing the number
                                // back.
                                redeemvalueTotal += Convert.ToDouble(objReedeem.RedeemAmount.Replace("$", ""));
                            }
                        }
                        else
                            _objReceiver.objRedeem = new List<Model_GiftCard_Redeem>();

                        #endregion GiftCard Redeem Info


                        // The card's sum is added to the overall total, shown on the card, and
                        // then reset so the next card starts from zero.
                        TotalRedeemAmount = TotalRedeemAmount + redeemvalueTotal;
                        _objReceiver.TotalRedeemAmount = string.Format("{0:C}", redeemvalueTotal);
                        Response.objGiftCardList.Add(_objReceiver);
                        redeemvalueTotal = 0;
                    }
                    // The floor at zero keeps the wallet from showing a negative balance when
                    // redemptions exceed the amounts received.
                    GiftCardBalAmount = GiftCardAmt - TotalRedeemAmount;
                    if (GiftCardBalAmount < 0)
                        GiftCardBalAmount = 0;
                    // The wallet is plain number text without currency formatting, such as "45",
                    // unlike the per-card amounts.
                    Response.GiftCardWalletAmount = Convert.ToString(GiftCardBalAmount);
                    Response.Status = "Success";
                    Response.ErrorMessage = "";
                }
                else
                {
                    Response.Status = "Failed";
                    Response.ErrorMessage = "Record Not Found";
                    Response.objGiftCardList = new List<Model_GiftCard_Receiver>();
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardList_For_Receiver", ex.Message, "0", "0", "Store");

            }
            return Response;
        }

        /// <summary>
        /// Same shaping as GetGiftCardList_For_Receiver, but narrowed to one GiftCardId through
        /// action 6. Every returned row is processed and its redemptions fetched. Only the last
        /// row's card goes into objReceiverGiftCard, while the wallet balance covers all rows.
        /// Tables.Count is checked first, so an empty DataSet gives "Record Not Found" instead of
        /// an exception.
        /// </summary>
        public Response_GiftCardForReceiver GetGiftCardById_For_Receiver(Model_GiftCard_Order_Details _objInput)
        {
            Response_GiftCardForReceiver Response = new Response_GiftCardForReceiver();
            Model_GiftCard_Receiver _objReceiver = new Model_GiftCard_Receiver();
            double TotalRedeemAmount = 0;
            double GiftCardAmt = 0;
            double redeemvalueTotal = 0;
            double GiftCardBalAmount = 0;
            double GiftCardwalletAmount = 0;
            double redeemvalueTotalBackup = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 6));
                _objListParam.Add(new MySqlParameter("_OrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_SendCustomerId", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_GiftCard_Amout", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_Reciever_CustomerID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_Receiver_Mobile_Number", _objInput.Recever_Mobile_Number));
                _objListParam.Add(new MySqlParameter("_Gift_Order_Date", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_IsLifeTime", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("Expiry_Day", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_StoreId", _objInput.StoreId));
                _objListParam.Add(new MySqlParameter("IsRedeemed", MySqlDbType.Decimal));
                // Along with the mobile number and store, the card id narrows action 6 to the
                // receiver's orders of that one card.
                _objListParam.Add(new MySqlParameter("_GiftCardId", _objInput.GiftCardId));
                _objListParam.Add(new MySqlParameter("_SOrderNo", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_is_Payment_Done", MySqlDbType.Decimal));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("GiftCard_Order_Details_Operation", _objListParam.ToArray());

                if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReceiver = new Model_GiftCard_Receiver();
                        _objReceiver.GiftCardID = Convert.ToString(dr["GiftCardID"]);
                        _objReceiver.Title = Convert.ToString(dr["Title"]);
                        _objReceiver.Description = Convert.ToString(dr["Descriptaion"]);
                        _objReceiver.Image = _serverurl + ImgPath + Convert.ToString(dr["Image"]);

                        if (!string.IsNullOrEmpty(Convert.ToString(dr["OrderAmount"])))
                        {
                            GiftCardwalletAmount = GiftCardwalletAmount + Convert.ToDouble(dr["OrderAmount"]);
                        }
                        _objReceiver.Amount = string.IsNullOrEmpty(Convert.ToString(dr["OrderAmount"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["OrderAmount"]));
                        _objReceiver.StoreID = Convert.ToString(dr["StoreID"]);
                        _objReceiver.CreateDate = string.Format("{0:MM/dd/yyyy}", dr["Create_Date"]);
                        _objReceiver.ExpireDay = Convert.ToString(dr["ExpireDay"]);
                        _objReceiver.IsExpire = Convert.ToString(dr["IsExpire"]);
                        _objReceiver.IsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                        // The expiry uses the slash-separated CreateDate before it is rewritten
                        // below, as in the list method.
                        if (_objReceiver.IsLifeTime == "0")
                            _objReceiver.ExpireDate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(_objReceiver.CreateDate).AddDays(Convert.ToInt32(_objReceiver.ExpireDay)));
                        else
                            _objReceiver.ExpireDate = "";
                        // The colon-separated form is the one returned, set after ExpireDate has
                        // been computed.
                        _objReceiver.CreateDate = string.Format("{0:MM:dd:yyyy}", dr["Create_Date"]);
                        _objReceiver.IsActive = Convert.ToString(dr["IsActive"]);
                        _objReceiver.SenderName = Convert.ToString(dr["First_Name"]) + " " + Convert.ToString(dr["Last_Name"]);
                        _objReceiver.SenderPhone = Convert.ToString(dr["Phone"]);
                        _objReceiver.SenderEmail = Convert.ToString(dr["Email"]);
                        _objReceiver.SenderOrderNo = Convert.ToString(dr["OrderNo"]);
                        // The per-card amount is parsed back from its currency text and
                        // accumulates across all rows, even though only the last card object is
                        // returned.
                        GiftCardAmt = GiftCardAmt + Convert.ToDouble(_objReceiver.Amount.Replace("$", ""));




                        #region GiftCard Redeem Info
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_action", 4));
                        _objListParam.Add(new MySqlParameter("_OrderNo", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_SendCustomerId", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_GiftCard_Amout", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_Reciever_CustomerID", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_Receiver_Mobile_Number", _objInput.Recever_Mobile_Number));
                        _objListParam.Add(new MySqlParameter("_Gift_Order_Date", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_IsLifeTime", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("Expiry_Day", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_StoreId", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("IsRedeemed", MySqlDbType.Decimal));
                        _objListParam.Add(new MySqlParameter("_GiftCardId", _objReceiver.GiftCardID));
                        _objListParam.Add(new MySqlParameter("_SOrderNo", _objReceiver.SenderOrderNo));
                        _objListParam.Add(new MySqlParameter("_is_Payment_Done", MySqlDbType.Decimal));

                        DataSet receiverDataSet = new DataSet();
                        // Redemptions come from action 4 with this row's card id and sender order
                        // number, in a DataSet separate from the outer _ds.
                        receiverDataSet = _objMysqlhelper.SP_DataSet_return("GiftCard_Order_Details_Operation", _objListParam.ToArray());

                        if (receiverDataSet.Tables[0].Rows.Count > 0)
                        {
                            _objReceiver.objRedeem = new List<Model_GiftCard_Redeem>();
                            foreach (DataRow rr in receiverDataSet.Tables[0].Rows)
                            {
                                Model_GiftCard_Redeem objReedeem = new Model_GiftCard_Redeem();
                                objReedeem.OrderNo = Convert.ToString(rr["OrderNo"]);

                                if (rr["RedeemAmount"] != string.Empty && rr["RedeemAmount"] != null)
                                {
                                    redeemvalueTotalBackup = redeemvalueTotalBackup + Convert.ToDouble(rr["RedeemAmount"]);
                                }
                                objReedeem.RedeemAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["RedeemAmount"])));
                                objReedeem.BalanceAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["BalanceAmount"])));

                                if (Convert.ToString(rr["RedeemDate"]) != null || Convert.ToString(rr["RedeemDate"]) != string.Empty)
                                {
                                    objReedeem.RedeemDate = string.Format("{0:MM/dd/yyyy}", rr["RedeemDate"]);
                                }
                                else
                                    objReedeem.RedeemDate = string.Empty;
                                objReedeem.GiftCardAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(rr["GiftCardAmount"])));
                                objReedeem.Id = string.Empty;
                                objReedeem.GiftCardId = string.Empty;
                                objReedeem.RedeemByCustomerId = string.Empty;
                                objReedeem.Status = string.Empty;
                                _objReceiver.objRedeem.Add(objReedeem);
                                // The per-card redemption sum is built from the formatted
                                // RedeemAmount with "$" removed.
                                redeemvalueTotal += Convert.ToDouble(objReedeem.RedeemAmount.Replace("$", ""));
                            }
                        }
                        else
                            _objReceiver.objRedeem = new List<Model_GiftCard_Redeem>();

                        #endregion GiftCard Redeem Info


                        // Each card's redemption sum joins the overall total and is then reset for
                        // the next row.
                        TotalRedeemAmount = TotalRedeemAmount + redeemvalueTotal;
                        _objReceiver.TotalRedeemAmount = string.Format("{0:C}", redeemvalueTotal);
                        redeemvalueTotal = 0;
                    }

                    // The balance is the total amount minus total redemptions, floored at zero, so
                    // $40 in cards with $55 redeemed reports "0".
                    GiftCardBalAmount = GiftCardAmt - TotalRedeemAmount;
                    if (GiftCardBalAmount < 0)
                        GiftCardBalAmount = 0;
                    // The card returned is the one built from the final row of the loop.
                    Response.objReceiverGiftCard = _objReceiver;
                    Response.GiftCardWalletAmount = Convert.ToString(GiftCardBalAmount);
                    Response.Status = "Success";
                    Response.ErrorMessage = "";
                }
                else
                {
                    Response.Status = "Failed";
                    Response.ErrorMessage = "Record Not Found";
                    Response.objReceiverGiftCard = new Model_GiftCard_Receiver();
                }
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardById_For_Receiver", ex.Message, "0", "0", "Store");

            }
            return Response;
        }
        /// <summary>
        /// Returns the sum of redeemamount over gift_card_redeem_details rows that match sorderno
        /// and have status 1. With no matching rows, SUM yields NULL, which Convert.ToString turns
        /// into empty text, so the method returns 0. Database errors are not caught.
        /// </summary>
        public double GetRedeemedAmount(string giftcardid, string customerid, string sorderno)
        {
            double _value = 0;
            string _strvalue = string.Empty;
            string query = @"SELECT sum(redeemamount) as redeemvalue from gift_card_redeem_details where sorderno = @sorderno and status=1";
            _ds = new DataSet();
            // Fill opens and closes the connection itself; both objects are disposed when the
            // using blocks end.
            using (MySqlConnection cn = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, cn))
            {
                cmd.Parameters.AddWithValue("@sorderno", sorderno);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                da.Fill(_ds);
            }
            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                _strvalue = Convert.ToString(_ds.Tables[0].Rows[0]["redeemvalue"]);
                if (_strvalue != string.Empty && _strvalue != null)
                {
                    // The column is converted again directly from the cell rather than from
                    // _strvalue, after the empty check has ruled out NULL.
                    _value = Convert.ToDouble(_ds.Tables[0].Rows[0]["redeemvalue"]);
                }
            }
            return _value;
        }
        /// <summary>
        /// A separate MySqlHelper instance, used by getCustomeGiftCrdORderDetails and
        /// GetGiftCardOrderHistoryStoreWise.
        /// </summary>
        Allarel.Models.MySqlHelper objDAL = new Allarel.Models.MySqlHelper();

        /// <summary>
        /// Reads delivered gift card orders of the session's store through
        /// SP_Get_GiftCard_Dashboard_Details for a dashboard list. With no session StoreID entry,
        /// store id 0 is sent. No rows gives "Failed" with an empty list. There is no try/catch, so
        /// database and conversion errors reach the caller.
        /// </summary>
        public ReturnGiftCardDetails getCustomeGiftCrdORderDetails()
        {
            ReturnGiftCardDetails objReturn = new ReturnGiftCardDetails();
            RequestGiftCardDetails objDetail = new RequestGiftCardDetails();
            List<RequestGiftCardDetails> _objreturn = new List<RequestGiftCardDetails>();
            long storeId = 0;

            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                storeId = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_storeID", storeId));
            // The process status filter is fixed to "Delivered", so queued orders written by
            // SaveGiftCarsDetails appear only after their status changes.
            _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));



            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Get_GiftCard_Dashboard_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // objDetail is filled, added, then replaced with a fresh object. Adding before
                    // the replacement keeps every list entry a separate instance, so later rows do
                    // not overwrite earlier ones.
                    objDetail.orderno = Convert.ToString(dr["OrderNo"]);
                    objDetail.processstatus = Convert.ToString(dr["ProcessStatus"]);
                    objDetail.orderdetailtype = Convert.ToString(dr["Order_Detail_Type"]);
                    objDetail.ReceiverName = Convert.ToString(dr["receiverfirstname"]) + " " + Convert.ToString(dr["receiverlastname"]);
                    objDetail.totalamount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                    objDetail.mobileno = Convert.ToString(dr["receiverphone"]);
                    objDetail.sendername = Convert.ToString(dr["senderfirstname"]) + " " + Convert.ToString(dr["senderlastname"]);
                    // Gift_Order_Date must hold a value: Convert.ToDateTime on a NULL cell throws,
                    // and the exception reaches the caller.
                    objDetail.orderdate = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Gift_Order_Date"]));
                    objDetail.sendermobile = Convert.ToString(dr["senderphone"]);
                    // Amounts are formatted straight from the cell with "{0:C}", so the currency
                    // form comes from the current culture.
                    objDetail.redeemamt = string.Format("{0:C}", dr["totalredeemamt"]);

                    _objreturn.Add(objDetail);
                    objDetail = new RequestGiftCardDetails();
                }
                objReturn._objreturn = _objreturn;
                objReturn.status = "Success";
                objReturn.errorMessage = "OK";
            }
            else
            {
                objReturn.status = "Failed";
                objReturn.errorMessage = "Record Not Found";
                objReturn._objreturn = new List<RequestGiftCardDetails>();
            }
            return objReturn;
        }
        /// <summary>
        /// Runs two queries against SP_Get_Gift_CArdOrderDetails for one order number: action 1 for
        /// sender, receiver, amount and payment type, and action 2 for redemption rows. Status is
        /// "Success" whenever no exception occurs, even if both come back empty. In that case
        /// objGiftCardList and objGiftCardRedeemList may be left unset, so callers test them for
        /// null.
        /// </summary>
        public Response_GiftCardListForReceiver GetGiftCardOrderList(Model_GiftCard_Order_Details _objInput)
        {
            Response_GiftCardListForReceiver Response = new Response_GiftCardListForReceiver();
            Model_GiftCard_Receiver _objReceiver = new Model_GiftCard_Receiver();
            List<Model_GiftCard_Receiver> GiftCardlist = new List<Model_GiftCard_Receiver>();
            Model_GiftCard_Redeem _objRedeem = new Model_GiftCard_Redeem();
            List<Model_GiftCard_Redeem> redemlist = new List<Model_GiftCard_Redeem>();
            double TotalRedeemAmount = 0;
            double GiftCardAmt = 0;
            double redeemvalueTotal = 0;
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));


                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    Response.objGiftCardList = new List<Model_GiftCard_Receiver>();
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objReceiver = new Model_GiftCard_Receiver();
                        // Sender and receiver names join first and last name with no separator
                        // between them, unlike the dashboard, which inserts a space.
                        _objReceiver.sendername = Convert.ToString(dr["senderfirstname"]) + Convert.ToString(dr["senderlastname"]);
                        _objReceiver.receiverName = Convert.ToString(dr["receiverfirstname"]) + Convert.ToString(dr["receiverlastname"]);
                        _objReceiver.receivermobileno = Convert.ToString(dr["receiverphone"]);
                        _objReceiver.sendermobileno = Convert.ToString(dr["senderphone"]);
                        _objReceiver.receiveremail = Convert.ToString(dr["receiveremail"]);
                        _objReceiver.senderemail = Convert.ToString(dr["senderemail"]);
                        // An empty GiftCard_Amout becomes "$0.00"; other values are shown as
                        // culture currency text.
                        _objReceiver.Amount = string.IsNullOrEmpty(Convert.ToString(dr["GiftCard_Amout"])) ? "$0.00" : string.Format("{0:C}", Convert.ToDecimal(dr["GiftCard_Amout"]));
                        _objReceiver.paymenttype = Convert.ToString(dr["Payment_Type"]);
                        GiftCardlist.Add(_objReceiver);
                    }
                    Response.objGiftCardList = GiftCardlist;
                }


                // The same order number is queried again with action 2 to get its redemption
                // history.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@_OrderNo", _objInput.OrderNo));


                DataSet ds = new DataSet();
                ds = _objMysqlhelper.SP_DataSet_return("SP_Get_Gift_CArdOrderDetails", _objListParam.ToArray());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        _objRedeem = new Model_GiftCard_Redeem();
                        _objRedeem.OrderNo = Convert.ToString(dr["OrderNo"]);
                        _objRedeem.RedeemAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(dr["RedeemAmount"])));
                        _objRedeem.BalanceAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(dr["BalanceAmount"])));

                        // An empty RedeemDate is returned as an empty string rather than left
                        // unset.
                        if (Convert.ToString(dr["RedeemDate"]) != string.Empty && Convert.ToString(dr["RedeemDate"]) != null)
                        {
                            _objRedeem.RedeemDate = string.Format("{0:MM/dd/yyyy}", dr["RedeemDate"]);
                        }
                        else
                        {
                            _objRedeem.RedeemDate = string.Empty;
                        }
                        _objRedeem.GiftCardAmount = string.Format("{0:C}", Convert.ToDouble(Convert.ToString(dr["GiftCardAmount"])));
                        _objRedeem.Id = string.Empty;
                        _objRedeem.GiftCardId = string.Empty;
                        _objRedeem.RedeemByCustomerId = string.Empty;
                        _objRedeem.Status = string.Empty;
                        redemlist.Add(_objRedeem);

                    }
                    Response.objGiftCardRedeemList = redemlist;
                }
                Response.Status = "Success";
                Response.ErrorMessage = "Record Found Successfully !!";
            }
            catch (Exception ex)
            {
                Response.ErrorMessage = "Something Went Wrong";
                Response.Status = "Error";
                CommonMethods.ErrorLogEntry("BL_GiftCard", "GetGiftCardList_For_Receiver", ex.Message, "0", "0", "Store");

            }
            return Response;
        }
        /// <summary>
        /// Pages delivered gift card orders of a store, ten per page, through
        /// SP_Get_Gift_Card_Details. Each order gets its purchase and redemption details from
        /// GetGiftCardOrderList. The procedure must return a second table holding TotalRecord. Any
        /// exception becomes empty lists, zero counts and Status "Error", without logging.
        /// </summary>
        public ResponseGiftCardOrderHistoryStoreWise GetGiftCardOrderHistoryStoreWise(RequestGiftCardOrderistoryStoreWise _objInput)
        {
            ResponseGiftCardOrderHistoryStoreWise Response = new ResponseGiftCardOrderHistoryStoreWise();
            Response_GiftCardListForReceiver Response1 = new Response_GiftCardListForReceiver();
            Model_GiftCard_Order_Details detail = new Model_GiftCard_Order_Details();
            Response_GiftCardListForReceiver Response2 = new Response_GiftCardListForReceiver();
            Model_GiftCard_Order_Details detail1 = new Model_GiftCard_Order_Details();
            int limit = 10;
            int offset = 0;
            try
            {

                // Page numbers start at 0: empty or null means page 0, and page "2" gives offset
                // 20, that is rows 21 to 30. Non-numeric text throws and ends in the error
                // response.
                if (_objInput.pageNo == string.Empty || _objInput.pageNo == null)
                {
                    _objInput.pageNo = "0";
                }
                offset = Convert.ToInt32(_objInput.pageNo) * 10;
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_storeID", _objInput.storeid));
                _objListParam.Add(new MySqlParameter("@_proccessstatus", "Delivered"));
                _objListParam.Add(new MySqlParameter("@_offset", offset));
                _objListParam.Add(new MySqlParameter("@_limit", limit));



                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Get_Gift_Card_Details", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    Response.objGiftCardOrderHistory = new List<ResponseGiftCardOrderHistory>();
                    // totalRecords is the count across all pages, read from the second result
                    // table; subTotalRecords, set after the loop, is the number on this page.
                    Response.totalRecords = Convert.ToString(_ds.Tables[1].Rows[0]["TotalRecord"]);
                    // GetGiftCardOrderList, called inside this loop, replaces the _ds and
                    // _objListParam fields. The foreach keeps enumerating the table it started
                    // with, because the enumerator holds that table.
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        ResponseGiftCardOrderHistory _objreturn = new ResponseGiftCardOrderHistory();
                        _objreturn.orderno = Convert.ToString(dr["OrderNo"]);
                        _objreturn.processstatus = Convert.ToString(dr["ProcessStatus"]);
                        _objreturn.orderdetailtype = Convert.ToString(dr["Order_Detail_Type"]);
                        _objreturn.ReceiverName = Convert.ToString(dr["receiverfirstname"]) + " " + Convert.ToString(dr["receiverlastname"]);
                        _objreturn.totalamount = string.Format("{0:C}", dr["Total_Payment_Amount"]);
                        _objreturn.mobileno = Convert.ToString(dr["receiverphone"]);
                        _objreturn.sendername = Convert.ToString(dr["senderfirstname"]) + " " + Convert.ToString(dr["senderlastname"]);
                        // The order date is reformatted with month, day, year, time and an AM/PM
                        // designator.
                        _objreturn.orderdate = string.Format("{0:MM/dd/yyyy HH:mm:ss tt}", Convert.ToDateTime(dr["Order_Date"]));
                        detail = new Model_GiftCard_Order_Details();
                        detail.OrderNo = _objreturn.orderno;
                        // Purchase and redemption details come from a nested GetGiftCardOrderList
                        // call with only OrderNo set.
                        Response1 = GetGiftCardOrderList(detail);
                        // The null test is needed because GetGiftCardOrderList leaves
                        // objGiftCardList unset when action 1 returns no rows.
                        if (Response1.objGiftCardList != null && Response1.objGiftCardList.Count > 0)
                        {
                            _objreturn.objGiftCardOrderList = new List<Model_GiftCard_Receiver>();
                            foreach (Model_GiftCard_Receiver userdetail in Response1.objGiftCardList)
                            {
                                // Each receiver entry is copied field by field into a new object
                                // before redemptions are attached.
                                Model_GiftCard_Receiver _objuserdetail = new Model_GiftCard_Receiver();
                                _objuserdetail.sendername = userdetail.sendername;
                                _objuserdetail.receiverName = userdetail.receiverName;
                                _objuserdetail.receivermobileno = userdetail.receivermobileno;
                                _objuserdetail.sendermobileno = userdetail.sendermobileno;
                                _objuserdetail.receiveremail = userdetail.receiveremail;
                                _objuserdetail.senderemail = userdetail.senderemail;
                                _objuserdetail.Amount = userdetail.Amount;
                                _objuserdetail.paymenttype = userdetail.paymenttype;
                                // Redemptions come from calling GetGiftCardOrderList again for the
                                // same order, so every receiver entry of an order gets the whole
                                // order's redemption list.
                                Response2 = GetGiftCardOrderList(detail);
                                if (Response2.objGiftCardRedeemList != null && Response2.objGiftCardRedeemList.Count > 0)
                                {
                                    _objuserdetail.objRedeem = new List<Model_GiftCard_Redeem>();
                                    foreach (Model_GiftCard_Redeem redeemamt in Response2.objGiftCardRedeemList)
                                    {
                                        Model_GiftCard_Redeem _objredeemamt = new Model_GiftCard_Redeem();
                                        _objredeemamt.OrderNo = redeemamt.OrderNo;
                                        _objredeemamt.RedeemAmount = redeemamt.RedeemAmount;
                                        _objredeemamt.BalanceAmount = redeemamt.BalanceAmount;
                                        _objredeemamt.RedeemDate = redeemamt.RedeemDate;
                                        _objredeemamt.GiftCardAmount = redeemamt.GiftCardAmount;
                                        _objredeemamt.Id = redeemamt.Id;
                                        _objredeemamt.GiftCardId = redeemamt.GiftCardId;
                                        _objredeemamt.RedeemByCustomerId = redeemamt.RedeemByCustomerId;
                                        _objredeemamt.Status = redeemamt.Status;
                                        _objuserdetail.objRedeem.Add(_objredeemamt);

                                    }
                                }
                                else
                                    _objuserdetail.objRedeem = new List<Model_GiftCard_Redeem>();

                                _objreturn.objGiftCardOrderList.Add(_objuserdetail);

                            }

                        }
                        else
                        {
                            // An order with no purchase rows still appears in the history, with an
                            // empty rather than null list.
                            _objreturn.objGiftCardOrderList = new List<Model_GiftCard_Receiver>();
                        }


                        Response.objGiftCardOrderHistory.Add(_objreturn);
                    }
                    // The count of orders on this page, at most ten given the fixed limit.
                    Response.subTotalRecords = Response.objGiftCardOrderHistory.Count.ToString();
                    Response.status = "Success";
                    Response.errorMessage = "";
                }
                else
                {
                    Response.objGiftCardOrderHistory = new List<ResponseGiftCardOrderHistory>();
                    // Both counts are "0" when the page has no rows, and Status is "Failed" rather
                    // than "Success".
                    Response.subTotalRecords = "0";
                    Response.totalRecords = "0";
                    Response.status = "Failed";
                    Response.errorMessage = "No Record Found";
                }
            }
            catch (Exception)
            {
                // The exception is discarded without a log entry; the caller sees only the generic
                // message, empty lists and zero counts.
                Response.objGiftCardOrderHistory = new List<ResponseGiftCardOrderHistory>();
                Response.subTotalRecords = "0";
                Response.totalRecords = "0";
                Response.status = "Error";
                Response.errorMessage = "Something Went Wrong !!";
            }
            return Response;
        }
    }
}
