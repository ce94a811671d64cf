/*
 * Response for tax code settings that can return three lists at once: settings that link a tax
 * code to a category, the plain MrchTaxCodeMaster rows and the MrchCategoryMaster categories.
 * MrchTaxCodeSetting keeps both TaxCodeID and the TaxCode text with its Percentage, plus
 * CategoryID and CategoryName, so a row can be shown without looking anything up in the other two
 * lists.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchReturnTaxCodesetting
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<MrchTaxCodeSetting> objTaxCodesetting { get; set; }
        public List<MrchTaxCodeMaster> objTaxCode { get; set; }
        public List<MrchCategoryMaster> objCategorylist { get; set; }
       
    }

    public class MrchTaxCodeSetting
    {
        public string ID { get; set; }
        public string TaxCode { get; set; }
        public string Percentage { get; set; }
        public string TaxCodeID { get; set; }
        public string StoreID { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }
    }
}
