/*
 * Lists POS data-upload status for a date. DBPosDataUpload.Get reads the current store id from the
 * web session, falling back to 0 when none is set, calls SP_Report_POSDataUpload with the escaped
 * date and that id, and maps each row to a PosDataUpload. All fields are returned as display
 * strings, and failures are logged and reported through the Response status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace Allarel.Models.Reports
{
    /// <summary>
    /// One POS terminal's upload status for the requested date, with every value kept as text.
    /// </summary>
    public class PosDataUpload
    {
        public string PosId { get; set; }
        public string StoreName { get; set; }
        public string UploadDate { get; set; }
        public string IsUploaded { get; set; }
        public string NoOfUpload { get; set; }
    }

    public class DBPosDataUpload
    {
        /// <summary>
        /// Always returns a Response; the list is non-null on success, whether or not rows were
        /// found.
        /// </summary>
        public Response<PosDataUpload> Get(string stDate)
        {
            Response<PosDataUpload> response = new Response<PosDataUpload>();
            MySqlHelper objMySql = new MySqlHelper();
            try
            {
                // With no StoreID in the session the store id stays 0, and that value is passed to
                // the procedure as-is.
                long StoreId = 0;
                // Needs a live request: HttpContext.Current is dereferenced here, and outside a
                // request the resulting exception is caught below as an error.
                if (HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreId = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
                }
                DataTable dt = new DataTable();
                // The date is escaped and quoted, with null turned into an empty string, and the
                // store id is spliced in as a number.
                dt = objMySql.DataTable_return("call SP_Report_POSDataUpload('" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(stDate ?? "") + "'," + StoreId + ")");
                if (dt.Rows.Count > 0)
                {
                    response._objReturn = new List<PosDataUpload>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        PosDataUpload UpLoad = new PosDataUpload();
                        UpLoad.PosId = Convert.ToString(dr["Posid"]);
                        UpLoad.StoreName = Convert.ToString(dr["StoreName"]);
                        // A missing upload date stays blank instead of failing the conversion;
                        // otherwise it is shown month first, for example "03/07/2024".
                        UpLoad.UploadDate = string.IsNullOrEmpty(Convert.ToString(dr["UploadDate"])) ? "" : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(Convert.ToString(dr["UploadDate"])));
                        UpLoad.IsUploaded = Convert.ToString(dr["IsUploaded"]);
                        UpLoad.NoOfUpload = Convert.ToString(dr["NumberUploaded"]);
                        response._objReturn.Add(UpLoad);
                    }
                    response.status = "Success";
                }
                else
                {
                    // No rows is still a success, with an empty list rather than null.
                    response.status = "Success";
                    response._objReturn = new List<PosDataUpload>();
                }
            }
            catch (Exception ex)
            {
                // Logged through the panel variant of the error log, and the caller sees only the
                // generic message.
                CommonMethods.ErrorLogEntryPanel("DBPosDataUpload", "Get", ex.Message, "0", "0", "Admin Panel");
                response.status = "Error";
                response.errorMessage = "Something Went Wrong";
            }

            return response;
        }
    }
    
}
