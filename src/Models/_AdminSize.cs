/*
 * Holds one size option with its ID, name and description, all as strings.
 */
namespace Allarel.Models
{
    public class _AdminSize
    {
        public string Description { get; set; }
        public string ID { get; set; }
        public string SizeName { get; set; }
    }
}
