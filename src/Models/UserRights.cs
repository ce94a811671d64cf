/*
 * Holds one menu entry of a user's rights, with its menu ID, parent ID, rank, icon, type and URL,
 * all of them kept as strings.
 */
namespace Allarel.Models
{
    public class UserRights
    {
        public string Icon { get; set; }
        public string Id { get; set; }
        public string MenuId { get; set; }
        public string MenuName { get; set; }
        public string ParentId { get; set; }
        public string Rank { get; set; }
        public string StoreAdmin { get; set; }
        public string Type { get; set; }
        public string URL { get; set; }
        public string User { get; set; }
    }
}
