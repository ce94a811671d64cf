namespace Allarel.Models
{
    /// <summary>
    /// Imported with "using static" by StoreController.5.cs; nothing of it is called there.
    /// </summary>
    public static class CommonMethodClass
    {
    }
}
