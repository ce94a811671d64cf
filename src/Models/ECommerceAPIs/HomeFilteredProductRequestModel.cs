/*
 * Extends the filter lookup request with nullable paging, a caller location and a sort key, so one
 * request can both filter and page the home product list.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class HomeFilteredProductRequestModel : FilterLookupRequestModel
    {
        public int? PageNo { get; set; }
        public int? PageSize { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Sortby { get; set; }

    }
}
