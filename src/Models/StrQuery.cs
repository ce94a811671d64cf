using System;
using System.Globalization;

namespace Allarel.Models
{
    /// <summary>
    /// SQL texts shared by the DAL classes (run through MySqlHelper.DataSet_return or a MySqlCommand).
    /// </summary>
    public static class StrQuery
    {
        private static string SqlText(string value)
        {
            return "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? string.Empty) + "'";
        }

        private static string SqlNumber(string value)
        {
            long number;
            if (long.TryParse(Convert.ToString(value ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        private static bool HasId(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && SqlNumber(value) != "0";
        }

        /// <summary>
        /// Admin: products of a category with the given brand (0 = products without a brand).
        /// </summary>
        public static string _query3(string _catID, string _brandID)
        {
            return "SELECT PM.ProductID, PM.Upc_Code, PM.BrandID, PM.CategoryID, PM.Product_Name, PM.Description_Small, PM.Description_Detail, PM.Size, PM.Status, PM.ImagePath, PM.VerifyFlag, CM.Category_Name, BM.BrandName " +
                   "FROM tbl_product_master PM " +
                   "INNER JOIN tbl_category_master CM ON CM.CategoryID = PM.CategoryID " +
                   "LEFT JOIN tbl_brand_masterr BM ON BM.BrandID = PM.BrandID " +
                   "WHERE PM.CategoryID = " + SqlNumber(_catID) + " AND IFNULL(PM.BrandID, 0) = " + SqlNumber(_brandID) + " " +
                   "ORDER BY PM.Product_Name";
        }

        /// <summary>
        /// App: sizes of the items a store has in stock for a category (and brand).
        /// </summary>
        public static string _query4(string _categoryID, string _brandID, string _storeID)
        {
            string _filter = string.Empty;
            if (HasId(_categoryID))
            {
                _filter += " AND SM.CategoryID = " + SqlNumber(_categoryID);
            }
            if (HasId(_brandID))
            {
                _filter += " AND SM.BrandID = " + SqlNumber(_brandID);
            }
            return "SELECT DISTINCT PM.Size AS Size FROM tbl_product_store_master SM " +
                   "INNER JOIN tbl_product_master PM ON SM.ProductID = PM.ProductID " +
                   "WHERE SM.StoreID = " + SqlNumber(_storeID) + " AND SM.Status = 1 AND SM.Item_Qty > 0 " +
                   "AND IFNULL(PM.Size, '') <> ''" + _filter + " ORDER BY PM.Size";
        }

        /// <summary>
        /// Store panel: sizes of the store's items.
        /// </summary>
        public static string _query6(string _storeID)
        {
            return "SELECT DISTINCT PM.Size AS Size FROM tbl_product_store_master SM " +
                   "INNER JOIN tbl_product_master PM ON SM.ProductID = PM.ProductID " +
                   "WHERE SM.StoreID = " + SqlNumber(_storeID) + " AND IFNULL(PM.Size, '') <> '' ORDER BY PM.Size";
        }

        /// <summary>
        /// Store panel: brands of a category that the store carries.
        /// </summary>
        public static string _query7(string _storeID, string _catID)
        {
            return "SELECT DISTINCT BM.BrandID, BM.BrandName FROM tbl_product_store_master SM " +
                   "INNER JOIN tbl_brand_masterr BM ON BM.BrandID = SM.BrandID " +
                   "WHERE SM.StoreID = " + SqlNumber(_storeID) + " AND SM.CategoryID = " + SqlNumber(_catID) + " " +
                   "ORDER BY BM.BrandName";
        }

        /// <summary>
        /// Push token of a customer.
        /// </summary>
        public static string _query8(string _customerID)
        {
            return "SELECT Device_Token, DeviceType FROM tbl_customer_master WHERE CustomerID = " + SqlNumber(_customerID);
        }

        /// <summary>
        /// App master settings.
        /// </summary>
        public static string _query9()
        {
            return "SELECT EnvoirmentKeyValue, Baseurl, LocalPaymentKeyValue, Testpassword, Testusername, TermsofService, HelpFAQ, PrivacyPolicy, TermsofUse, DevelopmentBasedUrl FROM tbl_app_master_setting LIMIT 1";
        }

        /// <summary>
        /// Payment gateway login of a store.
        /// </summary>
        public static string _query11(string _storeID)
        {
            return "SELECT PaymentGatewayUsername, PaymentGatewayPassword FROM tbl_store_setting_details WHERE StoreID = " + SqlNumber(_storeID);
        }

        /// <summary>
        /// Push token of the store's merchant app login and whether the store allows notifications.
        /// </summary>
        public static string _query13(string _storeID)
        {
            return "SELECT ML.DeivceTokenID, ML.DeviceType, SS.IsNotificationAllowed FROM tbl_mrch_login_details ML " +
                   "LEFT JOIN tbl_store_setting_details SS ON SS.StoreID = ML.StoreID " +
                   "WHERE ML.StoreID = " + SqlNumber(_storeID);
        }

        /// <summary>
        /// Payment and delivery details of one order.
        /// </summary>
        public static string _query14(string _orderNo)
        {
            return "SELECT OrderNo, StoreID, Payment_Type, Total_Payment_Amount, Order_Delivary_Type, Delivery_Through_Type, Total_GiftCard_Reddem_value, DoorDash_Orderid " +
                   "FROM tbl_order_master WHERE OrderNo = " + SqlText(_orderNo);
        }

        /// <summary>
        /// Items of one order with their quantity and whether the store item is virtual.
        /// </summary>
        public static string _query16(string _orderNo)
        {
            return "SELECT OD.UpcCode, OD.Qty, IFNULL((SELECT MAX(PSM.Is_VirtualItem) FROM tbl_product_store_master PSM " +
                   "WHERE PSM.Upc_Code = OD.UpcCode AND PSM.StoreID = OM.StoreID), 0) AS IsVirtual FROM tbl_order_detail OD " +
                   "INNER JOIN tbl_order_master OM ON OM.OrderNo = OD.OrderNo " +
                   "WHERE OD.OrderNo = " + SqlText(_orderNo);
        }

        /// <summary>
        /// Store search radius (miles) from the app master settings.
        /// </summary>
        public static string _qury20()
        {
            return "SELECT IFNULL(MilsDistance_For_StoreSearch, 0) AS MilsDistance_For_StoreSearch FROM tbl_app_master_setting LIMIT 1";
        }

        /// <summary>
        /// Sale time window of a category in a store for a week day (1 = Sunday).
        /// </summary>
        public static string _qury21(int _day, string _categoryID, string _storeID)
        {
            return "SELECT Time_Start, Time_End AS Time_end FROM tbl_item_sale_setting_details " +
                   "WHERE weekday = " + SqlText(_day.ToString(CultureInfo.InvariantCulture)) + " AND cat_id = " + SqlNumber(_categoryID) + " AND StoreID = " + SqlNumber(_storeID) + " LIMIT 1";
        }
    }
}
