CREATE TABLE IF NOT EXISTS tbl_mrch_login_details (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL,
  DeivceTokenID varchar(500) NULL,
  DeviceType varchar(20) NULL,
  AuthToken varchar(64) NULL,
  LoginDate datetime NULL,
  KEY IX_mrch_login_store (StoreID)
) ENGINE=InnoDB;
