/*
 * Holds one FAQ entry's question, answer, ID, serial number and status, plus a search field.
 */
namespace Allarel.Models
{
    public class Adminfaqs
    {
        public string Answers { get; set; }
        public string QueID { get; set; }
        public string Questions { get; set; }
        public string search { get; set; }
        public string SrNo { get; set; }
        public string Status { get; set; }
    }
}
