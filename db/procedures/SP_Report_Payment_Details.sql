DROP PROCEDURE IF EXISTS SP_Report_Payment_Details;
DELIMITER $$
CREATE PROCEDURE SP_Report_Payment_Details(
  IN _storeID bigint,
  IN _paymentCard varchar(20),
  IN _fromdate varchar(30),
  IN _todate varchar(30)
)
BEGIN
  -- the store's delivered orders paid by the given type (CASH / CARD) between the dates, with their amounts
  SELECT om.Order_Date AS order_date, om.OrderNo AS orderno, om.Total_Coupon_Discount, om.Total_Delivery_Charge,
         om.Total_Deposit_Amount AS Deposite, om.Total_Discount_Amount, om.Total_Payment_Amount AS totalpayment,
         om.Total_Tax_Amount AS tax, om.Total_Unit_Price, om.Order_Tip_Amount AS tipamount,
         om.Total_GiftCard_Reddem_value AS totalgiftcard, om.OfferAmountTotal AS totalofferaamount, om.Self_Pickup_Charge
    FROM tbl_order_master om
   WHERE om.StoreID = _storeID AND om.Payment_Type = _paymentCard AND om.ProcessStatus = 'Delivered'
     AND DATE(om.Order_Date) BETWEEN DATE(_fromdate) AND DATE(_todate)
   ORDER BY om.Order_Date;
END $$
DELIMITER ;
