CREATE TABLE IF NOT EXISTS tbl_coupon_master (
  CouponID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  Coupon_No varchar(100) NULL,
  Coupon_Title varchar(500) NULL,
  Discount_Flat decimal(10,2) NULL DEFAULT 0,
  Discount_Percent decimal(10,2) NULL DEFAULT 0,
  Use_Multiple varchar(20) NULL,
  Exp_Date_From date NULL,
  Exp_Date_To datetime NULL,
  Min_Order_Amount decimal(10,2) NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 1,
  KEY IX_coupon_store (StoreID)
) ENGINE=InnoDB;
