/*
 * Defines two plain product shapes: an edit view keyed by a numeric ProductID and a fuller item
 * description keyed by a string ItemID.
 */
using System.Web;

namespace Allarel.Models
{
    public class EditProductDetails
    {
        /// <summary>
        /// ProductID is a long, unlike the string IDs elsewhere, so an unset value reads as 0
        /// rather than null.
        /// </summary>
        public long ProductID { get; set; }
        public string Name { get; set; }
        public string CateName { get; set; }
        public string BrandName { get; set; }
        public string Size { get; set; }
        public string UPC { get; set; }
    }

    public class ItemDetails
    {
        public string ItemID { get; set; }
        public string UPC { get; set; }
        public string Item_Name { get; set; }
        public string Category_Name { get; set; }
        public string Manufacture_Name { get; set; }
        public string Brand_Name { get; set; }
        public string UOM { get; set; }
        public string Case_Size { get; set; }
        public string Size { get; set; }
        public string Unit_Type { get; set; }
        public string Unit_Volume { get; set; }
        public string Manufact_In { get; set; }
        public string Quantity { get; set; }
    }
}
