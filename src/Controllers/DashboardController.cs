/*
 * Builds a store's dashboard from the ASP.NET session: both actions call GetDashboardReport, which
 * reads StoreID from the session and runs a fixed sequence of MySQL queries through one
 * MySqlHelper instance. Each query result is copied into one section of a
 * DashboardReportViewModel. Every value passes through Convert.ToString, so database nulls become
 * empty strings and number formatting is left to the views. Sections are filled independently, and
 * a section keeps whatever the model initializes it to when its query returns no rows. The
 * category and brand sections then run one extra query per listed item, so their top-five lists
 * must be filled before those loops run.
 */
using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using Allarel.Models.DashboardReports;

namespace Allarel.Controllers
{
    /// <summary>
    /// MVC controller whose two actions render the same dashboard model; the model is assembled on
    /// each request with no caching between requests.
    /// </summary>
    public class DashboardController : Controller
    {
        /// <summary>
        /// Renders the dashboard without checking the session's UserId. When the session holds no
        /// usable StoreID, the view receives an empty model rather than an error.
        /// </summary>
        public ActionResult Index()
        {
           // All data access happens inside GetDashboardReport, so this action only forwards its
           // result to the default view.
           DashboardReportViewModel model = GetDashboardReport();
            return View(model);
        }

        /// <summary>
        /// Same model as Index, but rendered only for a session that has a UserId; other requests
        /// go to the Home controller's Login action.
        /// </summary>
        public ActionResult Report()
        {
            // Only presence is tested: any non-null UserId value passes, and the value itself is
            // never read here.
            if (System.Web.HttpContext.Current.Session["UserId"] != null)
            {
                DashboardReportViewModel model = GetDashboardReport();
                return View(model);
            }
            else
            {
                    // The redirect happens before GetDashboardReport runs, so no query is issued
                    // for a session that has no UserId.
                    return RedirectToAction("Login", "Home");
            }
        }
        /// <summary>
        /// Public so both actions can share it. It returns an empty model when StoreID is missing
        /// or not an integer, or when no store row matches. Otherwise it runs 19 fixed queries plus
        /// up to five per listed category and five per listed brand.
        /// </summary>
        public DashboardReportViewModel GetDashboardReport()
        {
            // Convert.ToString turns a missing session entry into an empty string, so the TryParse
            // below rejects it instead of a null check being needed.
            string storeId = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);

            DashboardReportViewModel res = new DashboardReportViewModel();
            long parsedStoreId;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign. For example,
            // " 42 " parses to 42, while "42a" or an empty string fail and the empty model is
            // returned.
            if (!long.TryParse(storeId, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedStoreId))
            {
                return res;
            }
            // Re-formatting the parsed long means every query below is built from plain digits
            // (with an optional minus sign). In the example above, " 42 " becomes "42" before it
            // is concatenated into SQL.
            storeId = parsedStoreId.ToString(CultureInfo.InvariantCulture);
            // A single helper instance serves every query in this method; ds1 is reassigned after
            // each call rather than keeping the earlier results.
            MySqlHelper dbOpr = new MySqlHelper();
            string query = "SELECT StoreName FROM tbl_storemaster WHERE StoreID = " + storeId + ";";
            // Each result is read from Tables[0] only; the code expects the helper to return at
            // least one table for every query.
            DataSet ds1 = dbOpr.DataSet_return(query);
            // The store-name lookup gates everything else: with no matching store row, no other
            // section is queried and the model returned has only its defaults.
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // If several rows matched, the loop leaves the name from the last row.
                foreach (DataRow row in ds1.Tables[0].Rows)
                {
                    res.Storename = Convert.ToString(row["StoreName"]);
                }


