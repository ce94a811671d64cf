/*
 * Wraps stored-procedure calls that manage virtual items and their store assignments, and turns
 * the database results into list responses that carry status and message text. Every write follows
 * one pattern: build a MySqlParameter list, run a procedure through the shared objDAL helper,
 * treat a return of 1 as success, then reload the list so the caller gets the current rows back.
 * Virtual item operations all go through SP_Mrch_VirtualItem_Operation with a string action code.
 * The assignment methods call SP_Store_VirtualItem with integer codes. The fields _ds and
 * _objListParam are reused by every call, so methods that call one another overwrite each other's
 * working state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class MrchVirtualItems
    {
        /// <summary>
        /// Holds the last DataSet fetched. GetVirtualItemDetails, GetVirtualItemsList and the
        /// assignment methods all replace it, so a nested call such as the reload inside
        /// AddVirtualItems discards whatever was there before.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Holds the parameter list, which is rebuilt from scratch before each procedure call.
        /// AddAssignVirtualItems replaces it several times in one run, so its contents only belong
        /// to the call just made.
        /// </summary>
        private List<MySqlParameter> _objListParam;
        /// <summary>
        /// Holds the data-access helper that every method in this class uses to reach the database.
        /// </summary>
        MySqlHelper objDAL = new MySqlHelper();

        /// <summary>
        /// Sends every virtual item field to the operation procedure under the given action code
        /// and returns the procedure's integer result. Callers treat 1 as success. Any exception is
        /// logged with the input's AppKey and turned into 0, so a thrown error looks the same to
        /// callers as a procedure that reported failure.
        /// </summary>
        public int AddVirtualItemsDetail(MrchVirtualItemDetails _objInput, string _action)
        {
            try
            {
                // Starts a fresh list so that parameters from an earlier operation on this
                // instance never carry over into this call.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", _action));
                // Sends ProductStoreID under the name @_ID; the procedure receives it in that
                // slot.
                _objListParam.Add(new MySqlParameter("@_ID", _objInput.ProductStoreID));
                _objListParam.Add(new MySqlParameter("@_Size", _objInput.Size));
                _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
                _objListParam.Add(new MySqlParameter("@_Qty", _objInput.Qty));
                // Fills this parameter from Active_Status. The read path in GetVirtualItemDetails
                // fills the same parameter name from the input's status property instead.
                _objListParam.Add(new MySqlParameter("@_Active_Status", _objInput.Active_Status));
                _objListParam.Add(new MySqlParameter("@_CategoryID", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@_BrandID", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@_CategoryName", _objInput.CategoryName));
                _objListParam.Add(new MySqlParameter("@_BrandName", _objInput.BrandName));
                _objListParam.Add(new MySqlParameter("@_ProductName", _objInput.ProductName));
                _objListParam.Add(new MySqlParameter("@_ProductValue", _objInput.ProductValue));

                // Passes the procedure's result straight back; the success check happens in the
                // calling methods.
                return objDAL.SP_Responce_return("SP_Mrch_VirtualItem_Operation", _objListParam.ToArray());

            }
            catch (Exception Ex)
            {
                // Logs with "0" in the fourth argument and the caller's AppKey. The read helper
                // and the assignment helper pass the same label text.
                CommonMethods.ErrorLogEntryPanel("AppService >> VirtualItem ", "MrchAddVirtualItem_Action", Ex.Message, "0", _objInput.AppKey, "Mrch App");
                return (0);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs the same operation procedure as the write helper but returns its result set. The
        /// action code decides what comes back. Callers read Tables[0] of the returned set
        /// directly.
        /// </summary>
        public DataSet GetVirtualItemDetails(MrchVirtualItemDetails _objInput, string _action)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", _action));
                _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_ID", _objInput.ProductStoreID));
                _objListParam.Add(new MySqlParameter("@_Size", _objInput.Size));
                _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
                _objListParam.Add(new MySqlParameter("@_Qty", _objInput.Qty));
                // Fills @_Active_Status from status rather than Active_Status, unlike the write
                // helper.
                _objListParam.Add(new MySqlParameter("@_Active_Status", _objInput.status));
                _objListParam.Add(new MySqlParameter("@_CategoryID", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@_BrandID", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("@_CategoryName", _objInput.CategoryName));
                _objListParam.Add(new MySqlParameter("@_BrandName", _objInput.BrandName));
                _objListParam.Add(new MySqlParameter("@_ProductName", _objInput.ProductName));
                _objListParam.Add(new MySqlParameter("@_ProductValue", _objInput.ProductValue));

                // Creates an empty DataSet that is replaced at once by the helper's result.
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Mrch_VirtualItem_Operation", _objListParam.ToArray());
                return _ds;
            }
            catch (Exception Ex)
            {
                // On any exception, logs the error and returns a new empty DataSet rather than
                // null.
                CommonMethods.ErrorLogEntryPanel("AppService >> VirtualItem ", "MrchAddVirtualItem_Action", Ex.Message, "0", _objInput.AppKey, "Mrch App");
                _ds = new DataSet();
                return _ds;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Adds a virtual item after a duplicate check. Action "5" runs first, and any returned row
        /// stops the insert with "UPC Code already Exist" and an empty list. Otherwise action "1"
        /// inserts the item. On a result of 1, the list is reloaded with action "4" so the response
        /// carries the current items.
        /// </summary>
        public MrchMainListVirtualItem AddVirtualItems(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objOutput = new MrchMainListVirtualItem();
            DataSet ds2 = new DataSet();
            // Converts 5 to "5" because action codes travel as strings through the string _action
            // parameter.
            ds2 = GetVirtualItemDetails(_objInput, Convert.ToString(5));

            // Counts any row at all as a duplicate, whatever the row contains.
            if (ds2.Tables[0].Rows.Count > 0)
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "UPC Code already Exist";
                _objOutput.VirtualItemList = new List<MrchVirtualItemList>();
                return _objOutput;
            }


            int resultStatus = 0;
            // Reached only when the check returned no rows.
            resultStatus = AddVirtualItemsDetail(_objInput, "1");
            if (resultStatus == 1)
            {
                // GetVirtualItemsList sets its own status, including "Failed" and "Record Not
                // Found !!" when nothing is found. The next two lines overwrite both, so a
                // successful insert always reports Success.
                _objOutput = GetVirtualItemsList(_objInput, Convert.ToString(4));
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Record Added Successfully !!";

            }
            else
            {
                // Leaves VirtualItemList unassigned on this failure path, unlike the duplicate
                // path above.
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objOutput;

            }
            return _objOutput;
        }

        /// <summary>
        /// Follows the same flow as the add, using action "2" and without any duplicate check
        /// before the write.
        /// </summary>
        public MrchMainListVirtualItem UpdateVirtualItems(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objOutput = new MrchMainListVirtualItem();
            int resultStatus = 0;
            resultStatus = AddVirtualItemsDetail(_objInput, Convert.ToString(2));
            if (resultStatus == 1)
            {
                // Reloads with action "4" using the same input, so the StoreID and other fields
                // sent decide which list comes back.
                _objOutput = GetVirtualItemsList(_objInput, Convert.ToString(4));
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Record Updated Successfully !!";
            }
            else
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objOutput;

            }
            return _objOutput;
        }

        /// <summary>
        /// Removes an item with action "3". On success, reloads the list with action "4" from the
        /// same input, so the response shows what remains.
        /// </summary>
        public MrchMainListVirtualItem RemoveVirtualItems(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objOutput = new MrchMainListVirtualItem();
            int resultStatus = 0;
            resultStatus = AddVirtualItemsDetail(_objInput, Convert.ToString(3));
            if (resultStatus == 1)
            {
                _objOutput = GetVirtualItemsList(_objInput, Convert.ToString(4));
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Record Removed Successfully !!";

            }
            else
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objOutput;

            }
            return _objOutput;
        }

        /// <summary>
        /// Loads rows for the given action and maps each one into a MrchVirtualItemList of strings.
        /// No rows gives "Failed" with "Record Not Found !!" and an empty list. Otherwise the
        /// response carries "Success" and one entry per row, in the order the procedure returned
        /// them.
        /// </summary>
        public MrchMainListVirtualItem GetVirtualItemsList(MrchVirtualItemDetails _objInput, string _Action)
        {
            MrchMainListVirtualItem _objOutput = new MrchMainListVirtualItem();
            // Creates a placeholder object that is discarded; each row builds its own new entry
            // inside the loop.
            MrchVirtualItemList _objResponse = new MrchVirtualItemList();
            List<MrchVirtualItemList> _response = new List<MrchVirtualItemList>();
            _ds = new DataSet();

            _ds = GetVirtualItemDetails(_objInput, _Action);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    _objResponse = new MrchVirtualItemList();
                    // Convert.ToString already turns DBNull into an empty string, so this check
                    // ends up with the column's text, or string.Empty when it is null or blank.
                    // The same pattern repeats for each column below.
                    _objResponse.ProductStoreID = !string.IsNullOrEmpty(Convert.ToString(dr["ProductStoreID"])) ? Convert.ToString(dr["ProductStoreID"]) : string.Empty;
                    _objResponse.CategoryName = !string.IsNullOrEmpty(Convert.ToString(dr["Category_Name"])) ? Convert.ToString(dr["Category_Name"]) : string.Empty;
                    _objResponse.StoreID = !string.IsNullOrEmpty(Convert.ToString(dr["StoreID"])) ? Convert.ToString(dr["StoreID"]) : string.Empty;
                    _objResponse.ProductName = !string.IsNullOrEmpty(Convert.ToString(dr["VirtualProductName"])) ? Convert.ToString(dr["VirtualProductName"]) : string.Empty;
                    // Reads the item code from the Upc_Code column, which AddVirtualItems also
                    // relies on for its duplicate message.
                    _objResponse.Item_Code = !string.IsNullOrEmpty(Convert.ToString(dr["Upc_Code"])) ? Convert.ToString(dr["Upc_Code"]) : string.Empty;
                    _objResponse.Qty = !string.IsNullOrEmpty(Convert.ToString(dr["Item_Qty"])) ? Convert.ToString(dr["Item_Qty"]) : string.Empty;
                    _objResponse.CategoryID = !string.IsNullOrEmpty(Convert.ToString(dr["CategoryID"])) ? Convert.ToString(dr["CategoryID"]) : string.Empty;
                    _objResponse.Active_Status = !string.IsNullOrEmpty(Convert.ToString(dr["Status"])) ? Convert.ToString(dr["Status"]) : string.Empty;
                    // The argument passed to string.Format is a string, which is not IFormattable,
                    // so the C specifier has no effect and the text goes in unchanged. A SalePrice
                    // rendered as "12.50" stays "12.50", and a null price becomes "0.00".
                    _objResponse.ProductValue = string.Format("{0:C}", (!string.IsNullOrEmpty(Convert.ToString(dr["SalePrice"])) ? Convert.ToString(dr["SalePrice"]) : "0.00"));
                    // Size and both brand fields are not read from the row, so they are always
                    // empty in this response.
                    _objResponse.Size = string.Empty;
                    _objResponse.BrandID = string.Empty;
                    _objResponse.BrandName = string.Empty;
                    _response.Add(_objResponse);
                }
                if (_response.Count > 0)
                {
                    _objOutput.status = "Success";
                    _objOutput.errorMessage = "Get Virtual Item List Successfully";
                    _objOutput.VirtualItemList = _response;
                }

                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "OK";
                    _objOutput.VirtualItemList = new List<MrchVirtualItemList>();
                }
            }
            else
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Record Not Found !!";
                _objOutput.VirtualItemList = new List<MrchVirtualItemList>();

            }
            return _objOutput;
        }

        /// <summary>
        /// Activates or deactivates an item with a direct UPDATE on tbl_product_store_master
        /// instead of a procedure. int.Parse and long.Parse convert the inputs first, so empty,
        /// null, non-numeric or overflowing values throw before any database call. Such exceptions
        /// are caught below and reported as "Failed".
        /// </summary>
        public MrchMainListVirtualItem MrchactiveDeactiveVirtualItem(MrchVirtualItemDetails _objInput)
        {
            MrchMainListVirtualItem _objOutput = new MrchMainListVirtualItem();
            string Query;
            try
            {
                // For example, Active_Status "0" and ProductStoreID "42" produce "Update
                // tbl_product_store_master set Status=0 where ProductStoreID=42".
                Query = "Update tbl_product_store_master set Status=" + int.Parse(_objInput.Active_Status) + " where ProductStoreID=" + long.Parse(_objInput.ProductStoreID);
                int resultStatus = 0;
                resultStatus = objDAL.ExecuteNonQuery_IUD(Query);
                // Counts the update as successful only when the helper returns exactly 1.
                if (resultStatus == 1)
                {
                    // Reloads the list with action "4". The success messages set after this
                    // overwrite the status the reload produced.
                    _objOutput = GetVirtualItemsList(_objInput, Convert.ToString(4));
                    // Compares the original string: only "1" counts as activation. Any other value
                    // that parsed, such as "0" or "2", is reported as deactivation.
                    if (_objInput.Active_Status == "1")
                    {
                        _objOutput.status = "Success";
                        _objOutput.errorMessage = "Record Activated Successfully !!";
                    }
                    else
                    {
                        _objOutput.status = "Success";
                        _objOutput.errorMessage = "Record Deactivated Successfully !!";
                    }
                }
                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Something went wrong, Please try again !!";
                }

            }
            catch (Exception ex)
            {
                // Logs with an empty string in the fourth argument, where the other handlers pass
                // "0". The response then gets the same generic failure text as an update that
                // changed nothing.
                CommonMethods.ErrorLogEntryPanel("MrchactiveDeactiveVirtualItem ", "MrchactiveDeactiveVirtualItem", ex.Message, "", _objInput.AppKey, "Mrch App");
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, Please try again !!";
            }
            return _objOutput;
        }
        #region AssignVirtual Item

        /// <summary>
        /// Sends the assignment fields to SP_Mrch_AssignVirtualItem under the given action and
        /// returns the procedure's result. An exception is logged and returned as 0, just like the
        /// virtual item write helper.
        /// </summary>
        public int AddAssignVirtualItemsDetail(MrchAssignVirtualItem _objInput, string _action)
        {
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", _action));
                _objListParam.Add(new MySqlParameter("@_ID", _objInput.ID));
                _objListParam.Add(new MySqlParameter("@_CategoryName", _objInput.CategoryName));
                _objListParam.Add(new MySqlParameter("@_StoreId", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_ProductName", _objInput.ProductName));
                // Sends ItemSize under the name @_Size.
                _objListParam.Add(new MySqlParameter("@_Size", _objInput.ItemSize));
                _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
                _objListParam.Add(new MySqlParameter("@_Qty", _objInput.Qty));
                _objListParam.Add(new MySqlParameter("@_CategoryID", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("@_Active_Status", _objInput.Active_Status));
                _objListParam.Add(new MySqlParameter("@_ProductValue", _objInput.ProductValue));

                return objDAL.SP_Responce_return("SP_Mrch_AssignVirtualItem", _objListParam.ToArray());

            }
            catch (Exception Ex)
            {
                CommonMethods.ErrorLogEntryPanel("AppService >> VirtualItem ", "MrchAddVirtualItem_Action", Ex.Message, "0", _objInput.AppKey, "Mrch App");
                return (0);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Fetches assignments for the input's StoreID with integer action 8 on
        /// SP_Store_VirtualItem. Every other parameter gets a blank or zero placeholder, so the
        /// call carries the same eight parameters that the other SP_Store_VirtualItem calls here
        /// send.
        /// </summary>
        public MrchMainListAssignVirtualItem GetAssignVirtualItemsList(MrchAssignVirtualItem _objInput, string _Action)
        {
            MrchMainListAssignVirtualItem _objOutput = new MrchMainListAssignVirtualItem();
            MrchAssignVirtualItemList _objResponse = new MrchAssignVirtualItemList();
            List<MrchAssignVirtualItemList> _response = new List<MrchAssignVirtualItemList>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 8));//SP_Store_VirtualItem
            _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("@_Item_Code", string.Empty));
            _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
            _objListParam.Add(new MySqlParameter("@_Qty", 0));
            _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
            _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
            _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));




            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
            // No rows gives "Failed" with "Record Not Found !!" and an empty list.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // Copies columns with plain Convert.ToString, so a DBNull column becomes an
                    // empty string. ProductValue is not set on these entries.
                    _response.Add(new MrchAssignVirtualItemList { Active_Status = Convert.ToString(dr["Active_Status"]), CategoryID = Convert.ToString(dr["CategoryID"]), CategoryName = Convert.ToString(dr["Category_Name"]), Item_Code = Convert.ToString(dr["Item_Code"]), ItemSize = Convert.ToString(dr["Size"]), ProductName = Convert.ToString(dr["VirtualProductName"]), ID = Convert.ToString(dr["ID"]), Qty = Convert.ToString(dr["Qty"]), StoreID = Convert.ToString(dr["StoreID"]) });
                }
                if (_response.Count > 0)
                {
                    _objOutput.status = "Success";
                    _objOutput.errorMessage = "Get Assign Virtual Item List Successfully";
                    _objOutput.AssignVirtualItemList = _response;
                }

                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Failed";
                    _objOutput.AssignVirtualItemList = new List<MrchAssignVirtualItemList>();
                }
            }
            else
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Record Not Found !!";
                _objOutput.AssignVirtualItemList = new List<MrchAssignVirtualItemList>();

            }
            return _objOutput;
        }

        /// <summary>
        /// Assigns a size to a virtual item code in three steps. Action 9 checks whether Item_Code
        /// and ItemSize are already assigned, and any row fails with "This Size is Already
        /// Asigned". Action 10 loads the matching item rows for the store and code. For each row,
        /// action 11 writes an assignment. The first write that returns anything other than 1 stops
        /// the method with a failure.
        /// </summary>
        public MrchMainListAssignVirtualItem AddAssignVirtualItems(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objOutput = new MrchMainListAssignVirtualItem();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 9));
            // Sends StoreID 0 in the check rather than the input's store, so only the code and
            // size come from the caller.
            _objListParam.Add(new MySqlParameter("@_StoreID", 0));
            _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
            _objListParam.Add(new MySqlParameter("@_Size", _objInput.ItemSize));
            _objListParam.Add(new MySqlParameter("@_Qty", 0));
            _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
            _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
            _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
            _ds = new DataSet();
            _ds = objDAL.SP_DataSet_return("SP_Store_VirtualItem", _objListParam.ToArray());
            // Treats any row from the check as an existing assignment.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "This Size is Already Asigned";
            }
            else
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 10));
                // Looks up the item rows using the input's store and code, with the size left
                // blank.
                _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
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
                        // Uses VirtualItemDetails only to hold one row's values before they go
                        // into parameters. Its ID of "1" is never sent.
                        VirtualItemDetails _objInput2 = new VirtualItemDetails();
                        _objInput2.CategoryName = Convert.ToString(dr["Category_Name"].ToString());
                        _objInput2.StoreID = Convert.ToString(dr["StoreID"]);
                        _objInput2.ID = "1";
                        _objInput2.ProductName = dr["VirtualProductName"].ToString();
                        _objInput2.Item_Code = dr["Upc_Code"].ToString();
                        _objInput2.Qty = dr["Item_Qty"].ToString();
                        _objInput2.CategoryID = dr["CategoryID"].ToString();
                        _objInput2.Active_Status = dr["Status"].ToString();
                        // Replaces a blank or null SalePrice with "0.00" so Convert.ToDecimal
                        // below gets parseable text. Non-numeric text would still throw
                        // FormatException out of this method.
                        _objInput2.ProductValue = !string.IsNullOrEmpty(Convert.ToString(dr["SalePrice"])) ? Convert.ToString(dr["SalePrice"]) : "0.00";
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("@_action", 11));
                        // Takes the store, quantity, category, price and name from the fetched
                        // row, and the code and size from the caller's input.
                        _objListParam.Add(new MySqlParameter("@_StoreID", _objInput2.StoreID));
                        _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.Item_Code));
                        _objListParam.Add(new MySqlParameter("@_Size", _objInput.ItemSize));
                        _objListParam.Add(new MySqlParameter("@_Qty", _objInput2.Qty));
                        _objListParam.Add(new MySqlParameter("@_CategoryID", _objInput2.CategoryID));
                        _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(_objInput2.ProductValue)));
                        _objListParam.Add(new MySqlParameter("@_ProductName", _objInput2.ProductName));

                        // Writes each row on its own, so rows written before a failing one are not
                        // undone by this method.
                        int resultStatus = objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
                        if (resultStatus != 1)

                        {
                            _objOutput.status = "Failed";
                            _objOutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                            return _objOutput;
                        }


                        // Runs the reload and the Success message after every row, so the response
                        // reflects the last iteration. The foreach evaluated the original Rows
                        // collection once, so the reload replacing _ds does not change which rows
                        // the loop visits.
                        _objOutput = GetAssignVirtualItemsList(_objInput, Convert.ToString(4));
                        _objOutput.status = "Success";
                        _objOutput.errorMessage = "Record Saved Successfully !!";
                    }
                }
                else
                {
                    // Reached when action 10 finds no item rows; no assignment is written.
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Record Not Found !!";
                }

            }
            return _objOutput;
        }

        /// <summary>
        /// Removes an assignment with action 12, then reloads the store's assignment list when the
        /// procedure returns 1. Any other result gives the generic failure message with no list.
        /// </summary>
        public MrchMainListAssignVirtualItem RemoveAssignVirtualItems(MrchAssignVirtualItem _objInput)
        {
            MrchMainListAssignVirtualItem _objOutput = new MrchMainListAssignVirtualItem();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@_action", 12));
            _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
            // Sends the input's ID in the @_Item_Code slot, so the procedure receives the
            // assignment ID under that name.
            _objListParam.Add(new MySqlParameter("@_Item_Code", _objInput.ID));
            _objListParam.Add(new MySqlParameter("@_Size", string.Empty));
            _objListParam.Add(new MySqlParameter("@_Qty", 0));
            _objListParam.Add(new MySqlParameter("@_CategoryID", 0));
            _objListParam.Add(new MySqlParameter("@_ProductValue", Convert.ToDecimal(0)));
            _objListParam.Add(new MySqlParameter("@_ProductName", string.Empty));
            int resultStatus = 0;
            resultStatus = objDAL.SP_Responce_return("SP_Store_VirtualItem", _objListParam.ToArray());
            if (resultStatus == 1)
            {
                _objOutput = GetAssignVirtualItemsList(_objInput, Convert.ToString(4));
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Record Removed Successfully !!";

            }
            else
            {
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong, our best int on it, sorry for intrupation !!";
                return _objOutput;

            }
            return _objOutput;
        }
        #endregion
    }



}
