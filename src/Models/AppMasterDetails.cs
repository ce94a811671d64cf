/*
 * Groups application settings as strings: base and development URLs, environment and local payment
 * key values, help, privacy and terms entries, test credentials, and a status with message.
 */
namespace Allarel.Models
{
    public class AppMasterDetails
    {
        public string Baseurl { get; set; }
        public string DevelopmentBasedUrl { get; set; }
        public string EnvoirmentKeyValue { get; set; }
        public string errorMessage { get; set; }
        public string HelpFAQ { get; set; }
        public string LocalPaymentKeyValue { get; set; }
        public string PrivacyPolicy { get; set; }
        public string status { get; set; }
        public string TermsofService { get; set; }
        public string TermsofUse { get; set; }
        public string Testpassword { get; set; }
        public string Testusername { get; set; }
    }
}
