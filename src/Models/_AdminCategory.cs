/*
 * Holds a category as edited in administration, with its description, image path, title and
 * display order, all as strings.
 */
namespace Allarel.Models
{
    public class _AdminCategory
    {
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Descripation { get; set; }
        public string DisplayOrder { get; set; }
        public string ImagePath { get; set; }
        public string Title { get; set; }
    }
}
