/*
 * Three string-only shapes for tax codes: MrchReturnTaxCode wraps a status, an error message and a
 * list of MrchTaxCodeMaster rows; MrchTaxCodeMaster holds one code with its percentage and
 * description; Mrchtaxcodein carries only the store, the credential fields and an Id.
 */
using System.Collections.Generic;
using System.Web;


namespace Allarel.Models
{
    public class MrchReturnTaxCode
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<MrchTaxCodeMaster> objTaxCode { get; set; }
    }

    public class MrchTaxCodeMaster
    {
        public string StoreID { get; set; }
        public string ID { get; set; }
        public string TaxCode { get; set; }
        public string Percentage { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Each row also carries AppKey, AuthKey and AuthToken, so one type holds both tax data and
        /// the credential fields.
        /// </summary>
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }

    }

    public class Mrchtaxcodein
    {
        public string StoreID { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string AuthToken { get; set; }
        
        public string Id { get; set; }
    }
    
}
