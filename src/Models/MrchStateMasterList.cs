/*
 * MrchStateMasterList returns a list of MrchStateMaster and a list of payment terms on the
 * MrchResponceCommonCls base; each MrchPaymentTermMaster row also carries its own status and
 * errorMessage.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchPaymentTermMaster
    {
        public string PaymentTermID { get; set; }
        public string PaymentTermText { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
    }

    public class MrchStateMasterList:MrchResponceCommonCls
    {
        public List<MrchStateMaster> list { get; set; }
        public List<MrchPaymentTermMaster> PaymentTermlist { get; set; }

    }
}
