CREATE TABLE IF NOT EXISTS tbl_customer_master (
  CustomerID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  First_Name varchar(100) NULL,
  Last_Name varchar(100) NULL,
  Email varchar(150) NULL,
  Phone varchar(30) NULL,
  password varchar(100) NULL,
  DOB datetime NULL,
  storeid bigint NULL DEFAULT 0,
  Device_Token varchar(500) NULL,
  DeviceType varchar(20) NULL,
  Status int NOT NULL DEFAULT 1,
  Country varchar(100) NULL,
  Notification_status varchar(10) NULL DEFAULT '1',
  Create_Date datetime NULL
) ENGINE=InnoDB;
