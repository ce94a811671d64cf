CREATE TABLE IF NOT EXISTS tbl_store_delivery_time (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreId int NOT NULL DEFAULT 0,
  Weekday int NOT NULL DEFAULT 0,
  TimeStart varchar(20) NULL,
  TimeEnd varchar(20) NULL,
  UtcFromTime varchar(50) NULL,
  UtcToTime varchar(50) NULL,
  KEY IX_store_delivery_time_store (StoreId)
) ENGINE=InnoDB;
