/*
 * Declares the string-typed request and response shapes for the gift card features: catalog cards,
 * cards held by a receiver with their redemptions, order details, customer lookups and report
 * rows. Response classes pair a Status and ErrorMessage with a payload. The report code fills
 * RequestGiftCardDetails rows and wraps them in ReturnGiftCardDetails. Every value, amounts and
 * dates included, is a string, so it carries whatever formatting the filling code applied.
 */
namespace Allarel.BL.AppWebApi
{
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using Nexmo.Api;
    using System.Collections.Generic;
    using System.Web;

    public class Response_GiftCard
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public Model_GiftCard objGiftCard { get; set; }
    }

    public class Response_GiftCardList
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public List<Model_GiftCard> objGiftCardList { get; set; }
    }

    /// <summary>
    /// GiftCardWalletAmount sits beside the card rather than inside it, giving one wallet figure
    /// per response.
    /// </summary>
    public class Response_GiftCardForReceiver
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string GiftCardWalletAmount { get; set; }
        public Model_GiftCard_Receiver objReceiverGiftCard { get; set; }
    }

    /// <summary>
    /// Holds the receiver's cards and a separate flat redeem list; each card can also carry its own
    /// redemptions in objRedeem.
    /// </summary>
    public class Response_GiftCardListForReceiver
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string GiftCardWalletAmount { get; set; }
        public List<Model_GiftCard_Receiver> objGiftCardList { get; set; }
        public List<Model_GiftCard_Redeem> objGiftCardRedeemList { get; set; }
    }

    /// <summary>
    /// A gift card as seen by its receiver, combining the catalog fields of Model_GiftCard with
    /// sender, receiver, payment and redemption data. sendername and SenderName, like senderemail
    /// and SenderEmail, are distinct properties because C# names are case-sensitive.
    /// </summary>
    public class Model_GiftCard_Receiver
    {
        public string sendermobileno { get; set; }
        public string receivermobileno { get; set; }
        public string senderemail { get; set; }
        public string receiveremail { get; set; }
        public string paymenttype { get; set; }
        public string sendername { get; set; }
        public string receiverName { get; set; }
        public string GiftCardID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string Amount { get; set; }
        public string TotalRedeemAmount { get; set; }
        public string StoreID { get; set; }
        public string IsLifeTime { get; set; }
        public string IsExpire { get; set; }
        public string ExpireDay { get; set; }
        public string CreateDate { get; set; }
        public string ExpireDate { get; set; }
        public string IsActive { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string SenderName { get; set; }
        public string SenderPhone { get; set; }
        public string SenderEmail { get; set; }
        public string SenderOrderNo { get; set; }

        public List<Model_GiftCard_Redeem> objRedeem { get; set; }
    }

    public class Model_GiftCard
    {
        public string GiftCardID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string Amount { get; set; }
        public string StoreID { get; set; }
        public string IsLifeTime { get; set; }
        public string IsExpire { get; set; }
        public string ExpireDay { get; set; }
        public string CreateDate { get; set; }
        public string ExpireDate { get; set; }
        public string IsActive { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }

    /// <summary>
    /// Order detail shape in which ExpireDay and Expiry_Day, and CustomerRecvID and
    /// Reciever_CustomerID, are separate properties that nothing here ties together.
    /// </summary>
    public class Model_GiftCard_Order_Details
    {
        public string GiftCardId { get; set; }
        public string ID { get; set; }
        public string OrderNo { get; set; }
        public string SendCustomerID { get; set; }
        public string GiftCard_Amout { get; set; }
        public string Reciever_CustomerID { get; set; }
        public string Recever_Mobile_Number { get; set; }
        public string Gift_Order_Date { get; set; }
        public string Expiry_Day { get; set; }
        public string IsLifeTime { get; set; }
        public string StoreId { get; set; }
        public string IsRedeemed { get; set; }
        public string sendername { get; set; }
        public string receiverName { get; set; }
        public string ExpireDay { get; set; }
        public string CustomerRecvID { get; set; }
    }

    /// <summary>
    /// Customer lookup result that carries its own Status and ErrorMessage instead of being wrapped
    /// in a response class.
    /// </summary>
    public class GuftCard_Customer_Details
    {
        public string CustomerMobile { get; set; }
        public string CustomerName { get; set; }
        public string CustomerEmailID { get; set; }
        public string CustomerRecvID { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Row type that BL_GiftCardReport fills. In it, totalamount and totlgiftcardredeem hold
    /// culture currency text, orderdate holds MM/dd/yyyy, and ReceiverName and sendername are first
    /// and last names joined by a space.
    /// </summary>
    public class RequestGiftCardDetails
    {
        public string orderno { get; set; }
        public string orderdetailtype { get; set; }
        public string processstatus { get; set; }
        public string totalamount { get; set; }
        public string ReceiverName { get; set; }
        public string sendername { get; set; }
        public string mobileno { get; set; }
        public string orderdate { get; set; }
        public string sendermobileno { get; set; }
        public string totlgiftcardredeem { get; set; }
        public string sendermobile { get; set; }
        public string redeemamt { get; set; }
    }

    public class ReturnGiftCardDetails
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// The report methods always set this, to an empty list when no rows match, so it is never
        /// null in their results.
        /// </summary>
        public List<RequestGiftCardDetails> _objreturn { get; set; }
    }

    /// <summary>
    /// One redemption record, linked to its order by OrderNo and to the card by GiftCardId, with
    /// every amount held as a string.
    /// </summary>
    public class Model_GiftCard_Redeem
    {
        public string Id { get; set; }
        public string OrderNo { get; set; }
        public string GiftCardId { get; set; }
        public string GiftCardAmount { get; set; }
        public string RedeemAmount { get; set; }
        public string BalanceAmount { get; set; }
        public string RedeemDate { get; set; }
        public string RedeemByCustomerId { get; set; }
        public string Status { get; set; }
        public string SenderOrderNo { get; set; }
    }
}
