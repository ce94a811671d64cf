CREATE TABLE IF NOT EXISTS allarel_app_offer_details (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  storeid int NOT NULL DEFAULT 0,
  CategoryID int NULL DEFAULT 0,
  BrandID int NULL DEFAULT 0,
  upc_code varchar(100) NULL,
  ProductID int NULL DEFAULT 0,
  ProductStoreID bigint NULL DEFAULT 0,
  Create_Date datetime NULL,
  KEY IX_app_offer_store_upc (storeid, upc_code)
) ENGINE=InnoDB;
