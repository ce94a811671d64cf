CREATE TABLE IF NOT EXISTS tbl_rating_details (
  RatingID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  POSID varchar(50) NULL,
  OrderNo varchar(50) NULL,
  CustomerID bigint NULL DEFAULT 0,
  StoreID int NULL DEFAULT 0,
  DeliveryBoyID int NULL DEFAULT 0,
  StoreRatingPoint decimal(5,2) NULL DEFAULT 0,
  DelivaryBoyRatingPoint decimal(5,2) NULL DEFAULT 0,
  FedBackMessage varchar(2000) NULL,
  RatingDate datetime NULL
) ENGINE=InnoDB;
