DROP PROCEDURE IF EXISTS GiftCard_Order_Details_Operation;
DELIMITER $$
CREATE PROCEDURE GiftCard_Order_Details_Operation(
  IN _action int, IN _OrderNo varchar(50), IN _SendCustomerId varchar(20), IN _GiftCard_Amout varchar(20), IN _Reciever_CustomerID varchar(20),
  IN _Receiver_Mobile_Number varchar(30), IN _Gift_Order_Date varchar(30), IN Expiry_Day varchar(20), IN _IsLifeTime varchar(10),
  IN _StoreId varchar(20), IN IsRedeemed int, IN _GiftCardId varchar(20), IN _SOrderNo varchar(50), IN _is_Payment_Done int)
BEGIN
  IF _action = 1 THEN
    -- a gift card bought for a receiver (paid later by the order's card payment)
    INSERT INTO gift_card_order_details (OrderNo, SendCustomerId, GiftCardId, GiftCard_Amout, Reciever_CustomerID, Recever_Mobile_Number, GIFT_Order_Date,
                                         Expiry_Day, IsLifeTime, StoreId, IsRedeemed, SOrderNo, Is_Payment_Done)
    VALUES (_OrderNo, IFNULL(NULLIF(_SendCustomerId, ''), 0), IFNULL(NULLIF(_GiftCardId, ''), 0), IFNULL(NULLIF(_GiftCard_Amout, ''), 0),
            IFNULL(NULLIF(_Reciever_CustomerID, ''), 0), _Receiver_Mobile_Number, NOW(), IFNULL(NULLIF(Expiry_Day, ''), 0),
            IFNULL(NULLIF(_IsLifeTime, ''), 0), _StoreId, IFNULL(IsRedeemed, 0), _SOrderNo, IFNULL(_is_Payment_Done, 0));
  ELSEIF _action IN (3, 6) THEN
    -- 3: the paid gift cards a mobile number received at a store, with their sender; 6: the same for one gift card
    SELECT gm.GiftCardID, gm.Title, gm.Descriptaion, gm.Image, g.GiftCard_Amout AS OrderAmount, g.StoreId AS StoreID, g.GIFT_Order_Date AS Create_Date,
           g.Expiry_Day AS ExpireDay, gm.IsExpire, g.IsLifeTime, gm.IsActive, s.First_Name, s.Last_Name, s.Phone, s.Email, g.OrderNo
      FROM gift_card_order_details g JOIN gift_card_master gm ON gm.GiftCardID = g.GiftCardId
      LEFT JOIN tbl_customer_master s ON s.CustomerID = g.SendCustomerId
     WHERE g.Recever_Mobile_Number = _Receiver_Mobile_Number AND g.StoreId = _StoreId AND g.Is_Payment_Done = 1
       AND (_action = 3 OR g.GiftCardId = _GiftCardId)
     ORDER BY g.ID DESC;
  ELSEIF _action = 4 THEN
    -- what was redeemed from a received gift card
    SELECT d.OrderNo, d.RedeemAmount, d.BalanceAmount, d.RedeemDate, d.GiftCardAmount
      FROM gift_card_redeem_details d
     WHERE d.sorderno = _SOrderNo AND d.Status = 1
     ORDER BY d.Id;
  END IF;
END $$
DELIMITER ;
