CREATE TABLE IF NOT EXISTS tbl_customer_wish_list (
  WishListID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  CustomerID bigint NOT NULL DEFAULT 0,
  ProductStoreID bigint NULL DEFAULT 0,
  ProductID int NULL DEFAULT 0,
  POSID varchar(50) NULL,
  Qty int NOT NULL DEFAULT 1,
  EntryDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_wish_customer (CustomerID, StoreID)
) ENGINE=InnoDB;
