/*
 * Carries a single size value as text, with no other data.
 */
namespace Allarel.Models
{
    public class SearchSize_ListDetails
    {
        public string Size { get; set; }
    }
}
