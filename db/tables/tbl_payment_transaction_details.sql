CREATE TABLE IF NOT EXISTS tbl_payment_transaction_details (
  ID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo varchar(50) NULL,
  ResponseID varchar(50) NULL,
  ResponseText varchar(1000) NULL,
  AuthCode varchar(100) NULL,
  TransactonID varchar(100) NULL,
  Type varchar(20) NULL,
  ResponseCode varchar(20) NULL,
  CvvResponse varchar(20) NULL,
  AvsResponse varchar(20) NULL,
  Transaction_type varchar(20) NULL,
  IsSuccess int NOT NULL DEFAULT 0,
  Create_Date datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_paytrans_orderno (OrderNo)
) ENGINE=InnoDB;
