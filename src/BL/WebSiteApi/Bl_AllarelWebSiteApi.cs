/*
 * Serves product data for a storefront website from a MySQL catalog, turning request objects into
 * SQL text or stored procedure calls and mapping the returned rows into item objects. Lookups by
 * product id, by category or brand page, by free-text search and by filtered listing each build
 * their own query, then add a tax amount per row from SP_App_GetTaxCodePercentage and may attach a
 * companion virtual item found through two SP_App_GetVirtualItems steps. Values written into SQL
 * text first go through SqlNumber or SqlText, while stored procedure arguments are collected in
 * the shared _objListParam field, so one instance should not serve overlapping calls. Image URLs
 * join the ServerUrl setting, a folder path and a file name, and the list-building methods report
 * their outcome as a status of "Success" or "Failed" with a message.
 */
using Allarel.Helper;
using Allarel.Models;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using MySqlHelper = Allarel.Models.MySqlHelper;

namespace Allarel.BL.WebSiteApi
{
    public class Bl_AllarelWebSiteApi
    {
        /// <summary>
        /// Holds the parameters for the next stored procedure call. It is an instance field used by
        /// all methods of this class, and each call receives whatever the list holds at that
        /// moment, so its contents depend on which methods ran earlier on the same instance and
        /// whether they assigned a new list before adding.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Read once per instance from the ServerUrl app setting and used as the prefix of every
        /// image URL built here. If the setting is missing the value is null, and string
        /// concatenation treats null as empty, so the URLs become bare paths such as
        /// /Images/Product/x.jpg.
        /// </summary>
        string _serverurl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"];
        /// <summary>
        /// Folder for category images, used as the fallback when a product row has no ImagePath of
        /// its own.
        /// </summary>
        string _pathCategory = "/Images/Category/";
        string _pathSlider = "/Images/Slider/";
        string _pathBrand = "/Images/Brand/";
        /// <summary>
        /// Folder for product images; joined between _serverurl and the row's ImagePath file name.
        /// </summary>
        string _pathProduct = "/Images/Product/";
        string _pathBanner = "/Images/Banner/";

        /// <summary>
        /// Shared helper used by GetItemsWebSiteObject, SearchItemCatBrandDetils,
        /// GetProductListNEwForWebsite and test. AppGetProductList,
        /// AppGetProductListcatWiseBrandwise, GetStoreProdcutListWebSite and
        /// GetProductSizeForWebSite each declare a local variable of the same name that hides this
        /// field inside those methods.
        /// </summary>
        MySqlHelper _objMysqlhelper = new MySqlHelper();

