/*
 * Carries a category ID, a first brand ID, a merge brand ID and an isDeleteMergeBrand flag, all as
 * strings.
 */
namespace Allarel.Models
{
    public class RequestBrandMerge
    {
        public string categoryid { get; set; }
        public string firstBrandId { get; set; }
        public string isDeleteMergeBrand { get; set; }
        public string MergeBrandID { get; set; }
    }
}
