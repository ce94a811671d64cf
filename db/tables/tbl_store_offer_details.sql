CREATE TABLE IF NOT EXISTS tbl_store_offer_details (
  OfferID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  TempleteID int NULL DEFAULT 0,
  Template_Name varchar(200) NULL,
  Offer_No varchar(100) NULL,
  Offer_Title varchar(500) NULL,
  Discount_Flat decimal(10,2) NULL DEFAULT 0,
  Discount_Percentage decimal(10,2) NULL DEFAULT 0,
  Use_Multiple varchar(20) NULL,
  Exp_Date_From datetime NULL,
  Exp_Date_To datetime NULL,
  Min_Order_Amount decimal(10,2) NULL DEFAULT 0,
  Max_Discount decimal(10,2) NULL DEFAULT 0,
  Max_Order int NULL DEFAULT 0,
  Is_Birthday_Offer int NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 1,
  KEY IX_store_offer_store (StoreID)
) ENGINE=InnoDB;
