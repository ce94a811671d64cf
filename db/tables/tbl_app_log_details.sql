CREATE TABLE IF NOT EXISTS tbl_app_log_details (
  LogID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NULL DEFAULT 0,
  CustomerID int NULL DEFAULT 0,
  Page varchar(200) NULL,
  CategoryID int NULL DEFAULT 0,
  BrandID int NULL DEFAULT 0,
  ProductID int NULL DEFAULT 0,
  ReviewDate date NULL
) ENGINE=InnoDB;
