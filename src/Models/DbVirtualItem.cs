/*
 * Data access for a store's virtual items: listing, saving, activating or removing them, assigning
 * them to sizes, and setting product sizes by UPC code. Most methods fill the same eight
 * parameters for the stored procedure SP_Store_VirtualItem. Only _action picks the operation, and
 * slots that operation does not use get empty strings or zeros. The size methods instead build SQL
 * text, putting each user string through SqlText. The store comes from the StoreID session value
 * and is 0 when that value is absent. One instance shares _ds, _objListParam, _objVirtualItem and
 * the result list across calls.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// Holds no connection of its own. Every database call goes through objDAL, and the instance
    /// fields below keep the last result set, the last parameter list and the list being built.
    /// </summary>
    public class DbVirtualItem
    {
        #region Declaration
        /// <summary>
        /// Runs every stored-procedure call and every SQL text in this class, through
        /// SP_DataSet_return, SP_Responce_return, ExcuteReaderSpParameters, DataSet_return and
        /// ExecuteNonQuery_IUD.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Each method that queries assigns a new result to this field, so it only ever holds the
        /// result of the latest call.
        /// </summary>
        DataSet _ds;
        /// <summary>
        /// Each call builds a new list here, in the slot order the procedure is called with:
        /// _action, _StoreID, _Item_Code, _Size, _Qty, _CategoryID, _ProductValue, _ProductName.
        /// </summary>
        List<MySqlParameter> _objListParam;
        /// <summary>
        /// Created once per instance and never cleared. Both getVirtualItemDetails and
        /// getAsignVirtualItemDetails add to it, so a second call on the same instance returns the
        /// earlier rows plus the new ones.
        /// </summary>
        List<VirtualItemDetails> _objVirtualItemList = new List<VirtualItemDetails>();
        /// <summary>
        /// Reused as the row being mapped in each loop, and replaced with a new object per row so
        /// that list entries don't share a reference.
        /// </summary>
        VirtualItemDetails _objVirtualItem = new VirtualItemDetails();
        #endregion
        /// <summary>
        /// Turns null into an empty string and otherwise calls the connector library's
        /// EscapeString, which puts a backslash before quote characters. For example, O'Neil
        /// becomes O\'Neil, so the value stays inside the single quotes of the SQL text it is
        /// placed in.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Lists the store's virtual items through action 1 with only the store ID filled in, and
        /// maps each row into VirtualItemDetails with every value as a string.
        /// </summary>
        public List<VirtualItemDetails> getVirtualItemDetails()
        {
            long uid = 0;
            // No StoreID in the session leaves uid at 0, so the procedure is called for store 0
            // rather than failing here.
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                uid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            try
            {
                int StoreId = Convert.ToInt32(uid);
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 1));
                _objListParam.Add(new MySqlParameter("@_StoreID", uid));
                _objListParam.Add(new MySqlParameter("@_Item_Code", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Qty", 0));
                _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                _ds = new DataSet();
                // Only the first table of the returned DataSet is read. If that table is missing,
                // the exception reaches the catch below.
                _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objVirtualItem = new VirtualItemDetails();
                        _objVirtualItem.CategoryName = Convert.ToString(dr["Category_Name"].ToString());
                        _objVirtualItem.StoreID = Convert.ToString(dr["StoreID"]);
                        _objVirtualItem.ID = dr["ProductStoreID"].ToString();
                        _objVirtualItem.ProductName = dr["VirtualProductName"].ToString();
                        _objVirtualItem.Item_Code = dr["Upc_Code"].ToString();
                        _objVirtualItem.Qty = dr["Item_Qty"].ToString();
                        _objVirtualItem.CategoryID = dr["CategoryID"].ToString();
                        _objVirtualItem.Active_Status = dr["Status"].ToString();
                        // The "{0:C}" format uses the current thread culture's currency format.
                        // Under en-US, a SalePrice of 12.5 becomes "$12.50", so ProductValue is
                        // display text rather than a plain number.
                        _objVirtualItem.ProductValue = string.Format("{0:C}", dr["SalePrice"]);
                        _objVirtualItemList.Add(_objVirtualItem);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->SaveUserDetails", "SaveUserDetails()", ex.Message, "0", "", "Store Admin Panel");
                // The bare throw keeps the original stack trace after the log entry is written, so
                // callers must handle the exception themselves.
                throw;
            }
            return _objVirtualItemList;
        }
        /// <summary>
        /// strID is passed as _Item_Code. strFID 2 runs action 3 directly. strFID 1 first runs
        /// action 2 as a check, and only runs action 4 if that check returns no rows. Any other
        /// strFID runs nothing and returns a ResponseConform with status and message never set.
        /// </summary>
        public ResponseConform ActiveDeactiveVirtualItem(string strID, int strstsID, int strFID)
        {
            ResponseConform _Rc = new ResponseConform();
            string strQurey = string.Empty;
            try
            {
                if (strFID == 2)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 3));
                    _objListParam.Add(new MySqlParameter("@_StoreID", 0));
                    _objListParam.Add(new MySqlParameter("@_Item_Code", strID));
                    _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_Qty", 0));
                    _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                    _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                    _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                    // The procedure's reply is not inspected. Success is reported once the call
                    // returns without throwing.
                    objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                    _Rc.status = "Success";
                    _Rc.errorMessage = "Record Updated Successfully !!";
                }
                else if (strFID == 1)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 2));
                    _objListParam.Add(new MySqlParameter("@_StoreID", 0));
                    _objListParam.Add(new MySqlParameter("@_Item_Code", strID));
                    _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_Qty", 0));
                    _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                    _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                    _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
                    // Any row from action 2 counts as the item being linked to a size. In that
                    // case the removal step is skipped and a Failed status is returned instead.
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _Rc.status = "Failed";
                        _Rc.errorMessage = "Virtual Item is Asign to Size. You can not delete this Virtual Item.";
                    }
                    else
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 4));
                        _objListParam.Add(new MySqlParameter("@_StoreID", 0));
                        _objListParam.Add(new MySqlParameter("@_Item_Code", strID));
                        _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_Qty", 0));
                        _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                        _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                        _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                        objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                        _Rc.status = "Success";
                        _Rc.errorMessage = "Record Updated Successfully !!";
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->ActiveDeactiveVirtualItem", "ActiveDeactiveVirtualItem()", ex.Message, "0", "", "Store Admin Panel");
                _Rc.status = "Error";
                _Rc.errorMessage = "Something went wrong, Please try again !!";
            }
            return _Rc;
        }
        /// <summary>
        /// A numeric ID of 0 means insert: action 5 checks the UPC, then action 6 inserts. Any
        /// other ID means update: action 5 runs with the ID in the _CategoryID slot, then action 7
        /// updates. Only a return value of 1 from the check is tested.
        /// </summary>
        public ResponseConform SaveVirtualItemDetails(VirtualItemDetails _objin)
        {
            ResponseConform _Rc = new ResponseConform();
            long uid = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                uid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            // Convert.ToInt32 turns a null ID into 0, which selects the insert path. A non-numeric
            // ID throws FormatException here, before the try, so it reaches the caller instead of
            // becoming an Error response.
            long _Id = Convert.ToInt32(_objin.ID);
            try
            {
                if (_Id == 0)
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 5));
                    _objListParam.Add(new MySqlParameter("_StoreID", (uid)));
                    _objListParam.Add(new MySqlParameter("_Item_Code", _objin.Item_Code));
                    _objListParam.Add(new MySqlParameter("_Size", string.Empty));
                    _objListParam.Add(new MySqlParameter("_Qty", 0));
                    _objListParam.Add(new MySqlParameter("_CategoryID", 0));
                    _objListParam.Add(new MySqlParameter("_ProductValue", Convert.ToDecimal(0)));
                    _objListParam.Add(new MySqlParameter("_ProductName", string.Empty));
                    int retValue = objDAL.ExcuteReaderSpParameters("SP_Store_VirtualItem", _objListParam.ToArray());
                    // For a new item, a return of 1 means the UPC code is already used, so nothing
                    // is inserted.
                    if (retValue == 1)
                    {
                        _Rc.status = "Failed";
                        _Rc.errorMessage = "UPC Code Already Exist";
                    }
                    else
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 6));
                        _objListParam.Add(new MySqlParameter("@_StoreID", (uid)));
                        _objListParam.Add(new MySqlParameter("@_Item_Code", _objin.Item_Code));
                        _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_Qty", (_objin.Qty)));
                        _objListParam.Add(new MySqlParameter("@_CategoryID", (_objin.CategoryID)));
                        // Convert.ToDecimal parses ProductValue with the current culture and
                        // throws on text it cannot parse. That exception is caught below and
                        // reported as an Error response.
                        _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(_objin.ProductValue)));
                        _objListParam.Add(new MySqlParameter("@_ProductName", _objin.ProductName));
                        objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                        _Rc.status = "Success";
                        _Rc.errorMessage = "Record Saved Successfully !!";
                    }
                }
                else
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 5));
                    _objListParam.Add(new MySqlParameter("_StoreID", (uid)));
                    _objListParam.Add(new MySqlParameter("_Item_Code", _objin.Item_Code));
                    _objListParam.Add(new MySqlParameter("_Size", string.Empty));
                    _objListParam.Add(new MySqlParameter("_Qty", 0));
                    // The record ID goes in the _CategoryID slot so the check can compare it with
                    // the UPC code. Here a return of 1 is the case that allows the update, the
                    // opposite of the insert path.
                    _objListParam.Add(new MySqlParameter("_CategoryID", _Id));
                    _objListParam.Add(new MySqlParameter("_ProductValue", Convert.ToDecimal(0)));
                    _objListParam.Add(new MySqlParameter("_ProductName", string.Empty));
                    int retValue = objDAL.ExcuteReaderSpParameters("SP_Store_VirtualItem", _objListParam.ToArray());
                    if (retValue == 1)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 7));
                        _objListParam.Add(new MySqlParameter("@_StoreID", (uid)));
                        _objListParam.Add(new MySqlParameter("@_Item_Code", _objin.Item_Code));
                        _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                        _objListParam.Add(new MySqlParameter("@_Qty", (_objin.Qty)));
                        _objListParam.Add(new MySqlParameter("@_CategoryID", (_objin.CategoryID)));
                        _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(_objin.ProductValue)));
                        _objListParam.Add(new MySqlParameter("@_ProductName", _objin.ProductName));
                        objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                        _Rc.status = "Success";
                        _Rc.errorMessage = "Record Updated Successfully !!";
                    }
                    else
                    {
                        // Any return other than 1 on the update path is reported as the UPC code
                        // belonging to a different virtual item.
                        _Rc.status = "Failed";
                        _Rc.errorMessage = "UPC Code Already Assigned To Other Virtual Item!";
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->ActiveDeactiveVirtualItem", "ActiveDeactiveVirtualItem()", ex.Message, "0", "", "Store Admin Panel");
                _Rc.status = "Error";
                _Rc.errorMessage = "Something went wrong, Please try again !!";
            }
            return _Rc;
        }
        /// <summary>
        /// Lists the items assigned to sizes for the store through action 8. Unlike
        /// getVirtualItemDetails, it reads ID, Size and Item_Code columns, and copies vmsaleprice
        /// into SalePrice unformatted.
        /// </summary>
        public List<VirtualItemDetails> getAsignVirtualItemDetails()
        {
            try
            {
                // The session lookup sits inside the try here, so a missing HttpContext is also
                // logged before it is rethrown.
                long uid = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    uid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 8));
                _objListParam.Add(new MySqlParameter("@_StoreID", uid));
                _objListParam.Add(new MySqlParameter("@_Item_Code", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Qty", 0));
                _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        _objVirtualItem = new VirtualItemDetails();
                        _objVirtualItem.CategoryName = Convert.ToString(dr["Category_Name"].ToString());
                        _objVirtualItem.StoreID = Convert.ToString(dr["StoreID"]);
                        _objVirtualItem.ID = dr["ID"].ToString();
                        _objVirtualItem.ProductName = dr["VirtualProductName"].ToString();
                        _objVirtualItem.Size = dr["Size"].ToString();
                        _objVirtualItem.Item_Code = dr["Item_Code"].ToString();
                        _objVirtualItem.Qty = dr["Item_Qty"].ToString();
                        _objVirtualItem.CategoryID = dr["CategoryID"].ToString();
                        _objVirtualItem.Active_Status = dr["Active_Status"].ToString();
                        _objVirtualItem.SalePrice = dr["vmsaleprice"].ToString();
                        // Rows are added to the same instance list that getVirtualItemDetails
                        // fills.
                        _objVirtualItemList.Add(_objVirtualItem);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->getAsignVirtualItemDetails", "getAsignVirtualItemDetails()", ex.Message, "0", "", "Store Admin Panel");
                throw;
            }
            return _objVirtualItemList;
        }
        /// <summary>
        /// First refuses the assignment if an active row for this store and size already exists in
        /// tbl_sizedetails. Otherwise it loads the virtual item by UPC code through action 10 and,
        /// for each row returned, saves the assignment with action 11, copying that row's store,
        /// quantity, category, price and name.
        /// </summary>
        public ResponseConform SaveAsignVirtualItemDetails(VirtualItemDetails _objin)
        {
            ResponseConform _Rc = new ResponseConform();
            long uId = Convert.ToInt32(_objin.ID);
            long lUid = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                lUid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            try
            {
                // The store ID is a number and is concatenated directly. Size is escaped by
                // SqlText and wrapped in single quotes.
                string _qur = "select * from  tbl_sizedetails where storeid = " + lUid + " and Size='" + SqlText(_objin.Size) + "' and  Active_Status = 1";
                _ds = new DataSet();
                _ds = objDAL.DataSet_return(_qur);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _Rc.status = "Failed";
                    _Rc.errorMessage = "This Size is Already Asigned With Virtual Item !!";
                }
                else
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("@_action", 10));
                    _objListParam.Add(new MySqlParameter("@_StoreID", lUid));
                    _objListParam.Add(new MySqlParameter("@_Item_Code", _objin.Item_Code));
                    _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                    _objListParam.Add(new MySqlParameter("@_Qty", 0));
                    _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                    _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                    _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                    _ds = new DataSet();
                    _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
                    // If action 10 returns no rows, no assignment is made and the response is
                    // returned with status and message never set.
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            _objVirtualItem = new VirtualItemDetails();
                            _objVirtualItem.CategoryName = Convert.ToString(dr["Category_Name"].ToString());
                            _objVirtualItem.StoreID = Convert.ToString(dr["StoreID"]);
                            _objVirtualItem.ID = "1";
                            _objVirtualItem.ProductName = dr["VirtualProductName"].ToString();
                            _objVirtualItem.Item_Code = dr["Upc_Code"].ToString();
                            _objVirtualItem.Qty = dr["Item_Qty"].ToString();
                            _objVirtualItem.CategoryID = dr["CategoryID"].ToString();
                            _objVirtualItem.Active_Status = dr["Status"].ToString();
                            // The price goes through Convert.ToString here and back through
                            // Convert.ToDecimal below, both in the current culture, so a decimal
                            // such as 9.99 parses back to the same value.
                            _objVirtualItem.ProductValue = Convert.ToString(dr["SalePrice"]);

                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("@_action", 11));
                            // The store slot takes the StoreID read back from the row, not the
                            // session value used for the lookup.
                            _objListParam.Add(new MySqlParameter("@_StoreID", _objVirtualItem.StoreID));
                            _objListParam.Add(new MySqlParameter("@_Item_Code", _objin.Item_Code));
                            // The raw Size is passed as a parameter here. Only the SQL text query
                            // above needs SqlText.
                            _objListParam.Add(new MySqlParameter("@_Size", _objin.Size));
                            _objListParam.Add(new MySqlParameter("@_Qty", _objVirtualItem.Qty));
                            _objListParam.Add(new MySqlParameter("@_CategoryID", _objVirtualItem.CategoryID));
                            _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(_objVirtualItem.ProductValue)));
                            _objListParam.Add(new MySqlParameter("@_ProductName", _objVirtualItem.ProductName));
                            objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                            // Status and message are overwritten on each row, so several rows
                            // still produce a single Success response.
                            _Rc.status = "Success";
                            _Rc.errorMessage = "Record Saved Successfully !!";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->ActiveDeactiveVirtualItem", "ActiveDeactiveVirtualItem()", ex.Message, "0", "", "Store Admin Panel");
                _Rc.status = "Error";
                _Rc.errorMessage = "Something went wrong, Please try again !!";
            }
            return _Rc;
        }
        /// <summary>
        /// The id is passed in the _Item_Code slot together with the session store ID, using action
        /// 12. Success is reported whenever the call does not throw.
        /// </summary>
        public ResponseConform DeleteVirtualItem(string id)
        {
            ResponseConform _Rc = new ResponseConform();
            long uid = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                uid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            try
            {


                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 12));
                _objListParam.Add(new MySqlParameter("@_StoreID", uid));
                _objListParam.Add(new MySqlParameter("@_Item_Code", id));
                _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
                _objListParam.Add(new MySqlParameter("@_Qty", 0));
                _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
                _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
                _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
                objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                _Rc.status = "Success";
                _Rc.errorMessage = "Record Deleted Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->DeleteVirtualItem", "DeleteVirtualItem()", ex.Message, "0", "", "Store Admin Panel");
                _Rc.status = "Error";
                _Rc.errorMessage = "Something went wrong, Please try again !!";
            }
            return _Rc;
        }

        /// <summary>
        /// Lists the store's products that have no size in either tbl_product_master or
        /// tbl_product_store_master, narrowed by whichever of the four filters are non-empty. There
        /// is no try/catch, so query errors reach the caller.
        /// </summary>
        public List<AssignProductSizelistproduct> getAssignSizeDetails(AssignProductSizelistproduct _objin)
        {
            AssignProductSizelistproduct data = new AssignProductSizelistproduct();
            List<AssignProductSizelistproduct> AdsValues = new List<AssignProductSizelistproduct>();
            string strQuery = "";
            string strWhere = "";
            long uid = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                uid = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            // The CategoryName and BrandName properties are compared with the psm.categoryid and
            // psm.brandid columns. ProductName and UpcCode are partial LIKE matches, so an input
            // of 12 matches any UPC code containing 12.
            if (!string.IsNullOrEmpty(_objin.CategoryName)) strWhere = strWhere + " and psm.categoryid='" + SqlText(_objin.CategoryName) + "' ";
            if (!string.IsNullOrEmpty(_objin.BrandName)) strWhere = strWhere + " and psm.brandid='" + SqlText(_objin.BrandName) + "' ";
            if (!string.IsNullOrEmpty(_objin.ProductName)) strWhere = strWhere + " and Product_Name like '%" + SqlText(_objin.ProductName) + "%' ";
            if (!string.IsNullOrEmpty(_objin.UpcCode)) strWhere = strWhere + " and pm.Upc_Code like '%" + SqlText(_objin.UpcCode) + "%' ";

            strQuery = "select cm.category_name,bm.brandname, pm.* from ";
            strQuery = strQuery + "tbl_product_master as pm ";
            strQuery = strQuery + "inner join tbl_product_store_master psm on psm.productId=pm.productid and psm.categoryid=pm.categoryid and psm.brandid=pm.brandid ";
            strQuery = strQuery + "inner join tbl_category_master as cm on pm.CategoryID=cm.CategoryID ";
            // The brand is a left join so products with no brand are still listed. Their BrandName
            // becomes an empty string because DBNull.ToString returns "".
            strQuery = strQuery + "left join tbl_brand_masterr as bm on pm.BrandID=bm.BrandID ";
            // A product only qualifies when both size columns are null or both are empty strings.
            // A null on one side and '' on the other does not match.
            strQuery = strQuery + "where ((psm.size is null and pm.size is null) or (psm.size='' and pm.size='')) ";
            strQuery = strQuery + strWhere;


            // The store filter is added last, after the optional filters. With no StoreID in the
            // session it filters on store 0.
            strQuery = strQuery + " and psm.storeid=" + uid + " ";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    data = new AssignProductSizelistproduct();
                    data.UpcCode = dr["Upc_Code"].ToString();
                    data.ProductName = dr["Product_Name"].ToString();
                    data.CategoryName = dr["Category_Name"].ToString();
                    data.BrandName = dr["BrandName"].ToString();
                    data.Size = dr["Size"].ToString();
                    AdsValues.Add(data);
                }
            }
            return AdsValues;
        }
        /// <summary>
        /// Sets the size on tbl_product_master for every listed UPC code. It then returns all
        /// products whose name contains ProductName, whichever store they belong to and whether or
        /// not they were just updated.
        /// </summary>
        public List<AssignProductSizelistproduct> UpdateAssignSizeDetails(AssignProductSizelistproduct _objin)
        {
            AssignProductSizelistproduct data = new AssignProductSizelistproduct();
            List<AssignProductSizelistproduct> AdsValues = new List<AssignProductSizelistproduct>();

            // UpcCode is comma-separated and must not be null, or Split throws before any SQL
            // runs. Spaces around the commas are kept as part of each code.
            string[] upccodes = _objin.UpcCode.Split(',');
            string strupccode = string.Empty;
            foreach (var vcList in upccodes)
            {
                strupccode = strupccode + "'" + SqlText(vcList) + "',";
            }
            // Drops the trailing comma. For example, "A1,B2" becomes 'A1','B2'. An empty UpcCode
            // still gives a single '' entry, so the list is never empty.
            strupccode = strupccode.Remove(strupccode.Length - 1);

            string strQuery;
            strQuery = "";
            strQuery = "update tbl_product_master set Size='" + SqlText(_objin.Size) + "' where Upc_Code in (" + strupccode + ")";
            // No try/catch here, so a failing update or query reaches the caller as an exception.
            objDAL.ExecuteNonQuery_IUD(strQuery);

            // This query uses an inner join on brands, so products without a brand are left out,
            // unlike getAssignSizeDetails. An empty or null ProductName becomes '%%' and matches
            // every name.
            strQuery = "select cm.category_name,bm.brandname, pm.* from tbl_product_master as pm inner join tbl_category_master as cm on pm.CategoryID=cm.CategoryID inner join tbl_brand_masterr as bm on pm.BrandID=bm.BrandID where Product_Name like '%" + SqlText(_objin.ProductName) + "%'";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(strQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    data = new AssignProductSizelistproduct();
                    data.UpcCode = dr["Upc_Code"].ToString();
                    data.ProductName = dr["Product_Name"].ToString();
                    data.CategoryName = dr["Category_Name"].ToString();
                    data.BrandName = dr["BrandName"].ToString();
                    data.Size = dr["Size"].ToString();
                    AdsValues.Add(data);
                }

            }
            return AdsValues;
        }
        /// <summary>
        /// Writes the same size to matching UPC codes in both tbl_product_master and
        /// tbl_product_store_master, and reports the outcome through the status and message of an
        /// AssignProductSizelistproduct.
        /// </summary>
        public AssignProductSizelistproduct UpdateItemSizeStoreWise(AssignProductSizelistproduct _objin)
        {
            AssignProductSizelistproduct _Rc = new AssignProductSizelistproduct();
            // Building the quoted list happens outside the try, so a null UpcCode throws to the
            // caller instead of producing an Error response.
            string[] upccodes = _objin.UpcCode.Split(',');
            string strupccode = string.Empty;
            foreach (var vcList in upccodes)
            {
                strupccode = strupccode + "'" + SqlText(vcList) + "',";
            }
            strupccode = strupccode.Remove(strupccode.Length - 1);

            string strQuery = "";
            try
            {
                //update size of all product uocc code wise.
                strQuery = "update tbl_product_master set Size='" + SqlText(_objin.Size) + "' where Upc_Code in (" + strupccode + ")";
                objDAL.ExecuteNonQuery_IUD(strQuery);

                //update size of storewise Product upcc code wise.
                strQuery = "update tbl_product_store_master set Size='" + SqlText(_objin.Size) + "' where Upc_Code in (" + strupccode + ")";
                // The second update is not limited to the session store. If it fails after the
                // first one succeeded, the master size stays changed while the response reports
                // Error.
                objDAL.ExecuteNonQuery_IUD(strQuery);

                _Rc.status = "Success";
                _Rc.errorMessage = "Size Updated Successfully";
            }
            catch (Exception ex)
            {
                // The exception is not logged here, unlike the other methods. Only a generic Error
                // status and message are returned.
                _Rc.status = "Error";
                _Rc.errorMessage = "Something Went Wrong !!";
            }
            return _Rc;
        }
    }
}
