/*
 * Brings a store's inventory in MySQL up to date from point-of-sale uploads and spreadsheet
 * imports, working almost entirely through stored procedures. Each public method first resolves a
 * store ID from the POS ID. UploaData and UploaData_ForExcel then optionally reprice every item
 * from the store's bulk price rule and walk each item through a fixed sequence of upload-procedure
 * actions. Those actions decide whether the item is updated, added from an existing product or
 * inserted for approval, and each run ends with a count report. UploaData also records matched
 * item codes per slot number so that, on the last lot, the codes returned for that slot have their
 * store quantity set to zero. UpdateStockQtyZero runs one store-wide action, and all methods reuse
 * the same connection, command, adapter and dataset fields, replacing them step by step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using PagedList;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using MySql.Data.MySqlClient;
using System.Data;

namespace Allarel.Models
{
    /// <summary>
    /// Keeps no per-call data beyond the shared ADO.NET fields. Each public method opens its own
    /// connection from _ConStr and reports its outcome through a ReturnUploaInvDataIputist whose
    /// status is "Success" or "Failed" with a message. Errors inside the try blocks do not
    /// propagate to the caller.
    /// </summary>
    public class UploaInvData
    {
        /// <summary>
        /// The connection, command, adapter and dataset are fields rather than locals, so each step
        /// overwrites the previous step's objects. A result must be read from _ds before the next
        /// Fill assigns a new DataSet to it.
        /// </summary>
        MySqlConnection _sqlConn;
        MySqlDataAdapter _sqlAdp;
        MySqlCommand _sqlCmd;
        DataSet _ds;
        /// <summary>
        /// Taken from CommonMethods when the instance is created, so every method here connects
        /// with the same connection string.
        /// </summary>
        private string _ConStr = CommonMethods._ConStr;


        
        /// <summary>
        /// Resolves the store for _objInput.POSID, runs SP_APP_INV_UPLOADPRECESS with action 6 and
        /// every item field set to 0, then writes a report row. It returns "Failed" with the
        /// store-details message both when no usable store ID is found and when any statement
        /// inside the try block throws.
        /// </summary>
        public ReturnUploaInvDataIputist UpdateStockQtyZero(GetUpdateMinutes _objInput)
        {
            ReturnUploaInvDataIputist _objOutput = new ReturnUploaInvDataIputist();
            _sqlConn = new MySqlConnection(_ConStr);

            // The connection is opened before the try block, so a failure to connect propagates to
            // the caller instead of becoming a "Failed" result.
            _sqlConn.Open();
            try
            {

                // The store lookup reads only the first result table of this procedure; the
                // StoreID column of its first row becomes the store for every later call in this
                // method.
                _sqlCmd = new MySqlCommand("SP_Store_GetStoreIdFromPosId", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("posid", _objInput.POSID);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                _sqlAdp.Fill(_ds);
                // With no rows, the StoreID already on the input object is kept, so a value set by
                // the caller can still pass the check below.
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    _objInput.StoreID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);

                }
                // A store ID that is null, empty or the string "0" counts as unconfigured. The
                // true branch is empty, so only the else path acts, and it ends the method before
                // any write.
                if (_objInput.StoreID != null && _objInput.StoreID != string.Empty && _objInput.StoreID != "0")
                { }
                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Please Update Your Store Details on Booze Me Portal";
                    return _objOutput;
                }



                // The lookup command is disposed before the field points at the action 6 command;
                // the one open connection serves all three calls.
                _sqlCmd.Dispose();
                _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                // Action 6 receives the store ID with zero for item code, quantity, price,
                // category, brand, product and size, so the call targets the store rather than any
                // single item.
                _sqlCmd.Parameters.AddWithValue("_action", 6);
                _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                _sqlCmd.Parameters.AddWithValue("_itemCode", 0);
                _sqlCmd.Parameters.AddWithValue("_stockQty", 0);
                _sqlCmd.Parameters.AddWithValue("_SalePrice", 0);
                _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                _sqlCmd.Parameters.AddWithValue("_Size", 0);
                _sqlCmd.ExecuteNonQuery();

                // The report for this operation passes 5000 for every count and, unlike the report
                // calls in the upload methods, sends no _SlotNumber parameter.
                _sqlCmd = new MySqlCommand("SP_Upload_Invetory_ReportInsert", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("_POSID", _objInput.POSID);
                _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                _sqlCmd.Parameters.AddWithValue("_TotalNewAded", 5000);
                _sqlCmd.Parameters.AddWithValue("_TotalUpated", 5000);
                _sqlCmd.Parameters.AddWithValue("_TotalRecors", 5000);
                _sqlCmd.Parameters.AddWithValue("_TotalVirtual", 5000);
                _sqlCmd.Parameters.AddWithValue("_TotalAded", 5000);
                _sqlCmd.Parameters.AddWithValue("_totalApvPending", 5000);
                _sqlCmd.ExecuteNonQuery();
                _sqlConn.Close();

                _objOutput.status = "Success";
                _objOutput.errorMessage = "OK";



            }
            catch (Exception ex)
            {

                // Any exception, including one from the report insert, is reported with the same
                // store-details message as a missing store, so the result cannot tell the two
                // cases apart.
                _sqlConn.Close();

                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Please Update Your Store Details on Booze Me Portal";
            }

            return _objOutput;
        }
        /// <summary>
        /// Processes one lot of POS items for a store. It resolves the store, loads the store's
        /// bulk price rule, then reprices each item and writes it through the
        /// SP_APP_INV_UPLOADPRECESS actions. After the loop it writes a count report and, when the
        /// lot is flagged as last, zeroes the quantity of the codes left in the slot's temp list.
        /// It returns "Success" once every step has run, or "Failed" with a generic message if any
        /// step throws.
        /// </summary>
        public ReturnUploaInvDataIputist UploaData(UploaInvDataInput _objInput)
        {
            // Report counters: every entry in the list, items updated through action 3, items
            // added through action 4, items flagged virtual, and new items inserted for approval.
            int _TotalRecord = 0;
            int _TotalUpdated = 0;
            int _TotalAdded = 0;
            int _TotalVertual = 0;
            int _totalApvPending = 0;

            BulckChangePrizeValuemodel _bulkUpdatemodel = new BulckChangePrizeValuemodel();
            ReturnUploaInvDataIputist _objOutput = new ReturnUploaInvDataIputist();
            // Set to 1 only when the store has a bulk price rule; while it stays 0, sale prices
            // are sent exactly as uploaded.
            int isbulkUpdate = 0;
            // Overwritten for every item, so after the loop it holds the final item's islastLot,
            // and only that value decides whether the last-lot cleanup runs. An empty list leaves
            // it at 0.
            int _islastlot = 0;

            try
            {
                // The connection is opened inside the try block here, so a connection failure also
                // ends as "Failed"; the finally block closes it on every path, including the early
                // return below.
                _sqlConn = new MySqlConnection(_ConStr);

                _sqlConn.Open();
                _sqlCmd = new MySqlCommand("SP_Store_GetStoreIdFromPosId", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("posid", _objInput.POSID);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                _sqlAdp.Fill(_ds);
                // Only the first row's StoreID is taken; with no rows the caller's StoreID stands
                // and is checked by the condition below.
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    _objInput.StoreID = Convert.ToString(_ds.Tables[0].Rows[0]["StoreID"]);
                   
                }
                // Same rule as in UpdateStockQtyZero: null, empty or "0" stops the method with the
                // store-details message before any item is touched.
                if (_objInput.StoreID != null && _objInput.StoreID != string.Empty && _objInput.StoreID != "0")
                { }
                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Please Update Your Store Details on Booze Me Portal";
                    return _objOutput;
                }
           
                

               
                 // Only the command is disposed; the adapter and dataset fields are simply
                 // replaced by the new objects below.
                 _sqlCmd.Dispose();
                // Both store ID and POS ID are sent, so the procedure can match a rule for this
                // POS. Only the first returned row is copied into the model, and its presence
                // alone switches repricing on.
                _sqlCmd = new MySqlCommand("SP_Store_GetBulkPriceUpdateValueFromStorId", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("storeId", _objInput.StoreID);
                _sqlCmd.Parameters.AddWithValue("posID", _objInput.POSID);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                _sqlAdp.Fill(_ds);
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    _bulkUpdatemodel.OprationType = Convert.ToString(_ds.Tables[0].Rows[0]["OprationType"]);
                    _bulkUpdatemodel.PercentageType = Convert.ToString(_ds.Tables[0].Rows[0]["PercentageType"]);
                    _bulkUpdatemodel.Type = Convert.ToString(_ds.Tables[0].Rows[0]["Type"]);
                    _bulkUpdatemodel.Pricevalue = Convert.ToString(_ds.Tables[0].Rows[0]["PriceValue"]);
                    _bulkUpdatemodel.EndWith = Convert.ToString(_ds.Tables[0].Rows[0]["Endwithvalue"]);

                    isbulkUpdate = 1;

                }



                // Counts list entries before the loop runs, so the reported total includes items
                // that are later left unchanged by action 5.
                _TotalRecord = _objInput._objItemList.Count;
                foreach (var n in _objInput._objItemList)
                {
                    // An empty or null islastLot becomes "0"; any other non-numeric text makes
                    // Convert.ToInt32 throw, and the whole call ends as "Failed".
                    if (n.islastLot == string.Empty || n.islastLot == null)
                    { n.islastLot = "0"; }
                    _islastlot = Convert.ToInt32(n.islastLot);

                    // Only the exact string "1" counts as virtual, and the flag changes only the
                    // report count, not how the item is written.
                    if (n.isVirtual == "1")
                    {
                        _TotalVertual++;
                    }
                    if (isbulkUpdate > 0)
                    {
                        double TempPrice = 0;
                        // Normalises the price to two decimals first, so "10.5" becomes "10.50"
                        // and a SAME rule still sends the price in that form. A price that is not
                        // numeric throws here and fails the call.
                        n.salePrice = String.Format("{0:0.00}", Convert.ToDecimal(n.salePrice));

                        // SAME keeps the normalised price. INCREASE and DECREASE are handled
                        // below; any other operation text leaves TempPrice at 0, so the price is
                        // written as "0.00".
                        if (_bulkUpdatemodel.OprationType != "SAME")
                        {
                            if (_bulkUpdatemodel.OprationType == "INCREASE")
                            {
                                // A Type of "p", in any case, means a percentage rule; any other
                                // Type applies Pricevalue as a flat amount.
                                if (_bulkUpdatemodel.Type.ToLower() == "p")
                                {
                                    // MARKUP divides by the remaining share: price 10 with value
                                    // 20 gives 10 / (1 - 0.20) = 12.50. The repeated Type check
                                    // inside is already guaranteed by the outer branch.
                                    if (_bulkUpdatemodel.PercentageType == "MARKUP")
                                    {
                                        if (_bulkUpdatemodel.Type.ToLower() == "p")
                                        {
                                            TempPrice = (Convert.ToDouble(n.salePrice) / (1 - Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100));
                                        }

                                    }
                                    // MARGIN multiplies instead: price 10 with value 20 gives 10 *
                                    // 1.20 = 12.00. A percentage type that is neither MARKUP nor
                                    // MARGIN leaves TempPrice at 0.
                                    if (_bulkUpdatemodel.PercentageType == "MARGIN")
                                    {
                                        if (_bulkUpdatemodel.Type.ToLower() == "p")
                                        {
                                            TempPrice = (Convert.ToDouble(n.salePrice) * (1 + Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100));

                                        }
                                    }
                                }
                                else
                                {
                                    // Flat increase: price 10.00 with value 2.5 gives 12.5,
                                    // formatted later as "12.50".
                                    TempPrice = Convert.ToDouble(Convert.ToDouble(n.salePrice) + Convert.ToDouble(_bulkUpdatemodel.Pricevalue));
                                }


                            }
                            // A percentage decrease removes that share, so 10 with 20 gives 8. A
                            // flat decrease subtracts the value, so 10 - 2.5 gives 7.5. No lower
                            // bound is applied, so a flat value larger than the price yields a
                            // negative price.
                            if (_bulkUpdatemodel.OprationType == "DECREASE")
                            {
                                if (_bulkUpdatemodel.Type.ToLower() == "p")
                                {
                                    TempPrice = Convert.ToDouble(n.salePrice) * (1 - Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100);
                                }
                                else
                                {
                                    TempPrice = Convert.ToDouble(Convert.ToDouble(n.salePrice) - Convert.ToDouble(_bulkUpdatemodel.Pricevalue));
                                }
                            }

                            // Rounds to two places so that the format below always yields exactly
                            // two decimals, which the end-with replacement counts on.
                            TempPrice = Math.Round(TempPrice, 2);



                            n.salePrice = String.Format("{0:0.00}", TempPrice);



                            // An end-with value of "0", empty or null turns this step off; any
                            // other value replaces the final characters of the formatted price.
                            if (_bulkUpdatemodel.EndWith != "0" && _bulkUpdatemodel.EndWith != string.Empty && _bulkUpdatemodel.EndWith != null)
                            {

                                string _endwithpric = "0";
                                // A two-character end-with replaces both decimals, so "12.50" with
                                // "99" becomes "12.99". Any other length replaces only the last
                                // digit, so "12.50" with "9" becomes "12.59".
                                if (_bulkUpdatemodel.EndWith.Length == 2)
                                {
                                    _endwithpric = n.salePrice.Substring(0, n.salePrice.Length - 2);
                                }
                                else
                                {
                                    _endwithpric = n.salePrice.Substring(0, n.salePrice.Length - 1);

                                }


                                _endwithpric = _endwithpric + _bulkUpdatemodel.EndWith;

                                n.salePrice = _endwithpric;
                            }





                        }

                    }


                    // Action 1 looks the item up for this store using its code, quantity, final
                    // price and size. A non-empty result sends it down the existing-product path;
                    // an empty one sends it down the new-item path.
                    _sqlCmd.Dispose();
                    _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                    _sqlCmd.Parameters.AddWithValue("_action", 1);
                    _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                    _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                    _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                    _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                    _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                    _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                    _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                    _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                    _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                    _ds = new DataSet();
                    // The rows are read rather than just counted: their number picks the path, and
                    // each row later supplies the category, brand and product IDs for action 4.
                    _sqlAdp.Fill(_ds);




                    if (_ds.Tables[0].Rows.Count > 0)
                    {

                        _sqlCmd.Dispose();
                        {
                            // Each action 1 row is handled with the same item values, so one item
                            // can raise the updated or added counters more than once when the
                            // procedure returns several rows.
                            foreach (DataRow dr in _ds.Tables[0].Rows)
                            {
                                _sqlCmd.Dispose();
                                _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                                _sqlCmd.CommandType = CommandType.StoredProcedure;
                                // Action 2 is a second check with the same inputs. Rows in its
                                // result lead to action 3, an update; no rows lead to action 4, an
                                // add based on the current action 1 row.
                                _sqlCmd.Parameters.AddWithValue("_action", 2);
                                _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                                _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                                _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                                _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                                _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                                _sqlCmd.Parameters.AddWithValue("_strTempBrandID",0);
                                _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                                _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                                // The check's result goes into its own DataSet, leaving _ds
                                // holding the action 1 rows.
                                DataSet _dsverifyvalue = new DataSet();
                                _sqlAdp.Fill(_dsverifyvalue);

                                if (_dsverifyvalue.Tables[0].Rows.Count > 0)
                                {
                                    _sqlCmd.Dispose();
                                    _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                                    _sqlCmd.Parameters.AddWithValue("_action", 3);
                                    _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                                    _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                                   

                                    // Zero or negative quantities are sent as 0; a quantity that
                                    // is not an integer string makes Convert.ToInt32 throw and
                                    // fails the call.
                                    if (Convert.ToInt32(n.stockQty) > 0)
                                    {
                                        _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                                    }

                                    else
                                    {
                                        _sqlCmd.Parameters.AddWithValue("_stockQty", 0);
                                    }
                                    _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                                    _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                                    _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                                    _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                                    _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                                    _sqlCmd.ExecuteNonQuery();
                                    _TotalUpdated++;
                                }

                                else
                                {


                                    _sqlCmd.Dispose();



                                    string _upCategoryId = string.Empty;
                                    string _upBrandID = string.Empty;
                                    string _upProductId = "0";


                                    // Category and brand come from the current action 1 row, with
                                    // empty values sent as "0". The product ID is passed as read,
                                    // so a DBNull value arrives as an empty string.
                                    _upCategoryId = Convert.ToString(dr["CategoryID"]);
                                    _upBrandID = Convert.ToString(dr["BrandID"]);

                                    if (_upCategoryId == string.Empty || _upCategoryId == null)
                                    {
                                        _upCategoryId = "0";
                                    }

                                    if (_upBrandID == string.Empty || _upBrandID == null)
                                    {
                                        _upBrandID = "0";
                                    }
                                    _upProductId = Convert.ToString(dr["ProductID"]);

                                    _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                                    _sqlCmd.Parameters.AddWithValue("_action", 4);
                                    _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                                    _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);

                                    // Same quantity rule as for action 3: anything not above zero
                                    // is sent as 0.
                                    if (Convert.ToInt32(n.stockQty) > 0)
                                    {
                                        _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                                    }
                                    else
                                    {
                                        _sqlCmd.Parameters.AddWithValue("_stockQty", 0);
                                    }

                                    _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                                    _sqlCmd.Parameters.AddWithValue("_strTemCatID", _upCategoryId);
                                    _sqlCmd.Parameters.AddWithValue("_strTempBrandID", _upBrandID);
                                    _sqlCmd.Parameters.AddWithValue("_ProductID", _upProductId);
                                    _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                                    _sqlCmd.ExecuteNonQuery();

                                    // Only action 4 raises _TotalAdded; the approval inserts
                                    // further down are counted separately in _totalApvPending.
                                    _TotalAdded++;


                                }
                                _sqlCmd.Dispose();
                                // After each action 1 row, action 1 of the temp-list procedure
                                // records the item code for this store and slot; the last-lot step
                                // reads these records back. Items on the new-item path are never
                                // recorded here.
                                _sqlCmd = new MySqlCommand("Sp_Insert_store_inv_update_temp_upc_list", _sqlConn);
                                _sqlCmd.CommandType = CommandType.StoredProcedure;
                                _sqlCmd.Parameters.AddWithValue("_action", 1);
                                _sqlCmd.Parameters.AddWithValue("_Upc_Code", n.itemCode);
                                _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                                _sqlCmd.Parameters.AddWithValue("_SlotNumber", _objInput.slotNumber);
                                _sqlCmd.ExecuteNonQuery();
                            
                            }
                        }
                    }
                    else
                    {

                        string _upCategoryId = string.Empty;
                        string _upBrandID = string.Empty;
                        string _upProductId = "0";
                        string _strqry = string.Empty;

                        MySqlHelper _objMyHelper = new MySqlHelper();

                        var _categoryname = new DataTable();
                        // Looks up the category by exact name, with a null category sent as an
                        // empty string; when nothing matches, the ID stays empty.
                        _strqry = "SELECT * FROM tbl_category_master where category_name=@category_name";

                        _sqlCmd = new MySqlCommand(_strqry, _sqlConn);
                        _sqlCmd.Parameters.AddWithValue("@category_name", n.category ?? string.Empty);
                        _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                        _sqlAdp.Fill(_categoryname);
                        if (_categoryname.Rows.Count > 0)
                            _upCategoryId = Convert.ToString(_categoryname.Rows[0]["CategoryID"]);

                        _upBrandID = _upCategoryId;
                        _upProductId = "0";

                        // Action 5 is called with zeros for category, brand and product. If it
                        // returns any row the item is left as it is, and it counts only toward the
                        // record and virtual totals.
                        _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS", _sqlConn);
                        _sqlCmd.CommandType = CommandType.StoredProcedure;
                        _sqlCmd.Parameters.AddWithValue("_action", 5);
                        _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                        _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                        _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                        _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                        _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                        _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                        _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                        _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                        _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                        DataSet _dsNewItemCheck = new DataSet();
                        _sqlAdp.Fill(_dsNewItemCheck);

                        if (_dsNewItemCheck.Tables[0].Rows.Count > 0)
                        {

                        }
                        else
                        {

                            _sqlCmd.Dispose();
                            // Reached only when action 5 returns nothing. The item is inserted
                            // with new-item flag 1, zero category and brand IDs, and the uploaded
                            // name, price, quantity, category and brand names and size, and each
                            // insert counts toward the approval-pending total.
                            _sqlCmd = new MySqlCommand("Add_New_Item_In_tbl_Prodcut_Mast", _sqlConn);
                            _sqlCmd.CommandType = CommandType.StoredProcedure;
                            _sqlCmd.Parameters.AddWithValue("_catID", 0);
                            _sqlCmd.Parameters.AddWithValue("_brandid", 0);
                            _sqlCmd.Parameters.AddWithValue("_upc", n.itemCode);
                            _sqlCmd.Parameters.AddWithValue("_prodcutName", n.itemName);
                            _sqlCmd.Parameters.AddWithValue("_isnewitem", 1);
                            _sqlCmd.Parameters.AddWithValue("_storeID", _objInput.StoreID);
                            _sqlCmd.Parameters.AddWithValue("_itemPrice", n.salePrice);
                            _sqlCmd.Parameters.AddWithValue("_item_qty", n.stockQty);
                            _sqlCmd.Parameters.AddWithValue("_categorName", n.category);
                            _sqlCmd.Parameters.AddWithValue("_brandname", n.brandname);
                            _sqlCmd.Parameters.AddWithValue("_size", n.itemsize);



                            _sqlCmd.ExecuteNonQuery();
                            _totalApvPending++;

                            _sqlCmd.Dispose();
                        }
                    }



                }
                // Written once per lot after all items. The approval-pending count is sent both as
                // _TotalNewAded and as _totalApvPending, and the slot number ties the report to
                // this lot.
                _sqlCmd = new MySqlCommand("SP_Upload_Invetory_ReportInsert", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("_POSID", _objInput.POSID);
                _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                _sqlCmd.Parameters.AddWithValue("_TotalNewAded", _totalApvPending);
                _sqlCmd.Parameters.AddWithValue("_TotalUpated", _TotalUpdated);
                _sqlCmd.Parameters.AddWithValue("_TotalRecors", _TotalRecord);
                _sqlCmd.Parameters.AddWithValue("_TotalVirtual", _TotalVertual);
                _sqlCmd.Parameters.AddWithValue("_TotalAded", _TotalAdded);
                _sqlCmd.Parameters.AddWithValue("_totalApvPending", _totalApvPending);
                _sqlCmd.Parameters.AddWithValue("_SlotNumber", _objInput.slotNumber);

                _sqlCmd.ExecuteNonQuery();

                // Runs only when the list's final item carried islastLot 1, after this lot's
                // report has been written.
                if (_islastlot == 1)
                {
                    string _zero_item_in_store_string = string.Empty;

                    _sqlCmd.Dispose();
                    // Action 2 of the temp-list procedure returns rows with an upc_code column for
                    // this store and slot, and those codes are the ones zeroed below.
                    _sqlCmd = new MySqlCommand("Sp_Insert_store_inv_update_temp_upc_list", _sqlConn);
                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                    _sqlCmd.Parameters.AddWithValue("_action", 2);
                    _sqlCmd.Parameters.AddWithValue("_Upc_Code", 0);
                    _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                    _sqlCmd.Parameters.AddWithValue("_SlotNumber", _objInput.slotNumber);
                    _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                    _ds = new DataSet();
                    _sqlAdp.Fill(_ds);

                    // With no rows, no IN list is built, and the else branch only clears the
                    // slot's temp-list rows.
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        List<MySqlParameter> _zeroItemParams = new List<MySqlParameter>();
                        foreach (DataRow _dn in _ds.Tables[0].Rows)
                        {
                            // Each code gets its own named parameter, so no value is placed in the
                            // SQL text. Three rows give "@upc0,@upc1,@upc2," and the Trim below
                            // removes the trailing comma.
                            string _upcParamName = "@upc" + _zeroItemParams.Count;
                            _zero_item_in_store_string = _zero_item_in_store_string + _upcParamName + ",";
                            _zeroItemParams.Add(new MySqlParameter(_upcParamName, Convert.ToString(_dn["upc_code"])));
                        }

                        _zero_item_in_store_string = _zero_item_in_store_string.Trim(',');

                        // One command carries two statements: it sets the store's item_qty to 0
                        // for every listed code, then deletes this slot's temp-list rows so the
                        // next run of the slot starts empty.
                        string _zero_item_query = "update tbl_product_store_master set item_qty = 0 where StoreID = @StoreID and upc_Code in( " + _zero_item_in_store_string + ");";
                        _zero_item_query = _zero_item_query + "delete from store_inv_update_temp_upc_list where storeid = @StoreID and SlotNumber = @SlotNumber;";

                        _sqlCmd = new MySqlCommand(_zero_item_query, _sqlConn);
                        // The code parameters go in before @StoreID and @SlotNumber; all are bound
                        // by name, so the order of adding them has no effect.
                        _sqlCmd.Parameters.AddRange(_zeroItemParams.ToArray());
                        _sqlCmd.Parameters.AddWithValue("@StoreID", _objInput.StoreID);
                        _sqlCmd.Parameters.AddWithValue("@SlotNumber", _objInput.slotNumber);
                        _sqlCmd.ExecuteNonQuery();

                        // A second report row for the cleanup sends the number of zeroed codes as
                        // _TotalUpated and 1000 for every other count.
                        _sqlCmd = new MySqlCommand("SP_Upload_Invetory_ReportInsert", _sqlConn);
                        _sqlCmd.CommandType = CommandType.StoredProcedure;
                        _sqlCmd.Parameters.AddWithValue("_POSID", _objInput.POSID);
                        _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                        _sqlCmd.Parameters.AddWithValue("_TotalNewAded", 1000);
                        _sqlCmd.Parameters.AddWithValue("_TotalUpated", _ds.Tables[0].Rows.Count);
                        _sqlCmd.Parameters.AddWithValue("_TotalRecors", 1000);
                        _sqlCmd.Parameters.AddWithValue("_TotalVirtual", 1000);
                        _sqlCmd.Parameters.AddWithValue("_TotalAded", 1000);
                        _sqlCmd.Parameters.AddWithValue("_totalApvPending", 1000);
                       _sqlCmd.Parameters.AddWithValue("_SlotNumber", _objInput.slotNumber);
                        _sqlCmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // With no codes to zero, the slot's temp-list rows are still deleted.
                        string _zero_item_query = "delete from store_inv_update_temp_upc_list where storeid = @StoreID and SlotNumber = @SlotNumber;";
                         _sqlCmd = new MySqlCommand(_zero_item_query, _sqlConn);
                        _sqlCmd.Parameters.AddWithValue("@StoreID", _objInput.StoreID);
                        _sqlCmd.Parameters.AddWithValue("@SlotNumber", _objInput.slotNumber);
                        _sqlCmd.ExecuteNonQuery();
                    
                    }


                }
                // Closed here on success and again by finally, which also covers the early return
                // and the failure path.
                _sqlConn.Close();
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Inventory Updated Successfully";



                return _objOutput;

            }
            catch (Exception ex)
            {


                // Any exception in any step ends here, including bad number formats in item data.
                // Statements that already ran are not undone, because this method opens no
                // transaction.
                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong !!";

                return _objOutput;
            }
            finally
            {
                // Closing an already closed connection has no effect, so this call is harmless
                // after the Close on the success path.
                _sqlConn.Close();

            }


        }

        /// <summary>
        /// Rounds the price to two places, formats it as "0.00", then swaps the tail for endWith. A
        /// two-character endWith replaces the last two characters and any other length replaces
        /// one, so 12.3 with "99" gives "12.99" and with "9" gives "12.39". Unlike the inline step
        /// in UploaData, it takes a raw double and does the rounding itself.
        /// </summary>
        private string ApplyEndWith(double price, string endWith)
        {
            string _price = String.Format("{0:0.00}", Math.Round(price, 2));
            // Any length other than 2 removes one character, so "12.30" with "995" becomes
            // "12.3995"; callers pass it only non-empty values other than "0".
            int _len = endWith.Length == 2 ? 2 : 1;
            return _price.Substring(0, _price.Length - _len) + endWith;
        }

        /// <summary>
        /// The spreadsheet counterpart of UploaData, run inside one MySQL transaction. It resolves
        /// the store, applies the bulk price rule, sends each item through
        /// SP_APP_INV_UPLOADPRECESS_ExcelImport actions 1 to 5, and commits after the report row.
        /// It has no last-lot handling and keeps no slot temp list, and on any exception it rolls
        /// back and returns "Failed".
        /// </summary>
        public ReturnUploaInvDataIputist UploaData_ForExcel(UploaInvDataInput _objInput)
        {


            int TotalRecord = 0;
            int TotalUpdated = 0;
            int TotalAdded = 0;
            int TotalVertual = 0;
            int totalApvPending = 0;
            _sqlConn = new MySqlConnection(_ConStr);

            // Opening and beginning the transaction happen before the try block, so a failure in
            // either propagates to the caller rather than becoming a "Failed" result.
            _sqlConn.Open();
           
            MySqlTransaction transaction = null;
            // The transaction is committed only after the report insert; the early return for an
            // unusable store leaves without committing.
            transaction = _sqlConn.BeginTransaction();

            BulckChangePrizeValuemodel _bulkUpdatemodel = new BulckChangePrizeValuemodel();
            ReturnUploaInvDataIputist _objOutput = new ReturnUploaInvDataIputist();
            int isbulkUpdate = 0;
            try
            {

                _sqlCmd = new MySqlCommand("SP_Store_GetStoreIdFromPosId", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("posid", _objInput.POSID);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                _sqlAdp.Fill(_ds);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // Every returned row overwrites StoreID, so the last row wins; with no rows
                    // the caller's StoreID stands.
                    foreach (DataRow dr_d in _ds.Tables[0].Rows)
                    {
                        _objInput.StoreID = Convert.ToString(dr_d["StoreID"]);
                    }


                }
                if (_objInput.StoreID != null && _objInput.StoreID != string.Empty && _objInput.StoreID != "0")
                { }
                else
                {
                    _objOutput.status = "Failed";
                    _objOutput.errorMessage = "Please Update Your Store Details on Booze Me Portal";
                    return _objOutput;
                }

                _sqlCmd.Dispose();
                _sqlCmd = new MySqlCommand("SP_Store_GetBulkPriceUpdateValueFromStorId", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("storeId", _objInput.StoreID);
                // The POS ID is sent as 0, so the rule is matched by store alone. If several rows
                // come back, the loop leaves the last one in the model.
                _sqlCmd.Parameters.AddWithValue("posID", 0);
                _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                _ds = new DataSet();
                _sqlAdp.Fill(_ds);
                if (_ds.Tables[0].Rows.Count > 0)
                {

                    foreach (DataRow dr_price in _ds.Tables[0].Rows)
                    {
                        _bulkUpdatemodel.OprationType = Convert.ToString(dr_price["OprationType"]);
                        _bulkUpdatemodel.PercentageType = Convert.ToString(dr_price["PercentageType"]);
                        _bulkUpdatemodel.Type = Convert.ToString(dr_price["Type"]);
                        _bulkUpdatemodel.Pricevalue = Convert.ToString(dr_price["PriceValue"]);
                        _bulkUpdatemodel.EndWith = Convert.ToString(dr_price["Endwithvalue"]);

                        isbulkUpdate = 1;
                    }



                }



                TotalRecord = _objInput._objItemList.Count;
                foreach (var n in _objInput._objItemList)
                {

                    // As in UploaData, only "1" counts as virtual, and the flag affects only the
                    // report.
                    if (n.isVirtual == "1")
                    {
                        TotalVertual++;
                    }


                    if (isbulkUpdate > 0)
                    {
                        double TempPrice = 0;

                        // Prices are not normalised first. Results without an end-with value are
                        // written with Convert.ToString unrounded, so 10 / 0.8 is sent as "12.5"
                        // and a non-terminating result keeps all its digits.
                        if (_bulkUpdatemodel.OprationType != "SAME")
                        {
                            // For a percentage rule the increase price is computed first. MARGIN
                            // multiplies by 1 + value/100 and any other percentage type divides by
                            // 1 - value/100, so 10 with 20 gives 12 or 12.5.
                            if (_bulkUpdatemodel.Type.ToLower() == "p")
                            {
                                if (_bulkUpdatemodel.PercentageType == "MARGIN")
                                {
                                    TempPrice = (Convert.ToDouble(n.salePrice) * (1 + Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100));
                                }
                                else
                                {
                                    TempPrice = (Convert.ToDouble(n.salePrice) / (1 - Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100));
                                }

                                // TempPrice is used only for INCREASE. Every other non-SAME
                                // operation computes a decrease from the original price instead,
                                // so 10 with 20 gives 8.
                                if (_bulkUpdatemodel.OprationType == "INCREASE")
                                {
                                  
                                    if (_bulkUpdatemodel.EndWith != string.Empty && _bulkUpdatemodel.EndWith != null && _bulkUpdatemodel.EndWith != "0")
                                    {
                                        // ApplyEndWith does its own rounding, so price 12.5 with
                                        // end-with "99" is sent as "12.99".
                                        n.salePrice = ApplyEndWith(Convert.ToDouble(TempPrice), _bulkUpdatemodel.EndWith);
                                    }
                                    else
                                    {
                                        n.salePrice = Convert.ToString(Convert.ToDouble(TempPrice));
                                    }

                                }
                                else
                                {
                                    if (_bulkUpdatemodel.EndWith != string.Empty && _bulkUpdatemodel.EndWith != null && _bulkUpdatemodel.EndWith != "0")
                                    {
                                        n.salePrice = ApplyEndWith(Convert.ToDouble(n.salePrice) * (1 - Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100), _bulkUpdatemodel.EndWith);
                                    }
                                    else
                                    {
                                        n.salePrice = Convert.ToString(Convert.ToDouble(n.salePrice) * (1 - Convert.ToDouble(_bulkUpdatemodel.Pricevalue) / 100));
                                    }


                                }




                            }
                            else if (_bulkUpdatemodel.Type.ToLower() == "d")
                            {

                                if (_bulkUpdatemodel.OprationType == "INCREASE")
                                {
                                    if (_bulkUpdatemodel.EndWith != string.Empty && _bulkUpdatemodel.EndWith != null && _bulkUpdatemodel.EndWith != "0")
                                    {
                                        n.salePrice = ApplyEndWith(Convert.ToDouble(n.salePrice) + Convert.ToDouble(_bulkUpdatemodel.Pricevalue), _bulkUpdatemodel.EndWith);
                                    }
                                    else
                                    {
                                        n.salePrice = Convert.ToString(Convert.ToDouble(Convert.ToDouble(n.salePrice) + Convert.ToDouble(_bulkUpdatemodel.Pricevalue)));
                                    }

                                }
                                else
                                {
                                    if (_bulkUpdatemodel.EndWith != string.Empty && _bulkUpdatemodel.EndWith != null && _bulkUpdatemodel.EndWith != "0")
                                    {
                                        n.salePrice = ApplyEndWith(Convert.ToDouble(n.salePrice) - Convert.ToDouble(_bulkUpdatemodel.Pricevalue), _bulkUpdatemodel.EndWith);
                                    }
                                    else
                                    {
                                        n.salePrice = Convert.ToString(Convert.ToDouble(Convert.ToDouble(n.salePrice) - Convert.ToDouble(_bulkUpdatemodel.Pricevalue)));
                                    }


                                }


                            }



                        }

                    }





                    _sqlCmd.Dispose();
                    // Follows the same decision chain as UploaData against the Excel-import
                    // procedure. Action 1 finds the product, and for each returned row action 2
                    // chooses between action 3, an update, and action 4, an add.
                    _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS_ExcelImport", _sqlConn);
                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                    _sqlCmd.Parameters.AddWithValue("_action", 1);
                    _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                    _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                    _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                    _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                    _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                    _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                    _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                    _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                    _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                    _ds = new DataSet();
                    _sqlAdp.Fill(_ds);
                    if (_ds.Tables[0].Rows.Count > 0)
                    {

                        _sqlCmd.Dispose();
                        // As in UploaData, every action 1 row repeats the check with the same item
                        // values, so one item can be counted more than once.
                        foreach (DataRow dr in _ds.Tables[0].Rows)
                        {
                            _sqlCmd.Dispose();
                            _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS_ExcelImport", _sqlConn);
                            _sqlCmd.CommandType = CommandType.StoredProcedure;
                            _sqlCmd.Parameters.AddWithValue("_action", 2);
                            _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                            _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                            _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                            _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                            _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                            _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                            _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                            _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);


                            _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                            // The check's rows go into their own DataSet, leaving _ds holding the
                            // action 1 rows.
                            DataSet _dsverifyvalue = new DataSet();
                            _sqlAdp.Fill(_dsverifyvalue);

                            if (_dsverifyvalue.Tables[0].Rows.Count > 0)
                            {


                                _sqlCmd.Dispose();
                                _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS_ExcelImport", _sqlConn);
                                _sqlCmd.CommandType = CommandType.StoredProcedure;
                                _sqlCmd.Parameters.AddWithValue("_action", 3);
                                _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                                _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                                // Quantities at or below zero are sent as 0; non-integer text
                                // throws and rolls the call back.
                                if (Convert.ToInt32(n.stockQty) > 0)
                                {
                                    _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                                }
                                else
                                {
                                    _sqlCmd.Parameters.AddWithValue("_stockQty", 0);
                                }

                                _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                                _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                                _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                                _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                                _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);



                                _sqlCmd.ExecuteNonQuery();

                                // Counts updates for the report; items that action 5 finds stay
                                // uncounted except in the record and virtual totals.
                                TotalUpdated++;
                            }

                            else
                            {



                                _sqlCmd.Dispose();



                                string _upCategoryId = string.Empty;
                                string _upBrandID = string.Empty;
                                string _upProductId = "0";


                                // Category and brand IDs come from the current action 1 row, with
                                // empty values sent as "0"; the product ID is passed as read.
                                _upCategoryId = Convert.ToString(dr["CategoryID"]);
                                _upBrandID = Convert.ToString(dr["BrandID"]);

                                if (_upCategoryId == string.Empty || _upCategoryId == null)
                                {
                                    _upCategoryId = "0";
                                }

                                if (_upBrandID == string.Empty || _upBrandID == null)
                                {
                                    _upBrandID = "0";
                                }
                                _upProductId = Convert.ToString(dr["ProductID"]);


                                _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS_ExcelImport", _sqlConn);
                                _sqlCmd.CommandType = CommandType.StoredProcedure;
                                _sqlCmd.Parameters.AddWithValue("_action", 4);
                                _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                                _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                                if (Convert.ToInt32(n.stockQty) > 0)
                                {
                                    _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                                }
                                else
                                {
                                    _sqlCmd.Parameters.AddWithValue("_stockQty", 0);
                                }
                                _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                                _sqlCmd.Parameters.AddWithValue("_strTemCatID", _upCategoryId);
                                _sqlCmd.Parameters.AddWithValue("_strTempBrandID", _upBrandID);
                                _sqlCmd.Parameters.AddWithValue("_ProductID", _upProductId);
                                _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);

                                _sqlCmd.ExecuteNonQuery();

                                // Counts adds from an existing product, separately from the
                                // approval inserts.
                                TotalAdded++;


                            }


                        }

                    }
                    else
                    {


                        // A new item with a category name goes through the name lookup and the
                        // action 5 check first. A null or empty category skips both and is
                        // inserted for approval straight away.
                        if (!string.IsNullOrEmpty(n.category))
                        {

                            string _upCategoryId = string.Empty;
                            string _upBrandID = string.Empty;
                            string _upProductId = "0";
                            string _strqry = string.Empty;

                            MySqlHelper _objMyHelper = new MySqlHelper();

                            var _categoryname = new DataTable();
                            _strqry = "SELECT * FROM tbl_category_master where category_name=@category_name";

                            _sqlCmd = new MySqlCommand(_strqry, _sqlConn);
                            _sqlCmd.Parameters.AddWithValue("@category_name", n.category);
                            _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                            _sqlAdp.Fill(_categoryname);
                            // Unlike UploaData, an unmatched name sets the category ID to "0"
                            // instead of leaving it empty.
                            if (_categoryname.Rows.Count > 0)
                                _upCategoryId = Convert.ToString(_categoryname.Rows[0]["CategoryID"]);
                            else
                                _upCategoryId = "0";

                            _upBrandID = _upCategoryId;
                            _upProductId = "0";

                            // Action 5 is sent zeros for category, brand and product. Rows in its
                            // result leave the item untouched; no rows lead to the approval insert
                            // below.
                            _sqlCmd = new MySqlCommand("SP_APP_INV_UPLOADPRECESS_ExcelImport", _sqlConn);
                            _sqlCmd.CommandType = CommandType.StoredProcedure;
                            _sqlCmd.Parameters.AddWithValue("_action", 5);
                            _sqlCmd.Parameters.AddWithValue("_storeid", _objInput.StoreID);
                            _sqlCmd.Parameters.AddWithValue("_itemCode", n.itemCode);
                            _sqlCmd.Parameters.AddWithValue("_stockQty", n.stockQty);
                            _sqlCmd.Parameters.AddWithValue("_SalePrice", n.salePrice);
                            _sqlCmd.Parameters.AddWithValue("_strTemCatID", 0);
                            _sqlCmd.Parameters.AddWithValue("_strTempBrandID", 0);
                            _sqlCmd.Parameters.AddWithValue("_ProductID", 0);
                            _sqlCmd.Parameters.AddWithValue("_Size", n.itemsize);
                            _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                            DataSet _dsNewItemCheck = new DataSet();
                            _sqlAdp.Fill(_dsNewItemCheck);

                            if (_dsNewItemCheck.Tables[0].Rows.Count > 0)
                            {

                            }
                            else
                            {
                                _sqlCmd.Dispose();
                                // Inserts the item with new-item flag 1 and zero category and
                                // brand IDs, passing the uploaded category and brand names as
                                // text.
                                _sqlCmd = new MySqlCommand("Add_New_Item_In_tbl_Prodcut_Mast", _sqlConn);
                                _sqlCmd.CommandType = CommandType.StoredProcedure;
                                _sqlCmd.Parameters.AddWithValue("_catID", 0);
                                _sqlCmd.Parameters.AddWithValue("_brandid", 0);
                                _sqlCmd.Parameters.AddWithValue("_upc", n.itemCode);
                                _sqlCmd.Parameters.AddWithValue("_prodcutName", n.itemName);
                                _sqlCmd.Parameters.AddWithValue("_isnewitem", 1);
                                _sqlCmd.Parameters.AddWithValue("_storeID", _objInput.StoreID);
                                _sqlCmd.Parameters.AddWithValue("_itemPrice", n.salePrice);
                                _sqlCmd.Parameters.AddWithValue("_item_qty", n.stockQty);
                                _sqlCmd.Parameters.AddWithValue("_categorName", n.category);
                                _sqlCmd.Parameters.AddWithValue("_brandname", n.brandname);
                                _sqlCmd.Parameters.AddWithValue("_size", n.itemsize);

                                _sqlCmd.ExecuteNonQuery();

                                // Counts toward both approval-pending report fields, as in
                                // UploaData.
                                totalApvPending++;

                                _sqlCmd.Dispose();
                            }

                        }
                        else
                        {
                            // Reached only when the category is null or empty; it performs the
                            // same insert as above without the action 5 check.
                            _sqlCmd.Dispose();
                            _sqlCmd = new MySqlCommand("Add_New_Item_In_tbl_Prodcut_Mast", _sqlConn);
                            _sqlCmd.CommandType = CommandType.StoredProcedure;
                            _sqlCmd.Parameters.AddWithValue("_catID", 0);
                            _sqlCmd.Parameters.AddWithValue("_brandid", 0);
                            _sqlCmd.Parameters.AddWithValue("_upc", n.itemCode);
                            _sqlCmd.Parameters.AddWithValue("_prodcutName", n.itemName);
                            _sqlCmd.Parameters.AddWithValue("_isnewitem", 1);
                            _sqlCmd.Parameters.AddWithValue("_storeID", _objInput.StoreID);
                            _sqlCmd.Parameters.AddWithValue("_itemPrice", n.salePrice);
                            _sqlCmd.Parameters.AddWithValue("_item_qty", n.stockQty);
                            _sqlCmd.Parameters.AddWithValue("_categorName", n.category);
                            _sqlCmd.Parameters.AddWithValue("_brandname", n.brandname);
                            _sqlCmd.Parameters.AddWithValue("_size", n.itemsize);



                            _sqlCmd.ExecuteNonQuery();

                            totalApvPending++;

                            _sqlCmd.Dispose();
                        }

                    }




                }

                // The single report row for the import. The approval-pending count fills both
                // _TotalNewAded and _totalApvPending, and the slot number comes from the input.
                _sqlCmd = new MySqlCommand("SP_Upload_Invetory_ReportInsert", _sqlConn);
                _sqlCmd.CommandType = CommandType.StoredProcedure;
                _sqlCmd.Parameters.AddWithValue("_POSID", _objInput.POSID);
                _sqlCmd.Parameters.AddWithValue("_StoreID", _objInput.StoreID);
                _sqlCmd.Parameters.AddWithValue("_TotalNewAded", totalApvPending);
                _sqlCmd.Parameters.AddWithValue("_TotalUpated", TotalUpdated);
                _sqlCmd.Parameters.AddWithValue("_TotalRecors", TotalRecord);
                _sqlCmd.Parameters.AddWithValue("_TotalVirtual", TotalVertual);
                _sqlCmd.Parameters.AddWithValue("_TotalAded", TotalAdded);
                _sqlCmd.Parameters.AddWithValue("_totalApvPending", totalApvPending);
                _sqlCmd.Parameters.AddWithValue("_SlotNumber", _objInput.slotNumber);
                _sqlCmd.ExecuteNonQuery();

                // Committing after the report insert keeps the item writes and their counts in one
                // commit.
                transaction.Commit();

                _sqlConn.Close();
                _objOutput.status = "Success";
                _objOutput.errorMessage = "Inventory Updated Successfully";


                return _objOutput;


              


            }
            catch (Exception ex)
            {

                // Rollback runs for any exception inside the try block, before the failure status
                // is returned and finally closes the connection.
                transaction.Rollback();

                _objOutput.status = "Failed";
                _objOutput.errorMessage = "Something went wrong !!";

                return _objOutput;
            }
            finally
            {
                // Runs after both the success return and the failure return, so the connection is
                // released on every path that enters the try block.
                _sqlConn.Close();

            }

        }

       

    }
}
