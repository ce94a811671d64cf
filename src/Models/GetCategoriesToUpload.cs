/*
 * Pairs a POSID with a CategoryID, both as text.
 */
namespace Allarel.Models
{
    public class GetCategoriesToUpload
    {
        public string POSID { get; set; }
        public string CategoryID { get; set; }
    }
}
