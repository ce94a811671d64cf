/*
 * Carries an UpateStoreDetailProfile and an UpateStoreUserProfile together in one object.
 */
namespace Allarel.Models
{
    public class StoreProfileDetail
    {
        public UpateStoreDetailProfile StoreDetail { get; set; }
        public UpateStoreUserProfile StoreUserDetail { get; set; }
    }
}
