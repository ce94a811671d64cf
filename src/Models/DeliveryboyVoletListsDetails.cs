/*
 * Response holding two DeliveryboyVoletDetalis lists, DeliveryboyVoletList and TrnsectionList,
 * plus status and message; neither list is initialized.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class DeliveryboyVoletListsDetails
    {
        public List<DeliveryboyVoletDetalis> DeliveryboyVoletList { get; set; }
        public string errorMessage { get; set; }
        public string status { get; set; }
        public List<DeliveryboyVoletDetalis> TrnsectionList { get; set; }
    }
}
