CREATE TABLE IF NOT EXISTS tbl_banner_master (
  BannerId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BannerURL varchar(1000) NULL,
  ImagePath varchar(500) NULL,
  Status int NOT NULL DEFAULT 1,
  StoreId bigint NOT NULL DEFAULT 0,
  CreateDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_banner_store (StoreId)
) ENGINE=InnoDB;
