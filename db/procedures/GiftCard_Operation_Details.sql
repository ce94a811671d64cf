DROP PROCEDURE IF EXISTS GiftCard_Operation_Details;
DELIMITER $$
CREATE PROCEDURE GiftCard_Operation_Details(
  IN _action int,
  IN _giftcardid varchar(20),
  IN _title varchar(200),
  IN _desc varchar(2000),
  IN _img varchar(500),
  IN _amount decimal(10,2),
  IN _storeid varchar(20),
  IN _expireday varchar(20),
  IN _islifetime varchar(10),
  IN _isexpire varchar(10)
)
BEGIN
  -- 1 add, 2 edit, 3 list (panel), 4 one card, 5 activate, 6 deactivate, 7 image, 8 active cards for a store's app
  IF _action = 1 THEN
    INSERT INTO gift_card_master (Title, Descriptaion, Image, Amount, StoreID, ExpireDay, IsLifeTime, IsExpire, IsActive, Create_Date)
    VALUES (_title, _desc, _img, _amount, _storeid, _expireday, _islifetime, _isexpire, 1, NOW());
  ELSEIF _action = 2 THEN
    UPDATE gift_card_master SET Title = _title, Descriptaion = _desc, Amount = _amount, ExpireDay = _expireday,
           IsLifeTime = _islifetime, IsExpire = _isexpire
     WHERE GiftCardID = _giftcardid;
  ELSEIF _action = 3 THEN
    SELECT GiftCardID, Title, Descriptaion, Image, Amount, StoreID, ExpireDay, Create_Date, IsActive, IsLifeTime, IsExpire
      FROM gift_card_master ORDER BY GiftCardID DESC;
  ELSEIF _action = 4 THEN
    SELECT GiftCardID, Title, Descriptaion, Image, Amount, StoreID, ExpireDay, Create_Date, IsActive, IsExpire, IsLifeTime
      FROM gift_card_master WHERE GiftCardID = _giftcardid;
  ELSEIF _action = 5 THEN
    UPDATE gift_card_master SET IsActive = 1 WHERE GiftCardID = _giftcardid;
  ELSEIF _action = 6 THEN
    UPDATE gift_card_master SET IsActive = 0 WHERE GiftCardID = _giftcardid;
  ELSEIF _action = 7 THEN
    UPDATE gift_card_master SET Image = _img WHERE GiftCardID = _giftcardid;
  ELSEIF _action = 8 THEN
    SELECT GiftCardID, Title, Descriptaion, Image, Amount, StoreID, ExpireDay, Create_Date, IsActive, IsExpire, IsLifeTime
      FROM gift_card_master
     WHERE IsActive = 1 AND (StoreID IS NULL OR StoreID = 0 OR StoreID = _storeid)
     ORDER BY GiftCardID DESC;
  END IF;
END $$
DELIMITER ;
