/*
 * Request and response in one object: callers set POSID, and GetUpdateData fills the other four
 * fields.
 */
namespace Allarel.Models
{
    public class GetUpdateMinutes
    {
        public string ErrorMessage { get; set; }
        public string POSID { get; set; }
        public string Status { get; set; }
        public string StoreID { get; set; }
        public string TimeForItemUpdate { get; set; }
    }
}
