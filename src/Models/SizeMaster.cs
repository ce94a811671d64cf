/*
 * Pairs a size text with its ID, both kept as strings.
 */
namespace Allarel.Models
{
    public class SizeMaster
    {
        public string Id { get; set; }
        public string Size { get; set; }
    }
}
