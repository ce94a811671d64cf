/*
 * Describes one uploaded inventory row, and every field is a string, including price, quantity and
 * the islastLot and isVirtual flags, so callers must parse them.
 */
namespace Allarel.Models
{
    public class UploaInvDataIputist
    {
        public string brandname { get; set; }
        public string category { get; set; }
        public string islastLot { get; set; }
        public string isVirtual { get; set; }
        public string itemCode { get; set; }
        public string itemName { get; set; }
        public string itemsize { get; set; }
        public string salePrice { get; set; }
        public string stockQty { get; set; }
    }
}
