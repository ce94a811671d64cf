/*
 * Holds category records as strings, one per MrchCategoryMaster, and a list wrapper that extends
 * MrchResponceCommonCls.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchCategoryMaster
    {
        public string CategoryID { get; set; }
        public string Category_Name { get; set; }
        public string Small_Description { get; set; }
        /// <summary>
        /// status and errorMessage sit on each category record itself, not only on the list
        /// wrapper.
        /// </summary>
        public string status { get; set; }
        public string errorMessage { get; set; }
    }

    public class MrchCategoryMasterList : MrchResponceCommonCls
    {
        public List<MrchCategoryMaster> list { get; set; }
    }
}
