CREATE TABLE IF NOT EXISTS gift_card_master (
  GiftCardID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Title varchar(200) NULL,
  Descriptaion varchar(2000) NULL,
  Image varchar(500) NULL,
  Amount decimal(10,2) NULL DEFAULT 0,
  StoreID int NULL,
  ExpireDay varchar(20) NULL,
  IsLifeTime varchar(10) NULL,
  IsExpire varchar(10) NULL,
  IsActive int NOT NULL DEFAULT 1,
  Create_Date datetime NULL
) ENGINE=InnoDB;
