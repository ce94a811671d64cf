/*
 * Response wrapping a UserRights list, null until assigned, with status and message text.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class GetUserRightsResponse
    {
        public List<UserRights> ListUserRights { get; set; }
        public string message { get; set; }
        public string status { get; set; }
    }
}
