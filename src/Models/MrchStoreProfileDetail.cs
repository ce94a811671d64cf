/*
 * Pairs a store detail profile with its user profile on the common response base.
 */
using System.Web;

namespace Allarel.Models
{
    public class MrchStoreProfileDetail: MrchResponceCommonCls
    {
        public MrchUpateStoreDetailProfile StoreDetail { get; set; }
        public MrchUpateStoreUserProfile StoreUserDetail { get; set; }
    }
}
