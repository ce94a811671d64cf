CREATE TABLE IF NOT EXISTS tbl_customer_card_detail (
  CardID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CustomerID int NOT NULL DEFAULT 0,
  CardNo varchar(50) NULL,
  Expiry_Date varchar(20) NULL,
  Card_Type varchar(50) NULL,
  CardType varchar(50) NULL,
  KEY IX_customer_card_customer (CustomerID)
) ENGINE=InnoDB;
