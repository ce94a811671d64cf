-- A store's bulk-price rule applied to the prices its POS client uploads (S16 sets it, POS1 reads the active one).
CREATE TABLE IF NOT EXISTS tbl_bulk_price_update_setting (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  POSID varchar(50) NULL,
  `Type` varchar(10) NULL,
  PriceValue varchar(20) NULL,
  Endwithvalue varchar(10) NULL,
  PercentageType varchar(20) NULL,
  OprationType varchar(20) NULL,
  IsActive int NOT NULL DEFAULT 1,
  CreateDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_bulk_price_store (StoreID)
) ENGINE=InnoDB;
