/*
 * Stores and reads a store's discount offers through stored procedures, taking the store from the
 * session's StoreID value instead of from the caller. Insert, update and status changes build a
 * parameter list from a Returnoffer and return only a fixed success or error message in a
 * Responseofferdetails. The three readers turn each row of the first result table into display
 * strings: money as culture currency text, dates as month/day/year and the birthday flag as YES or
 * NO. SP_Offer_Details and Get_Offer_Details each serve several methods, told apart by the
 * @_action code each one passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Allarel.BL.AppWebApi;
using MySql.Data.MySqlClient;
using System.Data;
namespace Allarel.Models.StoreDetals
{
    /// <summary>
    /// Every method replaces the parameter list, and each reader also replaces the DataSet, before
    /// using them, so nothing from an earlier call carries over.
    /// </summary>
    public class OfferDetails
    {
        /// <summary>
        /// Runs every stored procedure call made by this class.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        List<MySqlParameter> _objListParam = null;
        DataSet ds = new DataSet();
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Saves a new offer under the session store with action 1 of SP_Offer_Details and always
        /// sends status 1. Any exception, such as a date string Convert.ToDateTime cannot parse, is
        /// caught and becomes the Error response, so callers see only a status and a message.
        /// </summary>
        public Responseofferdetails InsertOfferDetils(Returnoffer _objInput)
        {
            Responseofferdetails Obj = new Responseofferdetails();
            try
            {
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                // Convert.ToInt32 turns a missing session value into 0, so with no StoreID in
                // session the offer is sent with store 0.
                int storeid = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@Storeid", storeid));
                _objListParam.Add(new MySqlParameter("@templeteid", _objInput.TempleteID));
                _objListParam.Add(new MySqlParameter("@Offerno", _objInput.Offer_No));
                _objListParam.Add(new MySqlParameter("@Offertitle", _objInput.Offer_Title));
                _objListParam.Add(new MySqlParameter("@Discount_Flat", _objInput.Discount_Flat));
                _objListParam.Add(new MySqlParameter("@Discount_Percentage", _objInput.Discount_Percentage));
                // Dates are parsed with the current culture and sent as year, month and day joined
                // by colons, as string parameters rather than date values; a null string becomes
                // DateTime.MinValue.
                _objListParam.Add(new MySqlParameter("@Exp_Date_From", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
                _objListParam.Add(new MySqlParameter("@Exp_Date_To", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));
                _objListParam.Add(new MySqlParameter("@Min_Order_Amount", _objInput.Min_Order_Amount));
                _objListParam.Add(new MySqlParameter("@status", 1));
                _objListParam.Add(new MySqlParameter("@Max_Order", _objInput.Max_Order));
                _objListParam.Add(new MySqlParameter("@Max_Discount", _objInput.Max_Discount));
                _objListParam.Add(new MySqlParameter("@Is_Birthday_Offer", _objInput.Is_Birthday_Offer));

                // The response is Success as soon as this call returns, whatever integer commandid
                // receives.
                int commandid = objDAL.SP_Responce_return("SP_Offer_Details", _objListParam.ToArray());
                Obj.status = "Success";
                Obj.errormsg = "Record Saved Successfully !!";
                return Obj;

            }
            catch (Exception ex)
            {
                Obj.status = "Error";
                Obj.errormsg = "Something went wrong, Please try again !!";
                return Obj;
            }
        }
        /// <summary>
        /// Lists every offer of the session store through action 4 of Get_Offer_Details. When the
        /// first table has no rows, a fresh Responseofferdetails comes back with no status, message
        /// or list set here, so callers must treat an unset status as no data. There is no
        /// try/catch, so database and conversion errors reach the caller.
        /// </summary>
        public Responseofferdetails GetofferDetails()
        {
            Responseofferdetails objResponse = new Responseofferdetails();
            Returnoffer _objreturn = new Returnoffer();
            List<Returnoffer> offeretails = new List<Returnoffer>();
            long storeid = 0;
            // A missing StoreID leaves storeid at 0 instead of throwing.
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("@_action", 4));
            _objListParam.Add(new MySqlParameter("@Storeid", storeid));
            // @Offerid and @status are given a type but no value; this action is driven by the
            // store alone.
            _objListParam.Add(new MySqlParameter("@Offerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@status", MySqlDbType.Decimal));

            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details", _objListParam.ToArray());
            // Only the first table is read; a DataSet with no tables would throw here.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rw in ds.Tables[0].Rows)
                {
                    _objreturn = new Returnoffer();
                    _objreturn.Offer_No = Convert.ToString(rw["Offer_No"]);
                    _objreturn.Offer_Title = Convert.ToString(rw["Offer_Title"]);
                    // {0:C} uses the current culture's currency format, e.g. 5 becomes "$5.00"
                    // under an en-US culture, so these fields come back as display text, not
                    // numbers.
                    _objreturn.Discount_Flat = string.Format("{0:C}", rw["Discount_Flat"]);
                    _objreturn.Discount_Percentage = Convert.ToString(rw["Discount_Percentage"]);
                    // Dates come back as month/day/year, a different layout from the colon form
                    // used when saving.
                    _objreturn.Exp_Date_From = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(rw["Exp_Date_From"]));
                    _objreturn.Exp_Date_To = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(rw["Exp_Date_To"]));
                    _objreturn.Min_Order_Amount = string.Format("{0:C}", rw["Min_Order_Amount"]);
                    _objreturn.Status = Convert.ToString(rw["Status"]);
                    _objreturn.OfferID = Convert.ToString(rw["OfferID"]);
                    _objreturn.temp_Name = Convert.ToString(rw["Template_Name"]);
                    _objreturn.TempleteID = Convert.ToString(rw["TempleteID"]);
                    _objreturn.Max_Discount = string.Format("{0:C}", rw["Max_Discount"]);
                    _objreturn.Max_Order = Convert.ToString(rw["Max_Order"]);
                    _objreturn.Is_Birthday_Offer = Convert.ToString(rw["Is_Birthday_Offer"]);
                    // Only the exact text "1" maps to YES; "0", other text, and a DBNull value
                    // (which converts to an empty string) all show as NO.
                    if (_objreturn.Is_Birthday_Offer == "1")
                    {
                        _objreturn.Is_Birthday_Offer = "YES";
                    }
                    else
                    {
                        _objreturn.Is_Birthday_Offer = "NO";
                    }
                    offeretails.Add(_objreturn);
                }
                objResponse._objreturn = offeretails;
                objResponse.status = "Success";
                objResponse.errormsg = "Record Found Successfully";
            }
            else
            {
                objResponse = new Responseofferdetails();
            }
            return objResponse;
        }
        /// <summary>
        /// Uses the same row mapping as GetofferDetails, but rows come from
        /// Get_Offer_Details_Datewise with the input's Exp_Date_From and Exp_Date_To as the range
        /// and no action code. Empty results again give a response with nothing set.
        /// </summary>
        public Responseofferdetails GetofferDetailsdtewise(Returnoffer _objInput )
        {
            Responseofferdetails objResponse = new Responseofferdetails();
            Returnoffer _objreturn = new Returnoffer();
            List<Returnoffer> offertails = new List<Returnoffer>();
            long storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();
            // The parameter names here, @storeid, @fromdate and @todate, differ from those passed
            // to Get_Offer_Details.
            _objListParam.Add(new MySqlParameter("@storeid", storeid));
            // Both bounds use the colon-separated form of the insert; an unparseable string throws
            // and is not caught.
            _objListParam.Add(new MySqlParameter("@fromdate", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
            _objListParam.Add(new MySqlParameter("@todate", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));

            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details_Datewise", _objListParam.ToArray());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rw in ds.Tables[0].Rows)
                {
                    _objreturn = new Returnoffer();
                    _objreturn.Offer_No = Convert.ToString(rw["Offer_No"]);
                    _objreturn.Offer_Title = Convert.ToString(rw["Offer_Title"]);
                    _objreturn.Discount_Flat =string.Format("{0:C}", rw["Discount_Flat"]);
                    _objreturn.Discount_Percentage = Convert.ToString(rw["Discount_Percentage"]);
                    _objreturn.Exp_Date_From = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(rw["Exp_Date_From"]));
                    _objreturn.Exp_Date_To = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(rw["Exp_Date_To"]));
                    _objreturn.Min_Order_Amount = string.Format("{0:C}", rw["Min_Order_Amount"]);
                    _objreturn.Status = Convert.ToString(rw["Status"]);
                    _objreturn.OfferID = Convert.ToString(rw["OfferID"]);
                    _objreturn.temp_Name = Convert.ToString(rw["Template_Name"]);
                    _objreturn.TempleteID = Convert.ToString(rw["TempleteID"]);
                    _objreturn.Max_Discount = string.Format("{0:C}", rw["Max_Discount"]);
                    _objreturn.Max_Order = Convert.ToString(rw["Max_Order"]);
                    _objreturn.Is_Birthday_Offer = Convert.ToString(rw["Is_Birthday_Offer"]);
                    if (_objreturn.Is_Birthday_Offer == "1")
                    {
                        _objreturn.Is_Birthday_Offer = "YES";
                    }
                    else
                    {
                        _objreturn.Is_Birthday_Offer = "NO";
                    }
                    offertails.Add(_objreturn);
                }
                objResponse._objreturn = offertails;
                objResponse.status = "Success";
                objResponse.errormsg = "Record Found Successfully";
            }
            else
            {
                objResponse = new Responseofferdetails();
            }
            return objResponse;
        }
        public Responseofferdetails gettempdetail()
        {
            Responseofferdetails objResponse = new Responseofferdetails();
            templteDetils _objreturn = new templteDetils();
            List<templteDetils> templatedetails = new List<templteDetils>();

            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("@_action", 3));
            _objListParam.Add(new MySqlParameter("@Storeid",MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@Offerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@status", MySqlDbType.Decimal));

            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details", _objListParam.ToArray());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow rw in ds.Tables[0].Rows)
                {
                    _objreturn = new templteDetils();
                    // Column names must match the result of action 3 exactly; a name missing from
                    // the table makes the DataRow indexer throw.
                    _objreturn.tempid = Convert.ToString(rw["TemplteID"]);
                    _objreturn.tempname = Convert.ToString(rw["Template_Name"]);
                    templatedetails.Add(_objreturn);
                }
                objResponse._objtemp = templatedetails;
                objResponse.status = "Success";
                objResponse.errormsg = "Record Found Successfully";
            }
            else
            {
                _objreturn = new templteDetils();
                
            }
            return objResponse;
        }
        /// <summary>
        /// Rewrites an existing offer through Update_offer_detail, keyed by OfferID and the session
        /// store, and passes status 1 whatever the offer's current status is. Error handling and
        /// messages are the same as in InsertOfferDetils.
        /// </summary>
        public Responseofferdetails UpdteOfferDetils(Returnoffer _objInput)
        {
            Responseofferdetails Obj = new Responseofferdetails();
            try
            {
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                int storeid = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);

                _objListParam = new List<MySqlParameter>();
                // No @_action is sent here; @offerid identifies the offer.
                _objListParam.Add(new MySqlParameter("@offerid", _objInput.OfferID));
                _objListParam.Add(new MySqlParameter("@Storeid", storeid));
                _objListParam.Add(new MySqlParameter("@templeteid", _objInput.TempleteID));
                _objListParam.Add(new MySqlParameter("@Offerno", _objInput.Offer_No));
                _objListParam.Add(new MySqlParameter("@Offertitle", _objInput.Offer_Title));
                _objListParam.Add(new MySqlParameter("@Discount_Flat", _objInput.Discount_Flat));
                _objListParam.Add(new MySqlParameter("@Discount_Percentage", _objInput.Discount_Percentage));
                _objListParam.Add(new MySqlParameter("@Exp_Date_From", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
                _objListParam.Add(new MySqlParameter("@Exp_Date_To", string.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));
                _objListParam.Add(new MySqlParameter("@Min_Order_Amount", _objInput.Min_Order_Amount));
                _objListParam.Add(new MySqlParameter("@status", 1));
                _objListParam.Add(new MySqlParameter("@Max_Order", _objInput.Max_Order));
                _objListParam.Add(new MySqlParameter("@Max_Discount", _objInput.Max_Discount));
                _objListParam.Add(new MySqlParameter("@Is_Birthday_Offer", _objInput.Is_Birthday_Offer));

                // The helper's return value is not read; any call that completes counts as saved.
                objDAL.SP_Responce_return("Update_offer_detail", _objListParam.ToArray());
                Obj.status = "Success";
                Obj.errormsg = "Record Saved Successfully !!";
                return Obj;

            }
            catch (Exception ex)
            {
                Obj.status = "Error";
                Obj.errormsg = "Something went wrong, Please try again !!";
                return Obj;
            }
        }
        /// <summary>
        /// Sets one offer's status with action 2 of Get_Offer_Details, within the session store,
        /// and uses the write helper SP_Responce_return on the procedure the readers query. It
        /// returns the same fixed success or error messages as the other writes.
        /// </summary>
        public Responseofferdetails activedeactivedetails(Returnoffer _objInput)
        {
            Responseofferdetails Obj = new Responseofferdetails();
            try
            {
                int UserId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
                int storeid = Convert.ToInt32(HttpContext.Current.Session["StoreID"]);

                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("@_action", 2));
                _objListParam.Add(new MySqlParameter("@Storeid", storeid)); 
                _objListParam.Add(new MySqlParameter("@Offerid", _objInput.OfferID));
                // Status is passed as given, so the caller decides the new value.
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));

                objDAL.SP_Responce_return("Get_Offer_Details", _objListParam.ToArray());
                Obj.status = "Success";
                Obj.errormsg = "Record Saved Successfully !!";
                return Obj;

            }
            catch (Exception ex)
            {
                Obj.status = "Error";
                Obj.errormsg = "Something went wrong, Please try again !!";
                return Obj;
            }
        }
    }
}
