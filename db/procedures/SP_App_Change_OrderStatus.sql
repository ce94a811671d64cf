DROP PROCEDURE IF EXISTS SP_App_Change_OrderStatus;
DELIMITER $$
CREATE PROCEDURE SP_App_Change_OrderStatus(
  IN _action int, IN _CustID varchar(50), IN _storeID varchar(50), IN _delboyID varchar(50), IN _OrderNo varchar(50)
)
BEGIN
  -- 1 push tokens: the order's customer (T0) and the delivery boy (T1);
  -- 3 delivery boy accepts the order, 4 he picked it up, 5 he rejects it (back to the store to assign again)
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_OrderNo, ''), '0') AS UNSIGNED);
  DECLARE _dboy bigint DEFAULT CAST(IFNULL(NULLIF(_delboyID, ''), '0') AS UNSIGNED);
  IF _action = 1 THEN
    SELECT c.Device_Token, c.DeviceType FROM tbl_customer_master c
     WHERE c.CustomerID = IFNULL(CAST(NULLIF(NULLIF(_CustID, ''), '0') AS UNSIGNED),
                                 (SELECT om.CustomerID FROM tbl_order_master om WHERE om.OrderNo = _ono LIMIT 1));
    SELECT d.FirstName, d.LastName, d.PhoneNo FROM tbl_deliveryboy_detail d WHERE d.DeliveryBoyID = _dboy;
  ELSEIF _action = 3 THEN
    UPDATE tbl_order_master SET ProcessStatus = 'Accepted', DelivaryboyID = _dboy WHERE OrderNo = _ono;
  ELSEIF _action = 4 THEN
    UPDATE tbl_order_master SET ProcessStatus = 'Dispatched' WHERE OrderNo = _ono AND DelivaryboyID = _dboy;
  ELSEIF _action = 5 THEN
    UPDATE tbl_order_master SET ProcessStatus = 'In Process', DelivaryboyID = 0 WHERE OrderNo = _ono AND DelivaryboyID = _dboy;
  END IF;
END $$
DELIMITER ;
