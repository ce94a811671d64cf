CREATE TABLE IF NOT EXISTS tbl_customer_shipping_address (
  ShippingID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Customer_id bigint NULL,
  Shipping_No int NULL DEFAULT 0,
  Name varchar(150) NULL,
  Address1 varchar(300) NULL,
  Address2 varchar(300) NULL,
  City varchar(100) NULL,
  State varchar(100) NULL,
  ZipCode varchar(20) NULL,
  Country varchar(100) NULL,
  PhoneNo varchar(30) NULL,
  Latitude varchar(50) NULL,
  Longititude varchar(50) NULL,
  AdressType varchar(50) NULL,
  Create_Date datetime NULL,
  Status int NOT NULL DEFAULT 1
) ENGINE=InnoDB;
