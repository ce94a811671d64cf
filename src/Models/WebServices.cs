/*
 * Declares plain property bags for upload category configuration, along with an empty WebServices
 * class. None of them hold any logic; every field is a string.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Net.Http;


namespace Allarel.Models
{
    /// <summary>
    /// Pairs a store's category, identified by Id, PosId, StoreId and CategoryId, with an AllaRel
    /// category. It also carries its own response status and message fields.
    /// </summary>
    public class UploadDataConfig
    {
        public string Id { get; set; }
        public string PosId { get; set; }
        public string StoreId { get; set; }
        public string CategoryId { get; set; }
        public string IsBuyDown { get; set; }
        public string StoreName { get; set; }
        public string Category { get; set; }
        public string AllaRelCatid { get; set; }
        public string AllaRelCategory { get; set; }
        public string IsDeleted { get; set; }

        public string responseStatus { get; set; }
        public string responseMessage { get; set; }
    }

    /// <summary>
    /// Wraps a list of configurations together with one overall response status and message.
    /// </summary>
    public class ListUploadDataConfig
    {
        public List<UploadDataConfig> lst { get; set; }
        public string responseStatus { get; set; }
        public string responseMessage { get; set; }
    }

    public class GetUploadCategories
    { 
         public string CategoryId { get; set; }
         public string CategoryName { get; set; }
    }
        
    public class WebServices
    {
        public WebServices()
        {
        }


    }
}
