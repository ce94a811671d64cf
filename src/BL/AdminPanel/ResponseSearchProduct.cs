/*
 * Carries a search reply back to the caller: a status, an error message and a list of
 * RequestSearchProduct items.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.BL.AdminPanel
{
    public class ResponseSearchProduct
    {
        public string errorMessage { get; set; }
        public string status { get; set; }
        public List<RequestSearchProduct> _objReturn { get; set; }
    }
}
