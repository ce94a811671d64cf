/*
 * Response wrapping a RegisterationDEtails list, which starts as null, with status and
 * errormessage text.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class GetRegDetails
    {
        public string errormessage { get; set; }
        public List<RegisterationDEtails> ListRegDetails { get; set; }
        public string status { get; set; }
    }
}
