using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Allarel.Models
{
    /// <summary>
    /// This class handles data access for tax code settings, tax code master records and bulk price
    /// updates. Every method overwrites the shared _ds and _objListParam fields, so one instance
    /// should serve one call at a time.
    /// </summary>
    public class DbTaxCodeDetail
    {
        private MySqlHelper _objmysqlhelper = new MySqlHelper();
        private DataSet _ds;
        private List<MySqlParameter> _objListParam;
        #region "Tax Code Setting"
        /// <summary>
        /// This returns 1 when at least one setting already exists for the input's category in the
        /// current store, otherwise 0. It is a presence flag, not a row count.
        /// </summary>
        public int GetDetails(TaxCodeSetting objInput)
        {

            // With no StoreID in the session, the store stays 0 and is still sent to the
            // procedure.
            Int64 StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("ID", StoreID));
            // Action 2 filters by category and store, while action 1 in TaxCodeSettingList returns
            // the whole list.
            _objListParam.Add(new MySqlParameter("_action", 2));
            _objListParam.Add(new MySqlParameter("_catID", objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_storeid", StoreID));
            _ds = new DataSet();

            _ds = _objmysqlhelper.SP_DataSet_return("SP_TaxCodeSettingList", _objListParam.ToArray());
            // This assumes the procedure always returns at least one table. Tables[0] on an empty
            // DataSet throws.
            if (_ds.Tables[0].Rows.Count > 0)
            {

                return 1;

            }
            else
            {
                return 0;
            }
        }
        public ReturnTaxCodesetting TaxCodeSettingList()
        {
            ReturnTaxCodesetting ret = new ReturnTaxCodesetting();
            TaxCodeSetting Obj = new TaxCodeSetting();
            List<TaxCodeSetting> listtaxcodesettings = new List<TaxCodeSetting>();

            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("ID", StoreID));
                _objListParam.Add(new MySqlParameter("_action", 1));
                // This overload binds the parameter by type only, with no value assigned. Action 1
                // sends no category or store filter here, and the store travels in "ID".
                _objListParam.Add(new MySqlParameter("_catID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_storeid", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = _objmysqlhelper.SP_DataSet_return("SP_TaxCodeSettingList", _objListParam.ToArray());


                // A null DataSet is treated like an empty result: the call still reports Success
                // with an empty list.
                if (_ds != null)
                {

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            Obj = new TaxCodeSetting();
                            Obj.CategoryID = dr["CategoryID"].ToString();
                            Obj.StoreID = dr["StoreID"].ToString();
                            Obj.TaxCode = dr["TaxCode"].ToString();
                            Obj.TaxCodeID = dr["TaxCodeID"].ToString();
                            Obj.CategoryName = dr["Category_Name"].ToString();
                            Obj.Percentage = string.Format("{0:N}", Convert.ToDouble(dr["Percentage"].ToString()));
                            Obj.ID = dr["ID"].ToString();
                            listtaxcodesettings.Add(Obj);
                        }
                    }

                }

                // Success is set even when no rows were found. Callers read an empty list from
                // objTaxCodesetting, not a "Record Not Found" message.
                ret.status = "Success";
                ret.errorMessage = "OK";
                ret.objTaxCodesetting = listtaxcodesettings;
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged. The caller gets a generic message and the status
                // "Error".
                CommonMethods.ErrorLogEntryPanel("Store->TaxCodesetting", "TaxCodesettingList()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;

        }
        public ReturnTaxCodesetting TaxCodeSettingByID(Int64 id)
        {
            ReturnTaxCodesetting ret = new ReturnTaxCodesetting();
            TaxCodeSetting Obj = new TaxCodeSetting();
            List<TaxCodeSetting> listtaxcodesettings = new List<TaxCodeSetting>();
            try
            {

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("ID", id));

                _ds = new DataSet();
                _ds = _objmysqlhelper.SP_DataSet_return("SP_TaxCodeSettingByID", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        Obj = new TaxCodeSetting();
                        Obj.CategoryID = dr["CategoryID"].ToString();

                        DataSet ds1 = new DataSet();
                        // The shared parameter list can be replaced here because the outer query
                        // has already run and its rows are loaded.
                        _objListParam = new List<MySqlParameter>();
                        // Each setting row costs one extra query to resolve its category name. If
                        // that lookup returns several rows, the last name wins, and if it returns
                        // none, CategoryName stays unset.
                        _objListParam.Add(new MySqlParameter("ID", Convert.ToInt32(dr["CategoryID"].ToString())));
                        ds1 = _objmysqlhelper.SP_DataSet_return("SP_GetCatNameByID", _objListParam.ToArray());
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in ds1.Tables[0].Rows)
                            {
                                Obj.CategoryName = dr1["Category_Name"].ToString();
                            }
                        }
                        Obj.StoreID = dr["StoreID"].ToString();
                        Obj.TaxCode = dr["TaxCode"].ToString();
                        Obj.Percentage = string.Format("{0:N}", Convert.ToDouble(dr["Percentage"].ToString()));
                        Obj.ID = dr["ID"].ToString();
                        listtaxcodesettings.Add(Obj);

                    }
                }
                // This assignment is overwritten in both branches below. The else branch swaps in
                // a fresh empty list.
                ret.objTaxCodesetting = listtaxcodesettings;
                if (listtaxcodesettings.Count > 0)
                {
                    ret.status = "Success";
                    ret.errorMessage = "OK";
                    ret.objTaxCodesetting = listtaxcodesettings;
                }
                else
                {
                    // An empty result is still "Success". The message is the only sign that no
                    // record matched.
                    ret.status = "Success";
                    ret.errorMessage = "Record Not Found !!";
                    ret.objTaxCodesetting = new List<TaxCodeSetting>();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCodesettingListByID", "TaxCodesettingListByID()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        public ResponseConform DeleteTaxCodeSetting(Int64 id)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeSetting Obj = new TaxCodeSetting();
            List<TaxCodeSetting> listtaxcodesettings = new List<TaxCodeSetting>();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("ID", id));
                // The affected-row count is not inspected, so deleting a missing ID also reports
                // success.
                int returnvalue = _objmysqlhelper.SP_Responce_return("SP_DeleteTaxCodeSetting", _objListParam.ToArray());
                ret.status = "Success";
                ret.errorMessage = "Record Deleted Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCodesetting", "DeleteTaxCodesetting()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        public ResponseConform InsertTaxCodeSetting(TaxCodeSetting objInput)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeSetting Obj = new TaxCodeSetting();
            List<TaxCodeSetting> listtaxcodesettings = new List<TaxCodeSetting>();
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                // The duplicate check runs first so that a second setting for the same category in
                // this store is refused. Nothing is written in that case, and the status is
                // "Failed" rather than "Error".
                int rcrd = GetDetails(objInput);

                if (rcrd == 1)
                {
                    ret.status = "Failed";
                    ret.errorMessage = "Tax With This Category Is Allready Exist !!";
                    return ret;
                }

                _objListParam = new List<MySqlParameter>();
                _ds = new DataSet();

                // TaxCodeID must parse as an int. A null string becomes 0, and non-numeric text
                // throws and ends as an Error.
                _objListParam.Add(new MySqlParameter("ID", Convert.ToInt32(objInput.TaxCodeID)));

                // The tax code and percentage sent by the caller are replaced by the values stored
                // for TaxCodeID. The setting thus copies the master record. If no master row comes
                // back, the caller's values are kept, and if several rows come back, the last one
                // wins.
                _ds = _objmysqlhelper.SP_DataSet_return("GetTaxCodeByID", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        objInput.TaxCode = dr["TaxCode"].ToString();
                        objInput.Percentage = dr["Percentage"].ToString();
                    }
                }

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("TaxCode", objInput.TaxCode));
                // Convert.ToDecimal turns a null string into 0 but throws on non-numeric text. The
                // percentage used here is normally the one just read from the master row.
                _objListParam.Add(new MySqlParameter("Percentage", Convert.ToDecimal(objInput.Percentage)));
                // The session store ID is an Int64 narrowed to int. Values outside the int range
                // throw an OverflowException, which is caught and logged as an Error.
                _objListParam.Add(new MySqlParameter("StoreID", Convert.ToInt32(StoreID)));
                _objListParam.Add(new MySqlParameter("CategoryID", Convert.ToInt32(objInput.CategoryID)));
                _objListParam.Add(new MySqlParameter("TaxCodeID", Convert.ToInt32(objInput.TaxCodeID)));
                int returnvalue = _objmysqlhelper.SP_Responce_return("SP_Mrch_InsertTaxCodeSetting", _objListParam.ToArray());
                ret.status = "Success";
                ret.errorMessage = "Tax code Created Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->InsertTaxCodeSetting", "InsertTaxCodeSetting()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        public ResponseConform UpdateTaxCodeSetting(TaxCodeSetting objInput)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeSetting Obj = new TaxCodeSetting();
            List<TaxCodeSetting> listtaxcodesettings = new List<TaxCodeSetting>();
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                _objListParam = new List<MySqlParameter>();

                _objListParam.Add(new MySqlParameter("ID", Convert.ToInt32(objInput.TaxCodeID)));
                _ds = new DataSet();
                // As in insert, the stored tax code and percentage replace whatever the caller
                // sent before the update.
                _ds = _objmysqlhelper.SP_DataSet_return("GetTaxCodeByID", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {

                        objInput.TaxCode = dr["TaxCode"].ToString();
                        objInput.Percentage = dr["Percentage"].ToString();
                    }
                }

                _objListParam = new List<MySqlParameter>();
                // ID identifies the setting row being updated, and TaxCodeID identifies the master
                // tax code it points to.
                _objListParam.Add(new MySqlParameter("ID", Convert.ToInt32(objInput.ID)));
                _objListParam.Add(new MySqlParameter("TaxCode", objInput.TaxCode));
                _objListParam.Add(new MySqlParameter("Percentage", Convert.ToDecimal(objInput.Percentage)));
                _objListParam.Add(new MySqlParameter("StoreID", Convert.ToInt32(StoreID)));
                _objListParam.Add(new MySqlParameter("CategoryID", Convert.ToInt32(objInput.CategoryID)));
                _objListParam.Add(new MySqlParameter("TaxCodeID", Convert.ToInt32(objInput.TaxCodeID)));
                int returnvalue = _objmysqlhelper.SP_Responce_return("SP_UpdateTaxCodeSetting", _objListParam.ToArray());
                ret.status = "Success";
                ret.errorMessage = "Record Saved Successfully !!";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->UpdateTaxCodeSetting", "UpdateTaxCodeSetting()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        #endregion
        #region "Tax Code"

        /// <summary>
        /// This lists the master tax codes for the current store. An empty result is returned as
        /// Success with "Record Not Found !!" and an empty list.
        /// </summary>
        public ReturnTaxCode TaxCodeList()
        {
            ReturnTaxCode ret = new ReturnTaxCode();
            TaxCodeMaster Obj = new TaxCodeMaster();
            List<TaxCodeMaster> listtaxcode = new List<TaxCodeMaster>();

            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                _objListParam = new List<MySqlParameter>();
                // This is the same procedure used for insert and update, with action 5 selecting
                // the list. The other arguments get fixed filler values so every named parameter
                // is supplied.
                _objListParam.Add(new MySqlParameter("TaxCode_1", "0"));
                _objListParam.Add(new MySqlParameter("Percentage_1", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("Description", ""));
                _objListParam.Add(new MySqlParameter("_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("_action", 5));
                _objListParam.Add(new MySqlParameter("_id", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = _objmysqlhelper.SP_DataSet_return("SP_Store_InsertTaxCode", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        Obj = new TaxCodeMaster();
                        Obj.Description = dr["Description"].ToString();
                        Obj.TaxCode = dr["TaxCode"].ToString();
                        // Like the setting list, this reformats the percentage with N. An empty or
                        // DBNull value throws and fails the whole list.
                        Obj.Percentage = string.Format("{0:N}", Convert.ToDouble(dr["Percentage"].ToString()));
                        Obj.ID = dr["ID"].ToString();
                        listtaxcode.Add(Obj);
                    }
                }

                if (listtaxcode.Count > 0)
                {
                    ret.status = "Success";
                    ret.errorMessage = "OK";
                    ret.objTaxCode = listtaxcode;
                }
                else
                {
                    ret.status = "Success";
                    ret.errorMessage = "Record Not Found !!";
                    ret.objTaxCode = new List<TaxCodeMaster>();
                }
                return ret;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCode", "TaxCodeList()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
                return ret;
            }
        }
        public ReturnTaxCode TaxCodeListByID(Int64 id)
        {
            TaxCodeMaster Obj = new TaxCodeMaster();
            List<TaxCodeMaster> listtaxcode = new List<TaxCodeMaster>();
            ReturnTaxCode ret = new ReturnTaxCode();
            try
            {

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("ID", id));

                _ds = new DataSet();
                _ds = _objmysqlhelper.SP_DataSet_return("GetTaxCodeByID", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        Obj = new TaxCodeMaster();
                        Obj.Description = dr["Description"].ToString();
                        Obj.TaxCode = dr["TaxCode"].ToString();
                        // Here the percentage is returned exactly as stored, without the N
                        // formatting the list methods apply.
                        Obj.Percentage = dr["Percentage"].ToString();
                        Obj.ID = dr["ID"].ToString();
                        listtaxcode.Add(Obj);
                    }
                }
                ret.objTaxCode = listtaxcode;
                if (listtaxcode.Count > 0)
                {
                    ret.status = "Success";
                    ret.errorMessage = "OK";
                    ret.objTaxCode = listtaxcode;
                }
                else
                {
                    ret.status = "Success";
                    ret.errorMessage = "Record Not Found !!";
                    ret.objTaxCode = new List<TaxCodeMaster>();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCodeListByID", "TaxCodeListByID()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
                return ret;
            }
            return ret;
        }
        public ResponseConform DeleteTaxCode(Int64 id)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeMaster Obj = new TaxCodeMaster();
            List<TaxCodeMaster> listtaxcode = new List<TaxCodeMaster>();
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("id", id));
                _ds = new DataSet();

                // Action 1 only queries for usages of the tax code. Any returned row means a tax
                // code setting still references it, and the delete is refused.
                _ds = _ds = _objmysqlhelper.SP_DataSet_return("DeleteTaxCode", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    ret.status = "Failed";
                    ret.errorMessage = "Texcode is Used in Texcode Setting. You can not delete this Tax code.";
                }
                else
                {
                    _objListParam = new List<MySqlParameter>();
                    // Action 2 on the same procedure performs the delete. It is reached only when
                    // the usage query returned no rows.
                    _objListParam.Add(new MySqlParameter("_action", 2));
                    _objListParam.Add(new MySqlParameter("id", id));
                    int returnvalue = _objmysqlhelper.SP_Responce_return("DeleteTaxCode", _objListParam.ToArray());

                    ret.status = "Success";
                    ret.errorMessage = "Record Deleted Successfully !!";
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->TaxCode", "DeleteTaxCode()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        /// <summary>
        /// _action selects insert ("1") or update inside the same procedure. The store ID is sent
        /// both as ID and as _storeID.
        /// </summary>
        public ResponseConform InsertTaxCode(TaxCodeMaster objInput, string _action)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeMaster Obj = new TaxCodeMaster();
            List<TaxCodeMaster> listtaxcode = new List<TaxCodeMaster>();
            try
            {
                Int64 StoreID = 0;
                if (System.Web.HttpContext.Current.Session["StoreID"] != null)
                {
                    StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
                }

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("ID", StoreID));
                _objListParam.Add(new MySqlParameter("TaxCode_1", objInput.TaxCode));
                _objListParam.Add(new MySqlParameter("Percentage_1", Convert.ToDecimal(objInput.Percentage)));
                _objListParam.Add(new MySqlParameter("Description", objInput.Description));
                _objListParam.Add(new MySqlParameter("_storeID", StoreID));
                _objListParam.Add(new MySqlParameter("_action", _action));
                // objInput.ID is passed through unconverted, so for an insert it carries whatever
                // the caller set.
                _objListParam.Add(new MySqlParameter("_id", objInput.ID));
                int returnvalue = _objmysqlhelper.SP_Responce_return("SP_Store_InsertTaxCode", _objListParam.ToArray());
                // Only action "1" inspects the result, and a return value of 0 is reported as a
                // duplicate. Any other action reports "Updated" whatever the procedure returned.
                if (_action == "1")
                {
                    if (returnvalue == 0)
                    {
                        ret.status = "Error";
                        ret.errorMessage = "Duplicate Record Not Saved!!";
                    }
                    else
                    {
                        ret.status = "Success";
                        ret.errorMessage = "Record Saved Successfully !!";
                    }
                }
                else
                {
                    ret.status = "Success";
                    ret.errorMessage = "Record Updated Successfully !!";
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("Store->InsertTaxCode", "SP_Store_InsertTaxCode()", ex.Message, "0", "", "Store Admin Panel");
                ret.status = "Error";
                ret.errorMessage = "Something went wrong, Please try again !!";
            }
            return ret;
        }
        #endregion
        #region "Bulk Price"
        /// <summary>
        /// There is no try/catch here. Database and conversion exceptions reach the caller
        /// unchanged.
        /// </summary>
        public List<BulkPriceUpdate> BulkPriceDetailByID(Int64 id)
        {
            BulkPriceUpdate Obj = new BulkPriceUpdate();
            List<BulkPriceUpdate> listtaxcode = new List<BulkPriceUpdate>();
            Int64 StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("ID", id));
            // The store comes from the session, so the same ID can give different items for
            // different stores.
            _objListParam.Add(new MySqlParameter("StoreID", StoreID));
            _ds = new DataSet();
            _ds = _objmysqlhelper.SP_DataSet_return("SP_GetItemListForBulkPrice", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    Obj = new BulkPriceUpdate();
                    Obj.Upc_Code = dr["Upc_Code"].ToString();
                    Obj.BrandID = dr["BrandID"].ToString();
                    Obj.CategoryID = dr["CategoryID"].ToString();
                    Obj.Size = dr["Size"].ToString();
                    // The sale price column is exposed as Price, which is the field UpdatePrice
                    // later reads back.
                    Obj.Price = dr["SalePrice"].ToString();
                    Obj.CategoryName = dr["Category_Name"].ToString();
                    Obj.BrandName = dr["BrandName"].ToString();
                    Obj.ProductStoreID = dr["ProductStoreID"].ToString();
                    Obj.ProductName = dr["Item_Name"].ToString();
                    listtaxcode.Add(Obj);
                }
            }
            return listtaxcode;
        }
        /// <summary>
        /// isNewItem is passed straight to the procedure as IsNewItem. Category and brand IDs are
        /// sent as Int64.
        /// </summary>
        public List<BulkPriceUpdate> GetItemListForBulkPrice(Int64 _catID, Int64 _brandID,int isNewItem)
        {
            BulkPriceUpdate Obj = new BulkPriceUpdate();
            List<BulkPriceUpdate> listtaxcode = new List<BulkPriceUpdate>();
            Int64 StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("catID", _catID));
            _objListParam.Add(new MySqlParameter("brandID", _brandID));
            _objListParam.Add(new MySqlParameter("IsNewItem", isNewItem));
            _objListParam.Add(new MySqlParameter("store", StoreID));
            _ds = new DataSet();
            _ds = _objmysqlhelper.SP_DataSet_return("SP_GEtItemForForBulkPrice", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    Obj = new BulkPriceUpdate();
                    Obj.Upc_Code = dr["Upc_Code"].ToString();
                    Obj.BrandID = dr["BrandID"].ToString();
                    Obj.CategoryID = dr["CategoryID"].ToString();
                    Obj.Size = dr["Size"].ToString();
                    Obj.Price = dr["SalePrice"].ToString();
                    Obj.CategoryName = dr["Category_Name"].ToString();
                    Obj.BrandName = dr["BrandName"].ToString();
                    Obj.ProductStoreID = dr["ProductStoreID"].ToString();
                    Obj.ProductName = dr["Item_Name"].ToString();
                    listtaxcode.Add(Obj);
                }
            }
            return listtaxcode;
        }
        /// <summary>
        /// The status is always Success once the procedure call returns. Failures surface only as
        /// exceptions, which this method does not catch.
        /// </summary>
        public ResponseConform UpdatePrice(BulkPriceUpdate objInput, int _ProductID, int cat, int brand)
        {
            ResponseConform ret = new ResponseConform();
            TaxCodeMaster Obj = new TaxCodeMaster();
            List<TaxCodeMaster> listtaxcode = new List<TaxCodeMaster>();
            Int64 StoreID = 0;
            if (System.Web.HttpContext.Current.Session["StoreID"] != null)
            {
                StoreID = Convert.ToInt64(System.Web.HttpContext.Current.Session["StoreID"]);
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("ProductStoreID", Convert.ToInt32(_ProductID)));
            _objListParam.Add(new MySqlParameter("category", cat));
            _objListParam.Add(new MySqlParameter("brand", brand));
            _objListParam.Add(new MySqlParameter("store", StoreID));
            // Price must parse as a decimal in the current culture. Non-numeric text throws a
            // FormatException to the caller, and a null string becomes 0.
            _objListParam.Add(new MySqlParameter("price", Convert.ToDecimal(objInput.Price)));
            int returnvalue = _objmysqlhelper.SP_Responce_return("SP_UpdatePrice", _objListParam.ToArray());
            ret.status = "Success";
            ret.errorMessage = "Record Saved Successfully !!";

            return ret;
        }
        #endregion
    }
}
