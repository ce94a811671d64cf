/*
 * Stores and reads FAQ entries in the MySQL table faqquens for an admin screen and for a listing
 * of active entries. Writes go through ExecuteParameterized and filtered reads through
 * DataSetParameterized, and each of these opens its own connection from CommonMethods._ConStr;
 * unfiltered reads go through the MySqlHelper instance. Every public method returns a RootAdminFAQ
 * whose status is "Success" or "Failed". Read methods always set _objReturn to a list, which is
 * empty when nothing matched, so callers can iterate it without a null check. Write methods report
 * success once the statement runs, and any database exception propagates to the caller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data;
using System.ComponentModel.DataAnnotations;
using Allarel;

namespace Allarel.Models.AdminModel
{
    public class Adminfaq
    {
        /// <summary>
        /// Every read method overwrites this field, so after a call it holds only that call's
        /// result.
        /// </summary>
        DataSet _ds = new DataSet();
        /// <summary>
        /// Runs the unparameterized queries in GetFAQDetails and GetFaq through DataSet_return.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Inserts a new FAQ entry that starts active with Status '1'. Single quotes are stripped
        /// from both texts before binding, so "Don't" is stored as "Dont". A null Questions or
        /// Answers throws NullReferenceException at Replace before any database call. The result is
        /// always Success, because failures surface as exceptions from ExecuteParameterized rather
        /// than as a Failed status.
        /// </summary>
        public RootAdminFAQ AddFaq(Adminfaqs _objinput)
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            List<RootAdminFAQ> objlst = new List<RootAdminFAQ>();
            List<Adminfaq> objretlist = new List<Adminfaq>();
            _objinput.Questions = _objinput.Questions.Replace("'", "");
            _objinput.Answers = _objinput.Answers.Replace("'", "");
            string sqlquery = "insert into faqquens (Questions,Answers,Status)values(@Questions,@Answers,'1')";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@Questions", _objinput.Questions);
            parameters.Add("@Answers", _objinput.Answers);
            ExecuteParameterized(sqlquery, parameters);
            objret.status = "Success";
            objret.errormsg = "Record Saved Successfully !!";
            return objret;
        }

        /// <summary>
        /// Returns every FAQ row, active or not, copying QueID, Status, Questions and Answers as
        /// strings. Convert.ToString turns DBNull into an empty string. An empty table gives status
        /// Failed with an empty list rather than null.
        /// </summary>
        public RootAdminFAQ GetFAQDetails()
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            Adminfaqs _objreturn = new Adminfaqs();
            List<Adminfaqs> _objlstu = new List<Adminfaqs>();
            List<RootAdminFAQ> _objroot = new List<RootAdminFAQ>();
            string query = string.Empty;

            query = "select  * from faqquens";

            _ds = _objMysqlhelper.DataSet_return(query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow user in _ds.Tables[0].Rows)
                {

                    _objreturn = new Adminfaqs();
                    _objreturn.Questions = Convert.ToString(user["Questions"]);
                    _objreturn.QueID = Convert.ToString(user["QueID"]);
                    _objreturn.Status = Convert.ToString(user["Status"]);
                    _objreturn.Answers = Convert.ToString(user["Answers"]);
                    _objlstu.Add(_objreturn);
                }
                objret.status = "Success";
                objret.errormsg = "Records Found Successfully.";
                objret._objReturn = _objlstu;
            }
            else
            {
                objret.status = "Failed";
                objret.errormsg = "Records Not Found.";
                objret._objReturn = new List<Adminfaqs>();
            }
            return objret;
        }
        /// <summary>
        /// Looks up rows whose queID equals id, bound as a parameter. The result is still a list
        /// even for a single match. Zero matches give Failed with an empty list.
        /// </summary>
        public RootAdminFAQ GetFAQDetailsById(string id)
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            Adminfaqs _objreturn = new Adminfaqs();
            List<Adminfaqs> _objlstu = new List<Adminfaqs>();
            List<RootAdminFAQ> _objroot = new List<RootAdminFAQ>();
            string query = string.Empty;

            query = "select  * from faqquens where queID=@id";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@id", id);

            _ds = DataSetParameterized(query, parameters);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow user in _ds.Tables[0].Rows)
                {

                    _objreturn = new Adminfaqs();
                    _objreturn.Questions = Convert.ToString(user["Questions"]);
                    _objreturn.QueID = Convert.ToString(user["QueID"]);
                    _objreturn.Status = Convert.ToString(user["Status"]);
                    _objreturn.Answers = Convert.ToString(user["Answers"]);
                    _objlstu.Add(_objreturn);
                }
                objret.status = "Success";
                objret.errormsg = "Records Found Successfully.";
                objret._objReturn = _objlstu;
            }
            else
            {
                objret.status = "Failed";
                objret.errormsg = "Records Not Found.";
                objret._objReturn = new List<Adminfaqs>();
            }
            return objret;
        }


        /// <summary>
        /// Rewrites Questions and Answers of the row with the given QueID, stripping single quotes
        /// first as AddFaq does. The affected-row count is discarded, so an unknown QueID still
        /// returns Success with "Record Updated Successfully !!".
        /// </summary>
        public RootAdminFAQ updtefaq(Adminfaqs _objinput)
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            List<RootAdminFAQ> objlst = new List<RootAdminFAQ>();
            List<Adminfaq> objretlist = new List<Adminfaq>();
            string sqlquery = string.Empty;

            _objinput.Questions = _objinput.Questions.Replace("'", "");
            _objinput.Answers = _objinput.Answers.Replace("'", "");

            sqlquery = "UPDATE faqquens SET Questions =@Questions, Answers =@Answers where QueID=@QueID";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@Questions", _objinput.Questions);
            parameters.Add("@Answers", _objinput.Answers);
            parameters.Add("@QueID", _objinput.QueID);
            ExecuteParameterized(sqlquery, parameters);
            objret.status = "Success";
            objret.errormsg = "Record Updated Successfully !!";
            return objret;
        }

        /// <summary>
        /// Sets Status of one row to whatever value the caller passes, with no check on that value.
        /// GetFaq lists only rows with status 1, so this value decides whether GetFaq includes the
        /// entry.
        /// </summary>
        public RootAdminFAQ ActiveDeactivefaq(Adminfaqs _objinput)
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            List<RootAdminFAQ> objlst = new List<RootAdminFAQ>();
            List<Adminfaq> objretlist = new List<Adminfaq>();
            string sqlquery = string.Empty;
            sqlquery = "UPDATE faqquens SET Status =@Status where QueID=@QueID";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@Status", _objinput.Status);
            parameters.Add("@QueID", _objinput.QueID);
            ExecuteParameterized(sqlquery, parameters);
            objret.status = "Success";
            objret.errormsg = "Record Updated Successfully !!";
            return objret;
        }
        /// <summary>
        /// Returns only active rows (status=1) with Questions, Answers and a 1-based SrNo; QueID
        /// and Status are left unset. With three active rows the SrNo values are "1", "2" and "3".
        /// The query has no ORDER BY, so the numbering follows whatever row order MySQL returns.
        /// </summary>
        public RootAdminFAQ GetFaq()
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            Adminfaqs _objreturn = new Adminfaqs();
            List<Adminfaqs> _objlstu = new List<Adminfaqs>();
            List<RootAdminFAQ> _objroot = new List<RootAdminFAQ>();
            int srNo = 1;
            string query = string.Empty;

            query = "select  * from faqquens where status=1";

            _ds = _objMysqlhelper.DataSet_return(query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow user in _ds.Tables[0].Rows)
                {

                    _objreturn = new Adminfaqs();
                    _objreturn.Questions = Convert.ToString(user["Questions"]);
                    _objreturn.Answers = Convert.ToString(user["Answers"]);
                    _objreturn.SrNo = srNo.ToString();
                    srNo++;
                    _objlstu.Add(_objreturn);
                }
                objret.status = "Success";
                objret.errormsg = "Records Found Successfully.";
                objret._objReturn = _objlstu;
            }
            else
            {
                objret.status = "Failed";
                objret.errormsg = "Records Not Found.";
                objret._objReturn = new List<Adminfaqs>();
            }
            return objret;
        }
        /// <summary>
        /// Substring search on Questions across all rows regardless of status. The input is wrapped
        /// in % on both sides, so "ship" becomes "%ship%". A null search concatenates as empty and
        /// gives "%%", which matches every non-null question. A % or _ typed by the user acts as a
        /// LIKE wildcard, because it is not escaped.
        /// </summary>
        public RootAdminFAQ GetSearchFAQDetail(Adminfaqs _objinput)
        {
            RootAdminFAQ objret = new RootAdminFAQ();
            Adminfaqs _objreturn = new Adminfaqs();
            List<Adminfaqs> _objlstu = new List<Adminfaqs>();
            List<RootAdminFAQ> _objroot = new List<RootAdminFAQ>();
            string query = string.Empty;

            query = "select  * from faqquens where Questions like @search";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@search", "%" + _objinput.search + "%");

            _ds = DataSetParameterized(query, parameters);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow user in _ds.Tables[0].Rows)
                {

                    _objreturn = new Adminfaqs();
                    _objreturn.Questions = Convert.ToString(user["Questions"]);
                    _objreturn.QueID = Convert.ToString(user["QueID"]);
                    _objreturn.Status = Convert.ToString(user["Status"]);
                    _objreturn.Answers = Convert.ToString(user["Answers"]);
                    _objlstu.Add(_objreturn);
                }
                objret.status = "Success";
                objret.errormsg = "Records Found Successfully.";
                objret._objReturn = _objlstu;
            }
            else
            {
                objret.status = "Failed";
                objret.errormsg = "Records Not Found.";
                objret._objReturn = new List<Adminfaqs>();
            }
            return objret;
        }

        /// <summary>
        /// Runs a parameterized SELECT on a fresh connection and returns the filled DataSet.
        /// MySqlDataAdapter.Fill opens and closes the connection itself, so no Open call is needed.
        /// AddWithValue infers each parameter's database type from its .NET value. The command and
        /// connection are disposed when the using blocks end.
        /// </summary>
        private DataSet DataSetParameterized(string query, Dictionary<string, object> parameters)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
            }
            return ds;
        }

        /// <summary>
        /// Runs a parameterized INSERT or UPDATE on its own connection and discards the
        /// affected-row count, so callers cannot tell whether any row changed. Unlike the fill
        /// path, the connection has to be opened explicitly before ExecuteNonQuery; disposal at the
        /// end of the using closes it.
        /// </summary>
        private void ExecuteParameterized(string query, Dictionary<string, object> parameters)
        {
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

    }


    /// <summary>
    /// Flat record of order, commission, fee and charge values, all held as strings, so any
    /// arithmetic or date handling needs parsing by the code that uses it. Nothing in this file
    /// reads or writes it.
    /// </summary>
    public class DoorDash_Summary
    {
        public string Id { get; set; }
        public string Start_Date { get; set; }
        public string End_Date { get; set; }
        public string Delivery_Date { get; set; }
        public string Cancellation_Date { get; set; }
        public string Doordash_Id { get; set; }
        public string Delivery_Id { get; set; }
        public string Drive_Order_Id { get; set; }
        public string StoreId { get; set; }
        public string Is_Return_Delivery { get; set; }
        public string Order_Total { get; set; }
        public string Commision_Total { get; set; }
        public string Commision_Tax { get; set; }
        public string Adjustment { get; set; }
        public string Cash_Adjustment { get; set; }
        public string Dasher_Tip { get; set; }
        public string Aggregator_Fee { get; set; }
        public string Acceptance_Rate_Fee { get; set; }
        public string Total_Charge { get; set; }
        public string Notes { get; set; }
        public string OrderNo { get; set; }
        public string AdminCharge { get; set; }
        public string AdminTotalCharge { get; set; }
        public string StoreCharge { get; set; }
        public string StoreTotalCharge { get; set; }
    }
}
