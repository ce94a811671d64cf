/*
 * Response carrying the path of a sale flyer PDF, with the base fields coming from
 * ResponseConform.
 */
using System.Web;

namespace Allarel.Models.ECommerceAPIs
{
    public class SaleFlyerResponseModel : ResponseConform
    {
        public string SalFlyerPdfPath { get; set; }
    }
}
