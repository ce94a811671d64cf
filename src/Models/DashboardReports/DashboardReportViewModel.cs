/*
 * View models that carry a store's dashboard figures from wherever they are computed to the page
 * that shows them. DashboardReportViewModel is the root and collects one store's headline counts
 * plus several lists of row models. Order and payment totals are defined once in
 * DashboardReportOrderPaymentModel and inherited by the process-status, month-comparison and
 * weekly rows, so these three share the same money columns. Category and brand rows each nest a
 * list of DashboardCategoryOrderReportModel line items. Every figure, counts and money included,
 * is held as a string, so any formatting is done before a value is assigned and these classes do
 * no arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models.DashboardReports
{
    /// <summary>
    /// Root model for one dashboard page. Its lists are never initialised here, so each one stays
    /// null until the code that fills the model assigns it.
    /// </summary>
    public class DashboardReportViewModel
    {
        public string Storename { get; set; }

        /// <summary>
        /// One row per process status, each carrying the inherited order and payment totals for
        /// that status.
        /// </summary>
        public List<DashboardProcessStatusReportModel> ProcessStatusList { get; set; }
        /// <summary>
        /// The three type lists below share one Type/Count pair shape and differ only in what they
        /// group by.
        /// </summary>
        public List<DashboardReportTypeModel> ProcessStatusTypes { get; set; }
        public List<DashboardReportTypeModel> PaymentTypes { get; set; }
        public List<DashboardReportTypeModel> OrderDetailTypes { get; set; }

        /// <summary>
        /// Catalogue totals are kept as text, ready to display, rather than as numbers.
        /// </summary>
        public string TotalCategory { get; set; }
        public string TotalBrand { get; set; }
        public string TotalProduct { get; set; }
        public string TotalTopPicProduct { get; set; }
        public string TotalOfferProduct { get; set; }
        public string TotalOnsaleProduct { get; set; }
        public string TotalFeatureProduct { get; set; }
        public string TotalCoupon { get; set; }

        /// <summary>
        /// Rows for comparing months; each row is labelled by the single MonthYear text field it
        /// inherits alongside the shared totals.
        /// </summary>
        public List<DashboardMonthComparisionReportModel> Last2MonthsData { get; set; }
        /// <summary>
        /// Weekly rows carry the year, month, week of month and week of year as separate text
        /// fields, so they can be grouped or labelled either way.
        /// </summary>
        public List<DashboardWeeklyReportModel> WeeklyReport { get; set; }
        public List<DashboardVisitorAskRequestModel> VisitorAskList { get; set; }
        public List<DashboardNewOrderReportModel> NewOrderList { get; set; }
        public List<DashboardCategoryReportModel> CategoryList { get; set; }
        public List<DashboardBrandReportModel> BrandList { get; set; }

    }


    /// <summary>
    /// Adds only a status label to the shared order and payment totals.
    /// </summary>
    public class DashboardProcessStatusReportModel : DashboardReportOrderPaymentModel
    {
        public string ProcessStatus { get; set; }
    }

    public class DashboardMonthComparisionReportModel : DashboardReportOrderPaymentModel
    {
        public string MonthYear { get; set; }
    }

    public class DashboardWeeklyReportModel : DashboardReportOrderPaymentModel
    {
        public string Year { get; set; }
        public string Month { get; set; }
        public string WeekOfMonth { get; set; }
        public string WeekOfYear { get; set; }
    }

    /// <summary>
    /// Generic label-and-count pair, with the count held as a string.
    /// </summary>
    public class DashboardReportTypeModel
    {
        public string Type { get; set; }
        public string Count { get; set; }
    }

    /// <summary>
    /// Base for every row that reports summed order money. Add a new total here and all three
    /// derived row types gain it.
    /// </summary>
    public class DashboardReportOrderPaymentModel
    {
        public string TotalOrders { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
        public string TotalDiscount { get; set; }
        public string TotalSelfPickupCharge { get; set; }
        public string TotalOrderTipAmount { get; set; }
        public string TotalOfferAmount { get; set; }
    }


    public class DashboardVisitorAskRequestModel
    {
        public string ImagePath { get; set; }
        public string ProductName { get; set; }
        public string TotalRecord { get; set; }
        public string TotalAskedQty { get; set; }
    }

    /// <summary>
    /// One recent order. Its money fields are kept separate from the shared base because this set
    /// includes a deposit total and a unit-price total instead of tip, self-pickup and offer
    /// totals.
    /// </summary>
    public class DashboardNewOrderReportModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string OrderDate { get; set; }
        public string OrderNo { get; set; }
        public string Pickup_Instructions { get; set; }
        public string Dropoff_Instructions { get; set; }
        public string ProcessStatus { get; set; }

        public string TotalUnitPrice { get; set; }
        public string TotalTaxAmount { get; set; }
        public string TotalDepositAmount { get; set; }
        public string TotalDeliveryCharge { get; set; }
        public string TotalDiscountAmount { get; set; }
        public string TotalPaymentAmount { get; set; }
        public string TotalCouponDiscount { get; set; }
        public string TotalDiscount { get; set; }
    }

    public class DashboardCategoryReportModel
    {
        public string CategoryImage { get; set; }
        public string CategoryName { get; set; }
        public string CategoryID { get; set; }
        public string TotalOrders { get; set; }
        /// <summary>
        /// The individual order lines counted for this category.
        /// </summary>
        public List<DashboardCategoryOrderReportModel> OrderList { get; set; }
    }

    /// <summary>
    /// One order line, reused by both the category rows and the brand rows.
    /// </summary>
    public class DashboardCategoryOrderReportModel
    {
        public string OrderID { get; set; }
        public string ProcessStatus { get; set; }

        public string Qty { get; set; }

        public string UnitPrice { get; set; }
        public string Tax_Amount { get; set; }
        public string Deposit_Amount { get; set; }
        public string Discount { get; set; }
        public string ItemTotalAmount { get; set; }

        public string OrderNo { get; set; }
        public string Product_Name { get; set; }
        public string ImagePath { get; set; }
    }

    public class DashboardBrandReportModel
    {
        public string BrandName { get; set; }
        public string BrandID { get; set; }

        public string TotalOrders { get; set; }
        public string TotalSales { get; set; }

        /// <summary>
        /// The same line-item shape as in the category rows, here grouped under a brand.
        /// </summary>
        public List<DashboardCategoryOrderReportModel> OrderList { get; set; }
    }
}
