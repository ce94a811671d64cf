/*
 * Returns an upload's status, error message and the saved image path.
 */
namespace Allarel.Models
{
    public class returnUploadImagePath
    {
        public string errorMessage { get; set; }
        public string ImagePath { get; set; }
        public string status { get; set; }
    }
}
