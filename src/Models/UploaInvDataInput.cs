/*
 * Carries one inventory upload request: a list of item rows plus the POS, slot and store
 * identifiers, all as text.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class UploaInvDataInput
    {
        public List<UploaInvDataIputist> _objItemList { get; set; }
        public string POSID { get; set; }
        public string slotNumber { get; set; }
        public string StoreID { get; set; }
    }
}
