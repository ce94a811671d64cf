CREATE TABLE IF NOT EXISTS tbl_size_master (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SizeName varchar(100) NULL,
  Descripation varchar(1000) NULL
) ENGINE=InnoDB;
