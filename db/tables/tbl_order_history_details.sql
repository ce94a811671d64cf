CREATE TABLE IF NOT EXISTS tbl_order_history_details (
  HistoryID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo bigint NOT NULL,
  StoreID int NULL DEFAULT 0,
  DeliveryBoyID int NULL DEFAULT 0,
  Process_Status varchar(50) NULL,
  RejectReason varchar(1000) NULL,
  Descripation varchar(1000) NULL,
  Entery_Date_Time datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_order_history_orderno (OrderNo)
) ENGINE=InnoDB;
