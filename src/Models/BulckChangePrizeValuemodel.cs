/*
 * Carries text settings for a bulk price change: value, operation, type, percentage type and
 * EndWith.
 */
namespace Allarel.Models
{
    public class BulckChangePrizeValuemodel
    {
        public string EndWith { get; set; }
        public string OprationType { get; set; }
        public string PercentageType { get; set; }
        public string Pricevalue { get; set; }
        public string Type { get; set; }
    }
}
