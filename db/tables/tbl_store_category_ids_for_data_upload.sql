CREATE TABLE IF NOT EXISTS tbl_store_category_ids_for_data_upload (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  posid varchar(50) NULL,
  storeid int NOT NULL DEFAULT 0,
  CategoryID int NULL,
  isbuydown tinyint(1) NOT NULL DEFAULT 0,
  allarelcatid int NULL,
  AllaRelCategory varchar(200) NULL,
  IsDeleted tinyint(1) NOT NULL DEFAULT 0,
  KEY IX_cat_upload_store (storeid)
) ENGINE=InnoDB;
