/*
 * Wraps a list of tax codes, each with an ID, code, percentage and description as text, in a
 * response that also carries status and errorMessage.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    //Response Parameter for Tax code master view
    public class ReturnTaxCode
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<TaxCodeMaster> objTaxCode { get; set; }
    }

    public class TaxCodeMaster
    {
        public string ID { get; set; }
        public string TaxCode { get; set; }
        public string Percentage { get; set; }
        public string Description { get; set; }
    }
}