                query = "SELECT ProcessStatus,COUNT(*) AS TotalOrders,SUM(Total_Payment_Amount) AS TotalPaymentAmount," +
                   "SUM(Total_Tax_Amount) AS TotalTaxAmount,SUM(Total_Delivery_Charge) AS TotalDeliveryCharge," +
                   "SUM(Total_Discount_Amount) AS TotalDiscountAmount,SUM(Total_Coupon_Discount) AS TotalCouponDiscount," +
                   "SUM(Total_Discount) AS TotalDiscount,SUM(Self_Pickup_Charge) AS TotalSelfPickupCharge,"+
                   "SUM(Order_Tip_Amount) AS TotalOrderTipAmount,SUM(OfferAmountTotal) AS TotalOfferAmount " +
                   "FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY ProcessStatus;";
                // One row per ProcessStatus holds the order count and the sums of each money
                // column. A SUM over only null values yields NULL, which is stored as an empty
                // string.
                ds1 = dbOpr.DataSet_return(query);
                // Each list is assigned only when rows exist, so a store with no orders leaves
                // ProcessStatusList as the model initializes it.
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardProcessStatusReportModel> resList = new List<DashboardProcessStatusReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardProcessStatusReportModel resItem = new DashboardProcessStatusReportModel();
                        resItem.ProcessStatus = Convert.ToString(row["ProcessStatus"]);
                        resItem.TotalOrders = Convert.ToString(row["TotalOrders"]);
                        resItem.TotalPaymentAmount = Convert.ToString(row["TotalPaymentAmount"]);
                        resItem.TotalTaxAmount = Convert.ToString(row["TotalTaxAmount"]);
                        resItem.TotalDeliveryCharge = Convert.ToString(row["TotalDeliveryCharge"]);
                        resItem.TotalDiscountAmount = Convert.ToString(row["TotalDiscountAmount"]);
                        resItem.TotalCouponDiscount = Convert.ToString(row["TotalCouponDiscount"]);
                        resItem.TotalDiscount = Convert.ToString(row["TotalDiscount"]);
                        resItem.TotalSelfPickupCharge = Convert.ToString(row["TotalSelfPickupCharge"]);
                        resItem.TotalOrderTipAmount = Convert.ToString(row["TotalOrderTipAmount"]);
                        resItem.TotalOfferAmount = Convert.ToString(row["TotalOfferAmount"]);
                        resList.Add(resItem);
                    }
                    res.ProcessStatusList = resList;
                }

                // Same grouping as the previous query, reduced to status and count so it fits the
                // generic Type/Count model also used for payment and order detail types.
                query = "SELECT ProcessStatus, COUNT(*) AS TotalOrders FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY ProcessStatus;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardReportTypeModel> resList = new List<DashboardReportTypeModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardReportTypeModel resItem = new DashboardReportTypeModel();
                        resItem.Type = Convert.ToString(row["ProcessStatus"]);
                        resItem.Count = Convert.ToString(row["TotalOrders"]);
                        resList.Add(resItem);
                    }
                    res.ProcessStatusTypes = resList;
                }

                // Orders are counted per Payment_Type. A null payment type forms its own group and
                // becomes an empty Type string.
                query = "SELECT Payment_Type, COUNT(*) AS TotalOrders FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY Payment_Type;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardReportTypeModel> resList = new List<DashboardReportTypeModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardReportTypeModel resItem = new DashboardReportTypeModel();
                        resItem.Type = Convert.ToString(row["Payment_Type"]);
                        resItem.Count = Convert.ToString(row["TotalOrders"]);
                        resList.Add(resItem);
                    }
                    res.PaymentTypes = resList;
                }

                // Orders are counted per Order_Detail_Type, in the same Type/Count shape as the
                // two lists above.
                query = "SELECT Order_Detail_Type, COUNT(*) AS TotalOrders FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY Order_Detail_Type;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardReportTypeModel> resList = new List<DashboardReportTypeModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardReportTypeModel resItem = new DashboardReportTypeModel();
                        resItem.Type = Convert.ToString(row["Order_Detail_Type"]);
                        resItem.Count = Convert.ToString(row["TotalOrders"]);
                        resList.Add(resItem);
                    }
                    res.OrderDetailTypes = resList;
                }

                // COUNT(*) per CategoryID returns one row per distinct category among this store's
                // products. The row count is the category total: products in categories 3, 3 and 7
                // give two rows, so "2".
                query = "SELECT COUNT(*) FROM tbl_product_store_master WHERE StoreID = " + storeId + " GROUP BY CategoryID";
                ds1 = dbOpr.DataSet_return(query);
                // No products means no rows, so TotalCategory stays unset rather than becoming
                // "0".
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    res.TotalCategory = ds1.Tables[0].Rows.Count.ToString();
                }

                // Same technique as the category total: the number of grouped rows is the number
                // of distinct BrandID values.
                query = "SELECT COUNT(*) FROM tbl_product_store_master WHERE StoreID = " + storeId + " GROUP BY BrandID";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    res.TotalBrand = ds1.Tables[0].Rows.Count.ToString();
                }

                // An ungrouped COUNT(*) always returns exactly one row, so this loop runs once and
                // stores "0" when the store has no active products.
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_product_store_master WHERE status =1 AND StoreID = " + storeId;
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalProduct = val;
                    }
                }

                // Counts only active products (Status = 1) that are flagged Is_Top_Pic; the result
                // is one row, read the same way as the total above.
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_product_store_master WHERE StoreID = " + storeId + " AND Status = 1 AND Is_Top_Pic = 1;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalTopPicProduct = val;
                    }
                }

                // Active products flagged Is_In_Offers, counted with the same single-row pattern.
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_product_store_master WHERE StoreID = " + storeId + " AND Status = 1 AND Is_In_Offers = 1;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalOfferProduct = val;
                    }
                }

                // Active products flagged Is_In_Sale, counted with the same single-row pattern.
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_product_store_master WHERE StoreID = " + storeId + " AND Status = 1 AND Is_In_Sale = 1;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalOnsaleProduct = val;
                    }
                }

                // Active products flagged Is_In_Feature, counted with the same single-row pattern.
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_product_store_master WHERE StoreID = " + storeId + " AND Status = 1 AND Is_In_Feature = 1;";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalFeatureProduct = val;
                    }
                }

                // Counts active coupons whose expiry date is strictly after the database server's
                // current date. A coupon that expires today is excluded because of the >
                // comparison on DATE().
                query = "SELECT COUNT(*) AS TotalRecords FROM tbl_coupon_master WHERE Status = 1 AND DATE(exp_Date_to) > CURDATE() AND StoreID = " + storeId + ";";
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        string val = Convert.ToString(row["TotalRecords"]);
                        res.TotalCoupon = val;
                    }
                }

                query = "SELECT DATE_FORMAT(Order_Date,'%M/%Y') AS MonthYear, DATE_FORMAT(Order_Date,'%Y%m') AS MonthYear_Opr,COUNT(*) AS TotalOrders,SUM(Total_Payment_Amount) AS TotalPaymentAmount,"+
                    "SUM(Total_Tax_Amount) AS TotalTaxAmount,SUM(Total_Delivery_Charge) AS TotalDeliveryCharge,SUM(Total_Discount_Amount) AS TotalDiscountAmount,"+
                    "SUM(Total_Coupon_Discount) AS TotalCouponDiscount,SUM(Total_Discount) AS TotalDiscount,SUM(Self_Pickup_Charge) AS TotalSelfPickupCharge,"+
                    "SUM(Order_Tip_Amount) AS TotalOrderTipAmount,SUM(OfferAmountTotal) AS TotalOfferAmount "+
                    "FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY MonthYear_Opr ORDER BY MonthYear_Opr DESC Limit 2;";
                // Groups are keyed on the numeric year-month string from '%Y%m', which sorts in
                // time order; the '%M/%Y' text is only the display label. The list holds the two
                // most recent months that have orders, newest first, and those months need not be
                // consecutive.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Both months carry the same aggregates as the per-status summary, so a view
                    // can compare them field by field.
                    List<DashboardMonthComparisionReportModel> resList = new List<DashboardMonthComparisionReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardMonthComparisionReportModel resItem = new DashboardMonthComparisionReportModel();
                        resItem.MonthYear = Convert.ToString(row["MonthYear"]);
                        resItem.TotalOrders = Convert.ToString(row["TotalOrders"]);
                        resItem.TotalPaymentAmount = Convert.ToString(row["TotalPaymentAmount"]);
                        resItem.TotalTaxAmount = Convert.ToString(row["TotalTaxAmount"]);
                        resItem.TotalDeliveryCharge = Convert.ToString(row["TotalDeliveryCharge"]);
                        resItem.TotalDiscountAmount = Convert.ToString(row["TotalDiscountAmount"]);
                        resItem.TotalCouponDiscount = Convert.ToString(row["TotalCouponDiscount"]);
                        resItem.TotalDiscount = Convert.ToString(row["TotalDiscount"]);
                        resItem.TotalSelfPickupCharge = Convert.ToString(row["TotalSelfPickupCharge"]);
                        resItem.TotalOrderTipAmount = Convert.ToString(row["TotalOrderTipAmount"]);
                        resItem.TotalOfferAmount = Convert.ToString(row["TotalOfferAmount"]);
                        resList.Add(resItem);
                    }
                    // This holds fewer than two entries when the store has orders in only one
                    // month.
                    res.Last2MonthsData = resList;
                }

                query = "SELECT YEAR(order_date) AS year_of_date,WEEKOFYEAR(order_date) AS week_of_year,COUNT(*) AS TotalOrders,SUM(Total_Payment_Amount) AS TotalPaymentAmount,"+
                    "SUM(Total_Tax_Amount) AS TotalTaxAmount,SUM(Total_Delivery_Charge) AS TotalDeliveryCharge,SUM(Total_Discount_Amount) AS TotalDiscountAmount,"+
                    "SUM(Total_Coupon_Discount) AS TotalCouponDiscount,SUM(Total_Discount) AS TotalDiscount,SUM(Self_Pickup_Charge) AS TotalSelfPickupCharge,"+
                    "SUM(Order_Tip_Amount) AS TotalOrderTipAmount,SUM(OfferAmountTotal) AS TotalOfferAmount "+
                    "FROM tbl_order_master WHERE StoreID = " + storeId + " GROUP BY year_of_date, week_of_year ORDER BY year_of_date DESC, week_of_year DESC Limit 10;";
                // Groups by year and week number and keeps the ten most recent groups that have
                // orders. Weeks with no orders produce no row, so the ten need not be consecutive.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Year and week are kept as separate strings; no date is rebuilt from them
                    // here.
                    List<DashboardWeeklyReportModel> resList = new List<DashboardWeeklyReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardWeeklyReportModel resItem = new DashboardWeeklyReportModel();
                        resItem.Year = Convert.ToString(row["year_of_date"]);
                        resItem.WeekOfYear = Convert.ToString(row["week_of_year"]);
                        resItem.TotalOrders = Convert.ToString(row["TotalOrders"]);
                        resItem.TotalPaymentAmount = Convert.ToString(row["TotalPaymentAmount"]);
                        resItem.TotalTaxAmount = Convert.ToString(row["TotalTaxAmount"]);
                        resItem.TotalDeliveryCharge = Convert.ToString(row["TotalDeliveryCharge"]);
                        resItem.TotalDiscountAmount = Convert.ToString(row["TotalDiscountAmount"]);
                        resItem.TotalCouponDiscount = Convert.ToString(row["TotalCouponDiscount"]);
                        resItem.TotalDiscount = Convert.ToString(row["TotalDiscount"]);
                        resItem.TotalSelfPickupCharge = Convert.ToString(row["TotalSelfPickupCharge"]);
                        resItem.TotalOrderTipAmount = Convert.ToString(row["TotalOrderTipAmount"]);
                        resItem.TotalOfferAmount = Convert.ToString(row["TotalOfferAmount"]);
                        resList.Add(resItem);
                    }
                    // The query sorts newest first so that LIMIT keeps the latest weeks; reversing
                    // then orders the stored list from oldest to newest.
                    resList.Reverse();
                    res.WeeklyReport = resList;
                }

                query = "SELECT PM.Product_Name, PM.ImagePath, COUNT(*) AS TotalRecord, SUM(AskQty) AS TotalAskedQty FROM ask_to_seller ATS INNER JOIN "+
                    "tbl_product_store_master PSM ON PSM.ProductStoreId = ATS.ProductStoreId INNER JOIN tbl_product_master PM ON PM.ProductId = PSM.ProductId "+
                    "WHERE PSM.StoreId = " + storeId + " GROUP BY Product_Name, ImagePath ORDER BY TotalAskedQty DESC";
                // Buyer requests from ask_to_seller are grouped per product name and image,
                // counting request rows and summing AskQty. The list is sorted by the summed
                // quantity, highest first, with no row limit.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Both joins are INNER, so requests whose store product or product master row
                    // is missing are left out.
                    List<DashboardVisitorAskRequestModel> resList = new List<DashboardVisitorAskRequestModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardVisitorAskRequestModel resItem = new DashboardVisitorAskRequestModel();
                        resItem.ImagePath= Convert.ToString(row["ImagePath"]);
                        resItem.ProductName = Convert.ToString(row["Product_Name"]);
                        resItem.TotalRecord = Convert.ToString(row["TotalRecord"]);
                        resItem.TotalAskedQty = Convert.ToString(row["TotalAskedQty"]);
                        resList.Add(resItem);
                    }
                    // TotalRecord is the number of requests and TotalAskedQty the quantity summed
                    // across them; two requests for 3 and 5 units give "2" and "8".
                    res.VisitorAskList = resList;
                }

                query = "SELECT CM.First_Name,CM.Last_Name,DATE_FORMAT(OM.Order_Date, '%m/%d/%Y') AS OrderDate,OM.OrderNo,OM.Pickup_Instructions,OM.Dropoff_Instructions,"+
                    "ProcessStatus,Total_Unit_Price,Total_Tax_Amount,Total_Deposit_Amount,Total_Delivery_Charge,Total_Discount_Amount,"+
                    "Total_Payment_Amount,Total_Coupon_Discount,Total_Discount "+
                    "FROM tbl_order_master OM LEFT JOIN tbl_customer_master CM ON OM.CustomerID = CM.CustomerID WHERE OM.StoreID = " + storeId + " ORDER BY OM.Order_Date DESC Limit 5;";
                // Returns the five latest orders by Order_Date. The LEFT JOIN keeps orders with no
                // matching customer, whose names then become empty strings.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // OrderDate is already formatted by the database as month/day/year text, so no
                    // culture-dependent date conversion happens here.
                    List<DashboardNewOrderReportModel> resList = new List<DashboardNewOrderReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardNewOrderReportModel resItem = new DashboardNewOrderReportModel();
                        resItem.FirstName = Convert.ToString(row["First_Name"]);
                        resItem.LastName = Convert.ToString(row["Last_Name"]);
                        resItem.OrderDate = Convert.ToString(row["OrderDate"]);
                        resItem.OrderNo = Convert.ToString(row["OrderNo"]);
                        resItem.Pickup_Instructions = Convert.ToString(row["Pickup_Instructions"]);
                        resItem.Dropoff_Instructions = Convert.ToString(row["Dropoff_Instructions"]);
                        resItem.ProcessStatus = Convert.ToString(row["ProcessStatus"]);
                        resItem.TotalUnitPrice = Convert.ToString(row["Total_Unit_Price"]);
                        resItem.TotalTaxAmount = Convert.ToString(row["Total_Tax_Amount"]);
                        resItem.TotalDepositAmount = Convert.ToString(row["Total_Deposit_Amount"]);
                        resItem.TotalDeliveryCharge = Convert.ToString(row["Total_Delivery_Charge"]);
                        resItem.TotalDiscountAmount = Convert.ToString(row["Total_Discount_Amount"]);
                        resItem.TotalPaymentAmount = Convert.ToString(row["Total_Payment_Amount"]);
                        resItem.TotalCouponDiscount = Convert.ToString(row["Total_Coupon_Discount"]);
                        resItem.TotalDiscount = Convert.ToString(row["Total_Discount"]);
                        resList.Add(resItem);
                    }
                    // Order amounts are copied one to one from the order row, not recomputed from
                    // order lines.
                    res.NewOrderList = resList;
                }

                // Order by Category
                query = "SELECT CM.ImagePath AS CategoryImage, CM.CategoryId, CM.Category_Name, SUM(OD.qty * OD.UnitPrice) AS TotalSales, COUNT(*) AS TotalOrders "+
                    "FROM tbl_order_detail OD INNER JOIN tbl_category_master CM ON CM.CategoryID = OD.CategoryID "+
                    "INNER JOIN tbl_order_master OM ON OM.OrderID = OD.OrderID "+
                    "WHERE OM.StoreID = " + storeId + " GROUP BY CategoryImage, Category_Name, CM.CategoryID ORDER BY TotalSales DESC LIMIT 5;";
                // Takes the top five categories by summed qty × UnitPrice over this store's order
                // lines; TotalOrders counts order lines, not distinct orders. Only image, name, id
                // and line count are copied into the model.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardCategoryReportModel> resList = new List<DashboardCategoryReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardCategoryReportModel resItem = new DashboardCategoryReportModel();
                        resItem.CategoryImage = Convert.ToString(row["CategoryImage"]);
                        resItem.CategoryName = Convert.ToString(row["Category_Name"]);
                        // The SELECT returns CM.CategoryId, and DataRow lookup by name falls back
                        // to a case-insensitive match, so "CategoryID" finds that column.
                        resItem.CategoryID = Convert.ToString(row["CategoryID"]);
                        resItem.TotalOrders = Convert.ToString(row["TotalOrders"]);
                        resList.Add(resItem);
                    }
                    res.CategoryList = resList;
                }

                // This runs after CategoryList is filled, because each category's id feeds a
                // second query.
                if (res.CategoryList != null && res.CategoryList.Any())
                {
                    foreach (DashboardCategoryReportModel item in res.CategoryList)
                    {
                        // The list is created before querying, so a category with no matching
                        // lines still gets an empty list instead of a missing one.
                        item.OrderList = new List<DashboardCategoryOrderReportModel>();
                        query = "SELECT OD.OrderID,OM.ProcessStatus,Qty,UnitPrice,Tax_Amount,Deposit_Amount,Discount,ItemTotalAmount,OM.OrderNo,PM.Product_Name,PM.ImagePath "+
                            "FROM tbl_order_detail OD INNER JOIN tbl_order_master OM ON OM.OrderID = OD.OrderID "+
                            "LEFT JOIN tbl_product_master PM ON OD.ProductId = PM.ProductId "+
                            "WHERE OM.StoreID = " + storeId + "  AND OD.CategoryID = " + item.CategoryID + " ORDER BY Item_Order_Date DESC LIMIT 5;";
                        // Loads this category's five most recent order lines by Item_Order_Date.
                        // The id comes from the previous result and is concatenated into the SQL
                        // as text.
                        ds1 = dbOpr.DataSet_return(query);
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            // The LEFT JOIN on product master keeps lines whose product row is
                            // missing, with an empty name and image.
                            foreach (DataRow row in ds1.Tables[0].Rows)
                            {
                                DashboardCategoryOrderReportModel resItem = new DashboardCategoryOrderReportModel();
                                resItem.OrderID = Convert.ToString(row["OrderID"]);
                                resItem.ProcessStatus = Convert.ToString(row["ProcessStatus"]);
                                resItem.Qty = Convert.ToString(row["Qty"]);
                                resItem.UnitPrice = Convert.ToString(row["UnitPrice"]);
                                resItem.Tax_Amount = Convert.ToString(row["Tax_Amount"]);
                                resItem.Deposit_Amount = Convert.ToString(row["Deposit_Amount"]);
                                resItem.Discount = Convert.ToString(row["Discount"]);
                                resItem.ItemTotalAmount = Convert.ToString(row["ItemTotalAmount"]);
                                resItem.OrderNo = Convert.ToString(row["OrderNo"]);
                                resItem.Product_Name = Convert.ToString(row["Product_Name"]);
                                resItem.ImagePath = Convert.ToString(row["ImagePath"]);
                                item.OrderList.Add(resItem);
                            }
                        }
                    }
                }

                // Order by Brands
                query = "SELECT BM.BrandID,BM.BrandName,SUM(OD.qty * OD.UnitPrice) AS TotalSales,COUNT(*) AS TotalOrders "+
                    "FROM tbl_order_detail OD INNER JOIN tbl_brand_masterr BM ON BM.BrandID = OD.BrandID "+
                    "INNER JOIN tbl_order_master OM ON OM.OrderID = OD.OrderID "+
                    "WHERE OM.StoreID = " + storeId + " GROUP BY BrandID, BrandName ORDER BY TotalSales DESC LIMIT 5;";
                // Takes the top five brands by summed qty × UnitPrice, with TotalOrders again
                // counting order lines. Unlike categories, TotalSales is copied into the model.
                ds1 = dbOpr.DataSet_return(query);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    List<DashboardBrandReportModel> resList = new List<DashboardBrandReportModel>();
                    foreach (DataRow row in ds1.Tables[0].Rows)
                    {
                        DashboardBrandReportModel resItem = new DashboardBrandReportModel();
                        resItem.BrandName = Convert.ToString(row["BrandName"]);
                        resItem.BrandID = Convert.ToString(row["BrandID"]);
                        resItem.TotalOrders = Convert.ToString(row["TotalOrders"]);
                        resItem.TotalSales = Convert.ToString(row["TotalSales"]);
                        resList.Add(resItem);
                    }
                    // Assigned only when at least one order line joins to a brand row; otherwise
                    // BrandList keeps its initial value and the next block is skipped.
                    res.BrandList = resList;
                }

                // Mirrors the category loop: up to five extra queries, one per listed brand.
                if (res.BrandList != null && res.BrandList.Any())
                {
                    foreach (DashboardBrandReportModel item in res.BrandList)
                    {
                        // Brand lines reuse the category line model, because both queries return
                        // the same columns.
                        item.OrderList = new List<DashboardCategoryOrderReportModel>();
                        query = "SELECT OD.OrderID,OM.ProcessStatus,Qty,UnitPrice,Tax_Amount,Deposit_Amount,Discount,ItemTotalAmount,OM.OrderNo,PM.Product_Name,PM.ImagePath "+
                            "FROM tbl_order_detail OD INNER JOIN tbl_order_master OM ON OM.OrderID = OD.OrderID "+
                            "LEFT JOIN tbl_product_master PM ON OD.ProductId = PM.ProductId "+
                            "WHERE OM.StoreID = " + storeId + "  AND OD.BrandId = " + item.BrandID + " ORDER BY Item_Order_Date DESC LIMIT 5;";
                        // Same line query as for categories, filtered on OD.BrandId instead of
                        // CategoryID, with the five newest lines per brand.
                        ds1 = dbOpr.DataSet_return(query);
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in ds1.Tables[0].Rows)
                            {
                                DashboardCategoryOrderReportModel resItem = new DashboardCategoryOrderReportModel();
                                resItem.OrderID = Convert.ToString(row["OrderID"]);
                                resItem.ProcessStatus = Convert.ToString(row["ProcessStatus"]);
                                resItem.Qty = Convert.ToString(row["Qty"]);
                                resItem.UnitPrice = Convert.ToString(row["UnitPrice"]);
                                resItem.Tax_Amount = Convert.ToString(row["Tax_Amount"]);
                                resItem.Deposit_Amount = Convert.ToString(row["Deposit_Amount"]);
                                resItem.Discount = Convert.ToString(row["Discount"]);
                                resItem.ItemTotalAmount = Convert.ToString(row["ItemTotalAmount"]);
                                resItem.OrderNo = Convert.ToString(row["OrderNo"]);
                                resItem.Product_Name = Convert.ToString(row["Product_Name"]);
                                resItem.ImagePath = Convert.ToString(row["ImagePath"]);
                                item.OrderList.Add(resItem);
                            }
                        }
                    }
                }

            }

            // Sections whose queries returned no rows keep their initial values, so callers and
            // views must handle partly filled models.
            return res;
        }
    }
}
