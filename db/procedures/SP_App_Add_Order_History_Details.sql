DROP PROCEDURE IF EXISTS SP_App_Add_Order_History_Details;
DELIMITER $$
CREATE PROCEDURE SP_App_Add_Order_History_Details(
  IN _action varchar(10),
  IN _orderNo varchar(50),
  IN _dlboyID varchar(50),
  IN _rejectedReason varchar(1000),
  IN _processStatus varchar(50),
  IN _storeID varchar(50),
  IN _Descripation varchar(1000)
)
BEGIN
  -- 1: log a status change of an order
  IF _action = '1' THEN
    INSERT INTO tbl_order_history_details(OrderNo, StoreID, DeliveryBoyID, Process_Status, RejectReason, Descripation, Entery_Date_Time)
    VALUES (CAST(_orderNo AS UNSIGNED), CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED), CAST(IFNULL(NULLIF(_dlboyID, ''), '0') AS UNSIGNED),
            _processStatus, IFNULL(_rejectedReason, ''), _Descripation, NOW());
  END IF;
END $$
DELIMITER ;
