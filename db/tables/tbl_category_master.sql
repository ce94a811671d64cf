CREATE TABLE IF NOT EXISTS tbl_category_master (
  CategoryID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Category_Name varchar(200) NULL,
  Title varchar(200) NULL,
  Small_Description varchar(1000) NULL,
  ImagePath varchar(500) NULL,
  TaxID int NULL,
  Display_Order int NULL,
  NoDisplayInApp int NOT NULL DEFAULT 1,
  Status int NOT NULL DEFAULT 1
) ENGINE=InnoDB;
