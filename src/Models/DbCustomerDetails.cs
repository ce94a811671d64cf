/*
 * Lists a store's customers with a blocked flag, and adds or removes customers on the store's
 * block list. The store comes from the StoreID session value, or 0 when it is absent. The block
 * list is one comma-separated string of customer IDs in the BlkCustList column of tbl_storemaster.
 * GetCustomerDetails reads that string to set IsBlock, and _BlockCustomer rewrites it.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    public class DbCustomerDetails
    {
        MySqlHelper _objMysqlhelper = new MySqlHelper();
        DataSet _ds;
        string _query;
        List<MySqlParameter> _objListParam;

        public List<StoreCustomerDetails> GetCustomerDetails()
        {
            long storeid = 0;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            StoreCustomerDetails customer_Obj = new StoreCustomerDetails();
            List<StoreCustomerDetails> customerlist = new List<StoreCustomerDetails>();
            _query = "select * from tbl_customer_master where storeid = "+ storeid .ToString();
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_query);
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                // The block list is re-read once for every customer row.
                _query = "select BlkCustList from  tbl_storemaster where StoreID="+ storeid.ToString() ;
                DataSet _dsget = new DataSet();
                _dsget = _objMysqlhelper.DataSet_return(_query);
                string _id = string.Empty;
                if (_dsget.Tables[0].Rows.Count > 0)
                _id = Convert.ToString(_dsget.Tables[0].Rows[0]["BlkCustList"]);
                // Matching is exact string equality on each piece. With "12,45", customer "45" is
                // blocked and customer "4" is not. An empty list splits into one empty entry,
                // which never equals a non-empty ID.
                List<string> list =_id.Split(',').ToList();
                customer_Obj.CustomerID = Convert.ToString(dr["CustomerID"]);
                foreach (string s in list)
                {
                    if (s == customer_Obj.CustomerID)
                    {
                        customer_Obj.IsBlock = true;
                        break;
                    }
                    else
                    {
                        customer_Obj.IsBlock = false;
                    }
                }                
                customer_Obj.FirstName = Convert.ToString(dr["First_Name"]);
                customer_Obj.LastName = Convert.ToString(dr["Last_Name"]);
                customer_Obj.PhoneNo = Convert.ToString(dr["Phone"]);
                customer_Obj.Email = Convert.ToString(dr["Email"]);
                // In this custom format "/" becomes the current culture's date separator. A NULL
                // DOB makes Convert.ToDateTime throw, and with no catch the exception leaves the
                // method.
                customer_Obj.DateOfBirth = string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(dr["DOB"]));
                customer_Obj.Status = Convert.ToString(dr["Status"]);
                customerlist.Add(customer_Obj);
                // A fresh object is created for each row, so list entries are distinct.
                customer_Obj = new StoreCustomerDetails();
            }
            return customerlist;
        }


        /// <summary>
        /// Adds customer id to the session store's block list when fid is 1, or removes it when fid
        /// is 0. Any other fid writes the list back unchanged.
        /// </summary>
        public ReturnConformation _BlockCustomer( long id,int fid)
        {
            long storeid = 0;
            ReturnConformation objconfirm = new ReturnConformation();
            string _blackcustinstring = string.Empty;
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                storeid = Convert.ToInt64(HttpContext.Current.Session["StoreID"]);
            }
            DataSet _ds = new DataSet();
            _query = "select BlkCustList from  tbl_storemaster where StoreID=" + storeid.ToString();
            _ds = _objMysqlhelper.DataSet_return(_query);
            string _id = string.Empty;
            if (_ds.Tables[0].Rows.Count > 0)
                _id = Convert.ToString(_ds.Tables[0].Rows[0]["BlkCustList"]);
            // Appending does not check for duplicates. Adding 45 to "12" gives "12,45", and adding
            // it again gives "12,45,45".
            if (fid == 1)
            {
                if (_id == "")
                {
                     _id = id.ToString();
                }
                else
                {
                    _id = _id + "," + id.ToString();
                }
            }
            else if (fid == 0)
            {
                // Rebuilds the list without id and drops every copy of it. For example, removing
                // 45 from "12,45,45,7" gives "12,7".
                List<string> list = _id.Split(',').ToList();
                _id= "";
                foreach (string s in list)
                {
                    if (s != id.ToString())
                    {
                        if (_id == "")
                        {
                            _id = s;
                        }
                        else
                        {
                            _id = _id + "," + s;
                        }
                    }
                }
            }
                
            // The response is Success with the same message for both adding and removing, whatever
            // ExecuteNonQuery_IUD returns.
            _query = "update tbl_storemaster set BlkCustList='"+_id+"' where StoreID=" + storeid.ToString() ;
            int Ans = _objMysqlhelper.ExecuteNonQuery_IUD(_query);
            objconfirm.Status = "Success";
            objconfirm.ErrorMsg = "Customer Block Successfully...";
            return objconfirm;

        }
    }
}
