CREATE TABLE IF NOT EXISTS tbl_product_master_newitems (
  ProductID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NULL DEFAULT 0,
  categoryid int NULL DEFAULT 0,
  brandid int NULL DEFAULT 0,
  Product_No varchar(50) NULL,
  upc_code varchar(100) NULL,
  Product_Name varchar(500) NULL,
  Size varchar(100) NULL,
  saleprice decimal(10,2) NULL DEFAULT 0,
  Item_Qty int NULL DEFAULT 0,
  IsNewItem tinyint(1) NOT NULL DEFAULT 1,
  Status int NOT NULL DEFAULT 1,
  KEY IX_newitems_store_status (StoreID, Status)
) ENGINE=InnoDB;
