/*
 * Pairs a size's ID with its size text, both held as strings.
 */
namespace Allarel.Models
{
    public class ReturnAdminMergeSizeList
    {
        public string size { get; set; }
        public string sizeid { get; set; }
    }
}
