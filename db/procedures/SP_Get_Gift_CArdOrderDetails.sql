DROP PROCEDURE IF EXISTS SP_Get_Gift_CArdOrderDetails;
DELIMITER $$
CREATE PROCEDURE SP_Get_Gift_CArdOrderDetails(IN _action int, IN _OrderNo varchar(50))
BEGIN
  -- 1: a gift-card order with its sender and receiver (a receiver who is no customer: the order's mail and the card's mobile)
  -- 2: what was redeemed from that gift card
  IF _action = 1 THEN
    SELECT g.OrderNo, g.GiftCard_Amout, g.GIFT_Order_Date AS Gift_Order_Date, om.Payment_Type,
           s.First_Name AS senderfirstname, s.Last_Name AS senderlastname, s.Phone AS senderphone, s.Email AS senderemail,
           r.First_Name AS receiverfirstname, r.Last_Name AS receiverlastname,
           IFNULL(r.Phone, g.Recever_Mobile_Number) AS receiverphone, IFNULL(r.Email, om.email_address) AS receiveremail
      FROM gift_card_order_details g
      LEFT JOIN tbl_order_master om ON om.OrderNo = CAST(g.OrderNo AS UNSIGNED)
      LEFT JOIN tbl_customer_master s ON s.CustomerID = IFNULL(NULLIF(g.SendCustomerId, 0), om.CustomerID)
      LEFT JOIN tbl_customer_master r ON r.CustomerID = g.Reciever_CustomerID AND g.Reciever_CustomerID > 0
     WHERE g.OrderNo = _OrderNo
     LIMIT 1;
  ELSEIF _action = 2 THEN
    SELECT d.OrderNo, d.RedeemAmount, d.BalanceAmount, d.RedeemDate, d.GiftCardAmount
      FROM gift_card_redeem_details d
     WHERE d.sorderno = _OrderNo
     ORDER BY d.Id;
  END IF;
END $$
DELIMITER ;
