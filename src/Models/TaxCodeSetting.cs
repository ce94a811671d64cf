/*
 * Links a tax code to a store and category, returned as a list with status and errorMessage. Its
 * TaxCode and Percentage are its own strings, separate from any TaxCodeMaster instance.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class ReturnTaxCodesetting
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<TaxCodeSetting> objTaxCodesetting { get; set; }
    }

    public class TaxCodeSetting
    {
        public string ID { get; set; }
        public string TaxCode { get; set; }
        public string Percentage { get; set; }
        public string TaxCodeID { get; set; }
        public string StoreID { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
    }
}
