CREATE TABLE IF NOT EXISTS tbl_item_sale_setting_details (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cat_id int NOT NULL DEFAULT 0,
  weekday varchar(10) NULL,
  Time_Start varchar(10) NULL,
  Time_End varchar(10) NULL,
  StoreID int NOT NULL DEFAULT 0,
  KEY IX_sale_setting_store_cat (StoreID, cat_id)
) ENGINE=InnoDB;
