CREATE TABLE IF NOT EXISTS tbl_doordash_create_delivery_details (
  DetailID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AllaRelOrderNo bigint NOT NULL,
  Doordash_OrderNO varchar(100) NULL,
  Driver_Reference_Tag varchar(100) NULL,
  Contains_Alcohol tinyint(1) NOT NULL DEFAULT 0,
  Updated_At varchar(50) NULL,
  Estimated_Pickup_Time varchar(50) NULL,
  Allow_Unattended_Delivery tinyint(1) NOT NULL DEFAULT 0,
  Tip int NULL DEFAULT 0,
  Quoted_Delivery_Time varchar(50) NULL,
  Delivery_Tracking_Url varchar(1000) NULL,
  Quantity int NULL DEFAULT 0,
  Fee int NULL DEFAULT 0,
  Entry_Date datetime NULL,
  KEY IX_dd_create_orderno (AllaRelOrderNo)
) ENGINE=InnoDB;
