-- Developer data-fix input (AllarelApi.UpdateData): the category and brand each UPC should have.
CREATE TABLE IF NOT EXISTS temp_prod_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UPC varchar(100) NULL,
  CategoryId int NULL,
  BrandId int NULL,
  KEY IX_temp_prod_category (CategoryId)
) ENGINE=InnoDB;
