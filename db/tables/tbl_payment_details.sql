CREATE TABLE IF NOT EXISTS tbl_payment_details (
  PaymentDetailID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNumber bigint NOT NULL,
  OrderID bigint NULL DEFAULT 0,
  CustomerID bigint NULL DEFAULT 0,
  Payment_Type varchar(50) NULL,
  Amount decimal(10,2) NULL DEFAULT 0,
  Date datetime NULL DEFAULT CURRENT_TIMESTAMP,
  PaymentCardNo varchar(50) NULL,
  PaymentVaultNo varchar(100) NULL,
  PyamentResponseText varchar(1000) NULL,
  TransactionNo varchar(100) NULL,
  IsSuccess tinyint NOT NULL DEFAULT 1,
  KEY IX_payment_orderno (OrderNumber)
) ENGINE=InnoDB;
