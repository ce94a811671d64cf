/*
 * The on-sale request reuses the top-selling request unchanged, while the result extends the
 * top-selling product row with flat and percentage discounts and an expiry field.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class OnSaleProductRequestModel : TopSellingProductRequestModel
    {

    }

    public class OnSaleProductResultModel : TopSellingProductResultModel
    {
        public string Discount_Flat { get; set; }
        public string Discount_Percentage { get; set; }
        public string Exp_Date_To { get; set; }
    }
}
