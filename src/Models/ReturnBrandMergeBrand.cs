/*
 * Returns a list of brand ID and brand name pairs together with the status and errorMessage
 * strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnBrandMergeBrand
    {
        public string errorMessage { get; set; }
        public List<ReturnCatMergeBrandListBrand> objReturnList { get; set; }
        public string status { get; set; }
    }
}
