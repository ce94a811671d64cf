CREATE TABLE IF NOT EXISTS tbl_state_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL,
  ShortName varchar(10) NULL
) ENGINE=InnoDB;
