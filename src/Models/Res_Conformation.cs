/*
 * Defines small result and lookup shapes; ReturnConformation is the base from which the order list
 * and sales report models inherit Status and ErrorMsg.
 */
using System.Web;

namespace Allarel.Models
{
    public class ReturnConformation
    {
        public string Status { get; set; }
        public string ErrorMsg { get; set; }
    }

    public class TempCat
    {
        public string catName { get; set; }
        public string catID { get; set; }
    }

    public class TempBrand
    {
        public string brandID { get; set; }
        public string catID { get; set; }
        public string brandName { get; set; }
    }

    /// <summary>
    /// DropDownBrand holds the same brand ID and name as TempBrand, without its catID.
    /// </summary>
    public class DropDownBrand
    {
        public string brandID { get; set; }
        public string brandName { get; set; }
    }




    public class ForgetPasswordModel
    {
        public string EmailID { get; set; }
        public string Password { get; set; }
    }
}
