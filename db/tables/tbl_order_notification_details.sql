CREATE TABLE IF NOT EXISTS tbl_order_notification_details (
  NotificationID bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrderNo bigint NOT NULL,
  StoreID int NULL DEFAULT 0,
  Notification_Action int NOT NULL DEFAULT 0,
  ProcessStatus varchar(50) NULL,
  IsRead tinyint NOT NULL DEFAULT 0,
  EntryDate datetime NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_order_notification_orderno (OrderNo),
  KEY IX_order_notification_store (StoreID)
) ENGINE=InnoDB;
