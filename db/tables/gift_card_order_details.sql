-- A gift card bought by a customer for a receiver (GiftCard_Order_Details_Operation), paid through the order's card payment.
CREATE TABLE IF NOT EXISTS gift_card_order_details (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo varchar(50) NOT NULL,
  SendCustomerId bigint NULL DEFAULT 0,
  GiftCardId int NULL DEFAULT 0,
  GiftCard_Amout decimal(10,2) NULL DEFAULT 0,
  Reciever_CustomerID bigint NULL DEFAULT 0,
  Recever_Mobile_Number varchar(30) NULL,
  GIFT_Order_Date datetime NULL,
  Expiry_Day int NULL DEFAULT 0,
  IsLifeTime int NOT NULL DEFAULT 0,
  StoreId bigint NULL DEFAULT 0,
  IsRedeemed int NOT NULL DEFAULT 0,
  SOrderNo varchar(50) NULL,
  Is_Payment_Done int NOT NULL DEFAULT 0,
  KEY IX_gc_order_orderno (OrderNo)
) ENGINE=InnoDB;
