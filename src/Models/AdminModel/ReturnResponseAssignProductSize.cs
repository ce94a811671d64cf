/*
 * Response envelope for assigning product sizes: a status, an error message and a list of
 * AssignProductSize records. Each record is a flat set of store, category, brand, product, size,
 * stock and price fields, with merge fields alongside, and carries its own status and errorMessage
 * separate from the envelope's. Every field is a string, including the ids, quantity and price, so
 * any numeric conversion happens outside these types.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models.AdminModel
{
    public class ReturnResponseAssignProductSize
    {
        public string status { get; set; }

        public string errorMessage { get; set; }

        public List<AssignProductSize> _objReturnList { get; set; }
    }

    public class AssignProductSize
    {
        public string StoreId { get; set; }
        public string categoryID { get; set; }
        public string brandid { get; set; }
        public string UpcCode { get; set; }
        public string CategoryName { get; set; }
        public string BrandName { get; set; }
        public string Size { get; set; }
        public string ProductName { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string mergeCategoryID { get; set; }
        public string mereBrandid { get; set; }
        public string mergesize { get; set; }
        public string IsnonBrandItem { get; set; }
        public string description { get; set; }
        public string stockQty { get; set; }
        public string salePrice { get; set; }
        public string ProductID { get; set; }
    }
}
