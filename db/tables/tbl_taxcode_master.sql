CREATE TABLE IF NOT EXISTS tbl_taxcode_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  TaxCode varchar(100) NULL,
  Percentage decimal(10,3) NULL DEFAULT 0,
  Description varchar(500) NULL,
  KEY IX_taxcode_store (StoreID)
) ENGINE=InnoDB;
