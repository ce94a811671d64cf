/*
 * Pairs a brand ID with its brand name, both held as strings.
 */
namespace Allarel.Models
{
    public class ReturnCatMergeBrandListBrand
    {
        public string brandid { get; set; }
        public string brandname { get; set; }
    }
}
