/*
 * Enum with one member whose value is explicitly 4, so casting it gives 4.
 */
namespace Allarel.Models
{
    public enum ItemListType
    {
        CategoryWiseItemRemoveScreenFood = 4
    }
}
