/*
 * Returns a list of _AdminCategory entries together with the usual status and errorMessage
 * strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnAdminCategory
    {
        public List<_AdminCategory> _objCatList { get; set; }
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
