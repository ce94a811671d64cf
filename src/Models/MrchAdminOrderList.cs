/*
 * Carries a list of MrchAdminOrder items on top of MrchResponceCommonCls.
 */
using System.Collections.Generic;
using System.Web;

namespace Allarel.Models
{
    public class MrchAdminOrderList : MrchResponceCommonCls
    {
        public List<MrchAdminOrder> list { get; set; }
    
    }
}
