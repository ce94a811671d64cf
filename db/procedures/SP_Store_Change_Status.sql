DROP PROCEDURE IF EXISTS SP_Store_Change_Status;
DELIMITER $$
CREATE PROCEDURE SP_Store_Change_Status(
  IN _action int,
  IN _storeid varchar(50),
  IN _processstatus varchar(50),
  IN _orderno varchar(50),
  IN _currentdate varchar(50)
)
BEGIN
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_orderno, ''), '0') AS UNSIGNED);

  -- 1: amount, status and payment type of an order, then its items (for refund and restocking)
  IF _action = 1 THEN
    SELECT Total_Payment_Amount, ProcessStatus, Payment_Type, StoreID, CustomerID FROM tbl_order_master WHERE OrderNo = _ono;
    SELECT Qty, UpcCode FROM tbl_order_detail WHERE OrderNo = _ono;

  -- 2: the store sets the order's status (rejects it: "Not Accept")
  ELSEIF _action = 2 THEN
    UPDATE tbl_order_master SET ProcessStatus = _processstatus
     WHERE OrderNo = _ono AND StoreID = CAST(IFNULL(NULLIF(_storeid, ''), '0') AS UNSIGNED);

  -- 3: push token of the order's customer
  ELSEIF _action = 3 THEN
    SELECT c.Device_Token, c.DeviceType
      FROM tbl_order_master om INNER JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     WHERE om.OrderNo = _ono;
  END IF;
END $$
DELIMITER ;
