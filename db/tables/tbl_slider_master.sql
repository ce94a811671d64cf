CREATE TABLE IF NOT EXISTS tbl_slider_master (
  ImageID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ImagePath varchar(500) NULL,
  Display_Order varchar(20) NULL,
  BrandID int NULL,
  CategoryID int NULL,
  ItemCode varchar(100) NULL,
  Link varchar(1000) NULL,
  Status int NOT NULL DEFAULT 1,
  CreateDate datetime NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB;
