/*
 * Reads, adds, changes and removes a store's discount coupons in tbl_coupon_master. Reading goes
 * through a stored procedure and turns each row into display strings: month/day/year dates,
 * currency amounts and a percent sign. Saving, updating and deleting build SQL text in which
 * string values pass through EscapeSql. Saving takes the store from the session and refuses a code
 * that matches an active, unexpired coupon of that store. Save and update write either a flat or a
 * percent discount, depending on whether DiscountFlat is filled, and every write reports back
 * through a ResponseConform status and message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;


using Newtonsoft.Json;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class DbActionCouponCodeDetail
    {
        private DbStoreProductDetails _objStoreProduct = new DbStoreProductDetails();

        /// <summary>
        /// _ds and _objListParam are reassigned at the start of each method that uses them, so they
        /// carry nothing from one call to the next.
        /// </summary>
        DataSet _ds;
        List<MySqlParameter> _objListParam;
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Null becomes an empty string before escaping, so a missing field is written as '' rather
        /// than failing; the result is meant to sit inside single quotes in the query text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }

        /// <summary>
        /// Returns one entry per coupon row of the given store, in the order the procedure yields
        /// them; with no rows the list comes back empty.
        /// </summary>
        public List<_StoreCouponCodeDetails> GetCouponCodeDetails(long _StoreID)
        {
            _StoreCouponCodeDetails _objStoreCouponCode = new _StoreCouponCodeDetails();
            List<_StoreCouponCodeDetails> _objstoreCouponCodeList = new List<_StoreCouponCodeDetails>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("storeID", _StoreID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_StorePanel_Coupon_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow r in _ds.Tables[0].Rows)
                {
                    _objStoreCouponCode.StoreID = r["StoreID"].ToString();
                    _objStoreCouponCode.CouponCodeID = r["CouponID"].ToString();
                    // An empty date column is kept as an empty string instead of being parsed;
                    // otherwise it is shown as month/day/year, where the slash follows the current
                    // culture's date separator.
                    if (r["Exp_Date_From"].ToString() != "")
                    {
                        _objStoreCouponCode.ExpDateFrom = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(r["Exp_Date_From"]));
                    }
                    else
                    {
                        _objStoreCouponCode.ExpDateFrom = string.Empty;
                    }
                    if (r["Exp_Date_To"].ToString() != "")
                    {
                        _objStoreCouponCode.ExpDateTo = String.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(r["Exp_Date_To"]));
                    }
                    else
                    {
                        _objStoreCouponCode.ExpDateTo = string.Empty;
                    }
                    _objStoreCouponCode.CouponTitle = r["Coupon_Title"].ToString();
                    _objStoreCouponCode.CouponCode = r["Coupon_No"].ToString();
                    // A blank flat discount or minimum order counts as 0 before currency
                    // formatting, so 12.5 becomes $12.50 under a US culture and blank becomes
                    // $0.00. The percent column is converted directly, so 15 becomes 15%.
                    _objStoreCouponCode.DiscountFlat = String.Format("{0:C}", Convert.ToDouble(r["Discount_Flat"].ToString() == "" ? "0" : r["Discount_Flat"].ToString()));
                    _objStoreCouponCode.DiscountPercent = String.Format("{0}%", Convert.ToDouble(r["Discount_Percent"].ToString()));
                    _objStoreCouponCode.MinOrderAmount = String.Format("{0:C}", Convert.ToDouble(r["Min_Order_Amount"].ToString() == "" ? "0" : r["Min_Order_Amount"].ToString()));
                    _objStoreCouponCode.UseMultiple = r["Use_Multiple"].ToString();
                    _objStoreCouponCode.CoupanStatus = r["Status"].ToString();
                    // Both keys are set to empty strings on every returned coupon, and each row
                    // carries Success and OK.
                    _objStoreCouponCode.AppKey = string.Empty;
                    _objStoreCouponCode.AuthKey = string.Empty;
                    _objStoreCouponCode.status = "Success";
                    _objStoreCouponCode.errorMessage = "OK";
                    _objstoreCouponCodeList.Add(_objStoreCouponCode);
                    // A fresh object replaces the one just added, so the next row does not
                    // overwrite an entry already in the list.
                    _objStoreCouponCode = new _StoreCouponCodeDetails();
                }
            }
            else
            {
                _objStoreCouponCode.status = "Failed";
                _objStoreCouponCode.errorMessage = "Coupon Not Found.";
            }
            return _objstoreCouponCodeList;
        }
        /// <summary>
        /// Expects a logged-in store in the session; without StoreID the store id stays 0, and both
        /// the duplicate check and the insert use 0.
        /// </summary>
        public ResponseConform SaveCouponCodeDetails(_StoreCouponCodeDetails _objInput)
        {

            ResponseConform _objResponse = new ResponseConform();
            Int64 _StoreID = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                _StoreID = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            // The duplicate check ignores whitespace on both sides. Input 'SAVE 10' becomes SAVE10
            // and matches a stored 'SAVE10' or 'SAVE 10', since MySQL replace strips the spaces.
            // Only coupons with Status=1 whose end date is today or later block the new code, so
            // an expired or inactive code can be used again.
            string _saveQuery = "Select * from tbl_coupon_master where StoreID=" + _StoreID.ToString() + " and replace(Coupon_No,' ','')='" + EscapeSql(Regex.Replace(_objInput.CouponCode, @"\s+", "")) + "' and Status=1 and date(Exp_Date_To) >= date(now())";
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_saveQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objResponse.status = "Failed";
                _objResponse.errorMessage = "Coupon Code Already Exists !!";
            }
            else
            {
                string _inserQuery = string.Empty;
                // A non-empty DiscountFlat selects the flat-discount insert; otherwise
                // DiscountPercent is written. Each insert names only one of the two discount
                // columns.
                if (_objInput.DiscountFlat != string.Empty && _objInput.DiscountFlat != null)
                {
                    // Dates are parsed with Convert.ToDateTime under the current culture and
                    // rewritten as yyyy-MM-dd; an unparsable date or MinOrderAmount throws before
                    // any SQL runs. The new coupon starts with Status 1, and the code is stored as
                    // typed, spaces included.
                    _inserQuery = "insert into tbl_coupon_master(StoreID,Coupon_No,Coupon_Title,Discount_Flat,Use_Multiple,Exp_Date_From,Exp_Date_To,Status,Min_Order_Amount) values(" + _StoreID.ToString() + ",'" + EscapeSql(_objInput.CouponCode) + "','" + EscapeSql(_objInput.CouponTitle) + "','" + EscapeSql(_objInput.DiscountFlat) + "','" + EscapeSql(_objInput.UseMultiple) + "','" + String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateFrom)) + "','" + String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateTo)) + "',1," + Convert.ToDecimal(_objInput.MinOrderAmount).ToString() + ")";

                }
                else
                {
                    _inserQuery = "insert into tbl_coupon_master(StoreID,Coupon_No,Coupon_Title,Discount_Percent,Use_Multiple,Exp_Date_From,Exp_Date_To,Status,Min_Order_Amount) values(" + _StoreID.ToString() + ",'" + EscapeSql(_objInput.CouponCode) + "','" + EscapeSql(_objInput.CouponTitle) + "','" + EscapeSql(_objInput.DiscountPercent) + "','" + EscapeSql(_objInput.UseMultiple) + "','" + String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateFrom)) + "','" + String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objInput.ExpDateTo)) + "',1," + Convert.ToDecimal(_objInput.MinOrderAmount).ToString() + ")";
                }
                // The count returned by the insert is not read; the response says Success once the
                // call returns.
                int i = _objMysqlhelper.ExecuteNonQuery_IUD(_inserQuery);
                _objResponse.status = "Success";
                _objResponse.errorMessage = "Data Successfully Saved";
            }
            return _objResponse;
        }
        /// <summary>
        /// The row to change is picked by CouponID alone, with no store in the condition.
        /// </summary>
        public ResponseConform UpdateCouponCodeDetails(_StoreCouponCodeDetails _objInput)
        {
            // The caller's ExpDateFrom and ExpDateTo are overwritten with year:month:day text, so
            // after this call the input object no longer holds the dates it was passed.
            _objInput.ExpDateFrom = String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.ExpDateFrom));
            _objInput.ExpDateTo = String.Format("{0:yyyy:MM:dd}", Convert.ToDateTime(_objInput.ExpDateTo));
            string _updateQuery = "";
            ResponseConform _objResponse = new ResponseConform();
            long _CouponID = Convert.ToInt64(_objInput.CouponCodeID);
            // Whichever discount kind is written, the other is set to 0, so a coupon switched from
            // percent to flat does not keep its old percent.
            if (_objInput.DiscountFlat != string.Empty && _objInput.DiscountFlat != null)
                _updateQuery = "update tbl_coupon_master set Coupon_No='" + EscapeSql(_objInput.CouponCode) + "',Coupon_Title='" + EscapeSql(_objInput.CouponTitle) + "',Discount_Flat='" + EscapeSql(_objInput.DiscountFlat) + "',Discount_Percent=0,Use_Multiple='" + EscapeSql(_objInput.UseMultiple) + "',Exp_Date_From='" + _objInput.ExpDateFrom + "',Exp_Date_To='" + _objInput.ExpDateTo + "',Min_Order_Amount='" + EscapeSql(_objInput.MinOrderAmount) + "' where CouponID=" + _CouponID.ToString();
            else
                _updateQuery = "update tbl_coupon_master set Coupon_No='" + EscapeSql(_objInput.CouponCode) + "',Coupon_Title='" + EscapeSql(_objInput.CouponTitle) + "',Discount_Percent='" + EscapeSql(_objInput.DiscountPercent) + "',Discount_Flat=0,Use_Multiple='" + EscapeSql(_objInput.UseMultiple) + "',Exp_Date_From='" + _objInput.ExpDateFrom + "',Exp_Date_To='" + _objInput.ExpDateTo + "',Min_Order_Amount='" + EscapeSql(_objInput.MinOrderAmount) + "' where CouponID=" + _CouponID.ToString();
            int i = _objMysqlhelper.ExecuteNonQuery_IUD(_updateQuery);
            // Success needs a reported count of exactly one; an unknown CouponID gives 0 and
            // Failed.
            if (i == 1)
            {
                _objResponse.status = "Success";
                _objResponse.errorMessage = "Data Updated Successfully";
            }
            else
            {
                _objResponse.status = "Failed";
                _objResponse.errorMessage = "Data Not Updated";
            }
            return _objResponse;
        }
        /// <summary>
        /// Removes the coupon row by id alone, with no store condition; the id is a long, so it
        /// goes into the query without quoting.
        /// </summary>
        public ResponseConform DeleteCouponCode(long _CouponCodeID)
        {
            ResponseConform _objResponce = new ResponseConform();
            string _delQuery = "delete from tbl_coupon_master where CouponID =" + _CouponCodeID.ToString();
            int i = _objMysqlhelper.ExecuteNonQuery_IUD(_delQuery);
            // Any count other than one is reported as Failed, including 0 for an id that does not
            // exist.
            if (i == 1)
            {
                _objResponce.status = "Success";
                _objResponce.errorMessage = "Data Deleted Successfully";
            }
            else
            {
                _objResponce.status = "Failed";
                _objResponce.errorMessage = "Data Not Deleted";
            }
            return _objResponce;
        }
    }
}
