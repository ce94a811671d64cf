CREATE TABLE IF NOT EXISTS tbl_user_master (
  UserID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StoreID int NOT NULL DEFAULT 0,
  UserType varchar(50) NULL,
  FirstName varchar(100) NULL,
  LastName varchar(100) NULL,
  EmailID varchar(150) NULL,
  Password varchar(100) NULL,
  PhoneNo varchar(30) NULL,
  Address varchar(500) NULL,
  City varchar(100) NULL,
  StateID int NULL,
  ProfileImagePath varchar(500) NULL,
  DeviceType varchar(20) NULL,
  Status int NOT NULL DEFAULT 1,
  IsAdmin tinyint NOT NULL DEFAULT 0,
  IsSuperAdmin tinyint NOT NULL DEFAULT 0,
  CreateDate date NULL
) ENGINE=InnoDB;
