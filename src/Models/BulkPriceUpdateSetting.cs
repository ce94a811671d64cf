/*
 * Carries one bulk price setting as text fields, so Price and the other number-like values stay
 * strings until a caller parses them; nothing here validates or links them.
 */
using System;
using System.Web;

namespace Allarel.Models
{
    public class BulkPriceUpdateSetting
    {
        public string ID { get; set; }
        public string POSID { get; set; }
        public string Type { get; set; }
        public string EndWithValure { get; set; }
        public string StoreID { get; set; }
        public string Price { get; set; }
        public string StoreName { get; set; }
        public string PercentageType { get; set; }
        public string OprationType { get; set; }
    }
}
