/*
 * Describes inventory update totals for a POSID and StoreID, with every count and the timestamp
 * kept as strings. MrchInventoryUpdateInfo holds a list of MrchInventoryUpdateDetail, and each
 * detail holds a list of MrchInventoryUpdateInfo, so the two types can nest into each other to any
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchInventoryUpdateInfo
    {
        public string POSID { get; set; }
        public string StoreID { get; set; }
        public string TotalNewAded { get; set; }
        public string TotalUpated { get; set; }
        public string TotalRecors { get; set; }
        public string TotalVirtual { get; set; }
        /// <summary>
        /// Stored as text, so any date format or parsing is left to the code that reads it.
        /// </summary>
        public string DateTime { get; set; }
        public string TotalAded { get; set; }
        public List<MrchInventoryUpdateDetail> list { get; set; }
    }
    public class MrchInventoryUpdateDetail
    {
      
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<MrchInventoryUpdateInfo> list { get; set; }
    }
}
