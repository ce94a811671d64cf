CREATE TABLE IF NOT EXISTS tbl_store_delivery_through_charge_details (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  Delivery_Dhrough_Type varchar(100) NULL,
  Store_FirstMilesCharge decimal(10,2) NULL DEFAULT 0,
  Store_AfterFirstCharge decimal(10,2) NULL DEFAULT 0,
  Store_ChargeType varchar(50) NULL,
  Delivery_Dhrough_Type_ID int NULL DEFAULT 0,
  First_Miles_value decimal(10,2) NULL DEFAULT 0,
  IsActive tinyint(1) NOT NULL DEFAULT 1,
  UserID int NULL DEFAULT 0,
  Entry_Date datetime NULL,
  KEY IX_store_del_charge_store (StoreID)
) ENGINE=InnoDB;
