/*
 * Manages a store's offers for the merchant side: create, list, list by date range, update, switch
 * active status and read the available templates. Each method builds a MySqlParameter list and
 * calls one stored procedure (SP_Offer_Details, Get_Offer_Details, Get_Offer_Details_Datewise or
 * Update_offer_detail) through the MySqlHelper data layer. Results come back in a
 * Responseofferdetails wrapper holding a status, a message and either offer rows as Returnoffer or
 * template rows as templteDetils. Write methods catch exceptions and return an Error status, while
 * read methods let exceptions reach the caller.
 */
using Allarel.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySqlHelper = Allarel.Models.MySqlHelper;

namespace Allarel.BL.AppWebApi
{
    public class BL_RaltetiaOffers
    {
        /// <summary>
        /// The parameter list and DataSet are replaced at the start of every method that uses them,
        /// so no call depends on what a previous call left in them.
        /// </summary>
        List<MySqlParameter> _objListParam;
        MySqlHelper objDAL = new MySqlHelper();
        DataSet ds = new DataSet();

        /// <summary>
        /// Inserts a new offer through SP_Offer_Details action 1. Success is reported whenever the
        /// procedure call returns without an exception; its returned value is not checked.
        /// </summary>
        public Responseofferdetails AddOfferDetails(Returnoffer _objInput)
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@Storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@templeteid", _objInput.TempleteID));
                _objListParam.Add(new MySqlParameter("@Offerno", _objInput.Offer_No));
                _objListParam.Add(new MySqlParameter("@Offertitle", _objInput.Offer_Title));
                _objListParam.Add(new MySqlParameter("@Discount_Flat", _objInput.Discount_Flat));
                _objListParam.Add(new MySqlParameter("@Discount_Percentage", _objInput.Discount_Percentage));
                // Convert.ToDateTime turns a null input string into DateTime.MinValue and throws
                // on text it cannot parse; that exception lands in the catch below. Dates are sent
                // as year, month and day joined by the culture's time separator.
                _objListParam.Add(new MySqlParameter("@Exp_Date_From", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
                _objListParam.Add(new MySqlParameter("@Exp_Date_To", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));
                _objListParam.Add(new MySqlParameter("@Min_Order_Amount", _objInput.Min_Order_Amount));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@Max_Order", _objInput.Max_Order));
                _objListParam.Add(new MySqlParameter("@Max_Discount", _objInput.Max_Discount));
                _objListParam.Add(new MySqlParameter("@Is_Birthday_Offer", _objInput.Is_Birthday_Offer));
                objDAL.SP_Responce_return("SP_Offer_Details", _objListParam.ToArray());
                _objreturn.status = "Success";
                _objreturn.errormsg = "Record Saved Successfully !!";
                return _objreturn;
            }
            catch (Exception)
            {
                _objreturn.status = "Error";
                _objreturn.errormsg = "Something went wrong, Please try again !!";
                return _objreturn;
            }
        }

