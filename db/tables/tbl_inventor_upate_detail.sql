CREATE TABLE IF NOT EXISTS tbl_inventor_upate_detail (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  POSID varchar(50) NULL,
  StoreID bigint NOT NULL DEFAULT 0,
  TotalNewAded int NULL DEFAULT 0,
  TotalUpated int NULL DEFAULT 0,
  TotalRecors int NULL DEFAULT 0,
  TotalVirtual int NULL DEFAULT 0,
  TotalAded int NULL DEFAULT 0,
  `DateTime` datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_inventor_upate_store (StoreID)
) ENGINE=InnoDB;
