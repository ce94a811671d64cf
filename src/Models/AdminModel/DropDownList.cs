/*
 * Response shapes for dropdown data: DropDownResponse<T> carries a status, a message and the item
 * list, and each of the four id/name classes holds one size, store, category or brand entry as
 * strings.
 */
using System.Collections.Generic;

namespace Allarel.Models.AdminModel
{
    public class ReturnDropdownList
    {
    }

    public class DropDownResponse<T>
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<T> _objDrpDownItems;
    }

    public class ReturnSize
    {
        public string sizeid { get; set; }
        public string sizename { get; set; }
    }

    public class ReturnStoreList
    {
        public string storeid { get; set; }
        public string storename { get; set; }
    }

    public class ReturnCategoryList
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
    }
    public class ReturnBrandList
    {
        public string brandid { get; set; }
        public string brandname { get; set; }
    }
}
