/*
 * Carries product search filters into BL_Searching_Product.GetProductList, and carries each
 * matching product back out in the same fields.
 */
using System.Web;

namespace Allarel.BL.AdminPanel
{
    public class RequestSearchProduct
    {
        /// <summary>
        /// StoreID is neither read nor filled by GetProductList.
        /// </summary>
        public string StoreID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryID { get; set; }
        public string BrandName { get; set; }
        public string BrandID { get; set; }
        public string ItemName { get; set; }
        public string UpcCode { get; set; }
        public string Size { get; set; }
        public string Image { get; set; }
        public string Date { get; set; }
        public string ProductID { get; set; }
    }
}
