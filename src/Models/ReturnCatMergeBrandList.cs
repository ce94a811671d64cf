/*
 * Pairs a category ID with its category name, both held as strings.
 */
namespace Allarel.Models
{
    public class ReturnCatMergeBrandList
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
    }
}
