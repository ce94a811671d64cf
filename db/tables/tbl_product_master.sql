CREATE TABLE IF NOT EXISTS tbl_product_master (
  ProductID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Upc_Code varchar(100) NULL,
  LUpc_Code varchar(100) NULL,
  upc_coe varchar(100) NULL,
  Product_Name varchar(500) NULL,
  Description_Small varchar(2000) NULL,
  Description_Detail text NULL,
  ImagePath varchar(500) NULL,
  GalleryFolder varchar(500) NULL,
  Size varchar(100) NULL,
  CategoryID int NULL DEFAULT 0,
  BrandID int NULL DEFAULT 0,
  StoreID bigint NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 1,
  VerifyFlag tinyint(1) NOT NULL DEFAULT 0,
  Create_date datetime NULL DEFAULT CURRENT_TIMESTAMP,
  Create_ip varchar(50) NULL,
  Create_by varchar(50) NULL,
  KEY IX_product_upc (Upc_Code),
  KEY IX_product_cat_brand (CategoryID, BrandID)
) ENGINE=InnoDB;
-- A product without a size ('' from an empty field, '0' from "--Select Size--") is kept with Size NULL,
-- as the store products are and as the size searches read it.
DROP TRIGGER IF EXISTS tbl_product_master_size_insert;
CREATE TRIGGER tbl_product_master_size_insert BEFORE INSERT ON tbl_product_master FOR EACH ROW SET NEW.Size = NULLIF(NULLIF(NEW.Size, ''), '0');
DROP TRIGGER IF EXISTS tbl_product_master_size_update;
CREATE TRIGGER tbl_product_master_size_update BEFORE UPDATE ON tbl_product_master FOR EACH ROW SET NEW.Size = NULLIF(NULLIF(NEW.Size, ''), '0');
