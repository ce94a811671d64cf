CREATE TABLE IF NOT EXISTS tbl_delivaryboy_volet_detail (
  VoletID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DeliveryBoyID int NOT NULL,
  StoreID int NOT NULL DEFAULT 0,
  OrderNo bigint NULL,
  Del_Charge_Amount decimal(10,2) NOT NULL DEFAULT 0,
  Tip_Amount decimal(10,2) NOT NULL DEFAULT 0,
  Total_Amount decimal(10,2) NOT NULL DEFAULT 0,
  EntryDate datetime NULL,
  IsComplete tinyint NOT NULL DEFAULT 0,
  IsPaid tinyint NOT NULL DEFAULT 0,
  PaidDate datetime NULL,
  Paid_By int NULL,
  KEY IX_volet_store_boy (StoreID, DeliveryBoyID),
  KEY IX_volet_order (OrderNo)
) ENGINE=InnoDB;
