/*
 * Returns three ItemsWebSite lists (the product list, relevant products and other-store products)
 * together with the status and errorMessage strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnProductListWebsite
    {
        public List<ItemsWebSite> _objOtherStoreProductList { get; set; }
        public List<ItemsWebSite> _objProductList { get; set; }
        public List<ItemsWebSite> _objRelevantProductList { get; set; }
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
