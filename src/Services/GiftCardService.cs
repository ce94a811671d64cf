using System;
using System.Data;
using Allarel.Models;
using Allarel.Models.ECommerceAPIs;

namespace Allarel.Services
{
    public class GiftCardService
    {
        private static string SqlValue(object value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(Convert.ToString(value));
        }

        /// <summary>
        /// Looks up a card by its number (OrderNo). Success requires payment done, no expiry unless
        /// IsLifeTime, and a positive balance.
        /// </summary>
        public GiftCardVerifyResultModel VerifyGiftCard(GiftCardVerifyRequestModel _objInput)
        {
            GiftCardVerifyResultModel objRes = new GiftCardVerifyResultModel();

            MySqlHelper objhelper = new MySqlHelper();
            // Balance is GiftCard_Amout minus the sum of redeem rows whose sorderno equals this
            // number. IFNULL gives 0 for an unused card. For example, 100 - (30 + 45) = 25.
            string Query = "SELECT GiftCard_Amout, Recever_Mobile_Number, Is_Payment_Done, IsLifeTime, GiftCardId, " +
                "DATE_ADD(GIFT_Order_Date, INTERVAL Expiry_Day DAY) AS ExpiryDate, " +
                "(SELECT IFNULL(SUM(RedeemAmount), 0) FROM gift_card_redeem_details WHERE sorderno = ord.OrderNo) AS TotalRedeemAmount " +
                "FROM gift_card_order_details ord WHERE OrderNo = '" + SqlValue(_objInput.GiftCardNumber) + "';";

            DataSet ds = objhelper.DataSet_return(Query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each row overwrites objRes, so if several rows share the OrderNo, the last one
                // decides.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string Is_Payment_Done = Convert.ToString(dr["Is_Payment_Done"]);
                    string GiftCardAmount = Convert.ToString(dr["GiftCard_Amout"]);
                    string Recever_Mobile_Number = Convert.ToString(dr["Recever_Mobile_Number"]);
                    string GiftIsLifeTime = Convert.ToString(dr["IsLifeTime"]);
                    string GiftExpiryDate = string.Format("{0:MM/dd/yyyy}", dr["ExpiryDate"]);
                    string TotalRedeemAmount = Convert.ToString(dr["TotalRedeemAmount"]);
                    string GiftCardId = Convert.ToString(dr["GiftCardId"]);

                    if (Is_Payment_Done == "1")
                    {
                        if (GiftIsLifeTime == "0")
                        {
                            DateTime EXpiryDate = DateTime.MinValue;
                            // If parsing fails, EXpiryDate is DateTime.MinValue, which is before
                            // today, so the card reads as expired. This includes a null
                            // ExpiryDate.
                            DateTime.TryParse(GiftExpiryDate, out EXpiryDate);
                            // Only dates are compared, so a card is still accepted on its expiry
                            // day.
                            if (EXpiryDate.Date < DateTime.Now.Date)
                            {
                                objRes.status = "Failed";
                                objRes.errorMessage = "Your gift card expired on " + GiftExpiryDate;
                                return objRes;
                            }
                        }
                        decimal GiftAmount = 0; decimal RedeemedAmount = 0; decimal BalanceAmount = 0;

                        // Unparsable amounts become 0. An unparsable card amount therefore ends in
                        // the zero-balance failure.
                        decimal.TryParse(GiftCardAmount, out GiftAmount);
                        decimal.TryParse(TotalRedeemAmount, out RedeemedAmount);

                        BalanceAmount = GiftAmount - RedeemedAmount;

                        if (BalanceAmount > 0)
                        {
                            objRes.status = "Success";
                            objRes.errorMessage = string.Format("Your gift card balance amount is {0}.", BalanceAmount);
                            objRes.BalanceAmount = BalanceAmount.ToString();
                            objRes.GiftCardId = GiftCardId;
                            objRes.GiftCardAmount = GiftCardAmount;
                        }
                        else
                        {
                            objRes.status = "Failed";
                            objRes.errorMessage = "Your gift card balance amount is zero!";
                        }
                    }
                    else
                    {
                        objRes.status = "Failed";
                        objRes.errorMessage = "Gift card purchased process not completed with payment!";
                    }
                }
            }
            else
            {
                objRes.status = "Failed";
                objRes.errorMessage = "Invalid gift card number!";
            }

            return objRes;
        }

        /// <summary>
        /// Runs VerifyGiftCard first, so all its rules apply, and GiftCardNumber selects the card.
        /// </summary>
        public GiftCardRedeemResultModel RedeemGiftCard(GiftCardRedeemRequestModel _objInput)
        {
            GiftCardRedeemResultModel objRes = new GiftCardRedeemResultModel();
            GiftCardVerifyResultModel objGiftCardStatus = VerifyGiftCard(_objInput);
            if (objGiftCardStatus.status == "Success")
            {
                decimal currentRedeem = 0; decimal balanceInCard = 0;

                decimal newBalanceAmount = 0;

                // Rejects non-numeric, zero and negative amounts before any balance math.
                if (!decimal.TryParse(_objInput.RedeemAmount, out currentRedeem) || currentRedeem <= 0)
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "Invalid redeem amount!";
                    return objRes;
                }
                decimal.TryParse(objGiftCardStatus.BalanceAmount, out balanceInCard);

                // For example, a balance of 25 and a redeem of 10 leaves 15. Redeeming exactly 25
                // leaves 0 and is allowed. Redeeming 30 gives -5 and is rejected.
                newBalanceAmount = balanceInCard - currentRedeem;

                if (newBalanceAmount >= 0)
                {
                    MySqlHelper objhelper = new MySqlHelper();

                    // sorderno receives the gift card number. VerifyGiftCard sums RedeemAmount by
                    // that column, so this row is what lowers the next computed balance.
                    string Query = "INSERT INTO gift_card_redeem_details (OrderNo, GiftCardId, GiftCardAmount, RedeemAmount, BalanceAmount, " +
                       "RedeemDate, RedeemByCustomerId, Status, sorderno, POSID) VALUES" +
                       string.Format("('{0}', '{1}', '{2}', '{3}', '{4}', CURDATE(), '{5}','1', '{6}', '{7}')",
                       SqlValue(_objInput.StoreOrderNumber), SqlValue(objGiftCardStatus.GiftCardId), SqlValue(objGiftCardStatus.GiftCardAmount),
                       SqlValue(_objInput.RedeemAmount), newBalanceAmount, SqlValue(_objInput.CustomerMobile), SqlValue(_objInput.GiftCardNumber), SqlValue(_objInput.StorePOSID));

                    int iResult = objhelper.ExecuteNonQuery_IUD(Query);
                    // A result of 2 means failure. Any other value is reported as a successful
                    // redeem.
                    if (iResult == 2)
                    {
                        objRes.errorMessage = "Something Went Wrong , Please Try Again.";
                        objRes.status = "Failed";
                    }
                    else
                    {
                        objRes.errorMessage = string.Format("Gift card has been redeem amount {0} successfully, your balance is {1}.",
                           _objInput.RedeemAmount, newBalanceAmount);
                        objRes.status = "Success";
                        objRes.BalanceAmount = newBalanceAmount.ToString();
                    }
                }
                else
                {
                    objRes.status = "Failed";
                    objRes.errorMessage = "You can not redeem more than balance amount " + objGiftCardStatus.BalanceAmount;
                }
            }
            else
            {
                objRes.status = objGiftCardStatus.status;
                objRes.errorMessage = objGiftCardStatus.errorMessage;
            }

            return objRes;
        }
    }
}
