/*
 * Carries a secondary size's ID and name, a primary size name and an isDeleteSize flag, all as
 * strings.
 */
namespace Allarel.Models
{
    public class ReqMergeSizeAdmin
    {
        public string isDeleteSize { get; set; }
        public string primarysizename { get; set; }
        public string secondaryID { get; set; }
        public string secondarysizename { get; set; }
    }
}
