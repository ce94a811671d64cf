DROP PROCEDURE IF EXISTS SP_App_SaveOrder_Notification;
DELIMITER $$
CREATE PROCEDURE SP_App_SaveOrder_Notification(
  IN _ACTION int,
  IN _ORDERNO varchar(50),
  IN _PROCESSSTATUS varchar(50),
  IN _STOREID varchar(50)
)
BEGIN
  -- record an order event for the store's (delivery boy / merchant app) notifications:
  -- 1 new paid order, 2 store accepted / delivered, 3 delivery boy accepted, 4 delivery boy rejected, 5 picked up
  INSERT INTO tbl_order_notification_details(OrderNo, StoreID, Notification_Action, ProcessStatus, IsRead, EntryDate)
  VALUES (CAST(_ORDERNO AS UNSIGNED), CAST(IFNULL(NULLIF(_STOREID, ''), '0') AS UNSIGNED), IFNULL(_ACTION, 0), _PROCESSSTATUS, 0, NOW());
END $$
DELIMITER ;
