CREATE TABLE IF NOT EXISTS tbl_store_item_review_detail (
  ReviewID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  ReviewByName varchar(200) NULL,
  ItemCode varchar(100) NULL,
  Rating varchar(20) NULL,
  ReviewDetail varchar(4000) NULL,
  KEY IX_item_review_store_item (StoreID, ItemCode)
) ENGINE=InnoDB;
