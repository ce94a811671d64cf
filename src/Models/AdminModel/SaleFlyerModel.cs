/*
 * Input for sending a sale flyer PDF, with flags that pick subscribers, customers and store users
 * as recipients, plus a shape for one recipient's email, name and type.
 */
using System;
using System.Web;
using System.Web.UI;
using MySql.Data.MySqlClient;



namespace Allarel.Models.AdminModel
{
    public class SaleFlyerModel : ResponseConform
    {
        public string PdfFilename { get; set; }
        public bool SendtoSubscribers { get; set; }
        public bool SendtoCustomers { get; set; }
        public bool SendtoStoreUsers { get; set; }
    }
    public class SaleFlyerEmailModel
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
