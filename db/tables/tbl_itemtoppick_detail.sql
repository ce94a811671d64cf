CREATE TABLE IF NOT EXISTS tbl_itemtoppick_detail (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  ItemCode varchar(100) NULL,
  ProductID int NULL DEFAULT 0,
  ProductStoreID bigint NULL DEFAULT 0,
  categoryid int NULL DEFAULT 0,
  brandid int NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 1,
  CreateBy int NULL DEFAULT 0,
  CreateDate date NULL,
  KEY IX_toppick_store (StoreID, ItemCode)
) ENGINE=InnoDB;
