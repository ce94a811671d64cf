/*
 * Pairs a state's ID with its name, both held as strings.
 */
namespace Allarel.Models
{
    public class MrchStateMaster
    {
        public string StateID { get; set; }
        public string StateName { get; set; }
    }
}
