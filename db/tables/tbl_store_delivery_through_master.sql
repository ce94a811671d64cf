CREATE TABLE IF NOT EXISTS tbl_store_delivery_through_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL,
  Delivery_Through_Type_ID int NOT NULL DEFAULT 0,
  Delivery_Through_Type varchar(50) NULL
) ENGINE=InnoDB;
