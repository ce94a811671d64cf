CREATE TABLE IF NOT EXISTS tbl_coupon_redeem_details (
  CouponRedeemID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NULL DEFAULT 0,
  OrderNo bigint NOT NULL,
  CustomerID bigint NULL DEFAULT 0,
  CouponID int NULL DEFAULT 0,
  CouponNumber varchar(100) NULL,
  CouponValue decimal(10,2) NULL DEFAULT 0,
  CouponRedeemValue decimal(10,2) NULL DEFAULT 0,
  ValueFlag varchar(20) NULL,
  RedeemDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_coupon_redeem_orderno (OrderNo),
  KEY IX_coupon_redeem_coupon (CouponID)
) ENGINE=InnoDB;
