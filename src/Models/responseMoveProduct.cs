/*
 * Reports a product move's status and error message, with the moved ids, category and brand each
 * as a single string.
 */
namespace Allarel.Models
{
    public class responseMoveProduct
    {
        public string errorMessage { get; set; }
        public string status { get; set; }
        public string ids { get; set; }
        public string cat { get; set; }
        public string brand { get; set; }
    }
}
