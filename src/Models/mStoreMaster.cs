/*
 * Describes a store record: name, POS ID, address with state and ZIP, contact email and mobile,
 * image, coordinates, status and creation date.
 */
namespace Allarel.Models
{
    public class mStoreMaster
    {
        public string State { get; set; }
        public string StateID { get; set; }
        public string StoreID { get; set; }
        public string StoreName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string CreateDate { get; set; }
        public string EmailID { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Latitude and Longititude are strings, so they must be parsed before any map or distance
        /// calculation.
        /// </summary>
        public string Latitude { get; set; }
        public string Longititude { get; set; }
        public string MobileNumber { get; set; }
        public string POSID { get; set; }
        public string Status { get; set; }
        public string ZipCode { get; set; }
    }
}
