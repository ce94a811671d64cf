CREATE TABLE IF NOT EXISTS tbl_subscriber (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Email varchar(200) NOT NULL,
  StoreID bigint NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 1,
  Create_Date datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_subscriber_email (Email)
) ENGINE=InnoDB;
