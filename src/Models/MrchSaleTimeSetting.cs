/*
 * InputSaleTimeSetting carries a store id, catid, a status and error message, and a list of
 * MrchSaleTimeSetting entries, each giving a weekday, a start and end time and an id, all as
 * strings.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchSaleTimeSetting
    {
        public string weekday { get; set; }
        /// <summary>
        /// Times are plain strings; no format or start-before-end rule is checked here.
        /// </summary>
        public string starttime { get; set; }
        public string endtime { get; set; }
        public string id { get; set; }
    }

    public class InputSaleTimeSetting
    {
        public string StoreID { get; set; }
        public string catid { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public List<MrchSaleTimeSetting> _objSaleTimeList { get; set; }
    }
}
