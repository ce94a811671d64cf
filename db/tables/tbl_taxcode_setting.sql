-- Category -> tax code of a store (procedures SP_TaxCodeSetting*, SP_Mrch_InsertTaxCodeSetting, DeleteTaxCode).
CREATE TABLE IF NOT EXISTS tbl_taxcode_setting (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID bigint NOT NULL DEFAULT 0,
  CategoryID int NOT NULL DEFAULT 0,
  TaxCodeID int NOT NULL DEFAULT 0,
  TaxCode varchar(100) NULL,
  Percentage decimal(10,3) NULL DEFAULT 0,
  KEY IX_taxset_store (StoreID)
) ENGINE=InnoDB;
