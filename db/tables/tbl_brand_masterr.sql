CREATE TABLE IF NOT EXISTS tbl_brand_masterr (
  BrandID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BrandName varchar(200) NULL,
  CategoryID int NULL DEFAULT 0,
  Title varchar(200) NULL,
  Small_description varchar(1000) NULL,
  ImagePath varchar(500) NULL,
  Display_Order int NULL,
  Status int NOT NULL DEFAULT 1,
  KEY IX_brand_category (CategoryID)
) ENGINE=InnoDB;
