/*
 * Defines a status-and-message response that wraps a list of gift cards, each described entirely
 * by string fields including its amount, expiry days and active flag.
 */
namespace Allarel.BL.AppWebApi
{
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using System.Collections.Generic;
    using System.Web;

    public class ResponseGiftCard
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }

        public List<GiftCard_Model> _objGiftCardList { get; set; }
    }

    /// <summary>
    /// Gift card shape separate from Model_GiftCard, with the Descriptaion and Create_Date
    /// properties spelled as declared here.
    /// </summary>
    public class GiftCard_Model
    {
        public string GiftCardID { get; set; }
        public string Title { get; set; }
        public string Descriptaion { get; set; }
        public string Image { get; set; }
        public string Amount { get; set; }
        public string StoreID { get; set; }
        public string ExpireDay { get; set; }
        public string IsActive { get; set; }
        public string Create_Date { get; set; }
    }
}