        /// <summary>
        /// Turns any value into invariant-culture decimal text for embedding in SQL. The value is
        /// first converted to a string (null becomes an empty string), then parsed with
        /// NumberStyles.Number, which allows surrounding whitespace, a sign, thousands separators
        /// and a decimal point but no exponent. Examples: " 12.50 " gives "12.50", "1,000" gives
        /// "1000", while "abc", "1e3", an empty string or null all give "0". The output therefore
        /// only ever contains digits, an optional minus sign and a point.
        /// </summary>
        private static string SqlNumber(object value)
        {
            decimal number;
            if (decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        /// <summary>
        /// Prepares text for placement between single quotes in SQL. Null is replaced with an empty
        /// string before MySqlHelper.EscapeString escapes quote and backslash characters; callers
        /// add the surrounding quotes and, for LIKE searches, the % wildcards themselves.
        /// </summary>
        private static string SqlText(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty);
        }

        /// <summary>
        /// Loads the requested products for one store and, for each, adds gallery images, up to
        /// four related in-stock products when it is out of stock, and the same product's offers at
        /// other store-product rows when ShowOtherStores is set. All related and other-store items
        /// from every requested product are gathered into two flat lists on the response, next to
        /// the main product list. Each row mapped here runs the per-row tax and virtual item
        /// lookups in GetItemsWebSiteObject, so the number of database calls grows with every
        /// related and other-store row as well.
        /// </summary>
        public ReturnProductListWebsite AppGetProductList(AllarelWebSiteGetProdDetails _objInput)
        {
            List<string> _selectedFit = new List<string>();
            DataSet dsCompany = new DataSet();
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ReturnProductListWebsite _objreturn = new ReturnProductListWebsite();
            List<ItemsWebSite> _objProductItemlist = new List<ItemsWebSite>();
            List<ItemsWebSite> _objProductItemlist_forSameCategory = new List<ItemsWebSite>();
            List<ItemsWebSite> _objOtherSotreProductItemlist = new List<ItemsWebSite>();

            ItemsWebSite _webitem = new ItemsWebSite();
            String _itenlist = string.Empty;
            // Builds the comma-separated id list for the IN clause: ids 5 and 12 give "5,12," and
            // the Trim below removes the trailing comma to leave "5,12". Each id passes through
            // SqlNumber, so a non-numeric id becomes 0.
            foreach (AllarelWebSiteGetProdDetailsIdList _single in _objInput._objProdList)
            {
                _itenlist = _itenlist + SqlNumber(_single.ProductId) + ",";
            }
            _itenlist = _itenlist.Trim(',');
            // Base query shared by all three lookups in this method; the later queries append AND
            // clauses to its WHERE STP.Status= 1, so it must keep ending inside the WHERE clause.
            // Category, brand and store are LEFT JOINed, so a product with none of them still
            // returns a row with empty values, and IFNULL turns a missing brand into BrandID '0'.
            // Discounted_Price comes from the database function calculate_product_discount_price
            // using the sale price, sale flag, flat and percentage discounts and the date window.
            // GetItemsWebSiteObject reads these column names and aliases, so renaming any of them
            // breaks the mapping.
            string selectQuery = "SELECT  STP.CategoryID,CAT.category_name,BRD.brandname,STP.ProductID,ProductStoreID,calculate_product_discount_price(STP.saleprice, STP.Is_In_Sale, STP.Discount_Flat,  STP.Discount_Percentage,  STP.EXP_DATE_FROM,  STP.Exp_Date_To) AS Discounted_Price,IFNULL(BRD.BrandID,'0') AS BrandID,PDM.Upc_Code,PDM.Product_Name,STP.SalePrice,STP.RegularPrice,STP.Deposit_Amount,STP.Discount,PDM.Description_Small,PDM.Description_Detail,PDM.ImagePath,PDM.Create_date,STP.Item_Qty,GalleryFolder,CAT.category_name AS pcatname,CAT.ImagePath AS _catImage,BRD.BrandName AS pbrandname,PDM.Product_Name,STP.StoreId,STP.Is_In_Feature,SM.Storename,SM.Latitude,SM.Longititude,STP.Is_VirtualItem,PDM.size AS _psize FROM tbl_product_store_master AS STP INNER JOIN tbl_product_master AS PDM ON STP.ProductID  = PDM.ProductID LEFT JOIN tbl_Category_master AS CAT ON PDM.categoryid = CAT.CategoryID LEFT JOIN tbl_brand_masterr AS BRD ON PDM.brandid = BRD.brandid LEFT JOIN tbl_storemaster AS SM ON SM.StoreId = STP.StoreId WHERE  STP.Status= 1";
            // Limits the base query to the requested store and the ids built above.
            string selectQueryby_Id = "" + selectQuery + " AND STP.StoreID =" + SqlNumber(_objInput.StoreID) + " AND STP.ProductID IN (" + _itenlist + ")";
            dsCompany = new DataSet();
            dsCompany = _objMysqlhelper.DataSet_return(selectQueryby_Id);
            // No matching rows means the whole call fails; related and other-store lookups only
            // run for products that were found.
            if (dsCompany.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in dsCompany.Tables[0].Rows)
                {
                    // Mapping, tax lookup and virtual item lookup all happen inside
                    // GetItemsWebSiteObject, which also replaces the shared _objListParam.
                    _webitem = GetItemsWebSiteObject(_dr);
                    List<string> _multiImages = new List<string>();
                    // A non-empty GalleryFolder names a folder under ~/Images/Product/Gallery
                    // whose files become extra image URLs. MapPath goes through
                    // HttpContext.Current, so this only works while handling a web request, and
                    // DirectoryInfo.GetFiles throws if the folder does not exist. Every file in
                    // the folder is listed, in the order the file system returns them, as
                    // ServerUrl plus the gallery path plus the file name.
                    string galleryFolder = Convert.ToString(_dr["GalleryFolder"]);
                    if (!string.IsNullOrEmpty(galleryFolder))
                    {
                        //Add Code for Get Multiple Images for a product.

                        string physicalpath = HttpContext.Current.Server.MapPath("~/Images/Product/Gallery/" + galleryFolder);
                        DirectoryInfo di = new DirectoryInfo(physicalpath);


                        string imagePath = "/Images/Product/Gallery/" + galleryFolder + "/";
                        FileInfo[] Images = di.GetFiles();
                        foreach (var iteamImages in Images)
                        {
                            string _itemImages = _serverurl + imagePath + iteamImages.Name;
                            _multiImages.Add(_itemImages);
                        }
                    }
                    // MultipleImages is always set, to an empty list when the product has no
                    // gallery folder.
                    _webitem.MultipleImages = _multiImages;

                    // Related products are looked up only when the stock text is empty or exactly
                    // "0"; other text such as "-1" or "0.00" does not count as out of stock here.
                    if (string.IsNullOrEmpty(_webitem.AvailableStockQty) || _webitem.AvailableStockQty == "0")
                    {
                        // Related items share the category, exclude this exact store-product row
                        // and must have positive stock, without being limited to the requested
                        // store. When BrandID is non-empty the brand must match as well, and since
                        // the base query maps a missing brand to '0' this then means BrandID = 0.
                        // A non-empty size adds an exact, quoted size match.
                        string forcatWisebrandwise_getitems = "" + selectQuery + " AND ProductStoreId != " + _webitem.ProductStoreID + " AND STP.Item_Qty>0 AND STP.CategoryID=" + _webitem.CategoryID;
                        //brandwise items
                        if (!string.IsNullOrEmpty(_webitem.BrandID))
                            forcatWisebrandwise_getitems = forcatWisebrandwise_getitems + " AND STP.BrandID = " + SqlNumber(_webitem.BrandID);
                        //sizewise items
                        if (!string.IsNullOrEmpty(_webitem.Size))
                            forcatWisebrandwise_getitems = forcatWisebrandwise_getitems + " AND PDM.size = '" + SqlText(_webitem.Size) + "'";

                        // Random order with LIMIT 4 returns up to four rows and a different
                        // selection on each call.
                        forcatWisebrandwise_getitems = forcatWisebrandwise_getitems + " ORDER BY RAND() LIMIT 4;";

                        DataSet dsCompany1 = new DataSet();
                        dsCompany1 = _objMysqlhelper.DataSet_return(forcatWisebrandwise_getitems);
                        // Rows from every out-of-stock input product go into one list, so the same
                        // store product can appear more than once when two requested products
                        // match it.
                        if (dsCompany1.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr1 in dsCompany1.Tables[0].Rows)
                            {
                                ItemsWebSite _webitem_forcatwisebrand = GetItemsWebSiteObject(_dr1);

                                //for Set distance and duration
                                _webitem_forcatwisebrand.Distance = "0";
                                // Distance and duration default to "0" so the item still carries
                                // values when coordinates are missing or unreadable.
                                _webitem_forcatwisebrand.Duration = "0";
                                //convert Double Lat And Long Current Store
                                double _formLat = 0, _formLong = 0, _toLat = 0, _toLong = 0;
                                // All four coordinates must parse as doubles in the current
                                // culture after trimming; a null value fails TryParse. The first
                                // pair is the candidate item's store location and the second is
                                // the caller's position from the request.
                                if (double.TryParse(_webitem_forcatwisebrand?.Latitude?.Trim(), out _formLat) && double.TryParse(_webitem_forcatwisebrand?.Longititude?.Trim(), out _formLong) && double.TryParse(_objInput?.Latitude?.Trim(), out _toLat) && double.TryParse(_objInput?.Longitude?.Trim(), out _toLong))
                                {
                                    //Get Distance and Duration
                                    ReturnDetailStoreDistanceMiles _objDurationDistance = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_formLat, _formLong, _toLat, _toLong);
                                    if (_objDurationDistance != null)
                                    {
                                        //convert store miles to double
                                        double _storeMilesInDouble = Convert.ToDouble(_objDurationDistance.Distance);
                                        _webitem_forcatwisebrand.Distance = _objDurationDistance.Distance;
                                        _webitem_forcatwisebrand.Duration = _objDurationDistance.Duration;
                                    }
                                }
                                _objProductItemlist_forSameCategory.Add(_webitem_forcatwisebrand);

                            }
                        }
                    }

                    // Other-store offers are rows of the same ProductID under a different
                    // ProductStoreID, in random order with no row limit and no stock filter, each
                    // given a distance and duration from the caller's position in the same way as
                    // the related items.
                    if (_objInput.ShowOtherStores)
                    {
                        /////others store/////
                        string forotherstores = "" + selectQuery + " AND STP.ProductID = " + SqlNumber(_webitem.ProductID) + " AND STP.ProductStoreID != " + _webitem.ProductStoreID + " ORDER BY RAND();";


                        DataSet dsCompany2 = new DataSet();
                        // The query is handed to the helper exactly as built above.
                        dsCompany2 = _objMysqlhelper.DataSet_return(forotherstores);
                        if (dsCompany2.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _dr2 in dsCompany2.Tables[0].Rows)
                            {
                                ItemsWebSite _webitemother = GetItemsWebSiteObject(_dr2);

                                //for Set distance and duration
                                _webitemother.Distance = "0";
                                _webitemother.Duration = "0";
                                //convert Double Lat And Long Current Store
                                double _formLat = 0, _formLong = 0, _toLat = 0, _toLong = 0;
                                if (double.TryParse(_webitemother?.Latitude?.Trim(), out _formLat) && double.TryParse(_webitemother?.Longititude?.Trim(), out _formLong) && double.TryParse(_objInput?.Latitude?.Trim(), out _toLat) && double.TryParse(_objInput?.Longitude?.Trim(), out _toLong))
                                {
                                    //Get Distance and Duration
                                    ReturnDetailStoreDistanceMiles _objDurationDistance = FindDistanceBetweenTwoPoints.GetStoreDurationDistance(_formLat, _formLong, _toLat, _toLong);
                                    if (_objDurationDistance != null)
                                    {
                                        //convert store miles to double
                                        double _storeMilesInDouble = Convert.ToDouble(_objDurationDistance.Distance);
                                        _webitemother.Distance = _objDurationDistance.Distance;
                                        _webitemother.Duration = _objDurationDistance.Duration;
                                    }
                                }
                                _objOtherSotreProductItemlist.Add(_webitemother);
                            }
                        }
                    }
                    // The main item is added after its related and other-store lookups, so
                    // _objProductList follows the order in which the first query returned rows.
                    _objProductItemlist.Add(_webitem);
                }

