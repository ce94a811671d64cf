-- Developer data-fix log (AllarelApi.UpdateData): how many UPCs one run updated for a category.
CREATE TABLE IF NOT EXISTS temp_update_log (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TotalUpdate int NULL DEFAULT 0,
  CatID varchar(50) NULL,
  EntryDate datetime NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB;
