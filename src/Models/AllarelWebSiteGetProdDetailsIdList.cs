/*
 * Wraps one product ID as an entry of a product list.
 */
namespace Allarel.Models
{
    public class AllarelWebSiteGetProdDetailsIdList
    {
        public string ProductId { get; set; }
    }
}
