/*
 * Serves the merchant app's store-product operations on tbl_product_store_master, using
 * parameterized MySQL commands. Reads go through _selectStoreProduct and ReadItem, which turns a
 * joined row into a MrchStoreProductDetails with text values and a full image URL. Each
 * single-item method first calls FindStoreItem to resolve the request to one row of the request's
 * store, by ProductStoreID or else by UPC. It then acts on that row's ProductStoreID and writes
 * the key back into the input. List and detail calls return a ReturnMrchStoreProductDetails, while
 * write calls return 1 for done, 2 for failed and, where defined, 3 for no change needed.
 * Exceptions are logged through CommonMethods.ErrorLogEntryPanel and turned into those failure
 * results.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class MerchantAppProductDetails
    {
        /// <summary>
        /// Rows per page for GetProductStore; page n starts at offset n × 20, so page 2 covers rows
        /// 41 to 60.
        /// </summary>
        private const int _pageSize = 20;
        /// <summary>
        /// Read when the instance is created; ReadItem puts it in front of _pathProduct and the
        /// stored file name.
        /// </summary>
        private string _serverurl = ConfigurationManager.AppSettings["ServerUrl"];
        private string _pathProduct = "/Images/Product/";

        /// <summary>
        /// The left joins keep a store product even when its product, category or brand row is
        /// missing; those columns then come back null, and IFNULL reports a missing CategoryID or
        /// BrandID as 0. The trailing space lets callers append a where clause directly.
        /// </summary>
        private const string _selectStoreProduct = "select SM.ProductStoreID, SM.StoreID, SM.ProductID, IFNULL(SM.CategoryID,0) as CategoryID, IFNULL(SM.BrandID,0) as BrandID, "
            + "SM.Upc_Code, SM.RegularPrice, SM.SalePrice, SM.Discount, SM.Deposit_Amount, SM.Tax_Amount, SM.Item_Qty, SM.Status, SM.Is_Top_Pic, SM.Is_VirtualItem, "
            + "PM.Product_Name, PM.Description_Small, PM.Description_Detail, PM.Size, PM.ImagePath, CM.Category_Name, BM.BrandName "
            + "from tbl_product_store_master SM "
            + "left join tbl_product_master PM on PM.ProductID = SM.ProductID "
            + "left join tbl_category_master CM on CM.CategoryID = SM.CategoryID "
            + "left join tbl_brand_masterr BM on BM.BrandID = SM.BrandID ";

        #region helpers
        private static string Clean(string value)
        {
            // Null becomes empty text and surrounding whitespace is trimmed, so callers can test
            // input against empty text alone.
            return (value ?? string.Empty).Trim();
        }

        /// <summary>
        /// Parses an amount the app may send with '$' or ',' in it
        /// </summary>
        private static bool TryAmount(string value, out decimal amount)
        {
            // Strips each '$' and ',' and parses with the invariant culture, so "$1,234.50" gives
            // 1234.50; empty or non-numeric text returns false.
            return decimal.TryParse(Clean(value).Replace("$", "").Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
        }

        /// <summary>
        /// tinyint(1) columns come back as bool; keep the "1"/"0" text the callers compare with
        /// </summary>
        private static string Flag(object value)
        {
            // NULL reads as "0", a boolean as "1" or "0", any other value as its text, and empty
            // text as "0"; a numeric column holding 1 therefore also gives "1".
            if (value == null || value == DBNull.Value) return "0";
            if (value is bool) return (bool)value ? "1" : "0";
            string text = Convert.ToString(value);
            return text == string.Empty ? "0" : text;
        }

        private static long ToLong(string value)
        {
            // Null, blank or unparseable text gives 0, which callers treat as not supplied.
            long result = 0;
            long.TryParse(Clean(value), out result);
            return result;
        }

        private MySqlCommand Command(string sql, MySqlConnection con)
        {
            // The connection is not opened here: MySqlDataAdapter.Fill opens and closes a closed
            // connection itself, and Execute opens its own connection first.
            return new MySqlCommand(sql, con);
        }

        /// <summary>
        /// Finds the store product row the request points at (ProductStoreID, else UpcCode) within the request's store
        /// </summary>
        private DataRow FindStoreItem(MrchStoreProductDetails _objInput)
        {
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand cmd;
                long _productStoreID = ToLong(_objInput.ProductStoreID);
                // ProductStoreID wins whenever it parses above 0, and only then is UpcCode
                // ignored; with no ID and an empty UPC, the lookup matches rows whose Upc_Code is
                // empty text.
                if (_productStoreID > 0)
                {
                    cmd = Command(_selectStoreProduct + " where SM.StoreID=@storeid and SM.ProductStoreID=@id limit 1", con);
                    cmd.Parameters.AddWithValue("@id", _productStoreID);
                }
                else
                {
                    cmd = Command(_selectStoreProduct + " where SM.StoreID=@storeid and SM.Upc_Code=@upc limit 1", con);
                    cmd.Parameters.AddWithValue("@upc", Clean(_objInput.UpcCode));
                }
                // Added after the branch because both queries use @storeid; a row from another
                // store is never returned, and a missing StoreID becomes 0.
                cmd.Parameters.AddWithValue("@storeid", ToLong(_objInput.StoreID));
                DataTable dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                // limit 1 keeps a single row; when several rows share the UPC, no order by decides
                // which one. Null means nothing matched.
                return dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
        }

        private MrchStoreProductDetails ReadItem(DataRow dr)
        {
            // Empty or NULL price, discount, deposit, tax, stock and status values come back as
            // "0", flags go through Flag, and IsAddInStore is always "1".
            MrchStoreProductDetails _obj = new MrchStoreProductDetails();
            _obj.StoreID = Convert.ToString(dr["StoreID"]);
            _obj.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
            _obj.ProductID = Convert.ToString(dr["ProductID"]);
            _obj.CategoryID = Convert.ToString(dr["CategoryID"]);
            _obj.BrandID = Convert.ToString(dr["BrandID"]);
            _obj.CategoryName = Convert.ToString(dr["Category_Name"]);
            _obj.BrandName = Convert.ToString(dr["BrandName"]);
            _obj.ProductName = Convert.ToString(dr["Product_Name"]);
            _obj.UpcCode = Convert.ToString(dr["Upc_Code"]);
            _obj.ShortDesc = Convert.ToString(dr["Description_Small"]);
            _obj.DetailDesc = Convert.ToString(dr["Description_Detail"]);
            _obj.Size = Convert.ToString(dr["Size"]);
            string _image = Convert.ToString(dr["ImagePath"]);
            // A stored file name x.png becomes ServerUrl + "/Images/Product/x.png"; with no file
            // name the path stays empty instead of pointing at the folder.
            _obj.ImagePath = _image == string.Empty ? string.Empty : _serverurl + _pathProduct + _image;
            _obj.RegularPrice = Convert.ToString(dr["RegularPrice"]) == string.Empty ? "0" : Convert.ToString(dr["RegularPrice"]);
            _obj.SalesPrice = Convert.ToString(dr["SalePrice"]) == string.Empty ? "0" : Convert.ToString(dr["SalePrice"]);
            _obj.Discount = Convert.ToString(dr["Discount"]) == string.Empty ? "0" : Convert.ToString(dr["Discount"]);
            _obj.Deposit = Convert.ToString(dr["Deposit_Amount"]) == string.Empty ? "0" : Convert.ToString(dr["Deposit_Amount"]);
            _obj.Tax = Convert.ToString(dr["Tax_Amount"]) == string.Empty ? "0" : Convert.ToString(dr["Tax_Amount"]);
            _obj.StockQty = Convert.ToString(dr["Item_Qty"]) == string.Empty ? "0" : Convert.ToString(dr["Item_Qty"]);
            _obj.Status = Convert.ToString(dr["Status"]) == string.Empty ? "0" : Convert.ToString(dr["Status"]);
            _obj.Is_Top_Pic = Flag(dr["Is_Top_Pic"]);
            // Is_VirtualItem is numeric in the result, 1 or 0, while Is_Top_Pic stays text.
            _obj.Is_VirtualItem = Flag(dr["Is_VirtualItem"]) == "1" ? 1 : 0;
            _obj.IsAddInStore = "1";
            return _obj;
        }

        private static ReturnMrchStoreProductDetails NotFound()
        {
            // Baseline failure response with an empty, non-null list and both counts "0"; error
            // paths reuse it and then overwrite Status and ErrorMessage.
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            _objReturn.Status = "Failed";
            _objReturn.ErrorMessage = "Record Not Found !!";
            _objReturn.TotalCount = "0";
            _objReturn.SubTotalCount = "0";
            _objReturn._objProductDetails = new List<MrchStoreProductDetails>();
            return _objReturn;
        }

        private int Execute(string sql, params MySqlParameter[] _params)
        {
            // Opens its own connection for a single statement and returns the affected-row count,
            // which the callers here do not use.
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                con.Open();
                MySqlCommand cmd = Command(sql, con);
                cmd.Parameters.AddRange(_params);
                return cmd.ExecuteNonQuery();
            }
        }
        #endregion

        /// <summary>
        /// STORE PRODUCT LIST FOR THE MERCHANT APP (CATEGORY / BRAND / NON-BRAND / NAME OR UPC SEARCH, 20 PER PAGE)
        /// </summary>
        public ReturnMrchStoreProductDetails GetProductStore(MrchStoreProductDetails _objInput)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            try
            {
                List<MySqlParameter> _params = new List<MySqlParameter>();
                // Filters are added to the same where text and parameter list, and the StoreID
                // filter is always applied.
                string _where = " where SM.StoreID=@storeid";
                _params.Add(new MySqlParameter("@storeid", ToLong(_objInput.StoreID)));

                long _catID = ToLong(_objInput.CategoryID);
                if (_catID > 0)
                {
                    _where += " and SM.CategoryID=@catid";
                    _params.Add(new MySqlParameter("@catid", _catID));
                }
                // IsNonBrandItem "1" keeps only items with no brand (NULL or 0) and ignores
                // BrandID; otherwise BrandID filters only when it is above 0.
                if (Clean(_objInput.IsNonBrandItem) == "1")
                {
                    _where += " and IFNULL(SM.BrandID,0)=0";
                }
                else
                {
                    long _brandID = ToLong(_objInput.BrandID);
                    if (_brandID > 0)
                    {
                        _where += " and SM.BrandID=@brandid";
                        _params.Add(new MySqlParameter("@brandid", _brandID));
                    }
                }
                // UpcCodeForGetData is an exact match, while ProductName below is a contains
                // search over the name or the UPC; both can apply together.
                if (Clean(_objInput.UpcCodeForGetData) != string.Empty)
                {
                    _where += " and SM.Upc_Code=@upc";
                    _params.Add(new MySqlParameter("@upc", Clean(_objInput.UpcCodeForGetData)));
                }
                if (Clean(_objInput.ProductName) != string.Empty)
                {
                    _where += " and (PM.Product_Name like @search or SM.Upc_Code like @search)";
                    _params.Add(new MySqlParameter("@search", "%" + Clean(_objInput.ProductName) + "%"));
                }

                int _pageNo = 0;
                // Unparseable or negative page numbers fall back to page 0, the first page.
                int.TryParse(Clean(_objInput.PageNo), out _pageNo);
                if (_pageNo < 0) _pageNo = 0;

                DataTable dtTotal = new DataTable();
                DataTable dtItems = new DataTable();
                using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
                {
                    // The count uses the same where clause, so TotalCount counts exactly the rows
                    // being paged. It joins only the product table because the name search is its
                    // only filter outside SM.
                    MySqlCommand cmd = Command("select count(*) as TotalCount from tbl_product_store_master SM left join tbl_product_master PM on PM.ProductID = SM.ProductID" + _where, con);
                    // Each command gets its own clones, so no parameter object is attached to two
                    // commands.
                    foreach (MySqlParameter p in _params) cmd.Parameters.Add(p.Clone());
                    new MySqlDataAdapter(cmd).Fill(dtTotal);

                    // Page 2 gives limit 20 offset 40; only integers are concatenated here, and
                    // user input stays in parameters.
                    cmd = Command(_selectStoreProduct + _where + " order by PM.Product_Name limit " + _pageSize.ToString() + " offset " + (_pageNo * _pageSize).ToString(), con);
                    foreach (MySqlParameter p in _params) cmd.Parameters.Add(p.Clone());
                    new MySqlDataAdapter(cmd).Fill(dtItems);
                }

                // A page past the end still returns NotFound, but with the real TotalCount: 45
                // matches and page 3 (offset 60) give Failed with TotalCount 45.
                if (dtItems.Rows.Count == 0)
                {
                    _objReturn = NotFound();
                    if (dtTotal.Rows.Count > 0) _objReturn.TotalCount = Convert.ToString(dtTotal.Rows[0]["TotalCount"]);
                    return _objReturn;
                }

                _objReturn._objProductDetails = new List<MrchStoreProductDetails>();
                foreach (DataRow dr in dtItems.Rows)
                {
                    MrchStoreProductDetails _item = ReadItem(dr);
                    // Each item echoes the page number actually used, which is 0 after the
                    // fallback even if the request sent something else.
                    _item.PageNo = _pageNo.ToString();
                    _objReturn._objProductDetails.Add(_item);
                }
                _objReturn.TotalCount = Convert.ToString(dtTotal.Rows[0]["TotalCount"]);
                // SubTotalCount is the size of this page; 45 matches on page 2 give 5.
                _objReturn.SubTotalCount = _objReturn._objProductDetails.Count.ToString();
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "OK";
            }
            catch (Exception ex)
            {
                // Errors are logged with the store ID and reported as Status "Error", with
                // NotFound's empty list and zero counts.
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "GetProductStore", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                _objReturn = NotFound();
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }

        /// <summary>
        /// ONE STORE PRODUCT (BY ProductStoreID, ELSE BY UpcCode)
        /// </summary>
        public ReturnMrchStoreProductDetails GetStoreItemDetail(MrchStoreProductDetails _objInput)
        {
            ReturnMrchStoreProductDetails _objReturn = new ReturnMrchStoreProductDetails();
            try
            {
                // Lookup rules are FindStoreItem's; success always carries exactly one item, with
                // both counts "1".
                DataRow dr = FindStoreItem(_objInput);
                if (dr == null)
                    return NotFound();
                _objReturn._objProductDetails = new List<MrchStoreProductDetails> { ReadItem(dr) };
                _objReturn.TotalCount = "1";
                _objReturn.SubTotalCount = "1";
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "OK";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "GetStoreItemDetail", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                _objReturn = NotFound();
                _objReturn.Status = "Error";
                _objReturn.ErrorMessage = "Request Could't Completed Successfully, Please Try Again.";
            }
            return _objReturn;
        }

        /// <summary>
        /// UPDATE SALE PRICE / STOCK QTY (AND DISCOUNT / DEPOSIT / REGULAR PRICE WHEN SENT) OF A STORE PRODUCT
        /// 1 = UPDATED, 2 = FAILED
        /// </summary>
        public int UpdateStoreItemDetails(MrchStoreProductDetails _objInput)
        {
            try
            {
                DataRow dr = FindStoreItem(_objInput);
                // An item that cannot be found returns 2 before any input is parsed.
                if (dr == null)
                    return 2;

                decimal _salePrice;
                long _qty;
                // Sale price and stock quantity are both required; if either fails to parse,
                // including when empty, the method returns 2 and writes nothing.
                if (!TryAmount(_objInput.SalesPrice, out _salePrice) || !long.TryParse(Clean(_objInput.StockQty), out _qty))
                    return 2;
                // Negative stock is stored as 0.
                if (_qty < 0) _qty = 0;

                List<MySqlParameter> _params = new List<MySqlParameter>();
                string sql = "update tbl_product_store_master set SalePrice=@saleprice, Item_Qty=@qty";
                _params.Add(new MySqlParameter("@saleprice", _salePrice));
                _params.Add(new MySqlParameter("@qty", _qty));

                decimal _amount;
                // Optional fields are written only when sent and parseable, and an unparseable one
                // is skipped without failing the update. SalesPrice "$3.99", StockQty "-2" and
                // Discount "" set SalePrice 3.99 and Item_Qty 0 and leave Discount unchanged.
                if (Clean(_objInput.RegularPrice) != string.Empty && TryAmount(_objInput.RegularPrice, out _amount))
                {
                    sql += ", RegularPrice=@regularprice";
                    _params.Add(new MySqlParameter("@regularprice", _amount));
                }
                if (Clean(_objInput.Discount) != string.Empty && TryAmount(_objInput.Discount, out _amount))
                {
                    sql += ", Discount=@discount";
                    _params.Add(new MySqlParameter("@discount", _amount));
                }
                if (Clean(_objInput.Deposit) != string.Empty && TryAmount(_objInput.Deposit, out _amount))
                {
                    sql += ", Deposit_Amount=@deposit";
                    _params.Add(new MySqlParameter("@deposit", _amount));
                }
                sql += " where ProductStoreID=@id";
                // Updates by the found row's key, so a request that carried only a UPC still
                // updates exactly that row.
                _params.Add(new MySqlParameter("@id", Convert.ToInt64(dr["ProductStoreID"])));
                Execute(sql, _params.ToArray());

                // Writes the resolved key back into the input, where the caller can read which row
                // changed; 1 is returned whatever the affected-row count.
                _objInput.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
                return 1;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "UpdateStoreItemDetails", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                return 2;
            }
        }

        /// <summary>
        /// SET A STORE PRODUCT AS TOP PICK: 1 = DONE, 2 = FAILED, 3 = ALREADY TOP PICK
        /// </summary>
        public int MakesStoreItemTopPic(MrchStoreProductDetails _objInput)
        {
            try
            {
                DataRow dr = FindStoreItem(_objInput);
                if (dr == null)
                    return 2;
                // 3 means the row's Is_Top_Pic flag is already set, and nothing is written.
                if (Flag(dr["Is_Top_Pic"]) == "1")
                    return 3;

                using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
                {
                    con.Open();
                    // The detail insert and the flag update commit together. If either throws, the
                    // rollback undoes both, and the rethrow reaches the outer catch, which logs
                    // and returns 2.
                    MySqlTransaction tr = con.BeginTransaction();
                    try
                    {
                        // The detail row copies the store row's UPC, product, category, brand and
                        // key, with CreateBy 0, Status 1 and today's date without the time.
                        MySqlCommand cmd = new MySqlCommand("insert into tbl_itemtoppick_detail (CreateBy, CreateDate, ItemCode, ProductID, Status, StoreID, categoryid, brandid, ProductStoreID) "
                            + "values (0, @date, @upc, @productid, 1, @storeid, @catid, @brandid, @id)", con, tr);
                        cmd.Parameters.AddWithValue("@date", DateTime.Now.Date);
                        cmd.Parameters.AddWithValue("@upc", Convert.ToString(dr["Upc_Code"]));
                        cmd.Parameters.AddWithValue("@productid", Convert.ToString(dr["ProductID"]));
                        cmd.Parameters.AddWithValue("@storeid", Convert.ToInt64(dr["StoreID"]));
                        cmd.Parameters.AddWithValue("@catid", Convert.ToString(dr["CategoryID"]));
                        cmd.Parameters.AddWithValue("@brandid", Convert.ToString(dr["BrandID"]));
                        cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["ProductStoreID"]));
                        cmd.ExecuteNonQuery();

                        cmd = new MySqlCommand("update tbl_product_store_master set Is_Top_Pic=1 where ProductStoreID=@id", con, tr);
                        cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["ProductStoreID"]));
                        cmd.ExecuteNonQuery();
                        tr.Commit();
                    }
                    catch
                    {
                        tr.Rollback();
                        throw;
                    }
                }
                _objInput.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
                return 1;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "MakesStoreItemTopPic", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                return 2;
            }
        }

        /// <summary>
        /// REMOVE A STORE PRODUCT FROM TOP PICKS: 1 = DONE, 2 = FAILED, 3 = NOT A TOP PICK
        /// </summary>
        public int RemoveTopPicFromStore(MrchStoreProductDetails _objInput)
        {
            try
            {
                DataRow dr = FindStoreItem(_objInput);
                if (dr == null)
                    return 2;
                // 3 means the item is not currently flagged, and nothing is written.
                if (Flag(dr["Is_Top_Pic"]) != "1")
                    return 3;

                using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
                {
                    con.Open();
                    MySqlTransaction tr = con.BeginTransaction();
                    try
                    {
                        // Clearing the flag and deleting the detail rows commit or roll back
                        // together, as in MakesStoreItemTopPic.
                        MySqlCommand cmd = new MySqlCommand("update tbl_product_store_master set Is_Top_Pic=0 where ProductStoreID=@id", con, tr);
                        cmd.Parameters.AddWithValue("@id", Convert.ToInt64(dr["ProductStoreID"]));
                        cmd.ExecuteNonQuery();

                        // Detail rows are matched by store and UPC rather than by ProductStoreID,
                        // so every top-pick row with that UPC in the store is removed.
                        cmd = new MySqlCommand("delete from tbl_itemtoppick_detail where StoreID=@storeid and ItemCode=@upc", con, tr);
                        cmd.Parameters.AddWithValue("@storeid", Convert.ToInt64(dr["StoreID"]));
                        cmd.Parameters.AddWithValue("@upc", Convert.ToString(dr["Upc_Code"]));
                        cmd.ExecuteNonQuery();
                        tr.Commit();
                    }
                    catch
                    {
                        tr.Rollback();
                        throw;
                    }
                }
                _objInput.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
                return 1;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "RemoveTopPicFromStore", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                return 2;
            }
        }

        /// <summary>
        /// SET THE STATUS (1 ACTIVE / 0 INACTIVE) SENT IN Status: 1 = DONE, 2 = FAILED, 3 = ALREADY IN THAT STATUS
        /// </summary>
        public int ActiveDeativeStoreItem(MrchStoreProductDetails _objInput)
        {
            try
            {
                // Only "0" or "1" after trimming is accepted; anything else returns 2 before any
                // lookup.
                string _status = Clean(_objInput.Status);
                if (_status != "0" && _status != "1")
                    return 2;
                DataRow dr = FindStoreItem(_objInput);
                if (dr == null)
                    return 2;
                // Flag lets a boolean or numeric Status column compare with the text, so asking
                // for the current status returns 3.
                if (Flag(dr["Status"]) == _status)
                    return 3;

                // Updates by the found row's key; as in the other writes, 1 is returned without
                // checking the affected-row count.
                Execute("update tbl_product_store_master set Status=@status where ProductStoreID=@id",
                    new MySqlParameter("@status", Convert.ToInt32(_status)),
                    new MySqlParameter("@id", Convert.ToInt64(dr["ProductStoreID"])));
                _objInput.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
                return 1;
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("MerchantAppProductDetails", "ActiveDeativeStoreItem", ex.Message, "0", Convert.ToString(_objInput.StoreID), "Mrch App");
                return 2;
            }
        }
    }
}
