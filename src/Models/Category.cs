using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Configuration;
using Newtonsoft.Json;
using Nexmo.Api;

namespace Allarel.Models
{
    /// <summary>
    /// Instances act as both the request and the service. Callers set the string properties below
    /// and pass an instance into the methods, and those methods read and sometimes overwrite the
    /// properties on the object they are given (for example PageNo, CategoryID, BrandID and
    /// CustomerID).
    /// </summary>
    public class Category 
    {
        #region Declarations
        /// <summary>
        /// Holds the result of the most recent query. Methods reassign it many times, and
        /// GetHomePagedata, GetStoreProdcutList, GetProductDetails and GetBrandProductList write to
        /// it too, so a table read from it is only valid until the next query in the same method or
        /// in any method it calls.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Base address read from the ServerUrl app setting. Most image URLs in the responses are
        /// this value, then one of the folder paths below, then the stored file name, so a stored
        /// name "a.png" in the product folder becomes the setting value followed by
        /// "/Images/Product/a.png".
        /// </summary>
        private string _serverurl = ConfigurationManager.AppSettings["ServerUrl"];
        /// <summary>
        /// _pathCategory and _pathCategorywebsit hold the same folder, so a category's ImagePath
        /// and WebsiteImagePath come out identical.
        /// </summary>
        private string _pathCategory = "/Images/Category/";
        private string _pathCategorywebsit = "/Images/Category/";
        /// <summary>
        /// Folder for slider images, used when AppGetCategoryDetails builds the slider list from
        /// action "2".
        /// </summary>
        private string _pathSlider = "/Images/Slider/";
        /// <summary>
        /// Folder for brand logos, used by both brand-list methods.
        /// </summary>
        private string _pathBrand = "/Images/Brand/";
        /// <summary>
        /// Folder for product images. Where a product row has no image, several methods switch to
        /// _pathCategory together with the row's _catImage column instead.
        /// </summary>
        private string _pathProduct = "/Images/Product/";
        private string _pathBanner = "/Images/Banner/";
        /// <summary>
        /// Helper shared by most methods. It runs stored procedures through SP_DataSet_return and
        /// raw SQL through DataSet_return. Some methods replace it with a new instance; others
        /// shadow it with a local variable of the same name.
        /// </summary>
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        /// <summary>
        /// Parameter list shared across calls. Most methods assign a fresh list before filling it.
        /// Each stored-procedure call sends whatever the list holds at that moment, converted to an
        /// array.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// StoreID is parsed to a long by several methods before it goes into SQL text, so a
        /// non-numeric value throws FormatException there.
        /// </summary>
        public string StoreID { get; set; }
        public string CategoryID { get; set; }
        public string BrandID { get; set; }
        public string CustomerID { get; set; }
        /// <summary>
        /// PageNo is a zero-based page index kept as text. Methods multiply it by a page size to
        /// get the SQL offset: 21 for product pages, 20 in GetBrandProductList and 10 for brand
        /// pages.
        /// </summary>
        public string PageNo { get; set; }
        public string PageSize { get; set; }
        /// <summary>
        /// Comma-separated list of sizes that AppGetProductListFiltering turns into an IN filter,
        /// e.g. "500ml,1L" becomes pm.size in ('500ml','1L').
        /// </summary>
        public string Size { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// When set to "1", AppGetCategoryDetails returns only the order-status list and skips the
        /// rest of the home page.
        /// </summary>
        public string onlystatus { get; set; }
        public string NonBrandCount { get; set; }
        public string IsFileltring { get; set; }
        /// <summary>
        /// Price bounds kept as text. In AppGetProductListFiltering the value "0" means no bound.
        /// Any other value is parsed with the invariant culture, so the decimal separator must be a
        /// dot.
        /// </summary>
        public string Minprice { get; set; }
        public string Maxprice { get; set; }
        public string AToZ { get; set; }
        public string ZToA { get; set; }
        public string LowToHigh { get; set; }
        public string HighToLow { get; set; }
        /// <summary>
        /// Sort selector for the filtered product query: "1" sorts by name ascending, "2" by name
        /// descending, "3" by sale price ascending and "4" by sale price descending. Any other
        /// value falls back to name ascending.
        /// </summary>
        public string OrderingFalg { get; set; }
        /// <summary>
        /// Text matched anywhere in the product name with LIKE by AppGetProductListFiltering, after
        /// MySqlHelper.EscapeString.
        /// </summary>
        public string SearchText { get; set; }
        public string SearchinText { get; set; }
        public string BrandItemCount { get; set; }
        public string _oofset { get; set; }
        public string limit { get; set; }

        #endregion
        #region Get

        /// <summary>
        /// Runs Sp_App_HomePageetails with the given action code and the input's store, customer,
        /// category and brand ids, passed through as strings without checks. Unlike GetHomePagedata
        /// it leaves the category and brand ids as the caller set them; AppGetBrandList calls it
        /// with action "7" after setting BrandID to "0".
        /// </summary>
        public DataSet GetProductDetails(Category _objInput, string _Action)
        {
            // A fresh helper and parameter list replace the shared fields, so any later method on
            // this instance uses these new objects.
            _objMysqlhelper = new MySqlHelper();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _Action));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_brandID", _objInput.BrandID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_App_HomePageetails", _objListParam.ToArray());
            return _ds;
        }

        /// <summary>
        /// Runs SP_App_GetStoreProductList for one page of a store's products in a category and
        /// brand, with the action choosing the variant. AppGetNonProductList passes "2" and
        /// AppGetProductList passes "1". Both callers read table 0 as the product rows, table 1 as
        /// the total count and table 2 as the price range, so the procedure must return at least
        /// three result sets.
        /// </summary>
        public DataSet GetStoreProdcutList(Category _objInput, string _action)
        {
            // Pages hold 21 rows, so PageNo "2" gives offset 42. PageNo is not defaulted here: a
            // null value becomes 0 through Convert.ToInt32, while an empty string throws
            // FormatException.
            int _offset = Convert.ToInt32(_objInput.PageNo) * 21;
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_BrandID", _objInput.BrandID));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_offset", _offset));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetStoreProductList", _objListParam.ToArray());
            return _ds;
        }

        /// <summary>
        /// Same procedure as GetProductDetails, but the category and brand ids are forced to "0"
        /// first. These zeros are written into the caller's object and stay there after the call.
        /// AppGetCategoryDetails calls this with action "1" for order statuses, "2" for slider
        /// images, "3" for categories and "5" for top items, reading different columns for each.
        /// </summary>
        public DataSet GetHomePagedata(Category _objInput,string _Action)
        {
            _objInput.CategoryID = "0";
            _objInput.BrandID = "0";

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _Action));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_brandID", _objInput.BrandID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_App_HomePageetails", _objListParam.ToArray());
            return _ds;
        }

        #endregion
        #region GetCategoryDetails
        /// <summary>
        /// AppGetCategoryDetails
        /// </summary>
        public ReturnCategory AppGetCategoryDetails(Category _objInput)
        {
            // Builds the home-page payload for a store in stages. It checks the store's status
            // first, then returns either the order-status list alone or the slider images,
            // categories and top items. The full path ends with the store's recipe and gift-card
            // flags. Every stage stores its result in the shared _ds, so each table must be read
            // before the next query runs.
            MobileBanner _objBanner = new MobileBanner();
            List<MobileBanner> _objBannerList = new List<MobileBanner>();
            List<Items> _ItemList = new List<Items>();
            List<Items> _ObjFavList = new List<Items>();
            Items _objItem = new Items();
            string _action = string.Empty;
            ReturnCategory _objcat = new ReturnCategory();
            Customer _ojbCust = new Customer();

            CategoryDetails _objCategoryDetails = new CategoryDetails();
            List<CategoryDetails> _objCategoryList = new List<CategoryDetails>();


            OrderStatus _objOderStatus = new OrderStatus();
            List<OrderStatus> _objOderStatusList = new List<OrderStatus>();


            SliderImage _objSliderImage = new SliderImage();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();


            virtualItem _objVirtualItem = new virtualItem();

            // StoreID is parsed to a long before it is placed in the SQL text. A non-numeric id
            // throws FormatException, and this method has no try block, so the exception reaches
            // the caller.
            string _selectQuery = " select * from tbl_Storemaster where storeid = " + Convert.ToInt64(_objInput.StoreID);
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(_selectQuery);
            // A store row whose Status is anything other than "1" ends the call at once with
            // status "DEACTIVE" and no lists. When no row is found for the store, the method
            // carries on as it would for an active store.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                string _activeStatus = Convert.ToString(_ds.Tables[0].Rows[0]["Status"]);
                if (_activeStatus != "1")
                {
                    _objcat.status = "DEACTIVE";
                    _objcat.errorMessage = "OK";
                    return _objcat;
                }
            }

            // A null or empty customer id is sent to the procedure as "0".
            if (_objInput.CustomerID == null || _objInput.CustomerID == String.Empty)
            {
                _objInput.CustomerID = "0";
            }

            // With onlystatus "1" the result holds only the order statuses from action "1", and
            // every other list is set to an empty list. If that query returns no rows, the object
            // comes back with no status, message or lists assigned.
            if (_objInput.onlystatus == "1")
            {
                _ds = new DataSet();
                _ds = this.GetHomePagedata(_objInput, "1");

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // A new OrderStatus is created after each Add, so each list entry is its own
                    // object and not one object added many times.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objOderStatus.StatusID = Convert.ToString(_dr["StatusID"]);
                        _objOderStatus.OrderStatusTitle = Convert.ToString(_dr["Status_Title"]);
                        _objOderStatusList.Add(_objOderStatus);
                        _objOderStatus = new OrderStatus();
                    }
                    _objcat._objOrderStatusList = _objOderStatusList;
                    _objcat._objCatMaster = new List<CategoryDetails>();
                    _objcat._objCustFavourate = new List<Items>();
                    _objcat._objTopPics = new List<Items>();
                    _objcat._BannerList = new List<MobileBanner>();
                    _objcat._SliderImageList = new List<SliderImage>();
                }
                return _objcat;
            }
            else
            {
                _ds = new DataSet();
                // Action "2" returns the slider rows. Each row's CategoryID, BrandID, ItemCode and
                // Link are copied so the client can tell what a slide points to; Status,
                // CategoryName and BrandName are set to empty strings.
                _ds = this.GetHomePagedata(_objInput, "2");

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objSliderImage = new SliderImage();
                        // The slider file name from the row is appended to the server URL and the
                        // slider folder.
                        _objSliderImage.ImagePath = _serverurl + _pathSlider + Convert.ToString(_dr["ImagePath"]);
                        _objSliderImage.DisplayOrder = Convert.ToString(_dr["Display_Order"]);
                        _objSliderImage.ImageID = Convert.ToString(_dr["ImageID"]);
                        _objSliderImage.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _objSliderImage.BrandID = Convert.ToString(_dr["BrandID"]);
                        _objSliderImage.ItemCode = Convert.ToString(_dr["ItemCode"]);
                        _objSliderImage.Link = Convert.ToString(_dr["Link"]);
                        _objSliderImage.Status = String.Empty;
                        _objSliderImage.CategoryName = String.Empty;
                        _objSliderImage.BrandName = String.Empty;
                        _objSliderImageList.Add(_objSliderImage);
                    }
                }
                else
                {
                    // With no slider rows this empty list is set here. At the end the field is
                    // assigned again from _objSliderImageList, which is also empty in that case.
                    _objcat._SliderImageList = new List<SliderImage>();
                }

                _ds = new DataSet();
                // Action "3" returns the categories shown on the home page, with their tax id,
                // display order, product count and price range.
                _ds = this.GetHomePagedata(_objInput, "3");

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objCategoryDetails = new CategoryDetails();
                        _objCategoryDetails.CategoryID = Convert.ToString(_dr["categoryid"]);
                        _objCategoryDetails.CategoryName = Convert.ToString(_dr["Category_Name"]);
                        _objCategoryDetails.TaxCode = Convert.ToString(_dr["TaxID"]);
                        _objCategoryDetails.Title = Convert.ToString(_dr["Title"]);
                        _objCategoryDetails.Descripation = Convert.ToString(_dr["Small_Description"]);
                        _objCategoryDetails.DisplayOrder = Convert.ToString(_dr["Display_Order"]);
                        _objCategoryDetails.NonBrandCount = Convert.ToString(_dr["tot_count"]);
                        _objCategoryDetails.MaxPrice = Convert.ToString(_dr["maxprice"]);
                        _objCategoryDetails.MinPrice = Convert.ToString(_dr["minprice"]);
                        // The tot_count value is turned into an inverted flag: a count above zero
                        // gives "0" and a count of zero gives "1". For example, tot_count 12 is
                        // stored as NonBrandCount "0", and tot_count 0 as "1". Convert.ToUInt32
                        // throws on a negative or non-numeric count.
                        if (Convert.ToUInt32(_objCategoryDetails.NonBrandCount) != 0)
                        {
                            _objCategoryDetails.NonBrandCount = "0";
                        }
                        else
                        {
                            _objCategoryDetails.NonBrandCount = "1";
                        }
                        _objCategoryDetails.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["ImagePath"]);
                        _objCategoryDetails.WebsiteImagePath = _serverurl + _pathCategorywebsit  + Convert.ToString(_dr["ImagePath"]);
                        _objCategoryList.Add(_objCategoryDetails);
                    }
                }
                _ds = new DataSet();
                // Action "5" returns the top items. Each one below gets a tax amount and a
                // possible virtual item, which means several extra procedure calls per row.
                _ds = this.GetHomePagedata(_objInput, "5");
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // The tax percentage starts at "0" and is replaced by each item's category
                    // lookup. When a lookup returns no rows, the percentage from the previous item
                    // stays in use for the current one.
                    string _taxpercantage = "0";
                    string _taxcode = string.Empty;
                    // _ds is reassigned inside this loop, but the foreach still walks the rows of
                    // the action-5 table, because the enumerator was taken from that table before
                    // the loop body ran.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objItem = new Items();
                        _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                        _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                        _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                        _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                        _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                        _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                        _objItem.Size = Convert.ToString(_dr["_itemSize"]);
                        _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                        _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                        _objItem.Discount = Convert.ToString(_dr["Discount"]);
                        _objItem.DetailDesc = Convert.ToString(_dr["Description_Detail"]);
                        _objItem.SmallDesc = Convert.ToString(_dr["Description_Small"]);
                        _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                        _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                        _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                        _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                        _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);

                        // WebsiteImagePath stays empty when the row has no image. ImagePath below
                        // is built in both cases, and without an image it ends in the folder path
                        // alone.
                        if (Convert.ToString(_dr["ImagePath"]) == string.Empty || Convert.ToString(_dr["ImagePath"]) == null)
                        {
                            _objItem.WebsiteImagePath = string.Empty ;
                        }
                        else {
                            _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        }

                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_catID", _objItem.CategoryID));
                        _ds = new DataSet();
                        // The tax percentage is looked up per item by the item's own category, so
                        // items from different categories can be taxed at different rates.
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                            _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
                        }

                        Double _Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                        _objItem.TaxAmount = Convert.ToString(_Taxamont);

                        // A virtual item is found in two steps. First, SP_App_GetVirtualItems with
                        // action 1 and item code "0" finds an Item_Code for the item's size. Then
                        // action 2 with that code fetches the virtual product, whose first row
                        // fills a virtualItem with VirtualQty "1" and IsVirtual "1".
                        if (_objItem.Size != null || _objItem.Size != string.Empty)
                        {
                            DataSet _dsVirtual = new DataSet();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                            _objListParam.Add(new MySqlParameter("_action", 1));
                            _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual.Tables[0].Rows.Count > 0)
                            {
                                _objListParam = new List<MySqlParameter>();
                                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                                _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                                _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                                _objListParam.Add(new MySqlParameter("_action", 2));
                                DataSet _dsVirtual_ = new DataSet();
                                _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                if (_dsVirtual_.Tables[0].Rows.Count > 0)
                                {
                                    // A new virtualItem is created only when the action-2 query
                                    // returns a row. Otherwise the variable still holds whatever
                                    // an earlier item in this loop received, or the empty object
                                    // created at the top of the method.
                                    _objVirtualItem = new virtualItem();
                                    _objVirtualItem.VirtualQty = "1";
                                    _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                    _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                    _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                    _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                    _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                    _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                    _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                    _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                    _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                    string _discount = Convert.ToString(_dr["Discount"]);
                                    _objVirtualItem.IsVirtual = "1";
                                }
                                // The virtual item is attached only when the action-1 step found a
                                // size match; other items keep a null _objVirtualItem.
                                _objItem._objVirtualItem = _objVirtualItem;
                            }
                        }

                        _ItemList.Add(_objItem);
                    }
                }
                if (_objInput.CustomerID == null || _objInput.CustomerID == String.Empty)
                {
                    _objInput.CustomerID = "0";
                }

                if (_ObjFavList.Count > 0)
                {
                    _ObjFavList = _ObjFavList.OrderBy(x => x.ProductName).ToList();
                }
                if (_ItemList.Count > 0)
                {
                    // Top items are re-sorted by product name in memory, so the procedure's own
                    // row order does not reach the client.
                    _ItemList = _ItemList.OrderBy(x => x.ProductName).ToList();
                }
                if (_ObjFavList.Count > 0)
                {
                    _ObjFavList = _ObjFavList.OrderBy(x => x.ProductName).ToList();
                }
                if (_objSliderImageList.Count > 0)
                {
                    _objSliderImageList = _objSliderImageList.OrderBy(x => x.CategoryName).ToList();
                }

                // Reads the store's recipe and gift-card settings with a direct query, the store
                // id again parsed to a long. When the store has no settings row, both flags stay
                // unset.
                string _selectQuery1 = "SELECT Is_Recipe_Allowed,IsGiftCardAllowed FROM tbl_store_setting_details where storeid = " + Convert.ToInt64(_objInput.StoreID);
                _ds = _objMysqlhelper.DataSet_return(_selectQuery1);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _objcat.Is_Recipe_Allowed = Convert.ToString(_ds.Tables[0].Rows[0]["Is_Recipe_Allowed"]);
                    _objcat.IsGiftCardAllowed = Convert.ToString(_ds.Tables[0].Rows[0]["IsGiftCardAllowed"]);
                }
                // Final assembly for the full home page: the favourites and banner lists go out as
                // the empty lists created at the start, and the order-status list is empty because
                // only the onlystatus path fills it.
                _objcat.status = "Success";
                _objcat.errorMessage = "OK";
                _objcat._objCatMaster = _objCategoryList;
                _objcat._objCustFavourate = _ObjFavList;
                _objcat._objTopPics = _ItemList;
                _objcat._BannerList = _objBannerList;
                _objcat._SliderImageList = _objSliderImageList;
                _objcat._objOrderStatusList = new List<OrderStatus>();
                return _objcat;
            }
        }
        #endregion
        #region GetOffersItemDetails
        public ReturnCategory GetOffersItemDetails(Category _objInput)
        {
            // Loads the store's current offer items through Sp_Allarel_OfferDetail with action 4
            // and returns them in _objOffersList. Each offer gets a tax amount and a possible
            // virtual item, built the same way as on the home page. All other lists in the result
            // are set to empty lists.
            Items _objItem = new Items();
            string _action = string.Empty;
            ReturnCategory _objReturnCategory = new ReturnCategory();
            List<Items> _ItemList = new List<Items>();
            virtualItem _objVirtualItem = new virtualItem();
            try
            {
                // Only the action and the store id carry values. The category, brand, UPC, product
                // and product-store parameters are created with a name and a MySqlDbType and no
                // value is assigned to them.
                List<MySqlParameter> _objListParam = new List<MySqlParameter>();

                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", 4));
                _objListParam.Add(new MySqlParameter("@_StoreID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("@_CategoryID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_BrandID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_Upc_Code", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_ProductID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("@_ProductStoreID", MySqlDbType.Decimal));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Sp_Allarel_OfferDetail", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    // As on the home page, the tax percentage is looked up per item. When a lookup
                    // finds no row, the previous item's percentage carries over.
                    string _taxpercantage = "0";
                    string _taxcode = string.Empty;
                    // The loop keeps enumerating the offer table even though _ds is reassigned to
                    // the tax lookup result inside the body.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objItem = new Items();
                        _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                        // Unlike the home-page items, offers also carry the category and brand
                        // names so the client can show them without another lookup.
                        _objItem.CategoryName = Convert.ToString(_dr["Category_Name"]);
                        _objItem.BrandName = Convert.ToString(_dr["BrandName"]);
                        _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                        _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                        _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                        _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                        _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                        _objItem.Size = Convert.ToString(_dr["size"]);
                        _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                        _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                        _objItem.Discount = Convert.ToString(_dr["Discount"]);
                        _objItem.DetailDesc = Convert.ToString(_dr["Description_Detail"]);
                        _objItem.SmallDesc = Convert.ToString(_dr["Description_Small"]);
                        _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                        _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                        _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                        _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                        _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);


                        if (Convert.ToString(_dr["ImagePath"]) == string.Empty || Convert.ToString(_dr["ImagePath"]) == null)
                        {
                            _objItem.WebsiteImagePath = string.Empty;
                        }
                        else
                        {
                            _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        }
                        // ImagePath is built whether or not an image name exists; WebsiteImagePath
                        // above is left empty when it does not.
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);

                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_catID", _objItem.CategoryID));
                        _ds = new DataSet();
                        _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                        if (_ds.Tables[0].Rows.Count > 0)
                        {
                            _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                            _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
                        }
                      
                        // Tax amount is sale price times percentage over 100, e.g. 4.00 at 6.25
                        // percent gives 0.25.
                        double Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                        _objItem.TaxAmount = Convert.ToString(Taxamont);
                       
                        // Same two-step virtual-item lookup as the home page: action 1 finds the
                        // Item_Code for the size, then action 2 loads that virtual product.
                        if (_objItem.Size != null || _objItem.Size != string.Empty)
                        {
                            DataSet _dsVirtual = new DataSet();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                            _objListParam.Add(new MySqlParameter("_action", 1));
                            _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual.Tables[0].Rows.Count > 0)
                            {
                                _objListParam = new List<MySqlParameter>();
                                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                                _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                                _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                                _objListParam.Add(new MySqlParameter("_action", 2));
                                DataSet _dsVirtual_ = new DataSet();
                                _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                // Only the first row of the action-2 result is used; any further
                                // rows are ignored.
                                if (_dsVirtual_.Tables[0].Rows.Count > 0)
                                {
                                    _objVirtualItem = new virtualItem();
                                    _objVirtualItem.VirtualQty = "1";
                                    _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                    _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                    _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                    _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                    _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                    _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                    _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                    _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                    _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                    string _discount = Convert.ToString(_dr["Discount"]);
                                    _objVirtualItem.IsVirtual = "1";
                                }
                                _objItem._objVirtualItem = _objVirtualItem;
                            }
                        }
                        _ItemList.Add(_objItem);
                    }

                }
                // Offers go in _objOffersList, and the other list fields are set to empty lists so
                // none of them is null in the response.
                _objReturnCategory._objOffersList = _ItemList;
                _objReturnCategory._BannerList = new List<MobileBanner>();
                _objReturnCategory._objTopPics = new List<Items>();
                _objReturnCategory._objProductList = new List<Items>();
                _objReturnCategory._SliderImageList = new List<SliderImage>();
                _objReturnCategory._objCustFavourate = new List<Items>();
                _objReturnCategory._objOrderStatusList = new List<OrderStatus>();
                _objReturnCategory.status = "Success";
                _objReturnCategory.errorMessage = "OK.";
            }

            catch (Exception ex)
            {
                // Any exception in the block, such as a non-numeric sale price during the tax
                // step, produces status "Failed" and a generic message. The exception text is
                // logged through ErrorLogEntryPanel with the caller's AppKey.
                _objReturnCategory.status = "Failed";
                _objReturnCategory.errorMessage = "Something Went Wrong, Please Try Again.";
                CommonMethods.ErrorLogEntryPanel("GetOffersItemDetails ", "GetOffersItemDetails", ex.Message, "0", _objInput.AppKey, "AppSide");

            }

            return _objReturnCategory;


        }
        #endregion
        /// <summary>
        /// Returns 1 when the category has a sale-time row for today and the current time falls
        /// outside that window. It returns 0 otherwise, including when no row exists or any step
        /// throws. SearchItemOnHomeScreen keeps only items for which this returns 0.
        /// </summary>
        public int ChecksaleTIme(string _storeID, string _caeogryid)
        {
            int _value = 0;
            try
            {
                // DayOfWeek counts Sunday as 0, so adding 1 gives 1 for Sunday through 7 for
                // Saturday. That number is passed to StrQuery._qury21 together with the category
                // and store ids.
                int _day = (int)DateTime.Now.DayOfWeek + 1;
                bool _time;
                DateTime _start = DateTime.Now.Date;
                DateTime _end = DateTime.Now.Date;

                DataSet _ds = new DataSet();
                string _stringstarttime = "00:00";
                string _stringendtime = "00:00";
                _ds = _objMysqlhelper.DataSet_return(StrQuery._qury21(_day, _caeogryid, _storeID));
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _stringstarttime = Convert.ToString(_ds.Tables[0].Rows[0]["Time_Start"]);
                    _stringendtime = Convert.ToString(_ds.Tables[0].Rows[0]["Time_end"]);
                    // Start and end are today's date plus the stored times. A window of 09:00 to
                    // 21:00 checked at 22:30 therefore gives 1, and checked at 12:00 gives 0. With
                    // this comparison, an end time earlier than the start matches no time of day.
                    _start = DateTime.Today.Add(TimeSpan.Parse(_stringstarttime));
                    _end = DateTime.Today.Add(TimeSpan.Parse(_stringendtime));
                    if (_start <= DateTime.Now && _end >= DateTime.Now)
                    {
                        _time = true;
                    }
                    else
                    {
                        _time = false;
                    }
                    if (_time == false)
                    {
                        _value = 1;
                    }
                }
            }
            catch (Exception)
            {
                // A parse failure in TimeSpan.Parse or a query error yields 0, which lets the item
                // through as if no time limit applied.
                _value = 0;
            }
            return _value;
        }
        /// <summary>
        /// Returns the items of one brand in one category for a store; AppGetBrandListWithItems
        /// calls it once per brand. It looks up the category's tax percentage once, runs
        /// Sp_GetBrandListNew with action 2, and builds each item with tax and a possible virtual
        /// item. The caller receives only the list, sorted by product name.
        /// </summary>
        public List<Items> GetBrandProductList(Category _objInput)
        {
            List<string> _objBrandId = new List<string>();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            int _offset = 0;
            // A null or empty PageNo is written back as "0" on the caller's object.
            if (_objInput.PageNo == String.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            _offset = Convert.ToInt32(_objInput.PageNo) * 20;
            // Both ids are parsed before any query, so a non-numeric category or brand id throws
            // FormatException to the caller.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            long _brandid = Convert.ToInt64(_objInput.BrandID);

            // This local helper shadows the shared field, so the queries below use a new
            // connection helper. The shared _ds and _objListParam are still overwritten.
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            virtualItem _objVirtualItem = new virtualItem();


            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _ds = new DataSet();
            // The tax percentage is read once for the requested category. Every item in this list
            // is taxed at that rate, or at "0" when the lookup finds nothing.
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            string _taxpercentage = "0";
            string _taxcode = string.Empty;
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _taxpercentage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 2));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            // _custID and _offset are created with a name and type and no value is assigned. Only
            // the action, store, category and brand carry values.
            _objListParam.Add(new MySqlParameter("_custID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _objListParam.Add(new MySqlParameter("_brandID", _objInput.BrandID));
            _objListParam.Add(new MySqlParameter("_offset", MySqlDbType.Decimal));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Sp_GetBrandListNew", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objItem = new Items();
                    _objItem.CategoryName = Convert.ToString(_dr["category_name"]);
                    _objItem.BrandName = Convert.ToString(_dr["brandname"]);
                    _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objItem.IsVirtual = "0";
                    _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    // Tax amount is computed from this item's sale price and the single category
                    // percentage, e.g. 20.00 at 5 percent gives 1.
                    double Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercentage) / 100;
                    _objItem.TaxAmount = Convert.ToString(Taxamont);
                    _objItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                    _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    // Without a product image, both image fields fall back to the category image
                    // (_catImage) in the category folder, so the client always gets a picture
                    // address.
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objItem.Size = Convert.ToString(_dr["_psize"]);
                    _objItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                    // Virtual-item lookup keyed on the _psize column: action 1 finds the
                    // Item_Code, and action 2 loads the virtual product's first row.
                    if (_objItem.Size != null || _objItem.Size != string.Empty)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        DataSet _dsVirtual = new DataSet();
                        _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (_dsVirtual.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));
                            DataSet _dsVirtual_ = new DataSet();
                            _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual_.Tables[0].Rows.Count > 0)
                            {
                                _objVirtualItem = new virtualItem();
                                _objVirtualItem.VirtualQty = "1";
                                _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                string _discount = Convert.ToString(_dr["Discount"]);
                                _objVirtualItem.IsVirtual = "1";
                            }
                            _objItem._objVirtualItem = _objVirtualItem;
                        }
                    }
                    _itemList.Add(_objItem);
                }
                // Table 1 holds the total count for the brand. It is read only when table 0 has
                // rows.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objReturnHome.TotalCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                }
                if (_itemList.Count > 0)
                {
                    _itemList = _itemList.OrderBy(x => x.ProductName).ToList();
                }
                _objReturnHome.TotalItemCount = _itemList.Count.ToString();
                _objReturnHome.status = "Success";
                _objReturnHome.errorMessage = "OK";
                _objReturnHome._objProductList = _itemList;
            }
            else
            {
                _objReturnHome.status = "Failed";
                _objReturnHome.errorMessage = "Record Not Found !!";
                _objReturnHome._objProductList = new List<Items>();
            }
            // The caller receives only the item list, which is empty when the procedure returns no
            // rows.
            return _itemList;

        }
        #region Appgetbrandlist
        public ReturnCategory AppGetBrandListWithItems(Category _objInput)
        {
            // Parsing the category id throws FormatException for a non-numeric value before any
            // query runs.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            // Returns one page of brands for a category, each with its product list from
            // GetBrandProductList. A brand from table 1 leads the first page, and the brands are
            // ordered by a display order derived from their product counts.
            ReturnCategory _objReturn = new ReturnCategory();
            List<BrandDetails> _objBrannds = new List<BrandDetails>();
            BrandDetails _objBrand = new BrandDetails();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();

            if (_objInput.PageNo == String.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            // Brand pages hold 10 rows, so PageNo "1" gives offset 10. A null or empty PageNo is
            // first written back as "0" on the caller's object.
            int _offsetValue = Convert.ToInt32(_objInput.PageNo) * 10;
            _ds = new DataSet();
            // BrandID is set to "0" on the caller's object, and later each brand's id is written
            // into it before GetBrandProductList runs. After the call it holds the id of the last
            // brand processed.
            _objInput.BrandID = "0";
   

            _objMysqlhelper = new MySqlHelper();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_custID", _objInput.CustomerID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            // The brand parameter is created with a type and no value, so the query is driven by
            // category, store, customer and offset.
            _objListParam.Add(new MySqlParameter("_brandID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_offset", _offsetValue));
            // Keeping the brand rows in a local DataSet keeps them intact while
            // GetBrandProductList overwrites the shared _ds on each call inside the loop.
            DataSet _dsBrand = new DataSet();
            _dsBrand = _objMysqlhelper.SP_DataSet_return("Sp_GetBrandListNew", _objListParam.ToArray());

            if (_dsBrand.Tables[0].Rows.Count > 0)
            {
                string _action = string.Empty;

                // Table 1 supplies one brand that is added in front of the others, but only on
                // page 0. Its TotalBrand is "0", and its DisplayOrder stays "1" for brand id "869"
                // and "2" for any other id, because the product-count rule below is not applied to
                // it.
                if (_dsBrand.Tables[1].Rows.Count > 0)
                {
                    if (_objInput.PageNo == "0")
                    {
                        _objBrand = new BrandDetails();
                        _objBrand.CategoryID = Convert.ToString(_dsBrand.Tables[1].Rows[0]["CategoryID"]);
                        _objBrand.BrandID = Convert.ToString(_dsBrand.Tables[1].Rows[0]["brandID"]);
                        _objBrand.TotalBrand = "0";
                        _objBrand.BrandName = Convert.ToString(_dsBrand.Tables[1].Rows[0]["BrandName"]);
                        _objBrand.Title = Convert.ToString(_dsBrand.Tables[1].Rows[0]["Title"]);
                        _objBrand.Descripation = Convert.ToString(_dsBrand.Tables[1].Rows[0]["Small_description"]);
                        if (_objBrand.BrandID == "869")
                        {
                            _objBrand.DisplayOrder = "1";
                        }
                        else
                        {
                            _objBrand.DisplayOrder = "2";
                        }
                        _objBrand.ImagePath = _serverurl + _pathBrand + Convert.ToString(_dsBrand.Tables[1].Rows[0]["ImagePath"]);
                        // GetBrandProductList reads BrandID and PageNo from the same input object,
                        // so the brand id must be set on it before the call.
                        _objInput.BrandID = _objBrand.BrandID;
                        _objBrand._ProductList = GetBrandProductList(_objInput);
                        _objBrannds.Add(_objBrand);
                    }
                }
                // Each brand in table 0 triggers a full GetBrandProductList call. A page of 10
                // brands therefore costs at least one tax lookup and one brand query per brand,
                // plus the virtual-item lookups for each product.
                foreach (DataRow _dr in _dsBrand.Tables[0].Rows)
                {
                    _objBrand = new BrandDetails();
                    _objBrand.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objBrand.BrandID = Convert.ToString(_dr["brandID"]);
                    _objBrand.TotalBrand = Convert.ToString(_dr["tot_count"]);
                    _objBrand.BrandName = Convert.ToString(_dr["BrandName"]);
                    _objBrand.Title = Convert.ToString(_dr["Title"]);
                    _objBrand.Descripation = Convert.ToString(_dr["Small_description"]);
                    if (_objBrand.BrandID == "869")
                    {
                        _objBrand.DisplayOrder = "1";
                    }
                    else
                    {
                        _objBrand.DisplayOrder = "2";
                    }
                    _objBrand.ImagePath = _serverurl + _pathBrand + Convert.ToString(_dr["ImagePath"]);
                    _objInput.BrandID = _objBrand.BrandID;
                    _objBrand._ProductList = GetBrandProductList(_objInput);
                    // The DisplayOrder set above from the brand id is replaced here by product
                    // count. Three or more products give "2" and fewer give "3", so brands with
                    // one or two products sort after the rest.
                    if (_objBrand._ProductList.Count >= 3)
                    {
                        _objBrand.DisplayOrder = "2";
                    }
                    else
                    {
                        _objBrand.DisplayOrder = "3";
                    }

                    // Brand "869" is left out of the table-0 list. It can appear in the result
                    // only as the table-1 brand on page 0.
                    if(_objBrand.BrandID != "869"){
                    _objBrannds.Add(_objBrand);
                    }
                }
                // TotalCount is the number of rows in table 2. TotalItemCount is the offset plus
                // 10: page 0 reports 10 and page 2 reports 30.
                _objReturn.TotalCount = Convert.ToString(_dsBrand.Tables[2].Rows.Count); 
                _objReturn.TotalItemCount = Convert.ToString(_offsetValue + 10); 
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
                if (_objBrannds.Count > 0)
                {
                    // DisplayOrder is compared as text, which puts "1", "2" and "3" in numeric
                    // order; brands with the same order are then sorted by name.
                    _objBrannds = (from x in _objBrannds orderby x.DisplayOrder, x.BrandName select x).ToList();
                }
                _objReturn._BrandList = _objBrannds;
            }
            else
            {
                    _objReturn.status = "Failed";
                    _objReturn.errorMessage = "Brand Not Found !!";
                    _objReturn._BrandList = new List<BrandDetails>();
            }
            _objReturn._SliderImageList = new List<SliderImage>();
            _objReturn._SliderImageList = new List<SliderImage>();
            _objReturn._objCatMaster = new List<CategoryDetails>();
            _objReturn._objTopPics = new List<Items>();
            _objReturn._objCustFavourate = new List<Items>();
            _objReturn._BannerList = new List<MobileBanner>();
            return _objReturn;
        }
        public ReturnCategory AppGetBrandList(Category _objInput)
        {
            // Lists the brands of a category without their products. GetProductDetails runs with
            // action "7" and brand "0". Each row becomes a BrandDetails with DisplayOrder "1" for
            // brand "869" and "2" for any other, and the list is sorted by that order and then by
            // name. Parsing the category id first throws on a non-numeric value.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            ReturnCategory _objReturn = new ReturnCategory();
            List<BrandDetails> _objBrannds = new List<BrandDetails>();
            BrandDetails _objBrand = new BrandDetails();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            _ds = new DataSet();
            // The caller's BrandID is overwritten with "0" so the procedure returns brands for the
            // whole category.
            _objInput.BrandID = "0";
            _ds = GetProductDetails(_objInput, "7");

            DataSet dsBrand = new DataSet();

            if (_ds.Tables[0].Rows.Count > 0)
            {
                string _action = string.Empty;
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objBrand = new BrandDetails();
                    _objBrand.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objBrand.BrandID = Convert.ToString(_dr["brandID"]);
                    _objBrand.TotalBrand = Convert.ToString(_dr["tot_count"]);
                    _objBrand.BrandName = Convert.ToString(_dr["BrandName"]);
                    _objBrand.Title = Convert.ToString(_dr["Title"]);
                    _objBrand.Descripation = Convert.ToString(_dr["Small_description"]);
                    if (_objBrand.BrandID == "869")
                    {
                        _objBrand.DisplayOrder = "1";
                    }
                    else
                    {
                        _objBrand.DisplayOrder = "2";
                    }
                    _objBrand.ImagePath = _serverurl + _pathBrand + Convert.ToString(_dr["ImagePath"]);
                    // Unlike AppGetBrandListWithItems, every row is added, including brand "869",
                    // and no product lists are loaded.
                    _objBrannds.Add(_objBrand);
                }
                _objReturn.status = "Success";
                _objReturn.errorMessage = "OK";
                if (_objBrannds.Count > 0)
                {
                    // Sorting by the DisplayOrder text puts brand "869" ("1") ahead of the others
                    // ("2"); after that the order is alphabetical by brand name.
                    _objBrannds = (from x in _objBrannds orderby x.DisplayOrder, x.BrandName select x).ToList();
                }
                _objReturn._BrandList = _objBrannds;
            }
            else
            {
                _objReturn.status = "Failed";
                _objReturn.errorMessage = "Brand Not Found !!";
                _objReturn._BrandList = new List<BrandDetails>();
            }
            _objReturn._SliderImageList = new List<SliderImage>();
            _objReturn._SliderImageList = new List<SliderImage>();
            _objReturn._objCatMaster = new List<CategoryDetails>();
            _objReturn._objTopPics = new List<Items>();
            _objReturn._objCustFavourate = new List<Items>();
            _objReturn._BannerList = new List<MobileBanner>();
            return _objReturn;
        }

        #endregion
        #region

        public ReturnCategory AppGetNonProductList(Category _objInput)
        {
            // Returns one page of a category's products for the given brand through
            // GetStoreProdcutList with action "2". The result carries the price range, the total
            // count and IsNonBrandItem "1". Both ids are parsed first, so non-numeric values throw
            // before any query.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            long _brandid = Convert.ToInt64(_objInput.BrandID);
            string _taxpercantage = "0";
            string _taxcode = string.Empty;
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            virtualItem _objVirtualItem = new virtualItem();

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _ds = new DataSet();
            // The tax percentage is looked up once for the requested category and applied to every
            // item on the page; when no row is found the rate stays "0".
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
        
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
            }

            _ds = new DataSet();
            _ds = this.GetStoreProdcutList(_objInput, "2");
            // Table 2 is indexed before the row check, so the procedure must return at least three
            // result sets even when the page is empty.
            if (_ds.Tables[2].Rows.Count > 0)
            {
                _objReturnHome.MaxPrice = Convert.ToString(_ds.Tables[2].Rows[0]["maxprice"]);
                _objReturnHome.MinPrice = Convert.ToString(_ds.Tables[2].Rows[0]["minprice"]);
            }
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // Each row becomes an Items with IsVirtual "0". Its tax is computed from the one
                // category rate, e.g. 3.50 at 10 percent gives 0.35.
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objItem = new Items();
                    _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objItem.IsVirtual = "0";
                    _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    double Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                    _objItem.TaxAmount = Convert.ToString(Taxamont);
                    _objItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                    _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    // A missing product image falls back to the category image from the category
                    // folder for both image fields.
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objItem.Size = Convert.ToString(_dr["size"]);
                    _objItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                    // Virtual-item lookup by the row's size column: action 1 finds an Item_Code
                    // and action 2 loads the virtual product's first row.
                    if (_objItem.Size != null || _objItem.Size != string.Empty)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        DataSet _dsVirtual = new DataSet();
                        _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (_dsVirtual.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));
                            DataSet _dsVirtual_ = new DataSet();
                            _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual_.Tables[0].Rows.Count > 0)
                            {
                                _objVirtualItem = new virtualItem();
                                _objVirtualItem.VirtualQty = "1";
                                _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                string _discount = Convert.ToString(_dr["Discount"]);
                                _objVirtualItem.IsVirtual = "1";
                            }
                            _objItem._objVirtualItem = _objVirtualItem;
                        }
                    }
                    _itemList.Add(_objItem);
                }
                _objReturnHome.status = "Success";
                _objReturnHome.errorMessage = "OK";
                if (_itemList.Count > 0)
                {
                    // The page is re-sorted by product name in memory, so the procedure's row
                    // order within a page is not kept.
                    _itemList = _itemList.OrderBy(x => x.ProductName).ToList();
                }
                _objReturnHome._objProductList = _itemList;
            }
            else
            {
                _objReturnHome.status = "Failed";
                _objReturnHome.errorMessage = "Record Not Found !!";
                _objReturnHome._objProductList = new List<Items>();
            }
            // Table 1's count fills both TotalCount and TotalItemCount here, and it is read
            // whether or not the page had rows.
            if (_ds.Tables[1].Rows.Count > 0)
            {
                _objReturnHome.TotalCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                _objReturnHome.TotalItemCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
            }
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._objCatMaster = new List<CategoryDetails>();
            _objReturnHome._objTopPics = new List<Items>();
            _objReturnHome._objCustFavourate = new List<Items>();
            _objReturnHome._BannerList = new List<MobileBanner>();
            // IsNonBrandItem "1" marks this result as coming from the non-brand listing, while
            // AppGetProductListFiltering and AppGetProductList set "0".
            _objReturnHome.IsNonBrandItem = "1";
            return _objReturnHome;
        }
        public ReturnCategory AppGetProductListFiltering(Category _objInput)
        {
            // Returns one page of up to 21 products for a store, category and brand, filtered by
            // size list, price bounds and name text and sorted by OrderingFalg. It builds three
            // SQL statements and runs them as one batch: the page, the filtered total count, and
            // the price range. Each item then gets tax and a possible virtual item as elsewhere.
            List<string> _objBrandId = new List<string>();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            int _offset = 0;
            if (_objInput.PageNo == String.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            // A null or empty PageNo is first written back as "0"; page 3 then gives offset 63.
            _offset = Convert.ToInt32(_objInput.PageNo) * 21;
            // The category, brand and store ids are parsed to numbers before going into the SQL
            // text, so non-numeric values throw FormatException.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            long _brandid = Convert.ToInt64(_objInput.BrandID);

            string _taxpercantage = "0";
            string _taxcode = string.Empty;
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            virtualItem _objVirtualItem = new virtualItem();

            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
            }

            _ds = new DataSet();
            string _isSize = string.Empty;
            // A null Size throws at Split; an empty string skips the size filter. Each part is
            // escaped and quoted, and all but the last get a trailing comma: "S,M,L" becomes " and
            // pm.size in ('S','M','L')".
            if (_objInput.Size != string.Empty)
            {
                string _strsize = string.Empty;
                String[] origStr = _objInput.Size.Split(',');
                var Size = origStr.Length;
                int i = 0;
                foreach (String val in origStr)
                {
                    if (i < Size - 1)
                    {
                        _strsize = _strsize + "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(val) + "',";
                    }
                    else
                    {
                        _strsize = _strsize + "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(val) + "'";
                    }
                    i++;
                }
                _isSize = " and  pm.size in (" + _strsize + ")";
            }
            // Minprice "0" skips the lower bound. A null value converts to 0 and adds ">= 0",
            // while an empty string throws FormatException. The value is parsed and printed with
            // the invariant culture, so "2.5" becomes " and SM.SalePrice >= 2.5".
            if (_objInput.Minprice != "0")
            {
                _isSize = _isSize + " and SM.SalePrice >= " + Convert.ToDecimal(_objInput.Minprice, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            // Maxprice adds an upper bound only when it is not "0", empty or null, so unlike
            // Minprice an empty value is skipped.
            if (_objInput.Maxprice != "0" && _objInput.Maxprice != string.Empty && _objInput.Maxprice != null)
            {
                _isSize = _isSize + " and SM.SalePrice <= " + Convert.ToDecimal(_objInput.Maxprice, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }

            // The search text is escaped and wrapped in % on both sides, so it matches anywhere in
            // the product name.
            if (_objInput.SearchText != string.Empty && _objInput.SearchText != null)
            {
                _isSize = _isSize + " and pm.Product_Name like  '%" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.SearchText) + "%'";
            }
            string _sortSql = string.Empty;
            // OrderingFalg maps "1" to name ascending, "2" to name descending, "3" to sale price
            // ascending and "4" to sale price descending; any other value sorts by name ascending.
            if (_objInput.OrderingFalg == "1")
            {
                _sortSql = " order by pm.Product_Name";
            }
            else if (_objInput.OrderingFalg == "2")
            {
                _sortSql = " order by  pm.Product_Name desc";
            }
            else if (_objInput.OrderingFalg == "3")
            {
                _sortSql = " order by  SM.saleprice";
            }
            else if (_objInput.OrderingFalg == "4")
            {
                _sortSql = " order by   SM.saleprice desc ";
            }
            else
            {
                _sortSql = " order by   pm.Product_Name";
            }

            long _storeid = Convert.ToInt64(_objInput.StoreID);
            // Page query: only active rows (Status=1) with stock above zero for this store,
            // category and brand, plus the extra filters. The category image is aliased _catImage
            // and the size _temsize, then the rows are sorted and limited to 21 at the computed
            // offset.
            string _selectQuery = " Select *,pm.size as _temsize, CM.imagepath as _catImage   from   tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID  inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID  where (SM.CategoryID = " + _catid + "  and SM.BrandID = " + _brandid + ") and SM.Status=1 and SM.Item_Qty >0 and SM.StoreID= " + _storeid + " " + _isSize + "  " + _sortSql + "    limit 21 offset " + _offset.ToString() + " ;";
            // Count query with the same joins and filters but no limit, so table 1 holds the total
            // number of matching products across all pages.
            string _selectQuery1 = " Select count(*) as _totalCount from  tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID  inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID  where (SM.CategoryID = " + _catid + "  and SM.BrandID = " + _brandid + ") and SM.Status=1 and SM.Item_Qty >0 and SM.StoreID= " + _storeid + " " + _isSize + ";";
            // The price-range query leaves out the size, price and text filters. It reports the
            // minimum and maximum sale price of the whole category and brand, so the client's
            // price slider keeps its full range while a filter is applied; IFNULL turns an empty
            // set into 0.
            string _selectQuery2 = " Select IFNULL(max(SM.SalePrice),0) as maxprice,IFNULL(min(SM.SalePrice),0) as minprice   from   tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID  inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID  where (SM.CategoryID = " + _catid + "  and SM.BrandID = " + _brandid + ") and SM.Status=1 and SM.Item_Qty >0 and SM.StoreID= " + _storeid;
            string _sql = _selectQuery + _selectQuery1 + _selectQuery2;
            // DataSet_return runs the three statements as one batch, and the code reads their
            // result sets as tables 0, 1 and 2 in that order.
            _ds = _objMysqlhelper.DataSet_return(_sql);
            if (_ds.Tables[1].Rows.Count > 0)
            {
                // TotalItemCount receives the full filtered count, while TotalCount below receives
                // only the number of rows on this page.
                _objReturnHome.TotalItemCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
            }
            if (_ds.Tables[2].Rows.Count > 0)
            {
                _objReturnHome.MaxPrice = Convert.ToString(_ds.Tables[2].Rows[0]["maxprice"]);
                _objReturnHome.MinPrice = Convert.ToString(_ds.Tables[2].Rows[0]["minprice"]);
            }

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objItem = new Items();
                    _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objItem.IsVirtual = "0";
                    _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    // Tax is computed from the single category percentage looked up before the
                    // query, e.g. 8.00 at 12.5 percent gives 1.
                    Double _Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                    _objItem.TaxAmount = Convert.ToString(_Taxamont);
                    _objItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                    _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    // The size comes from the _temsize alias defined in the page query, so
                    // renaming that alias means changing this column name too.
                    _objItem.Size = Convert.ToString(_dr["_temsize"]);
                    _objItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                    // Virtual-item lookup for this item's size: action 1 finds an Item_Code and
                    // action 2 loads the virtual product's first row.
                    if (_objItem.Size != null || _objItem.Size != string.Empty)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        DataSet _dsVirtual = new DataSet();
                        _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (_dsVirtual.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));
                            DataSet _dsVirtual_ = new DataSet();
                            _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual_.Tables[0].Rows.Count > 0)
                            {
                                _objVirtualItem = new virtualItem();
                                _objVirtualItem.VirtualQty = "1";
                                _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                string _discount = Convert.ToString(_dr["Discount"]);
                                _objVirtualItem.IsVirtual = "1";
                            }
                            _objItem._objVirtualItem = _objVirtualItem;
                        }
                    }

                    _itemList.Add(_objItem);
                }
                _objReturnHome.status = "Success";
                _objReturnHome.errorMessage = "OK";
                _objReturnHome._objProductList = _itemList;

            }
            else
            {
                _objReturnHome.status = "Failed";
                _objReturnHome.errorMessage = "Record Not Found !!";
                _objReturnHome._objProductList = new List<Items>();
            }
            // TotalCount is the number of items on this page, so with 21 rows per page it is at
            // most 21.
            _objReturnHome.TotalCount = _itemList.Count.ToString();
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._objCatMaster = new List<CategoryDetails>();
            _objReturnHome._objTopPics = new List<Items>();
            _objReturnHome._objCustFavourate = new List<Items>();
            _objReturnHome._BannerList = new List<MobileBanner>();
            _objReturnHome.IsNonBrandItem = "0"; return _objReturnHome;
        }
        /// <summary>
        /// AppGetProductList
        /// </summary>
        public ReturnCategory AppGetProductList(Category _objInput)
        {
            // Returns one page of products for a store, category and brand through
            // GetStoreProdcutList with action "1", with the same per-item tax and virtual-item
            // steps as the other product lists. The price range comes from table 2 and the total
            // count from table 1. The page is sorted by product name in memory.
            List<string> _objBrandId = new List<string>();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            int _offset = 0;
            if (_objInput.PageNo == String.Empty || _objInput.PageNo == null)
            {
                _objInput.PageNo = "0";
            }
            // A null or empty PageNo is first written back as "0"; then PageNo "1" gives offset
            // 21, the same page size GetStoreProdcutList computes internally.
            _offset = Convert.ToInt32(_objInput.PageNo) * 21;
            // Both ids are parsed first, so non-numeric values throw FormatException before any
            // query.
            long _catid = Convert.ToInt64(_objInput.CategoryID);
            long _brandid = Convert.ToInt64(_objInput.BrandID);

            string _taxpercantage = "0";
            string _taxcode = string.Empty;
            MySqlHelper _objMysqlhelper = new MySqlHelper();
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            virtualItem _objVirtualItem = new virtualItem();

            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_catID", _objInput.CategoryID));
            _ds = new DataSet();
            // The tax lookup uses the requested category, and its percentage is applied to every
            // item on the page.
            _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
            }
            _ds = new DataSet();
            _ds = this.GetStoreProdcutList(_objInput, "1");
            // Table 2 is indexed before the row check, so the procedure must return three result
            // sets even for an empty page.
            if (_ds.Tables[2].Rows.Count > 0)
            {
                _objReturnHome.MaxPrice = Convert.ToString(_ds.Tables[2].Rows[0]["maxprice"]);
                _objReturnHome.MinPrice = Convert.ToString(_ds.Tables[2].Rows[0]["minprice"]);
            }
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objItem = new Items();
                    // This variant also reads category_name and brandname, which the non-brand
                    // listing does not.
                    _objItem.CategoryName = Convert.ToString(_dr["category_name"]);
                    _objItem.BrandName = Convert.ToString(_dr["brandname"]);
                    _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objItem.IsVirtual = "0";
                    _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    double Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                    _objItem.TaxAmount = Convert.ToString(Taxamont);
                    _objItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objItem.PurQtyLimit = Convert.ToString(_dr["PurQtyLimit"]);
                    _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        // Without a product image, both image fields use the category image from
                        // the category folder.
                        _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    // The size comes from the _psize column of the procedure's result.
                    _objItem.Size = Convert.ToString(_dr["_psize"]);
                    _objItem.CreateDate = Convert.ToString(_dr["Create_date"]);
                    _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                    if (_objItem.Size != null || _objItem.Size != string.Empty)
                    {
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        DataSet _dsVirtual = new DataSet();
                        _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (_dsVirtual.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));
                            DataSet _dsVirtual_ = new DataSet();
                            _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual_.Tables[0].Rows.Count > 0)
                            {
                                _objVirtualItem = new virtualItem();
                                _objVirtualItem.VirtualQty = "1";
                                _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                string _discount = Convert.ToString(_dr["Discount"]);
                                _objVirtualItem.IsVirtual = "1";
                            }
                            _objItem._objVirtualItem = _objVirtualItem;
                        }
                    }

                    _itemList.Add(_objItem);
                }
                // Here TotalCount receives the full count from table 1 and TotalItemCount the
                // number of rows on the page, the reverse of AppGetProductListFiltering.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objReturnHome.TotalCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                }
                if (_itemList.Count > 0)
                {
                    _itemList = _itemList.OrderBy(x => x.ProductName).ToList();
                }
                _objReturnHome.TotalItemCount = _itemList.Count.ToString();
                _objReturnHome.status = "Success";
                _objReturnHome.errorMessage = "OK";
                _objReturnHome._objProductList = _itemList;
            }
            else
            {
                _objReturnHome.status = "Failed";
                _objReturnHome.errorMessage = "Record Not Found !!";
                _objReturnHome._objProductList = new List<Items>();
            }
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._SliderImageList = new List<SliderImage>();
            _objReturnHome._objCatMaster = new List<CategoryDetails>();
            _objReturnHome._objTopPics = new List<Items>();
            _objReturnHome._objCustFavourate = new List<Items>();
            _objReturnHome._BannerList = new List<MobileBanner>();
            // IsNonBrandItem "0" marks this result as a regular brand listing.
            _objReturnHome.IsNonBrandItem = "0";
            return _objReturnHome;
        }
        #endregion

        #region AppItemRefreshwishList
        /// <summary>
        /// AppItemRefresh for Your shopping list
        /// </summary>
        public ReturnCategory AppItemRefreshwishList(ReturnCategory _objInput)
        {
            // Refreshes a saved shopping list against current store data. The input ReturnCategory
            // carries the store id and the saved items. For each saved item it fetches fresh rows
            // through SP_App_RereshWishList by UPC and virtual flag, rebuilds Items from them with
            // current prices, stock, status and a possible virtual item, and returns them sorted
            // by name.
            ReturnCategory _objReturnCategory = new ReturnCategory();
            List<_AdminProduct> _objProductList = new List<_AdminProduct>();
            List<Items> _objItemList = new List<Items>();
            Items _objItem = new Items();
            virtualItem _objVirtualItem = new virtualItem();
            string _discount = "0";
            string _taxcode = "0";

            try
            {
                // The store id is parsed into the SQL text. A non-numeric id throws and is caught
                // below, giving status "Error".
                string _selectQuery = " select * from tbl_Storemaster where storeid = " + Convert.ToInt64(_objInput.StoreID);
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_selectQuery);
                // A store whose Status is not "1" returns "DEACTIVE" with no product list; with no
                // store row the refresh goes ahead.
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    string _activeStatus = Convert.ToString(_ds.Tables[0].Rows[0]["Status"]);
                    if (_activeStatus != "1")
                    {
                        _objReturnCategory.status = "DEACTIVE";
                        _objReturnCategory.errorMessage = "OK";
                        return _objReturnCategory;
                    }
                }

                // A null _objProductList throws inside the try and ends with status "Error".
                foreach (Items _items in _objInput._objProductList)
                {
                    // A missing IsVirtual is written back as "0" on the input item, so the
                    // procedure always receives a value.
                    if (_items.IsVirtual == null || _items.IsVirtual == string.Empty)
                    {
                        _items.IsVirtual = "0";
                    }
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("_itemCode", _items.UpcNumber));
                    _objListParam.Add(new MySqlParameter("_isVirtual", _items.IsVirtual));
                    _ds = new DataSet();
                    // Each saved item is fetched by its UPC and virtual flag, so the refreshed
                    // data reflects what the store holds now and not what the client sent.
                    _ds = _objMysqlhelper.SP_DataSet_return("SP_App_RereshWishList", _objListParam.ToArray());

                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("_catID", _items.CategoryID));
                    DataSet _dsCategory = new DataSet();
                    _dsCategory = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                    // _discount receives the Percentage column of the tax lookup. It is reset to
                    // "0" for each saved item, so a category with no tax row gets 0 and does not
                    // inherit the previous item's rate.
                    _discount = "0";
                    _taxcode = "0";
                    if (_dsCategory.Tables[0].Rows.Count > 0)
                    {
                        _discount = Convert.ToString(_dsCategory.Tables[0].Rows[0]["Percentage"]);
                        _taxcode = Convert.ToString(_dsCategory.Tables[0].Rows[0]["TaxCode"]);
                    }
                    // Each returned row becomes one refreshed item. A saved item that returns no
                    // rows drops out of the list, and one that returns several rows appears
                    // several times.
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objItem = new Items();
                        // Virtual items take their name from VirtualProductName and their tax from
                        // the row's Tax_Amount. Description, image, size and stock are not set for
                        // them.
                        if (_items.IsVirtual == "1")
                        {

                            _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                            _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                            _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                            _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                            _objItem.ProductName = Convert.ToString(_dr["VirtualProductName"]);
                            _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                            _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                            _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                            _objItem.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                            _objItem.Discount = Convert.ToString(_dr["Discount"]);
                            _objItem.IsVirtual = "1";
                        }
                        // Regular items get the computed tax, e.g. 5.00 at 8 percent gives 0.4,
                        // along with descriptions, image, size, purchase limits, stock and status.
                        if (_items.IsVirtual != "1")
                        {
                            _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                            _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                            _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                            _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                            _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                            _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                            _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                            _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                            double Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_discount) / 100;
                            _objItem.TaxAmount = Convert.ToString(Taxamont);
                            _objItem.Discount = Convert.ToString(_dr["Discount"]);
                            _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                            _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                            // ImagePath is set here and then set again by the branch below, which
                            // also uses the category image when the product has none.
                            _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                            if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                            {
                                _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                                _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                            }
                            else
                            {
                                _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                                _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                            }
                            _objItem.Size = Convert.ToString(_dr["_psize"]);
                            _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                            _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                            _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                            // Stock at or below zero is reported as "0", so a row with Item_Qty -3
                            // shows 0. A null Item_Qty throws in Convert.ToInt32 and ends the call
                            // with "Error".
                            if (Convert.ToInt32(_dr["Item_Qty"]) > 0)
                            {
                                _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                            }
                            else
                            {
                                _objItem.AvailableStockQty = Convert.ToString(0);
                            }
                            // IsActive carries the store row's Status, so the client can mark
                            // saved items that are no longer active.
                            _objItem.IsActive = Convert.ToString(_dr["Status"]);
                            // The virtual-item lookup uses the size sent in the saved item
                            // (_items.Size) rather than the size read from the refreshed row.
                            if (_objItem.Size != null || _objItem.Size != string.Empty)
                            {
                                _objListParam = new List<MySqlParameter>();
                                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                                _objListParam.Add(new MySqlParameter("_size", _items.Size));
                                _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                                _objListParam.Add(new MySqlParameter("_action", 1));
                                DataSet _dsVirtual = new DataSet();
                                _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                if (_dsVirtual.Tables[0].Rows.Count > 0)
                                {
                                    _objListParam = new List<MySqlParameter>();
                                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                                    _objListParam.Add(new MySqlParameter("_size", _items.Size));
                                    _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                                    _objListParam.Add(new MySqlParameter("_action", 2));
                                    DataSet _dsVirtual_ = new DataSet();
                                    _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                                    if (_dsVirtual_.Tables[0].Rows.Count > 0)
                                    {
                                        _objVirtualItem = new virtualItem();
                                        _objVirtualItem.VirtualQty = "1";
                                        _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                        _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                        _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                        _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                        _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                        _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                        _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                        _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                        _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                        string _discount1 = Convert.ToString(_dr["Discount"]);
                                        _objVirtualItem.IsVirtual = "1";
                                    }
                                    _objItem._objVirtualItem = _objVirtualItem;
                                }
                            }
                        }
                        _objItemList.Add(_objItem);
                    }
                }
                _objReturnCategory.status = "Success";
                _objReturnCategory.errorMessage = "OK";
                if (_objItemList.Count > 0)
                {
                    _objItemList = _objItemList.OrderBy(x => x.ProductName).ToList();
                }
                _objReturnCategory._objProductList = _objItemList;
            }
            catch (Exception ex)
            {
                // On any exception the error is logged, status becomes "Error", errorMessage stays
                // "OK", and _objProductList is left unset.
                CommonMethods.ErrorLogEntryPanel("RefreshWishList ", "RefreshWishList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnCategory.errorMessage = "OK";
                _objReturnCategory.status = "Error";
            }
            return _objReturnCategory;
        }
        #endregion




        #region AppGetProductSize
        /// <summary>
        /// AppGetProductSize
        /// </summary>
        public Response<ItemSizeList> AppGetProductSize(Category _objInput)
        {            
            // Returns the sizes produced by StrQuery._query4 for the input's category, brand and
            // store, one ItemSizeList per row. A non-empty result has status "Success"; no rows
            // give "Failed" with no list.
            ItemSizeList _objProSizeList = new ItemSizeList();
            Response<ItemSizeList> _objReturnProSize = new Response<ItemSizeList>();
            List<ItemSizeList> _objProSizelst = new List<ItemSizeList>();
            try
            {             
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_Action", "1"));
           
                _ds = new DataSet();

                // The query text comes from StrQuery._query4 and runs as raw SQL. The parameter
                // list built above is not passed to it.
                _ds = _objMysqlhelper.DataSet_return(StrQuery._query4(_objInput.CategoryID, _objInput.BrandID, _objInput.StoreID));
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        // The Size column is copied as is, so a null size becomes an empty string;
                        // a fresh ItemSizeList is created after each Add.
                        _objProSizeList.Size = Convert.ToString(_dr["Size"]);
                        _objProSizelst.Add(_objProSizeList);
                        _objProSizeList = new ItemSizeList();
                    }
                    _objReturnProSize.status = "Success";
                    _objReturnProSize.errorMessage = "OK";
                    _objReturnProSize._objReturn = _objProSizelst;
                }
                else
                {
                    _objReturnProSize.status = "Failed";
                    _objReturnProSize.errorMessage = "Record Not Found !!";
                }
                return _objReturnProSize;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and returned as status "Error" with message "OK" and no
                // size list.
                CommonMethods.ErrorLogEntryPanel("RefreshWishList ", "RefreshWishList", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnProSize.errorMessage = "OK";
                _objReturnProSize.status = "Error";
                return _objReturnProSize;
            }
        }
        #endregion
        #region ProductSizeList
        /// <summary>
        /// GetProductSize
        /// </summary>
        public Response<ItemSizeList> GetProductSize(Category _objInput)
        {
            // Returns the sizes from StrQuery._query4 for a category, brand and store without a
            // try block, so query or parse errors reach the caller. Rows whose size is null or
            // empty still add an entry, with its Size left unset.
            ItemSizeList _objProSizeList = new ItemSizeList();
            Response<ItemSizeList> _objReturnProSize = new Response<ItemSizeList>();
            List<ItemSizeList> _objProSizelst = new List<ItemSizeList>();
            // Parsing the store id throws FormatException on a non-numeric value before the query
            // runs.
            long _storeid = Convert.ToInt64(_objInput.StoreID);

            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(StrQuery._query4(_objInput.CategoryID, _objInput.BrandID, _objInput.StoreID));
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                  

                    if (Convert.ToString(_dr["Size"]) != null && Convert.ToString(_dr["Size"]) != string.Empty)
                    {
                        _objProSizeList.Size = Convert.ToString(_dr["Size"]);

                    }

                    _objProSizelst.Add(_objProSizeList);
                    _objProSizeList = new ItemSizeList();
                }
                _objReturnProSize.status = "Success";
                _objReturnProSize.errorMessage = "Get Product Size List";
                _objReturnProSize._objReturn = _objProSizelst;
            }
            else
            {
                _objReturnProSize.status = "Failed";
                _objReturnProSize.errorMessage = "Record Not Found !!";
            }
            return _objReturnProSize;
        }
        #endregion


        /// <summary>
        /// GetMrchProductSize
        /// </summary>
        public Response<ItemSizeList> GetMrchProductSize(Category _objInput)
        {
            // Returns every size name from tbl_size_master, ordered by SizeName. The input is used
            // only to parse its store id, which throws on a non-numeric value. Rows with an empty
            // name still add an entry with Size unset.
            ItemSizeList _objProSizeList = new ItemSizeList();
            Response<ItemSizeList> _objReturnProSize = new Response<ItemSizeList>();
            List<ItemSizeList> _objProSizelst = new List<ItemSizeList>();
            long _storeid = Convert.ToInt64(_objInput.StoreID);

            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return("select SizeName from tbl_size_master order by SizeName");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {

                    if (Convert.ToString(_dr["SizeName"]) != null && Convert.ToString(_dr["SizeName"]) != string.Empty)
                    {
                        _objProSizeList.Size = Convert.ToString(_dr["SizeName"]);

                    }

                    _objProSizelst.Add(_objProSizeList);
                    _objProSizeList = new ItemSizeList();
                }
                _objReturnProSize.status = "Success";
                _objReturnProSize.errorMessage = "Get Product Size List";
                _objReturnProSize._objReturn = _objProSizelst;
            }
            else
            {
                _objReturnProSize.status = "Failed";
                _objReturnProSize.errorMessage = "Record Not Found !!";
            }
            return _objReturnProSize;
        }
        #region AppSearchByUpcCode
        /// <summary>
        /// AppSearchByUpcCode
        /// </summary>
        public ReturnCategory AppSearchByUpcCode(SearchingParameter _objInput)
        {
            // Searches a store's products through Sp_App_SearchCustomerWithUpc after stripping
            // punctuation from the search text. Matches come back as Items with image fallback, no
            // virtual items and the tax amount taken directly from the row.
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();

            // Parsing the store id happens before the try block, so a non-numeric id throws to the
            // caller instead of being logged.
            long _storeit = Convert.ToInt64(_objInput.StoreID);
            
            string _taxpercentage = string.Empty;
            int _offset = 0;
            try
            {
                // The search text loses a set of punctuation and symbol characters, e.g. "Milk
                // (2%)" becomes "Milk 2". Double spaces are collapsed once, so four spaces become
                // two. A null SearchinText throws here and is caught below.
                string _InText = _objInput.SearchinText;
                _InText = _InText.Replace("  ", " ");
                _InText = _InText.Replace(";", "");
                _InText = _InText.Replace("'", "");
                _InText = _InText.Replace("(", "");
                _InText = _InText.Replace(")", "");
                _InText = _InText.Replace("\"", "");
                _InText = _InText.Replace("/", "");
                _InText = _InText.Replace("\\", "");
                _InText = _InText.Replace(",", "");
                _InText = _InText.Replace(".", "");
                _InText = _InText.Replace("[", "");
                _InText = _InText.Replace("]", "");
                _InText = _InText.Replace("&", "");
                _InText = _InText.Replace("*", "");
                _InText = _InText.Replace("@", "");
                _InText = _InText.Replace("#", "");
                _InText = _InText.Replace("!", "");
                _InText = _InText.Replace("$", "");
                _InText = _InText.Replace("%", "");
                _InText = _InText.Replace("^", "");
                // The cleaned text is written back onto the caller's object before it is sent.
                _objInput.SearchinText = _InText;
                _offset = Convert.ToInt32(_objInput.TotalRec) * Convert.ToInt32(_objInput.PageNo);
                // The procedure's parameter names have no leading underscore, unlike the other
                // procedures in this class.
                _objListParam.Add(new MySqlParameter("searchText", _objInput.SearchinText));
                _objListParam.Add(new MySqlParameter("storeID", _objInput.StoreID));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Sp_App_SearchCustomerWithUpc", _objListParam.ToArray());
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objItem = new Items();
                        _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                        _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                        _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                        _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                        _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                        _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                        _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                        // Tax comes from the row's Tax_Amount column instead of the percentage
                        // lookup used elsewhere.
                        _objItem.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                        _objItem.Discount = Convert.ToString(_dr["Discount"]);
                        _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                        _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                        _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                        _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                        _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                        // Without a product image, both image fields fall back to the category
                        // image in the category folder.
                        if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                        {
                            _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                            _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        }
                        else
                        {
                            _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                            _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        }
                        _objItem.Size = Convert.ToString(_dr["size"]);
                        _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);
                        _itemList.Add(_objItem);
                    }
                    _objReturnHome.status = "Success";
                    _objReturnHome.errorMessage = "OK";
                    _objReturnHome._objProductList = _itemList;
                }
                else
                {
                    _objReturnHome.status = "Failed";
                    _objReturnHome.errorMessage = "Record Not Found !!";
                    _objReturnHome._objProductList = new List<Items>();
                }
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._objCatMaster = new List<CategoryDetails>();
                _objReturnHome._objTopPics = new List<Items>();
                _objReturnHome._objCustFavourate = new List<Items>();
                _objReturnHome._BannerList = new List<MobileBanner>();
                return _objReturnHome;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the caller's AppKey and returned as status "Error"
                // with message "OK".
                CommonMethods.ErrorLogEntryPanel("AppSearchByUpcCode ", "AppSearchByUpcCode", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnHome.errorMessage = "OK";
                _objReturnHome.status = "Error";
                return _objReturnHome;
            }
        }

        #endregion
        public ReturnCategory SearchItemOnHomeScreen(SearchingParameter _objinPut)
        {
            // Searches a store's active, in-stock products by name, brand name or category name.
            // The search takes optional size, price and category filters and a chosen sort. It
            // returns one page of items, a price range, the total count on page 0, and the
            // distinct sizes among matches for the client's size filter. Items whose category is
            // outside its sale window today are removed from the page.
            ReturnCategory _objReturnHome = new ReturnCategory();
          // This local helper shadows the shared field; the shared _ds and _objListParam are still
          // overwritten.
          MySqlHelper _objMysqlhelper = new MySqlHelper();
            List<Items> _itemList = new List<Items>();
            virtualItem _objVirtualItem = new virtualItem();
            Items _objItem = new Items();
            string _taxpercantage = "0";
            string _taxcode = "0";
            int _offset = 0;
            // PageSize defaults to "21" when empty, null or "0", and the default is written back
            // onto the caller's object. The offset is PageNo times PageSize, so page 2 at 21 gives
            // 42, and a null PageNo counts as 0.
            if (_objinPut.PageSize != string.Empty && _objinPut.PageSize != null && _objinPut.PageSize != "0")
            {
                _offset = Convert.ToInt32(_objinPut.PageNo) * Convert.ToInt32(_objinPut.PageSize);
            }
            else
            {
                _objinPut.PageSize = "21";
                _offset = Convert.ToInt32(_objinPut.PageNo) * Convert.ToInt32(_objinPut.PageSize);
            }
            string _isminprice = string.Empty;
            string _ismaxprice = string.Empty;
            string _israceName = string.Empty;
            string _is100P = string.Empty;
            string _sortSql = string.Empty;

            // The filters accumulate in _isminprice. A null size throws at Split, and this method
            // has no try block; an empty size adds nothing. "1L,2L" adds " and  pm.size in
            // ('1L','2L')".
            if (_objinPut.size != string.Empty)
            {
                string _strsize = string.Empty;
                String[] origStr = _objinPut.size.Split(',');
                var Size = origStr.Length;
                int i = 0;
                foreach (String val in origStr)
                {
                    if (i < Size - 1)
                    {
                        _strsize = _strsize + "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(val) + "',";
                    }
                    else
                    {
                        _strsize = _strsize + "'" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(val) + "'";
                    }
                    i++;
                }
                _isminprice = " and  pm.size in (" + _strsize + ")";
            }
            // Minprice "0" skips the lower bound. Any other value is parsed with the invariant
            // culture, so "1.5" adds " and SM.SalePrice >= 1.5".
            if (_objinPut.Minprice != "0")
            {
                _isminprice = _isminprice + " and SM.SalePrice >= " + Convert.ToDecimal(_objinPut.Minprice, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            // A category id other than "0", empty or null limits the search to that category; it
            // is parsed to a long first.
            if (_objinPut.CategoryID != "0" && _objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null)
            {
                _isminprice = _isminprice + " and SM.CategoryID=" + Convert.ToInt64(_objinPut.CategoryID);
            }
            if (_objinPut.Maxprice != "0" && _objinPut.Maxprice != string.Empty && _objinPut.Maxprice != null)

            {
                _isminprice = _isminprice + " and SM.SalePrice <= " + Convert.ToDecimal(_objinPut.Maxprice, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            // OrderingFalg maps "1" to name ascending, "2" to name descending, "3" to sale price
            // ascending and "4" to sale price descending; anything else sorts by name.
            if (_objinPut.OrderingFalg == "1")
            {
                _sortSql = " order by pm.Product_Name";
            }
            else if (_objinPut.OrderingFalg == "2")
            {
                _sortSql = " order by  pm.Product_Name desc";
            }
            else if (_objinPut.OrderingFalg == "3")
            {
                _sortSql = " order by  SM.saleprice";
            }
            else if (_objinPut.OrderingFalg == "4")
            {
                _sortSql = " order by   SM.saleprice desc ";
            }
            else
            {
                _sortSql = " order by   pm.Product_Name";
            }

            // Punctuation is stripped in the same way as in AppSearchByUpcCode, and the cleaned
            // text is written back onto the caller's object. It is then escaped for the quoted
            // LIKE patterns, so "Cola!" searches for "%Cola%".
            string _InText = _objinPut.SearchinText;
            _InText = _InText.Replace("  ", " ");
            _InText = _InText.Replace(";", "");
            _InText = _InText.Replace("'", "");
            _InText = _InText.Replace("(", "");
            _InText = _InText.Replace(")", "");
            _InText = _InText.Replace("\"", "");
            _InText = _InText.Replace("/", "");
            _InText = _InText.Replace("\\", "");
            _InText = _InText.Replace(",", "");
            _InText = _InText.Replace(".", "");
            _InText = _InText.Replace("[", "");
            _InText = _InText.Replace("]", "");
            _InText = _InText.Replace("&", "");
            _InText = _InText.Replace("*", "");
            _InText = _InText.Replace("@", "");
            _InText = _InText.Replace("#", "");
            _InText = _InText.Replace("!", "");
            _InText = _InText.Replace("$", "");
            _InText = _InText.Replace("%", "");
            _InText = _InText.Replace("^", "");
            _objinPut.SearchinText = _InText;
            string _likeText = global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objinPut.SearchinText);
            int _pageSize = Convert.ToInt32(_objinPut.PageSize);
            long _storeid = Convert.ToInt64(_objinPut.StoreID);
            _ds = new DataSet();
            // Page query: the text is matched in product, brand or category name, only Status=1
            // rows with stock above zero in this store, with the filters and sort, limited to
            // PageSize rows at the offset.
            string _selectQuery = " Select *,CM.imagepath as _catImage, pm.size as _itemSize from  tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + _likeText + "%' or BM.brandname like '%" + _likeText + "%' or cm.category_name like '%" + _likeText + "%') and SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + _storeid + " " + _isminprice + " " + _sortSql + " limit "+_pageSize.ToString()+" offset " + _offset.ToString() + "; ";
            // Price-range query with the same text match and filters, giving the maximum and
            // minimum sale price among matches; IFNULL turns an empty set into 0.
            string _selectQuery2 = " Select  IFNULL(max(SM.SalePrice),0) as maxprice,IFNULL(min(SM.SalePrice),0) as minprice from  tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + _likeText + "%' or BM.brandname like '%" + _likeText + "%' or cm.category_name like '%" + _likeText + "%') and SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + _storeid + " " + _isminprice + " " + _sortSql + " limit " + _pageSize.ToString() + " offset " + _offset.ToString() + "; ";
            _selectQuery = _selectQuery + _selectQuery2;
            // The total count is computed only when PageNo is "0", as a separate query. On later
            // pages TotalItemCount is left unset, so the client keeps the first page's count.
            if (_objinPut.PageNo == "0")
            {
                string _selectQuery1 = " Select count(*) as _totalCount  from  tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM. product_name like '%" + _likeText + "%' or BM.brandname like '%" + _likeText + "%' or cm.category_name like '%" + _likeText + "%') and SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + _storeid + " " + _isminprice + ";";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_selectQuery1);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    _objReturnHome.TotalItemCount = Convert.ToString(_ds.Tables[0].Rows[0]["_totalCount"]);
                }
            }
            _ds = new DataSet();
            // The page and price-range statements run as one batch: table 0 holds the page rows
            // and table 1 holds the price range.
            _ds = _objMysqlhelper.DataSet_return(_selectQuery);
            int chechtime = 0;
            if (_ds.Tables[1].Rows.Count > 0)
            { 
                _objReturnHome.MaxPrice = Convert.ToString(_ds.Tables[1].Rows[0]["maxprice"]);
                _objReturnHome.MinPrice = Convert.ToString(_ds.Tables[1].Rows[0]["minprice"]);
            }
            SearchSize_ListDetails _objsearchsize = new SearchSize_ListDetails();
            List<SearchSize_ListDetails> _lissize = new List<SearchSize_ListDetails>();
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // The foreach keeps walking the page rows even though _ds is reassigned to the tax
                // lookup inside the body.
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objItem = new Items();
                    _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                    _objItem.ProductStoreID = Convert.ToString(_dr["ProductStoreID"]);
                    _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                    _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                    _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                    _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                    _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                    _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                    _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                    _objItem.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                    _objItem.Discount = Convert.ToString(_dr["Discount"]);
                    _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                    _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                    _objItem.OnceAtAddress = Convert.ToString(_dr["Is_once_on_Address"]);
                    _objItem.OnceInDay = Convert.ToString(_dr["is_once_inday"]);
                    _objItem.OnceInLife = Convert.ToString(_dr["Is_once_inlife"]);
                    if (Convert.ToString(_dr["ImagePath"]) == null || Convert.ToString(_dr["ImagePath"]) == string.Empty)
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                        _objItem.ImagePath = _serverurl + _pathCategory + Convert.ToString(_dr["_catImage"]);
                    }
                    else
                    {
                        _objItem.WebsiteImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                    }
                    _objItem.Size = Convert.ToString(_dr["_itemSize"]);
                    _objItem.AvailableStockQty = Convert.ToString(_dr["Item_Qty"]);

                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                    _objListParam.Add(new MySqlParameter("_catID", _objItem.CategoryID));
                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("SP_App_GetTaxCodePercentage", _objListParam.ToArray());
                    // The tax percentage is looked up per item by category. When a lookup returns
                    // no rows, the previous item's percentage stays in use.
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        _taxpercantage = Convert.ToString(_ds.Tables[0].Rows[0]["Percentage"]);
                        _taxcode = Convert.ToString(_ds.Tables[0].Rows[0]["TaxCode"]);
                    }
                    // The computed tax replaces the Tax_Amount read from the row above, e.g. 10.00
                    // at 7 percent gives 0.7.
                    double _Taxamont = Convert.ToDouble(_objItem.SalesPrice) * Convert.ToDouble(_taxpercantage) / 100;
                    _objItem.TaxAmount = Convert.ToString(_Taxamont);

                    // Virtual-item lookup for the item's size: action 1 finds an Item_Code and
                    // action 2 loads the virtual product's first row.
                    if (_objItem.Size != null || _objItem.Size != string.Empty)
                    {
                        DataSet _dsVirtual = new DataSet();
                        _objListParam = new List<MySqlParameter>();
                        _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                        _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                        _objListParam.Add(new MySqlParameter("_itemCode", "0"));
                        _objListParam.Add(new MySqlParameter("_action", 1));
                        _dsVirtual = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                        if (_dsVirtual.Tables[0].Rows.Count > 0)
                        {
                            _objListParam = new List<MySqlParameter>();
                            _objListParam.Add(new MySqlParameter("_storeID", _objinPut.StoreID));
                            _objListParam.Add(new MySqlParameter("_size", _objItem.Size));
                            _objListParam.Add(new MySqlParameter("_itemCode", Convert.ToString(_dsVirtual.Tables[0].Rows[0]["Item_Code"])));
                            _objListParam.Add(new MySqlParameter("_action", 2));
                            DataSet _dsVirtual_ = new DataSet();
                            _dsVirtual_ = _objMysqlhelper.SP_DataSet_return("SP_App_GetVirtualItems", _objListParam.ToArray());
                            if (_dsVirtual_.Tables[0].Rows.Count > 0)
                            {
                                _objVirtualItem = new virtualItem();
                                _objVirtualItem.VirtualQty = "1";
                                _objVirtualItem.ProductID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["ProductID"]);
                                _objVirtualItem.CategoryID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["CategoryID"]);
                                _objVirtualItem.BrandID = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["BrandID"]);
                                _objVirtualItem.UpcNumber = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Upc_Code"]);
                                _objVirtualItem.ProductName = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["VirtualProductName"]);
                                _objVirtualItem.SalesPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["SalePrice"]);
                                _objVirtualItem.RegularPrice = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["RegularPrice"]);
                                _objVirtualItem.Deposit = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Deposit_Amount"]);
                                _objVirtualItem.Discount = Convert.ToString(_dsVirtual_.Tables[0].Rows[0]["Discount"]);
                                string _discount = Convert.ToString(_dr["Discount"]);
                                _objVirtualItem.IsVirtual = "1";
                            }
                            _objItem._objVirtualItem = _objVirtualItem;
                        }
                    }
                    // Each item costs one more query through ChecksaleTIme. Items for which it
                    // returns 1 are dropped, so a page can hold fewer than PageSize items.
                    chechtime = ChecksaleTIme(_objinPut.StoreID, _objItem.CategoryID);
                    if (chechtime == 0)
                    {
                        _itemList.Add(_objItem);
                    }
                }
                // TotalCount counts the items kept after the sale-time check, not the rows the
                // query returned.
                _objReturnHome.TotalCount = Convert.ToString(_itemList.Count());
                _objReturnHome.status = "Success";
                _objReturnHome.errorMessage = "OK";
                _objReturnHome._objProductList = _itemList;
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._objCatMaster = new List<CategoryDetails>();
                _objReturnHome._objTopPics = new List<Items>();
                _objReturnHome._objCustFavourate = new List<Items>();
                _objReturnHome._BannerList = new List<MobileBanner>();
                // The size list uses the same text match but only the category and brand filters,
                // not the size or price filters. The client therefore sees every size available
                // for the search, not just the sizes already selected.
                string _isCatAndBrandId = string.Empty;
                if (_objinPut.CategoryID != string.Empty && _objinPut.CategoryID != null && _objinPut.CategoryID != "0")
                {
                    _isCatAndBrandId = " and  SM.CategoryID = " + Convert.ToInt64(_objinPut.CategoryID);
                }
                if (_objinPut.BrandID != string.Empty && _objinPut.BrandID != null && _objinPut.BrandID != "0")
                {
                    _isCatAndBrandId = _isCatAndBrandId+" and SM.BrandID = " + Convert.ToInt64(_objinPut.BrandID);
                }
                // DISTINCT returns each size once, ordered by the SQL sort on the size column.
                string _selectQuery_ = " Select  distinct( pm.size) as _itemSize from  tbl_product_store_master SM inner join tbl_product_master pm on SM.ProductID=pm.ProductID  left join tbl_brand_masterr BM on SM.BrandID=BM.BrandID   inner join tbl_category_master CM on SM.CategoryID=CM.CategoryID   where (PM.product_name like '%" + _likeText + "%' or BM.brandname like '%" + _likeText + "%' or cm.category_name like '%" + _likeText + "%') and SM.Status=1 and SM.Item_Qty > 0 and SM.StoreID=" + _storeid + " " + _isCatAndBrandId + " order by _itemSize ";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(_selectQuery_);
                if (_ds.Tables[0].Rows.Count>0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objsearchsize = new SearchSize_ListDetails();
                        _objsearchsize.Size = Convert.ToString(_dr["_itemSize"]);
                        _lissize.Add(_objsearchsize);
                    }
                    // The sizes are sorted again in memory as strings, which puts "10" before "2".
                    _lissize = _lissize.OrderBy(x => x.Size).ToList();
                }
                _objReturnHome._objSizeList = _lissize;
            }
            else
            {
                // With no rows on the page, the status is "Failed" and the size list,
                // price-independent lists and TotalCount are left unset, though MaxPrice and
                // MinPrice may already be filled.
                _objReturnHome.status = "Failed";
                _objReturnHome.errorMessage = "Record Not Found !!";
                _objReturnHome._objProductList = new List<Items>();
            }
            return _objReturnHome;
        }
        #region AppSearchItemByText
        /// <summary>
        /// AppSearchItemByText
        /// </summary>
        public ReturnCategory AppSearchItemByText(SearchingParameter _objInput)
        {
            // SearchItemOnHomeScreen runs first and its result is dropped. It still cleans
            // SearchinText and may set PageSize on the input object, so the procedure below
            // receives the cleaned text. It also throws on a null size or a non-numeric store id
            // before the try block here.
            SearchItemOnHomeScreen(_objInput);
            ReturnCategory _objReturnHome = new ReturnCategory();
            List<Items> _itemList = new List<Items>();
            Items _objItem = new Items();
            List<SliderImage> _objSliderImageList = new List<SliderImage>();
            // Parsing the store id throws on a non-numeric value before the try block, so that
            // error is not logged.
            long _storeit = Convert.ToInt64(_objInput.StoreID);
            // Pages hold 21 rows, so PageNo "2" gives offset 42; an empty PageNo throws
            // FormatException outside the try block.
            int _offset = Convert.ToInt32(_objInput.PageNo) * 21;
            try
            {

                // SP_App_SearchItemByText receives action 2, the store, the search text, the size
                // and the offset. The category and brand parameters are created with a type and no
                // value.
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("storeid", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("productname", _objInput.SearchinText));
                _objListParam.Add(new MySqlParameter("size", _objInput.size));
                _objListParam.Add(new MySqlParameter("_offsetValue", _offset));
                _objListParam.Add(new MySqlParameter("_catID", MySqlDbType.Decimal));
                _objListParam.Add(new MySqlParameter("_brandID", MySqlDbType.Decimal));
                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("SP_App_SearchItemByText", _objListParam.ToArray());
                // Table 1 holds the total match count and is indexed before the row check, so the
                // procedure must return two result sets.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objReturnHome.TotalItemCount = Convert.ToString(_ds.Tables[1].Rows[0]["_totalCount"]);
                }
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        _objItem = new Items();
                        _objItem.ProductID = Convert.ToString(_dr["ProductID"]);
                        _objItem.CategoryID = Convert.ToString(_dr["CategoryID"]);
                        _objItem.BrandID = Convert.ToString(_dr["BrandID"]);
                        _objItem.UpcNumber = Convert.ToString(_dr["Upc_Code"]);
                        _objItem.ProductName = Convert.ToString(_dr["Product_Name"]);
                        _objItem.SalesPrice = Convert.ToString(_dr["SalePrice"]);
                        _objItem.RegularPrice = Convert.ToString(_dr["RegularPrice"]);
                        _objItem.Deposit = Convert.ToString(_dr["Deposit_Amount"]);
                        // Tax comes from the row's Tax_Amount column; no percentage lookup or
                        // virtual-item lookup is done in this method.
                        _objItem.TaxAmount = Convert.ToString(_dr["Tax_Amount"]);
                        _objItem.Discount = Convert.ToString(_dr["Discount"]);
                        _objItem.DetailDesc = Convert.ToString(_dr["Description_Small"]);
                        _objItem.SmallDesc = Convert.ToString(_dr["Description_Detail"]);
                        // The image address is built from the product folder even when the row has
                        // no image, with no category fallback.
                        _objItem.ImagePath = _serverurl + _pathProduct + Convert.ToString(_dr["ImagePath"]);
                        _objItem.Size = Convert.ToString(_dr["_psize"]);
                        _itemList.Add(_objItem);
                    }
                    _objReturnHome.status = "Success";
                    _objReturnHome.errorMessage = "OK";
                    _objReturnHome._objProductList = _itemList;
                }
                else
                {
                    _objReturnHome.status = "Failed";
                    _objReturnHome.errorMessage = "Record Not Found !!";
                    _objReturnHome._objProductList = new List<Items>();
                }
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._SliderImageList = new List<SliderImage>();
                _objReturnHome._objCatMaster = new List<CategoryDetails>();
                _objReturnHome._objTopPics = new List<Items>();
                _objReturnHome._objCustFavourate = new List<Items>();
                _objReturnHome._BannerList = new List<MobileBanner>();
                return _objReturnHome;
            }
            catch (Exception ex)
            {
                // Exceptions inside the try block are logged and returned as status "Error" with
                // message "OK".
                CommonMethods.ErrorLogEntryPanel("AppSearchItemByText ", "AppSearchItemByText", ex.Message, "0", _objInput.AppKey, "AppSide");
                _objReturnHome.errorMessage = "OK";
                _objReturnHome.status = "Error";
                return _objReturnHome;
            }
        }

        #endregion
        #region GetStoreItemDetailsWithUPCCode
        /// <summary>
        /// GetStoreItemsDetailsByUPCCode
        /// </summary>
        public StoreProductDetails GetStoreItemsDetailsByUPCCode(SearchingParameter _objInput)
        {
            // Fetches one store product by UPC through SP_Store_Get_StoreProducts with action 2
            // and returns a StoreProductDetails. Prices are formatted as currency, and empty
            // fields get "$0.0" or "0". IsAddInStore tells whether the product has a store entry.
            StoreProductDetails _objStoreProductDetails = new StoreProductDetails();
            // Only action, store and UPC carry values. The category and brand parameters (_CID,
            // _BID) are created with a type and no value.
            _objListParam.Add(new MySqlParameter("_action", 2));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_CID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_BID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_UPC_Code", _objInput.upcCode));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Store_Get_StoreProducts", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // All rows write into the same object, so when the UPC returns several rows the
                // last row's values are the ones returned. With no rows, the object comes back
                // with its fields unset.
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objStoreProductDetails.Is_Top_Pic = Convert.ToString(_dr["Is_Top_Pic"]);
                    _objStoreProductDetails.ProductID = Convert.ToString(_dr["ProductID"].ToString());
                    _objStoreProductDetails.CategoryID = Convert.ToString(_dr["CategoryID"].ToString());
                    _objStoreProductDetails.BrandID = Convert.ToString(_dr["BrandID"].ToString());
                    _objStoreProductDetails.CategoryName = _dr["Category_Name"].ToString();
                    _objStoreProductDetails.BrandName = _dr["BrandName"].ToString();
                    _objStoreProductDetails.ProductName = _dr["Product_Name"].ToString();
                    _objStoreProductDetails.UpcCode = _dr["Upc_Code"].ToString();
                    _objStoreProductDetails.ShortDesc = _dr["Description_Small"].ToString();
                    _objStoreProductDetails.DetailDesc = _dr["Description_Detail"].ToString();
                    _objStoreProductDetails.Size = _dr["Size"].ToString();
                    // ImagePath is the raw stored value, not prefixed with the server URL or a
                    // folder as in the other methods.
                    _objStoreProductDetails.ImagePath = _dr["ImagePath"].ToString();
                    // Currency formatting with {0:C} uses the current culture. An empty value
                    // becomes the literal "$0.0".
                    if (_dr["RegularPrice"].ToString() != "")
                        _objStoreProductDetails.RegularPrice = string.Format("{0:C}", _dr["RegularPrice"]);
                    else
                        _objStoreProductDetails.RegularPrice = "$0.0";
                    if (_dr["SalePrice"].ToString() != "")
                        _objStoreProductDetails.SalesPrice = string.Format("{0:C}", _dr["SalePrice"].ToString());
                    else
                        _objStoreProductDetails.SalesPrice = "$0.0";
                    if (_dr["Deposit_Amount"].ToString() != "")
                        _objStoreProductDetails.Deposit = string.Format("{0:C}", _dr["Deposit_Amount"].ToString());
                    else
                        _objStoreProductDetails.Deposit = "$0.0";
                    if (_dr["Tax_Amount"].ToString() != "")
                        _objStoreProductDetails.Tax = string.Format("{0:C}", _dr["Tax_Amount"].ToString());
                    else
                        _objStoreProductDetails.Tax = "$0.0";
                    // Stock is returned as the raw Item_Qty text, or "0" when empty.
                    if (_dr["Item_Qty"].ToString() != "")
                        _objStoreProductDetails.StockQty = _dr["Item_Qty"].ToString();
                    else
                        _objStoreProductDetails.StockQty = "0";
                    if (_dr["Discount"].ToString() != "")
                        _objStoreProductDetails.Discount = string.Format("{0:C}", _dr["Discount"]);
                    else
                        _objStoreProductDetails.Discount = "$0.0";
                    // A non-empty ProductStoreID means the product has an entry in this store,
                    // giving IsAddInStore "1". An empty value gives ProductStoreID "0" and
                    // IsAddInStore "0".
                    if (_dr["ProductStoreID"].ToString() != "")
                    {
                        _objStoreProductDetails.ProductStoreID = _dr["ProductStoreID"].ToString();
                        _objStoreProductDetails.IsAddInStore = "1";
                    }
                    else
                    {
                        _objStoreProductDetails.ProductStoreID = "0";
                        _objStoreProductDetails.IsAddInStore = "0";
                    }
                    // Status is copied as text; an empty value becomes "0".
                    if (_dr["Status"].ToString() != "")
                        _objStoreProductDetails.Status = _dr["Status"].ToString();
                    else
                        _objStoreProductDetails.Status = "0";
                }

            }
            return _objStoreProductDetails;
        }
        #endregion
    }
}
