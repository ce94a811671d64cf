-- A store's virtual item (deposit/fee) assigned to a size (SP_Store_VirtualItem 8-12).
CREATE TABLE IF NOT EXISTS tbl_sizedetails (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  Item_Code varchar(100) NULL,
  Size varchar(100) NULL,
  VirtualProductName varchar(500) NULL,
  Item_Qty int NULL DEFAULT 0,
  CategoryID int NULL DEFAULT 0,
  vmsaleprice decimal(10,2) NULL DEFAULT 0,
  Active_Status int NOT NULL DEFAULT 1,
  KEY IX_sizedetails_store (StoreID, Size)
) ENGINE=InnoDB;
