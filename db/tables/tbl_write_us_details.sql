CREATE TABLE IF NOT EXISTS tbl_write_us_details (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NULL DEFAULT 0,
  CustomerID bigint NULL DEFAULT 0,
  Subject varchar(500) NULL,
  Content text NULL,
  Entry_Date datetime NULL
) ENGINE=InnoDB;
