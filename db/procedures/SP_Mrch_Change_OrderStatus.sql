DROP PROCEDURE IF EXISTS SP_Mrch_Change_OrderStatus;
DELIMITER $$
CREATE PROCEDURE SP_Mrch_Change_OrderStatus(
  IN _action int, IN _storeID varchar(50), IN _proccessstatus varchar(50), IN _OrderNo varchar(50),
  IN _currentdate varchar(50), IN _todate varchar(50), IN _fromdate varchar(50)
)
BEGIN
  -- the merchant app moves an order of its store:
  -- 1 confirm a paid (Pending) order into the given status; 2 complete a taken order;
  --   both: status 1 when the order now has the status, with the customer's push token
  -- 8 before a reject: status 1 while the order is still Pending, its payment and its items (one row per item)
  -- 9 assign a taken order to a delivery boy (_storeID carries the delivery boy): status, his payment term; his push token
  -- 10 delivery charge, tip and customer of an order; 5 the store's POS inventory uploads
  DECLARE _sid bigint DEFAULT CAST(IFNULL(NULLIF(_storeID, ''), '0') AS UNSIGNED);
  DECLARE _ono bigint DEFAULT CAST(IFNULL(NULLIF(_OrderNo, ''), '0') AS UNSIGNED);
  IF _action = 1 OR _action = 2 THEN
    IF _action = 1 THEN
      UPDATE tbl_order_master SET ProcessStatus = _proccessstatus
       WHERE OrderNo = _ono AND StoreID = _sid AND ProcessStatus = 'Pending';
    ELSE
      UPDATE tbl_order_master
         SET ProcessStatus = _proccessstatus, OrderStatus = 3, IsPayment_Completed = 1, OrderDeliveredDateTime = NOW()
       WHERE OrderNo = _ono AND StoreID = _sid AND ProcessStatus IN ('In Process', 'Assigned', 'Accepted', 'Dispatched');
    END IF;
    SELECT IF(om.ProcessStatus = _proccessstatus, 1, 0) AS status, c.Device_Token, c.DeviceType
      FROM (SELECT 1 AS one) x
      LEFT JOIN tbl_order_master om ON om.OrderNo = _ono AND om.StoreID = _sid
      LEFT JOIN tbl_customer_master c ON c.CustomerID = om.CustomerID
     LIMIT 1;
  ELSEIF _action = 8 THEN
    SELECT IF(om.ProcessStatus = 'Pending', 1, 0) AS status, om.Payment_Type, om.Total_Payment_Amount, od.UpcCode, od.Qty
      FROM (SELECT 1 AS one) x
      LEFT JOIN tbl_order_master om ON om.OrderNo = _ono
      LEFT JOIN tbl_order_detail od ON od.OrderNo = om.OrderNo AND od.IsVirtual = 0;
  ELSEIF _action = 9 THEN
    UPDATE tbl_order_master SET ProcessStatus = _proccessstatus, DelivaryboyID = _sid
     WHERE OrderNo = _ono AND ProcessStatus IN ('In Process', 'Assigned')
       AND StoreID = (SELECT db.StoreID FROM tbl_deliveryboy_detail db WHERE db.DeliveryBoyID = _sid);
    SELECT IF(ROW_COUNT() > 0, 1, 0) AS status,
           (SELECT pt.PaymentTermText FROM tbl_deliveryboy_detail db
              LEFT JOIN tbl_payment_term_master pt ON pt.PaymentTermID = db.PaymentTermID
             WHERE db.DeliveryBoyID = _sid) AS PaymentTermText;
    SELECT TokenID, DeviceType FROM tbl_deliveryboy_detail WHERE DeliveryBoyID = _sid;
  ELSEIF _action = 10 THEN
    SELECT Total_Delivery_Charge, Order_Tip_Amount, CustomerID FROM tbl_order_master WHERE OrderNo = _ono;
  ELSEIF _action = 5 THEN
    SELECT POSID, TotalNewAded, TotalUpated, TotalRecors, TotalVirtual, `DateTime`, TotalAded
      FROM tbl_inventor_upate_detail WHERE StoreID = _sid ORDER BY `DateTime` DESC;
  END IF;
END $$
DELIMITER ;
