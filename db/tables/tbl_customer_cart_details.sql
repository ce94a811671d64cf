CREATE TABLE IF NOT EXISTS tbl_customer_cart_details (
  CartID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  CustomerID bigint NOT NULL DEFAULT 0,
  Upc_Code varchar(100) NULL,
  POSID varchar(50) NULL,
  Qty int NOT NULL DEFAULT 1,
  EntryDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_cart_customer (CustomerID, StoreID)
) ENGINE=InnoDB;
