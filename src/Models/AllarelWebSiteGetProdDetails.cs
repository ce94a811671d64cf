/*
 * Carries a list of product IDs together with latitude, longitude, a store ID and a
 * ShowOtherStores flag.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class AllarelWebSiteGetProdDetails
    {
        public List<AllarelWebSiteGetProdDetailsIdList> _objProdList { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public bool ShowOtherStores { get; set; }
        public string StoreID { get; set; }
    }
}
