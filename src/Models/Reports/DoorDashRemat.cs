/*
 * Defines the row shapes for a delivery charge report, with every value held as a string.
 * ChargeSummary carries per-store totals and subtotals. ChargeDetails carries one order's
 * breakdown: miles, three parallel charge groups, tips, date and subtotals.
 */
namespace Allarel.Models.Reports
{
    #region " Door Dash Charge Report "
    /// <summary>
    /// Declares no members, so an instance carries no data. The report's figures live in
    /// ChargeSummary and ChargeDetails below.
    /// </summary>
    public class DoorDashChargeReport
    {
    }
    #endregion

    #region " Charge Summary"
    /// <summary>
    /// Counts, miles, charges and tips are strings, so any summing, sorting or comparison needs
    /// parsing first, and an empty value has to be handled.
    /// </summary>
    public class ChargeSummary
    {
        public string storeid{ get; set; }
        public string storename { get; set; }
        public string totaltransactions { get; set; }
        public string totalmiles { get; set; }
        public string totaldoordashcharge { get; set; }
        public string doordashsubtotal { get; set; }
        public string totaladmincharge { get; set; }
        public string adminsubtotal { get; set; }
        public string totalstorecharge { get; set; }
        public string storesubtotal { get; set; }
        public string totaltips { get; set; }
    }
    #endregion

    #region " Charge Details"
    /// <summary>
    /// Each of the three charge groups has a first-mile rate, an after-first-mile rate, a
    /// first-mile value and a resulting charge. Matching subtotal fields sit at the end.
    /// </summary>
    public class ChargeDetails
    {
        public string storeid { get; set; }
        public string storename { get; set; }
        public string orderno { get; set; }
        public string miles { get; set; }
        public string doordashfirstmilecharge { get; set; }
        public string doordashafterfirstmilecharge { get; set; }
        public string doordashfirstmilevalue { get; set; }
        public string doordashcharge { get; set; }
        public string adminfirstmilecharge { get; set; }
        public string adminafterfirstmilecharge { get; set; }
        public string adminfirstmilevalue { get; set; }
        public string admincharge { get; set; }
        public string storefirstmilecharge { get; set; }
        public string storeafterfirstmilecharge { get; set; }
        public string storefirstmilevalue { get; set; }
        public string storecharge { get; set; }
        public string tips { get; set; }
        public string date { get; set; }
        public string subtotaldoordash { get; set; }
        public string subtotaladmin { get; set; }
        public string subtotalstore { get; set; }
    }
    #endregion
}