                // On success the related and other-store lists are always assigned, empty when
                // nothing was found; the failure branch below sets only _objProductList.
                _objreturn.status = "Success";
                _objreturn.errorMessage = "OK";
                _objreturn._objProductList = _objProductItemlist;
                _objreturn._objRelevantProductList = _objProductItemlist_forSameCategory;
                _objreturn._objOtherStoreProductList = _objOtherSotreProductItemlist;
            }
            else
            {
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Record Not Found !!";
                _objreturn._objProductList = new List<ItemsWebSite>();
            }

            return _objreturn;
        }
        /// <summary>
        /// Maps one row shaped like selectQuery in AppGetProductList into an ItemsWebSite. Each
        /// call runs one tax lookup and may run up to two virtual item lookups, all through the
        /// shared _objListParam and the instance helper. Every column read here must exist in the
        /// row, since the DataRow indexer throws for an unknown column name.
        /// </summary>
        private ItemsWebSite GetItemsWebSiteObject(DataRow _dr)
        {
            ItemsWebSite _webitem = new ItemsWebSite();

            string categoryID = Convert.ToString(_dr["CategoryID"]);
            string _storeID = Convert.ToString(_dr["StoreId"]);

            // Tax comes from the row's store and category; with no result the percentage stays "0"
            // and the tax code empty.
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeID", _storeID));
            _objListParam.Add(new MySqlParameter("_catID", categoryID));

            DataSet dsCompany1 = new DataSet();
            dsCompany1 = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            string taxCodePercentage = "0";
            string taxCode = string.Empty;
            if (dsCompany1.Tables[0].Rows.Count > 0)
            {
                taxCodePercentage = Convert.ToString(dsCompany1.Tables[0].Rows[0]["Percentage"]);
                taxCode = Convert.ToString(dsCompany1.Tables[0].Rows[0]["TaxCode"]);
            }

            _webitem.CategoryName = Convert.ToString(_dr["category_name"]);
            _webitem.BrandName = Convert.ToString(_dr["brandname"]);
            _webitem.ProductID = Convert.ToString(_dr["ProductID"]);
            _webitem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
            _webitem.StoreId = Convert.ToString(_dr["StoreId"]);
            _webitem.CategoryID = Convert.ToString(_dr["CategoryID"]);
            _webitem.BrandID = Convert.ToString(_dr["BrandID"]);
            _webitem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
            _webitem.ProductName = Convert.ToString(_dr["Product_Name"]);
            _webitem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
            _webitem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
            _webitem.Discount = Convert.ToString(_dr["Discount"]);
            // A non-empty Discounted_Price becomes the selling price: the old sale price moves to
            // RegularPrice and Discount is recomputed as the difference. Example: SalePrice 20 and
            // Discounted_Price 15 give RegularPrice "20", SalesPrice "15" and Discount "5". A NULL
            // Discounted_Price converts to an empty string, so the row's own prices and discount
            // are kept.
            string discountPrice = Convert.ToString(_dr["Discounted_Price"]);
            if (!string.IsNullOrEmpty(discountPrice))
            {
                _webitem.RegularPrice = _webitem.SalesPrice;
                _webitem.SalesPrice = discountPrice;
                double regularPrice = Convert.ToDouble(_webitem.RegularPrice);
                double salesPrice = Convert.ToDouble(_webitem.SalesPrice);
                double discount = regularPrice - salesPrice;
                _webitem.Discount = discount.ToString();
            }
            _webitem.IsVirtual = Convert.ToString(_dr["Is_VirtualItem"]);
            _webitem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
            //tax amount logic
            double _salesPrice = Convert.ToDouble(_webitem.SalesPrice);
            double _salestaxPercentage = Convert.ToDouble(taxCodePercentage);
            double taxamount = (_salesPrice * _salestaxPercentage / 100);
            _webitem.TaxAmount = Convert.ToString(taxamount);
            _webitem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
            _webitem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
            // Without a product image the category image from _pathCategory stands in;
            // Convert.ToString turns a NULL ImagePath into an empty string, which is what selects
            // this branch.
            if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
            {
                _webitem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                _webitem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
            }
            else
            {
                _webitem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                _webitem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
            }
            _webitem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
            _webitem.Size = Convert.ToString(_dr["_psize"]);
            _webitem.CreateDate = Convert.ToString(_dr["Create_date"]);
            // Stock is kept as the raw column text; AppGetProductList compares it with "0" to
            // decide on related products.
            _webitem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
            // bool.TryParse accepts only "True" or "False" (ignoring case and surrounding
            // whitespace); any other text, including "1" or an empty value, leaves the flag false.
            string is_In_Feature = Convert.ToString(_dr["Is_In_Feature"]);
            bool _is_In_Feature = false;
            bool.TryParse(is_In_Feature, out _is_In_Feature);
            _webitem.Is_In_Feature = _is_In_Feature;
            _webitem.StoreName = Convert.ToString(_dr["StoreName"]);
            _webitem.Description_Small = Convert.ToString(_dr["Description_Small"]);
            _webitem.Latitude = Convert.ToString(_dr["Latitude"]);
            _webitem.Longititude = Convert.ToString(_dr["Longititude"]);

            //for virtual item details
            if (_webitem.Size != null || _webitem.Size != string.Empty)
            {
                //Get Current storeId And Size wise virtual Items

                _objListParam = new List<MySqlParameter>();
                // First virtual lookup, action 1 with item code "0", for the row's store and size.
                // Its result is used only when the row's Is_VirtualItem text is "1", and then only
                // the first row's Item_Code feeds the second lookup.
                _objListParam.Add(new MySqlParameter("_storeID", _storeID));
                _objListParam.Add(new MySqlParameter("_size", _webitem.Size));
                _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                _objListParam.Add(new MySqlParameter("_action", 1));

                DataSet dsItems = new DataSet();
                dsItems = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                if (_webitem.IsVirtual == "1")
                {
                    if (dsItems.Tables[0].Rows.Count > 0)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _storeID));
                        _objListParam.Add(new MySqlParameter("_size", _webitem.Size));
                        // Second lookup, action 2, fetches details for the item code found above;
                        // only the first returned row is read.
                        _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(dsItems.Tables[0].Rows[0]["Item_Code"])));
                        _objListParam.Add(new MySqlParameter("_action", 2));

                        DataSet ds = new DataSet();
                        ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        virtualItemWebSite _virtualitems = new virtualItemWebSite();

                        // VirtualQty here is the stock column Item_Qty. When this lookup returns
                        // no rows, an empty virtualItemWebSite is still attached to the item.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            _virtualitems = new virtualItemWebSite();
                            _virtualitems.VirtualQty = Convert.ToString(ds.Tables[0].Rows[0]["Item_Qty"]);
                            _virtualitems.ProductID = Convert.ToString(ds.Tables[0].Rows[0]["ProductID"]);
                            _virtualitems.CategoryID = Convert.ToString(ds.Tables[0].Rows[0]["CategoryID"]);
                            _virtualitems.BrandID = Convert.ToString(ds.Tables[0].Rows[0]["BrandID"]);
                            _virtualitems.UpcNumber = Convert.ToString(ds.Tables[0].Rows[0]["Upc_Code"]);
                            _virtualitems.ProductName = Convert.ToString(ds.Tables[0].Rows[0]["VirtualProductName"]);
                            _virtualitems.SalesPrice = Convert.ToString(ds.Tables[0].Rows[0]["SalePrice"]);
                            _virtualitems.RegularPrice = Convert.ToString(ds.Tables[0].Rows[0]["RegularPrice"]);
                            _virtualitems.Deposit = Convert.ToString(ds.Tables[0].Rows[0]["Deposit_Amount"]);
                            _virtualitems.Discount = Convert.ToString(ds.Tables[0].Rows[0]["Discount"]);
                            string _Discount = Convert.ToString(_dr["Discount"]);
                            _virtualitems.IsVirtual = "1";
                        }
                        _webitem._objVirtualItem = _virtualitems;

                    }

                }
            }

            return _webitem;

        }

        /// <summary>
        /// Returns one page of a category's products for a store, optionally narrowed to a brand,
        /// through Sp_Website_GetProductcatWise. A single tax percentage, looked up for the
        /// requested category, is applied to every row, and the rows of the page are then sorted by
        /// product name. The list fields the response type carries for other screens are filled
        /// with empty lists in both outcomes.
        /// </summary>
        public ReturnCategory AppGetProductListcatWiseBrandwise(Category _objInput)
        {
            DataSet dsCompany = new DataSet();
            List<string> _selectedFit = new List<string>();
            //for Pageno
            int _pgno = 0;
            // An empty or null page number becomes "0" before any use. GetStoreProdcutListWebSite
            // recomputes the same offset from PageNo, so this normalisation has to happen before
            // that call. Page 2 gives an offset of 2 * 21 = 42.
            if (_objInput.PageNo == string.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            _pgno = Convert.ToInt32(_objInput.PageNo) * 21;
            //
            long categoryID = Convert.ToInt64(_objInput.CategoryID);
            long brandId = Convert.ToInt64(_objInput.BrandID);
            string taxCodePercentage = "0";
            string taxCode = string.Empty;
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ReturnCategory _objreturn = new ReturnCategory();
            List<Items> _objProductItemlist = new List<Items>();
            Items _objProductItem = new Items();
            List<SliderImage> _objSliderImagelist = new List<SliderImage>();
            virtualItem _objvirtualItem = new virtualItem();
            // These parameters are added to _objListParam as it stands, without a new list being
            // assigned first. The percentage found is used for every row on the page, whatever
            // each row's own category is.
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            dsCompany = new DataSet();
            dsCompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            if (dsCompany.Tables[0].Rows.Count > 0)
            {
                taxCodePercentage = Convert.ToString(dsCompany.Tables[0].Rows[0]["Percentage"]);
                taxCode = Convert.ToString(dsCompany.Tables[0].Rows[0]["TaxCode"]);
            }
            dsCompany = new DataSet();

            // Brand "0" selects action 1 and any other value action 2 in the stored procedure.
            if (_objInput.BrandID == "0")
            {
                dsCompany = GetStoreProdcutListWebSite(_objInput, "1");
            }
            else
            {
                dsCompany = GetStoreProdcutListWebSite(_objInput, "2");
            }

            // Tables[0] holds the rows of the page; the stored procedure's second result table,
            // read below, holds the total count.
            if (dsCompany.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in dsCompany.Tables[0].Rows)
                {
                    _objProductItem = new Items();
                    _objProductItem.CategoryName = Convert.ToString(_dr["category_name"]);
                    _objProductItem.BrandName = Convert.ToString(_dr["brandname"]);
                    _objProductItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objProductItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objProductItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objProductItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objProductItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objProductItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objProductItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    // Every row is marked non-virtual here whatever the database holds.
                    _objProductItem.IsVirtual = "0";
                    _objProductItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objProductItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    double _salesPrice = Convert.ToDouble(_objProductItem.SalesPrice);
                    double _salestaxPercentage = Convert.ToDouble(taxCodePercentage);
                    double taxamount = (_salesPrice * _salestaxPercentage / 100);
                    _objProductItem.TaxAmount = Convert.ToString(taxamount);
                    _objProductItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objProductItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objProductItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objProductItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objProductItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objProductItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objProductItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objProductItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objProductItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objProductItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objProductItem.Size = Convert.ToString(_dr["_psize"]);
                    _objProductItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objProductItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);


                    //for virtual item details
                    if (_objProductItem.Size != null || _objProductItem.Size != string.Empty)
                    {
                        //Get Current storeId And Size wise virtual Items

                        _objListParam = new List<MySqlParameter>();
                        // Virtual item lookups use the store from the request and the row's size;
                        // action 1 with item code "0" finds an item code, and action 2 fetches
                        // that item's details.
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objProductItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));

                        DataSet dsItems = new DataSet();
                        dsItems = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (dsItems.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objProductItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(dsItems.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));

                            DataSet ds = new DataSet();
                            ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // _objvirtualItem is declared outside the loop, so when the second
                                // lookup returns no rows the item receives whatever it last held:
                                // the initial empty instance or the one built for an earlier row.
                                _objvirtualItem = new virtualItem();
                                _objvirtualItem.VirtualQty = Convert.ToString(ds.Tables[0].Rows[0]["Item_Qty"]);
                                _objvirtualItem.ProductID = Convert.ToString(ds.Tables[0].Rows[0]["ProductID"]);
                                _objvirtualItem.CategoryID = Convert.ToString(ds.Tables[0].Rows[0]["CategoryID"]);
                                _objvirtualItem.BrandID = Convert.ToString(ds.Tables[0].Rows[0]["BrandID"]);
                                _objvirtualItem.UpcNumber = Convert.ToString(ds.Tables[0].Rows[0]["Upc_Code"]);
                                _objvirtualItem.ProductName = Convert.ToString(ds.Tables[0].Rows[0]["VirtualProductName"]);
                                _objvirtualItem.SalesPrice = Convert.ToString(ds.Tables[0].Rows[0]["SalePrice"]);
                                _objvirtualItem.RegularPrice = Convert.ToString(ds.Tables[0].Rows[0]["RegularPrice"]);
                                _objvirtualItem.Deposit = Convert.ToString(ds.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objvirtualItem.Discount = Convert.ToString(ds.Tables[0].Rows[0]["Discount"]);
                                string _Discount = Convert.ToString(_dr["Discount"]);
                                _objvirtualItem.IsVirtual = "1";
                            }
                            _objProductItem._objVirtualItem = _objvirtualItem;
                        }
                    }

                    _objProductItemlist.Add(_objProductItem);

                }

                // TotalCount is the stored procedure's _totalCount over all pages, while
                // TotalItemCount below is only the number of rows on this page.
                if (dsCompany.Tables[1].Rows.Count > 0)
                {
                    _objreturn.TotalCount = Convert.ToString(dsCompany.Tables[1].Rows[0]["_totalCount"]);
                }

                if (_objProductItemlist.Count > 0)
                {
                    // Only the rows of the current page are sorted by name in memory; which rows
                    // form the page is decided by the stored procedure. LINQ OrderBy is stable, so
                    // equal names keep their query order.
                    _objProductItemlist = _objProductItemlist.OrderBy(x => x.ProductName).ToList();
                }
                _objreturn.TotalItemCount = _objProductItemlist.Count.ToString();
                _objreturn.status = "Success";
                _objreturn.errorMessage = "OK";
                _objreturn._objProductList = _objProductItemlist;
            }
            else
            {
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Record Not Found !!";
                _objreturn._objProductList = new List<Items>();
            }
            // These list fields and IsNonBrandItem are set in both outcomes, so a serialised
            // response carries empty arrays rather than nulls.
            _objreturn._SliderImageList = new List<SliderImage>();
            _objreturn._SliderImageList = new List<SliderImage>();
            _objreturn._objCatMaster = new List<CategoryDetails>();
            _objreturn._objTopPics = new List<Items>();
            _objreturn._objCustFavourate = new List<Items>();
            _objreturn._BannerList = new List<MobileBanner>();
            _objreturn.IsNonBrandItem = "0";

            return _objreturn;
        }

        /// <summary>
        /// Runs Sp_Website_GetProductcatWise for one page of 21 rows and returns the result set
        /// unchanged. The offset is PageNo * 21; Convert.ToInt32 returns 0 for a null PageNo but
        /// throws on an empty or non-numeric one. The other ids and the action are passed through
        /// as given.
        /// </summary>
        public DataSet GetStoreProdcutListWebSite(Category _objInput, string _action)
        {
            DataSet _dsret = new DataSet();

            MySqlHelper _objMysqlhelper = new MySqlHelper();
            int offset = Convert.ToInt32(_objInput.PageNo) * 21;

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_BrandID", _objInput.BrandID));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_offset", offset));

            _dsret = new DataSet();
            _dsret = _objMysqlhelper.SP_DataSet_return("Sp_Website_GetProductcatWise", _objListParam.ToArray());
            return _dsret;
        }

        /// <summary>
        /// Lists product sizes for a store's category, or category and brand, via
        /// Sp_GetProduct_Size_For_Site, with action 1 when BrandID is "0" and action 2 otherwise.
        /// The Convert.ToInt64 on StoreID throws for non-numeric text before any query runs.
        /// </summary>
        public Response<ItemSizeList> GetProductSizeForWebSite(Category _objInput)
        {
            {
                Response<ItemSizeList> _obj = new Response<ItemSizeList>();
                MySqlHelper _objMysqlhelper = new MySqlHelper();
                DataSet _dsret = new DataSet();
                ItemSizeList _objnew = new ItemSizeList();
                List<ItemSizeList> _lst = new List<ItemSizeList>();
                long _iStoreID = Convert.ToInt64(_objInput.StoreID);


                // These parameters are added to _objListParam as it stands, without a new list
                // being assigned first.
                _objListParam.Add(new MySqlParameter("_catid", _objInput.CategoryID));
                _objListParam.Add(new MySqlParameter("_brandid", _objInput.BrandID));
                _objListParam.Add(new MySqlParameter("_storeid", _objInput.StoreID));
                if (_objInput.BrandID == "0")
                {
                    _objListParam.Add(new MySqlParameter("_action", 1));
                }
                else
                {
                    _objListParam.Add(new MySqlParameter("_action", 2));
                }
                _dsret = new DataSet();
                _dsret = _objMysqlhelper.SP_DataSet_return("Sp_GetProduct_Size_For_Site", _objListParam.ToArray());
                if (_dsret.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in _dsret.Tables[0].Rows)
                    {
                        // Every returned row adds one entry; a row with an empty size still adds
                        // an entry whose Size is left unset. A new instance is created after each
                        // Add so the entries are separate objects.
                        if (Convert.ToString(dr["Size"]) != null && Convert.ToString(dr["Size"]) != string.Empty)
                        {
                            _objnew.Size = Convert.ToString(dr["Size"]); ;
                        }
                        _lst.Add(_objnew);
                        _objnew = new ItemSizeList();

                    }
                    _obj.status = "Success";
                    _obj.errorMessage = "Get Product Size List";
                    _obj._objReturn = _lst;

                }

                else
                {
                    // The failure branch leaves _objReturn unset.
                    _obj.status = "Failed";
                    _obj.errorMessage = "Record Not Found !!";
                }

                return _obj;
            }
        }

        /// <summary>
        /// Free-text product search within one store: the text is matched anywhere in the product,
        /// brand or category name, combined with optional size, price, category and brand filters
        /// and an ordering choice, and returned 21 rows at a time. The total match count is
        /// computed only for page 0, tax is looked up per row from each row's category, and a list
        /// of sizes found for the search text is returned next to the items.
        /// </summary>
        public ReturnCategory SearchItemCatBrandDetils(Category _objinPut)
        {

            ReturnCategory _objret = new ReturnCategory();
            List<Items> _objlist = new List<Items>();
            virtualItem _objvirtualItem = new virtualItem();
            Items _objitetm = new Items();
            string taxCodePercentage = "0";
            string taxCode = "0";
            int _pgno = 0;
            if (_objinPut.PageNo == string.Empty || _objinPut.PageNo == null)
            {
                _objinPut.PageNo = "0";
            }
            _pgno = Convert.ToInt32(_objinPut.PageNo) * 21;


            string _fitler = string.Empty;
            string _addtionalfltr = string.Empty;
            string _orderby = string.Empty;
            string _ordybyflag = string.Empty;
            string _order = string.Empty;
            //for size filter
            if (_objinPut.Size != string.Empty && _objinPut.Size != null)
            {
                // Turns a comma-separated size filter into a quoted SQL list, leaving no comma
                // after the last entry: "S,M,L" gives "'S','M','L'". Entries are not trimmed, so
                // "S, M" gives "'S',' M'".
                _ordybyflag = string.Empty;
                string[] _stlist = _objinPut.Size.Split(',');
                int _count = _stlist.Length;
                int aa = 0;
                foreach (string _si in _stlist)
                {
                    if (aa < _count - 1)
                    {

                        _ordybyflag = _ordybyflag + "'" + SqlText(_si) + "'" + ",";
                    }
                    else
                    {
                        _ordybyflag = _ordybyflag + "'" + SqlText(_si) + "'";

                    }


                    aa++;
                }
                _addtionalfltr = " and  pm.size in (" + _ordybyflag + ")";
            }


            // Minprice is compared only with "0"; an empty or null value passes this check and
            // SqlNumber turns it into 0, giving SalePrice >= 0.
            if (_objinPut.Minprice != "0")
            {
                _addtionalfltr = _addtionalfltr + " and SM.SalePrice >= " + SqlNumber(_objinPut.Minprice);
            }
            if (_objinPut.CategoryID != "0" && _objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.CategoryID=" + SqlNumber(_objinPut.CategoryID);
            }
            if (_objinPut.BrandID != "0" && _objinPut.BrandID != string.Empty && _objinPut.BrandID != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.BrandID=" + SqlNumber(_objinPut.BrandID);
            }
            if (_objinPut.Maxprice != "0" && _objinPut.Maxprice != string.Empty && _objinPut.Maxprice != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.SalePrice <= " + SqlNumber(_objinPut.Maxprice);
            }
            // OrderingFalg "1" to "4" selects name ascending, name descending, price ascending or
            // price descending; any other value falls back to name ascending.
            if (_objinPut.OrderingFalg == "1")
            {
                _orderby = " order by pm.Product_Name";
            }
            else if (_objinPut.OrderingFalg == "2")
            {
                _orderby = " order by  pm.Product_Name desc";
            }
            else if (_objinPut.OrderingFalg == "3")
            {
                _orderby = " order by  SM.saleprice";
            }
            else if (_objinPut.OrderingFalg == "4")
            {
                _orderby = " order by   SM.saleprice desc ";
            }
            else
            {
                _orderby = " order by   pm.Product_Name";
            }

            // Replace works left to right on non-overlapping pairs, so four spaces in a row become
            // two, not one. The cleaned text is written back onto the request object. A null
            // SearchinText makes Replace throw.
            string Sspace = _objinPut.SearchinText;
            Sspace = Sspace.Replace("  ", " ");

            _objinPut.SearchinText = Sspace;
            string _searchText = SqlText(_objinPut.SearchinText);



            DataSet dscompanynew = new DataSet();
            // Page query: the LIKE '%...%' patterns match the text anywhere in the names, and only
            // active, in-stock rows of the requested store are returned. SELECT * brings in the
            // columns read below by name, such as Tax_Amount, PurQtyLimit-style flags and
            // Is_once_on_Address, so each must exist in one of the joined tables or the DataRow
            // indexer throws.
            string getQry = " Select *,CM.imagepath as _catImage, pm.size as _itemSize from  tbl_product_store_master SM inner join " +
            " tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
            " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + _searchText + "%' " +
            " or BM.brandname like '%" + _searchText + "%' or cm.category_name like '%" + _searchText + "%') and SM.Status=1 and " +
            " SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _addtionalfltr + " " + _orderby + " limit 21 offset " + _pgno.ToString() + "; ";


            // The total is counted only when page 0 is requested; later pages leave TotalItemCount
            // unset.
            if (_objinPut.PageNo == "0")
            {
                string _totalitemcountqry = " Select count(*) as _totalCount  from  tbl_product_store_master SM inner join " +
               " tbl_product_master pm on SM.ProductID=pm.ProductID  inner join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
               " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM. product_name like '%" + _searchText + "%' " +
               " or BM.brandname like '%" + _searchText + "%' or cm.category_name like '%" + _searchText + "%')  and SM.Status=1 and " +
               " SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _addtionalfltr + ";";

                dscompanynew = new DataSet();
                dscompanynew = _objMysqlhelper.DataSet_return(_totalitemcountqry);
                if (dscompanynew.Tables[0].Rows.Count > 0)
                {

                    _objret.TotalItemCount = Convert.ToString(dscompanynew.Tables[0].Rows[0]["_totalCount"]);
                }
            }


            // The page query runs after the count, reusing the same DataSet variable.
            dscompanynew = new DataSet();
            dscompanynew = _objMysqlhelper.DataSet_return(getQry);
            int _availableItemCount = 0;
            if (dscompanynew.Tables[0].Rows.Count > 0)
            {
                SearchSize_ListDetails _objnewVal = new SearchSize_ListDetails();
                var _objsearchsizedetaledList = new List<SearchSize_ListDetails>();

                foreach (DataRow _dr in dscompanynew.Tables[0].Rows)
                {
                    _objitetm = new Items();
                    _objitetm.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objitetm.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objitetm.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objitetm.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objitetm.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objitetm.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objitetm.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objitetm.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objitetm.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    // The row's Tax_Amount is only a starting value; it is replaced by the
                    // computed tax further down.
                    _objitetm.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                    _objitetm.Discount = Convert.ToString(_dr["Discount"]);
                    _objitetm.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objitetm.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objitetm.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objitetm.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objitetm.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objitetm.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objitetm.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objitetm.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objitetm.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objitetm.Size = Convert.ToString(_dr["_itemSize"]);
                    _objitetm.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);

                    // The foreach already holds the row collection of the page query, so reusing
                    // dscompanynew for the tax lookup does not change which rows are enumerated.
                    // If this lookup returns nothing, the percentage from the previous row, or "0"
                    // on the first row, is kept.
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                    _objListParam.Add(new MySqlParameter("_catID", _objitetm.CategoryID));
                    dscompanynew = new DataSet();
                    dscompanynew = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                    if (dscompanynew.Tables[0].Rows.Count > 0)
                    {
                        taxCodePercentage = Convert.ToString(dscompanynew.Tables[0].Rows[0]["Percentage"]);
                        taxCode = Convert.ToString(dscompanynew.Tables[0].Rows[0]["TaxCode"]);
                    }
                    double _salesPrice = Convert.ToDouble(_objitetm.SalesPrice);
                    double _salestaxPercentage = Convert.ToDouble(taxCodePercentage);
                    double taxamount = (_salesPrice * _salestaxPercentage / 100);
                    _objitetm.TaxAmount = Convert.ToString(taxamount);

                    // Both lookups use the requested store and the row's size: action 1 with item
                    // code "0" finds an item code, and action 2 fetches its details; after the
                    // second call ds and dscompany refer to the same DataSet.
                    if (_objitetm.Size != null || _objitetm.Size != string.Empty)
                    {
                        //Get Current storeId And Size wise virtual Items

                        DataSet dscompany = new DataSet();
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));

                        _objListParam.Add(new MySqlParameter("_size", _objitetm.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));

                        dscompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (dscompany.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objitetm.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(dscompany.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));

                            DataSet ds = new DataSet();
                            ds = dscompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                _objvirtualItem = new virtualItem();
                                // Here VirtualQty is fixed at "1" instead of being read from the
                                // row.
                                _objvirtualItem.VirtualQty = "1";
                                _objvirtualItem.ProductID = Convert.ToString(ds.Tables[0].Rows[0]["ProductID"]);
                                _objvirtualItem.CategoryID = Convert.ToString(ds.Tables[0].Rows[0]["CategoryID"]);
                                _objvirtualItem.BrandID = Convert.ToString(ds.Tables[0].Rows[0]["BrandID"]);
                                _objvirtualItem.UpcNumber = Convert.ToString(ds.Tables[0].Rows[0]["Upc_Code"]);
                                _objvirtualItem.ProductName = Convert.ToString(ds.Tables[0].Rows[0]["VirtualProductName"]);
                                _objvirtualItem.SalesPrice = Convert.ToString(ds.Tables[0].Rows[0]["SalePrice"]);
                                _objvirtualItem.RegularPrice = Convert.ToString(ds.Tables[0].Rows[0]["RegularPrice"]);
                                _objvirtualItem.Deposit = Convert.ToString(ds.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objvirtualItem.Discount = Convert.ToString(ds.Tables[0].Rows[0]["Discount"]);
                                string _Discount = Convert.ToString(_dr["Discount"]);
                                _objvirtualItem.IsVirtual = "1";
                            }
                            // _objvirtualItem lives outside the loop, so when the second lookup is
                            // empty the item gets the initial empty instance or the one built for
                            // an earlier row.
                            _objitetm._objVirtualItem = _objvirtualItem;
                        }
                    }

                    _objlist.Add(_objitetm);
                }

                // TotalCount is the number of rows on this page (at most 21); the overall number
                // of matches is TotalItemCount from the count query.
                _objret.TotalCount = Convert.ToString(_objlist.Count);
                _objret.status = "Success";
                _objret.errorMessage = "OK";
                _objret._objProductList = _objlist;

                _objret._SliderImageList = new List<SliderImage>();
                _objret._SliderImageList = new List<SliderImage>();
                _objret._objCatMaster = new List<CategoryDetails>();
                _objret._objTopPics = new List<Items>();
                _objret._objCustFavourate = new List<Items>();
                _objret._BannerList = new List<MobileBanner>();

                string _sizeqry = string.Empty;
                if (_objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null && _objinPut.CategoryID != "0")
                {
                    _addtionalfltr = " and  SM.CategoryID = " + SqlNumber(_objinPut.CategoryID);
                }
                if (_objinPut.BrandID != string.Empty && _objinPut.BrandID != null && _objinPut.BrandID != "0")
                {
                    _addtionalfltr = _addtionalfltr + " and SM.BrandID=  = " + SqlNumber(_objinPut.BrandID);
                }

                // Size list: distinct sizes of active, in-stock products in the store whose
                // product, brand or category name contains the search text, taken over all pages
                // rather than just this one and ordered by size.
                string gobysizeselect = " Select  distinct( pm.size) as _itemSize from  tbl_product_store_master SM inner join " +
            " tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
            " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + _searchText + "%' " +
            " or BM.brandname like '%" + _searchText + "%' or cm.category_name like '%" + _searchText + "%') and SM.Status=1 and " +
            " SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _sizeqry + " order by _itemSize ";


                dscompanynew = new DataSet();
                dscompanynew = _objMysqlhelper.DataSet_return(gobysizeselect);
                if (dscompanynew.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in dscompanynew.Tables[0].Rows)
                    {
                        _objnewVal = new SearchSize_ListDetails();
                        _objnewVal.Size = Convert.ToString(_dr["_itemSize"]);
                        _objsearchsizedetaledList.Add(_objnewVal);
                    }
                    // The sizes are sorted again in memory with the default string comparer; a
                    // NULL size arrives as an empty string and sorts first.
                    _objsearchsizedetaledList = _objsearchsizedetaledList.OrderBy(x => x.Size).ToList();
                }
                // The size list is set only on success; the failure branch leaves it as the
                // response type initialises it.
                _objret._objSizeList = _objsearchsizedetaledList;
            }
            else
            {
                _objret.status = "Failed";
                _objret.errorMessage = "Record Not Found !!";
                _objret._objProductList = new List<Items>();
            }

            return _objret;
        }

        /// <summary>
        /// Lists one page of a category's products for a store with optional brand, size, price
        /// range and product-name filters and a chosen ordering, using a caller-chosen page size
        /// that defaults to 20. The page query and its count query are sent together as one batch,
        /// and one tax percentage, looked up for the requested category, is applied to every row.
        /// </summary>
        public ReturnCategory GetProductListNEwForWebsite(Category _objInput)
        {
            DataSet _dscompany = new DataSet();
            List<string> _selectedFit = new List<string>();
            string _fitlerFrbrand = string.Empty;
            //for Pageno
            int _pgno = 0;
            if (_objInput.PageNo == string.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            // A missing or "0" PageSize becomes "20" and is written back to the request; page 3
            // then starts at offset 3 * 20 = 60, and PageSize "15" on page 2 starts at 30.
            if (_objInput.PageSize != string.Empty && _objInput.PageSize != null && _objInput.PageSize != "0")
            {
                _pgno = Convert.ToInt32(_objInput.PageNo) * Convert.ToInt32(_objInput.PageSize);
            }
            else
            {
                _objInput.PageSize = "20";
                _pgno = Convert.ToInt32(_objInput.PageNo) * Convert.ToInt32(_objInput.PageSize);
            }

            // Convert.ToInt64 throws for non-numeric CategoryID text before any query runs; null
            // converts to 0.
            long categoryID = Convert.ToInt64(_objInput.CategoryID);
            string taxCodePercentage = "0";
            string taxCode = string.Empty;

            ReturnCategory _objreturn = new ReturnCategory();
            List<Items> _objProductItemlist = new List<Items>();
            Items _objProductItem = new Items();
            List<SliderImage> _objSliderImagelist = new List<SliderImage>();
            virtualItem _objvirtualItem = new virtualItem();
            // These parameters are added to _objListParam as it stands, without a new list being
            // assigned first.
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _dscompany = new DataSet();
            _dscompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            if (_dscompany.Tables[0].Rows.Count > 0)
            {
                taxCodePercentage = Convert.ToString(_dscompany.Tables[0].Rows[0]["Percentage"]);
                taxCode = Convert.ToString(_dscompany.Tables[0].Rows[0]["TaxCode"]);
            }
            _dscompany = new DataSet();

            string _addtionalfltr = string.Empty;

            //for size filter
            if (_objInput.Size != string.Empty && _objInput.Size != null)
            {
                // Same quoted size list as in the search method: "S,M" gives "'S','M'", with
                // entries kept untrimmed.
                string _ordybyflag = string.Empty;
                string[] _stlist = _objInput.Size.Split(',');
                int _count = _stlist.Length;
                int aa = 0;
                foreach (string _si in _stlist)
                {
                    if (aa < _count - 1)
                    {

                        _ordybyflag = _ordybyflag + "'" + SqlText(_si) + "'" + ",";
                    }
                    else
                    {
                        _ordybyflag = _ordybyflag + "'" + SqlText(_si) + "'";

                    }


                    aa++;
                }
                _addtionalfltr = " and  pm.size in (" + _ordybyflag + ")";
            }

            /////(New Code) For Brand Filter////
            if (_objInput.BrandID != "0" && _objInput.BrandID != string.Empty && _objInput.BrandID != null)
            {
                // The brand condition is placed inside the parentheses next to the category test,
                // giving for example (SM.CategoryID = 7 and SM.BrandID=3 ).
                _fitlerFrbrand = " and SM.BrandID=" + SqlNumber(_objInput.BrandID) + " ";
            }
            // Unlike the search method, empty and null prices are skipped here as well as "0".
            if (_objInput.Minprice != "0" && _objInput.Minprice != string.Empty && _objInput.Minprice != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.SalePrice >= " + SqlNumber(_objInput.Minprice);
            }
            if (_objInput.Maxprice != "0" && _objInput.Maxprice != string.Empty && _objInput.Maxprice != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.SalePrice <= " + SqlNumber(_objInput.Maxprice);
            }
            // This search text is matched against the product name only.
            if (_objInput.SearchText != string.Empty && _objInput.SearchText != null)
            {
                _addtionalfltr = _addtionalfltr + " and pm.Product_Name like  '%" + SqlText(_objInput.SearchText) + "%'";
            }

            string _order = string.Empty;
            if (_objInput.OrderingFalg == "1")
            {
                _order = " order by pm.Product_Name";
            }
            else if (_objInput.OrderingFalg == "2")
            {
                _order = " order by  pm.Product_Name desc";
            }
            else if (_objInput.OrderingFalg == "3")
            {
                _order = " order by  SM.saleprice";
            }
            else if (_objInput.OrderingFalg == "4")
            {
                _order = " order by   SM.saleprice desc ";
            }
            else
            {
                _order = " order by   pm.Product_Name";
            }

            // Page query: the requested category (plus brand if set) in the requested store,
            // active and in stock, with the extra filters and ordering, limited to PageSize rows
            // from the computed offset. The _temsize alias is what the mapping below reads as the
            // item's size.
            String _finalquery = " Select *,pm.size as _temsize, CM.imagepath as _catImage " +
                "  from   tbl_product_store_master SM inner join tbl_product_master pm " +
                " on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID " +
                " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID  where (SM.CategoryID = " + SqlNumber(_objInput.CategoryID) + _fitlerFrbrand + " )" +
                " and SM.Status=1 and SM.Item_Qty >0 and SM.StoreID= " + SqlNumber(_objInput.StoreID) + " " + _addtionalfltr + "  " + _order + 
                "    limit " + SqlNumber(_objInput.PageSize) + " offset " + _pgno.ToString() + " ;";

            // Count query with the same joins and filters and no ordering or limit, so it counts
            // matches across all pages.
            string _totaToal = " Select count(*) as _totalCount from  tbl_product_store_master SM inner join tbl_product_master pm " +
               " on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID " +
               " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID  where (SM.CategoryID = " + SqlNumber(_objInput.CategoryID) + _fitlerFrbrand + " )" +
               " and SM.Status=1 and SM.Item_Qty >0 and SM.StoreID= " + SqlNumber(_objInput.StoreID) + " " + _addtionalfltr + ";";

            // Both statements go out in one batch; the code reads the page from Tables[0] and the
            // count from Tables[1], relying on one result table per statement in their order.
            string _total = _finalquery + _totaToal;
            _dscompany = _objMysqlhelper.DataSet_return(_total);

            // The count is read before the page rows are checked, so TotalItemCount is set even
            // when the requested page is empty.
            if (_dscompany.Tables[1].Rows.Count > 0)
            {
                _objreturn.TotalItemCount = Convert.ToString(_dscompany.Tables[1].Rows[0]["_totalCount"]);
            }
            if (_dscompany.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _dscompany.Tables[0].Rows)
                {
                    _objProductItem = new Items();
                    _objProductItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objProductItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objProductItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objProductItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objProductItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objProductItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objProductItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objProductItem.IsVirtual = "0";
                    _objProductItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objProductItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    double _salesPrice = Convert.ToDouble(_objProductItem.SalesPrice);
                    double _salestaxPercentage = Convert.ToDouble(taxCodePercentage);
                    double taxamount = (_salesPrice * _salestaxPercentage / 100);
                    _objProductItem.TaxAmount = Convert.ToString(taxamount);
                    _objProductItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objProductItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objProductItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    // PurQtyLimit is read only in this method; the row must carry that column or
                    // the indexer throws.
                    _objProductItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                    _objProductItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objProductItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objProductItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objProductItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objProductItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);

                    }
                    else
                    {
                        _objProductItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objProductItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);

                    }
                    _objProductItem.Size = Convert.ToString(_dr["_temsize"]);
                    _objProductItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objProductItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);

                    //for virtual item details
                    if (_objProductItem.Size != null || _objProductItem.Size != string.Empty)
                    {
                        //Get Current storeId And Size wise virtual Items

                        _objListParam = new List<MySqlParameter>();
                        // Same two-step virtual lookup as elsewhere: action 1 with item code "0"
                        // finds an item code for the store and size, and action 2 fetches its
                        // details.
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objProductItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));

                        DataSet dsItems = new DataSet();
                        dsItems = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (dsItems.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objProductItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(dsItems.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));

                            DataSet ds = new DataSet();
                            ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                _objvirtualItem = new virtualItem();
                                // VirtualQty is fixed at "1" here. Because _objvirtualItem is
                                // declared outside the loop, an empty second lookup leaves the
                                // item with the initial empty instance or the one built for an
                                // earlier row.
                                _objvirtualItem.VirtualQty = "1";
                                _objvirtualItem.ProductID = Convert.ToString(ds.Tables[0].Rows[0]["ProductID"]);
                                _objvirtualItem.CategoryID = Convert.ToString(ds.Tables[0].Rows[0]["CategoryID"]);
                                _objvirtualItem.BrandID = Convert.ToString(ds.Tables[0].Rows[0]["BrandID"]);
                                _objvirtualItem.UpcNumber = Convert.ToString(ds.Tables[0].Rows[0]["Upc_Code"]);
                                _objvirtualItem.ProductName = Convert.ToString(ds.Tables[0].Rows[0]["VirtualProductName"]);
                                _objvirtualItem.SalesPrice = Convert.ToString(ds.Tables[0].Rows[0]["SalePrice"]);
                                _objvirtualItem.RegularPrice = Convert.ToString(ds.Tables[0].Rows[0]["RegularPrice"]);
                                _objvirtualItem.Deposit = Convert.ToString(ds.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objvirtualItem.Discount = Convert.ToString(ds.Tables[0].Rows[0]["Discount"]);
                                string _Discount = Convert.ToString(_dr["Discount"]);
                                _objvirtualItem.IsVirtual = "1";
                            }
                            _objProductItem._objVirtualItem = _objvirtualItem;
                        }
                    }

                    _objProductItemlist.Add(_objProductItem);

                }


                _objreturn.status = "Success";
                _objreturn.errorMessage = "OK";
                _objreturn._objProductList = _objProductItemlist;
            }
            else
            {
                _objreturn.status = "Failed";
                _objreturn.errorMessage = "Record Not Found !!";
                _objreturn._objProductList = new List<Items>();
            }
            // TotalCount is the number of items on this page and is set in both outcomes, so it is
            // "0" on failure.
            _objreturn.TotalCount = Convert.ToString(_objProductItemlist.Count);
            _objreturn._SliderImageList = new List<SliderImage>();
            _objreturn._SliderImageList = new List<SliderImage>();
            _objreturn._objCatMaster = new List<CategoryDetails>();
            _objreturn._objTopPics = new List<Items>();
            _objreturn._objCustFavourate = new List<Items>();
            _objreturn._BannerList = new List<MobileBanner>();
            _objreturn.IsNonBrandItem = "0";

            return _objreturn;
        }

        /// <summary>
        /// Lists active, in-stock products of a store, optionally limited to a category and brand,
        /// ordered by whichever of the AToZ, ZToA, LowToHigh and HighToLow flags is "YES" first,
        /// with a count on page 0, per-row tax and a size list. The offset uses PageSize when given
        /// and 21 otherwise, while the query's LIMIT stays at 21.
        /// </summary>
        public ReturnCategory test(Category _objinPut)
        {

            ReturnCategory _objret = new ReturnCategory();
            List<Items> _objlist = new List<Items>();
            virtualItem _objvirtualItem = new virtualItem();
            Items _objitetm = new Items();
            string taxCodePercentage = "0";
            string taxCode = "0";
            int _pgno = 0;
            if (_objinPut.PageNo == string.Empty || _objinPut.PageNo == null)
            {
                _objinPut.PageNo = "0";
            }
            if (_objinPut.PageSize != string.Empty && _objinPut.PageSize != null && _objinPut.PageSize != "0")
            {
                _pgno = Convert.ToInt32(_objinPut.PageNo) * Convert.ToInt32(_objinPut.PageSize);
            }
            else
            {
                _pgno = Convert.ToInt32(_objinPut.PageNo) * 21;
            }

            string _fitler = string.Empty;
            string _addtionalfltr = string.Empty;
            string _orderby = string.Empty;

            if (_objinPut.CategoryID != "0" && _objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.CategoryID=" + SqlNumber(_objinPut.CategoryID);
            }
            if (_objinPut.BrandID != "0" && _objinPut.BrandID != string.Empty && _objinPut.BrandID != null)
            {
                _addtionalfltr = _addtionalfltr + " and SM.BrandID=" + SqlNumber(_objinPut.BrandID);
            }

            // The flags are tested in a fixed order, so when several are "YES" the earliest one in
            // this chain decides; with none set the list is sorted by name.
            if (_objinPut.AToZ == "YES")
            {
                _orderby = " order by pm.Product_Name";
            }
            else if (_objinPut.ZToA == "YES")
            {
                _orderby = " order by pm.Product_Name desc ";
            }
            else if (_objinPut.LowToHigh == "YES")
            {
                _orderby = " order by  SM.saleprice";
            }
            else if (_objinPut.HighToLow == "YES")
            {
                _orderby = " order by  SM.saleprice desc";
            }
            else
            {
                _orderby = " order by   pm.Product_Name";
            }


            DataSet dscompanynew = new DataSet();
            // No text filter applies to this page query: only the store, status, stock and the
            // optional category and brand clauses.
            string getQry = " Select *,CM.imagepath as _catImage, pm.size as _itemSize from  tbl_product_store_master SM inner join " +
            " tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
            " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID" +
            " where  SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _addtionalfltr + " " + _orderby + " limit 21 offset " + _pgno.ToString() + "; ";

            // As in the search method, the total is counted only for page 0 and left unset on
            // later pages.
            if (_objinPut.PageNo == "0")
            {
                string _totalitemcountqry = " Select count(*) as _totalCount  from  tbl_product_store_master SM inner join " +
               " tbl_product_master pm on SM.ProductID=pm.ProductID  inner join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
               " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID " +
               " where SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _addtionalfltr + ";";

                dscompanynew = new DataSet();
                dscompanynew = _objMysqlhelper.DataSet_return(_totalitemcountqry);
                if (dscompanynew.Tables[0].Rows.Count > 0)
                {

                    _objret.TotalItemCount = Convert.ToString(dscompanynew.Tables[0].Rows[0]["_totalCount"]);
                }
            }

            dscompanynew = new DataSet();
            dscompanynew = _objMysqlhelper.DataSet_return(getQry);
            int _availableItemCount = 0;
            if (dscompanynew.Tables[0].Rows.Count > 0)
            {
                SearchSize_ListDetails _objnewVal = new SearchSize_ListDetails();
                var _objsearchsizedetaledList = new List<SearchSize_ListDetails>();

                foreach (DataRow _dr in dscompanynew.Tables[0].Rows)
                {
                    _objitetm = new Items();
                    _objitetm.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objitetm.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objitetm.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objitetm.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objitetm.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objitetm.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objitetm.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objitetm.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objitetm.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    _objitetm.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                    _objitetm.Discount = Convert.ToString(_dr["Discount"]);
                    _objitetm.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objitetm.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objitetm.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objitetm.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objitetm.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objitetm.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objitetm.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objitetm.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objitetm.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objitetm.Size = Convert.ToString(_dr["_itemSize"]);
                    _objitetm.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);

                    // Tax uses each row's own category; when the lookup returns nothing the
                    // previous row's percentage, or "0" for the first row, carries over. Reusing
                    // dscompanynew does not disturb the foreach, which already holds the page's
                    // rows.
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                    _objListParam.Add(new MySqlParameter("_catID", _objitetm.CategoryID));
                    dscompanynew = new DataSet();
                    dscompanynew = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                    if (dscompanynew.Tables[0].Rows.Count > 0)
                    {
                        taxCodePercentage = Convert.ToString(dscompanynew.Tables[0].Rows[0]["Percentage"]);
                        taxCode = Convert.ToString(dscompanynew.Tables[0].Rows[0]["TaxCode"]);
                    }
                    double _salesPrice = Convert.ToDouble(_objitetm.SalesPrice);
                    double _salestaxPercentage = Convert.ToDouble(taxCodePercentage);
                    double taxamount = (_salesPrice * _salestaxPercentage / 100);
                    _objitetm.TaxAmount = Convert.ToString(taxamount);

                    if (_objitetm.Size != null || _objitetm.Size != string.Empty)
                    {
                        //Get Current storeId And Size wise virtual Items

                        DataSet dscompany = new DataSet();
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));

                        _objListParam.Add(new MySqlParameter("_size", _objitetm.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));

                        dscompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (dscompany.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objitetm.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(dscompany.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));

                            DataSet ds = new DataSet();
                            // After this call ds and dscompany point to the same DataSet;
                            // VirtualQty below is fixed at "1", and an empty result leaves the
                            // item with whatever _objvirtualItem last held.
                            ds = dscompany = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                _objvirtualItem = new virtualItem();
                                _objvirtualItem.VirtualQty = "1";
                                _objvirtualItem.ProductID = Convert.ToString(ds.Tables[0].Rows[0]["ProductID"]);
                                _objvirtualItem.CategoryID = Convert.ToString(ds.Tables[0].Rows[0]["CategoryID"]);
                                _objvirtualItem.BrandID = Convert.ToString(ds.Tables[0].Rows[0]["BrandID"]);
                                _objvirtualItem.UpcNumber = Convert.ToString(ds.Tables[0].Rows[0]["Upc_Code"]);
                                _objvirtualItem.ProductName = Convert.ToString(ds.Tables[0].Rows[0]["VirtualProductName"]);
                                _objvirtualItem.SalesPrice = Convert.ToString(ds.Tables[0].Rows[0]["SalePrice"]);
                                _objvirtualItem.RegularPrice = Convert.ToString(ds.Tables[0].Rows[0]["RegularPrice"]);
                                _objvirtualItem.Deposit = Convert.ToString(ds.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objvirtualItem.Discount = Convert.ToString(ds.Tables[0].Rows[0]["Discount"]);
                                string _Discount = Convert.ToString(_dr["Discount"]);
                                _objvirtualItem.IsVirtual = "1";
                            }
                            _objitetm._objVirtualItem = _objvirtualItem;
                        }
                    }

                    _objlist.Add(_objitetm);
                }

                // TotalCount is the size of this page, not the total number of matches.
                _objret.TotalCount = Convert.ToString(_objlist.Count);
                _objret.status = "Success";
                _objret.errorMessage = "OK";
                _objret._objProductList = _objlist;

                _objret._SliderImageList = new List<SliderImage>();
                _objret._SliderImageList = new List<SliderImage>();
                _objret._objCatMaster = new List<CategoryDetails>();
                _objret._objTopPics = new List<Items>();
                _objret._objCustFavourate = new List<Items>();
                _objret._BannerList = new List<MobileBanner>();

                string _sizeqry = string.Empty;
                if (_objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null && _objinPut.CategoryID != "0")
                {
                    _addtionalfltr = " and  SM.CategoryID = " + SqlNumber(_objinPut.CategoryID);
                }
                if (_objinPut.BrandID != string.Empty && _objinPut.BrandID != null && _objinPut.BrandID != "0")
                {
                    _addtionalfltr = _addtionalfltr + " and SM.BrandID=  = " + SqlNumber(_objinPut.BrandID);
                }

                // The size list still filters on SearchinText; SqlText turns a null value into an
                // empty string, and LIKE '%%' then matches every non-null name, so all in-stock
                // sizes of the store are returned.
                string gobysizeselect = " Select  distinct( pm.size) as _itemSize from  tbl_product_store_master SM inner join " +
            " tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   " +
            " inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + SqlText(_objinPut.SearchinText) + "%' " +
            " or BM.brandname like '%" + SqlText(_objinPut.SearchinText) + "%' or cm.category_name like '%" + SqlText(_objinPut.SearchinText) + "%') and SM.Status=1 and " +
            " SM.Item_Qty > 0 and SM.StoreID=" + SqlNumber(_objinPut.StoreID) + " " + _sizeqry + " order by _itemSize ";


                dscompanynew = new DataSet();
                dscompanynew = _objMysqlhelper.DataSet_return(gobysizeselect);
                if (dscompanynew.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in dscompanynew.Tables[0].Rows)
                    {
                        _objnewVal = new SearchSize_ListDetails();
                        _objnewVal.Size = Convert.ToString(_dr["_itemSize"]);
                        _objsearchsizedetaledList.Add(_objnewVal);
                    }
                    // Sizes are re-sorted in memory; a NULL size arrives as an empty string and
                    // comes first.
                    _objsearchsizedetaledList = _objsearchsizedetaledList.OrderBy(x => x.Size).ToList();
                }
                _objret._objSizeList = _objsearchsizedetaledList;
            }
            else
            {
                _objret.status = "Failed";
                _objret.errorMessage = "Record Not Found !!";
                _objret._objProductList = new List<Items>();
            }

            return _objret;
        }
    }
}
