/*
 * Returns a list of Adminfaqs entries together with status and errormsg strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class RootAdminFAQ
    {
        public List<Adminfaqs> _objReturn { get; set; }
        public string errormsg { get; set; }
        public string status { get; set; }
    }
}
