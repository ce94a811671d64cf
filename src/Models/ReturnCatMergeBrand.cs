/*
 * Returns a list of category ID and category name pairs together with the status and errorMessage
 * strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnCatMergeBrand
    {
        public string errorMessage { get; set; }
        public List<ReturnCatMergeBrandList> objReturnList { get; set; }
        public string status { get; set; }
    }
}
