CREATE TABLE IF NOT EXISTS gift_card_redeem_details (
  Id bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo varchar(50) NULL,
  GiftCardId varchar(50) NULL,
  GiftCardAmount varchar(50) NULL,
  RedeemAmount decimal(10,2) NULL DEFAULT 0,
  BalanceAmount decimal(10,2) NULL DEFAULT 0,
  RedeemDate datetime NULL,
  RedeemByCustomerId varchar(50) NULL,
  Status int NOT NULL DEFAULT 0,
  sorderno varchar(50) NULL,
  POSID varchar(50) NULL,
  KEY IX_gc_redeem_orderno (OrderNo),
  KEY IX_gc_redeem_sorderno (sorderno)
) ENGINE=InnoDB;
