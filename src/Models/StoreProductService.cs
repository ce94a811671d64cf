/*
 * Reads store products from MySQL for two callers. The store panel gets bulk stock and on-sale
 * product lists, plus a runner that executes a batch of SQL in one transaction. The website gets
 * filter facets and paged product lists. Each query string is put together from shared constants
 * and from filter builders that append " and ..." clauses while adding matching named parameters
 * to a list, so a clause and its list must be built together and handed to Fill, which runs the
 * query on its own connection. Website rows are mapped to result models, and each store's distance
 * is looked up at most once per call through a dictionary that every public method creates. Panel
 * fetches log database errors and return an empty list; website methods let those errors reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using Allarel.Models.ECommerceAPIs;
using MySql.Data.MySqlClient;

namespace Allarel.Models
{
    public class StoreProductService
    {
        /// <summary>
        /// Prefix of every image URL built by ProductImage; when the setting is missing this is
        /// null, and C# concatenation then leaves the URLs starting with the folder path.
        /// </summary>
        private string _serverurl = ConfigurationManager.AppSettings["ServerUrl"];
        /// <summary>
        /// Folder for product images, placed between _serverurl and the product's own ImagePath.
        /// </summary>
        private string _pathProduct = "/Images/Product/";
        /// <summary>
        /// Folder used instead when a product has no image of its own; it is combined with the file
        /// name of the product's category image.
        /// </summary>
        private string _pathCategory = "/Images/Category/";

        // products a customer can buy: active store item in stock, of an active store
        private const string _productJoins = " from tbl_product_store_master SM"
            + " inner join tbl_product_master PM on PM.ProductID = SM.ProductID"
            + " inner join tbl_storemaster ST on ST.StoreID = SM.StoreID"
            + " left join tbl_category_master CM on CM.CategoryID = SM.CategoryID"
            + " left join tbl_brand_masterr BM on BM.BrandID = SM.BrandID";
        /// <summary>
        /// Every filter builder returns text starting with " and", so it has to come after this
        /// where clause; the top selling query places its extra join between _productJoins and this
        /// clause for that reason.
        /// </summary>
        private const string _saleableWhere = " where SM.Status = 1 and SM.Item_Qty > 0 and ST.Status = 1";
        /// <summary>
        /// Ready-made from-and-where tail: callers put a select list in front of it and add
        /// filters, grouping, ordering and Limit after it.
        /// </summary>
        private const string _saleableFrom = _productJoins + _saleableWhere;

        /// <summary>
        /// Select list read by column name in ReadResult and GetHomeFilteredProducts, so dropping
        /// or renaming a column here makes those DataRow lookups throw. Missing category or brand
        /// links come back as 0 rather than null, and the category image is aliased _catImage for
        /// ProductImage's fallback.
        /// </summary>
        private const string _productColumns = "select SM.ProductStoreID, SM.ProductID, SM.StoreID, IFNULL(SM.CategoryID,0) as CategoryID, IFNULL(SM.BrandID,0) as BrandID,"
            + " PM.Upc_Code, PM.Product_Name, PM.Description_Small, PM.Description_Detail, PM.ImagePath, PM.Size, PM.Create_date,"
            + " SM.SalePrice, SM.RegularPrice, SM.Deposit_Amount, SM.Discount, SM.Tax_Amount, SM.Item_Qty, SM.PurQtyLimit, SM.NonInventory,"
            + " SM.Is_VirtualItem, SM.Is_In_Offers, SM.Is_In_Feature, SM.Is_In_Sale, SM.Discount_Flat, SM.Discount_Percentage, SM.Exp_Date_To,"
            + " SM.is_once_inday, SM.Is_once_inlife, SM.Is_once_on_Address,"
            + " CM.Category_Name, CM.ImagePath as _catImage, BM.BrandName, ST.StoreName, ST.Latitude, ST.Longititude, ST.Total_Rating, ST.No_Of_Rating";

        #region helpers
        /// <summary>
        /// Turns null into an empty string and trims, so callers can compare input against "" and
        /// "0" without null checks; for example "  12 " becomes "12".
        /// </summary>
        private static string Clean(string value)
        {
            return (value ?? string.Empty).Trim();
        }

        /// <summary>
        /// tinyint(1) columns come back as bool; keep the "1"/"0" text the callers compare with
        /// </summary>
        private static string Flag(object value)
        {
            if (value == null || value == DBNull.Value) return "0";
            if (value is bool) return (bool)value ? "1" : "0";
            // Any other value passes through as its text, so a numeric 2 stays "2" rather than
            // becoming "1"; only a null or empty value maps to "0".
            string text = Convert.ToString(value);
            return text == string.Empty ? "0" : text;
        }

        /// <summary>
        /// Parses the trimmed text to a long and yields 0 for null, blank, non-numeric or
        /// out-of-range input; callers treat 0 as "no filter", so "abc" behaves the same as "0".
        /// </summary>
        private static long ToLong(string value)
        {
            long result = 0;
            long.TryParse(Clean(value), out result);
            return result;
        }

        /// <summary>
        /// Runs one select on a fresh connection, which the data adapter opens and closes itself,
        /// and returns all rows. Nothing is caught here, so each caller decides whether to log an
        /// exception or let it propagate.
        /// </summary>
        private static DataTable Fill(string sql, List<MySqlParameter> _params)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                MySqlCommand cmd = new MySqlCommand(sql, con);
                // Parameters are added as clones, so the caller's list objects are never attached
                // to this command.
                foreach (MySqlParameter p in _params)
                    cmd.Parameters.Add(p.Clone());
                new MySqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Builds the paging tail with zero-based pages: the size defaults to 20 and the page to 0
        /// when missing or not positive. For example, pageNo 2 with pageSize 10 gives " limit 10
        /// offset 20", and pageNo 1 already skips the first page.
        /// </summary>
        private static string Limit(int? pageNo, int? pageSize)
        {
            int _size = (pageSize.HasValue && pageSize.Value > 0) ? pageSize.Value : 20;
            int _page = (pageNo.HasValue && pageNo.Value > 0) ? pageNo.Value : 0;
            return " limit " + _size.ToString() + " offset " + (_page * _size).ToString();
        }

        private string ProductImage(DataRow dr)
        {
            // Convert.ToString turns a DBNull path into "", so a null and an empty product image
            // both take the category fallback; for example "a.jpg" becomes _serverurl +
            // "/Images/Product/a.jpg".
            string _image = Convert.ToString(dr["ImagePath"]);
            if (_image == string.Empty)
                return _serverurl + _pathCategory + Convert.ToString(dr["_catImage"]);
            return _serverurl + _pathProduct + _image;
        }

        /// <summary>
        /// Rounds the store rating to two decimals with banker's rounding, so 4.567 gives "4.57"; a
        /// null or unparseable value gives "0".
        /// </summary>
        private static string Rating(DataRow dr)
        {
            double _rating;
            if (double.TryParse(Convert.ToString(dr["Total_Rating"]), out _rating))
                return Convert.ToString(Math.Round(_rating, 2, MidpointRounding.ToEven));
            return "0";
        }

        /// <summary>
        /// Returns the rating count as a whole number. Convert.ToInt32 rounds halves to even, so
        /// 12.5 gives "12" and 13.5 gives "14"; null or unparseable text gives "0".
        /// </summary>
        private static string RatingCount(DataRow dr)
        {
            double _count;
            if (double.TryParse(Convert.ToString(dr["No_Of_Rating"]), out _count))
                return Convert.ToString(Convert.ToInt32(_count));
            return "0";
        }

        /// <summary>
        /// Distance / duration from the customer to the store, once per store
        /// </summary>
        private ReturnDetailStoreDistanceMiles StoreDistance(DataRow dr, string latitude, string longitude, Dictionary<string, ReturnDetailStoreDistanceMiles> _cache)
        {
            // The cache is keyed by store ID and created fresh by each public method, so each
            // store's distance is computed at most once per call instead of once per product row.
            string _storeID = Convert.ToString(dr["StoreID"]);
            if (_cache.ContainsKey(_storeID))
                return _cache[_storeID];
            ReturnDetailStoreDistanceMiles _result = null;
            double _formLat, _formLong, _toLat, _toLong;
            // The store's coordinates are the from point and the customer's are the to point; if
            // any of the four fails to parse, no lookup is made and null is cached.
            if (double.TryParse(Convert.ToString(dr["Latitude"]).Trim(), out _formLat) && double.TryParse(Convert.ToString(dr["Longititude"]).Trim(), out _formLong)
                && double.TryParse(Clean(latitude), out _toLat) && double.TryParse(Clean(longitude), out _toLong))
            {
                try
                {
                    _result = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_formLat, _formLong, _toLat, _toLong);
                }
                catch (Exception ex)
                {
                    // A failed lookup is logged and swallowed, leaving null, so an error for one
                    // store does not fail the whole product list.
                    CommonMethods.ErrorLogEntryPanel("StoreProductService", "StoreDistance", ex.Message, "0", _storeID, "ECommerceAPI");
                }
            }
            // Null results are cached as well, so a store whose lookup failed is not retried for
            // its later rows in the same call.
            _cache[_storeID] = _result;
            return _result;
        }

        /// <summary>
        /// Maps the columns common to the website result models. T must be
        /// TopSellingProductResultModel or a subclass with a parameterless constructor, and callers
        /// set any subclass-only fields afterwards, as GetOnSaleProducts does.
        /// </summary>
        private T ReadResult<T>(DataRow dr, string latitude, string longitude, Dictionary<string, ReturnDetailStoreDistanceMiles> _cache) where T : TopSellingProductResultModel, new()
        {
            T _obj = new T();
            _obj.ProductID = Convert.ToString(dr["ProductID"]);
            _obj.Product_Name = Convert.ToString(dr["Product_Name"]);
            _obj.Upc_Code = Convert.ToString(dr["Upc_Code"]);
            _obj.SalePrice = Convert.ToString(dr["SalePrice"]);
            _obj.Item_Qty = Convert.ToString(dr["Item_Qty"]);
            _obj.Discount = Convert.ToString(dr["Discount"]);
            _obj.Size = Convert.ToString(dr["Size"]);
            _obj.NonInventory = Convert.ToString(dr["NonInventory"]);
            _obj.StoreID = Convert.ToString(dr["StoreID"]);
            _obj.StoreName = Convert.ToString(dr["StoreName"]);
            _obj.Latitude = Convert.ToString(dr["Latitude"]);
            _obj.Longititude = Convert.ToString(dr["Longititude"]);
            _obj.CategoryID = Convert.ToString(dr["CategoryID"]);
            _obj.Category_Name = Convert.ToString(dr["Category_Name"]);
            _obj.BrandID = Convert.ToString(dr["BrandID"]);
            _obj.BrandName = Convert.ToString(dr["BrandName"]);
            _obj.Is_VirtualItem = Flag(dr["Is_VirtualItem"]);
            _obj.VirtualProductName = string.Empty;
            _obj.Is_In_Offers = Flag(dr["Is_In_Offers"]);
            _obj.ProductImagePath = ProductImage(dr);
            _obj.Description_Small = Convert.ToString(dr["Description_Small"]);
            // Is_In_Feature is the one flag exposed as a bool, obtained by comparing Flag's
            // "1"/"0" text.
            _obj.Is_In_Feature = Flag(dr["Is_In_Feature"]) == "1";
            _obj.StoreRating = Rating(dr);
            _obj.StoreNumberOfRation = RatingCount(dr);
            // Distance and duration stay "0" when no lookup result exists, for example when the
            // customer sent no coordinates.
            _obj.Distance = "0";
            _obj.Duration = "0";
            ReturnDetailStoreDistanceMiles _distance = StoreDistance(dr, latitude, longitude, _cache);
            if (_distance != null)
            {
                _obj.Distance = _distance.Distance;
                _obj.Duration = _distance.Duration;
            }
            return _obj;
        }

        /// <summary>
        /// Filter part shared by the website's filtered product list and its filter lookup.
        /// A facet being computed passes its own name in skip so that its own filter is left out.
        /// </summary>
        private static string WebsiteFilter(FilterLookupRequestModel _objInput, List<MySqlParameter> _params, string skip)
        {
            // Each clause starts with " and" so it can follow _saleableWhere, and each adds its
            // named parameter to _params, so every query built from this method needs its own
            // fresh list, as GetFilterLookupMaster provides.
            string _where = string.Empty;
            long _storeID = ToLong(_objInput.StoreId);
            // Store and search text apply for every skip value; only the category, brand, size and
            // price filters can be left out.
            if (_storeID > 0)
            {
                _where += " and SM.StoreID=@storeid";
                _params.Add(new MySqlParameter("@storeid", _storeID));
            }
            // Replace makes a single pass over pairs of spaces, so two spaces become one but four
            // become two. The text is then matched anywhere in the product name, brand, category
            // or UPC.
            string _search = Clean(_objInput.SearchText).Replace("  ", " ");
            if (_search != string.Empty)
            {
                _where += " and (PM.Product_Name like @search or BM.BrandName like @search or CM.Category_Name like @search or PM.Upc_Code like @search)";
                _params.Add(new MySqlParameter("@search", "%" + _search + "%"));
            }
            long _catID = ToLong(_objInput.CategoryID);
            if (skip != "category" && _catID > 0)
            {
                _where += " and SM.CategoryID=@catid";
                _params.Add(new MySqlParameter("@catid", _catID));
            }
            long _brandID = ToLong(_objInput.BrandID);
            if (skip != "brand" && _brandID > 0)
            {
                _where += " and SM.BrandID=@brandid";
                _params.Add(new MySqlParameter("@brandid", _brandID));
            }
            if (skip != "size" && _objInput.SizeList != null)
            {
                // Sizes are trimmed, blanks and "0" are dropped, and duplicates are removed before
                // binding; for example [" M", "M", "0", "L"] becomes @size0 = "M" and @size1 = "L"
                // with " and PM.Size in (@size0,@size1)".
                List<string> _sizes = _objInput.SizeList.Select(x => Clean(x)).Where(x => x != string.Empty && x != "0").Distinct().ToList();
                // If no size survives, no clause is added, so an all-blank list means no size
                // filter rather than matching nothing.
                if (_sizes.Count > 0)
                {
                    List<string> _names = new List<string>();
                    for (int i = 0; i < _sizes.Count; i++)
                    {
                        _names.Add("@size" + i.ToString());
                        _params.Add(new MySqlParameter("@size" + i.ToString(), _sizes[i]));
                    }
                    _where += " and PM.Size in (" + string.Join(",", _names) + ")";
                }
            }
            if (skip != "price")
            {
                decimal _price;
                // Prices are parsed with the invariant culture, so "1,234.50" means 1234.50 on any
                // server. A zero, negative or unparseable bound adds no clause, so 0 leaves that
                // side open.
                if (decimal.TryParse(Clean(_objInput.Minprice), NumberStyles.Number, CultureInfo.InvariantCulture, out _price) && _price > 0)
                {
                    _where += " and SM.SalePrice >= @minprice";
                    _params.Add(new MySqlParameter("@minprice", _price));
                }
                if (decimal.TryParse(Clean(_objInput.Maxprice), NumberStyles.Number, CultureInfo.InvariantCulture, out _price) && _price > 0)
                {
                    _where += " and SM.SalePrice <= @maxprice";
                    _params.Add(new MySqlParameter("@maxprice", _price));
                }
            }
            return _where;
        }
        #endregion

        #region Store panel bulk operations
        /// <summary>
        /// RUN THE GIVEN SQL STATEMENTS IN ONE TRANSACTION
        /// </summary>
        public ResponseConform ExecuteQuries(string strQuery)
        {
            ResponseConform objRes = new ResponseConform();
            using (MySqlConnection con = new MySqlConnection(CommonMethods._ConStr))
            {
                // Stays null if opening the connection or starting the transaction fails, so the
                // catch rolls back only a transaction that exists.
                MySqlTransaction tr = null;
                try
                {
                    con.Open();
                    tr = con.BeginTransaction();
                    // The whole text goes to the server as one command inside the transaction; on
                    // any error the commit is never reached and the catch rolls back.
                    MySqlCommand cmd = new MySqlCommand(strQuery, con, tr);
                    cmd.ExecuteNonQuery();
                    tr.Commit();
                    objRes.status = "Success";
                    objRes.errorMessage = "Records Updated Successfully !!";
                }
                catch (Exception ex)
                {
                    if (tr != null)
                    {
                        // Rollback errors are ignored so that the original exception is the one
                        // logged.
                        try { tr.Rollback(); } catch { }
                    }
                    // Only a fixed message reaches the caller; the exception text goes to the
                    // error log.
                    CommonMethods.ErrorLogEntryPanel("StoreProductService", "ExecuteQuries", ex.Message, "0", "0", "Panel Side");
                    objRes.status = "Error";
                    objRes.errorMessage = "Something went wrong, Please try again !!";
                }
            }
            return objRes;
        }

        /// <summary>
        /// STORE PRODUCTS FOR BULK STOCK UPDATE (CATEGORY / BRAND / SIZE, AND STOCK BELOW LessQty WHEN GIVEN)
        /// </summary>
        public IEnumerable<BulkStockUpdateProductModel> FetchBulkStockUpdate(BulkStockUpdateModel model, string storeId)
        {
            List<BulkStockUpdateProductModel> _list = new List<BulkStockUpdateProductModel>();
            List<MySqlParameter> _params = new List<MySqlParameter>();
            // The left join keeps store rows that have no product master row, and those rows have
            // a null name for the ordering. Because parameters are named, BulkFilter can add its
            // parameters before @storeid.
            string sql = "select SM.ProductStoreID, IFNULL(SM.Item_Qty,0) as Item_Qty from tbl_product_store_master SM"
                + " left join tbl_product_master PM on PM.ProductID = SM.ProductID where SM.StoreID=@storeid"
                + BulkFilter(model.CategoryId, model.BrandId, model.Size, _params);
            _params.Add(new MySqlParameter("@storeid", ToLong(storeId)));
            // A positive LessQty keeps only items strictly below it, counting null stock as 0; for
            // example LessQty 5 keeps quantities under 5, and a value of 0 or less skips this
            // filter.
            if (model.LessQty > 0)
            {
                sql += " and IFNULL(SM.Item_Qty,0) < @lessqty";
                _params.Add(new MySqlParameter("@lessqty", model.LessQty));
            }
            sql += " order by PM.Product_Name";
            DataTable dt;
            try
            {
                dt = Fill(sql, _params);
            }
            catch (Exception ex)
            {
                // Errors are logged and an empty list is returned, which callers cannot tell apart
                // from a filter that matched nothing.
                CommonMethods.ErrorLogEntryPanel("StoreProductService", "FetchBulkStockUpdate", ex.Message, "0", storeId, "Panel Side");
                return _list;
            }
            foreach (DataRow dr in dt.Rows)
            {
                BulkStockUpdateProductModel _item = new BulkStockUpdateProductModel();
                _item.ProductStoreId = Convert.ToString(dr["ProductStoreID"]);
                int _qty = 0;
                // Quantity text that fails to parse as an int leaves 0, and every item starts with
                // IsSelected false.
                int.TryParse(Convert.ToString(dr["Item_Qty"]), out _qty);
                _item.Qty = _qty;
                _item.IsSelected = false;
                _list.Add(_item);
            }
            return _list;
        }

        /// <summary>
        /// STORE PRODUCTS FOR BULK ON-SALE APPLY / REMOVE (CATEGORY / BRAND / SIZE)
        /// </summary>
        public IEnumerable<BulkOnSaleApplyProductModel> FetchBulkOnSaleApply(BulkOnSaleApplyModel model, string storeId)
        {
            List<BulkOnSaleApplyProductModel> _list = new List<BulkOnSaleApplyProductModel>();
            List<MySqlParameter> _params = new List<MySqlParameter>();
            // Uses the same store and BulkFilter selection as the stock fetch, without the
            // quantity limit, and returns only ProductStoreIDs.
            string sql = "select SM.ProductStoreID from tbl_product_store_master SM"
                + " left join tbl_product_master PM on PM.ProductID = SM.ProductID where SM.StoreID=@storeid"
                + BulkFilter(model.CategoryId, model.BrandId, model.Size, _params)
                + " order by PM.Product_Name";
            _params.Add(new MySqlParameter("@storeid", ToLong(storeId)));
            DataTable dt;
            try
            {
                dt = Fill(sql, _params);
            }
            catch (Exception ex)
            {
                // Database errors are logged and give an empty list, as in FetchBulkStockUpdate.
                CommonMethods.ErrorLogEntryPanel("StoreProductService", "FetchBulkOnSaleApply", ex.Message, "0", storeId, "Panel Side");
                return _list;
            }
            foreach (DataRow dr in dt.Rows)
            {
                BulkOnSaleApplyProductModel _item = new BulkOnSaleApplyProductModel();
                _item.ProductStoreId = Convert.ToString(dr["ProductStoreID"]);
                _item.IsSelected = false;
                _list.Add(_item);
            }
            return _list;
        }

        private static string BulkFilter(int categoryId, int brandId, string size, List<MySqlParameter> _params)
        {
            string _where = string.Empty;
            if (categoryId > 0)
            {
                _where += " and SM.CategoryID=@catid";
                _params.Add(new MySqlParameter("@catid", categoryId));
            }
            if (brandId > 0)
            {
                _where += " and SM.BrandID=@brandid";
                _params.Add(new MySqlParameter("@brandid", brandId));
            }
            if (Clean(size) != string.Empty && Clean(size) != "0")
            {
                _where += " and PM.Size=@size";
                _params.Add(new MySqlParameter("@size", Clean(size)));
            }
            return _where;
        }
        #endregion

        #region Website (ECommerce API)
        /// <summary>
        /// CATEGORIES, BRANDS, SIZES (WITH ITEM COUNTS) AND PRICE RANGE OF THE PRODUCTS MATCHING THE OTHER FILTERS
        /// </summary>
        public FilterLookupResultModel GetFilterLookupMaster(FilterLookupRequestModel _objInput)
        {
            // Lists start empty and prices start at "0", so a result with no matching products
            // still has non-null collections.
            FilterLookupResultModel _objResult = new FilterLookupResultModel();
            _objResult.Categories = new List<FilterLookupCategoryModel>();
            _objResult.Brands = new List<FilterLookupBrandModel>();
            _objResult.Sizes = new List<FilterLookupSizeModel>();
            _objResult.Minprice = "0";
            _objResult.Maxprice = "0";

            List<MySqlParameter> _params = new List<MySqlParameter>();
            // Each facet query gets a fresh parameter list and skips its own filter, so its counts
            // show what choosing another value would return. For example, with category 5 and
            // brand 3 chosen, category counts use brand 3 across all categories, and brand counts
            // use category 5 across all brands.
            string sql = "select IFNULL(SM.CategoryID,0) as CategoryID, CM.Category_Name, count(*) as ItemCount" + _saleableFrom
                + WebsiteFilter(_objInput, _params, "category")
                + " group by IFNULL(SM.CategoryID,0), CM.Category_Name order by CM.Category_Name";
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                // Rows with no category are grouped under 0 and left out of the list.
                if (Convert.ToString(dr["CategoryID"]) == "0") continue;
                FilterLookupCategoryModel _cat = new FilterLookupCategoryModel();
                _cat.CategoryID = Convert.ToString(dr["CategoryID"]);
                _cat.CategoryName = Convert.ToString(dr["Category_Name"]);
                _cat.CategoryItemCount = Convert.ToString(dr["ItemCount"]);
                _objResult.Categories.Add(_cat);
            }

            _params = new List<MySqlParameter>();
            sql = "select IFNULL(SM.BrandID,0) as BrandID, BM.BrandName, count(*) as ItemCount" + _saleableFrom
                + WebsiteFilter(_objInput, _params, "brand")
                + " group by IFNULL(SM.BrandID,0), BM.BrandName order by BM.BrandName";
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                // Brands are also dropped when the name is empty, which covers a brand ID with no
                // matching brand row, because a null name converts to "".
                if (Convert.ToString(dr["BrandID"]) == "0" || Convert.ToString(dr["BrandName"]) == string.Empty) continue;
                FilterLookupBrandModel _brand = new FilterLookupBrandModel();
                _brand.BrandID = Convert.ToString(dr["BrandID"]);
                _brand.BrandName = Convert.ToString(dr["BrandName"]);
                _brand.BrandItemCount = Convert.ToString(dr["ItemCount"]);
                _objResult.Brands.Add(_brand);
            }

            _params = new List<MySqlParameter>();
            // Blank and null sizes are excluded in SQL, so no empty size entry appears.
            sql = "select PM.Size, count(*) as ItemCount" + _saleableFrom
                + WebsiteFilter(_objInput, _params, "size")
                + " and IFNULL(PM.Size,'') <> '' group by PM.Size order by PM.Size";
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                FilterLookupSizeModel _size = new FilterLookupSizeModel();
                _size.Size = Convert.ToString(dr["Size"]);
                _size.SizeItemCount = Convert.ToString(dr["ItemCount"]);
                _objResult.Sizes.Add(_size);
            }

            _params = new List<MySqlParameter>();
            // An aggregate without group by returns one row even when nothing matches, and IFNULL
            // turns that case into 0 and 0; the range ignores the price filter itself.
            sql = "select IFNULL(min(SM.SalePrice),0) as minprice, IFNULL(max(SM.SalePrice),0) as maxprice" + _saleableFrom
                + WebsiteFilter(_objInput, _params, "price");
            DataTable dtPrice = Fill(sql, _params);
            if (dtPrice.Rows.Count > 0)
            {
                _objResult.Minprice = Convert.ToString(dtPrice.Rows[0]["minprice"]);
                _objResult.Maxprice = Convert.ToString(dtPrice.Rows[0]["maxprice"]);
            }

            // This method has no catch, so Success is reached only when all four queries ran; a
            // database error propagates to the caller.
            _objResult.status = "Success";
            _objResult.errorMessage = "OK";
            return _objResult;
        }

        /// <summary>
        /// WEBSITE HOME: PRODUCTS MATCHING THE FILTERS, ONE PAGE
        /// Sortby: 1 name, 2 name desc, 3 price, 4 price desc (as the website's OrderingFalg)
        /// </summary>
        public List<Items> GetHomeFilteredProducts(HomeFilteredProductRequestModel _objInput)
        {
            List<Items> _list = new List<Items>();
            List<MySqlParameter> _params = new List<MySqlParameter>();
            string _orderby;
            // Sortby "2" sorts by name descending, "3" by price ascending and "4" by price
            // descending; a blank or any other value falls back to name ascending, and the price
            // sorts break ties by name.
            switch (Clean(_objInput.Sortby))
            {
                case "2": _orderby = " order by PM.Product_Name desc"; break;
                case "3": _orderby = " order by SM.SalePrice, PM.Product_Name"; break;
                case "4": _orderby = " order by SM.SalePrice desc, PM.Product_Name"; break;
                default: _orderby = " order by PM.Product_Name"; break;
            }
            // ProductStoreID is the last sort key so rows with equal names or prices keep a fixed
            // order across pages, and paging neither repeats nor skips them. Passing string.Empty
            // as skip applies every filter.
            string sql = _productColumns + _saleableFrom + WebsiteFilter(_objInput, _params, string.Empty)
                + _orderby + ", SM.ProductStoreID" + Limit(_objInput.PageNo, _objInput.PageSize);

            Dictionary<string, ReturnDetailStoreDistanceMiles> _cache = new Dictionary<string, ReturnDetailStoreDistanceMiles>();
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                Items _item = new Items();
                _item.ProductID = Convert.ToString(dr["ProductID"]);
                _item.ProductStoreID = Convert.ToString(dr["ProductStoreID"]);
                _item.CategoryID = Convert.ToString(dr["CategoryID"]);
                _item.CategoryName = Convert.ToString(dr["Category_Name"]);
                _item.BrandID = Convert.ToString(dr["BrandID"]);
                _item.BrandName = Convert.ToString(dr["BrandName"]);
                _item.UpcNumber = Convert.ToString(dr["Upc_Code"]);
                _item.ProductName = Convert.ToString(dr["Product_Name"]);
                _item.SalesPrice = Convert.ToString(dr["SalePrice"]);
                _item.RegularPrice = Convert.ToString(dr["RegularPrice"]);
                _item.Deposit = Convert.ToString(dr["Deposit_Amount"]);
                _item.Discount = Convert.ToString(dr["Discount"]);
                _item.TaxAmount = Convert.ToString(dr["Tax_Amount"]);
                _item.SmallDesc = Convert.ToString(dr["Description_Small"]);
                _item.DetailDesc = Convert.ToString(dr["Description_Detail"]);
                _item.ImagePath = ProductImage(dr);
                // The website image path is the same URL as ImagePath, including the category
                // fallback.
                _item.WebsiteImagePath = _item.ImagePath;
                _item.Size = Convert.ToString(dr["Size"]);
                _item.CreateDate = Convert.ToString(dr["Create_date"]);
                _item.AvailableStockQty = Convert.ToString(dr["Item_Qty"]);
                _item.IsVirtual = "0";
                // Fixed to "1" because the saleable where clause returns only items with SM.Status
                // = 1.
                _item.IsActive = "1";
                _item.PurQtyLimit = Convert.ToString(dr["PurQtyLimit"]);
                _item.OnceAtAddress = Flag(dr["Is_once_on_Address"]);
                _item.OnceInDay = Flag(dr["is_once_inday"]);
                _item.OnceInLife = Flag(dr["Is_once_inlife"]);
                _item.StoreId = Convert.ToString(dr["StoreID"]);
                _item.StoreName = Convert.ToString(dr["StoreName"]);
                _item.Latitude = Convert.ToString(dr["Latitude"]);
                _item.Longititude = Convert.ToString(dr["Longititude"]);
                _item.Is_In_Feature = Flag(dr["Is_In_Feature"]) == "1";
                _item.StoreRating = Rating(dr);
                _item.StoreNumberOfRation = RatingCount(dr);
                _item.Distance = "0";
                _item.Duration = "0";
                ReturnDetailStoreDistanceMiles _distance = StoreDistance(dr, _objInput.Latitude, _objInput.Longitude, _cache);
                if (_distance != null)
                {
                    _item.Distance = _distance.Distance;
                    _item.Duration = _distance.Duration;
                }
                _list.Add(_item);
            }
            return _list;
        }

        /// <summary>
        /// PRODUCTS ON SALE NOW (Is_In_Sale WITHIN ITS DATES), ONE PAGE
        /// </summary>
        public List<OnSaleProductResultModel> GetOnSaleProducts(OnSaleProductRequestModel _objInput)
        {
            List<OnSaleProductResultModel> _list = new List<OnSaleProductResultModel>();
            List<MySqlParameter> _params = new List<MySqlParameter>();
            // An item is on sale when Is_In_Sale is 1 and NOW(), read from the database server's
            // clock, lies within its dates; a null start or end leaves that side open. Only the
            // store filter applies here, not the other website filters.
            string sql = _productColumns + _saleableFrom
                + " and SM.Is_In_Sale = 1 and (SM.Exp_Date_From is null or SM.Exp_Date_From <= NOW()) and (SM.Exp_Date_To is null or SM.Exp_Date_To >= NOW())";
            long _storeID = ToLong(_objInput.StoreId);
            if (_storeID > 0)
            {
                sql += " and SM.StoreID=@storeid";
                _params.Add(new MySqlParameter("@storeid", _storeID));
            }
            // ProductStoreID breaks ties between equal names so that pages don't overlap.
            sql += " order by PM.Product_Name, SM.ProductStoreID" + Limit(_objInput.PageNo, _objInput.PageSize);

            Dictionary<string, ReturnDetailStoreDistanceMiles> _cache = new Dictionary<string, ReturnDetailStoreDistanceMiles>();
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                OnSaleProductResultModel _item = ReadResult<OnSaleProductResultModel>(dr, _objInput.Latitude, _objInput.Longitude, _cache);
                _item.Discount_Flat = Convert.ToString(dr["Discount_Flat"]);
                _item.Discount_Percentage = Convert.ToString(dr["Discount_Percentage"]);
                // A missing end date becomes an empty string; otherwise the date is formatted as
                // month/day/year with 24-hour time.
                _item.Exp_Date_To = dr["Exp_Date_To"] == DBNull.Value ? string.Empty : string.Format("{0:MM/dd/yyyy HH:mm}", dr["Exp_Date_To"]);
                _list.Add(_item);
            }
            return _list;
        }

        /// <summary>
        /// MOST ORDERED PRODUCTS (SUM OF ORDERED QTY PER STORE PRODUCT), ONE PAGE
        /// </summary>
        public List<TopSellingProductResultModel> GetTopSellingProducts(TopSellingProductRequestModel _objInput)
        {
            List<TopSellingProductResultModel> _list = new List<TopSellingProductResultModel>();
            List<MySqlParameter> _params = new List<MySqlParameter>();
            // The store filter goes inside the order subquery, so it limits which orders are
            // summed; the outer saleable clause still applies to the store products themselves.
            string _storeFilter = string.Empty;
            long _storeID = ToLong(_objInput.StoreId);
            if (_storeID > 0)
            {
                _storeFilter = " and OM.StoreID=@storeid";
                _params.Add(new MySqlParameter("@storeid", _storeID));
            }
            // The subquery totals ordered Qty per store and product across the joined orders. The
            // inner join keeps only products ordered at least once, and _saleableWhere after the
            // join drops sold items that are now inactive or out of stock. "where 1=1" lets the
            // optional store filter start with " and".
            string sql = _productColumns + ", TS.TotalQty" + _productJoins
                + " inner join (select OM.StoreID, OD.ProductId, sum(OD.Qty) as TotalQty from tbl_order_detail OD"
                + " inner join tbl_order_master OM on OM.OrderNo = OD.OrderNo where 1=1" + _storeFilter
                + " group by OM.StoreID, OD.ProductId) TS on TS.StoreID = SM.StoreID and TS.ProductId = SM.ProductID"
                + _saleableWhere
                + " order by TS.TotalQty desc, PM.Product_Name" + Limit(_objInput.PageNo, _objInput.PageSize);

            Dictionary<string, ReturnDetailStoreDistanceMiles> _cache = new Dictionary<string, ReturnDetailStoreDistanceMiles>();
            foreach (DataRow dr in Fill(sql, _params).Rows)
            {
                // Top selling results need no extra fields, so ReadResult's mapping covers the
                // whole row.
                _list.Add(ReadResult<TopSellingProductResultModel>(dr, _objInput.Latitude, _objInput.Longitude, _cache));
            }
            return _list;
        }
        #endregion
    }
}
