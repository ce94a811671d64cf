/*
 * Holds only a status and an errorMessage string, the usual outcome pair.
 */
namespace Allarel.Models
{
    public class RequestUpdateSize
    {
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
