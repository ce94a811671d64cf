/*
 * Holds a billing contact in lowercase snake_case fields: first and last name, company, two
 * address lines, city, state, zip, country, email, phone and fax.
 */
namespace Allarel.Models
{
    public class BillingInfo
    {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string company { get; set; }
        public string country { get; set; }
        public string email { get; set; }
        public string fax { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string phone { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
    }
}
