CREATE TABLE IF NOT EXISTS tbl_error_log_details (
  ErrorLogID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ClassName varchar(200) NULL,
  MethodName varchar(200) NULL,
  ErrorMessage text NULL,
  UserID varchar(50) NULL,
  StoreID varchar(50) NULL,
  Source varchar(100) NULL,
  EntryDate datetime NOT NULL
) ENGINE=InnoDB;
