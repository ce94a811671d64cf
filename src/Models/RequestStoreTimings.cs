/*
 * Carries a store's sale time rules: a request holds a storeid and a list of per-weekday windows,
 * and the response holds only status and errorMessage.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class SaleTimeSetting
    {
        public string catid { get; set; }
        public string weekday { get; set; }
        public string starttime { get; set; }
        public string endtime { get; set; }
        public string id { get; set; }
        public string storeid { get; set; }
    }

    public class ResponseSaleTimeSetting
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
    }

    //Request Parameters
    public class RequestStoreTimings
    {
        public string storeid { get; set; }
        /// <summary>
        /// The list is null until assigned.
        /// </summary>
        public List<SaleTimeSetting> objSaleTimeList { get; set; }
    }
}
