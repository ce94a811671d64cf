/*
 * Returns a list of mStoreMaster entries together with the status and errorMessage strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnStoreAdminDashboard
    {
        public List<mStoreMaster> _objStoreList { get; set; }
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
