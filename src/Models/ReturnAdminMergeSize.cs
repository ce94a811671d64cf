/*
 * Returns two lists, item size details and size text with ID pairs, together with the status and
 * errorMessage strings.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class ReturnAdminMergeSize
    {
        public List<RequestSelectedSizeDetails> _objlist { get; set; }
        public string errorMessage { get; set; }
        public List<ReturnAdminMergeSizeList> objReturnList { get; set; }
        public string status { get; set; }
    }
}