        /// <summary>
        /// Reads all templates through Get_Offer_Details action 3, which needs no store, offer or
        /// status values. With no rows the wrapper comes back with status, message and template
        /// list all null.
        /// </summary>
        public Responseofferdetails GetTemplteDetails()
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            templteDetils _objtemp = new templteDetils();
            List<templteDetils> _listtemp = new List<templteDetils>();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 3)); // cherck Template details
            // These three parameters are created with a type and no value, because action 3
            // ignores them.
            _objListParam.Add(new MySqlParameter("@Storeid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@Offerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@status", MySqlDbType.Decimal));
            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details", _objListParam.ToArray());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    _objtemp = new templteDetils();
                    _objtemp.tempid = Convert.ToString(dr["TemplteID"]);
                    _objtemp.tempname = Convert.ToString(dr["Template_Name"]);
                    _listtemp.Add(_objtemp);
                }
                _objreturn._objtemp = _listtemp;
                _objreturn.status = "Success";
                _objreturn.errormsg = "Record Found Successfully";
            }
            else
            {
                _objtemp = new templteDetils();
            }

            return _objreturn;
        }

        /// <summary>
        /// Lists every offer of one store through Get_Offer_Details action 1 and formats the values
        /// for display. Amounts are shown as currency text, dates as month/day/year, and the
        /// birthday flag as YES or NO.
        /// </summary>
        public Responseofferdetails GetofferDetails(Returnoffer _objInput)
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            Returnoffer _objreturnModel = new Returnoffer();
            List<Returnoffer> _listresult = new List<Returnoffer>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 1));
            _objListParam.Add(new MySqlParameter("@Storeid", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@Offerid", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("@status", MySqlDbType.Decimal));
            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details", _objListParam.ToArray());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    _objreturnModel = new Returnoffer();
                    _objreturnModel.Offer_No = Convert.ToString(dr["Offer_No"]);
                    _objreturnModel.Offer_Title = Convert.ToString(dr["Offer_Title"]);
                    // "{0:C}" formats the amount as currency in the server's current culture, so
                    // the result is display text and cannot be parsed back reliably as a number.
                    _objreturnModel.Discount_Flat = String.Format("{0:C}", dr["Discount_Flat"]);
                    _objreturnModel.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                    // Unlike the app-side list, these dates go through Convert.ToDateTime, so a
                    // NULL date column throws InvalidCastException; this method has no catch, so
                    // the exception reaches the caller.
                    _objreturnModel.Exp_Date_From = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Exp_Date_From"]));
                    _objreturnModel.Exp_Date_To = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Exp_Date_To"]));
                    _objreturnModel.Min_Order_Amount = String.Format("{0:C}", dr["Min_Order_Amount"]);
                    _objreturnModel.Status = Convert.ToString(dr["Status"]);
                    _objreturnModel.OfferID = Convert.ToString(dr["OfferID"]);
                    _objreturnModel.temp_Name = Convert.ToString(dr["Template_Name"]);
                    _objreturnModel.TempleteID = Convert.ToString(dr["TempleteID"]);
                    _objreturnModel.Max_Discount = String.Format("{0:C}", dr["Max_Discount"]);
                    _objreturnModel.Max_Order = Convert.ToString(dr["Max_Order"]);
                    _objreturnModel.Is_Birthday_Offer = Convert.ToString(dr["Is_Birthday_Offer"]);
                    // Only the exact text "1" becomes YES; 0, NULL (empty string) or any other
                    // value becomes NO.
                    if (_objreturnModel.Is_Birthday_Offer == "1")
                    {
                        _objreturnModel.Is_Birthday_Offer = "YES";
                    }
                    else
                    {
                        _objreturnModel.Is_Birthday_Offer = "NO";
                    }

                    _listresult.Add(_objreturnModel);
                }
                _objreturn._objreturn = _listresult;
                _objreturn.status = "Success";
                _objreturn.errormsg = "Record Found Successfully";
            }
            else
            {
                // An empty result returns a fresh wrapper whose status, message and lists are all
                // null, so callers must check status before reading _objreturn.
                _objreturn = new Responseofferdetails();
            }
            return _objreturn;
        }

        /// <summary>
        /// Same row mapping and display formatting as GetofferDetails, but the rows come from
        /// Get_Offer_Details_Datewise, filtered by store and the given from/to dates.
        /// </summary>
        public Responseofferdetails GetofferDetailsDatewise(Returnoffer _objInput)
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            Returnoffer _objreturnModel = new Returnoffer();
            List<Returnoffer> _listresult = new List<Returnoffer>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@storeid", _objInput.StoreID));
            // Both bounds are parsed from the Exp_Date_From and Exp_Date_To fields of the input
            // model; an unparseable value throws here, outside any catch.
            _objListParam.Add(new MySqlParameter("@fromdate", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
            _objListParam.Add(new MySqlParameter("@todate", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));
            ds = new DataSet();
            ds = objDAL.SP_DataSet_return("Get_Offer_Details_Datewise", _objListParam.ToArray());
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    _objreturnModel = new Returnoffer();
                    _objreturnModel.Offer_No = Convert.ToString(dr["Offer_No"]);
                    _objreturnModel.Offer_Title = Convert.ToString(dr["Offer_Title"]);
                    _objreturnModel.Discount_Flat = String.Format("{0:C}", dr["Discount_Flat"]);
                    _objreturnModel.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                    _objreturnModel.Exp_Date_From = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Exp_Date_From"]));
                    _objreturnModel.Exp_Date_To = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["Exp_Date_To"]));
                    _objreturnModel.Min_Order_Amount = String.Format("{0:C}", dr["Min_Order_Amount"]);
                    _objreturnModel.Status = Convert.ToString(dr["Status"]);
                    _objreturnModel.OfferID = Convert.ToString(dr["OfferID"]);
                    _objreturnModel.temp_Name = Convert.ToString(dr["Template_Name"]);
                    _objreturnModel.TempleteID = Convert.ToString(dr["TempleteID"]);
                    _objreturnModel.Max_Discount = String.Format("{0:C}", dr["Max_Discount"]);
                    _objreturnModel.Max_Order = Convert.ToString(dr["Max_Order"]);
                    _objreturnModel.Is_Birthday_Offer = Convert.ToString(dr["Is_Birthday_Offer"]);
                    if (_objreturnModel.Is_Birthday_Offer == "1")
                    {
                        _objreturnModel.Is_Birthday_Offer = "YES";
                    }
                    else
                    {
                        _objreturnModel.Is_Birthday_Offer = "NO";
                    }

                    _listresult.Add(_objreturnModel);
                }
                _objreturn._objreturn = _listresult;
                _objreturn.status = "Success";
                _objreturn.errormsg = "Record Found Successfully";
            }
            else
            {
                _objreturn = new Responseofferdetails();
            }
            return _objreturn;
        }
        /// <summary>
        /// Updates an existing offer through Update_offer_detail with the same fields as
        /// AddOfferDetails plus the offer ID.
        /// </summary>
        public Responseofferdetails UpdateOfferDetails(Returnoffer _objInput)
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@offerid", _objInput.OfferID)); // action for update
                _objListParam.Add(new MySqlParameter("@Storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@templeteid", _objInput.TempleteID));
                _objListParam.Add(new MySqlParameter("@Offerno", _objInput.Offer_No));
                _objListParam.Add(new MySqlParameter("@Offertitle", _objInput.Offer_Title));
                _objListParam.Add(new MySqlParameter("@Discount_Flat", _objInput.Discount_Flat));
                _objListParam.Add(new MySqlParameter("@Discount_Percentage", _objInput.Discount_Percentage));
                _objListParam.Add(new MySqlParameter("@Exp_Date_From", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_From))));
                _objListParam.Add(new MySqlParameter("@Exp_Date_To", String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.Exp_Date_To))));
                _objListParam.Add(new MySqlParameter("@Min_Order_Amount", _objInput.Min_Order_Amount));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                _objListParam.Add(new MySqlParameter("@Max_Order", _objInput.Max_Order));
                _objListParam.Add(new MySqlParameter("@Max_Discount", _objInput.Max_Discount));
                _objListParam.Add(new MySqlParameter("@Is_Birthday_Offer", _objInput.Is_Birthday_Offer));
                // Only a returned value of exactly 1 counts as success; 0, or any count above 1,
                // produces the Error message.
                int status = objDAL.SP_Responce_return("Update_offer_detail", _objListParam.ToArray());
                if (status == 1)
                {
                    _objreturn.status = "Success";
                    _objreturn.errormsg = "Record Saved Successfully !!";
                }
                else
                {
                    _objreturn.status = "Error";
                    _objreturn.errormsg = "Something went wrong, Please try again !!";
                }
                return _objreturn;

            }
            catch (Exception)
            {
                _objreturn.status = "Error";
                _objreturn.errormsg = "Something went wrong, Please try again !!";
                return _objreturn;
            }
        }
        /// <summary>
        /// Sets an offer's status through Get_Offer_Details action 2, identified by store and offer
        /// ID. Success is reported whenever the call returns without an exception.
        /// </summary>
        public Responseofferdetails ActiveDeactiveOfferDetails(Returnoffer _objInput)
        {
            Responseofferdetails _objreturn = new Responseofferdetails();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 2)); //Active /Deactivate offerr
                _objListParam.Add(new MySqlParameter("@Storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@Offerid", _objInput.OfferID));
                _objListParam.Add(new MySqlParameter("@status", _objInput.Status));
                objDAL.SP_Responce_return("Get_Offer_Details", _objListParam.ToArray());
                _objreturn.status = "Success";
                _objreturn.errormsg = "Record Saved Successfully !!";
                return _objreturn;
            }
            catch (Exception)
            {
                _objreturn.status = "Error";
                _objreturn.errormsg = "Something went wrong, Please try again !!";
                return _objreturn;
            }
        }
    }

    /// <summary>
    /// Every field is a string, so the same model carries raw input into the write methods and
    /// currency or date display text out of the read methods.
    /// </summary>
    public class Returnoffer
    {
        public String OfferID { get; set; }
        public string StoreID { get; set; }
        public string TempleteID { get; set; }
        public string Offer_No { get; set; }
        public string Offer_Title { get; set; }
        public string Discount_Flat { get; set; }
        public string Discount_Percentage { get; set; }
        public string Use_Multiple { get; set; }
        public string Exp_Date_From { get; set; }
        public string Exp_Date_To { get; set; }
        public string Min_Order_Amount { get; set; }
        public string Status { get; set; }
        public string temp_Name { get; set; }
        public string Max_Order { get; set; }
        public string Max_Discount { get; set; }
        public string Is_Birthday_Offer { get; set; }
        public string AuthKey { get; set; }
        public string AppKey { get; set; }
    }

    /// <summary>
    /// Only the list the request needs is filled: _objreturn holds offer rows from the offer reads,
    /// and _objtemp holds template rows from GetTemplteDetails.
    /// </summary>
    public class Responseofferdetails
    {
        public string status { get; set; }
        public string errormsg { get; set; }
        public List<Returnoffer> _objreturn { get; set; }
        public List<templteDetils> _objtemp { get; set; }
    }
    /// <summary>
    /// One template row: tempid comes from the TemplteID column and tempname from Template_Name.
    /// </summary>
    public class templteDetils
    {
        public string tempid { get; set; }
        public string tempname { get; set; }
    }
}
